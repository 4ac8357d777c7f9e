/*
 * The constructor loads the rules of the resource_list config into ResourceVersionList.
 */
using System.Collections.Generic;

public class SystemConfigCollection
{
	public List<ResourceData> ResourceVersionList;

	public SystemConfigCollection()
	{
		ResourceVersionList = MyConfigManager.Load<ResourceList>("resource_list").rules;
	}
}
