/*
 * Sends a dungeon entry with its battle type, as an int, and hero ids.
 */
using proto;

public class DungeonController
{
	public void EnterDungeonRequest(int dungeonId, BattleType type, int[] heroes)
	{
		m_dungeon_enter_tos tos = new m_dungeon_enter_tos { dungeon_id = dungeonId, type = (int)type };
		tos.hero_ids.AddRange(heroes);
		mySingleton<MyNetManager>.Instance.Send(tos);
	}
}
