/// <summary>
/// Plain singleton: Instance is made with new T() on first use.
/// </summary>
public class NormalSingleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
