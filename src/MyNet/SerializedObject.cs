/*
 * Reads and writes single primitive values to and from a ByteStream, choosing the codec from the
 * runtime type name of obj. When reading, obj serves only as a type tag and its value is ignored;
 * the boxed result must be cast by the caller. UInt16 bytes are reversed against BitConverter's
 * machine order, while the other types keep that order. Exceptions are caught and logged rather
 * than rethrown.
 */
using UnityEngine;
using System;
using MyNet;

namespace MyNet
{
	public class SerializedObject  
	{

		public SerializedObject() : base()
		{
		}




		public object Deserialize(ref ByteStream buffer, object obj)
		{
			// Returned only when no case returns. That is null for an unlisted type, or the type's
			// default when the read throws after ret was set.
			object ret = null;
			string objname = obj.GetType().Name;
			try
			{
				switch (objname)
				{
				case "Boolean":
					ret = default(bool);
					return BitConverter.ToBoolean(buffer.Read(1), 0);
				case "Char":
					ret = default(char);
					return BitConverter.ToChar(buffer.Read(2), 0);
				case "Byte":
					ret = default(byte);
					return buffer.Read(1)[0];
				case "UInt16":
					ret = default(ushort);
					byte[] bytes = buffer.Read(2);
					// On a little-endian machine this reads big-endian. The bytes 00 0A give 10.
					Array.Reverse(bytes);
					return BitConverter.ToUInt16(bytes, 0);
				case "Int16":
					ret = default(short);
					return BitConverter.ToInt16(buffer.Read(2), 0);
				case "UInt32":
					ret = default(uint);
					return BitConverter.ToUInt32(buffer.Read(4), 0);
				case "Int32":
					ret = default(int);
					return BitConverter.ToInt32(buffer.Read(4), 0);
				case "UInt64":
					ret = default(ulong);
					return BitConverter.ToUInt64(buffer.Read(8), 0);
				case "Int64":
					ret = default(long);
					return BitConverter.ToInt64(buffer.Read(8), 0);
				case "Single":
					ret = default(float);
					return BitConverter.ToSingle(buffer.Read(4), 0);
				case "Double":
					ret = default(double);
					return BitConverter.ToDouble(buffer.Read(8), 0);

				}
			}
			catch (Exception ex)
			{
				myDebug.Log("Deserialize Exception!!! ( "+ ex.ToString() + " )","None");
			}
			return ret;
		}

		public void Serialize(ref ByteStream buffer, object obj)
		{
			ByteStream temBuffer = null;
			string objname = obj.GetType().Name;
			try
			{
				switch (objname)
				{
				case "Boolean":
					temBuffer = new ByteStream(BitConverter.GetBytes((bool)obj));
					break;
				case "Char":
					temBuffer = new ByteStream(BitConverter.GetBytes((char)obj));
					break;
				case "Byte":
					// BitConverter has no byte overload, so the byte widens to short and GetBytes
					// yields two bytes. The 1 is passed to ByteStream along with them.
					temBuffer = new ByteStream(BitConverter.GetBytes((byte)obj), 1);
					break;
				case "UInt16":
					byte[] bytes = BitConverter.GetBytes((ushort)obj);
					// Mirrors the read path. On a little-endian machine, 10 is written as 00 0A.
					Array.Reverse(bytes);
					temBuffer = new ByteStream(bytes);
					break;
				case "Int16":
					temBuffer = new ByteStream(BitConverter.GetBytes((short)obj));
					break;
				case "UInt32":
					temBuffer = new ByteStream(BitConverter.GetBytes((uint)obj));
					break;
				case "Int32":
					temBuffer = new ByteStream(BitConverter.GetBytes((int)obj));
					break;
				case "UInt64":
					temBuffer = new ByteStream(BitConverter.GetBytes((ulong)obj));
					break;
				case "Int64":
					temBuffer = new ByteStream(BitConverter.GetBytes((long)obj));
					break;
				case "Single":
					temBuffer = new ByteStream(BitConverter.GetBytes((float)obj));
					break;
				case "Double":
					temBuffer = new ByteStream(BitConverter.GetBytes((double)obj));
					break;
				}
			}
			catch (Exception ex)
			{
				myDebug.Log("Deserialize Exception!!! ( "+ ex.ToString() + " )","None");
			}
			// Appends the encoded value to the caller's stream. Because buffer is passed by ref,
			// the caller sees the stream that the + operator returns.
			buffer += temBuffer;
		}
		
		public short getDeserializeArrLen(ref ByteStream buffer)
		{
			// Uses BitConverter's machine order, unlike the reversed UInt16 path.
			return BitConverter.ToInt16 (buffer.Read (2), 0);	
		}
		
		
	}
}
