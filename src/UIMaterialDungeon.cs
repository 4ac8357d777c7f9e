/// <summary>
/// Weekday material dungeon panel. Its timers use the cooldown text format, and each tile is
/// refreshed on activation so open days and cooldowns are current.
/// </summary>
public class UIMaterialDungeon : UIPanelBase
{
	public UIDungeonSpecItem[] Items;
	
	public tk2dUIItem ButtonIntro;
	
	public UITimerCounter[] TimerCounters;
	
	protected override void _Awake()
	{
		base._Awake();
		ButtonIntro.OnClick += new System.Action(OnIntroClick);
		foreach (UITimerCounter counter in TimerCounters) {
			counter.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("dungeon_coolingdown");
		}
	}
	
	private void OnIntroClick()
	{
	}
	
	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}
	
	protected override void _OnActived()
	{
		base._OnActived();
		foreach (UIDungeonSpecItem item in Items) {
			item.Refresh();
		}
	}
}
