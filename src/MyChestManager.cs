/// <summary>
/// Singleton holder that declares no members of its own.
/// </summary>
public class MyChestManager : mySingleton<MyChestManager>
{
}
