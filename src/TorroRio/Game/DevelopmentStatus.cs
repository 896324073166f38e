using System.Runtime.CompilerServices;
namespace TorroRio.Game
{
    /// <summary>
    /// Names three release stages, Developing, QA and Release, valued 0 to 2.
    /// </summary>
    public enum DevelopmentStatus
    {
        Developing,
        QA,
        Release
    }
}
