/*
 * Covers the player panel: renaming, avatar changes, level-ups from exp and a second account kept
 * apart from the default one. Notice turns a GameServer.Result code into the client's own text, so
 * expectations match whatever the language tables hold. OpenPanel and OpenChangeName click a
 * button, let one short frame pass and take the top layer. LoginAsNewcomer sets GAME_ACCOUNT only
 * around Login and clears it even if the login throws, so other tests still log in as the default
 * player.
 */
using System;
using model;
using UnityEngine;
using Xunit;

public class PlayerPanelTests : GameTest
{
	static string Notice(int result)
	{
		return mySingleton<MyLanguageManager>.Instance.GetServerNotice(result);
	}

	static UIPlayerPanel OpenPanel()
	{
		UIMainMenu menu = mySingleton<MyUIManager>.Instance.UI_MainMenu;
		// A menu without a button named PlayerPanel leaves Find returning null and the click
		// throws.
		Array.Find(menu.Buttons, button => button.name == "PlayerPanel").SimulateClick();
		UnityPlayer.Frame(0.02f);
		return (UIPlayerPanel)Layer.GetTop();
	}

	static UIChangeName OpenChangeName(UIPlayerPanel panel)
	{
		panel.ButtonChangeName.SimulateClick();
		UnityPlayer.Frame(0.02f);
		return (UIChangeName)Layer.GetTop();
	}

	[Fact]
	public void ANewNameAndAvatarShowOnThePanelAndAnEmptyNameShowsItsNotice()
	{
		Login();
		UIPlayerPanel panel = OpenPanel();
		Assert.Equal("Traveler", panel.PlayerName.text);
		Assert.Equal("Guild: Stone Wardens", panel.GuildName.text);

		UIChangeName changeName = OpenChangeName(panel);
		changeName.ButtonRandom.SimulateClick();
		// The random name is read from the input before confirming, to compare with what the panel
		// shows later.
		string name = changeName.TextInput.Text;
		changeName.ButtonOK.SimulateClick();
		UnityPlayer.Frame(0.02f);
		((UIMessageBox)Layer.GetTop()).ButtonOK.SimulateClick();
		RunUntil(() => panel.PlayerName.text == name);
		Assert.Equal(name, panel.PlayerName.text);
		Assert.Equal(name, mySingleton<MyUIManager>.Instance.UI_MainMenu.PlayerName.text);
		// The dialog closes only after a successful rename.
		Assert.False(changeName.IsShow);

		changeName = OpenChangeName(panel);
		// An empty name still goes through the confirm box and is refused by the server, leaving
		// the dialog on top.
		changeName.TextInput.SimulateType("");
		changeName.ButtonOK.SimulateClick();
		UnityPlayer.Frame(0.02f);
		((UIMessageBox)Layer.GetTop()).ButtonOK.SimulateClick();
		UITextTint tint = mySingleton<MyUIManager>.Instance.UI_TextTint;
		RunUntil(() => tint.gameObject.activeSelf);
		Assert.Equal(Notice(GameServer.Result.NameEmpty), tint.Text.text);
		Assert.Same(changeName, Layer.GetTop());
		changeName.ButtonCancel.SimulateClick();
		UnityPlayer.Frame(0.02f);

		panel.ButtonChangeHead.SimulateClick();
		UnityPlayer.Frame(0.02f);
		UIChangeAvatar avatars = (UIChangeAvatar)Layer.GetTop();
		UIAvatarItem hero = (UIAvatarItem)avatars.HeroAvatars.Items.Find(item => ((UIAvatarItem)item).Data.avatar_id == 1002);
		hero.UIItem.SimulateClick();
		// The head sprite is named after the avatar id.
		RunUntil(() => panel.HeadIcon.CurrentSprite.name == "1002");
		Assert.Equal("1002", panel.HeadIcon.CurrentSprite.name);
		lock (World)
		{
			Assert.Equal(name, World.player.name);
			Assert.Equal(1002, World.player.head);
		}
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void ExpOverTheMaximumRaisesOneOrMoreLevelsAndTheSnapshotShowsTheLevelUpPopup()
	{
		Login();
		Assert.IsNotType<UILevelUp>(Layer.GetTop());
		proto.p_player player;
		lock (World)
		{
			player = World.player;
			// Adds one less than the level needs, so the player stays at 12, one exp short.
			World.AddExp(player.exp_max - player.exp - 1);
			Assert.Equal(12, player.level);
			// 1 fills level 12, 1300 fills level 13, 10 are left at level 14.
			World.AddExp(1 + 1300 + 10);
		}
		// Expected: level 14, 10 of 1400 exp, hero level cap 28, max energy 88 and energy 244,
		// which is 70 + 86 + 88.
		Assert.Equal(new[] { 14, 10, 1400, 28, 88, 70 + 86 + 88 }, new[] { player.level, player.exp, player.exp_max, player.hero_level, player.energy_max, player.energy });

		// Feeding the player data as a model lets the client compare it with what it holds and
		// open the level-up popup.
		GetPlayerInfoModel snapshot = new GetPlayerInfoModel();
		snapshot.setData(player);
		mySingleton<MyModelManager>.Instance.AddModel(snapshot);
		UILevelUp levelUp = (UILevelUp)Layer.GetTop();
		// Only the first four old values are compared: level, energy, max energy and hero level
		// cap before the gain.
		Assert.Equal(new[] { "Level 12", "Energy 70", "Max energy 84", "Max hero level 24" }, Array.ConvertAll(levelUp.OldValues, text => text.text)[0..4]);
		Assert.Equal(new[] { "14", "244", "88", "28" }, Array.ConvertAll(levelUp.NewValues, text => text.text));
		Assert.Equal(0, UnityPlayer.Errors);
	}

	void LoginAsNewcomer()
	{
		Environment.SetEnvironmentVariable("GAME_ACCOUNT", "newcomer");
		try
		{
			Login();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_ACCOUNT", null);
		}
	}

	[Fact]
	public void AnUnownedHerosIconAndATakenNameAreRefusedAndAFirstNameIsSentAtOnce()
	{
		LoginAsNewcomer();
		UITextTint tint = mySingleton<MyUIManager>.Instance.UI_TextTint;
		// Hero 1006 is not owned by this account, so the change is refused.
		mySingleton<MyNetManager>.Instance.playerController.ChangeAvatar(1006);
		RunUntil(() => tint.gameObject.activeSelf);
		Assert.Equal(Notice(GameServer.Result.AvatarLocked), tint.Text.text);
		// Hiding the tint makes the next wait need a fresh notice.
		tint.gameObject.SetActive(false);

		UIPlayerPanel panel = OpenPanel();
		// A new account starts with no name and no guild.
		Assert.Equal("", panel.PlayerName.text);
		Assert.False(panel.GuildInfo.activeSelf);
		UIChangeName changeName = OpenChangeName(panel);
		// The default player's name is taken.
		changeName.TextInput.SimulateType("Traveler");
		changeName.ButtonOK.SimulateClick();
		RunUntil(() => tint.gameObject.activeSelf);
		Assert.Equal(Notice(GameServer.Result.NameTaken), tint.Text.text);

		changeName.TextInput.SimulateType("Cora Marsh");
		changeName.ButtonOK.SimulateClick();
		// A first name is sent at once without the confirm box and closes the dialog on success.
		RunUntil(() => panel.PlayerName.text == "Cora Marsh");
		Assert.False(changeName.IsShow);
		lock (World)
		{
			// The refused avatar left the head at 1003; the default player's name is untouched.
			Assert.Equal(1003, World.accounts["newcomer"].head);
			Assert.Equal("Cora Marsh", World.accounts["newcomer"].name);
			Assert.Equal("Traveler", World.player.name);
		}
	}

	[Fact]
	public void ASecondAccountPaysAndIsRewardedFromItsOwnPlayer()
	{
		LoginAsNewcomer();
		UIChat chat = Open<UIChat>(UIConfig.ui_Chat);
		TextMesh tint = mySingleton<MyUIManager>.Instance.UI_TextTint.Text;
		chat.TextInput.SimulateType("Hello");
		chat.ButtonSend.SimulateClick();
		// The newcomer has no gold, so chat is refused for it alone.
		RunUntil(() => tint.text == Notice(GameServer.Result.NotEnoughGold));
		Assert.Equal(Notice(GameServer.Result.NotEnoughGold), tint.text);
		chat.Mask.SimulateClick();

		// Task 1's 60 exp fill the newcomer's level 1.
		mySingleton<MyNetManager>.Instance.todolistController.Finish(1);
		RunUntil(() => Layer.GetTop() is UILevelUp);
		UILevelUp levelUp = (UILevelUp)Layer.GetTop();
		Assert.Equal(new[] { "Level 1", "2" }, new[] { levelUp.OldValues[0].text, levelUp.NewValues[0].text });
		lock (World)
		{
			proto.p_player own = World.accounts["newcomer"];
			// The newcomer reaches level 2 with 10 exp and 6000 coin, while the default player's
			// level 12, 1140 exp, 20000 coin and 500 gold are unchanged.
			Assert.Equal(new[] { 2, 10, 6000, 0 }, new[] { own.level, own.exp, own.coin, own.gold });
			Assert.Equal(new[] { 12, 1140, 20000, 500 }, new[] { World.player.level, World.player.exp, World.player.coin, World.player.gold });
			Assert.Empty(World.chat);
		}
	}
}
