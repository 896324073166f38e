/*
 * Localisation lookup. The game ships its texts in one language, so a key is its own text.
 */
public class LanguageMgr
{
    private static LanguageMgr _instance;

    public static LanguageMgr GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LanguageMgr();
        }
        return _instance;
    }

    public string ShowText(string key)
    {
        return key;
    }
}
