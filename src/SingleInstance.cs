/// <summary>
/// Lazily creates one shared T on first access; T need not derive from this class.
/// </summary>
public class SingleInstance<T> where T : new()
{
    private static T _instance;
	
    protected SingleInstance()
    {
        
    }
	
    public static T instance
    {
        get
        {
            if (_instance == null) _instance = new T();
            return _instance;
        }
    }
}
