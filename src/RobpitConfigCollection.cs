/*
 * The constructor loads the three robpit config tables and keeps each table's rules: the common
 * settings as one object and the two award tables as lists.
 */
using System.Collections.Generic;

public class RobpitConfigCollection
{
	public RobpitCommonConfig CommonConfig;
	public List<RobpitAwardsConfig> AwardsConfig;
	public List<RobpitAwardContentConfig> AwardContentConfig;

	public RobpitConfigCollection()
	{
		CommonConfig = MyConfigManager.Load<RobpitConfigJsonData>("robpit").rules;
		AwardsConfig = MyConfigManager.Load<RobpitAwardsConfigJsonData>("robpit_awards").rules;
		AwardContentConfig = MyConfigManager.Load<RobpitAwardContentConfigJsonData>("robpit_award_content").rules;
	}
}
