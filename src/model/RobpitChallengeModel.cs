using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// Hands a pit raid challenge reply to the pit raid manager.
	/// </summary>
	public class RobpitChallengeModel : Model
	{
		m_robpit_challenge_toc message;

		public RobpitChallengeModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_robpit_challenge_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(23001, message, 2);
		}

		public override bool Update ()
		{
			mySingleton<MyRobpitManager>.Instance.setChallenge(message);
			return false;
		}
	}
}
