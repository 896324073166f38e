/*
 * Lists fog kinds; its one member is numbered 1, so 0 names no member.
 */
namespace EvriDor.Managers
{
    public enum FogType
    {
        Fog_Adjusted = 1
    }
}
