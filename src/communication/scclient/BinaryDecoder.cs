/*
 * Reads a T from data starting at offset and reports the bytes consumed.
 */
namespace dalbelix.communication.scclient {
	public delegate T BinaryDecoder<T>(byte[] data, int offset, out int readSize);
}
