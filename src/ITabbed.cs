/// <summary>
/// Something that can switch to a tab given its index.
/// </summary>
public interface ITabbed
{
	void SetTab(int index);
}
