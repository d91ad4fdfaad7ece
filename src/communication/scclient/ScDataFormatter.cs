/*
 * Custom MessagePack formatters for the ScError and ScData types, working directly on a byte
 * buffer through MessagePackBinary. Each Deserialize checks the MessagePack type at the current
 * position, and when the shape is not what it expects it skips the value with ReadNextBlock and
 * returns null or a partial result, so readSize still tells the caller how far to advance. The
 * ScData array formatters accept either a bare integer id or a two-item array of the id and its
 * parameters, and their Serialize writes a bare integer when there are no parameters. Offsets,
 * lengths and loop counters live in instance fields that each call overwrites.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace dalbelix.communication.scclient
{
	public class ScErrorFormatter : IMessagePackFormatter<ScError>
	{
		/// <summary>
		/// Scratch state for the current call; because these are fields, one formatter instance
		/// carries them between calls, and each method assigns initialOffset before relying on it.
		/// </summary>
		int initialOffset;
		int len;
		int i;

		/// <summary>
		/// Expects a two-item array: a message string, then either an array of strings or some
		/// other value, such as nil, that is skipped.
		/// </summary>
		public ScError Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize) {
			if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Array) {
				// Non-array input is skipped whole so the caller still advances past it.
				readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
				return null;
			}
        
			initialOffset = offset;
			readSize = 0;
			len = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
			if (len != 2) {
				// A wrong item count restarts from initialOffset so readSize covers the whole
				// array, not just its header.
				readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
				return null;
			}
        
			offset += readSize;
			var res = new ScError();
			res.message = MessagePackBinary.ReadString(bytes, offset, out readSize);
			offset += readSize;
        
			// When the second item is not an array it is skipped and inner is left unassigned; the
			// nil that Serialize writes for an empty list is read back this way.
			if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Array) {
				readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
				offset += readSize;
				// readSize is rebuilt as the total distance from initialOffset, because each out
				// readSize only measured the most recent read.
				readSize = offset - initialOffset;
				return res;
			}
			res.inner = new string[MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize)];
			offset += readSize;
			for (i=0;i<res.inner.Length;++i) {
				res.inner[i] = MessagePackBinary.ReadString(bytes, offset, out readSize);
				offset += readSize;
			}
        
			readSize = offset - initialOffset;
			return res;
		}

		public int Serialize(ref byte[] bytes, int offset, ScError value, IFormatterResolver formatterResolver) {
			initialOffset = offset;
			if (value == null)
			{
				offset += MessagePackBinary.WriteNil(ref bytes, offset);
				return offset - initialOffset;
			}


			offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 2);
			// message
			offset += MessagePackBinary.WriteString(ref bytes, offset, value.message);
        
			// A null or empty inner list is written as nil instead of an empty array, keeping the
			// outer array at two items.
			if ( value.inner == null ||  value.inner.Length < 1) {
				offset += MessagePackBinary.WriteNil(ref bytes, offset);
			} else {
				offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, value.inner.Length);
				for (i=0;i<value.inner.Length;++i) {
					offset += MessagePackBinary.WriteString(ref bytes, offset, value.inner[i]);
				}

			}
			return offset - initialOffset;
		}
	}
	
	public class ScDataFormatter : IMessagePackFormatter<ScData>
	{
		int initialOffset;

		/// <summary>
		/// Reads an ScData from a bare integer id; any other value is skipped and yields null.
		/// </summary>
		public ScData Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize) {
			initialOffset = offset;

			if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Integer) {
				readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
				offset += readSize;
				readSize = offset - initialOffset;
				return null;
			}

			var res = new ScData(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
			offset += readSize;
			readSize = offset - initialOffset;
			return res;
		}

		public int Serialize(ref byte[] bytes, int offset, ScData value, IFormatterResolver formatterResolver) {
			initialOffset = offset;

			if (value == null) {
				offset += MessagePackBinary.WriteNil(ref bytes,offset);
				return offset - initialOffset;
			}

			// The whole value is just the id as an int32, with no array wrapper.
			offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.id);

			return offset - initialOffset;
		}
	}

	public class ScDataIntArrayFormatter : IMessagePackFormatter<ScDataIntArray>
	{
		int initialOffset;
		int len;
		int i;

		/// <summary>
		/// Accepts a bare integer (id only) or a two-item array of id and parameter array; for
		/// example [7, [1, 'x', 3]] gives id 7 with parameters 1, 0, 3.
		/// </summary>
		public ScDataIntArray Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize) {
			initialOffset = offset;
			if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.Integer) {
				var res = new ScDataIntArray(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
				offset += readSize;
				readSize = offset - initialOffset;
				return res;
			} else if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.Array) {
				len = MessagePackBinary.ReadArrayHeader(bytes,offset, out readSize);
				if (len != 2) {
					// A wrong item count or a non-integer id discards the value; readSize is
					// measured from initialOffset so the whole array is skipped.
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return null;
				}
				offset += readSize;
				if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Integer) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return null;
				}
				var res = new ScDataIntArray(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
				offset += readSize;
				if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Array) {
					// If the second item is not an array, the result keeps only its id, and
					// readSize again spans the whole outer value from initialOffset.
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return res;
				}
				len = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
				offset += readSize;
				for (i=0;i<len;++i) {
					// Non-integer elements are skipped but stored as 0 so later parameters keep
					// their positions.
					if (MessagePackBinary.GetMessagePackType(bytes,offset) == MessagePackType.Integer) {
						res.addParam(MessagePackBinary.ReadInt32(bytes,offset,out readSize));
					} else {
						readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
						res.addParam(0);
					}
					offset += readSize;
				}

				readSize = offset - initialOffset;
				return res;
			} else {
				readSize = MessagePackBinary.ReadNextBlock(bytes,initialOffset);
				return null;
			}
		}


		public int Serialize(ref byte[] bytes, int offset, ScDataIntArray value, IFormatterResolver formatterResolver) {
			initialOffset = offset;

			if (value == null) {
				offset += MessagePackBinary.WriteNil(ref bytes, offset);
			} else if (value.param.Count < 1) {
				offset += MessagePackBinary.WriteInt32(ref bytes,offset,value.id);
			} else {
				// Otherwise one flat array is written, the id followed by each parameter, so two
				// parameters give a header count of 3.
				offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 1+value.param.Count);
				offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.id);
				for (i=0;i<value.param.Count;++i) {
					offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.param[i]);
				}
			}
			return offset - initialOffset;
		}
	}

	public class ScDataDoubleArrayFormatter : IMessagePackFormatter<ScDataDoubleArray>
	{
		int initialOffset;
		int len;
		int i;

		/// <summary>
		/// Same shapes as the int formatter, except that elements typed Float or Integer are both
		/// passed to ReadDouble.
		/// </summary>
		public ScDataDoubleArray Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize) {
			initialOffset = offset;
			if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.Integer) {
				var res = new ScDataDoubleArray(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
				offset += readSize;
				readSize = offset - initialOffset;
				return res;
			} else if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.Array) {
				len = MessagePackBinary.ReadArrayHeader(bytes,offset, out readSize);
				if (len != 2) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return null;
				}
				offset += readSize;
				if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Integer) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return null;
				}
				var res = new ScDataDoubleArray(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
				offset += readSize;
				if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Array) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return res;
				}
				len = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
				offset += readSize;
				for (i=0;i<len;++i) {
					if (MessagePackBinary.GetMessagePackType(bytes,offset) == MessagePackType.Float||
					    MessagePackBinary.GetMessagePackType(bytes,offset) == MessagePackType.Integer) {
						res.addParam(MessagePackBinary.ReadDouble(bytes,offset,out readSize));
					} else {
						readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
						// Other element types are skipped and stored as 0.0 to hold their place.
						res.addParam(0.0);
					}
					offset += readSize;
				}

				readSize = offset - initialOffset;
				return res;
			} else {
				readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
				return null;
			}
		}


		public int Serialize(ref byte[] bytes, int offset, ScDataDoubleArray value, IFormatterResolver formatterResolver) {
			initialOffset = offset;

			if (value == null) {
				offset += MessagePackBinary.WriteNil(ref bytes, offset);
			} else if (value.param.Count < 1) {
				offset += MessagePackBinary.WriteInt32(ref bytes,offset,value.id);
			} else {
				offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 1+value.param.Count);
				offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.id);
				for (i=0;i<value.param.Count;++i) {
					offset += MessagePackBinary.WriteDouble(ref bytes, offset, value.param[i]);
				}
			}
			return offset - initialOffset;
		}
	}

	public class ScDataStringArrayFormatter : IMessagePackFormatter<ScDataStringArray>
	{
		int initialOffset;
		int len;
		int i;

		/// <summary>
		/// Same shapes as the int formatter with string parameters; non-string elements, nil
		/// included, become null entries.
		/// </summary>
		public ScDataStringArray Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize) {
			initialOffset = offset;
			if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.Integer) {
				var res = new ScDataStringArray(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
				offset += readSize;
				readSize = offset - initialOffset;
				return res;
			} else if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.Array) {
				len = MessagePackBinary.ReadArrayHeader(bytes,offset, out readSize);
				if (len != 2) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return null;
				}
				offset += readSize;
				if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Integer) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return null;
				}
				var res = new ScDataStringArray(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
				offset += readSize;
				if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Array) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return res;
				}
				len = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
				offset += readSize;
				for (i=0;i<len;++i) {
					if (MessagePackBinary.GetMessagePackType(bytes,offset) == MessagePackType.String) {
						res.addParam(MessagePackBinary.ReadString(bytes,offset,out readSize));
					} else {
						readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
						res.addParam(null);
					}
					offset += readSize;
				}

				readSize = offset - initialOffset;
				return res;
			} else {
				readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
				return null;
			}
		}


		public int Serialize(ref byte[] bytes, int offset, ScDataStringArray value, IFormatterResolver formatterResolver) {
			initialOffset = offset;

			if (value == null) {
				offset += MessagePackBinary.WriteNil(ref bytes, offset);
			} else if (value.param.Count < 1) {
				offset += MessagePackBinary.WriteInt32(ref bytes,offset,value.id);
			} else {
				offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 1+value.param.Count);
				offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.id);
				for (i=0;i<value.param.Count;++i) {
					offset += MessagePackBinary.WriteString(ref bytes, offset, value.param[i]);
				}
			}
			return offset - initialOffset;
		}
	}

	public class ScDataByteArrayFormatter : IMessagePackFormatter<ScDataByteArray>
	{
		int initialOffset;
		int len;
		int i;

		/// <summary>
		/// Same id handling as the other array formatters, but the second item is an integer byte
		/// count followed directly by that many raw bytes rather than a nested array.
		/// </summary>
		public ScDataByteArray Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize) {
			initialOffset = offset;
			if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.Integer) {
				var res = new ScDataByteArray(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
				offset += readSize;
				readSize = offset - initialOffset;
				return res;
			} else if (MessagePackBinary.GetMessagePackType(bytes, offset) == MessagePackType.Array) {
				len = MessagePackBinary.ReadArrayHeader(bytes,offset, out readSize);
				if (len != 2) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return null;
				}
				offset += readSize;
				if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Integer) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return null;
				}
				var res = new ScDataByteArray(MessagePackBinary.ReadInt32(bytes, offset, out readSize));
				offset += readSize;
				if (MessagePackBinary.GetMessagePackType(bytes, offset) != MessagePackType.Integer) {
					readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
					return res;
				}
				len = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
				offset += readSize;
				// The count is clamped to the bytes left in the buffer: with a 20-byte buffer,
				// offset 15 and a count of 10, only 5 bytes are copied.
				if (offset+len >= bytes.Length) {
					len = bytes.Length - offset;
				}
				res.param = new byte[len];
				for (i=0;i<len;++i) {
					res.param[i] = bytes[i+offset];
				}

				// The raw bytes are not MessagePack items, so offset is advanced by the copied
				// length by hand.
				offset += len;
				readSize = offset - initialOffset;
				return res;
			} else {
				readSize = MessagePackBinary.ReadNextBlock(bytes, initialOffset);
				return null;
			}
		}


		public int Serialize(ref byte[] bytes, int offset, ScDataByteArray value, IFormatterResolver formatterResolver) {
			initialOffset = offset;

			if (value == null) {
				offset += MessagePackBinary.WriteNil(ref bytes, offset);
			} else if (value.param == null || value.param.Length < 1) {
				offset += MessagePackBinary.WriteInt32(ref bytes,offset,value.id);
			} else {
				offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, 2);
				offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.id);
				// After the id, the bytes go out through WriteBytes as a MessagePack binary value.
				offset += MessagePackBinary.WriteBytes(ref bytes, offset, value.param);
			}
			return offset - initialOffset;
		}
	}
}
