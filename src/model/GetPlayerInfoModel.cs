using proto;

namespace model
{
	/// <summary>
	/// Copies a player snapshot into PlayerInfo when it runs, and refreshes the player panel if it
	/// is on top.
	/// </summary>
	public class GetPlayerInfoModel : Model
	{
		p_player _Player;

		public GetPlayerInfoModel ()
		{
		}

		public void setData (p_player player)
		{
			_Player = player;
		}

		public override bool Update ()
		{
			PlayerInfo info = mySingleton<PlayerInfo>.Instance;
			info.id = _Player.id;
			info.playerName = _Player.name;
			info.head = _Player.head;
			info.level = _Player.level;
			info.exp = _Player.exp;
			info.exp_max = _Player.exp_max;
			info.hero_level = _Player.hero_level;
			info.vip_level = _Player.vip_level;
			info.gold = _Player.gold;
			info.coin = _Player.coin;
			info.month_card_end_time = _Player.month_card_end_time;
			mySingleton<MyMidasManager>.Instance.midas_times = _Player.midas_times;
			mySingleton<MyMidasManager>.Instance.midas_max_times = _Player.midas_max_times;
			mySingleton<MyFeatureManager>.Instance.UpdateLevel(info.level);

			UIPlayerPanel panel = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIPlayerPanel;
			if (panel != null)
			{
				panel.UpdateInfos();
			}
			return false;
		}
	}
}
