/*
 * Plain-class singleton: the first Instance builds T once and runs its Init; UnInit is the
 * release hook of a subclass.
 */
public class Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
                Singleton<T> singleton = _instance as Singleton<T>;
                if (singleton != null)
                {
                    singleton.Init();
                }
            }
            return _instance;
        }
    }

    protected virtual void Init()
    {
    }

    protected virtual void UnInit()
    {
    }
}
