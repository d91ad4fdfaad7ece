/*
 * Converts the map model objects to and from MessagePack bytes, with one hand-written formatter
 * class per model. Most types are written as string-keyed maps, so Deserialize accepts keys in any
 * order, skips unknown keys with ReadNextBlock and leaves absent fields as the new object holds
 * them. MapChange instead uses a fixed-position array of five elements. Each Serialize writes at
 * Offset into a buffer passed by ref so the Write helpers can grow it, and returns the bytes
 * written. Each Deserialize reports the bytes it consumed through readSize, so the caller can
 * continue reading after it.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace dalbelix.data.model
{
/// <summary>
/// Writes MapStatMP as a three-entry map: width, height, and a stat value that holds another
/// MapStatMP through Info.
/// </summary>
public class MapStatMPFormatter : IMessagePackFormatter<MapStatMP>
{
	public int Serialize(ref byte[] Data, int Offset, MapStatMP value, IFormatterResolver formatterResolver)
	{
		// A null value becomes the single nil byte, and WriteNil's return of that byte count is
		// the whole result.
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		// The header count of 3 must equal the number of key/value pairs written below; adding or
		// removing a field without changing it yields a map that readers mis-parse.
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 3);
		position += MessagePackBinary.WriteString(ref Data, position, "width");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Width);
		position += MessagePackBinary.WriteString(ref Data, position, "height");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Height);
		position += MessagePackBinary.WriteString(ref Data, position, "stat");
		// A null Info is still written, as nil, so the stat key keeps a value and the pair count
		// stays at 3.
		if (value.Info == null)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			// Info is itself a MapStatMP, so the resolver returns a formatter for the same type
			// and the nesting is written recursively, each level adding its own three-entry map
			// until an Info is null.
			position += formatterResolver.GetFormatterWithVerify<MapStatMP>().Serialize(ref Data, position, value.Info, formatterResolver);
		}
		// The result is the distance moved; for example, Offset 10 and a final position of 25 give
		// 15 bytes.
		return position - Offset;
	}

	/// <summary>
	/// Reads the map that Serialize produces, with keys in any order and a repeated key overwriting
	/// the earlier value.
	/// </summary>
	public MapStatMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		// A nil in place of the map is one byte long, so readSize is 1 and no object is built.
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapStatMP result = new MapStatMP();
		int position = Offset;
		int size = 0;
		// count is the number of key/value pairs, and size is the header's own byte length, which
		// must be skipped before the first key.
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		for (int i = 0; i < count; i++)
		{
			// Each key is read as a string, and the switch then picks how its value is read.
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "width":
					result.Width = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case "height":
					result.Height = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case "stat":
					// A nil stat leaves Info unassigned; the nil marker is one byte, hence the
					// single-step advance below.
					if (!MessagePackBinary.IsNil(Data, position))
					{
						// The nested object is read with the same formatter through the resolver,
						// and its readSize moves position past the whole nested map.
						result.Info = formatterResolver.GetFormatter<MapStatMP>().Deserialize(Data, position, formatterResolver, out size);
						position += size;
						// Here continue has the same effect as break: the switch ends and the loop
						// moves to the next pair.
						continue;
					}
					position++;
					break;
				default:
					// The value of an unknown key is skipped whole, whatever its type, so extra
					// fields do not stop the read.
					position += MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
		}
		// readSize lets the caller, including the nested read above, move on past this object.
		readSize = position - Offset;
		return result;
	}
}

/// <summary>
/// Writes MapVersionsMP as a sixteen-entry map of nullable integers plus three integer-to-integer
/// dictionaries, and reads it back.
/// </summary>
public class MapVersionsMPFormatter : IMessagePackFormatter<MapVersionsMP>
{
	public int Serialize(ref byte[] Data, int Offset, MapVersionsMP value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		// 16 counts the keys written below: eleven nullable values, three dictionaries and two
		// more nullable values. It must be kept in step with them.
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 16);
		position += MessagePackBinary.WriteString(ref Data, position, "user_logins");
		// A nullable with no value is written as nil, so every key is always present and the count
		// of 16 holds whichever fields are set.
		if (!value.UserLogins.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			// GetValueOrDefault is reached only when HasValue is true, so it yields the stored
			// number.
			position += MessagePackBinary.WriteInt32(ref Data, position, value.UserLogins.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "user_titles");
		if (!value.UserTitles.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.UserTitles.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "user_doms");
		if (!value.UserDoms.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.UserDoms.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "clan_names");
		if (!value.ClanNames.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.ClanNames.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "clan_leaders");
		if (!value.ClanLeaders.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.ClanLeaders.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "city_names");
		if (!value.CityNames.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.CityNames.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "city_attacks");
		if (!value.CityAttacks.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.CityAttacks.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "city_captures");
		if (!value.CityCaptures.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.CityCaptures.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "city_owners");
		if (!value.CityOwners.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.CityOwners.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "city_clans");
		if (!value.CityClans.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.CityClans.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "city_imgs");
		if (!value.CityImgs.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.CityImgs.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "map_can_build");
		// A null dictionary becomes nil, which stays distinct from an empty dictionary written as
		// a map header of zero.
		if (value.MapCanBuild == null)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteMapHeader(ref Data, position, value.MapCanBuild.Count);
			foreach (int key in value.MapCanBuild.Keys)
			{
				// Keys are written as decimal strings; for example, key 42 becomes "42". The
				// reader accepts both integer and string keys and parses strings back with
				// int.Parse.
				position += MessagePackBinary.WriteString(ref Data, position, key.ToString());
				position += MessagePackBinary.WriteInt32(ref Data, position, value.MapCanBuild[key]);
			}
		}
		position += MessagePackBinary.WriteString(ref Data, position, "map_object_type");
		if (value.MapObjectType == null)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			// Same nested-map layout as map_can_build: string keys, Int32 values.
			position += MessagePackBinary.WriteMapHeader(ref Data, position, value.MapObjectType.Count);
			foreach (int key in value.MapObjectType.Keys)
			{
				position += MessagePackBinary.WriteString(ref Data, position, key.ToString());
				position += MessagePackBinary.WriteInt32(ref Data, position, value.MapObjectType[key]);
			}
		}
		position += MessagePackBinary.WriteString(ref Data, position, "map_object_id");
		if (value.MapObjectId == null)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			// Same nested-map layout as map_can_build.
			position += MessagePackBinary.WriteMapHeader(ref Data, position, value.MapObjectId.Count);
			foreach (int key in value.MapObjectId.Keys)
			{
				position += MessagePackBinary.WriteString(ref Data, position, key.ToString());
				position += MessagePackBinary.WriteInt32(ref Data, position, value.MapObjectId[key]);
			}
		}
		// tap_center and npc_cities follow the dictionaries but use the same nil-or-integer rule
		// as the earlier values.
		position += MessagePackBinary.WriteString(ref Data, position, "tap_center");
		if (!value.TapCenter.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.TapCenter.GetValueOrDefault());
		}
		position += MessagePackBinary.WriteString(ref Data, position, "npc_cities");
		if (!value.NpcCities.HasValue)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, value.NpcCities.GetValueOrDefault());
		}
		return position - Offset;
	}
	private static Dictionary<string, int> bfk;

	/// <summary>
	/// Reads the map that Serialize produces; a key missing from the input leaves its nullable or
	/// dictionary as the new object holds it.
	/// </summary>
	public MapVersionsMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapVersionsMP result = new MapVersionsMP();
		int position = Offset;
		int size = 0;
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "user_logins":
					// A non-nil value sets the nullable. A nil leaves it unassigned, and only the
					// one nil byte is skipped.
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.UserLogins = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "user_titles":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.UserTitles = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "user_doms":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.UserDoms = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "clan_names":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.ClanNames = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "clan_leaders":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.ClanLeaders = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "city_names":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.CityNames = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "city_attacks":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.CityAttacks = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "city_captures":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.CityCaptures = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "city_owners":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.CityOwners = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "city_clans":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.CityClans = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "city_imgs":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.CityImgs = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "map_can_build":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						// The nested map header gives the entry count. The dictionary is created
						// even for zero entries, so an empty map yields an empty dictionary rather
						// than null.
						int entryCount = MessagePackBinary.ReadMapHeader(Data, position, out size);
						position += size;
						result.MapCanBuild = new Dictionary<int, int>();
						for (int j = 0; j < entryCount; j++)
						{
							// The key's type is checked before it is read, since keys may be
							// stored as integers or, as Serialize writes them, as strings.
							MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, position);
							int entryKey;
							if (messagePackType == MessagePackType.Integer)
							{
								entryKey = MessagePackBinary.ReadInt32(Data, position, out size);
							}
							else
							{
								// For any other key type, both the key and its value are skipped
								// with ReadNextBlock and the entry is dropped.
								if (messagePackType != MessagePackType.String)
								{
									position += MessagePackBinary.ReadNextBlock(Data, position);
									position += MessagePackBinary.ReadNextBlock(Data, position);
									continue;
								}
								// int.Parse throws on text that is not a whole number, such as
								// "12a", which aborts the whole read.
								entryKey = int.Parse(MessagePackBinary.ReadString(Data, position, out size));
							}
							// size here comes from whichever key read ran, integer or string.
							position += size;
							// Dictionary.Add throws if a key repeats, including "7" and 7 in the
							// same map, since both give 7.
							result.MapCanBuild.Add(entryKey, MessagePackBinary.ReadInt32(Data, position, out size));
							position += size;
						}
						// continue skips the nil handling below once the dictionary has been read.
						continue;
					}
					position++;
					break;
				case "map_object_type":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						// Same key handling as map_can_build: integer or numeric-string keys, and
						// other keys dropped.
						int entryCount = MessagePackBinary.ReadMapHeader(Data, position, out size);
						position += size;
						result.MapObjectType = new Dictionary<int, int>();
						for (int j = 0; j < entryCount; j++)
						{
							MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, position);
							int entryKey;
							if (messagePackType == MessagePackType.Integer)
							{
								entryKey = MessagePackBinary.ReadInt32(Data, position, out size);
							}
							else
							{
								if (messagePackType != MessagePackType.String)
								{
									position += MessagePackBinary.ReadNextBlock(Data, position);
									position += MessagePackBinary.ReadNextBlock(Data, position);
									continue;
								}
								entryKey = int.Parse(MessagePackBinary.ReadString(Data, position, out size));
							}
							position += size;
							result.MapObjectType.Add(entryKey, MessagePackBinary.ReadInt32(Data, position, out size));
							position += size;
						}
						continue;
					}
					position++;
					break;
				case "map_object_id":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						// Same key handling as map_can_build.
						int entryCount = MessagePackBinary.ReadMapHeader(Data, position, out size);
						position += size;
						result.MapObjectId = new Dictionary<int, int>();
						for (int j = 0; j < entryCount; j++)
						{
							MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, position);
							int entryKey;
							if (messagePackType == MessagePackType.Integer)
							{
								entryKey = MessagePackBinary.ReadInt32(Data, position, out size);
							}
							else
							{
								if (messagePackType != MessagePackType.String)
								{
									position += MessagePackBinary.ReadNextBlock(Data, position);
									position += MessagePackBinary.ReadNextBlock(Data, position);
									continue;
								}
								entryKey = int.Parse(MessagePackBinary.ReadString(Data, position, out size));
							}
							position += size;
							result.MapObjectId.Add(entryKey, MessagePackBinary.ReadInt32(Data, position, out size));
							position += size;
						}
						continue;
					}
					position++;
					break;
				case "tap_center":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.TapCenter = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				case "npc_cities":
					if (!MessagePackBinary.IsNil(Data, position))
					{
						result.NpcCities = MessagePackBinary.ReadInt32(Data, position, out size);
						position += size;
						continue;
					}
					position++;
					break;
				default:
					// The value of an unrecognised key is skipped whole.
					position += MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
		}
		readSize = position - Offset;
		return result;
	}
}

/// <summary>
/// Writes MapCellMP as a three-entry map of the integers x, y and image_id. No field is nullable,
/// so no nil appears inside the map.
/// </summary>
public class MapCellMPFormatter : IMessagePackFormatter<MapCellMP>
{
	public int Serialize(ref byte[] Data, int Offset, MapCellMP value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		// Header count 3 matches the three pairs below.
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 3);
		position += MessagePackBinary.WriteString(ref Data, position, "x");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.X);
		position += MessagePackBinary.WriteString(ref Data, position, "y");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Y);
		position += MessagePackBinary.WriteString(ref Data, position, "image_id");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.ImageId);
		return position - Offset;
	}

	public MapCellMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapCellMP result = new MapCellMP();
		int position = Offset;
		int size = 0;
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		// Missing keys leave fields as constructed, and a repeated key overwrites the earlier
		// value.
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "x":
					result.X = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case "y":
					result.Y = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case "image_id":
					result.ImageId = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				default:
					position += MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
		}
		readSize = position - Offset;
		return result;
	}
}

/// <summary>
/// Writes MapSectorMP as a six-entry map: four integers, then two booleans under the short keys hid
/// and inv.
/// </summary>
public class MapSectorMPFormatter : IMessagePackFormatter<MapSectorMP>
{
	public int Serialize(ref byte[] Data, int Offset, MapSectorMP value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		// Header count 6 must match the six pairs written below.
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 6);
		position += MessagePackBinary.WriteString(ref Data, position, "id");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Id);
		position += MessagePackBinary.WriteString(ref Data, position, "x");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.X);
		position += MessagePackBinary.WriteString(ref Data, position, "y");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Y);
		position += MessagePackBinary.WriteString(ref Data, position, "image_id");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.ImageId);
		position += MessagePackBinary.WriteString(ref Data, position, "hid");
		position += MessagePackBinary.WriteBoolean(ref Data, position, value.Hidden);
		position += MessagePackBinary.WriteString(ref Data, position, "inv");
		position += MessagePackBinary.WriteBoolean(ref Data, position, value.Inverted);
		return position - Offset;
	}

	public MapSectorMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapSectorMP result = new MapSectorMP();
		int position = Offset;
		int size = 0;
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "id":
					result.Id = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case "x":
					result.X = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case "y":
					result.Y = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case "image_id":
					result.ImageId = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case "hid":
					// The keys hid and inv map back to Hidden and Inverted, the same pairing
					// Serialize uses.
					result.Hidden = MessagePackBinary.ReadBoolean(Data, position, out size);
					position += size;
					break;
				case "inv":
					result.Inverted = MessagePackBinary.ReadBoolean(Data, position, out size);
					position += size;
					break;
				default:
					position += MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
		}
		readSize = position - Offset;
		return result;
	}
}

/// <summary>
/// Writes NpcCity as the two integers city_id and cell_coord, and reads each back whether it
/// arrives as an integer or as a numeric string.
/// </summary>
public class NpcCityFormatter : IMessagePackFormatter<NpcCity>
{
	public int Serialize(ref byte[] Data, int Offset, NpcCity value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		// Header count 2 matches the two pairs below.
		position += MessagePackBinary.WriteMapHeader(ref Data, position, 2);
		position += MessagePackBinary.WriteString(ref Data, position, "city_id");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.CityId);
		position += MessagePackBinary.WriteString(ref Data, position, "cell_coord");
		position += MessagePackBinary.WriteInt32(ref Data, position, value.CellCoord);
		return position - Offset;
	}

	public NpcCity Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		NpcCity result = new NpcCity();
		int position = Offset;
		int size = 0;
		int count = MessagePackBinary.ReadMapHeader(Data, position, out size);
		position += size;
		for (int i = 0; i < count; i++)
		{
			string key = MessagePackBinary.ReadString(Data, position, out size);
			position += size;
			switch (key)
			{
				case "city_id":
					{
						// The stored type decides the read: an Integer goes through ReadInt32 and
						// a String through int.Parse; for example, "305" becomes 305.
						MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, position);
						if (messagePackType == MessagePackType.Integer)
						{
							result.CityId = MessagePackBinary.ReadInt32(Data, position, out size);
							position += size;
						}
						else if (messagePackType == MessagePackType.String)
						{
							result.CityId = int.Parse(MessagePackBinary.ReadString(Data, position, out size));
							position += size;
						}
						break;
					}
				case "cell_coord":
					{
						// Accepts the same two forms as city_id.
						MessagePackType messagePackType = MessagePackBinary.GetMessagePackType(Data, position);
						if (messagePackType == MessagePackType.Integer)
						{
							result.CellCoord = MessagePackBinary.ReadInt32(Data, position, out size);
							position += size;
						}
						else if (messagePackType == MessagePackType.String)
						{
							result.CellCoord = int.Parse(MessagePackBinary.ReadString(Data, position, out size));
							position += size;
						}
						break;
					}
				default:
					position += MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
		}
		readSize = position - Offset;
		return result;
	}
}

/// <summary>
/// Writes MapChange as a five-element array, so position rather than key names identifies each
/// value: Key, Version, Id, Sector, then Value.
/// </summary>
public class MapChangeFormatter : IMessagePackFormatter<MapChange>
{
	public int Serialize(ref byte[] Data, int Offset, MapChange value, IFormatterResolver formatterResolver)
	{
		if (value == null)
		{
			return MessagePackBinary.WriteNil(ref Data, Offset);
		}
		int position = Offset;
		// Length 5 covers the four integers plus Value. Value is always written, as nil if needed,
		// so the length never varies.
		position += MessagePackBinary.WriteArrayHeader(ref Data, position, 5);
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Key);
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Version);
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Id);
		position += MessagePackBinary.WriteInt32(ref Data, position, value.Sector);
		// Value is an object, and only string and int are encoded. Null and any other type are
		// written as nil, so they come back unassigned.
		if (value.Value == null)
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		else if (value.Value is string)
		{
			position += MessagePackBinary.WriteString(ref Data, position, (string)value.Value);
		}
		else if (value.Value is int)
		{
			position += MessagePackBinary.WriteInt32(ref Data, position, (int)value.Value);
		}
		else
		{
			position += MessagePackBinary.WriteNil(ref Data, position);
		}
		return position - Offset;
	}

	public MapChange Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
	{
		if (MessagePackBinary.IsNil(Data, Offset))
		{
			readSize = 1;
			return null;
		}
		MapChange result = new MapChange();
		int position = Offset;
		int size = 0;
		// length may differ from 5. A shorter array leaves the later fields unassigned, and a
		// longer one has its extra elements skipped by the default case.
		int length = MessagePackBinary.ReadArrayHeader(Data, position, out size);
		position += size;
		for (int i = 0; i < length; i++)
		{
			// The loop index picks the field; for example, i = 3 reads Sector.
			switch (i)
			{
				case 0:
					result.Key = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case 1:
					result.Version = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case 2:
					result.Id = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case 3:
					result.Sector = MessagePackBinary.ReadInt32(Data, position, out size);
					position += size;
					break;
				case 4:
					if (!MessagePackBinary.IsNil(Data, position))
					{
						// Value is rebuilt from the stored type: an integer becomes a boxed int, a
						// string stays a string, and anything else is skipped and set to null.
						switch (MessagePackBinary.GetMessagePackType(Data, position))
						{
							case MessagePackType.Integer:
								result.Value = MessagePackBinary.ReadInt32(Data, position, out size);
								position += size;
								break;
							case MessagePackType.String:
								result.Value = MessagePackBinary.ReadString(Data, position, out size);
								position += size;
								break;
							default:
								result.Value = null;
								position += MessagePackBinary.ReadNextBlock(Data, position);
								break;
						}
						continue;
					}
					// A nil Value is one byte, and Value is not assigned.
					position++;
					break;
				default:
					position += MessagePackBinary.ReadNextBlock(Data, position);
					break;
			}
		}
		readSize = position - Offset;
		return result;
	}
}
}
