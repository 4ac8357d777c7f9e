// Stand-in for the game's server: listens on 127.0.0.1, answers each framed request from its world and pushes what the world sends unasked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf.Meta;
using MyNet;
using mypacket;

namespace GameServer
{
	public class Server
	{
		readonly World _World;
		TcpListener _Listener;
		Timer _Timer;

		public Server(World world)
		{
			_World = world;
		}

		public int Port
		{
			get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; }
		}

		/// <summary>
		/// Port 0 takes a free one; each client is served on its own thread.
		/// </summary>
		public void Start(int port)
		{
			_Listener = new TcpListener(IPAddress.Loopback, port);
			_Listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = _Listener.AcceptTcpClient();
						new Thread(() => Serve(client)) { IsBackground = true }.Start();
					}
				}
				catch (SocketException)
				{
				}
			}) { IsBackground = true }.Start();
			// The times kept in the world come due here.
			_Timer = new Timer(state =>
			{
				lock (_World)
				{
					_World.Tick();
				}
			}, null, 100, 100);
		}

		public void Stop()
		{
			_Timer.Dispose();
			_Listener.Stop();
		}

		void Serve(TcpClient tcp)
		{
			NetworkStream stream = tcp.GetStream();
			Client client = new Client(stream);
			lock (_World)
			{
				_World.Clients.Add(client);
			}
			try
			{
				byte[] header = new byte[4];
				while (ReadFully(stream, header))
				{
					PacketBase packet = new PacketBase();
					packet.Deserialize(header);
					byte[] body = new byte[packet.body_size];
					if (!ReadFully(stream, body))
						break;

					Type type = MessageIds.GetRequest(packet.type);
					if (type == null)
					{
						Console.WriteLine("unknown request " + packet.type);
						continue;
					}
					object request = RuntimeTypeModel.Default.Deserialize(new MemoryStream(body), null, type);
					lock (_World)
					{
						List<object> replies = _World.Handle(request, client);
						Console.WriteLine(packet.type + " " + type.Name + (replies == null ? " (no handler)" : " -> " + string.Join(", ", replies.ConvertAll(reply => reply.GetType().Name))));
						if (replies != null)
							replies.ForEach(client.Send);
					}
				}
			}
			catch (IOException)
			{
			}
			lock (_World)
			{
				_World.Clients.Remove(client);
			}
			tcp.Close();
		}

		static bool ReadFully(NetworkStream stream, byte[] data)
		{
			int read = 0;
			while (read < data.Length)
			{
				int n = stream.Read(data, read, data.Length - read);
				if (n == 0)
					return false;
				read += n;
			}
			return true;
		}
	}

	/// <summary>
	/// A connection: the replies to its requests and the pushes of the world are written to it.
	/// </summary>
	public partial class Client
	{
		readonly NetworkStream _Stream;

		public Client(NetworkStream stream)
		{
			_Stream = stream;
		}

		public void Send(object message)
		{
			byte[] bytes = MyNetManager.Pack(message);
			try
			{
				lock (_Stream)
				{
					_Stream.Write(bytes, 0, bytes.Length);
				}
			}
			catch (IOException)
			{
			}
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			string host;
			int port;
			MyNetManager.GetServerAddress(out host, out port);
			int index = Array.IndexOf(args, "--port");
			if (index >= 0)
				port = int.Parse(args[index + 1]);

			Server server = new Server(World.Load(Path.Combine(AppContext.BaseDirectory, "world.json")));
			server.Start(port);
			Console.WriteLine("game server on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
