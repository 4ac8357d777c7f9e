/// <summary>
/// Shop ids: None is 0 and the four shops are numbered 1 to 4.
/// </summary>
public enum ShopID
{
	None = 0,
	General = 1,
	Arena = 2,
	Tower = 3,
	Mystery = 4,
}
