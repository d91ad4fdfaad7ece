/*
 * Converts MapCollections objects to and from MessagePack bytes as one map keyed by strings, using
 * the library's low-level MessagePackBinary reader and writer on a byte buffer with a running
 * offset. Deserialize walks the input map one entry at a time, matches each key against a fixed
 * set of names, fills the matching property and skips names it does not know. Serialize writes all
 * 32 properties in a fixed order and writes nil for the null ones. Integer-keyed dictionaries are
 * written with their keys as decimal strings, and the reader accepts string or integer keys, so
 * its own output reads back. Nested NpcCity, MapVersionsMP and MapChange values go to formatters
 * taken from the resolver passed into each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using MessagePack.Formatters;
using dalbelix.data.model;


namespace dalbelix.data.model
{
	/// <summary>
	/// Implements the library's IMessagePackFormatter contract for MapCollections. Each method
	/// takes a buffer and a start offset and reports how many bytes it consumed or produced. The
	/// caller uses that count to move its own offset past this value, so the count must match the
	/// bytes actually touched.
	/// </summary>
	public class MapCollectionsFormatter : IMessagePackFormatter<MapCollections>
	{
	    private static Dictionary<string, int> builtInKeys;
		
		/// <summary>
		/// Reads one MapCollections from Data starting at Offset and sets readSize to the number of
		/// bytes consumed. Offset is a local copy that moves forward after every read by the length
		/// each MessagePackBinary call reports through byteLength. Every branch must add exactly
		/// the bytes it consumed, or all later reads start in the middle of a value and decode
		/// garbage or throw.
		/// </summary>
		public MapCollections Deserialize(byte[] Data, int Offset, MessagePack.IFormatterResolver formatterResolver, out int readSize)
		{
			// A MessagePack nil is one byte, so a nil in place of the whole object yields null
			// with readSize 1, and nothing past that byte is looked at.
			if (MessagePackBinary.IsNil(Data, Offset))
			{
				readSize = 1;
				return null;
			}
			
			// Properties whose keys do not appear in the input keep whatever the new object holds.
			// The reader never requires any key to be present, and the order of keys in the input
			// does not matter.
			var item = new MapCollections();
			// startOffset is kept so the distance travelled can be reported at the end. For
			// example, starting at 10 and finishing at 57 gives a readSize of 47.
			var startOffset = Offset;
			int byteLength;
			
			// count is the number of key/value pairs in the outer map, not a byte length.
			// byteLength here is the header size: 1 byte for up to 15 pairs, and 3 bytes for the
			// 32 pairs that Serialize writes.
			var count = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
			Offset += byteLength;
			
			// i starts at -1 and is incremented before each test, so the body runs exactly count
			// times. With count 3, i takes 0, 1 and 2 and the test fails at 3. With count 0 the
			// body never runs and an empty object is returned.
			for (int i = 0 - 1; ++i < count; )
			{
                // Outer keys are read as strings and compared exactly, case included, by the
                // switch below. After this step Offset sits on the value that belongs to the key.
                string stringkey = MessagePackBinary.ReadString(Data, Offset, out byteLength);
                Offset += byteLength;
                switch(stringkey) {
                    // The value of any key not listed below is skipped whole by ReadNextBlock,
                    // which returns the byte length of the next complete value, nested maps and
                    // arrays included. This keeps the loop aligned on the next key. Where default
                    // sits among the cases has no effect on matching.
                    default:
                        Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
                        break;
                    
                // user_logins is an int-to-string dictionary. Every int-keyed dictionary case
                // below follows the same read pattern and differs only in how the value is decoded
                // and which property it fills.
                case "user_logins":
					// The nil check comes before reading a map header because a nil is not a map
					// header. Reading it as one would fail or misread the byte.
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						// diclength is the number of key/value pairs, and each pass of the loop
						// below consumes exactly one pair.
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						// A new dictionary is assigned each time this key is seen. If the outer
						// map held user_logins twice, the second occurrence would replace the
						// first rather than merge with it.
						item.UserLogins = new Dictionary<int, string>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							// Keys may arrive as integers or as decimal strings, and strings are
							// the form Serialize writes. Looking at the type does not move Offset,
							// so the key is still the next value to read.
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								// int.Parse uses the default integer rules: "42" becomes 42, "-7"
								// becomes -7, and surrounding whitespace is accepted. A
								// non-numeric or out-of-range string throws, and the whole
								// Deserialize call fails.
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								// A key of any other type is dropped together with its value. The
								// first ReadNextBlock skips the key, the second skips the value,
								// and continue goes to the next pair without using byteLength.
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							// byteLength still holds the key's length from whichever of the two
							// read branches ran, so this step moves past only the key.
							Offset += byteLength;
							
							// Add throws on a repeated key. This includes the same number arriving
							// once as the integer 5 and once as the string "5", since both parse
							// to 5.
							item.UserLogins.Add(key, MessagePackBinary.ReadString(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						// A nil dictionary takes one byte, so moving forward by exactly 1 passes
						// it. The property is left as it was.
						Offset += 1;
					}
                    
					break;
                    
                // user_titles has the same shape as user_logins, but its values are read with
                // ReadInt32 instead of as strings.
                case "user_titles":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.UserTitles = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							// The value's byteLength comes from ReadInt32 and covers however many
							// bytes that integer was encoded in, from 1 for a small positive
							// number up to 5.
							item.UserTitles.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // user_doms is another int-to-int dictionary, read exactly like user_titles.
                case "user_doms":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.UserDoms = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.UserDoms.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // clan_names holds string values, like user_logins, keyed by int.
                case "clan_names":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.ClanNames = new Dictionary<int, string>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.ClanNames.Add(key, MessagePackBinary.ReadString(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // clan_leaders is int-to-int; apart from its property it matches user_titles.
                case "clan_leaders":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.ClanLeaders = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.ClanLeaders.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_names is the last int-to-string dictionary; the keys that follow hold
                // integers, byte arrays or nested objects.
                case "city_names":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityNames = new Dictionary<int, string>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.CityNames.Add(key, MessagePackBinary.ReadString(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_attacks, city_captures, city_owners, city_clans and city_imgs are all
                // int-to-int dictionaries. The five cases differ only in the property they fill.
                case "city_attacks":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityAttacks = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.CityAttacks.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_captures has the same int-to-int shape as city_attacks.
                case "city_captures":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityCaptures = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.CityCaptures.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_owners has the same int-to-int shape as city_attacks.
                case "city_owners":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityOwners = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.CityOwners.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_clans has the same int-to-int shape as city_attacks.
                case "city_clans":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityClans = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.CityClans.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_imgs has the same int-to-int shape as city_attacks.
                case "city_imgs":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityImgs = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.CityImgs.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // map_can_build maps int keys to raw byte arrays. Each value is a MessagePack
                // binary item read by ReadBytes, and byteLength covers both its header and its
                // payload.
                case "map_can_build":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.MapCanBuild = new Dictionary<int, byte[]>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.MapCanBuild.Add(key, MessagePackBinary.ReadBytes(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // map_object_type has the same int-to-byte-array shape as map_can_build.
                case "map_object_type":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.MapObjectType = new Dictionary<int, byte[]>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.MapObjectType.Add(key, MessagePackBinary.ReadBytes(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // map_object_id has the same int-to-byte-array shape as map_can_build.
                case "map_object_id":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.MapObjectId = new Dictionary<int, byte[]>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.MapObjectId.Add(key, MessagePackBinary.ReadBytes(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // tap_center is an int-to-int dictionary like city_attacks, listed after the
                // byte-array maps.
                case "tap_center":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.TapCenter = new Dictionary<int, int>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							item.TapCenter.Add(key, MessagePackBinary.ReadInt32(Data, Offset, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // npc_cities maps int keys to whole NpcCity objects, each decoded by the formatter
                // the resolver supplies.
                case "npc_cities":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.NpcCities = new Dictionary<int, NpcCity>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							
							// The nested formatter reads from the same Data at the current Offset.
							// The size it reports through byteLength moves Offset past the entire
							// NpcCity, however many fields it holds. The formatter is looked up
							// again for every entry.
							item.NpcCities.Add(key, formatterResolver.GetFormatter<NpcCity>().Deserialize(Data, Offset, formatterResolver, out byteLength));
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // versions is a single nested object rather than a dictionary, so there is no
                // header and no loop. Its formatter reports its own size.
                case "versions":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
		                item.Versions = formatterResolver.GetFormatter<MapVersionsMP>().Deserialize(Data, Offset, formatterResolver, out byteLength);
		                Offset += byteLength;
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // user_logins_changes is an array of MapChange. The header gives the element
                // count, and each element is decoded in order into its slot. An empty array yields
                // a zero-length array, not null.
                case "user_logins_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.UserLoginsChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							// Element j lands at index j, so the order in the input is kept in the
							// resulting array.
							item.UserLoginsChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // user_titles_changes through city_imgs_changes repeat this same array read, each
                // into its own property.
                case "user_titles_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.UserTitlesChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.UserTitlesChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // user_doms_changes: same array-of-MapChange read as user_logins_changes.
                case "user_doms_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.UserDomsChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.UserDomsChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // clan_names_changes: same array-of-MapChange read as user_logins_changes.
                case "clan_names_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.ClanNamesChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.ClanNamesChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // clan_leaders_changes: same array-of-MapChange read as user_logins_changes.
                case "clan_leaders_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.ClanLeadersChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.ClanLeadersChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_names_changes: same array-of-MapChange read as user_logins_changes.
                case "city_names_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityNamesChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.CityNamesChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_attacks_changes: same array-of-MapChange read as user_logins_changes.
                case "city_attacks_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityAttacksChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.CityAttacksChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_captures_changes: same array-of-MapChange read as user_logins_changes.
                case "city_captures_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityCapturesChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.CityCapturesChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_owners_changes: same array-of-MapChange read as user_logins_changes.
                case "city_owners_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityOwnersChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.CityOwnersChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_clans_changes: same array-of-MapChange read as user_logins_changes.
                case "city_clans_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityClansChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.CityClansChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // city_imgs_changes: same array-of-MapChange read as user_logins_changes.
                case "city_imgs_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.CityImgsChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.CityImgsChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // The grid change fields are maps from int key to an array of MapChange. Each
                // entry reads the key, then an array header, then that many MapChange values; a nil
                // array is kept as a null entry.
                case "map_can_build_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.MapCanBuildChanges = new Dictionary<int, MapChange[]>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							// This per-entry nil check sits after the key has been consumed, so
							// moving forward by 1 passes only the nil value. continue then skips
							// the array header read, which would misread a nil.
							if(MessagePackBinary.IsNil(Data, Offset)) {
								item.MapCanBuildChanges.Add(key, null);
								Offset += 1;
								continue;
							}
							var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
							Offset += byteLength;
							
							// The array is stored first and then filled through the dictionary
							// lookup. Because the dictionary holds the same array reference, the
							// writes in the loop reach the stored entry.
							item.MapCanBuildChanges.Add(key, new MapChange[arrayLength]);
							for (int k = 0; k < arrayLength; k++)
							{
								item.MapCanBuildChanges[key][k] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
								Offset += byteLength;
							}
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // map_object_type_changes has the same keyed-array shape as map_can_build_changes.
                case "map_object_type_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.MapObjectTypeChanges = new Dictionary<int, MapChange[]>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							if(MessagePackBinary.IsNil(Data, Offset)) {
								item.MapObjectTypeChanges.Add(key, null);
								Offset += 1;
								continue;
							}
							var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
							Offset += byteLength;
							
							item.MapObjectTypeChanges.Add(key, new MapChange[arrayLength]);
							for (int k = 0; k < arrayLength; k++)
							{
								item.MapObjectTypeChanges[key][k] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
								Offset += byteLength;
							}
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // map_object_id_changes has the same keyed-array shape as map_can_build_changes.
                case "map_object_id_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var diclength = MessagePackBinary.ReadMapHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.MapObjectIdChanges = new Dictionary<int, MapChange[]>();
						for (int j = 0; j < diclength; j++)
						{
							int key;
							var keyType = MessagePackBinary.GetMessagePackType(Data, Offset);
							if(keyType == MessagePackType.Integer) {
								key = MessagePackBinary.ReadInt32(Data, Offset, out byteLength);
							} else if(keyType == MessagePackType.String) {
								key = int.Parse(MessagePackBinary.ReadString(Data, Offset, out byteLength));
							} else {
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								Offset += MessagePackBinary.ReadNextBlock(Data, Offset);
								continue;
							}
							Offset += byteLength;
							if(MessagePackBinary.IsNil(Data, Offset)) {
								item.MapObjectIdChanges.Add(key, null);
								Offset += 1;
								continue;
							}
							var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
							Offset += byteLength;
							
							item.MapObjectIdChanges.Add(key, new MapChange[arrayLength]);
							for (int k = 0; k < arrayLength; k++)
							{
								item.MapObjectIdChanges[key][k] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
								Offset += byteLength;
							}
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                    
                // npc_cities_changes is a plain MapChange array like user_logins_changes, not a
                // keyed map like the three grid change fields before it.
                case "npc_cities_changes":
					if(!MessagePackBinary.IsNil(Data, Offset)) {
						var arrayLength = MessagePackBinary.ReadArrayHeader(Data, Offset, out byteLength);
						Offset += byteLength;
						
						item.NpcCitiesChanges = new MapChange[arrayLength];
						for (int j = 0; j < arrayLength; j++)
						{
							item.NpcCitiesChanges[j] = formatterResolver.GetFormatter<MapChange>().Deserialize(Data, Offset, formatterResolver, out byteLength);
							Offset += byteLength;
						}
					}
					else
					{
						Offset += 1;
					}
                    
					break;
                }
            }

			// Every branch above added the bytes it consumed to Offset, so the total distance is
			// the size of the whole map, header included.
			readSize = Offset - startOffset;
			return item;
		}

		/// <summary>
		/// Writes value into Data starting at Offset and returns the number of bytes written. Data
		/// is passed by ref because the MessagePackBinary write methods enlarge the buffer when it
		/// is too small, so the caller must use the array reference as it stands after the call.
		/// </summary>
		public int Serialize(ref byte[] Data, int Offset, MapCollections value, MessagePack.IFormatterResolver formatterResolver)
		{
			if (value == null)
			{
				// A null object is written as a single nil byte, and 1 is returned.
				return MessagePackBinary.WriteNil(ref Data, Offset);
			}
			
			var startOffset = Offset;
			// The 32 must equal the number of key/value pairs written below, counting user_logins
			// through npc_cities_changes. If a property is added or removed without changing this
			// number, readers see the wrong pair count and lose alignment. A count of 32 needs the
			// 3-byte map16 header.
			Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, 32);

			// Every property is written as a key and then a value, even when null, so the output
			// always holds all 32 keys. "user_logins" has 11 characters and becomes a 12-byte
			// fixstr.
			Offset += MessagePackBinary.WriteString(ref Data, Offset, "user_logins");
			if(value.UserLogins == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				// The header takes Count, and the loop writes exactly Count pairs by walking Keys
				// and looking each value up. The pair order is whatever order the dictionary
				// enumerates, which the reader does not depend on.
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.UserLogins.Count);
				foreach(var entry in value.UserLogins.Keys)
				{
					// Int keys are written as decimal strings through ToString: 42 becomes "42", a
					// 3-byte fixstr. Deserialize accepts this form and parses it back with
					// int.Parse.
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					Offset += MessagePackBinary.WriteString(ref Data, Offset, value.UserLogins[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "user_titles");
			if(value.UserTitles == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.UserTitles.Count);
				foreach(var entry in value.UserTitles.Keys)
				{
					// Keys are again strings; only the value encoding differs from user_logins,
					// with WriteInt32 for the title value.
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.UserTitles[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "user_doms");
			if(value.UserDoms == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.UserDoms.Count);
				foreach(var entry in value.UserDoms.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// user_doms: string key, Int32 value, as for user_titles.
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.UserDoms[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "clan_names");
			if(value.ClanNames == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.ClanNames.Count);
				foreach(var entry in value.ClanNames.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// clan_names values are strings, matching the ReadString used for this key in
					// Deserialize.
					Offset += MessagePackBinary.WriteString(ref Data, Offset, value.ClanNames[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "clan_leaders");
			if(value.ClanLeaders == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.ClanLeaders.Count);
				foreach(var entry in value.ClanLeaders.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// clan_leaders: string key, Int32 value.
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.ClanLeaders[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_names");
			if(value.CityNames == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.CityNames.Count);
				foreach(var entry in value.CityNames.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// city_names values are strings.
					Offset += MessagePackBinary.WriteString(ref Data, Offset, value.CityNames[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_attacks");
			if(value.CityAttacks == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.CityAttacks.Count);
				foreach(var entry in value.CityAttacks.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// city_attacks: string key, Int32 value; the next four dictionaries use the
					// same encoding.
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.CityAttacks[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_captures");
			if(value.CityCaptures == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.CityCaptures.Count);
				foreach(var entry in value.CityCaptures.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// city_captures: string key, Int32 value.
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.CityCaptures[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_owners");
			if(value.CityOwners == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.CityOwners.Count);
				foreach(var entry in value.CityOwners.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// city_owners: string key, Int32 value.
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.CityOwners[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_clans");
			if(value.CityClans == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.CityClans.Count);
				foreach(var entry in value.CityClans.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// city_clans: string key, Int32 value.
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.CityClans[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_imgs");
			if(value.CityImgs == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.CityImgs.Count);
				foreach(var entry in value.CityImgs.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// city_imgs: string key, Int32 value.
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.CityImgs[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "map_can_build");
			if(value.MapCanBuild == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.MapCanBuild.Count);
				foreach(var entry in value.MapCanBuild.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					
					// A null byte array is written as nil instead of being left out, so the number
					// of pairs still matches the Count already in the header.
					if(value.MapCanBuild[entry] == null) {
						Offset += MessagePackBinary.WriteNil(ref Data, Offset);
					} else {
						Offset += MessagePackBinary.WriteBytes(ref Data, Offset, value.MapCanBuild[entry]);
					}
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "map_object_type");
			if(value.MapObjectType == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.MapObjectType.Count);
				foreach(var entry in value.MapObjectType.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					
					// map_object_type handles null arrays the same way as map_can_build.
					if(value.MapObjectType[entry] == null) {
						Offset += MessagePackBinary.WriteNil(ref Data, Offset);
					} else {
						Offset += MessagePackBinary.WriteBytes(ref Data, Offset, value.MapObjectType[entry]);
					}
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "map_object_id");
			if(value.MapObjectId == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.MapObjectId.Count);
				foreach(var entry in value.MapObjectId.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					
					// map_object_id handles null arrays the same way as map_can_build.
					if(value.MapObjectId[entry] == null) {
						Offset += MessagePackBinary.WriteNil(ref Data, Offset);
					} else {
						Offset += MessagePackBinary.WriteBytes(ref Data, Offset, value.MapObjectId[entry]);
					}
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "tap_center");
			if(value.TapCenter == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.TapCenter.Count);
				foreach(var entry in value.TapCenter.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// tap_center: string key, Int32 value.
					Offset += MessagePackBinary.WriteInt32(ref Data, Offset, value.TapCenter[entry]);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "npc_cities");
			if(value.NpcCities == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.NpcCities.Count);
				foreach(var entry in value.NpcCities.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					// Each NpcCity is written by the resolver's formatter, which returns its own
					// byte count. GetFormatterWithVerify throws if the resolver has no NpcCity
					// formatter rather than returning null.
					Offset += formatterResolver.GetFormatterWithVerify<NpcCity>().Serialize(ref Data, Offset, value.NpcCities[entry], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "versions");
			if (value.Versions == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				// versions is written as a single nested object through its formatter; there is no
				// header of its own here.
				Offset += formatterResolver.GetFormatterWithVerify<MapVersionsMP>().Serialize(ref Data, Offset, value.Versions, formatterResolver);
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "user_logins_changes");
			if (value.UserLoginsChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				// The array header carries Length, and every element is then written in index
				// order. Any null element is handed to the MapChange formatter like the rest, so
				// the element count always matches the header.
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.UserLoginsChanges.Length);
				for (int i = 0; i < value.UserLoginsChanges.Length; i++)
				{
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.UserLoginsChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "user_titles_changes");
			if (value.UserTitlesChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.UserTitlesChanges.Length);
				for (int i = 0; i < value.UserTitlesChanges.Length; i++)
				{
					// user_titles_changes: same array encoding as user_logins_changes.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.UserTitlesChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "user_doms_changes");
			if (value.UserDomsChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.UserDomsChanges.Length);
				for (int i = 0; i < value.UserDomsChanges.Length; i++)
				{
					// user_doms_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.UserDomsChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "clan_names_changes");
			if (value.ClanNamesChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.ClanNamesChanges.Length);
				for (int i = 0; i < value.ClanNamesChanges.Length; i++)
				{
					// clan_names_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.ClanNamesChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "clan_leaders_changes");
			if (value.ClanLeadersChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.ClanLeadersChanges.Length);
				for (int i = 0; i < value.ClanLeadersChanges.Length; i++)
				{
					// clan_leaders_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.ClanLeadersChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_names_changes");
			if (value.CityNamesChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.CityNamesChanges.Length);
				for (int i = 0; i < value.CityNamesChanges.Length; i++)
				{
					// city_names_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.CityNamesChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_attacks_changes");
			if (value.CityAttacksChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.CityAttacksChanges.Length);
				for (int i = 0; i < value.CityAttacksChanges.Length; i++)
				{
					// city_attacks_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.CityAttacksChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_captures_changes");
			if (value.CityCapturesChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.CityCapturesChanges.Length);
				for (int i = 0; i < value.CityCapturesChanges.Length; i++)
				{
					// city_captures_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.CityCapturesChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_owners_changes");
			if (value.CityOwnersChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.CityOwnersChanges.Length);
				for (int i = 0; i < value.CityOwnersChanges.Length; i++)
				{
					// city_owners_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.CityOwnersChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_clans_changes");
			if (value.CityClansChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.CityClansChanges.Length);
				for (int i = 0; i < value.CityClansChanges.Length; i++)
				{
					// city_clans_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.CityClansChanges[i], formatterResolver);
				}
			}

			Offset += MessagePackBinary.WriteString(ref Data, Offset, "city_imgs_changes");
			if (value.CityImgsChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.CityImgsChanges.Length);
				for (int i = 0; i < value.CityImgsChanges.Length; i++)
				{
					// city_imgs_changes: same array encoding.
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.CityImgsChanges[i], formatterResolver);
				}
			}

			// The grid change maps nest two levels. Each key is written as a decimal string, and
			// each value is either nil or an array header followed by that many MapChange values.
			// This matches the per-entry nil check in Deserialize.
			Offset += MessagePackBinary.WriteString(ref Data, Offset, "map_can_build_changes");
			if(value.MapCanBuildChanges == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.MapCanBuildChanges.Count);
				foreach(var entry in value.MapCanBuildChanges.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					
					// A null array for one key is written as nil, and Deserialize restores it as a
					// null entry under the same key.
					if(value.MapCanBuildChanges[entry] == null) {
						Offset += MessagePackBinary.WriteNil(ref Data, Offset);
					} else {
						Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.MapCanBuildChanges[entry].Length);
						for (int i = 0; i < value.MapCanBuildChanges[entry].Length; i++)
						{
							Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.MapCanBuildChanges[entry][i], formatterResolver);
						}
					}
				}
			}

			// map_object_type_changes uses the same nested encoding as map_can_build_changes.
			Offset += MessagePackBinary.WriteString(ref Data, Offset, "map_object_type_changes");
			if(value.MapObjectTypeChanges == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.MapObjectTypeChanges.Count);
				foreach(var entry in value.MapObjectTypeChanges.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					
					if(value.MapObjectTypeChanges[entry] == null) {
						Offset += MessagePackBinary.WriteNil(ref Data, Offset);
					} else {
						Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.MapObjectTypeChanges[entry].Length);
						for (int i = 0; i < value.MapObjectTypeChanges[entry].Length; i++)
						{
							Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.MapObjectTypeChanges[entry][i], formatterResolver);
						}
					}
				}
			}

			// map_object_id_changes uses the same nested encoding as map_can_build_changes.
			Offset += MessagePackBinary.WriteString(ref Data, Offset, "map_object_id_changes");
			if(value.MapObjectIdChanges == null) {
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			} else {
				Offset += MessagePackBinary.WriteMapHeader(ref Data, Offset, value.MapObjectIdChanges.Count);
				foreach(var entry in value.MapObjectIdChanges.Keys)
				{
					Offset += MessagePackBinary.WriteString(ref Data, Offset, entry.ToString());
					
					if(value.MapObjectIdChanges[entry] == null) {
						Offset += MessagePackBinary.WriteNil(ref Data, Offset);
					} else {
						Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.MapObjectIdChanges[entry].Length);
						for (int i = 0; i < value.MapObjectIdChanges[entry].Length; i++)
						{
							Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.MapObjectIdChanges[entry][i], formatterResolver);
						}
					}
				}
			}

			// npc_cities_changes is the 32nd and last pair, which brings the count up to the 32 in
			// the header.
			Offset += MessagePackBinary.WriteString(ref Data, Offset, "npc_cities_changes");
			if (value.NpcCitiesChanges == null)
			{
				Offset += MessagePackBinary.WriteNil(ref Data, Offset);
			}
			else
			{
				Offset += MessagePackBinary.WriteArrayHeader(ref Data, Offset, value.NpcCitiesChanges.Length);
				for (int i = 0; i < value.NpcCitiesChanges.Length; i++)
				{
					Offset += formatterResolver.GetFormatterWithVerify<MapChange>().Serialize(ref Data, Offset, value.NpcCitiesChanges[i], formatterResolver);
				}
			}

			// The total covers the map header, all 32 keys and all their values, and it is what
			// the caller adds to its own offset.
			return Offset - startOffset;
		}

	}
	
}
