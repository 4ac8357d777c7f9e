/*
 * Pairs a packet's type code with its body bytes, ready for Dispatch.
 */
namespace MyNet {
using UnityEngine;
using mypacket;

	public class MyNetReceiveResult
	{
		public int m_iType;
		public byte[] m_Data;
		
		public MyNetReceiveResult(int type,byte[] data)
		{
			m_iType = type;
			m_Data = data;
		}
		
	}
}
