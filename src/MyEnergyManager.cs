public class MyEnergyManager
{
	static MyEnergyManager _Instance;
	public static MyEnergyManager Instance
	{
		get
		{
			if (_Instance == null)
				_Instance = new MyEnergyManager();
			return _Instance;
		}
	}

	public static void DisposeInstance()
	{
		_Instance = null;
	}
}
