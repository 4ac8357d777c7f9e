/*
 * Protobuf-net contracts for heroes: the full hero record, a short base form, formations, and the
 * replies for the hero list, equipping, stage upgrade and awakening.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	/// <summary>
	/// This and p_hero_equip are single-field wrappers, so skills and equips can be repeated inside
	/// p_hero.
	/// </summary>
	[ProtoContract]
	public class p_hero_skill
	{
		[ProtoMember(1)] public int skill_id;
	}

	[ProtoContract]
	public class p_hero_equip
	{
		[ProtoMember(1)] public int id;
	}

	/// <summary>
	/// The full hero record, with tags 1 to 30 in order. A new field needs a tag not used here, and
	/// existing tags must not move, or older and newer data will no longer match.
	/// </summary>
	[ProtoContract]
	public class p_hero
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int hero_tid;
		[ProtoMember(3)] public string name;
		[ProtoMember(4)] public int avatar;
		[ProtoMember(5)] public int level;
		[ProtoMember(6)] public int exp;
		[ProtoMember(7)] public int exp_max;
		[ProtoMember(8)] public int star;
		[ProtoMember(9)] public int color;
		[ProtoMember(10)] public int battle_force;
		[ProtoMember(11)] public int hp;
		[ProtoMember(12)] public int hp_recover;
		[ProtoMember(13)] public int energy;
		[ProtoMember(14)] public int energy_recover;
		[ProtoMember(15)] public int phy_att;
		[ProtoMember(16)] public int phy_def;
		[ProtoMember(17)] public int phy_break;
		[ProtoMember(18)] public int mag_att;
		[ProtoMember(19)] public int mag_def;
		[ProtoMember(20)] public int mag_break;
		[ProtoMember(21)] public int hit;
		[ProtoMember(22)] public int dodge;
		[ProtoMember(23)] public int crit;
		[ProtoMember(24)] public int crit_avoid;
		[ProtoMember(25)] public int att_speed;
		[ProtoMember(26)] public int speed;
		[ProtoMember(27)] public int row;
		[ProtoMember(28)] public int seq;
		[ProtoMember(29)] public List<p_hero_skill> skills = new List<p_hero_skill>();
		[ProtoMember(30)] public List<p_hero_equip> equips = new List<p_hero_equip>();
	}

	[ProtoContract]
	public class p_hero_attr
	{
		[ProtoMember(1)] public int hp;
	}

	/// <summary>
	/// A short hero form used by arena and peak arena targets. Its id field is named hero_id, where
	/// p_hero uses id.
	/// </summary>
	[ProtoContract]
	public class p_hero_base
	{
		[ProtoMember(1)] public int hero_id;
		[ProtoMember(2)] public int hero_tid;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public int star;
		[ProtoMember(5)] public int color;
	}

	/// <summary>
	/// One formation: a type plus an ordered list of hero ids. The formation reply returns a list
	/// of these.
	/// </summary>
	[ProtoContract]
	public class t_hero_formation
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public List<int> heroid = new List<int>();
	}

	[ProtoContract]
	public class m_hero_get_hero_list_toc
	{
		[ProtoMember(1)] public List<p_hero> hero_list = new List<p_hero>();
	}

	[ProtoContract]
	public class m_hero_get_formation_toc
	{
		[ProtoMember(1)] public List<t_hero_formation> formation = new List<t_hero_formation>();
	}

	/// <summary>
	/// Equipping returns only the changed heroes, with no goods or player changes.
	/// </summary>
	[ProtoContract]
	public class m_hero_equip_on_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_hero> hero_change = new List<p_hero>();
	}

	/// <summary>
	/// The stage upgrade request and the awakening request below have the same shape: a hero id and
	/// a goods list.
	/// </summary>
	[ProtoContract]
	public class m_hero_upgrade_stage_tos
	{
		[ProtoMember(1)] public int hero_id;
		[ProtoMember(2)] public List<p_goods_list> goods_list = new List<p_goods_list>();
	}

	/// <summary>
	/// Returns changed heroes, goods and player values together. m_hero_revolution_toc repeats
	/// exactly these tags.
	/// </summary>
	[ProtoContract]
	public class m_hero_upgrade_stage_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_hero> hero_change = new List<p_hero>();
		[ProtoMember(3)] public List<p_goods_list> goods_change = new List<p_goods_list>();
		[ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_hero_revolution_tos
	{
		[ProtoMember(1)] public int hero_id;
		[ProtoMember(2)] public List<p_goods_list> goods_list = new List<p_goods_list>();
	}

	/// <summary>
	/// The awakening's reply, in the shape of m_hero_upgrade_stage_toc (HeroAwakenModel reads both).
	/// </summary>
	[ProtoContract]
	public class m_hero_revolution_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_hero> hero_change = new List<p_hero>();
		[ProtoMember(3)] public List<p_goods_list> goods_change = new List<p_goods_list>();
		[ProtoMember(4)] public List<p_player> player_change = new List<p_player>();
	}
}
