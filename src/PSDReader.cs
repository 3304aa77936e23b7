/// <summary>
/// Inherite from the BinaryReader object.
/// Allows us the chance to use litle endian with a shared object that converts the bytes properly.
/// </summary>
using UnityEngine;
using System.IO;
using System.Net;

/// <summary>
/// Reads PSD data, converting big endian values to the host order.
/// </summary>
class PSDReader : BinaryReader {
	/// <summary>
	/// class constructor. Requires to be called with a stream.
	/// </summary>
    public PSDReader(Stream stream) : base(stream) { }
	/// <summary>
	/// The test value comes back unchanged from HostToNetworkOrder only when the host is already
	/// big endian, so swapping is needed just on little endian hosts.
	/// </summary>
	static bool shouldSwap = (IPAddress.HostToNetworkOrder(1551347) != 1551347);
		
	/// <summary>
    /// Swaps the order of the byte array to handle big endian problems.
    /// </summary>
    byte[] SwapOrder(byte[] bytes) {
		// On a big endian host the same array is returned, not a copy.
		if (shouldSwap)
		{
	        var swapped = new byte[bytes.Length];
	        for (int i = 0; i < bytes.Length; i++) {
	            swapped[i] = bytes[bytes.Length - i - 1];
	        }
	        return swapped;
		}
		return bytes;
    }
	
	/// <summary>
	/// Reads the int16.
	/// </summary>
	public override short ReadInt16() {
        var value = base.ReadInt16();
        // The base class reads little endian bytes; reversing them yields the big endian value
        // stored in the file.
        var bytes = SwapOrder(System.BitConverter.GetBytes(value));
        return System.BitConverter.ToInt16(bytes, 0);
    }
	
	/// <summary>
	/// Reads the int32.
	/// </summary>
	public override int ReadInt32() {
        var value = base.ReadInt32();
        var bytes = SwapOrder(System.BitConverter.GetBytes(value));
        return System.BitConverter.ToInt32(bytes, 0);
    }
	
	/// <summary>
	/// Reads the float.
	/// </summary>
	public override float ReadSingle() {
        // Floats are reordered byte by byte like integers, so the bit pattern, not the numeric
        // value, is swapped.
        var value = base.ReadSingle();
        var bytes = SwapOrder(System.BitConverter.GetBytes(value));
        return System.BitConverter.ToSingle(bytes, 0);
    }
	
	/// <summary>
	/// Reads the u int16.
	/// </summary>
	public override ushort ReadUInt16() {
        var value = base.ReadUInt16();
        var bytes = SwapOrder(System.BitConverter.GetBytes(value));
        return System.BitConverter.ToUInt16(bytes, 0);
    }
	
	/// <summary>
	/// Reads the u int32.
	/// </summary>
	public override uint ReadUInt32() {
        var value = base.ReadUInt32();
        var bytes = SwapOrder(System.BitConverter.GetBytes(value));
        return System.BitConverter.ToUInt32(bytes, 0);
    }
	
	/// <summary>
	/// Seek the specified offset and origin.
	/// </summary>
	public long Seek(long offset, SeekOrigin origin) {
        return BaseStream.Seek(offset, origin);
    }
	/// <summary>
	/// Reads a one-byte length followed by the text padded so that length byte plus text is a
	/// multiple of four, e.g. length 5 gives 7 bytes read, 8 in all.
	/// </summary>
	public override string ReadString() {
		string returnValue = string.Empty;
		// A zero length reads nothing more and returns an empty string.
		byte length = ReadByte();
		if (length>0)
		{
			int readLength = length;
			while ((readLength+1)%4!=0)
			{
				readLength++;				
			}
			for (int i=0;i<readLength;i++)
			{
				// Each byte becomes one char, so only single-byte text survives; zero padding
				// bytes are dropped.
				char next = (char) ReadByte();
				if (next!=0)
				{
					returnValue+= next;	
				}
			}
		}
		return returnValue;
	}
}
