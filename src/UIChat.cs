using System.Text;
using UnityEngine;
using proto;

/// <summary>
/// Shows the chat messages of a channel, or of all channels for ChatChannel.None.
/// </summary>
public class UIChat : UIPanelBase
{
	public TextMesh Content;

	ChatChannel _channel = ChatChannel.None;

	protected override void _OnActived()
	{
		base._OnActived();
		UpdateContent(_channel);
	}

	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}

	public void UpdateContent(ChatChannel channel)
	{
		_channel = channel;
		StringBuilder sb = new StringBuilder();
		foreach (p_chat_msg msg in mySingleton<MyChatManager>.Instance.Messages)
		{
			if (channel == ChatChannel.None || msg.channel == (int)channel)
				sb.AppendLine(msg.nick + ": " + msg.content);
		}
		Content.text = sb.ToString();
	}
}
