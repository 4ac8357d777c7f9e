/// <summary>
/// A mySingleton with no members of its own.
/// </summary>
public class MyGuildWarManage : mySingleton<MyGuildWarManage>
{
}
