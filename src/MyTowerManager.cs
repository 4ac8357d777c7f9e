/// <summary>
/// Singleton holding a tower stage index and stage state, plus the three stage states.
/// </summary>
public class MyTowerManager : mySingleton<MyTowerManager>
{
	public enum StageStates
	{
		Locked,
		Current,
		Passed,
	}

	public int StageIndex;
	public int StageState;
}
