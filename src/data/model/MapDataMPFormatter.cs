using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace dalbelix.data.model
{
/// <summary>
/// Writes a MapStatMP as a three-entry map with string keys. The "stat" entry nests another
/// MapStatMP taken from Info, so the nesting goes as deep as the Info chain.
/// </summary>
public class MapStatMPFormatter : IMessagePackFormatter<MapStatMP>
{
	/// <summary>
	/// Returns the number of bytes written from Offset. Data is passed by ref because the write
	/// calls may replace it with a larger array, so callers must keep using the array they get
	/// back.
	/// </summary>
	public int Serialize(ref byte[] Data, int Offset, MapStatMP value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			// A null value is written as a single nil byte.
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int num = Offset;
		// The header count must equal the number of key/value pairs written below. When adding a
		// field, raise it too, or readers will misread everything after this map.
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 3);
		num += MessagePackBinary.WriteString(ref Data, num, "width");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Width);
		num += MessagePackBinary.WriteString(ref Data, num, "height");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Height);
		num += MessagePackBinary.WriteString(ref Data, num, "stat");
		// A null Info is written as nil rather than left out, so the map always holds exactly
		// three entries.
		if (value.Info == null)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += formatterResolver.GetFormatterWithVerify<MapStatMP>().Serialize(ref Data, num, value.Info, formatterResolver);
		}
		return num - Offset;
	}

	/// <summary>
	/// Keys may come in any order. Unknown keys are skipped whole, and a missing key leaves its
	/// field at the new object's default.
	/// </summary>
	public MapStatMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			// A nil marker is one byte long, so callers advance by 1.
			readSize = 1;
			return null;
		}
		MapStatMP MapStatMP = new MapStatMP();
		int num = Offset;
		int num2 = 0;
		int num3 = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		// Runs num3 times, with i going from 0 to num3 - 1.
		for (int i = -1; ++i < num3; )
		{
			string MapStatMPR = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (MapStatMPR)
			{
				case "width":
					MapStatMP.Width = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case "height":
					MapStatMP.Height = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case "stat":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapStatMP.Info = formatterResolver.GetFormatter<MapStatMP>().Deserialize(Data, num, formatterResolver, out num2);
						num += num2;
						continue;
					}
					// Nil takes one byte, so stepping by one moves past it and Info stays null.
					num++;
					break;
				default:
					// Skips the whole value of an unknown key, so the next key starts at the right
					// offset.
					num += MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
		}
		readSize = num - Offset;
		return MapStatMP;
	}
}

/// <summary>
/// Version counters: eleven nullable ints, three int-to-int dictionaries and two more nullable
/// ints, sixteen entries in all.
/// </summary>
public class MapVersionsMPFormatter : IMessagePackFormatter<MapVersionsMP>
{
	public int Serialize(ref byte[] Data, int Offset, MapVersionsMP value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int num = Offset;
		// Sixteen must match the entries written below. Every entry is always written, with nil
		// standing in for a missing value.
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 16);
		num += MessagePackBinary.WriteString(ref Data, num, "user_logins");
		// A counter without a value is written as nil, and it reads back as null rather than 0.
		if (!value.UserLogins.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.UserLogins.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "user_titles");
		if (!value.UserTitles.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.UserTitles.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "user_doms");
		if (!value.UserDoms.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.UserDoms.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "clan_names");
		if (!value.ClanNames.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.ClanNames.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "clan_leaders");
		if (!value.ClanLeaders.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.ClanLeaders.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "city_names");
		if (!value.CityNames.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.CityNames.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "city_attacks");
		if (!value.CityAttacks.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.CityAttacks.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "city_captures");
		if (!value.CityCaptures.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.CityCaptures.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "city_owners");
		if (!value.CityOwners.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.CityOwners.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "city_clans");
		if (!value.CityClans.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.CityClans.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "city_imgs");
		if (!value.CityImgs.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.CityImgs.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "map_can_build");
		if (value.MapCanBuild == null)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			// Dictionary keys are written as decimal strings. For example, key 12 with value 3
			// becomes "12": 3, and the reader turns the string back into an int.
			num += MessagePackBinary.WriteMapHeader(ref Data, num, value.MapCanBuild.Count);
			foreach (int item in value.MapCanBuild.Keys)
			{
				num += MessagePackBinary.WriteString(ref Data, num, item.ToString());
				num += MessagePackBinary.WriteInt32(ref Data, num, value.MapCanBuild[item]);
			}
		}
		num += MessagePackBinary.WriteString(ref Data, num, "map_object_type");
		if (value.MapObjectType == null)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteMapHeader(ref Data, num, value.MapObjectType.Count);
			foreach (int item2 in value.MapObjectType.Keys)
			{
				num += MessagePackBinary.WriteString(ref Data, num, item2.ToString());
				num += MessagePackBinary.WriteInt32(ref Data, num, value.MapObjectType[item2]);
			}
		}
		num += MessagePackBinary.WriteString(ref Data, num, "map_object_id");
		if (value.MapObjectId == null)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteMapHeader(ref Data, num, value.MapObjectId.Count);
			foreach (int item3 in value.MapObjectId.Keys)
			{
				num += MessagePackBinary.WriteString(ref Data, num, item3.ToString());
				num += MessagePackBinary.WriteInt32(ref Data, num, value.MapObjectId[item3]);
			}
		}
		num += MessagePackBinary.WriteString(ref Data, num, "tap_center");
		if (!value.TapCenter.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.TapCenter.GetValueOrDefault());
		}
		num += MessagePackBinary.WriteString(ref Data, num, "npc_cities");
		if (!value.NpcCities.HasValue)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, value.NpcCities.GetValueOrDefault());
		}
		return num - Offset;
	}
	private static Dictionary<string, int> bfk;

	/// <summary>
	/// Unknown keys are skipped. A nil or missing entry leaves its property null.
	/// </summary>
	public MapVersionsMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapVersionsMP MapVersionsMP = new MapVersionsMP();
		int num = Offset;
		int num2 = 0;
		int num3 = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		for (int i = -1; ++i < num3; )
		{
			string MapVersionsMPR = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (MapVersionsMPR)
			{
				case "user_logins":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.UserLogins = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "user_titles":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.UserTitles = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "user_doms":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.UserDoms = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "clan_names":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.ClanNames = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "clan_leaders":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.ClanLeaders = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "city_names":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.CityNames = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "city_attacks":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.CityAttacks = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "city_captures":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.CityCaptures = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "city_owners":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.CityOwners = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "city_clans":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.CityClans = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "city_imgs":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.CityImgs = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "map_can_build":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						int num5 = MessagePackBinary.ReadMapHeader(Data, num, out num2);
						num += num2;
						MapVersionsMP.MapCanBuild = new Dictionary<int, int>();
						for (int j = 0; j < num5; j++)
						{
							MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, num);
							int num4;
							// Keys are accepted as integers or as numeric strings. int.Parse
							// throws FormatException on a string that is not a whole number and
							// OverflowException on one outside the int range.
							if (messagePackType == MessagePackType.Integer)
							{
								num4 = MessagePackBinary.ReadInt32(Data, num, out num2);
							}
							else
							{
								// Any other key type drops the pair: both the key and its value
								// are skipped, so a map of n pairs still consumes exactly n pairs.
								if (messagePackType != MessagePackType.String)
								{
									num += MessagePackBinary.ReadNextBlock(Data, num);
									num += MessagePackBinary.ReadNextBlock(Data, num);
									continue;
								}
								num4 = int.Parse(MessagePackBinary.ReadString(Data, num, out num2));
							}
							num += num2;
							// Add throws on a repeated key, so duplicate keys in the data make the
							// whole read fail.
							MapVersionsMP.MapCanBuild.Add(num4, MessagePackBinary.ReadInt32(Data, num, out num2));
							num += num2;
						}
						continue;
					}
					// Nil leaves the dictionary null. An empty map instead gives an empty
					// dictionary.
					num++;
					break;
				case "map_object_type":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						int num5 = MessagePackBinary.ReadMapHeader(Data, num, out num2);
						num += num2;
						MapVersionsMP.MapObjectType = new Dictionary<int, int>();
						for (int j = 0; j < num5; j++)
						{
							MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, num);
							int num4;
							if (messagePackType == MessagePackType.Integer)
							{
								num4 = MessagePackBinary.ReadInt32(Data, num, out num2);
							}
							else
							{
								if (messagePackType != MessagePackType.String)
								{
									num += MessagePackBinary.ReadNextBlock(Data, num);
									num += MessagePackBinary.ReadNextBlock(Data, num);
									continue;
								}
								num4 = int.Parse(MessagePackBinary.ReadString(Data, num, out num2));
							}
							num += num2;
							MapVersionsMP.MapObjectType.Add(num4, MessagePackBinary.ReadInt32(Data, num, out num2));
							num += num2;
						}
						continue;
					}
					num++;
					break;
				case "map_object_id":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						int num5 = MessagePackBinary.ReadMapHeader(Data, num, out num2);
						num += num2;
						MapVersionsMP.MapObjectId = new Dictionary<int, int>();
						for (int j = 0; j < num5; j++)
						{
							MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, num);
							int num4;
							if (messagePackType == MessagePackType.Integer)
							{
								num4 = MessagePackBinary.ReadInt32(Data, num, out num2);
							}
							else
							{
								if (messagePackType != MessagePackType.String)
								{
									num += MessagePackBinary.ReadNextBlock(Data, num);
									num += MessagePackBinary.ReadNextBlock(Data, num);
									continue;
								}
								num4 = int.Parse(MessagePackBinary.ReadString(Data, num, out num2));
							}
							num += num2;
							MapVersionsMP.MapObjectId.Add(num4, MessagePackBinary.ReadInt32(Data, num, out num2));
							num += num2;
						}
						continue;
					}
					num++;
					break;
				case "tap_center":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.TapCenter = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				case "npc_cities":
					if (!MessagePackBinary.IsNil(Data, num))
					{
						MapVersionsMP.NpcCities = MessagePackBinary.ReadInt32(Data, num, out num2);
						num += num2;
						continue;
					}
					num++;
					break;
				default:
					num += MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
		}
		readSize = num - Offset;
		return MapVersionsMP;
	}
}

/// <summary>
/// A cell is written as a three-entry map of ints under the keys "x", "y" and "image_id".
/// </summary>
public class MapCellMPFormatter : IMessagePackFormatter<MapCellMP>
{
	public int Serialize(ref byte[] Data, int Offset, MapCellMP value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int num = Offset;
		// Three must match the pairs written below.
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 3);
		num += MessagePackBinary.WriteString(ref Data, num, "x");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.X);
		num += MessagePackBinary.WriteString(ref Data, num, "y");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Y);
		num += MessagePackBinary.WriteString(ref Data, num, "image_id");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.ImageId);
		return num - Offset;
	}

	/// <summary>
	/// Unknown keys are skipped. A missing key leaves its field at 0.
	/// </summary>
	public MapCellMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapCellMP MapCellMP = new MapCellMP();
		int num = Offset;
		int num2 = 0;
		int num3 = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		for (int i = -1; ++i < num3; )
		{
			string MapCellMPR = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (MapCellMPR)
			{
				case "x":
					MapCellMP.X = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case "y":
					MapCellMP.Y = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case "image_id":
					MapCellMP.ImageId = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				default:
					num += MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
		}
		readSize = num - Offset;
		return MapCellMP;
	}
}

/// <summary>
/// A sector holds four ints and two flags, with the flags under the short keys "hid" and "inv".
/// Readers look for exactly these key strings.
/// </summary>
public class MapSectorMPFormatter : IMessagePackFormatter<MapSectorMP>
{
	public int Serialize(ref byte[] Data, int Offset, MapSectorMP value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int num = Offset;
		// Six must match the pairs written below.
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 6);
		num += MessagePackBinary.WriteString(ref Data, num, "id");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Id);
		num += MessagePackBinary.WriteString(ref Data, num, "x");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.X);
		num += MessagePackBinary.WriteString(ref Data, num, "y");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Y);
		num += MessagePackBinary.WriteString(ref Data, num, "image_id");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.ImageId);
		num += MessagePackBinary.WriteString(ref Data, num, "hid");
		num += MessagePackBinary.WriteBoolean(ref Data, num, value.Hidden);
		num += MessagePackBinary.WriteString(ref Data, num, "inv");
		num += MessagePackBinary.WriteBoolean(ref Data, num, value.Inverted);
		return num - Offset;
	}

	/// <summary>
	/// Unknown keys are skipped. A missing key leaves its int field at 0 and its flag at false.
	/// </summary>
	public MapSectorMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapSectorMP MapSectorMP = new MapSectorMP();
		int num = Offset;
		int num2 = 0;
		int num3 = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		for (int i = -1; ++i < num3; )
		{
			string MapSectorMPR = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (MapSectorMPR)
			{
				case "id":
					MapSectorMP.Id = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case "x":
					MapSectorMP.X = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case "y":
					MapSectorMP.Y = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case "image_id":
					MapSectorMP.ImageId = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case "hid":
					MapSectorMP.Hidden = MessagePackBinary.ReadBoolean(Data, num, out num2);
					num += num2;
					break;
				case "inv":
					MapSectorMP.Inverted = MessagePackBinary.ReadBoolean(Data, num, out num2);
					num += num2;
					break;
				default:
					num += MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
		}
		readSize = num - Offset;
		return MapSectorMP;
	}
}

/// <summary>
/// An NPC-held city is written as two int entries. The reader also accepts either value as a
/// numeric string.
/// </summary>
public class NpcCityFormatter : IMessagePackFormatter<NpcCity>
{
	public int Serialize(ref byte[] Data, int Offset, NpcCity value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int num = Offset;
		num += MessagePackBinary.WriteMapHeader(ref Data, num, 2);
		num += MessagePackBinary.WriteString(ref Data, num, "city_id");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.CityId);
		num += MessagePackBinary.WriteString(ref Data, num, "cell_coord");
		num += MessagePackBinary.WriteInt32(ref Data, num, value.CellCoord);
		return num - Offset;
	}

	public NpcCity Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		NpcCity NpcCity = new NpcCity();
		int num = Offset;
		int num2 = 0;
		int num3 = MessagePackBinary.ReadMapHeader(Data, num, out num2);
		num += num2;
		for (int i = -1; ++i < num3; )
		{
			string NpcCityR = MessagePackBinary.ReadString(Data, num, out num2);
			num += num2;
			switch (NpcCityR)
			{
				case "city_id":
					{
						// city_id may arrive as an integer or as a numeric string. int.Parse
						// throws FormatException on a string that is not a number.
						MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, num);
						if (messagePackType == MessagePackType.Integer)
						{
							NpcCity.CityId = MessagePackBinary.ReadInt32(Data, num, out num2);
							num += num2;
						}
						else if (messagePackType == MessagePackType.String)
						{
							NpcCity.CityId = int.Parse(MessagePackBinary.ReadString(Data, num, out num2));
							num += num2;
						}
						break;
					}
				case "cell_coord":
					{
						// cell_coord is read the same way as city_id.
						MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, num);
						if (messagePackType == MessagePackType.Integer)
						{
							NpcCity.CellCoord = MessagePackBinary.ReadInt32(Data, num, out num2);
							num += num2;
						}
						else if (messagePackType == MessagePackType.String)
						{
							NpcCity.CellCoord = int.Parse(MessagePackBinary.ReadString(Data, num, out num2));
							num += num2;
						}
						break;
					}
				default:
					num += MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
		}
		readSize = num - Offset;
		return NpcCity;
	}
}

/// <summary>
/// A MapChange is written as a five-element array, not a map. Fields are known only by position, so
/// Key, Version, Id, Sector, Value must keep this order on both sides.
/// </summary>
public class MapChangeFormatter : IMessagePackFormatter<MapChange>
{
	public int Serialize(ref byte[] Data, int Offset, MapChange value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int num = Offset;
		num += MessagePackBinary.WriteArrayHeader(ref Data, num, 5);
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Key);
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Version);
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Id);
		num += MessagePackBinary.WriteInt32(ref Data, num, value.Sector);
		// Value keeps its type only when it is a string or an int. Any other type, such as long or
		// bool, is written as nil and reads back as null.
		if (value.Value == null)
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		else if (value.Value is string)
		{
			num += MessagePackBinary.WriteString(ref Data, num, (string)value.Value);
		}
		else if (value.Value is int)
		{
			num += MessagePackBinary.WriteInt32(ref Data, num, (int)value.Value);
		}
		else
		{
			num += MessagePackBinary.WriteNil(ref Data, num);
		}
		return num - Offset;
	}

	/// <summary>
	/// Reads by position. Elements past the fifth are skipped, and a shorter array leaves the
	/// remaining fields at their defaults.
	/// </summary>
	public MapChange Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapChange MapChange = new MapChange();
		int num = Offset;
		int num2 = 0;
		int num3 = MessagePackBinary.ReadArrayHeader(Data, num, out num2);
		num += num2;
		for (int i = -1; ++i < num3; )
		{
			switch (i)
			{
				case 0:
					MapChange.Key = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case 1:
					MapChange.Version = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case 2:
					MapChange.Id = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case 3:
					MapChange.Sector = MessagePackBinary.ReadInt32(Data, num, out num2);
					num += num2;
					break;
				case 4:
					if (!MessagePackBinary.IsNil(Data, num))
					{
						// An integer comes back boxed as int and a string as string. Any other
						// type is skipped and Value is set to null.
						switch (MessagePackBinary.GetMessagePackType(Data, num))
						{
							case MessagePackType.Integer:
								MapChange.Value = MessagePackBinary.ReadInt32(Data, num, out num2);
								num += num2;
								break;
							case MessagePackType.String:
								MapChange.Value = MessagePackBinary.ReadString(Data, num, out num2);
								num += num2;
								break;
							default:
								MapChange.Value = null;
								num += MessagePackBinary.ReadNextBlock(Data, num);
								break;
						}
						continue;
					}
					// A nil Value is one byte, and Value stays null.
					num++;
					break;
				default:
					num += MessagePackBinary.ReadNextBlock(Data, num);
					break;
			}
		}
		readSize = num - Offset;
		return MapChange;
	}
}
}
