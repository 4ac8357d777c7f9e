using UnityEngine;

/// <summary>
/// The first screen. Its button starts the SDK login; the SDK's answer comes back through
/// OnAccountLogin, which connects and logs in. It closes when the main scene has loaded.
/// </summary>
public class UIGateway : UIPanelBase
{
	public static UIGateway Instance;

	public tk2dUIItem ButtonLogin;
	public TextMesh Account;

	protected override void _Awake()
	{
		Instance = this;
		ButtonLogin.OnClick += OnLoginClick;
	}

	private void OnLoginClick()
	{
		O4GameEventListener listener = FindObjectOfType(typeof(O4GameEventListener)) as O4GameEventListener;
		if (listener != null)
		{
			listener.initSdk();
		}
		else
		{
			(FindObjectOfType(typeof(O4GameAmazon)) as O4GameAmazon).initSdk();
		}
	}

	public void OnAccountLogin()
	{
		Account.text = mySingleton<UserInfo>.Instance.accid;
		mySingleton<MyNetManager>.Instance.Connect();
		mySingleton<MyNetManager>.Instance.playerController.Login();
	}

	private void OnLevelWasLoaded(int level)
	{
		if (level == (int)MySystemManager.LevelLevel.Scene)
		{
			Close();
		}
	}
}
