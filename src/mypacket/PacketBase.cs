/*
 * The 4-byte packet header: body_size, then type, each a UInt16 read and written through
 * SerializedObject's byte-reversed UInt16 path. The byte[] overload wraps the array in a
 * ByteStream. The client classes peek at it to decide whether a whole packet has arrived.
 */
using System;
using MyNet;
namespace mypacket {
	
public class PacketBase : SerializedObject
{
		public UInt16 body_size;
		public UInt16 type;

		public PacketBase() : base()
		{
		}

		public void Deserialize(ref ByteStream buff)
		{
			// Order matters: the first two bytes are the size and the next two are the type.
			// Passing the field only selects the UInt16 codec.
			body_size = (UInt16)Deserialize(ref buff, body_size);
			type = (UInt16)Deserialize(ref buff, type);
		}

		public void Deserialize(byte[] data)
		{
			ByteStream buff = new ByteStream(data);
			body_size = (UInt16)Deserialize(ref buff, body_size);
			type = (UInt16)Deserialize(ref buff, type);
		}

		public void Serialize(ref ByteStream buff)
		{
			Serialize(ref buff, body_size);
			Serialize(ref buff, type);
		}

}

}
