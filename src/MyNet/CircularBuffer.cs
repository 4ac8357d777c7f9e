using System;

namespace MyNet
{
	/// <summary>
	/// Ring of received bytes; grows when a write does not fit.
	/// </summary>
	public class CircularBuffer
	{
		byte[] _Buffer;
		int _Head = 0;
		int _Size = 0;

		public CircularBuffer(int capacity)
		{
			_Buffer = new byte[capacity];
		}

		public int Size
		{
			get { return _Size; }
		}

		public void Write(byte[] data, int count)
		{
			if (_Size + count > _Buffer.Length)
			{
				byte[] bigger = new byte[Math.Max(_Buffer.Length * 2, _Size + count)];
				ReadOnly(bigger, _Size);
				_Buffer = bigger;
				_Head = 0;
			}
			int tail = (_Head + _Size) % _Buffer.Length;
			int first = Math.Min(count, _Buffer.Length - tail);
			Array.Copy(data, 0, _Buffer, tail, first);
			Array.Copy(data, first, _Buffer, 0, count - first);
			_Size += count;
		}

		/// <summary>
		/// Copies count bytes from the front without removing them.
		/// </summary>
		public void ReadOnly(byte[] data, int count)
		{
			int first = Math.Min(count, _Buffer.Length - _Head);
			Array.Copy(_Buffer, _Head, data, 0, first);
			Array.Copy(_Buffer, 0, data, first, count - first);
		}

		public void Read(byte[] data, int count)
		{
			ReadOnly(data, count);
			_Head = (_Head + count) % _Buffer.Length;
			_Size -= count;
		}
	}
}
