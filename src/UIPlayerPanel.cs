/*
 * Player info popup showing name, level, exp, hero level cap, account id, head icon and, for guild
 * members, the guild block. UpdateInfos refreshes all of these from the player and guild
 * singletons on each activation. Buttons open the rename, avatar and own-guild popups, or confirm
 * and quit the application. The toggle mutes or unmutes sound and effects together and stores the
 * choice.
 */
using UnityEngine;

public class UIPlayerPanel : UIPopBase 
{
	public TextMesh PlayerName;
	public TextMesh PlayerLevel;
	public TextMesh PlayerExp;
	public TextMesh HeroLevelLimit;
	public TextMesh PlayerID;
	public tk2dUIItem ButtonChangeName;
	public tk2dUIItem ButtonChangeHead;
	public tk2dUIItem ButtonClose;
	public tk2dUIItem ButtonSysConfig;
	public tk2dSprite HeadIcon;
	
	public GameObject GuildInfo;
	public TextMesh GuildName;
	public TextMesh GuildID;
	public tk2dUIItem OpenGuildBtn;
	public tk2dUIToggleButton SoundControl;
	
	public tk2dUIItem ExitBtn;
	
	protected override void _Awake ()
	{
		base._Awake ();
		
		ButtonChangeName.OnClickUIItem += OnButtonClick;
		ButtonChangeHead.OnClickUIItem += OnButtonClick;
		ButtonSysConfig.OnClickUIItem += OnButtonClick;
		ButtonClose.OnClick += Close;
		OpenGuildBtn.OnClickUIItem += OnButtonClick;
		// The toggle starts on unless both effects and sound are muted, so one muted channel alone
		// still shows it on.
		SoundControl.IsOn = !(MySoundManager.Instance.IsMuteSE && MySoundManager.Instance.IsMuteSound);
		SoundControl.OnToggle += OnSoundToggle;
		
		ExitBtn.OnClickUIItem += OnButtonClick;
	}

	void OnSoundToggle (tk2dUIToggleButton obj)
	{
		MySoundManager.Instance.MuteSE(!obj.IsOn);
		MySoundManager.Instance.MuteSound(!obj.IsOn);
		
		// Stored as 1 when muted and 0 when on, then saved at once.
		PlayerPrefs.SetInt("mute_sound", obj.IsOn ? 0 : 1);
		PlayerPrefs.Save();
	}	
	protected override void _OnActived ()
	{
		base._OnActived ();
		
		UpdateInfos();
	}

	void OnButtonClick(tk2dUIItem item)
	{
		if( item == ButtonChangeName )
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI( UIConfig.ui_ChangeName );
		}
		else if( item == ButtonChangeHead )
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI( UIConfig.ui_ChangeAvatar );
		}
		else if( item == OpenGuildBtn)
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI( UIConfig.ui_GuildMine);
		}
		else if( item == ExitBtn)
		{
			// The application quits only on OK; any other answer leaves the game running.
			mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("player_panel_exitgame"), UIMessageBoxType.OkCancel, delegate(UIMessageBoxConfirmType type) {			
				if( type == UIMessageBoxConfirmType.OK )
				{
					Application.Quit();
				}
			});
		}
	}
	
	public void UpdateInfos()
	{
		PlayerName.text = mySingleton<PlayerInfo>.Instance.playerName;
		// Each line is a localized label followed directly by the value; for example, exp shows as
		// the label plus "35/100".
		PlayerLevel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("player_level") + mySingleton<PlayerInfo>.Instance.level;
		PlayerExp.text = mySingleton<MyLanguageManager>.Instance.GetSysText("player_exp") + mySingleton<PlayerInfo>.Instance.exp + "/" + mySingleton<PlayerInfo>.Instance.exp_max;
		HeroLevelLimit.text = mySingleton<MyLanguageManager>.Instance.GetSysText("player_herolevelmax") + mySingleton<PlayerInfo>.Instance.hero_level;
		PlayerID.text = mySingleton<MyLanguageManager>.Instance.GetSysText("player_account_id") + mySingleton<PlayerInfo>.Instance.id;
		HeadIcon.SetSprite( mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), ""+mySingleton<PlayerInfo>.Instance.head );
		// For players without a guild the block is hidden, not cleared, so earlier guild text
		// stays in it.
		if(mySingleton<MyGuildManage>.Instance.IsGuild)
		{
			GuildInfo.SetActive(true);
			GuildID.text = mySingleton<MyLanguageManager>.Instance.GetSysText("player_guildid")+mySingleton<MyGuildManage>.Instance.MyGuildInfo.guild_id;
			GuildName.text = mySingleton<MyLanguageManager>.Instance.GetSysText("player_guildname")+mySingleton<MyGuildManage>.Instance.MyGuildInfo.guild_name;
		}else {
			GuildInfo.SetActive(false);
		}
	}
}
