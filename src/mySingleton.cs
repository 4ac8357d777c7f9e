/// <summary>
/// Creates one shared T on the first Instance read. DisposeInstance clears it so the next read
/// makes a new one.
/// </summary>
public class mySingleton<T> where T : new()
{
	private static T _Instance;

	public static T Instance
	{
		get
		{
			if (_Instance == null)
				_Instance = new T();
			return _Instance;
		}
	}

	public void DisposeInstance()
	{
		_Instance = default(T);
	}
}
