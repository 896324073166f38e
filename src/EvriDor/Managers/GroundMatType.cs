/*
 * Names two ground material kinds, numbered 0 and 1 by declaration order.
 */
namespace EvriDor.Managers
{
    public enum GroundMatType
    {
        PlayerBallMat, NormalMat
    }
}
