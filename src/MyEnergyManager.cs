/// <summary>
/// Has a static DisposeInstance that does nothing, and no state.
/// </summary>
public class MyEnergyManager
{
	public static void DisposeInstance()
	{
	}
}
