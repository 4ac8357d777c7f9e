using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// A new name: a refused one shows its notice; an accepted one updates the player and closes
	/// the name screen.
	/// </summary>
	public class PlayerChangeNameModel : Model
	{
		m_player_change_name_toc message;

		public PlayerChangeNameModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_player_change_name_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(10002, message, 2);
		}

		public override bool Update ()
		{
			UIBase changeName = mySingleton<MyUIManager>.Instance.UI_Control.GetUI(UIConfig.ui_ChangeName);
			if (GetPlayerInfoModel.Apply(message.result, message.player_change) && changeName != null)
			{
				changeName.Close();
			}
			return false;
		}
	}

	/// <summary>
	/// A new avatar: a refused one shows its notice; an accepted one updates the player.
	/// </summary>
	public class PlayerChangeAvatarModel : Model
	{
		m_player_change_avatar_toc message;

		public PlayerChangeAvatarModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_player_change_avatar_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(10003, message, 2);
		}

		public override bool Update ()
		{
			GetPlayerInfoModel.Apply(message.result, message.player_change);
			return false;
		}
	}
}
