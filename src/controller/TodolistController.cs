/*
 * Sends the daily task requests: the state, the points award and finishing a task by id.
 * LoginModel asks for the state after login.
 */
using proto;

public class TodolistController
{
	public void GetActivityState()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_daily_activity_state_tos());
	}

	public void GetActivityAward()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_daily_activity_award_tos());
	}

	public void Finish(int activityId)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_daily_activity_finish_tos { activity_id = activityId });
	}
}
