using System.Text;
using UnityEngine;

/// <summary>
/// Lists the mails: read mark, send time, title and whether goods are attached.
/// </summary>
public class UIMailbox : UIPanelBase
{
	public TextMesh Mails;

	protected override void _OnActived()
	{
		base._OnActived();
		UpdateMailbox();
	}

	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}

	public void UpdateMailbox()
	{
		StringBuilder sb = new StringBuilder();
		foreach (MailItem mail in mySingleton<MyMailManager>.Instance.MailList)
		{
			sb.AppendLine((mail.HasRead() ? "  " : "* ") + mail.SendDateTime.ToString("yyyy-MM-dd HH:mm") + " " + mail.content.title + (mail.HasAttachments() ? " +" : ""));
		}
		Mails.text = sb.ToString();
	}
}
