using System;

/// <summary>
/// A game bulletin: content with {0}..{4} for the notice args, and the panel its button opens.
/// </summary>
[Serializable]
public class SystemNoticeConfig
{
	public int id;
	public string content;
	public string btn_text;
	public UIConfig panel;
	public int panel_args;
}

public class SystemNoticeData
{
	public SystemNoticeType Type;
	public string Content;
	public string Label;
	public UIConfig Link_ui;
	public int Link_ui_tab;
	public string Link_url;
	public float Duration;
}

public enum SystemNoticeType
{
	Bulletin_Game = 1,
	Bulletin_GM = 2,
}
