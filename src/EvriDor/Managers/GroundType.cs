/*
 * Lists ground pieces with explicit values 1 to 13; 0 names no member.
 */
namespace EvriDor.Managers
{
    public enum GroundType
    {
        ground_30 = 1,
        ground_60 = 2,
        ground_90 = 3,
        ground_120 = 4,
        ground_150 = 5,
        ground_180 = 6,
        ground_210 = 7,
        ground_240 = 8,
        ground_270 = 9,
        ground_300 = 10,
        ground_330 = 11,
        /// <summary>
        /// ground_End_Normal takes 12, so ground_360 comes after it at 13.
        /// </summary>
        ground_End_Normal = 12,
        ground_360 = 13,
    }
}
