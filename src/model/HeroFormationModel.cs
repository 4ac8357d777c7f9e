/*
 * Decodes the saved formations reply and passes the whole message to the hero manager while
 * setData runs, so Update has nothing left to do. LoginModel requests this reply after a good
 * login.
 */
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// The saved line-up of each battle type.
	/// </summary>
	public class HeroFormationModel : Model
	{
		public HeroFormationModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_hero_get_formation_toc message = new m_hero_get_formation_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(12002, message, 2);

			mySingleton<MyHeroManager>.Instance.InitHeroFormation(message);
		}

		public override bool Update ()
		{
			return false;
		}
	}
}
