/// <summary>
/// Popup that shows queued skill unlocks one at a time. On activation, and on every press anywhere,
/// it dequeues the next entry from the hero manager into UnlockItem, and it closes once the queue
/// is empty. Mask clicks are ignored.
/// </summary>
public class UIHeroSkillUnlock : UIPopBase
{
	public UIHeroSkillUnlockItem UnlockItem;

	protected override void _OnActived()
	{
		base._OnActived ();

		tk2dUIManager.Instance.OnAnyPress += OnAnyPress;
		OnAnyPress ();

	}

	private void OnAnyPress()
	{
		HeroSkillUnlockData item = null;
        if (mySingleton<MyHeroManager>.Instance.SkillUnlockDataList.Count > 0)
        {
            item = mySingleton<MyHeroManager>.Instance.SkillUnlockDataList.Dequeue();
            
		    UnlockItem.SetData (item);

		}else
		{
			Close();
		}
	}

	protected override void _OnDeactived ()
	{
		base._OnDeactived ();
		tk2dUIManager.Instance.OnAnyPress -= OnAnyPress;
	}

	public override void Dispose ()
	{
		base.Dispose ();
		tk2dUIManager.Instance.OnAnyPress -= OnAnyPress;
	}

	protected override void _OnMaskClick ()
	{

	}
}
