/*
 * A second TCP client with the same packet framing, built on Wp8Net.TcpClient. Open stores host
 * and port, and Connect hands ConnectCallback and ReadThread to the socket's Connect. ReadThread
 * performs blocking reads into byteBuffer and passes each chunk to HandleBinaryData, which queues
 * whole packets under _LockResult. Dispatch takes one packet per call. There is no DNS step and no
 * send timeout. Sends are synchronous on the caller's thread.
 */
using System;
using Wp8Net;
using mypacket;


namespace MyNet
{
	public class MyW8NetClient
	{
		const int buffSize = 2048;
		const int headerSize = 4;
		
		string ip;
		int port;
		bool _bIsConnected = false;
		int failedConnectionCount;
		
		CircularBuffer receiveQueue = new CircularBuffer(128*1024);
		/// <summary>
		/// The one buffer that ReadThread reads into. HandleBinaryData copies each chunk into
		/// receiveQueue before the next read overwrites it.
		/// </summary>
		byte[] byteBuffer = new byte[4096];
		
		Wp8Net.TcpClient _ClientSocket;
		NetworkStream _NetworkStream;


		object _LockResult = new object ();
		System.Collections.Generic.Queue<MyNetReceiveResult> _ResultQueue = new System.Collections.Generic.Queue<MyNetReceiveResult>();
		
		
		public bool m_bConnectFailed = false;
		public bool m_bReConnect = false;
		public int m_iErrorStep = 0;
		public string m_strErrorMessage = string.Empty;
		
		public bool p_IsConnected
		{
			get{ return _bIsConnected ; }
		}
		
		
		bool Connect()
		{
			try
			{
				if (_ClientSocket==null)
				{
					myDebug.Log("Create socket","None");
					_ClientSocket = new Wp8Net.TcpClient();
				}
				
				// Failures are recorded as step 4 and Connect still returns true. Callers learn of
				// the failure only through m_iErrorStep.
				_ClientSocket.Connect(ip, port, ConnectCallback, ReadThread);
			}
			catch (Exception ex) 
			{
				Disconnect (4, true, ex.Message);
			}
			
			return true;
		}
		
		void ConnectCallback()
		{
			// The stream is set before _bIsConnected, so Send does not see a connected client
			// without a stream.
			_NetworkStream = _ClientSocket.GetStream();
			
			_bIsConnected = true;
			mySingleton<MyNetManager>.Instance.p_bConnecting  =false;
			myDebug.Log("================================_bIsConnected","None");
		}
		
		private void ReadThread()
		{
			while (true)
			{
				try 
				{
					if (_NetworkStream == null) 
					{
						break;
					}
					
					// A blocking read of up to 4096 bytes. A result below 1 means the peer closed,
					// which is recorded as step 7.
					int length = _NetworkStream.Read(byteBuffer, 0, 4096);
					if (length < 1) 
					{
						Disconnect(7,true);
						break;
					}

					HandleBinaryData(byteBuffer, length);
				}
				catch (Exception e) 
				{
					Disconnect(5,true,e.Message);
					break;
				}
			}
		}
		
		/// <summary>
		/// Takes every whole packet in receiveQueue; a partial one stays there until more bytes
		/// arrive.
		/// </summary>
		private void HandleBinaryData(byte[] buf, int size)
		{
			try 
			{
				// Each call takes at most one packet. Calling itself again with size 0 appends
				// nothing and parses again, so a chunk holding three packets leads to four calls,
				// and the last call stops on the short header.
				receiveQueue.Write(buf, size);	
				myDebug.Log("------------" + receiveQueue.Size,"None");
				//数据头
				if(receiveQueue.Size < headerSize) return;
				
				byte[] headData = new byte[headerSize];
				receiveQueue.ReadOnly(headData, headerSize);
				PacketBase packet = new PacketBase();
				packet.Deserialize(headData);
				
				// Header and body are left in place until the whole body has arrived. Only the
				// peeked copy has been read so far.
				if(receiveQueue.Size < headerSize + packet.body_size) return;
				
				receiveQueue.Read(headData, headerSize);
				byte[] bodyData = new byte[packet.body_size];
				receiveQueue.Read(bodyData, packet.body_size);
				MyNetReceiveResult received = new MyNetReceiveResult(packet.type,bodyData);
				myDebug.Log("收到消息: type(" + packet.type + ") size(" + packet.body_size + ")","None");
				lock (_LockResult)
				{
					_ResultQueue.Enqueue(received);
				}
				HandleBinaryData(buf, 0);
			} 
			catch (Exception e) 
			{
				Disconnect(6,true,e.Message);
			}
		}
		
		/// <summary>
		/// Unlike MyNetClient's version, this one takes no deltaTime and applies no timeout. Each
		/// call hands at most one packet to MyNetManager.
		/// </summary>
		public bool Dispatch()
		{
			if (_ClientSocket != null)
			{
				MyNetReceiveResult received=null;
				
				lock (_LockResult)
				{
					if(0<_ResultQueue.Count) received=_ResultQueue.Dequeue();
				}
				
				if(received!=null) MyNetManager.FindControllerHandler(received);
			}
			
			return true;
		}
		
		public bool Open(string hostNameOrAddress, int port)
		{
			Close();
			this.port = port;
			ip = hostNameOrAddress;
			return Connect();
		}
		
		/// <summary>
		/// Clears the error state and discards packets and bytes not yet dispatched.
		/// </summary>
		public void Close()
		{
			myDebug.Log("================================Net Close","None");
			m_bReConnect = false;
			m_bConnectFailed = false;
			m_iErrorStep = 0;
			_bIsConnected = false;
			
			try
			{
				if (_ClientSocket != null)
				{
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
		
		public void Disconnect(int iErrorStep,bool bReconnect,string strErrorString = "")
		{
			
			if(_ClientSocket!=null)
			{
				_ClientSocket.Close();
				_ClientSocket = null;
				_bIsConnected = false;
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
		
		public void Send(byte[] bytes)
		{
			// Not connected means the bytes are dropped and step 10 is recorded. Otherwise they
			// are written synchronously, and any exception is recorded as step 2.
			if (!p_IsConnected)
			{
				Disconnect(10,true);
			}
			else
			{
				SendPacket(bytes);
			}
		}
		
		protected void SendPacket(byte[] packet)
		{
			try
			{
				 _NetworkStream.Write(packet, 0, packet.Length);
			}
			catch (Exception e)
			{
				Disconnect(2, true, e.Message);
			}
		}
	}
}
