/// <summary>
/// Holds one shared random generator, which SetSeed replaces with a new one seeded by the given
/// value.
/// </summary>
public class MyRandom
{
	private static System.Random _Random = new System.Random();

	public static void SetSeed(int seed)
	{
		_Random = new System.Random(seed);
	}
}
