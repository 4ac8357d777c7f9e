using System.Collections.Generic;
using proto;

namespace model
{
	/// <summary>
	/// Copies a player snapshot into PlayerInfo when it runs, refreshes the player panel if it is on
	/// top, and shows the level-up popup when the snapshot raises the level.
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

		/// <summary>
		/// Shows the notice of a failed result, else queues the changed player, if any; true on
		/// success.
		/// </summary>
		public static bool Apply (int result, List<p_player> change)
		{
			if (result != 1)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
				return false;
			}
			if (change.Count > 0)
			{
				GetPlayerInfoModel playerModel = new GetPlayerInfoModel();
				playerModel.setData(change[0]);
				mySingleton<MyModelManager>.Instance.AddModel(playerModel);
			}
			return true;
		}

		public override bool Update ()
		{
			PlayerInfo info = mySingleton<PlayerInfo>.Instance;
			// Level 0 is the empty PlayerInfo before the login's snapshot.
			bool levelUp = info.level > 0 && _Player.level > info.level;
			LevelupInfo oldInfo = Levelup(info);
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
			info.energy = _Player.energy;
			info.energy_max = _Player.energy_max;
			mySingleton<MyMidasManager>.Instance.midas_times = _Player.midas_times;
			mySingleton<MyMidasManager>.Instance.midas_max_times = _Player.midas_max_times;
			mySingleton<MyFeatureManager>.Instance.UpdateLevel(info.level);

			UIPlayerPanel panel = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIPlayerPanel;
			if (panel != null)
			{
				panel.UpdateInfos();
			}
			if (levelUp)
			{
				UILevelUp levelUpUI = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_LevelUp) as UILevelUp;
				levelUpUI.ShowInfo(oldInfo, Levelup(info));
			}
			return false;
		}

		static LevelupInfo Levelup (PlayerInfo info)
		{
			return new LevelupInfo { lv = info.level, energy = info.energy, energy_max = info.energy_max, hero_level = info.hero_level };
		}
	}
}
