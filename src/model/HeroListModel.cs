using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// The owned heroes, sent once after login.
	/// </summary>
	public class HeroListModel : Model
	{
		public HeroListModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			m_hero_get_hero_list_toc message = new m_hero_get_hero_list_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(12001, message, 2);

			// The hero configs must be in place before heroes are built from them.
			mySingleton<MyHeroManager>.Instance.Initialize();
			mySingleton<MyHeroManager>.Instance.InitHeros(message);
		}

		public override bool Update ()
		{
			mySingleton<MyModelManager>.Instance.AddModel(new HeroUpdateModel());
			return false;
		}
	}
}
