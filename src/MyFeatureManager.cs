public class MyFeatureManager : mySingleton<MyFeatureManager>
{
	int _level;

	public FeatureConfig GetFeatureConfigByLevel(int level)
	{
		return mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").FeatureConfigList.Find(config => config.level == level);
	}

	/// <summary>
	/// Sends FeatureEnabled for each feature that the player's level has reached since the last call.
	/// </summary>
	public void UpdateLevel(int level)
	{
		foreach (FeatureConfig config in mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").FeatureConfigList)
		{
			if (config.level > _level && config.level <= level)
			{
				mySingleton<MyTutorialManager>.Instance.SendEvent(TutorialEventType.FeatureEnabled, config.id);
			}
		}
		_level = level;
	}
}
