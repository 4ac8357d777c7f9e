/*
 * Sends the requests of the seven-day login, the destiny awards, the growth fund and the maze
 * through the shared network manager. Each method builds one message from its arguments and
 * returns without waiting, and models such as DayLoginStateModel handle the replies.
 */
using proto;

public class ActivityController
{
	public void GetDayLoginState()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_day_login_state_tos());
	}

	/// <summary>
	/// After a successful claim, DayLoginGetGiftModel calls GetDayLoginState, so the day-login
	/// screen gets its new state.
	/// </summary>
	public void GetDayLoginGift(int day)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_day_login_get_gift_tos { day = day });
	}

	public void GetDestinyState()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_destiny_state_tos());
	}

	public void GetDestinyAward(int awardId)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_destiny_get_award_tos { award_id = awardId });
	}

	public void GetGrowthFundState()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_growth_fund_state_tos());
	}

	public void GetGrowthBuy()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_growth_fund_buy_tos());
	}

	public void GetGrowthFundAward(int awardId)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_growth_fund_get_award_tos { award_id = awardId });
	}

	public void MazeScoreAwardGet(int id)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_maze_score_award_get_tos { id = id });
	}

	public void MazeTreasureOpen()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_maze_treasure_open_tos());
	}
}
