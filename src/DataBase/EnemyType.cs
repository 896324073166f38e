/*
 * Lists enemy kinds; TrackingOnly is the only member, valued zero.
 */
namespace DataBase
{
    public enum EnemyType
    {
        TrackingOnly
    }
}
