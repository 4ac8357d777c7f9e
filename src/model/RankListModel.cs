using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// Hands a rank list of one type, with the player's own row, to the rank info screen if it is on top.
	/// </summary>
	public class RankListModel : Model
	{
		m_rank_list_toc message;

		public override void setData(MemoryStream stream)
		{
			message = new m_rank_list_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(21001, message, 2);
		}

		public override bool Update()
		{
			UIRankInfo rankInfo = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIRankInfo;
			if (rankInfo != null)
			{
				rankInfo.SetRank(message.rank_list, message.type, message.player_rank);
			}
			return false;
		}
	}
}
