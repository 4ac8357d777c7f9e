/// <summary>
/// The names are the award icons' sprite names.
/// </summary>
public enum AwardItemType
{
	awardsmall_exp,
	awardsmall_coin,
	awardsmall_gold,
	awardsmall_energy,
	awardsmall_towercoin,
	awardsmall_arenacoin,
	awardsmall_goods,
}
