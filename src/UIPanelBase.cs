/*
 * Tags this UI as a panel; showing it hides the main menu, and closing it runs the base close
 * logic, then removes it from view.
 */
using UnityEngine;

public class UIPanelBase : UIBase
{
    public bool Irreplaceable;
    public UIPanelBase()
    {
        _Type = UIType.Panel;
    }

	protected override void _SetShow()
    {
        base._SetShow();

		#region Panel型的UI打开的时候隐藏掉主地图
		// Skipped when no main menu exists yet.
		if(mySingleton<MyUIManager>.Instance.UI_MainMenu != null)
        {
            mySingleton<MyUIManager>.Instance.UI_MainMenu.Show = false;
        }
		#endregion

    }

	protected override void _SetClose()
	{
		base._SetClose();
		RemoveFromView();
	}
}
