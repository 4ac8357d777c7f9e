// Stand-in for the Wp8Net Windows Phone 8 socket shim: a thin wrapper over System.Net.Sockets.
using System;
using System.Threading;

namespace Wp8Net
{
	public class TcpClient
	{
		System.Net.Sockets.TcpClient _Client;
		NetworkStream _Stream;

		/// <summary>Connects, calls onConnected, then runs readLoop on its own thread.</summary>
		public void Connect(string ip, int port, Action onConnected, Action readLoop)
		{
			_Client = new System.Net.Sockets.TcpClient();
			_Client.Connect(ip, port);
			_Stream = new NetworkStream(_Client.GetStream());
			onConnected();
			Thread thread = new Thread(() => readLoop());
			thread.IsBackground = true;
			thread.Start();
		}

		public NetworkStream GetStream()
		{
			return _Stream;
		}

		public void Close()
		{
			if (_Client != null) _Client.Close();
		}
	}

	public class NetworkStream
	{
		System.Net.Sockets.NetworkStream _Stream;

		internal NetworkStream(System.Net.Sockets.NetworkStream stream)
		{
			_Stream = stream;
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			return _Stream.Read(buffer, offset, count);
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			_Stream.Write(buffer, offset, count);
		}
	}
}
