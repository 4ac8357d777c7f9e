using proto;

/// <summary>
/// A hero of the hero list: its config, and its data when owned (id > 0).
/// </summary>
public class HeroInfo : IGridDataHolder
{
	public int id;
	public HeroConfig heroConfig;
	public p_hero heroData;

	/// <summary>
	/// Soul stones of this hero in the bag.
	/// </summary>
	public int MaterialCurrent
	{
		get { return MyGoodsManager.Instance.GetCountByTypeID(heroConfig.star_goods); }
	}

	/// <summary>
	/// Soul stones for the next star, or for the summon when not owned; materials[star] leads
	/// from star to star + 1.
	/// </summary>
	public int MaterialNeeded
	{
		get
		{
			int star = heroData != null ? heroData.star : heroConfig.star - 1;
			int[] materials = heroConfig.materials;
			return materials[star < 0 ? 0 : star < materials.Length ? star : materials.Length - 1];
		}
	}

	public void SetHeroDirty()
	{
	}

	public void SetEquipDirty()
	{
	}
}

public class HeroBaseData : IGridDataHolder
{
	public int id;
	public int tid;
	public int level;
	public int star;
	public HeroColor color;
	public HeroConfig config;
}

public class HeroFightInfo
{
	public int id;
	public int icon;
	public int row;
	public p_hero heroData;
	public int attType;
	public int[] skills;
	public int hpMax;
	public int mpMax;
	public int initMp;
	public int boss_type;
	public string[] sounds;
	public int skill_first;
}
