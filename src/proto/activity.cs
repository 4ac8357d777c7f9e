/*
 * Protobuf-net contracts for destiny awards, daily login gifts, the growth fund, daily activities
 * and the pit raid challenge reply. The number in each ProtoMember is the wire field number, so a
 * field must keep its number even if it is renamed. List fields start as empty lists. The models
 * create a message with new and then deserialize into it, so a reply without a list field leaves
 * that list empty rather than null, while a missing nested message field stays null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	/// <summary>
	/// One award with its state. Both the destiny state reply and the claim reply carry a full list
	/// of these.
	/// </summary>
	[ProtoContract]
	public class t_destiny_award_state
	{
		[ProtoMember(1)] public int award_id;
		[ProtoMember(2)] public int state;
	}

	[ProtoContract]
	public class m_destiny_state_toc
	{
		[ProtoMember(1)] public List<t_destiny_award_state> award_state_list = new List<t_destiny_award_state>();
	}

	[ProtoContract]
	public class m_destiny_get_award_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_destiny_award_state> award_state_list = new List<t_destiny_award_state>();
	}

	/// <summary>
	/// It has no members, so it encodes to zero bytes, and its arrival is the only information it
	/// carries.
	/// </summary>
	[ProtoContract]
	public class m_destiny_has_award_toc
	{
	}

	[ProtoContract]
	public class t_day_login_gift_state
	{
		[ProtoMember(1)] public int day;
		[ProtoMember(2)] public int state;
	}

	[ProtoContract]
	public class m_day_login_state_toc
	{
		[ProtoMember(1)] public int day;
		[ProtoMember(2)] public int charge_gold;
		[ProtoMember(3)] public int today_end_time;
		[ProtoMember(4)] public List<t_day_login_gift_state> gift_state = new List<t_day_login_gift_state>();
	}

	[ProtoContract]
	public class m_day_login_get_gift_toc
	{
		[ProtoMember(1)] public int result;
	}

	/// <summary>
	/// Shared by the growth fund state, buy and award replies. The buy and award replies also carry
	/// player_change lists of p_player.
	/// </summary>
	[ProtoContract]
	public class t_growth_fund_state
	{
		[ProtoMember(1)] public int state;
		[ProtoMember(2)] public int buy_level;
		[ProtoMember(3)] public List<int> got_list = new List<int>();
	}

	[ProtoContract]
	public class m_growth_fund_state_toc
	{
		[ProtoMember(1)] public t_growth_fund_state state;
	}

	[ProtoContract]
	public class m_growth_fund_buy_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public t_growth_fund_state state;
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_growth_fund_get_award_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public t_growth_fund_state state;
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	/// <summary>
	/// Overall daily activity progress. It is sent alongside the per-task list in each of the three
	/// daily activity replies.
	/// </summary>
	[ProtoContract]
	public class t_daily_activity_state
	{
		[ProtoMember(1)] public int act_value;
		[ProtoMember(2)] public List<int> award_id_list = new List<int>();
	}

	/// <summary>
	/// The player's progress on a daily task; state 1 is done and not yet claimed, 2 claimed.
	/// </summary>
	[ProtoContract]
	public class t_daily_activity
	{
		[ProtoMember(1)] public int activity_id;
		[ProtoMember(2)] public int state;
		[ProtoMember(3)] public int num;
		[ProtoMember(4)] public int max_num;
	}

	[ProtoContract]
	public class m_daily_activity_state_toc
	{
		[ProtoMember(1)] public t_daily_activity_state state;
		[ProtoMember(2)] public List<t_daily_activity> activity_list = new List<t_daily_activity>();
	}

	[ProtoContract]
	public class m_daily_activity_award_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public t_daily_activity_state state;
		[ProtoMember(3)] public List<t_daily_activity> activity_list = new List<t_daily_activity>();
	}

	/// <summary>
	/// Of the three daily activity replies, only this finish reply also carries player_change.
	/// </summary>
	[ProtoContract]
	public class m_daily_activity_finish_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public t_daily_activity_state state;
		[ProtoMember(3)] public List<t_daily_activity> activity_list = new List<t_daily_activity>();
		[ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
	}

	/// <summary>
	/// Carried by m_login_toc as its section_charge field.
	/// </summary>
	[ProtoContract]
	public class t_section_charge_state
	{
		[ProtoMember(1)] public int charge_need;
		[ProtoMember(2)] public int goods_tid;
		[ProtoMember(3)] public int expire_time;
	}

	/// <summary>
	/// RobpitChallengeModel hands this whole reply to MyRobpitManager.setChallenge without reading
	/// its fields.
	/// </summary>
	[ProtoContract]
	public class m_robpit_challenge_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public int challenge_time;
		[ProtoMember(3)] public int seed;
	}
}
