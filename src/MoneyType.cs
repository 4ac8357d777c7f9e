/// <summary>
/// Money kinds by goods id, as AwardData reads ids 1 to 6.
/// </summary>
public enum MoneyType
{
	Coin = 1,
	Gold = 2,
	Exp = 3,
	Power = 4,
	TowerCoin = 5,
	ArenaCoin = 6,
}
