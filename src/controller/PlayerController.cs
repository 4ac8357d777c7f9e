/*
 * Sends the login and the player's name and avatar changes.
 */
using proto;

public class PlayerController
{
	public void Login()
	{
		// The UserInfo singleton must be filled before this call. LoginModel handles the reply.
		UserInfo user = mySingleton<UserInfo>.Instance;
		mySingleton<MyNetManager>.Instance.Send(new m_login_tos { accid = user.accid, timestamp = user.timestamp, safecode = user.safecode, server_id = user.server_id });
	}

	public void ChangeName(string name)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_player_change_name_tos { name = name });
	}

	public void ChangeAvatar(int avatar)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_player_change_avatar_tos { avatar = avatar });
	}
}
