/*
 * Names two languages in the debug namespace, Chinese as 0 and English as 1.
 */
namespace HT.DEBUG
{
    public enum LanguageType
    {
        Chinese,
        English
    }
}
