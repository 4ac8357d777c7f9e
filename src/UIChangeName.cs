/*
 * Rename popup. Name parts are loaded once from config in _Awake, and each activation fills the
 * input with the current name or a random one. Every text change re-evaluates the OK toggle. OK
 * sends the name at once when the player has none, and otherwise only after a confirm box; sending
 * does not close the popup.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class UIChangeName : UIPopBase 
{
	public tk2dUIItem ButtonOK;
	public tk2dUIItem ButtonCancel;
	public tk2dUIItem ButtonRandom;
	public tk2dUITextInputEx TextInput;
	public tk2dUIToggleButton ButtonToggleOk;
	
	private string[] _firstnames;
	private string[] _middlenames;
	private string[] _surnames;
	
	protected override void _Awake() 
	{
		
		ButtonOK.OnClickUIItem += OnButtonClick;
		ButtonCancel.OnClickUIItem += OnButtonClick;
		ButtonRandom.OnClickUIItem += OnButtonClick;
		TextInput.OnTextChange += OnTextChange;
		
		string strf = Regex.Unescape(mySingleton<MyConfigManager>.Instance.GetGameConfig("firstname"));
		string strm = Regex.Unescape(mySingleton<MyConfigManager>.Instance.GetGameConfig("middlename"));
		string strs = Regex.Unescape(mySingleton<MyConfigManager>.Instance.GetGameConfig("surname"));
		
		mySingleton<MyConfigManager>.Instance.UnloadGameConfig("firstname");
		mySingleton<MyConfigManager>.Instance.UnloadGameConfig("middlename");
		mySingleton<MyConfigManager>.Instance.UnloadGameConfig("surname");
		
		// Split on commas, so a config value of "A,B" gives two entries.
		_firstnames = strf.Split(',');
		_middlenames = new string[0];    //暂时不加载姓名的第二个字
		_surnames = strs.Split(',');
	}
	
	protected override void _OnActived ()
	{
		base._OnActived ();
		
		Init();
	}
	
	public void Init()
	{
		// With no middle names loaded, a random name is a first name, a space, then a surname; for
		// example "A" and "X" give "A X".
		TextInput.Text = string.IsNullOrEmpty(mySingleton<PlayerInfo>.Instance.playerName) ? ( _firstnames[ Random.Range(0, _firstnames.Length) ] + (_middlenames.Length > 0 ? _middlenames[ Random.Range(0, _middlenames.Length) ] : " ") + _surnames[ Random.Range(0, _surnames.Length) ] ) : mySingleton<PlayerInfo>.Instance.playerName;
		
		OnTextChange(null);
	}
	
	void OnTextChange (tk2dUITextInputEx input = null)
	{
		// OK is on only for non-empty text that differs from the current name.
		ButtonToggleOk.IsOn = !string.IsNullOrEmpty(TextInput.Text) && TextInput.Text != mySingleton<PlayerInfo>.Instance.playerName;
	}
	
	void OnButtonClick(tk2dUIItem item)
	{
		if( item == ButtonOK )
		{
			if(string.IsNullOrEmpty(mySingleton<PlayerInfo>.Instance.playerName))
			{
				SendChangeName();
			}
			else
			{
				mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("changename_tint"), UIMessageBoxType.OkCancel, delegate(UIMessageBoxConfirmType type) {			
						if( type == UIMessageBoxConfirmType.OK )
						{
							SendChangeName();
						}
					 	else
						{
							// Declining the confirm box re-evaluates the OK toggle from the
							// current text.
							OnTextChange ();
						}
					});
			}
		}
		else if( item == ButtonCancel )
		{
			Close();
		}
		else if( item == ButtonRandom )
		{
			// Same random scheme as Init, then the toggle is re-evaluated because setting Text
			// here is followed by an explicit call.
			TextInput.Text = _firstnames[ Random.Range(0, _firstnames.Length) ] + (_middlenames.Length > 0 ? _middlenames[ Random.Range(0, _middlenames.Length) ] : " ") + _surnames[ Random.Range(0, _surnames.Length) ];
			OnTextChange();
		}
	}
	
	void SendChangeName()
	{
		mySingleton<MyNetManager>.Instance.playerController.ChangeName( TextInput.Text );
	}
}
