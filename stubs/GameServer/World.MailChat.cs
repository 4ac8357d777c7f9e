// Stand-in for the game's server: reading and claiming mail, the chat channels, and the mail, chat lines and notices that it pushes unasked.
using System;
using System.Collections.Generic;
using System.Linq;
using proto;

namespace GameServer
{
	/// <summary>
	/// A message of the world file that comes due the given seconds after a login.
	/// </summary>
	public class Timed<T>
	{
		public int after;
		public T message;
	}

	public partial class World
	{
		// A chat line with no text.
		const int EmptyMessage = 90;
		// How many of the last lines a client gets when it opens the channels.
		const int RecentLines = 20;

		public List<Timed<t_mail_one>> new_mails = new List<Timed<t_mail_one>>();
		public List<Timed<p_chat_msg>> chat_lines = new List<Timed<p_chat_msg>>();
		public List<Timed<m_chat_notice_string_toc>> gm_notices = new List<Timed<m_chat_notice_string_toc>>();
		// The gold that a line costs, by channel.
		public Dictionary<string, int> chat_gold = new Dictionary<string, int>();
		public List<p_chat_msg> chat = new List<p_chat_msg>();

		/// <summary>
		/// From a login: the world file's new mails and other players' chat lines come due once, its
		/// GM notices to the client that logged in.
		/// </summary>
		void ScheduleMessages()
		{
			Client client = Current;
			new_mails.ForEach(entry => After(entry.after, () => { if (new_mails.Remove(entry)) SendMail(entry.message); }));
			chat_lines.ForEach(entry => After(entry.after, () => { if (chat_lines.Remove(entry)) Say(entry.message); }));
			gm_notices.ForEach(entry => After(entry.after, () => Push(entry.message, c => c == client)));
		}

		/// <summary>
		/// Puts a mail, sent now, first in the player's mails and tells the clients.
		/// </summary>
		public void SendMail(t_mail_one mail)
		{
			mail.id = mails.Count == 0 ? 1 : mails.Max(item => item.id) + 1;
			mail.send_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			mails.Insert(0, mail);
			Push(new m_mail_has_new_toc { mail = mail });
		}

		/// <summary>
		/// A game bulletin to every client: the id of a system_notice row and the texts for its {0}..{4}.
		/// </summary>
		public void PushNotice(int id, params string[] args)
		{
			Push(new m_chat_notice_toc { notice_id = id, args = new List<string>(args) });
		}

		object On(m_mail_read_tos request)
		{
			t_mail_one mail = mails.Find(item => item.id == request.id);
			if (mail == null)
				return new m_mail_read_toc { result = Result.NotFound, id = request.id };
			mail.is_read = 1;
			return new m_mail_read_toc { result = Result.Ok, id = mail.id };
		}

		/// <summary>
		/// The mail's coin, gold and goods go to the player and the bag, and the mail is deleted.
		/// </summary>
		object On(m_mail_get_attachment_tos request)
		{
			m_mail_get_attachment_toc reply = new m_mail_get_attachment_toc { id = request.id };
			t_mail_one mail = mails.Find(item => item.id == request.id);
			if (mail == null)
				reply.result = Result.NotFound;
			else if (mail.coin == 0 && mail.gold == 0 && mail.mail_goods.Count == 0)
				reply.result = Result.NothingToClaim;
			else
			{
				CurrentPlayer.coin += mail.coin;
				CurrentPlayer.gold += mail.gold;
				mail.mail_goods.ForEach(item => AddGoods(item.goods_tid, item.goods_num));
				mails.Remove(mail);
				reply.result = Result.Ok;
				reply.is_del = 1;
				reply.player.Add(CurrentPlayer);
			}
			return reply;
		}

		/// <summary>
		/// The recent lines that the client has not had yet; from now on it gets each new line.
		/// </summary>
		object On(m_chat_channel_open_tos request)
		{
			m_chat_channel_open_toc reply = new m_chat_channel_open_toc();
			reply.msg.AddRange(chat.Skip(Math.Max(Current.ChatSeen, chat.Count - RecentLines)));
			Current.ChatOpen = true;
			Current.ChatSeen = chat.Count;
			return reply;
		}

		object On(m_chat_channel_close_tos request)
		{
			Current.ChatOpen = false;
			Current.ChatSeen = chat.Count;
			return new m_chat_channel_close_toc();
		}

		object On(m_chat_chat_tos request)
		{
			m_chat_chat_toc reply = new m_chat_chat_toc();
			int gold;
			chat_gold.TryGetValue(request.channel.ToString(), out gold);
			if (string.IsNullOrWhiteSpace(request.content))
				reply.result = EmptyMessage;
			else if (CurrentPlayer.gold < gold)
				reply.result = Result.NotEnoughGold;
			else
			{
				reply.result = Result.Ok;
				if (gold > 0)
				{
					CurrentPlayer.gold -= gold;
					reply.player_change.Add(CurrentPlayer);
				}
				Say(new p_chat_msg { channel = request.channel, nick = CurrentPlayer.name, content = request.content });
			}
			return reply;
		}

		/// <summary>
		/// Adds a line to the chat: the clients with their channels open get it, the others hear that
		/// there is something new.
		/// </summary>
		void Say(p_chat_msg msg)
		{
			chat.Add(msg);
			Push(new m_chat_msg_toc { msg = msg }, client => client.ChatOpen);
			Push(new m_chat_has_new_toc(), client => !client.ChatOpen);
		}
	}

	public partial class Client
	{
		// Whether the client has the chat channels open, and how many lines of the chat it has had.
		public bool ChatOpen;
		public int ChatSeen;
	}
}
