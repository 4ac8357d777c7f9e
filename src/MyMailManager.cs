/*
 * Keeps the player's mails as MailItem wrappers. InitMailList replaces the list, AddMail puts a
 * mail at index 0, and the two Check methods drop or mark read the mail with a given id. Unknown
 * ids are ignored.
 */
using System.Collections.Generic;
using proto;

public class MyMailManager : mySingleton<MyMailManager>
{
	public readonly List<MailItem> MailList = new List<MailItem>();

	public void InitMailList(List<t_mail_one> mails)
	{
		MailList.Clear();
		foreach (t_mail_one mail in mails)
		{
			MailList.Add(new MailItem() { content = mail });
		}
	}

	public void AddMail(t_mail_one mail)
	{
		MailList.Insert(0, new MailItem() { content = mail });
	}

	public void CheckOnRead(int id, bool isDel)
	{
		MailItem item = GetMail(id);
		if (item == null)
			return;
		if (isDel)
			MailList.Remove(item);
		else
			item.content.is_read = 1;
	}

	public void CheckOnFetchAttachments(int id, bool isDel)
	{
		MailItem item = GetMail(id);
		if (item == null)
			return;
		// Attachments are cleared before the remove-or-mark choice, so a kept mail shows none.
		item.ClearAttachments();
		if (isDel)
			MailList.Remove(item);
		else
			item.content.is_read = 1;
	}

	MailItem GetMail(int id)
	{
		return MailList.Find(item => item.content.id == id);
	}
}
