/*
 * Holds an award as money fields plus parallel goods id and count arrays; ConvertGoodsToMoney
 * folds goods whose id is a MoneyType into the fields.
 */
using System;

/// <summary>
/// Awards to show; goods ids 1-6 are money (MoneyType) until ConvertGoodsToMoney moves
/// them into the money fields.
/// </summary>
public class AwardData
{
	public int exp;
	public int coin;
	public int gold;
	public int power;
	public int tower_coin;
	public int arena_coin;
	public int[] goods_tid = new int[0];
	public int[] goods_num = new int[0];

	public void ConvertGoodsToMoney()
	{
		for (int i = 0; i < goods_tid.Length; i++)
		{
			// goods_num must be at least as long as goods_tid, as it is read by the same index.
			int count = goods_num[i];
			switch ((MoneyType)goods_tid[i])
			{
				case MoneyType.Exp: exp += count; break;
				case MoneyType.Coin: coin += count; break;
				case MoneyType.Gold: gold += count; break;
				case MoneyType.Power: power += count; break;
				case MoneyType.TowerCoin: tower_coin += count; break;
				case MoneyType.ArenaCoin: arena_coin += count; break;
				// Goods ids that are not a MoneyType value stay in the arrays untouched.
				default: continue;
			}
			// Zeroing the id marks the entry as moved, e.g. tid 2 with count 50 adds 50 to gold
			// and leaves tid 0.
			goods_tid[i] = 0;
		}
	}
}

[Serializable]
public class GiftConfig
{
	public int id;
	public int[] goods_id;
	public int[] goods_num;
	public int coin;
	public int arena_score;
	public int tower_score;
}
