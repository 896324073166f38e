/*
 * Names three element types an array can hold: integer, float and string.
 */
namespace EvriDor.Managers
{
    public enum ArrayDataType
    {
        Int,
        Float,
        String
    }
}
