/// <summary>
/// Material dungeon panel of chapter buttons that closes on mask click.
/// </summary>
public class UINewMaterialDungeon : UIPanelBase
{
	public UIDungeonNewItem[] Items;

	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}
}
