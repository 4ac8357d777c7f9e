/// <summary>
/// Declares no members; all it offers comes from mySingleton's Instance.
/// </summary>
public class MyAttributesManager : mySingleton<MyAttributesManager>
{
}
