/// <summary>
/// Task kinds; Awaken, with value 1, is the only one.
/// </summary>
public enum TaskType
{
	Awaken = 1,
}
