/*
 * Keeps server time as an offset from the local UTC clock. If SetTime(1000) runs when the local
 * clock reads 990, the offset is 10, and 5 seconds later Time returns 1005.
 */
using System;

public class ServerTime
{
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
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}
