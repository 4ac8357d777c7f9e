using System;

public class ServerTime
{
	static readonly DateTime _Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	static int _Offset;

	public static int Time
	{
		get { return LocalSeconds() + _Offset; }
	}

	public static void SetTime(int serverTime)
	{
		_Offset = serverTime - LocalSeconds();
	}

	static int LocalSeconds()
	{
		return (int)(DateTime.UtcNow - _Epoch).TotalSeconds;
	}
}
