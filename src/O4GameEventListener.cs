/*
 * Does the same login and purchase bridging as O4GameAmazon, through the activity's
 * StartRechargeActivityWithSKUid method. initSdk asks the Android activity to log in and names
 * loginRec on "StaticGameUI" for the reply. loginRec stores the parsed credentials in UserInfo and
 * starts the gateway login. BuyIap starts a purchase, remembers the item and an order string, and
 * recIap receives the JSON result. Escape opens a quit confirmation whose OK ends the process.
 */
using UnityEngine;
using LitJson;
using Misc.Core.Signals;

public class O4GameEventListener : MonoBehaviour
{
private static string UNITY_CLASS = "com.unity3d.player.UnityPlayer";
	
	private static O4GameEventListener s_instance;

	public static O4GameEventListener instance {
        get {
			// If no object of this type exists, the field stays null and a message is logged, so
			// the search repeats on the next access.
			if (null == s_instance) {
				s_instance = FindObjectOfType (typeof(O4GameEventListener)) as O4GameEventListener;
				if (null == s_instance) {
                  Debug.Log ("Fail to get O4GameEventListener Manager Instance");
                }
			}

			return s_instance;
		}
	}

	void Awake ()
	{
		DontDestroyOnLoad (this);
	}

    Slot<UIMessageBoxConfirmType> OnConfirmQuit = delegate(UIMessageBoxConfirmType type)
        {
            if (type == UIMessageBoxConfirmType.OK)
                System.Diagnostics.Process.GetCurrentProcess().Kill();
        };

    public ChargeShopData shopData;

    public string onlyid;

	public void initSdk() 
	{
		AndroidJavaClass up = new AndroidJavaClass(UNITY_CLASS);
		AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
		// The two strings name the receiver object and the method that are passed to the Java side
		// for the login result.
		jo.Call("StartLoginActivityU3D","StaticGameUI","loginRec");
	}

	public void loginRec(string str)
	{
		O4LoginInfo loginInfo = JsonMapper.ToObject<O4LoginInfo> (str);

		mySingleton<UserInfo> . Instance . accid = loginInfo.loginAccountID;
		mySingleton<UserInfo> . Instance . timestamp = loginInfo.t;
		mySingleton<UserInfo> . Instance . safecode = loginInfo.sign;

		UIGateway . Instance . OnAccountLogin ();
	}

	public void BuyIap(string shopUid)
	{
		AndroidJavaClass up = new AndroidJavaClass(UNITY_CLASS);
		AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
		
		// The argument order is account ID, empty, server ID, empty, SKU, then the receiver object
		// and method for recIap.
		jo.Call("StartRechargeActivityWithSKUid",mySingleton<UserInfo> . Instance . accid,string.Empty,mySingleton<UserInfo> . Instance . server_id.ToString(),string.Empty,shopUid,"StaticGameUI","recIap");

        shopData = mySingleton<MyChargeManager>.Instance.GetChargeShopItemData(shopUid);
        // Example: accid "12", shopUid "gem1" and server 3 give "12gem1_3_" followed by the local
        // time as yyyyMMddHHmmss.
        onlyid = mySingleton<UserInfo>.Instance.accid + shopUid + "_" + mySingleton<UserInfo>.Instance.server_id.ToString() + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss");

	}

	public void recIap(string str)
	{
		O4IapInfo loginInfo = JsonMapper.ToObject<O4IapInfo> (str);

        // Closing the top tint happens before the result is checked, so it is closed for every
        // result.
        mySingleton<MyUIManager>.Instance.UI_TopTint.Close();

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
