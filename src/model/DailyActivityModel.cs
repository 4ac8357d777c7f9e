using System.Collections.Generic;
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// The daily tasks and activity points: the to-do list manager takes the tasks, and the to-do
	/// list shows them and the activity bar when it is open, as does a screen of tasks on top.
	/// </summary>
	public class DailyActivityStateModel : Model
	{
		m_daily_activity_state_toc message;

		public DailyActivityStateModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_daily_activity_state_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(17001, message, 2);
		}

		public override bool Update ()
		{
			Show(message.state, message.activity_list);
			return false;
		}

		public static void Show (t_daily_activity_state state, List<t_daily_activity> activities)
		{
			mySingleton<MyTodolistManager>.Instance.SetActivities(activities);
			UIToDoList todolist = mySingleton<MyUIManager>.Instance.UI_Control.GetUI(UIConfig.ui_ToDoList) as UIToDoList;
			if (todolist != null)
			{
				todolist.UpdateTodolistModule();
				todolist.SetProTree(state);
			}
			ITaskModule tasks = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as ITaskModule;
			if (tasks != null)
				tasks.UpdateTaskModule();
		}
	}

	/// <summary>
	/// A finished task claimed: its awards change the player and the bag, and the tasks and points
	/// are shown again; a refusal shows its notice.
	/// </summary>
	public class DailyActivityFinishModel : Model
	{
		m_daily_activity_finish_toc message;

		public DailyActivityFinishModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_daily_activity_finish_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(17003, message, 2);
		}

		public override bool Update ()
		{
			if (GetPlayerInfoModel.Apply(message.result, message.player_change))
			{
				DailyActivityStateModel.Show(message.state, message.activity_list);
				mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
			}
			return false;
		}
	}

	/// <summary>
	/// A milestone of the activity points claimed: its goods come to the bag and the bar is shown
	/// again; a refusal shows its notice.
	/// </summary>
	public class DailyActivityAwardModel : Model
	{
		m_daily_activity_award_toc message;

		public DailyActivityAwardModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_daily_activity_award_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(17002, message, 2);
		}

		public override bool Update ()
		{
			if (message.result != 1)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
				return false;
			}
			DailyActivityStateModel.Show(message.state, message.activity_list);
			mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
			return false;
		}
	}
}
