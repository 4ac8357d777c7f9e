// Stand-in for the Android bridge (AndroidJavaClass, AndroidJavaObject) and the game's Java activity: login as $GAME_ACCOUNT, unpaid billing.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace UnityEngine {
	public class AndroidJavaObject {
		static readonly List<KeyValuePair<int, string[]>> s_Answers = new List<KeyValuePair<int, string[]>>();

		readonly string m_ClassName;

		public AndroidJavaObject(string className) { m_ClassName = className; }

		public T GetStatic<T>(string fieldName) {
			if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			// Unity raises an AndroidJavaException for a field or method that Java lacks, while
			// this stub throws a plain Exception carrying the Java error text, both here and in
			// Call.
			throw new Exception("java.lang.NoSuchFieldError: " + m_ClassName + "." + fieldName);
		}

		public void Call(string methodName, params object[] args) {
			var answer = new JsonData();
			string objectName, method;
			if (m_ClassName == "com.unity3d.player.UnityPlayerActivity" && methodName == "StartLoginActivityU3D") {
				string account = Environment.GetEnvironmentVariable("GAME_ACCOUNT");
				if (string.IsNullOrEmpty(account))
					account = "guest";
				string t = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
				answer["loginAccountID"] = account;
				answer["loginServerid"] = "1";
				answer["loginNickName"] = account;
				answer["t"] = t;
				answer["sign"] = Md5(account + t);
				objectName = (string)args[0];
				method = (string)args[1];
			} else if (m_ClassName == "com.unity3d.player.UnityPlayerActivity" && (methodName == "StartRechargeActivityWithSKUid" || methodName == "StartAmazonRechargeActivityWithSKUid")) {
				// accid, "", server id, "", sku, object, method
				int serverId;
				int.TryParse((string)args[2], out serverId);
				answer["rechargestate"] = "false";
				answer["sku"] = (string)args[4];
				answer["loginAccountID"] = (string)args[0];
				answer["loginServerid"] = serverId;
				objectName = (string)args[5];
				method = (string)args[6];
			} else {
				throw new Exception("java.lang.NoSuchMethodError: " + m_ClassName + "." + methodName);
			}
			s_Answers.Add(new KeyValuePair<int, string[]>(Time.frameCount, new[] { objectName, method, answer.ToJson() }));
		}

		static string Md5(string text) {
			using (MD5 md5 = MD5.Create())
				return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
		}

		// The activity answers on the frame after the call, through UnitySendMessage.
		internal static void Answer() {
			foreach (KeyValuePair<int, string[]> a in s_Answers.ToArray())
				if (a.Key < Time.frameCount) {
					s_Answers.Remove(a);
					GameObject go = GameObject.Find(a.Value[0]);
					if (go == null)
						Debug.LogError("SendMessage: object " + a.Value[0] + " not found!");
					else
						go.SendMessage(a.Value[1], a.Value[2]);
				}
		}

		internal static void Reset() { s_Answers.Clear(); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
