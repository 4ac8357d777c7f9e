using System;
using System.Collections.Generic;
using System.Text;

public class GameUtility
{
	public enum AssetBundleType
	{
		Unit,
	}

	public const int MAX_ROLE_LEVEL = 100;

	static Dictionary<int, EquipAttrConfig> _EquipAttrs;
	static Dictionary<int, SuitConfig> _Suits;

	public static DateTime GetDateTime(int seconds)
	{
		return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
	}

	/// <summary>
	/// Config arrays may be written with braces; JsonMapper reads only brackets.
	/// </summary>
	public static string ReplaceJSONArray(string json)
	{
		return json.Replace('{', '[').Replace('}', ']');
	}

	public static string GetSkillDesc(HeroInfo hero, SkillLvConfigInfo info)
	{
		return string.Format(info.config.desc, info.lv);
	}

	public static string GetSkillDesc(HeroInfo hero, SkillLvConfigInfo info, string color)
	{
		return string.Format(info.config.desc, "<color=#" + color + ">" + info.lv + "</color>");
	}

	public static string GetBaseEquipPropDesc(GoodsNode node, string format)
	{
		EquipAttrConfig config;
		if (!EquipAttrs.TryGetValue(node.TypeId, out config))
			return string.Empty;
		string[] lines = new string[config.attrs.Length];
		for (int i = 0; i < lines.Length; i++)
			lines[i] = string.Format(format, config.attrs[i], config.values[i]);
		return string.Join("\n", lines);
	}

	public static string GetSuitPropDesc(GoodsNode node)
	{
		return GetSuitPropDesc(node, null, "{0}", "{0}");
	}

	/// <summary>
	/// Lists the suit bonuses, each in onFormat once the hero (by default the wearer) wears enough
	/// pieces of the suit, else in offFormat.
	/// </summary>
	public static string GetSuitPropDesc(GoodsNode node, HeroInfo hero, string onFormat, string offFormat)
	{
		SuitConfig suit;
		if (!Suits.TryGetValue(node.Config.suit_id, out suit))
			return string.Empty;
		if (hero == null)
			hero = node.LocateHero;
		int worn = 0;
		if (hero != null)
		{
			MyGoodsManager.Instance.ForEach(goods => {
				if (goods.HeroID == hero.id && goods.Config != null && goods.Config.suit_id == suit.id)
					worn++;
			});
		}
		StringBuilder sb = new StringBuilder(suit.name);
		for (int i = 0; i < suit.counts.Length; i++)
		{
			string line = "(" + suit.counts[i] + ") " + suit.descs[i];
			sb.Append('\n').Append(string.Format(worn >= suit.counts[i] ? onFormat : offFormat, line));
		}
		return sb.ToString();
	}

	static Dictionary<int, EquipAttrConfig> EquipAttrs
	{
		get
		{
			if (_EquipAttrs == null)
			{
				_EquipAttrs = new Dictionary<int, EquipAttrConfig>();
				foreach (EquipAttrConfig config in GameConfigCollection.Rules<EquipAttrConfig>("equip_attr"))
					_EquipAttrs[config.id] = config;
			}
			return _EquipAttrs;
		}
	}

	static Dictionary<int, SuitConfig> Suits
	{
		get
		{
			if (_Suits == null)
			{
				_Suits = new Dictionary<int, SuitConfig>();
				foreach (SuitConfig config in GameConfigCollection.Rules<SuitConfig>("suit"))
					_Suits[config.id] = config;
			}
			return _Suits;
		}
	}
}

/// <summary>
/// The base attributes of an equipment goods type: attrs[i] raised by values[i].
/// </summary>
[Serializable]
public class EquipAttrConfig
{
	public int id;
	public string[] attrs;
	public int[] values;
}

/// <summary>
/// An equipment suit: wearing counts[i] of its pieces gives descs[i].
/// </summary>
[Serializable]
public class SuitConfig
{
	public int id;
	public string name;
	public int[] counts;
	public string[] descs;
}
