using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;
using ProtoBuf.Meta;
using MyNet;
using mypacket;
using model;
using proto;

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

	static readonly Dictionary<Type, Type> _Handlers = new Dictionary<Type, Type>
	{
		{ typeof(m_login_toc), typeof(LoginModel) },
		{ typeof(m_hero_get_hero_list_toc), typeof(HeroListModel) },
		{ typeof(m_hero_get_formation_toc), typeof(HeroFormationModel) },
		{ typeof(m_hero_upgrade_stage_toc), typeof(HeroAwakenModel) },
		{ typeof(m_goods_list_toc), typeof(GoodsListModel) },
		{ typeof(m_goods_shop_info_toc), typeof(ShopInfoModel) },
		{ typeof(m_mail_list_toc), typeof(MailListModel) },
		{ typeof(m_mail_read_toc), typeof(MailReadModel) },
		{ typeof(m_mail_get_attachment_toc), typeof(MailGetAttachmentsModel) },
		{ typeof(m_mail_has_new_toc), typeof(MailNotifyModel) },
		{ typeof(m_destiny_state_toc), typeof(DestinyStateModel) },
		{ typeof(m_destiny_get_award_toc), typeof(DestinyGetAwardModel) },
		{ typeof(m_destiny_has_award_toc), typeof(DestinyHasAwardModel) },
		{ typeof(m_arena_info_toc), typeof(ArenaInfoModel) },
		{ typeof(m_arena_challenge_toc), typeof(ArenaChallengeModel) },
		{ typeof(m_arena_challenge_result_toc), typeof(ArenaChallengeResultModel) },
		{ typeof(m_arena_challenge_time_reset_toc), typeof(ArenaChallengeTimeResetModel) },
		{ typeof(m_arena_challenge_times_reset_toc), typeof(ArenaChallengeTimesResetModel) },
		{ typeof(m_arena_battle_record_list_toc), typeof(ArenaBattleRecordListModel) },
		{ typeof(m_arena_battle_record_toc), typeof(ArenaBattleRecordModel) },
		{ typeof(m_arena_change_target_toc), typeof(ArenaChangeTargetModel) },
		{ typeof(m_arena_battle_record_update_toc), typeof(ArenaBattleRecordUpdateModel) },
		{ typeof(m_arena_change_defender_toc), typeof(ArenaChangeDefenderModel) },
		{ typeof(m_arena_rank_list_toc), typeof(ArenaRankListModel) },
		{ typeof(m_arena_rank_player_toc), typeof(ArenaRankPlayerModel) },
		{ typeof(m_chat_chat_toc), typeof(ChatSendMsgModel) },
		{ typeof(m_chat_msg_toc), typeof(ChatRecvMsgModel) },
		{ typeof(m_chat_channel_open_toc), typeof(ChatOpenChannelsModel) },
		{ typeof(m_chat_channel_close_toc), typeof(ChatCloseChannelsModel) },
		{ typeof(m_chat_has_new_toc), typeof(ChatNewMsgNoticeModel) },
		{ typeof(m_chat_notice_toc), typeof(SystemNoticeModel) },
		{ typeof(m_chat_notice_string_toc), typeof(GMNoticeModel) },
		{ typeof(m_peak_arena_info_toc), typeof(PeakArenaInfoModel) },
		{ typeof(m_peak_arena_challenge_toc), typeof(PeakArenaChallengeModel) },
		{ typeof(m_peak_arena_challenge_result_toc), typeof(PeakArenaChallengeResultModel) },
		{ typeof(m_peak_arena_battle_record_list_toc), typeof(PeakArenaBattleRecordListModel) },
		{ typeof(m_peak_arena_battle_record_toc), typeof(PeakArenaRecordDetailModel) },
		{ typeof(m_peak_arena_change_target_toc), typeof(PeakArenaChangeTargetModel) },
		{ typeof(m_peak_arena_change_defender_toc), typeof(PeakArenaChangeDefenderModel) },
		{ typeof(m_peak_arena_rank_list_toc), typeof(PeakArenaRanklistModel) },
		{ typeof(m_peak_arena_rank_player_toc), typeof(PeakArenaRankPlayerDetailModel) },
		{ typeof(m_peak_arena_get_award_toc), typeof(PeakArenaGetAwardModel) },
		{ typeof(m_peak_arena_challenge_time_reset_toc), typeof(PeakArenaTimeResetModel) },
		{ typeof(m_peak_arena_challenge_times_reset_toc), typeof(PeakArenaTimesResetModel) },
	};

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
			_W8Client = null;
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
		Type reply = MessageIds.GetReply(re.m_iType);
		Type handler = null;
		if (reply == null || !_Handlers.TryGetValue(reply, out handler))
		{
			myDebug.LogError("no handler for message " + re.m_iType, "None");
			return;
		}

		Model model = (Model)Activator.CreateInstance(handler);
		model.setData(new MemoryStream(re.m_Data));
		mySingleton<MyModelManager>.Instance.AddModel(model);
	}
}
