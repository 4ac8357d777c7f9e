/// <summary>
/// Login credentials and the chosen server, read by PlayerController.Login.
/// </summary>
public class UserInfo
{
	public string accid;
	public string safecode;
	public string timestamp;
	public int server_id;
}
