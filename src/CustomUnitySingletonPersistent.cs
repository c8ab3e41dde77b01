/// <summary>
/// A singleton that is kept across scene loads
/// </summary>
public class CustomUnitySingletonPersistent<T> : CustomUnitySingleton<T> where T : CustomUnitySingleton<T>
{
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
