/*
 * Sends a tower stage entry with the battle type as an int and hero ids.
 */
using proto;

public class TowerController
{
	public void EnterTowerBattle(int stageId, int[] heroes, BattleType type)
	{
		m_tower_enter_tos tos = new m_tower_enter_tos { stage_id = stageId, type = (int)type };
		tos.hero_ids.AddRange(heroes);
		mySingleton<MyNetManager>.Instance.Send(tos);
	}
}
