/*
 * Converts map request and response messages between MessagePack bytes and the plain model classes
 * declared here. The two formatters walk a MessagePack map by hand: they read a header, then for
 * each string key they fill the matching property and move one cursor past the value. Unknown keys
 * are skipped, and the formatters report how many bytes they consumed so that an enclosing
 * formatter can carry on after them. Nested types such as MapVersionsMP, MapStatMP, MapCellMP,
 * MapSectorMP and MapCollections are handed to whatever formatter the supplied resolver returns.
 * Serializing writes every known key in a fixed order and writes nil for unset values. Reading a
 * response whose type is 2 or 3 can also dump its raw bytes to a file under Assets/Resources,
 * depending on static flags on MyConn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BestHTTP.Decompression.Zlib;
using dalbelix.communication;
using MessagePack;
using MessagePack.Formatters;

namespace dalbelix.data.model
{
    /// <summary>
    /// Request body sent by this side. Each flag is a nullable bool: the deserializer leaves it
    /// null unless its key arrives with a non-nil value, and the serializer writes null as nil, so
    /// "not set" stays distinct from false.
    /// </summary>
    public class MapRequestMP
    {
        public MapRequestMP()
        {
        }
        public bool? GetLayer0 { get; set; }
        public bool? GetLayer1 { get; set; }
        /// <summary>
        /// Travels under the "sync_map" key and is encoded by the resolver's MapVersionsMP
        /// formatter; null becomes nil.
        /// </summary>
        public MapVersionsMP SyncMap { get; set; }
        public bool? EnterMap { get; set; }
        public bool? LeaveMap { get; set; }
    }
    /// <summary>
    /// Filled by MapResponseMPFormatter. Type is the only non-nullable field here, so a message
    /// without a "type" key leaves it at 0.
    /// </summary>
    public class MapResponseMP
    {
        public MapResponseMP()
        {
        }
        public int Type { get; set; }
        public int? ServerId { get; set; }
        public MapStatMP Info { get; set; }
        public MapCellMP[] Cells { get; set; }
        /// <summary>
        /// The int key is written as a decimal string on the wire by the formatter below and parsed
        /// back on reading. A key that maps to null stands for a nil array, not a missing entry.
        /// </summary>
        public Dictionary<int, MapSectorMP[]> Sectors { get; set; }
        public MapCollections Collections { get; set; }
    }
    /// <summary>
    /// Each int-keyed table here has a ...Changes member with the same base name, and Versions has
    /// a property with that same name. This class is read and written only through the resolver's
    /// formatter, not by code in this file.
    /// </summary>
    public class MapCollections
    {
        public MapCollections()
        {
        }
        public Dictionary<int, string> UserLogins { get; set; }
        public Dictionary<int, int> UserTitles { get; set; }
        public Dictionary<int, int> UserDoms { get; set; }
        public Dictionary<int, string> ClanNames { get; set; }
        public Dictionary<int, int> ClanLeaders { get; set; }
        public Dictionary<int, string> CityNames { get; set; }
        public Dictionary<int, int> CityAttacks { get; set; }
        public Dictionary<int, int> CityCaptures { get; set; }
        public Dictionary<int, int> CityOwners { get; set; }
        public Dictionary<int, int> CityClans { get; set; }
        public Dictionary<int, int> CityImgs { get; set; }
        /// <summary>
        /// These three tables hold byte arrays per key. Their change lists and version entries are
        /// also keyed dictionaries, unlike the single arrays and single ints used for the other
        /// tables.
        /// </summary>
        public Dictionary<int, byte[]> MapCanBuild { get; set; }
        public Dictionary<int, byte[]> MapObjectType { get; set; }
        public Dictionary<int, byte[]> MapObjectId { get; set; }
        public Dictionary<int, int> TapCenter { get; set; }
        public Dictionary<int, NpcCity> NpcCities { get; set; }
        public MapVersionsMP Versions { get; set; }
        public MapChange[] UserLoginsChanges { get; set; }
        public MapChange[] UserTitlesChanges { get; set; }
        public MapChange[] UserDomsChanges { get; set; }
        public MapChange[] ClanNamesChanges { get; set; }
        public MapChange[] ClanLeadersChanges { get; set; }
        public MapChange[] CityNamesChanges { get; set; }
        public MapChange[] CityAttacksChanges { get; set; }
        public MapChange[] CityCapturesChanges { get; set; }
        public MapChange[] CityOwnersChanges { get; set; }
        public MapChange[] CityClansChanges { get; set; }
        public MapChange[] CityImgsChanges { get; set; }
        public Dictionary<int, MapChange[]> MapCanBuildChanges { get; set; }
        public Dictionary<int, MapChange[]> MapObjectTypeChanges { get; set; }
        public Dictionary<int, MapChange[]> MapObjectIdChanges { get; set; }
        public MapChange[] NpcCitiesChanges { get; set; }
    }
    public class MapStatMP
    {
        public MapStatMP()
        {
        }
        public int Width { get; set; }
        public int Height { get; set; }
        public MapStatMP Info { get; set; }
    }
    public class MapVersionsMP
    {
        public MapVersionsMP()
        {
        }
        public int? UserLogins { get; set; }
        public int? UserTitles { get; set; }
        public int? UserDoms { get; set; }
        public int? ClanNames { get; set; }
        public int? ClanLeaders { get; set; }
        public int? CityNames { get; set; }
        public int? CityAttacks { get; set; }
        public int? CityCaptures { get; set; }
        public int? CityOwners { get; set; }
        public int? CityClans { get; set; }
        public int? CityImgs { get; set; }
        /// <summary>
        /// These three versions are per-key dictionaries, matching the keyed tables of the same
        /// names in MapCollections, while the other versions are single nullable ints.
        /// </summary>
        public Dictionary<int, int> MapCanBuild { get; set; }
        public Dictionary<int, int> MapObjectType { get; set; }
        public Dictionary<int, int> MapObjectId { get; set; }
        public int? TapCenter { get; set; }
        public int? NpcCities { get; set; }
    }
    public class MapCellMP
    {
        public MapCellMP()
        {
        }
        public int X { get; set; }
        public int Y { get; set; }
        public int ImageId { get; set; }
    }
    /// <summary>
    /// Hidden and Inverted are plain bools, so they cannot be absent the way the nullable request
    /// flags can.
    /// </summary>
    public class MapSectorMP
    {
        public MapSectorMP()
        {
        }
        public int Id { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int ImageId { get; set; }
        public bool Hidden { get; set; }
        public bool Inverted { get; set; }
    }
    public class NpcCity
    {
        public NpcCity()
        {
        }
        public int CityId { get; set; }
        public int CellCoord { get; set; }
    }
    public class MapChange
    {
        public MapChange()
        {
        }
        public int Key { get; set; }
        public int Version { get; set; }
        public int Id { get; set; }
        public int Sector { get; set; }
        /// <summary>
        /// Typed object, so the runtime type of a change value is set by whichever formatter reads
        /// the MapChange, and it can differ between collections.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// Fixed-key formatter for MapRequestMP. It uses the snake_case wire names get_layer0,
    /// get_layer1, sync_map, enter_map and leave_map.
    /// </summary>
    public class MapRequestMPFormatter : IMessagePackFormatter<MapRequestMP>
    {
        public MapRequestMPFormatter()
        {
        }
        /// <summary>
        /// A nil at Offset returns null and reports 1 byte read, because nil is a single-byte
        /// marker. Otherwise the map header gives the pair count, and the loop consumes exactly
        /// that many key/value pairs.
        /// </summary>
        public MapRequestMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(Data, Offset))
            {
                readSize = 1;
                return null;
            }
            MapRequestMP result = new MapRequestMP();
            // read is an absolute cursor into Data. Each call reports its byte count through size,
            // and that count must be added to read before the next call, or the next value would
            // be decoded from the middle of the previous one.
            int read = Offset;
            int size = 0;
            int mapCount = MessagePackBinary.ReadMapHeader(Data, read, out size);
            read += size;
            for (int k = 0; k < mapCount; k++)
            {
                string s = MessagePackBinary.ReadString(Data, read, out size);
                read += size;
                switch (s)
                {
                    // ReadNextBlock returns the length of the whole next value, including nested
                    // maps or arrays, so an unrecognised key is stepped over and the remaining
                    // pairs still line up.
                    default:
                        read += MessagePackBinary.ReadNextBlock(Data, read);
                        break;
                    case "get_layer0":
                        // A nil value leaves the property null and skips only its one byte. For
                        // example, {"get_layer0": nil} is a 1-byte header, an 11-byte string key
                        // and a 1-byte nil, which gives readSize 13.
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            result.GetLayer0 = MessagePackBinary.ReadBoolean(Data, read, out size);
                            read += size;
                        }
                        else
                            read++;
                        break;
                    case "get_layer1":
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            result.GetLayer1 = MessagePackBinary.ReadBoolean(Data, read, out size);
                            read += size;
                        }
                        else
                            read++;
                        break;
                    case "sync_map":
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            // Reading goes through GetFormatter on the resolver, so the resolver
                            // has to supply a MapVersionsMP formatter for non-nil sync_map values.
                            result.SyncMap = formatterResolver.GetFormatter<MapVersionsMP>().Deserialize(Data, read, formatterResolver, out size);
                            read += size;
                        }
                        else
                            read++;
                        break;
                    case "enter_map":
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            result.EnterMap = MessagePackBinary.ReadBoolean(Data, read, out size);
                            read += size;
                        }
                        else
                            read++;
                        break;
                    case "leave_map":
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            result.LeaveMap = MessagePackBinary.ReadBoolean(Data, read, out size);
                            read += size;
                        }
                        else
                            read++;
                        break;
                }
            }
            // The span consumed from Offset is returned rather than the absolute position, so a
            // caller nested in a larger buffer can add it to its own cursor.
            readSize = read - Offset;
            return result;
        }
        /// <summary>
        /// Writes a five-entry map with every key in the same order, including nil for unset flags,
        /// and returns the bytes written from Offset. Data is passed by ref so MessagePackBinary
        /// can swap in a larger array when it needs room.
        /// </summary>
        public int Serialize(ref byte[] Data, int Offset, MapRequestMP value, IFormatterResolver formatterResolver)
        {
            if (value == null)
                return MessagePackBinary.WriteNil(ref Data, Offset);
            int position = Offset;
            // The count 5 must equal the number of key/value pairs written below; adding a field
            // means changing both this count and the writes.
            position += MessagePackBinary.WriteMapHeader(ref Data, position, 5);
            position += MessagePackBinary.WriteString(ref Data, position, "get_layer0");
            if (!value.GetLayer0.HasValue)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
                position += MessagePackBinary.WriteBoolean(ref Data, position, value.GetLayer0.GetValueOrDefault());
            position += MessagePackBinary.WriteString(ref Data, position, "get_layer1");
            if (!value.GetLayer1.HasValue)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
                position += MessagePackBinary.WriteBoolean(ref Data, position, value.GetLayer1.GetValueOrDefault());
            position += MessagePackBinary.WriteString(ref Data, position, "sync_map");
            if (value.SyncMap == null)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
                position += formatterResolver.GetFormatterWithVerify<MapVersionsMP>().Serialize(ref Data, position, value.SyncMap, formatterResolver);
            position += MessagePackBinary.WriteString(ref Data, position, "enter_map");
            if (!value.EnterMap.HasValue)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
                position += MessagePackBinary.WriteBoolean(ref Data, position, value.EnterMap.GetValueOrDefault());
            position += MessagePackBinary.WriteString(ref Data, position, "leave_map");
            if (!value.LeaveMap.HasValue)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
                position += MessagePackBinary.WriteBoolean(ref Data, position, value.LeaveMap.GetValueOrDefault());
            return position - Offset;
        }
    }

    /// <summary>
    /// Fixed-key formatter for MapResponseMP with keys type, server_id, stat, cells, sectors and
    /// collections. Besides decoding, it may write the response bytes to disk.
    /// </summary>
    public class MapResponseMPFormatter : IMessagePackFormatter<MapResponseMP>
    {
        public MapResponseMPFormatter()
        {
        }
        public MapResponseMP Deserialize(byte[] Data, int Offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(Data, Offset))
            {
                readSize = 1;
                return null;
            }
            MapResponseMP result = new MapResponseMP();
            int read = Offset;
            int size = 0;
            int mapCount = MessagePackBinary.ReadMapHeader(Data, read, out size);
            read += size;
            for (int k = 0; k < mapCount; k++)
            {
                string s = MessagePackBinary.ReadString(Data, read, out size);
                read += size;
                switch (s)
                {
                    default:
                        read += MessagePackBinary.ReadNextBlock(Data, read);
                        break;
                    // Read without a nil check, unlike every other key, so "type" is expected to
                    // hold an integer.
                    case "type":
                        result.Type = MessagePackBinary.ReadInt32(Data, read, out size);
                        read += size;
                        // When MyConn.NeedSaveAssets is set and Type is 2 or 3, the file name uses
                        // Type - 2: 2 gives map_layer0.txt and 3 gives map_layer1.txt. The path is
                        // relative to the process's working directory, and FileMode.Create
                        // replaces any existing file.
                        if (MyConn.NeedSaveAssets)
                            if (result.Type == 2 || result.Type == 3)
                            {
                                // The saved bytes run from Offset, the start of this response map,
                                // to the end of Data. They therefore include every key of the
                                // response wherever "type" sits among them, plus any bytes that
                                // follow in the buffer.
                                FileStream file = new FileStream(String.Format("Assets/Resources/map_layer{0}.txt", result.Type - 2), FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                // With MyConn.GZipForAssets set, the same span is copied into tmp
                                // and gzip-compressed with BestHTTP's GZipStream.CompressBuffer
                                // before writing. Otherwise the span is written straight from
                                // Data.
                                if (MyConn.GZipForAssets)
                                {
                                    byte[] tmp = new byte[Data.Length - Offset];
                                    // Starting the stream at Offset makes Read fill tmp with the
                                    // last Data.Length - Offset bytes of the buffer.
                                    new MemoryStream(Data) { Position = Offset }.Read(tmp, 0, tmp.Length);
                                    tmp = GZipStream.CompressBuffer(tmp);
                                    file.Write(tmp, 0, tmp.Length);
                                }
                                else
                                    file.Write(Data, Offset, Data.Length - Offset);
                                // Saving does not move read, so parsing resumes at the next key as
                                // if nothing had been written.
                                file.Close();
                            }
                        break;
                    case "server_id":
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            result.ServerId = MessagePackBinary.ReadInt32(Data, read, out size);
                            read += size;
                        }
                        else
                            read++;
                        break;
                    case "stat":
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            result.Info = formatterResolver.GetFormatter<MapStatMP>().Deserialize(Data, read, formatterResolver, out size);
                            read += size;
                        }
                        else
                            read++;
                        break;
                    case "cells":
                        // Elements are decoded one after another at the cursor, so an array of N
                        // cells consumes its header plus the sum of the N element sizes.
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            MapCellMP[] cells;
                            int count = MessagePackBinary.ReadArrayHeader(Data, read, out size);
                            read += size;
                            result.Cells = cells = new MapCellMP[count];
                            for (int m = 0; m < count; m++)
                            {
                                cells[m] = formatterResolver.GetFormatter<MapCellMP>().Deserialize(Data, read, formatterResolver, out size);
                                read += size;
                            }
                        }
                        else
                            read++;
                        break;
                    case "sectors":
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            // Keys may arrive as integers or as numeric strings. Serialize writes
                            // strings, so data this formatter wrote takes the string branch: for
                            // example, key "12" becomes 12 through Int32.Parse, which throws on
                            // non-numeric text.
                            int count = MessagePackBinary.ReadMapHeader(Data, read, out size);
                            read += size;
                            result.Sectors = new Dictionary<int, MapSectorMP[]>();
                            for (int n = 0; n < count; n++)
                            {
                                int key;
                                MessagePackType type = MessagePackBinary.GetMessagePackType(Data, read);
                                if (type == MessagePackType.Integer)
                                    key = MessagePackBinary.ReadInt32(Data, read, out size);
                                else if (type == MessagePackType.String)
                                    key = Int32.Parse(MessagePackBinary.ReadString(Data, read, out size));
                                else
                                {
                                    // A key of any other type is skipped together with its value,
                                    // and no dictionary entry is added for it.
                                    read += MessagePackBinary.ReadNextBlock(Data, read);
                                    read += MessagePackBinary.ReadNextBlock(Data, read);
                                    continue;
                                }
                                // size still holds the length of the key just read by either
                                // branch, so this moves the cursor onto the value.
                                read += size;
                                // A nil value is kept as a null array under its key rather than
                                // dropped, so the key still appears in Sectors.
                                if (MessagePackBinary.IsNil(Data, read))
                                {
                                    result.Sectors.Add(key, null);
                                    read++;
                                    continue;
                                }
                                int length = MessagePackBinary.ReadArrayHeader(Data, read, out size);
                                read += size;
                                // Dictionary.Add throws if the same key occurs twice, for example
                                // when both 12 and "12" appear in one map.
                                result.Sectors.Add(key, new MapSectorMP[length]);
                                for (int m = 0; m < length; m++)
                                {
                                    result.Sectors[key][m] = formatterResolver.GetFormatter<MapSectorMP>().Deserialize(Data, read, formatterResolver, out size);
                                    read += size;
                                }
                            }
                        }
                        else
                            read++;
                        break;
                    case "collections":
                        if (!MessagePackBinary.IsNil(Data, read))
                        {
                            result.Collections = formatterResolver.GetFormatter<MapCollections>().Deserialize(Data, read, formatterResolver, out size);
                            read += size;
                        }
                        else
                            read++;
                        break;
                }
            }
            readSize = read - Offset;
            return result;
        }
        /// <summary>
        /// Writes a six-entry map in fixed order, with "type" always first and always as an
        /// integer. The other five keys fall back to nil when their value is null.
        /// </summary>
        public int Serialize(ref byte[] Data, int Offset, MapResponseMP value, IFormatterResolver formatterResolver)
        {
            if (value == null)
                return MessagePackBinary.WriteNil(ref Data, Offset);
            int position = Offset;
            // The count 6 must match the number of key/value pairs written below.
            position += MessagePackBinary.WriteMapHeader(ref Data, position, 6);
            position += MessagePackBinary.WriteString(ref Data, position, "type");
            position += MessagePackBinary.WriteInt32(ref Data, position, value.Type);
            position += MessagePackBinary.WriteString(ref Data, position, "server_id");
            if (!value.ServerId.HasValue)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
                position += MessagePackBinary.WriteInt32(ref Data, position, value.ServerId.GetValueOrDefault());
            position += MessagePackBinary.WriteString(ref Data, position, "stat");
            if (value.Info == null)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
                position += formatterResolver.GetFormatterWithVerify<MapStatMP>().Serialize(ref Data, position, value.Info, formatterResolver);
            position += MessagePackBinary.WriteString(ref Data, position, "cells");
            if (value.Cells == null)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
            {
                // The array header carries the element count. Each element is then written through
                // the resolver's MapCellMP formatter, null elements included.
                position += MessagePackBinary.WriteArrayHeader(ref Data, position, value.Cells.Length);
                for (int k = 0; k < value.Cells.Length; k++)
                    position += formatterResolver.GetFormatterWithVerify<MapCellMP>().Serialize(ref Data, position, value.Cells[k], formatterResolver);
            }
            position += MessagePackBinary.WriteString(ref Data, position, "sectors");
            if (value.Sectors == null)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
            {
                // The header uses Sectors.Count, and the pairs follow the dictionary's enumeration
                // order. Each int key is written as its decimal string, which the reader converts
                // back with Int32.Parse.
                position += MessagePackBinary.WriteMapHeader(ref Data, position, value.Sectors.Count);
                foreach (int k in value.Sectors.Keys)
                {
                    position += MessagePackBinary.WriteString(ref Data, position, k.ToString());
                    if (value.Sectors[k] == null)
                        position += MessagePackBinary.WriteNil(ref Data, position);
                    else
                    {
                        // An array header with that sector array's length comes first, then each
                        // MapSectorMP through the resolver's formatter.
                        position += MessagePackBinary.WriteArrayHeader(ref Data, position, value.Sectors[k].Length);
                        for (int m = 0; m < value.Sectors[k].Length; m++)
                            position += formatterResolver.GetFormatterWithVerify<MapSectorMP>().Serialize(ref Data, position, value.Sectors[k][m], formatterResolver);
                    }
                }
            }
            position += MessagePackBinary.WriteString(ref Data, position, "collections");
            if (value.Collections == null)
                position += MessagePackBinary.WriteNil(ref Data, position);
            else
                position += formatterResolver.GetFormatterWithVerify<MapCollections>().Serialize(ref Data, position, value.Collections, formatterResolver);
            return position - Offset;
        }
    }
}
