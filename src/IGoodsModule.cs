/// <summary>
/// Screens that a reply refreshes when the data they show changed.
/// </summary>
public interface IGoodsModule
{
	void UpdateGoodsModule();
}

public interface IHeroModule
{
	void UpdateHeroModule();
}

public interface ITaskModule
{
	void UpdateTaskModule();
}

public interface ITodolistModule
{
	void UpdateTodolistModule();
}

public interface IDungeonModule
{
	void UpdateDungeonModule();
}
