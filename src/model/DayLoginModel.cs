using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// The seven-day login's state, shown on the day-login screen when it is open.
	/// </summary>
	public class DayLoginStateModel : Model
	{
		m_day_login_state_toc message;

		public DayLoginStateModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_day_login_state_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(18001, message, 2);
		}

		public override bool Update ()
		{
			UIDayLogin dayLogin = mySingleton<MyUIManager>.Instance.UI_Control.GetUI(UIConfig.ui_DayLogin) as UIDayLogin;
			if (dayLogin != null)
			{
				dayLogin.SetState(message);
			}
			return false;
		}
	}

	/// <summary>
	/// A day's gift claimed: the screen shows its goods and asks the state again; a refusal shows
	/// its notice.
	/// </summary>
	public class DayLoginGetGiftModel : Model
	{
		m_day_login_get_gift_toc message;

		public DayLoginGetGiftModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_day_login_get_gift_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(18002, message, 2);
		}

		public override bool Update ()
		{
			if (message.result != 1)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
				return false;
			}
			UIDayLogin dayLogin = mySingleton<MyUIManager>.Instance.UI_Control.GetUI(UIConfig.ui_DayLogin) as UIDayLogin;
			if (dayLogin != null)
			{
				dayLogin.GetGoods();
			}
			mySingleton<MyNetManager>.Instance.activitycontroller.GetDayLoginState();
			return false;
		}
	}
}
