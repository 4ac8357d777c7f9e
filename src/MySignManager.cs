/// <summary>
/// A mySingleton with no members of its own.
/// </summary>
public class MySignManager : mySingleton<MySignManager>
{
}
