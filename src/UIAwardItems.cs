using UnityEngine;

/// <summary>
/// One award: an icon (a sprite, or a goods item for goods) followed by its count.
/// </summary>
public class UIAwardItems : MonoBehaviour
{
	public tk2dSprite Icon;
	public UIGoodsItem GoodsIcon;
	public TextMesh Count;
	public float IconSize = 40f;
	public Vector2 Size;

	/// <summary>
	/// Puts the count right of the icon and sizes the award to both.
	/// </summary>
	public void Layout()
	{
		Count.transform.localPosition = new Vector3(IconSize, 0f, 0f);
		Size = new Vector2(IconSize + Count.renderer.bounds.size.x, IconSize);
	}
}
