public class MySoundManager
{
	static MySoundManager _Instance;
	public static MySoundManager Instance
	{
		get
		{
			if (_Instance == null)
				_Instance = new MySoundManager();
			return _Instance;
		}
	}

	public bool IsMuteSE;
	public bool IsMuteSound;

	public void MuteSE(bool mute)
	{
		IsMuteSE = mute;
	}

	public void MuteSound(bool mute)
	{
		IsMuteSound = mute;
	}
}
