/*
 * The purchase result that LitJson fills by field name in recIap.
 */
using UnityEngine;

public class O4IapInfo {
	public string rechargestate;
	public string loginAccountID;
	public int loginServerid;
}
