/*
 * Writes data at offset; bytes is passed by ref, so the encoder may replace the array.
 */
namespace dalbelix.communication.scclient {
	public delegate int BinaryEncoder<T>(T data, int iType, ref byte[] bytes, int offset);
}
