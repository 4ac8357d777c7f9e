/// <summary>
/// Plain data holder for the player's profile, level and experience, currencies, and energy with
/// its cap.
/// </summary>
public class PlayerInfo
{
	public int id;
	public string playerName;
	public int head;
	public int level;
	public int exp;
	public int exp_max;
	public int hero_level;
	public int vip_level;
	public int gold;
	public int coin;
	public int month_card_end_time;
	public int energy;
	public int energy_max;
}
