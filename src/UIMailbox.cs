/*
 * Shows the mailbox. UpdateMailbox fills the grid from the mail manager's list and shows the mail
 * whose id matches _selected, or blank fields when none matches. Tapping a mail stores its id,
 * sends a read request and refreshes. The claim button sends an attachment request for the stored
 * id.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using proto;

/// <summary>
/// Lists the mails in a grid. A tapped mail is read and shown with its text and attachments, which
/// the claim button takes.
/// </summary>
public class UIMailbox : UIPanelBase
{
	public GridLayout Mails;
	public TextMesh Title;
	public TextMesh Content;
	public TextMesh Attachments;
	public tk2dUIItem ButtonClaim;

	/// <summary>
	/// Id of the picked mail, kept between refreshes.
	/// </summary>
	int _selected;

	protected override void _Awake()
	{
		base._Awake();
		Mails.OnItemClick += OnMailClick;
		ButtonClaim.OnClick += OnClaimClick;
	}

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
		List<MailItem> mails = mySingleton<MyMailManager>.Instance.MailList;
		Mails.SetData(new List<IGridDataHolder>(mails));
		// Looked up anew on each refresh, so a mail gone from the list clears the details and
		// hides the claim button.
		MailItem mail = mails.Find(item => item.content.id == _selected);
		Title.text = mail != null ? mail.content.title : string.Empty;
		Content.text = mail != null ? mail.content.text : string.Empty;
		Attachments.text = mail != null ? GetAttachmentText(mail) : string.Empty;
		ButtonClaim.gameObject.SetActive(mail != null && mail.HasAttachments());
	}

	/// <summary>
	/// Coin and gold lines appear only when non-zero, then one "name xN" line per attached goods.
	/// </summary>
	static string GetAttachmentText(MailItem mail)
	{
		StringBuilder sb = new StringBuilder();
		if (mail.content.coin != 0)
			sb.AppendLine("Coin " + mail.content.coin);
		if (mail.content.gold != 0)
			sb.AppendLine("Gold " + mail.content.gold);
		foreach (GoodsNode node in mail.GetAttachments())
			sb.AppendLine(MyGoodsManager.Instance.GetGoodsConfig(node.TypeId).name + " x" + node.Number);
		return sb.ToString();
	}

	void OnMailClick(UIGridItem item)
	{
		_selected = (item as UIMailItem).Mail.content.id;
		mySingleton<MyNetManager>.Instance.Send(new m_mail_read_tos { id = _selected });
		// Refreshes at once, without waiting for an answer to the read request.
		UpdateMailbox();
	}

	void OnClaimClick()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_mail_get_attachment_tos { id = _selected });
	}
}
