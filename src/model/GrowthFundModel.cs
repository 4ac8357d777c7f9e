using System.IO;
using proto;
using UnityEngine;

namespace model
{
	/// <summary>
	/// The growth fund's state, shown on the growth fund page when it is shown.
	/// </summary>
	public class GrowthFundStateModel : Model
	{
		m_growth_fund_state_toc message;

		public GrowthFundStateModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_growth_fund_state_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(18011, message, 2);
		}

		public override bool Update ()
		{
			Show(message.state);
			return false;
		}

		public static void Show (t_growth_fund_state state)
		{
			UIGrowthFund page = Object.FindObjectOfType(typeof(UIGrowthFund)) as UIGrowthFund;
			if (page != null)
			{
				page.SetData(state);
			}
		}
	}

	/// <summary>
	/// The fund bought: the gold paid and the new state; a refusal shows its notice.
	/// </summary>
	public class GrowthFundBuyModel : Model
	{
		m_growth_fund_buy_toc message;

		public GrowthFundBuyModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_growth_fund_buy_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(18012, message, 2);
		}

		public override bool Update ()
		{
			if (GetPlayerInfoModel.Apply(message.result, message.player_change))
			{
				GrowthFundStateModel.Show(message.state);
			}
			return false;
		}
	}

	/// <summary>
	/// A level's award of the fund: the gold got and the new state; a refusal shows its notice.
	/// </summary>
	public class GrowthFundGetAwardModel : Model
	{
		m_growth_fund_get_award_toc message;

		public GrowthFundGetAwardModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_growth_fund_get_award_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(18013, message, 2);
		}

		public override bool Update ()
		{
			if (GetPlayerInfoModel.Apply(message.result, message.player_change))
			{
				GrowthFundStateModel.Show(message.state);
			}
			return false;
		}
	}
}
