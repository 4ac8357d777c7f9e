/*
 * Sends the hero requests. LoginModel asks for the list and the formation after a good login.
 * Awakening and quality advance send a message the caller has already filled.
 */
using proto;

public class HeroController
{
	public void GetHeroList()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_hero_get_hero_list_tos());
	}

	public void GetFormation()
	{
		mySingleton<MyNetManager>.Instance.Send(new m_hero_get_formation_tos());
	}

	public void EquipOn(int goodsId, int heroId)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_hero_equip_on_tos { goods_id = goodsId, hero_id = heroId });
	}

	public void HeroAwaken(m_hero_revolution_tos tos)
	{
		mySingleton<MyNetManager>.Instance.Send(tos);
	}

	public void HeroQualityAdvance(m_hero_upgrade_stage_tos tos)
	{
		mySingleton<MyNetManager>.Instance.Send(tos);
	}
}
