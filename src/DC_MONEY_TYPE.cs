/*
 * Logs a money gain or loss with its reason and the player's current gold and coin to the Unity
 * console.
 */
using UnityEngine;
using proto;

public class DC_MONEY_TYPE
{
	public static void DCStatGain(string reason, p_player player)
	{
		Debug.Log("money gain: " + reason + " (gold " + player.gold + ", coin " + player.coin + ")");
	}

	public static void DCStatLost(string reason, p_player player)
	{
		Debug.Log("money lost: " + reason + " (gold " + player.gold + ", coin " + player.coin + ")");
	}
}
