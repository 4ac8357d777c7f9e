public class MyFeatureManager : mySingleton<MyFeatureManager>
{
	public FeatureConfig GetFeatureConfigByLevel(int level)
	{
		return mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").FeatureConfigList.Find(config => config.level == level);
	}
}
