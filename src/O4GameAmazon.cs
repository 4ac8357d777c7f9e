/*
 * Bridges the game to an Android activity for account login and store purchases. initSdk and
 * BuyIap call Java methods on the current activity, passing "StaticGameUI" together with the name
 * of the method to answer: loginRec or recIap. Both answers arrive as JSON and are parsed with
 * LitJson. The object survives scene loads, and pressing Escape asks whether to quit.
 */
using UnityEngine;
using LitJson;
using Misc.Core.Signals;

public class O4GameAmazon : MonoBehaviour
{
	private static string UNITY_CLASS = "com.unity3d.player.UnityPlayer";

	private static O4GameAmazon s_instance;
	
	public static O4GameAmazon instance {
        get {
			// The instance is looked up lazily. If no such object exists, the field stays null, so
			// the next access searches again.
			if (null == s_instance) {
				s_instance = FindObjectOfType (typeof(O4GameAmazon)) as O4GameAmazon;
				if (null == s_instance) {
                  Debug.Log ("Fail to get O4GameAmazon Manager Instance");
                }
			}

			return s_instance;
		}
	}

    Slot<UIMessageBoxConfirmType> OnConfirmQuit = delegate(UIMessageBoxConfirmType type)
    {
        // Choosing OK ends the process at once. Any other choice just closes the box.
        if (type == UIMessageBoxConfirmType.OK)
            System.Diagnostics.Process.GetCurrentProcess().Kill();
    };

	void Awake ()
	{
		DontDestroyOnLoad (this);
	}

    public ChargeShopData shopData;

    public string onlyid;

	public void initSdk() 
	{
		AndroidJavaClass up = new AndroidJavaClass(UNITY_CLASS);
		AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("StartLoginActivityU3D","StaticGameUI","loginRec");
	}

	public void loginRec(string str)
	{
		O4LoginInfo loginInfo = JsonMapper.ToObject<O4LoginInfo> (str);

		// Copies the account ID, timestamp and signature into the UserInfo singleton, and only
		// then starts the gateway login, which may read them.
		mySingleton<UserInfo> . Instance . accid = loginInfo.loginAccountID; 
		mySingleton<UserInfo> . Instance . timestamp = loginInfo.t;
		mySingleton<UserInfo> . Instance . safecode = loginInfo.sign; 

		UIGateway . Instance . OnAccountLogin ();
	}

	public void BuyIap(string shopUid)
	{
		AndroidJavaClass up = new AndroidJavaClass(UNITY_CLASS);
		AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
		
		// The argument order is account ID, empty, server ID, empty, SKU, and the receiver object
		// and method for the result.
		jo.Call("StartAmazonRechargeActivityWithSKUid",mySingleton<UserInfo> . Instance . accid,string.Empty,mySingleton<UserInfo> . Instance . server_id.ToString(),string.Empty,shopUid,"StaticGameUI","recIap");

        shopData = mySingleton<MyChargeManager>.Instance.GetChargeShopItemData(shopUid);
        // Builds accid, then shopUid, "_", server_id, "_", and local time as yyyyMMddHHmmss. For
        // example, "12" with "gem1" on server 3 gives "12gem1_3_" followed by the timestamp.
        onlyid = mySingleton<UserInfo>.Instance.accid + shopUid + "_" + mySingleton<UserInfo>.Instance.server_id.ToString() + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss");

	}

	public void recIap(string str)
	{
		O4IapInfo loginInfo = JsonMapper.ToObject<O4IapInfo> (str);

        // The top tint is closed for every result, whether the purchase succeeded or not.
        mySingleton<MyUIManager>.Instance.UI_TopTint.Close();

        // Compares against the literal string "true". shopData is non-null only after BuyIap has
        // found the item.
        if (shopData != null && loginInfo.rechargestate == "true")
            {//交易成功!
            
        }
	}

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("system_quit_tint"), UIMessageBoxType.OkCancel, OnConfirmQuit, 0f);
        }
    }
}
