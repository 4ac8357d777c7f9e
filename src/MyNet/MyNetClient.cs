/*
 * A TCP client that cuts incoming bytes into typed packets and passes them to the game loop. Open
 * resets state and starts an asynchronous DNS lookup. Connect then blocks on addressesSet until
 * the lookup ends, and only then calls BeginConnect. ConnectCallback starts a chain of
 * ReadCallback calls on I/O threads; these split the stream into packets and queue them under
 * _LockResult. Dispatch, called repeatedly with a deltaTime, takes one packet per call for
 * MyNetManager. Failures go through Disconnect, which records an error step and a reconnect flag
 * for callers to read.
 */
namespace MyNet {
	using System;
	using System.Net.Sockets;
	using System.Net;
	using System.Collections.Generic;
	using System.Text;
	using System.Threading;
	using mypacket;

	public class MyNetClient
	{
		const int buffSize = 2048;
		const int headerSize = 4;
	
		IPAddress[] addresses;
		int port;
		bool _bIsConnected = false;
		System.Threading.WaitHandle addressesSet;
		/// <summary>
		/// Reset to zero before each connect attempt and incremented in ConnectCallback on failure,
		/// using Interlocked.
		/// </summary>
		int failedConnectionCount;
		
		TcpClient _ClientSocket;
		NetworkStream _NetworkStream;

		/// <summary>
		/// Holds bytes that have been received but not yet taken as whole packets. It is 128 KiB
		/// and is replaced with an empty one by Close.
		/// </summary>
		CircularBuffer receiveQueue = new CircularBuffer(128*1024);
		
		object _LockResult = new object ();
		/// <summary>
		/// Shared between the read callbacks, which enqueue, and Dispatch, which dequeues. Every
		/// access in this class holds _LockResult.
		/// </summary>
		Queue<MyNetReceiveResult> _ResultQueue = new Queue<MyNetReceiveResult>();

		public System.Text.Encoding Encoding { get; set; }

		public bool m_bConnectFailed = false;
		public bool m_bReConnect = false;
		/// <summary>
		/// 0 means no error, and Close resets it to 0. Disconnect sets it as follows: 1 DNS or
		/// Open, 2 send start, 3 write end, 4 connect, 5 read, 6 packet parse, 7 peer closed, 8
		/// write on a disposed stream, 9 send on a disposed stream, 10 send while disconnected, 11
		/// timeout, 12 read on a disposed stream.
		/// </summary>
		public int m_iErrorStep = 0;
		public string m_strErrorMessage = string.Empty;

		public bool p_IsConnected
		{
			get{ return _bIsConnected ; }
		}


		/// <summary>
		/// Countdown in the units of Dispatch's deltaTime. Every Send and Close reset it to 300.
		/// Dispatch disconnects with step 11 once it drops below zero.
		/// </summary>
		private float sendTime = 300;
		bool Connect()
		{
		
			if (_ClientSocket==null)
			{
				myDebug.Log("Create socket","None");
				_ClientSocket = new TcpClient();
			}
			
			if (addressesSet != null)
			{
				myDebug.Log("addressesSet.WaitOne","None");
				// Blocks until GetHostAddressesCallback has filled addresses, because BeginConnect
				// needs the resolved list. A host that did not resolve has given up with step 1.
				addressesSet.WaitOne();
				// Open calls Close before the lookup, which sets the step to 0. So a nonzero value
				// here can only come from the lookup that just finished.
				if (m_iErrorStep != 0)
				{
					return false;
				}
			}
			// Reset before each attempt, since ConnectCallback counts its failures.
			Interlocked.Exchange(ref failedConnectionCount, 0);
			myDebug.Log("failedConnectionCount : "+failedConnectionCount,"None");

			_ClientSocket.BeginConnect(addresses, port, ConnectCallback, null);
			
			return true;
		}

		void ConnectCallback(IAsyncResult result)
		{
			// Close or Disconnect may already have cleared the socket before this callback runs.
			// In that case the result is ignored.
			if (_ClientSocket==null)
			{
				return;
			}
			
			try
			{
				_ClientSocket.EndConnect(result);
			}
			catch (System.ObjectDisposedException)
			{
				myDebug.Log("Unity [myNetClient] ConnectCallback ObjectDisposedException","None");
				return ;
			}
			catch (Exception ex)
			{
				myDebug.Log("Unity [myNetClient] ConnectCallback failedConnectionCount : "+failedConnectionCount+" addresses length:"+addresses.Length,"None");
				Interlocked.Increment(ref failedConnectionCount);
				
				// BeginConnect has tried every resolved address before it calls back, so a failure
				// gives up with step 4.
				Disconnect(4,true,ex.Message);
				return;
			}
			
			_NetworkStream = _ClientSocket.GetStream();
			
			// The buffer goes in as the async state, so ReadCallback gets the same array back and
			// reuses it for every following read.
			byte[] buff = new byte[_ClientSocket.ReceiveBufferSize];
			_NetworkStream.BeginRead(buff, 0, buff.Length, ReadCallback, buff);
			_bIsConnected = true;
			mySingleton<MyNetManager>.Instance.p_bConnecting  =false;
			myDebug.Log("================================_bIsConnected","None");
		}
		
		/// <summary>
		/// Unlike Close, this keeps queued packets and the send countdown. It leaves the error step
		/// and reconnect flag for outside code to act on. The stream is closed even when the socket
		/// is already null.
		/// </summary>
		public void Disconnect(int iErrorStep,bool bReconnect,string strErrorString = "")
		{

			if(_ClientSocket!=null)
			{
				_ClientSocket.Close();
				_ClientSocket = null;
				_bIsConnected = false;
			}

			if(_NetworkStream!=null) 
			{
				_NetworkStream.Close();
			}

			m_iErrorStep = iErrorStep;
			m_bReConnect = bReconnect;
			m_strErrorMessage = strErrorString;

			myDebug.Log("zhudongbeiduan:" + iErrorStep.ToString(),"None");
			if(strErrorString.Length > 0)
			{
				myDebug.LogError("disconnect error : " + strErrorString,"None");
			}
		}
		
		public bool Open(string hostNameOrAddress, int port)
		{
			// Closing first clears the error step and the queues, so that Connect's step check and
			// Dispatch see only this attempt.
			Close();
			this.port = port;
			try
			{
				if (addressesSet != null) addressesSet.Close();
				// A fresh event starts unsignaled. GetHostAddressesCallback signals it, which
				// releases the WaitOne in Connect.
				addressesSet = new AutoResetEvent(false);
				Dns.BeginGetHostAddresses(hostNameOrAddress, GetHostAddressesCallback, null);
			}
			catch (Exception ex)
			{
				myDebug.LogError("Failed to Open : " + ex.Message+" address("+hostNameOrAddress+")","None");
				Disconnect (1, true, ex.Message);
				return false;
			}
			
			return Connect();
		}
		
		void GetHostAddressesCallback(IAsyncResult result)
		{
			try
			{
				addresses = Dns.EndGetHostAddresses(result);
			}
			catch (Exception ex)
			{
				Disconnect (1, true, ex.Message);
			}
			((AutoResetEvent)addressesSet).Set();			
		}
		
		/// <summary>
		/// Unlike Disconnect, this clears the error state, restarts the send countdown and discards
		/// packets and bytes not yet dispatched.
		/// </summary>
		public void Close()
		{
			myDebug.Log("================================Net Close","None");
			m_bReConnect = false;
			m_bConnectFailed = false;
			m_iErrorStep = 0;
			_bIsConnected = false;
			sendTime = 300;

			try
			{
				if (_ClientSocket != null)
				{
					if(_NetworkStream!=null) _NetworkStream.Close();
					_ClientSocket.Close();
				}
			}
			catch (Exception ex)
			{
				myDebug.LogError("Net Error - Close : " + ex.Message,"None");
			}


			_ResultQueue.Clear();
			receiveQueue = new CircularBuffer(128*1024);
			_ClientSocket = null;
		}
		
		void ReadCallback(IAsyncResult result)
		{
			int recvSize = 0;
			
			try
			{
				if (_NetworkStream==null)
				{
					return;
				}
				recvSize = _NetworkStream.EndRead(result);
			}
			catch (System.ObjectDisposedException ex)
			{
				myDebug.LogError("=======================ObjectDisposedException : "+recvSize.ToString(),"None");
				Disconnect(12,true,ex.Message);
			}
			catch (Exception ex)
			{
				Disconnect(5,true,ex.Message);
				return;
			}
	
			// EndRead returning 0 means the peer closed the connection. This is recorded as step 7
			// only if the client was still marked connected.
			if (recvSize == 0)
			{
				if(p_IsConnected)
				{
					Disconnect(7,true,"");
				}
				return ;
			}
			
			byte[] buff = result.AsyncState as byte[];
			try
			{
				receiveQueue.Write(buff, recvSize);	
				// One read may carry several packets or part of one. The header is peeked and is
				// consumed only with its whole body, and the loop stops when either is incomplete.
				while(true)
				{
					//数据头
					if(receiveQueue.Size < headerSize) break;

					byte[] headData = new byte[headerSize];
					receiveQueue.ReadOnly(headData, headerSize);
					PacketBase packet = new PacketBase();
					packet.Deserialize(headData);

					// Example: a header whose body_size decodes to 10 needs 14 bytes in the queue.
					// With 12 bytes present, the loop stops and keeps all of them for the next
					// read.
					if(receiveQueue.Size < headerSize + packet.body_size) break;

					receiveQueue.Read(headData, headerSize);
					byte[] bodyData = new byte[packet.body_size];
					receiveQueue.Read(bodyData, packet.body_size);
					MyNetReceiveResult received = new MyNetReceiveResult(packet.type,bodyData);
					myDebug.Log("收到消息: type(" + packet.type + ") size(" + packet.body_size + ")","None");
					lock (_LockResult)
					{
						_ResultQueue.Enqueue(received);
					}
				}
			}
			catch (Exception ex)
			{
				Disconnect(6,true,ex.Message);
				return;
			}

			// Reached only when the packets were handled without an exception. This starts the
			// next read with the same buffer.
			_NetworkStream.BeginRead(buff, 0, buff.Length, ReadCallback, buff);
		}
		
		/// <summary>
		/// Handles at most one packet per call, so a backlog drains one packet per call. The
		/// countdown is checked first. After a timeout disconnect, a packet already dequeued in the
		/// same call is still handled.
		/// </summary>
		public bool Dispatch(float deltaTime)
		{
			if (_ClientSocket != null)
			{
				// Example: with a deltaTime of 0.02 and no Send in between, 300 runs out after
				// 15000 calls.
				sendTime -= deltaTime;

				if(sendTime < 0)
				{
					Disconnect(11,true,"timeout");
				}

				MyNetReceiveResult received=null;

				lock (_LockResult)
				{
					if(0<_ResultQueue.Count) received=_ResultQueue.Dequeue();
				}

				if(received!=null) MyNetManager.FindControllerHandler(received);
			}
			
			return true;
		}
		
		~MyNetClient()
		{
			Close();
		}
		
		public void Send(string data)
		{
			// Encoding is not given a value in this class, so callers must set it before using
			// this overload.
			byte[] buff = Encoding.GetBytes(data);
			Send(buff);
		}
		
		public void Send(byte[] bytes)
		{
			// Sending while not connected drops the bytes and records step 10. The bytes are
			// written as given, so the caller supplies any header.
			if (!p_IsConnected)
			{
				Disconnect(10,true);
			}
			else
			{
				// Only sends restart the countdown. Received packets do not, so the timeout
				// measures time since the last send.
				sendTime = 300;
				
				SendPacket(bytes);
			}
		}
		
		protected void SendPacket(byte[] packet)
		{
			try
			{
				// The write is asynchronous. Failures that happen after it starts are reported in
				// WriteCallback as step 8 or 3.
				_NetworkStream.BeginWrite(packet, 0, packet.Length, WriteCallback, null);
			}
			catch (System.ObjectDisposedException ex)
			{
				Disconnect(9,true,ex.Message);
			}
			catch (Exception ex)
			{
				Disconnect(2,true,ex.Message);
			}
		}
		
		void WriteCallback(IAsyncResult result)
		{
			try
			{
				if(_NetworkStream!=null) _NetworkStream.EndWrite(result);
			}
			catch (System.ObjectDisposedException e)
			{
				Disconnect(8,true,e.Message);
			}
			catch (Exception ex)
			{
				Disconnect(3,true,ex.Message);
			}
		}
	}
}
