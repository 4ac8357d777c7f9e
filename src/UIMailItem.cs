using UnityEngine;

/// <summary>
/// One mail in the mailbox: read mark, send time, title and attachment mark.
/// </summary>
public class UIMailItem : UIGridItem
{
	public TextMesh ReadMark;
	public TextMesh SendTime;
	public TextMesh Title;
	public TextMesh AttachmentMark;
	public tk2dUIItem UIItem;

	public MailItem Mail;

	void Awake()
	{
		UIItem.OnClick += OnUIItemClick;
	}

	void OnUIItemClick()
	{
		if (OnClick != null)
			OnClick(this);
	}

	protected override void DoSetData(IGridDataHolder data)
	{
		Mail = data as MailItem;
		ReadMark.text = Mail.HasRead() ? string.Empty : "*";
		SendTime.text = Mail.SendDateTime.ToString("yyyy-MM-dd HH:mm");
		Title.text = Mail.content.title;
		AttachmentMark.text = Mail.HasAttachments() ? "+" : string.Empty;
	}
}
