/*
 * Turns the four request classes into MessagePack maps and back. Each formatter writes a fixed set
 * of snake_case keys and reads keys in any order. Serialize methods write into a byte array passed
 * by ref, which the MessagePackBinary writers may grow, and return the number of bytes written.
 * Deserialize methods report the bytes consumed through readSize, so an outer reader can move past
 * the value. Strings and arrays go through RequestMPFormatterHelper, which writes null as nil and
 * reads nil back as null.
 */
using MessagePack;
using MessagePack.Formatters;

namespace dalbelix.data.model
{
/// <summary>
/// The request types are written as maps with snake_case string keys, like the map types. A null
/// array is written as nil and reads back as null; unknown keys are skipped.
/// </summary>
public class RatingRequestFormatter : IMessagePackFormatter<RatingRequest>
{
	public int Serialize(ref byte[] Data, int Offset, RatingRequest value, IFormatterResolver formatterResolver)
	{
		// A null request is written as a single nil byte, and Serialize returns 1.
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		// The header count must equal the number of key/value pairs written below. Otherwise a
		// reader would take a value as a key or stop before the last pair.
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 3);
		position += MessagePackBinary.WriteString(ref Data, position, "page_ids");
		position += RequestMPFormatterHelper.WriteIntArray(ref Data, position, value.PageIds);
		position += MessagePackBinary.WriteString(ref Data, position, "client_page_size");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.ClientPageSize);
		position += MessagePackBinary.WriteString(ref Data, position, "type_id");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.TypeId);
		// Each writer returns the bytes it wrote, so position - Offset is the total. For example,
		// page_ids {7, 300} adds 5 bytes: 1 for the array header, 1 for 7 and 3 for 300.
		return position - Offset;
	}

	public RatingRequest Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			// Nil takes one byte, so reporting 1 lets the caller step past it.
			readSize = 1;
			return null;
		}
		RatingRequest result = new RatingRequest();
		int position = Offset;
		int size;
		// ReadMapHeader returns the pair count and puts the header's own size in size, which moves
		// position to the first key.
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		// Keys are handled as they arrive, so their order does not matter. A key missing from the
		// map leaves 0 or null, and a repeated key keeps its last value.
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "page_ids":
					result.PageIds = RequestMPFormatterHelper.ReadIntArray(Data, position, out size);
					break;
				case "client_page_size":
					result.ClientPageSize = MessagePackBinary.ReadInt32(Data, position, out size);
					break;
				case "type_id":
					result.TypeId = MessagePackBinary.ReadInt32(Data, position, out size);
					break;
				default:
					// For an unknown key, ReadNextBlock measures the whole following value,
					// including nested maps or arrays, so the loop stays aligned on the next key.
					size = MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
			// Every branch has set size to the length of its value; it is added here once for all
			// of them.
			position += size;
		}
		readSize = position - Offset;
		return result;
	}
}

public class DalbelixDatabaseGetterFormatter : IMessagePackFormatter<DalbelixDatabaseGetter>
{
	public int Serialize(ref byte[] Data, int Offset, DalbelixDatabaseGetter value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 2);
		position += MessagePackBinary.WriteString(ref Data, position, "getter_name");
		// The helper writes a null GetterName as nil, and the helper's ReadString on the reading
		// side turns nil back into null.
		position += RequestMPFormatterHelper.WriteString(ref Data, position, value.GetterName);
		position += MessagePackBinary.WriteString(ref Data, position, "params");
		position += RequestMPFormatterHelper.WriteIntArray(ref Data, position, value.Params);
		return position - Offset;
	}

	public DalbelixDatabaseGetter Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		DalbelixDatabaseGetter result = new DalbelixDatabaseGetter();
		int position = Offset;
		int size;
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "getter_name":
					result.GetterName = RequestMPFormatterHelper.ReadString(Data, position, out size);
					break;
				case "params":
					result.Params = RequestMPFormatterHelper.ReadIntArray(Data, position, out size);
					break;
				default:
					size = MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
			position += size;
		}
		readSize = position - Offset;
		return result;
	}
}

public class UserMessagesRequestFormatter : IMessagePackFormatter<UserMessagesRequest>
{
	public int Serialize(ref byte[] Data, int Offset, UserMessagesRequest value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 2);
		position += MessagePackBinary.WriteString(ref Data, position, "type");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Type);
		position += MessagePackBinary.WriteString(ref Data, position, "ids");
		// A null Ids array goes out as nil and reads back as null, which stays distinct from a
		// zero-length array.
		position += RequestMPFormatterHelper.WriteIntArray(ref Data, position, value.Ids);
		return position - Offset;
	}

	public UserMessagesRequest Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		UserMessagesRequest result = new UserMessagesRequest();
		int position = Offset;
		int size;
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "type":
					result.Type = MessagePackBinary.ReadInt32(Data, position, out size);
					break;
				case "ids":
					result.Ids = RequestMPFormatterHelper.ReadIntArray(Data, position, out size);
					break;
				default:
					size = MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
			position += size;
		}
		readSize = position - Offset;
		return result;
	}
}

public class Feudals2WrapperRequestFormatter : IMessagePackFormatter<Feudals2WrapperRequest>
{
	public int Serialize(ref byte[] Data, int Offset, Feudals2WrapperRequest value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 2);
		position += MessagePackBinary.WriteString(ref Data, position, "wrapper_id");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.WrapperId);
		position += MessagePackBinary.WriteString(ref Data, position, "params");
		// Each element of Params may itself be null; it is written as nil inside the array.
		position += RequestMPFormatterHelper.WriteStringArray(ref Data, position, value.Params);
		return position - Offset;
	}

	public Feudals2WrapperRequest Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		Feudals2WrapperRequest result = new Feudals2WrapperRequest();
		int position = Offset;
		int size;
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "wrapper_id":
					result.WrapperId = MessagePackBinary.ReadInt32(Data, position, out size);
					break;
				case "params":
					result.Params = RequestMPFormatterHelper.ReadStringArray(Data, position, out size);
					break;
				default:
					size = MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
			position += size;
		}
		readSize = position - Offset;
		return result;
	}
}

/// <summary>
/// Nil-aware reads and writes of the strings and arrays the request formatters share.
/// </summary>
public static class RequestMPFormatterHelper
{
	public static int WriteString(ref byte[] Data, int Offset, string value)
	{
		// Null becomes a one-byte nil instead of a string.
		return value == null ? MessagePackBinary.WriteNil(ref Data, Offset) : MessagePackBinary.WriteString(ref Data, Offset, value);
	}

	public static string ReadString(byte[] Data, int Offset, out int readSize)
	{
		// The nil check comes first, so nil reads as null with readSize 1 before any string
		// decoding.
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		return MessagePackBinary.ReadString(Data, Offset, out readSize);
	}

	public static int WriteIntArray(ref byte[] Data, int Offset, int[] value)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		// The header carries the element count, and each int then takes its compact form of 1 to 5
		// bytes.
		position += MessagePackBinary.WriteArrayHeader(ref Data, position, value.Length);
		foreach (int item in value)
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, item);
		}
		return position - Offset;
	}

	public static int[] ReadIntArray(byte[] Data, int Offset, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		int position = Offset;
		int size;
		// The array header gives the count, which sizes the result. An empty array gives a
		// zero-length array, not null.
		int length = MessagePackBinary.ReadArrayHeader(Data, position, out size);
		position += size;
		int[] result = new int[length];
		for (int i = 0; i < length; i++)
		{
			// ReadInt32 accepts any integer encoding whose value fits, so the compact forms
			// written above read back unchanged.
			result[i] = MessagePackBinary.ReadInt32(Data, position, out size);
			position += size;
		}
		readSize = position - Offset;
		return result;
	}

	public static int WriteStringArray(ref byte[] Data, int Offset, string[] value)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		position += MessagePackBinary.WriteArrayHeader(ref Data, position, value.Length);
		foreach (string item in value)
		{
			// Elements go through WriteString, so a null element becomes nil and is counted in the
			// returned size like any other.
			position += WriteString(ref Data, position, item);
		}
		return position - Offset;
	}

	public static string[] ReadStringArray(byte[] Data, int Offset, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		int position = Offset;
		int size;
		int length = MessagePackBinary.ReadArrayHeader(Data, position, out size);
		position += size;
		string[] result = new string[length];
		for (int i = 0; i < length; i++)
		{
			// ReadString turns each nil element back into null, so the result keeps its full
			// length, with null entries where nil was read.
			result[i] = ReadString(Data, position, out size);
			position += size;
		}
		readSize = position - Offset;
		return result;
	}
}
}
