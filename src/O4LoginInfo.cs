/*
 * The login reply fields that LitJson fills by name in loginRec.
 */
using UnityEngine;

public class O4LoginInfo {
	public string loginAccountID;
	public string loginServerid;
	public string loginNickName;
	public string t;
	public string sign;
}
