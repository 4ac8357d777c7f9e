using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;
using ProtoBuf.Meta;
using MyNet;
using mypacket;
using model;

/// <summary>
/// Owns the connection and the request controllers; replies come back through FindControllerHandler
/// as models.
/// </summary>
public class MyNetManager : mySingleton<MyNetManager>
{
	public RuntimeTypeModel serizlizer = RuntimeTypeModel.Default;
	public bool p_bConnecting = false;

	public PlayerController playerController = new PlayerController();
	public HeroController heroController = new HeroController();
	public GoodsController goodsController = new GoodsController();
	public PeakArenaController peakArenaController = new PeakArenaController();
	public ArenaController arenaController = new ArenaController();
	public ActivityController activitycontroller = new ActivityController();
	public TodolistController todolistController = new TodolistController();
	public RankInfoController rankInfoController = new RankInfoController();
	public DungeonController dungeonController = new DungeonController();
	public TowerController towerController = new TowerController();

	MyNetClient _Client = new MyNetClient();
	MyW8NetClient _W8Client;
	// Requests sent before the socket is up go out once it is.
	Queue<byte[]> _Pending = new Queue<byte[]>();

	/// <summary>
	/// The server named in Config/server, or in GAME_SERVER (host:port) when that is set.
	/// </summary>
	public static void GetServerAddress(out string host, out int port)
	{
		JsonData setting = JsonMapper.ToObject(Resources.Load<TextAsset>("Config/server").text);
		host = (string)setting["host"];
		port = (int)setting["port"];
		string address = Environment.GetEnvironmentVariable("GAME_SERVER");
		if (!string.IsNullOrEmpty(address))
		{
			host = address.Substring(0, address.LastIndexOf(':'));
			port = int.Parse(address.Substring(address.LastIndexOf(':') + 1));
		}
	}

	public void Connect()
	{
		string host;
		int port;
		GetServerAddress(out host, out port);

		p_bConnecting = true;
		if (Application.platform == RuntimePlatform.WP8Player)
		{
			_W8Client = new MyW8NetClient();
			_W8Client.Open(host, port);
		}
		else
		{
			_Client.Open(host, port);
		}
	}

	public void Send(object message)
	{
		myDebug.ProtoLog(MessageIds.GetId(message.GetType()), message, 1);
		if (p_bConnecting)
			_Pending.Enqueue(Pack(message));
		else
			SendBytes(Pack(message));
	}

	/// <summary>
	/// PacketBase's header and then the body; the server stand-in packs its replies with it too.
	/// </summary>
	public static byte[] Pack(object message)
	{
		MemoryStream body = new MemoryStream();
		RuntimeTypeModel.Default.Serialize(body, message);
		PacketBase packet = new PacketBase();
		packet.body_size = (UInt16)body.Length;
		packet.type = (UInt16)MessageIds.GetId(message.GetType());
		ByteStream buff = null;
		packet.Serialize(ref buff);
		buff += new ByteStream(body.ToArray());
		return buff.ToArray();
	}

	void SendBytes(byte[] bytes)
	{
		if (_W8Client != null)
			_W8Client.Send(bytes);
		else
			_Client.Send(bytes);
	}

	/// <summary>
	/// Called once a frame: sends what waited for the connection, then hands out one packet.
	/// </summary>
	public void Dispatch(float deltaTime)
	{
		if (p_bConnecting && (_W8Client != null ? _W8Client.m_iErrorStep : _Client.m_iErrorStep) != 0)
		{
			// The connection failed; what waited for it is dropped.
			p_bConnecting = false;
			_Pending.Clear();
		}
		while (!p_bConnecting && _Pending.Count > 0)
		{
			SendBytes(_Pending.Dequeue());
		}

		if (_W8Client != null)
			_W8Client.Dispatch();
		else
			_Client.Dispatch(deltaTime);
	}

	public static void FindControllerHandler(MyNetReceiveResult re)
	{
		Type handler = MessageIds.GetModel(re.m_iType);
		if (handler == null)
		{
			myDebug.LogError("no handler for message " + re.m_iType, "None");
			return;
		}

		Model model = (Model)Activator.CreateInstance(handler);
		model.setData(new MemoryStream(re.m_Data));
		mySingleton<MyModelManager>.Instance.AddModel(model);
	}
}
