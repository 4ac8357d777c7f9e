using System;

/// <summary>
/// A feature that opens at a role level.
/// </summary>
[Serializable]
public class FeatureConfig
{
	public int id;
	public int level;
	public string desc;
}
