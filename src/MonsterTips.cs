/*
 * Shows a monster's frame, head icon, name, level, wrapped description and boss marker, and sizes
 * its backgrounds when the tip is enabled.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class MonsterTips : DockedTips
{
	public tk2dSlicedSprite Back;
	public tk2dSlicedSprite Back2;
	public GameObject Container;
	public tk2dSprite Outline;
	public tk2dSprite Icon;
	public TextMesh TextName;
    public TextMesh TextLevel;
    public TextMesh TextDesc;
	public TextMesh TextBoss;

	private MonsterTipData _data;

	protected override void _SetData(ITipData value)
	{
		_data = value as MonsterTipData;
		if (_data == null)
		{
			return;
		}

		var colorIndex = (int) _data.color;

		// The frame sprite name ends in the numeric HeroColor value.
		Outline.SetSprite("hero_icon_frame_" + colorIndex);
		Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _data.icon);

		TextName.text = _data.name;
        TextLevel.text = "Lv." + _data.level;
        TextDesc.text = _data.desc.WarpWord(40);

		TextBoss.gameObject.SetActive(_data.boss);

		
	}

  /// <summary>
  /// Sizing reads the rendered description, so it reflects text set before the object was enabled;
  /// data set while it is already enabled is not re-measured until the next enable.
  /// </summary>
  protected override void _OnEnable()
  {
      base._OnEnable();

      Back2.dimensions = new Vector2(Back2.dimensions.x, TextDesc.renderer.bounds.size.y + Mathf.Abs(TextDesc.transform.localPosition.y) * 2f + 7f);
      // Back wraps Back2 plus its offset, and Container is then raised to the top of Back.
      Back.dimensions = new Vector2(Back.dimensions.x, Back2.dimensions.y + Mathf.Abs(Back2.transform.localPosition.y) + 10f);
      Container.transform.localPosition = new Vector3(
          Container.transform.localPosition.x,
          Back.dimensions.y,
          Container.transform.localPosition.z
          );
  }
}

public class MonsterTipData : ITipData
{
    public HeroColor color;
	public int icon;
    public string name;
    public int level;
	public string desc;
	public bool boss;
}
