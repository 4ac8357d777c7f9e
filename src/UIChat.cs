using System.Text;
using UnityEngine;
using proto;

/// <summary>
/// Shows the chat messages of the current channel and sends a typed line to it. The channels are
/// open while the screen is.
/// </summary>
public class UIChat : UIPanelBase
{
	public TextMesh Content;
	public tk2dUITextInputEx TextInput;
	public tk2dUIItem ButtonSend;

	ChatChannel _channel = ChatChannel.World;

	protected override void _Awake()
	{
		base._Awake();
		ButtonSend.OnClick += OnSendClick;
	}

	protected override void _SetShow()
	{
		base._SetShow();
		mySingleton<MyNetManager>.Instance.Send(new m_chat_channel_open_tos());
	}

	protected override void _SetClose()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_chat_channel_close_tos());
		base._SetClose();
	}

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

	void OnSendClick()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_chat_chat_tos { channel = (int)_channel, content = TextInput.Text });
		TextInput.Text = string.Empty;
	}

	/// <summary>
	/// Shows the messages of the channel; None keeps the current one.
	/// </summary>
	public void UpdateContent(ChatChannel channel)
	{
		if (channel != ChatChannel.None)
			_channel = channel;
		StringBuilder sb = new StringBuilder();
		foreach (p_chat_msg msg in mySingleton<MyChatManager>.Instance.Messages)
		{
			if (msg.channel == (int)_channel)
				sb.AppendLine(msg.nick + ": " + msg.content);
		}
		Content.text = sb.ToString();
	}
}
