using System.Collections.Generic;
using System.IO;
using proto;

namespace model
{
	/// <summary>
	/// The player's dungeon records: each is written to its dungeon, and the dungeons screen and the
	/// difficulty popup show them when they are open.
	/// </summary>
	public class DungeonStateModel : Model
	{
		m_dungeon_state_toc message;

		public DungeonStateModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_dungeon_state_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(14002, message, 2);
		}

		public override bool Update ()
		{
			SetStates(message.dungeons);
			return false;
		}

		public static void SetStates (List<p_dungeon_state> records)
		{
			foreach (p_dungeon_state record in records)
			{
				mySingleton<MyDungeonManager>.Instance.SetDungeonState(record.dungeon_id, record.times, record.last_finish_time);
			}
			UIControl control = mySingleton<MyUIManager>.Instance.UI_Control;
			IDungeonModule dungeons = control.GetUI(UIConfig.ui_Dungeons) as IDungeonModule;
			if (dungeons != null)
			{
				dungeons.UpdateDungeonModule();
			}
			// The popup counts the attempts as it becomes active; the frame loop activates it again.
			if (control.CurrentLayer.GetTop() is UIDungeonNewDifficulty)
			{
				control.CurrentLayer.GetTop().Deactive();
			}
		}
	}

	/// <summary>
	/// Entering a dungeon: the server's new record of it, or the notice of why not.
	/// </summary>
	public class DungeonEnterModel : Model
	{
		m_dungeon_enter_toc message;

		public DungeonEnterModel ()
		{
		}

		public override void setData (MemoryStream stream)
		{
			message = new m_dungeon_enter_toc();
			mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
			myDebug.ProtoLog(14001, message, 2);
		}

		public override bool Update ()
		{
			if (message.result != 1)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
				return false;
			}
			DungeonStateModel.SetStates(new List<p_dungeon_state> { message.record });
			return false;
		}
	}
}
