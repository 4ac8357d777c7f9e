/*
 * Handles the login reply in two steps. On a good result, setData sets the server time and the
 * charge state and then starts the managers and atlases that depend on them. Update then queues
 * the player snapshot, records the guild, sends the follow-up requests and starts the loading
 * screen. A refused login only shows the server's notice.
 */
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// On a good login: fills the player and its guild, asks for heroes, formations, goods, mail and
	/// dungeon states, and loads the main scene.
	/// </summary>
	public class LoginModel : Model
	{
		m_login_toc message;

		public LoginModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_login_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(10001, message, 2);

			// A failed result skips all set-up here, and Update shows the notice for the same
			// result.
			if (message.result == 1)
			{
				ServerTime.SetTime(message.server_time);
				mySingleton<MyChargeManager>.Instance.SetSectionChargeState(message.section_charge);

				// The managers that need the server time or the config tables start here, again after a relaunch.
				MyShopManager.Instance.Initialize();
				mySingleton<MyMidasManager>.Instance.Initialize();
				mySingleton<MyRobpitManager>.Instance.Initialize();
				mySingleton<MyPeakArenaManager>.Instance.InitPeakArenaAwardConfig();
				MyResourceManager resources = mySingleton<MyResourceManager>.Instance;
				resources.Initialize();
				resources.SetIconAtlas(Atlas("icon"));
				resources.SetArtMini(Atlas("art_mini"));
			}
		}

		public override bool Update ()
		{
			if (message.result != 1)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
				return false;
			}

			// The snapshot is queued as a model rather than applied now. While PlayerInfo's level
			// is still 0, GetPlayerInfoModel shows no level-up popup for it.
			GetPlayerInfoModel playerModel = new GetPlayerInfoModel();
			playerModel.setData(message.player);
			mySingleton<MyModelManager>.Instance.AddModel(playerModel);
			MyGuildManage guild = mySingleton<MyGuildManage>.Instance;
			// A guild id of 0 or below means no guild, and the id and name are stored either way.
			guild.IsGuild = message.guild_id > 0;
			guild.MyGuildInfo = new GuildInfo { guild_id = message.guild_id, guild_name = message.guild_name };

			MyNetManager net = mySingleton<MyNetManager>.Instance;
			net.heroController.GetHeroList();
			net.heroController.GetFormation();
			net.goodsController.GetGoodsList(GoodsLocation.Backpack);
			net.todolistController.GetActivityState();
			net.Send(new m_mail_list_tos());
			net.Send(new m_dungeon_state_tos());

			UILoading loading = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading) as UILoading;
			loading.LoadScene((int)MySystemManager.LevelLevel.Scene);
			return false;
		}

		static tk2dSpriteCollectionData Atlas(string name)
		{
			// Loads the prefab at "Atlas/" plus the name, for example "Atlas/icon", and returns
			// its sprite collection. If the prefab is missing, the cast gives null and
			// GetComponent throws.
			return (UnityEngine.Resources.Load("Atlas/" + name) as UnityEngine.GameObject).GetComponent<tk2dSpriteCollectionData>();
		}
	}
}
