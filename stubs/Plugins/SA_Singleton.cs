// Stands in for the Android plugins' singleton base: one instance of each service, made on first use.
public class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
