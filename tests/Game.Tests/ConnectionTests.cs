/*
 * Tests the framing of MyNetClient and MyW8NetClient against a raw TcpListener on a loopback port
 * picked by the system, with no game server involved. Formation packs an m_hero_get_formation_toc.
 * Once dispatched, it lands in MyHeroManager.HeroFormations, so _Formations shows which packets
 * reached the model and on which Dispatch call. Failures are read as numbers from m_iErrorStep.
 * Dispose stops the listener and drops the net and hero manager instances so the next test starts
 * from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MyNet;
using proto;
using UnityEngine;
using Xunit;

public class ConnectionTests : IDisposable
{
	/// <summary>
	/// Port 0 lets the system choose a free port, which Port reads back after Start.
	/// </summary>
	readonly TcpListener _Listener = new TcpListener(IPAddress.Loopback, 0);
	readonly Dictionary<int, int[]> _Formations = mySingleton<MyHeroManager>.Instance.HeroFormations;

	public ConnectionTests()
	{
		UnityPlayer.Reset();
		_Listener.Start();
	}

	public void Dispose()
	{
		_Listener.Stop();
		mySingleton<MyNetManager>.Instance.DisposeInstance();
		mySingleton<MyHeroManager>.Instance.DisposeInstance();
		UnityPlayer.Reset();
	}

	int Port
	{
		get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; }
	}

	/// <summary>
	/// Polls for up to 300 × 10 ms, about 3 s, without running frames. On timeout it returns
	/// quietly and leaves the failure to the assert that follows.
	/// </summary>
	static void WaitFor(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++)
			Thread.Sleep(10);
	}

	static byte[] Formation(int type, int heroId)
	{
		m_hero_get_formation_toc toc = new m_hero_get_formation_toc();
		toc.formation.Add(new t_hero_formation { type = type, heroid = { heroId } });
		return MyNetManager.Pack(toc);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SplitAndJoinedRepliesReachTheirModelOncePerDispatch(bool w8)
	{
		MyNetClient client = new MyNetClient();
		MyW8NetClient w8Client = new MyW8NetClient();
		if (w8)
			w8Client.Open("127.0.0.1", Port);
		else
			client.Open("127.0.0.1", Port);
		Action dispatch = () => { if (w8) w8Client.Dispatch(); else client.Dispatch(0.02f); };

		using (Socket peer = _Listener.AcceptSocket())
		{
			// NoDelay keeps the 6-byte write from being merged with the next one, so the client
			// really reads a partial packet.
			peer.NoDelay = true;
			byte[] first = Formation(1, 11);
			peer.Send(first, 6, SocketFlags.None);
			Thread.Sleep(100);
			// The rest of packet 1 and all of packet 2 arrive in a single write.
			peer.Send(first.Skip(6).Concat(Formation(2, 22)).ToArray());

			// The first Dispatch that fills anything must deliver packet 1 only. The next delivers
			// packet 2, and a third delivers nothing, so each call hands on one packet.
			WaitFor(() => { dispatch(); return _Formations.Count > 0; });
			Assert.Equal(new[] { 11 }, _Formations[1]);
			Assert.False(_Formations.ContainsKey(2));
			_Formations.Clear();
			dispatch();
			Assert.Equal(new[] { 22 }, _Formations[2]);
			Assert.Single(_Formations);
			_Formations.Clear();
			dispatch();
			Assert.Empty(_Formations);
		}
	}

	[Fact]
	public void PeerClosingIsStep7AndSendWhileDownStep10()
	{
		MyNetClient client = new MyNetClient();
		client.Open("127.0.0.1", Port);
		Socket peer = _Listener.AcceptSocket();
		WaitFor(() => client.p_IsConnected);
		peer.Close();
		// Closing the peer must set step 7, and a Send after that sets 10.
		WaitFor(() => client.m_iErrorStep != 0);
		Assert.Equal(7, client.m_iErrorStep);

		client.Send(MyNetManager.Pack(new m_hero_get_formation_tos()));
		Assert.Equal(10, client.m_iErrorStep);
	}

	[Fact]
	public void AHostThatDoesNotResolveIsStep1()
	{
		MyNetClient client = new MyNetClient();
		// A name under the reserved .invalid domain cannot resolve, so Open fails at once with
		// step 1.
		Assert.False(client.Open("no-such-host.invalid", Port));
		Assert.Equal(1, client.m_iErrorStep);
	}

	/// <summary>
	/// A link dropped mid-packet (timed out, or closed by the peer on the Windows Phone client) and
	/// opened again keeps no countdown and no bytes of the old one.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AReopenedLinkFramesOnlyItsOwnBytes(bool w8)
	{
		MyNetClient client = new MyNetClient();
		MyW8NetClient w8Client = new MyW8NetClient();
		Action open = () => { if (w8) w8Client.Open("127.0.0.1", Port); else client.Open("127.0.0.1", Port); };
		Action dispatch = () => { if (w8) w8Client.Dispatch(); else client.Dispatch(0.02f); };
		open();
		using (Socket peer = _Listener.AcceptSocket())
		{
			// Only the first 6 bytes of a packet are sent, which leaves the reader mid-packet.
			peer.Send(Formation(1, 11), 6, SocketFlags.None);
			Thread.Sleep(100);
			// On the W8 client the peer closes the link. The other client gets a single Dispatch
			// with a 301 delta, which breaks the link by time-out.
			if (w8)
				peer.Close();
			else
				client.Dispatch(301);
			WaitFor(() => (w8 ? w8Client.m_iErrorStep : client.m_iErrorStep) != 0);
			// The old link's read ends before the link is opened again, as a player's retry would wait.
			Thread.Sleep(100);
		}

		open();
		using (Socket peer = _Listener.AcceptSocket())
		{
			// The new link's packet must parse from its own first byte and leave the error step at
			// 0.
			peer.Send(Formation(2, 22));
			WaitFor(() => { dispatch(); return _Formations.Count > 0; });
			Assert.Equal(new[] { 22 }, _Formations[2]);
			Assert.Equal(0, w8 ? w8Client.m_iErrorStep : client.m_iErrorStep);
		}
	}
}
