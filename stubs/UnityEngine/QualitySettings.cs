// Stand-in for UnityEngine.QualitySettings: it holds the settings; nothing is rendered.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
