/// <summary>
/// Holds two public mute flags, one for sound effects and one for sound, each set by its Mute
/// method.
/// </summary>
public class MySoundManager : mySingleton<MySoundManager>
{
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
