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
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int num = Offset;
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 3);
		num += MessagePackBinary.WriteString(ref Data, num, "page_ids");
		num += RequestMPFormatterHelper.WriteIntArray(ref Data, num, value.PageIds);
		num += MessagePackBinary.WriteString(ref Data, num, "client_page_size");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.ClientPageSize);
		num += MessagePackBinary.WriteString(ref Data, num, "type_id");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.TypeId);
		return num - Offset;
	}

	public RatingRequest Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		RatingRequest result = new RatingRequest();
		int num = Offset;
		int num2;
		int count = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (key)
			{
				case "page_ids":
					result.PageIds = RequestMPFormatterHelper.ReadIntArray(Data, num, out num2);
					break;
				case "client_page_size":
					result.ClientPageSize = MessagePackBinary.ReadInt32(Data, num, out num2);
					break;
				case "type_id":
					result.TypeId = MessagePackBinary.ReadInt32(Data, num, out num2);
					break;
				default:
					num2 = MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
			num += num2;
		}
		readSize = num - Offset;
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
		int num = Offset;
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 2);
		num += MessagePackBinary.WriteString(ref Data, num, "getter_name");
		num += RequestMPFormatterHelper.WriteString(ref Data, num, value.GetterName);
		num += MessagePackBinary.WriteString(ref Data, num, "params");
		num += RequestMPFormatterHelper.WriteIntArray(ref Data, num, value.Params);
		return num - Offset;
	}

	public DalbelixDatabaseGetter Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		DalbelixDatabaseGetter result = new DalbelixDatabaseGetter();
		int num = Offset;
		int num2;
		int count = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (key)
			{
				case "getter_name":
					result.GetterName = RequestMPFormatterHelper.ReadString(Data, num, out num2);
					break;
				case "params":
					result.Params = RequestMPFormatterHelper.ReadIntArray(Data, num, out num2);
					break;
				default:
					num2 = MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
			num += num2;
		}
		readSize = num - Offset;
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
		int num = Offset;
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 2);
		num += MessagePackBinary.WriteString(ref Data, num, "type");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Type);
		num += MessagePackBinary.WriteString(ref Data, num, "ids");
		num += RequestMPFormatterHelper.WriteIntArray(ref Data, num, value.Ids);
		return num - Offset;
	}

	public UserMessagesRequest Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		UserMessagesRequest result = new UserMessagesRequest();
		int num = Offset;
		int num2;
		int count = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (key)
			{
				case "type":
					result.Type = MessagePackBinary.ReadInt32(Data, num, out num2);
					break;
				case "ids":
					result.Ids = RequestMPFormatterHelper.ReadIntArray(Data, num, out num2);
					break;
				default:
					num2 = MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
			num += num2;
		}
		readSize = num - Offset;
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
		int num = Offset;
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 2);
		num += MessagePackBinary.WriteString(ref Data, num, "wrapper_id");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.WrapperId);
		num += MessagePackBinary.WriteString(ref Data, num, "params");
		num += RequestMPFormatterHelper.WriteStringArray(ref Data, num, value.Params);
		return num - Offset;
	}

	public Feudals2WrapperRequest Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		Feudals2WrapperRequest result = new Feudals2WrapperRequest();
		int num = Offset;
		int num2;
		int count = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (key)
			{
				case "wrapper_id":
					result.WrapperId = MessagePackBinary.ReadInt32(Data, num, out num2);
					break;
				case "params":
					result.Params = RequestMPFormatterHelper.ReadStringArray(Data, num, out num2);
					break;
				default:
					num2 = MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
			num += num2;
		}
		readSize = num - Offset;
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
		return value == null ? MessagePackBinary.WriteNil(ref Data, Offset) : MessagePackBinary.WriteString(ref Data, Offset, value);
	}

	public static string ReadString(byte[] Data, int Offset, out int readSize)
	{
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
		int num = Offset;
		num += MessagePackBinary.WriteArrayHeader(ref Data, num, value.Length);
		foreach (int item in value)
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, item);
		}
		return num - Offset;
	}

	public static int[] ReadIntArray(byte[] Data, int Offset, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		int num = Offset;
		int num2;
		int length = MessagePackBinary.ReadArrayHeader(Data, num, out num2);
		num += num2;
		int[] result = new int[length];
		for (int i = 0; i < length; i++)
		{
			result[i] = MessagePackBinary.ReadInt32(Data, num, out num2);
			num += num2;
		}
		readSize = num - Offset;
		return result;
	}

	public static int WriteStringArray(ref byte[] Data, int Offset, string[] value)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int num = Offset;
		num += MessagePackBinary.WriteArrayHeader(ref Data, num, value.Length);
		foreach (string item in value)
		{
			num += WriteString(ref Data, num, item);
		}
		return num - Offset;
	}

	public static string[] ReadStringArray(byte[] Data, int Offset, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		int num = Offset;
		int num2;
		int length = MessagePackBinary.ReadArrayHeader(Data, num, out num2);
		num += num2;
		string[] result = new string[length];
		for (int i = 0; i < length; i++)
		{
			result[i] = ReadString(Data, num, out num2);
			num += num2;
		}
		readSize = num - Offset;
		return result;
	}
}
}
