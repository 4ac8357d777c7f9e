/*
 * Keeps chat messages, per-channel chat counts and a new-message flag, plus a queue of system
 * notices. EnqueueNotice adds a notice at either end of a linked list and DequeueNotice takes from
 * the head, returning null when the queue is empty.
 */
using System.Collections.Generic;
using proto;

public class MyChatManager : mySingleton<MyChatManager>
{
	public readonly List<p_chat_msg> Messages = new List<p_chat_msg>();
	public List<t_chat_channel_times> ChatTimes = new List<t_chat_channel_times>();
	public bool HasNewMessage;

	readonly LinkedList<SystemNoticeData> _notices = new LinkedList<SystemNoticeData>();

	public SystemNoticeConfig GetNoticeConfig(int id)
	{
		// Searches the game collection's notice list on each call and returns null when no id
		// matches.
		return mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").SystemNoticeConfigList.Find(config => config.id == id);
	}

	/// <summary>
	/// A unique notice is dropped when the same text is already waiting; an urgent one goes to the
	/// head of the queue.
	/// </summary>
	public bool EnqueueNotice(SystemNoticeData notice, bool unique, bool urgent)
	{
		if (unique)
		{
			foreach (SystemNoticeData queued in _notices)
			{
				// Compares text only, so notices with different ids but the same content count as
				// duplicates.
				if (queued.Content == notice.Content)
					return false;
			}
		}
		if (urgent)
			_notices.AddFirst(notice);
		else
			_notices.AddLast(notice);
		return true;
	}

	public SystemNoticeData DequeueNotice()
	{
		if (_notices.Count == 0)
			return null;
		SystemNoticeData notice = _notices.First.Value;
		_notices.RemoveFirst();
		return notice;
	}

	public void PushMessage(p_chat_msg msg)
	{
		Messages.Add(msg);
	}

	public void PushMessages(List<p_chat_msg> msgs)
	{
		Messages.AddRange(msgs);
	}

	public void SetChatTimes(List<t_chat_channel_times> times)
	{
		ChatTimes = times;
	}

	public void SetNewMessage(bool value)
	{
		HasNewMessage = value;
	}
}
