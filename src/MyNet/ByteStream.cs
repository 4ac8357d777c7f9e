/*
 * Wraps a private copy of a byte array with a read position. Read takes bytes from the front,
 * ToArray returns the unread rest, and + builds a new stream of the left side's unread bytes
 * followed by the right side's.
 */
using System;

namespace MyNet
{
	/// <summary>
	/// Bytes read from the front by SerializedObject; + joins the unread bytes of both sides.
	/// </summary>
	public class ByteStream
	{
		byte[] _Data;
		int _Pos = 0;

		public ByteStream(byte[] data) : this(data, data.Length)
		{
		}

		public ByteStream(byte[] data, int length)
		{
			_Data = new byte[length];
			Array.Copy(data, _Data, length);
		}

		public byte[] Read(int count)
		{
			byte[] ret = new byte[count];
			Array.Copy(_Data, _Pos, ret, 0, count);
			_Pos += count;
			return ret;
		}

		public byte[] ToArray()
		{
			byte[] ret = new byte[_Data.Length - _Pos];
			Array.Copy(_Data, _Pos, ret, 0, ret.Length);
			return ret;
		}

		public static ByteStream operator +(ByteStream a, ByteStream b)
		{
			if (b == null) return a;
			if (a == null) return b;
			byte[] left = a.ToArray();
			// The length is both unread counts; 3 unread on the left and 5 on the right give 8.
			byte[] data = new byte[left.Length + b._Data.Length - b._Pos];
			left.CopyTo(data, 0);
			Array.Copy(b._Data, b._Pos, data, left.Length, data.Length - left.Length);
			return new ByteStream(data);
		}
	}
}
