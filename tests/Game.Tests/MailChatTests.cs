/*
 * Drives the mail and chat screens end to end against the in-process game world: a test may change
 * World under its lock, logs in, works the screens through simulated clicks and typing, and waits
 * with RunUntil for the client to catch up. DueSoon arms the first timed entry of a world queue
 * before Login, so a server push arrives while the test runs. Results are checked on the client
 * singletons and, under the same lock, on the world itself.
 */
using System.Collections.Generic;
using proto;
using UnityEngine;
using Xunit;

public class MailChatTests : GameTest
{
	/// <summary>
	/// Entry 0 is the mail shown first, which is where a newly arrived mail is expected to land.
	/// </summary>
	static UIMailItem MailAt(UIMailbox mailbox, int index)
	{
		return (UIMailItem)mailbox.Mails.Items[index];
	}

	// The first of the world's timed entries comes due a second after the login.
	T DueSoon<T>(List<GameServer.Timed<T>> entries)
	{
		// The world is shared with the server side that runs alongside the client, so its lists
		// are changed only under this lock. The entry's message is returned so the test knows the
		// text to wait for; an empty list throws.
		lock (World)
		{
			entries[0].after = 1;
			return entries[0].message;
		}
	}

	[Fact]
	public void AClaimedMailPaysAndGoesAChatLineComesBackAndANewMailShowsFirst()
	{
		// Read before Login so the title of the mail that arrives later is known.
		string newTitle = DueSoon(World.new_mails).title;
		Login();
		PlayerInfo player = mySingleton<PlayerInfo>.Instance;
		// Baselines, so the claim is checked as deltas: 50 gold, 1000 coin and 5 of item 10001.
		int gold = player.gold, coin = player.coin, potions = MyGoodsManager.Instance.GetCountByTypeID(10001);

		UIMailbox mailbox = Open<UIMailbox>(UIConfig.ui_Mailbox);
		UIMailItem welcome = (UIMailItem)mailbox.Mails.Items.Find(item => ((UIMailItem)item).Mail.HasAttachments());
		MailItem mail = welcome.Mail;
		welcome.UIItem.SimulateClick();
		// Waiting for HasRead makes sure the open round trip finished before the shown content is
		// compared.
		RunUntil(() => mail.HasRead());
		Assert.Equal(mail.content.text, mailbox.Content.text);
		mailbox.ButtonClaim.SimulateClick();
		// The rising item count is the sign that the claim reply was applied; gold and coin are
		// checked in that same state.
		RunUntil(() => MyGoodsManager.Instance.GetCountByTypeID(10001) > potions);
		Assert.Equal(gold + 50, player.gold);
		Assert.Equal(coin + 1000, player.coin);
		Assert.Equal(potions + 5, MyGoodsManager.Instance.GetCountByTypeID(10001));
		Assert.DoesNotContain(mailbox.Mails.Items, item => ((UIMailItem)item).Mail == mail);
		Assert.False(mailbox.ButtonClaim.gameObject.activeSelf);

		// The mail armed by DueSoon must be placed at index 0 and carry the unread mark.
		RunUntil(() => MailAt(mailbox, 0).Title.text == newTitle);
		Assert.Equal(newTitle, MailAt(mailbox, 0).Title.text);
		Assert.Equal("*", MailAt(mailbox, 0).ReadMark.text);

		UIChat chat = Open<UIChat>(UIConfig.ui_Chat);
		chat.TextInput.SimulateType("Who is up for the tower?");
		chat.ButtonSend.SimulateClick();
		RunUntil(() => chat.Content.text.Contains("Who is up"));
		// The echoed line is prefixed with the sender, the logged-in player's name.
		Assert.Contains("Traveler: Who is up for the tower?", chat.Content.text);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void AnEmptyLineOrTooLittleGoldShowsTheServerNoticeAndSaysNothing()
	{
		lock (World)
		{
			// Clearing the timed lines keeps pushed chat out, so World.chat can be asserted empty
			// at the end.
			World.chat_lines.Clear();
		}
		Login();
		UIChat chat = Open<UIChat>(UIConfig.ui_Chat);
		TextMesh tint = mySingleton<MyUIManager>.Instance.UI_TextTint.Text;
		// Whitespace-only text counts as empty; the refusal comes back as a notice in the tint.
		chat.TextInput.SimulateType("  ");
		chat.ButtonSend.SimulateClick();
		RunUntil(() => tint.text == "Say something first.");
		Assert.Equal("Say something first.", tint.text);

		lock (World)
		{
			// Only the world's gold drops; the client still shows 500, so this refusal can only
			// come from the server's check.
			World.player.gold = 1;
		}
		chat.TextInput.SimulateType("Hello");
		chat.ButtonSend.SimulateClick();
		RunUntil(() => tint.text == "Not enough gold.");
		Assert.Equal("Not enough gold.", tint.text);
		// Nothing moved on either side: the client keeps 500 gold and no message, the world keeps
		// 1 gold and no line.
		Assert.Equal(500, mySingleton<PlayerInfo>.Instance.gold);
		Assert.Empty(mySingleton<MyChatManager>.Instance.Messages);
		lock (World)
		{
			Assert.Equal(1, World.player.gold);
			Assert.Empty(World.chat);
		}
	}

	[Fact]
	public void ALineSaidWhileTheChannelsAreClosedComesOnceWithTheNextOpening()
	{
		string line = DueSoon(World.chat_lines).content;
		Login();
		UIChat chat = Open<UIChat>(UIConfig.ui_Chat);
		// Clicking the mask closes the chat; waiting until the world holds the line makes sure it
		// was said while the window was closed.
		chat.Mask.SimulateClick();
		RunUntil(() => { lock (World) return World.chat.Count > 0; });

		Open<UIChat>(UIConfig.ui_Chat);
		RunUntil(() => chat.Content.text.Contains(line));
		// Closing and reopening again must not add the line a second time: after one send the
		// manager holds exactly 2 messages, the pushed line first.
		chat.Mask.SimulateClick();
		Open<UIChat>(UIConfig.ui_Chat);
		chat.TextInput.SimulateType("Count me in.");
		chat.ButtonSend.SimulateClick();
		RunUntil(() => chat.Content.text.Contains("Count me in."));
		Assert.Equal(2, mySingleton<MyChatManager>.Instance.Messages.Count);
		Assert.Equal(line, mySingleton<MyChatManager>.Instance.Messages[0].content);
	}

	[Fact]
	public void ANoticeShowsItsArgumentsAndItsButtonFollowsItsLink()
	{
		Login();
		lock (World)
		{
			// Notice 1 fills its two arguments into its template, and its button opens the heroes
			// screen.
			World.PushNotice(1, "Mira", "Ardent Knight");
		}
		RunUntil(() => mySingleton<MyUIManager>.Instance.UI_SystemNotice != null);
		UISystemNotice notice = (UISystemNotice)mySingleton<MyUIManager>.Instance.UI_SystemNotice;
		Assert.Equal("Mira summoned the hero Ardent Knight!", notice.Content.text);
		notice.Button.SimulateClick();
		Assert.Equal(UIConfig.ui_Heroes, Layer.GetTop().Name);

		// A GM notice goes before the queued bulletins; its button opens its page.
		lock (World)
		{
			World.PushNotice(4, "04:00");
			// Pushed after the bulletin of notice 4, yet expected to show first.
			World.Push(new m_chat_notice_string_toc { notice_str = "Upkeep tonight.", link_str = "https://example.com/news" });
		}
		RunUntil(() => notice.Content.text == "Upkeep tonight.");
		notice.Button.SimulateClick();
		Assert.Equal("https://example.com/news", Application.lastOpenedURL);
		// Advances 20 seconds of game time before waiting for the queued bulletin.
		UnityPlayer.Frame(20f);

		// A bulletin with no screen has no button.
		RunUntil(() => notice.Content.text == "The server restarts at 04:00.");
		Assert.False(notice.Button.gameObject.activeSelf);
		Assert.Equal(0, UnityPlayer.Errors);
	}
}
