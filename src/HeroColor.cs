public enum HeroColor
{
	White = 1,
	Green = 2,
	Blue = 3,
	Purple = 4,
	Orange = 5,
	Red = 6,
	Gold = 7,

	// stars a quality advance asks for
	Star_3 = 3,
	Star_4 = 4,
}

public enum HeroCareer
{
	Warrior = 1,
	Mage = 2,
	Archer = 3,
	Priest = 4,
}
