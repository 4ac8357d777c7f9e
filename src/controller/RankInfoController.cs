/*
 * Requests a rank list, sending the RankType as its int value.
 */
using proto;

public class RankInfoController
{
	public void getRankList(RankType type)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_rank_list_tos { type = (int)type });
	}
}
