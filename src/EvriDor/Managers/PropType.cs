/*
 * Lists prop kinds with explicit values 1 through 4, so 0 names none.
 */
namespace EvriDor.Managers
{
    public enum PropType
    {
        Prop_Capsule = 1,
        Prop_Capsule_Heart = 2,
        Prop_Diamond = 3,
        Prop_GirlBall = 4
    }
}
