public class mySingleton<T> where T : new()
{
	private static T _Instance;
	private static bool _Created;

	public static T Instance
	{
		get
		{
			if (!_Created)
			{
				_Instance = new T();
				_Created = true;
			}
			return _Instance;
		}
	}

	public void DisposeInstance()
	{
		_Instance = default(T);
		_Created = false;
	}
}
