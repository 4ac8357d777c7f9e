/// <summary>
/// A screen that this slice only opens: a plain panel that closes on its Mask.
/// </summary>
public class UIPlainPanel : UIPanelBase
{
	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}
}
