/// <summary>
/// Panel of material dungeon buttons, refreshed on each activation so weekday and cooldown are
/// current.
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
		UITimerCounter[] timerCounters = TimerCounters;
		foreach (UITimerCounter uITimerCounter in timerCounters) {
			// Every counter gets the cooldown text format once at Awake.
			uITimerCounter.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("dungeon_coolingdown");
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
		UIDungeonSpecItem[] items = Items;
		foreach (UIDungeonSpecItem uIDungeonSpecItem in items) {
			uIDungeonSpecItem.Refresh();
		}
	}
}
