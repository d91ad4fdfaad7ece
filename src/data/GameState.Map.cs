/*
 * Keeps the game map as static collections on the singleton GameState: per-id dictionaries for
 * users, clans, cities and NPC cities, plus per-sector byte arrays for buildability, object type
 * and object id. ParseMapResponse takes full server snapshots in three layers: layer 0 sets the
 * cell grid and its sizes, layer 1 sets the sectors, and layer 2 goes through ParseMapCollections
 * to replace the dictionaries and arrays and record their versions. After a snapshot, lists of
 * MapChange deltas are applied one at a time, and a delta counts only if its version is exactly
 * one above the stored version for that key and sector. The getters decode the packed sector
 * arrays and city image values, and getCoordsByType and getNearestCoordsForQuestHelp use them to
 * find a city for a quest. checkMapReady and the short readiness checks report which layer is
 * still missing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.controllers;
using dalbelix.quest;
using synelix;

namespace dalbelix.data
{
	/// <summary>
	/// Объект хранит в себе всю игровую информацию. Объект является синглтоном.
	/// </summary>
	public partial class GameState : MonoBehaviour
	{
		/// <summary>
		/// Only drops the singleton reference; the static map collections and versions stay as they
		/// are until ClearMapCollections is called.
		/// </summary>
		public static void Logout()
		{
			_instance = null;
		}
		
		/// <summary>
		/// While the global map is not ready, a request for this id is sent first. The result is
		/// then read from the local cache right away, so a name that has not been loaded yet comes
		/// back as null.
		/// </summary>
		public static string GetCityName(int id)
		{
			if(!GlobalMapReady)
			{
				MyConn.GetData(DALBELIXDataSources.CityNames, new int[] {id});
			}
			// Gives null when the id is missing; GetUserName does the same and GetUserTitle gives
			// 0 instead.
			return city_names.ContainsKey(id)?city_names[id] : null;
		}
		
		public static string GetUserName(int id)
		{
			if(!GlobalMapReady)
			{
				MyConn.GetData(DALBELIXDataSources.UserLogins, new int[] {id});
			}
			return user_logins.ContainsKey(id)?user_logins[id] : null;
		}
		
		public static int GetUserTitle(int id)
		{
			if(!GlobalMapReady)
			{
				MyConn.GetData(DALBELIXDataSources.UserTitles, new int[] {id});
			}
			return user_titles.ContainsKey(id)?user_titles[id] : 0;
		}

		/// <summary>
		/// Computed once and cached: a later change to mapWidth or mapHeight does not update it
		/// while it is non-zero.
		/// </summary>
		public static int getNumSectors()
		{
			if(numSectors == 0)
			{
				// Each axis is divided by 101 and rounded up. A 250x150 map gives 3 * 2 = 6
				// sectors.
				numSectors = Mathf.CeilToInt(mapWidth / 101f) * Mathf.CeilToInt(mapHeight / 101f);
			}
			return numSectors;
		}

		/// <summary>
		/// Empties every id dictionary, marks every map_versions slot as uninitialized and drops
		/// the per-sector version arrays. After this, getMapVersion returns
		/// MAP_VERSION_UNINITIALIZED for all keys, so incoming deltas are refused until a new
		/// snapshot sets the versions again.
		/// </summary>
		public static void ClearMapCollections()
		{
			user_logins.Clear();
			user_titles.Clear();
			user_doms.Clear();
			clan_names.Clear();
			clan_leaders.Clear();
			city_names.Clear();
			city_attacks.Clear();
			city_captures.Clear();
			city_owners.Clear();
			city_clans.Clear();
			city_imgs.Clear();
			tap_center.Clear();
			npc_cities.Clear();

			// The slots are reset in place rather than reallocated, so the array keeps its length
			// and the bounds check in ParseMapChange still applies.
			for (int i = 0; i < map_versions.Length; i++)
			{
				map_versions[i] = MAP_VERSION_UNINITIALIZED;
			}
			// Null arrays make getMapVersion fall through to MAP_VERSION_UNINITIALIZED for any
			// sector.
			map_can_build_versions = null;
			map_object_type_versions = null;
			map_object_id_versions = null;
		}

		/// <summary>
		/// Applies one delta to a string dictionary: a non-null Value inserts or overwrites, and a
		/// null Value removes the entry. The result is true only when the dictionary actually
		/// changed, so writing the same value or deleting a missing key returns false.
		/// </summary>
		private static bool ParseStringChange(MapChange ch, Dictionary<int, string> collection)
		{
			// Deltas carrying the sentinel id are ignored. ParseStringCollection and
			// ParseIntCollection skip the same key.
			if (ch.Id == MAP_INEXISTENT_KEY)
				return false;
			
			if (ch.Value != null)
			{
				// _sval is a shared static scratch field, reused by every call.
				_sval = (string) ch.Value;
				if (collection.ContainsKey(ch.Id))
				{
					if (collection [ch.Id] != _sval)
					{
						collection [ch.Id] = _sval;
						return true;
					}
				}
				else
				{
					collection.Add(ch.Id, _sval);
					return true;
				}
			}
			else if (collection.ContainsKey(ch.Id))
			{
				collection.Remove(ch.Id);
				return true;
			}

			// Reached when the stored value already equals the new one, or when a removal targets
			// a key that is not present.
			return false;
		}

		/// <summary>
		/// Same rules as ParseStringChange, for int dictionaries. Value is unboxed directly, so it
		/// must hold an int whenever it is not null.
		/// </summary>
		private static bool ParseIntChange(MapChange ch, Dictionary<int, int> collection)
		{
			if (ch.Id == MAP_INEXISTENT_KEY)
				return false;
			
			if (ch.Value != null)
			{
				_ival = (int) ch.Value;
				if (collection.ContainsKey(ch.Id))
				{
					if (collection [ch.Id] != _ival)
					{
						collection [ch.Id] = _ival;
						return true;
					}
				}
				else
				{
					collection.Add(ch.Id, _ival);
					return true;
				}
			}
			else if (collection.ContainsKey(ch.Id))
			{
				collection.Remove(ch.Id);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Applies a flat list of deltas in order. Each delta checks its own version, so a list
		/// sorted by ascending version can be applied in one pass.
		/// </summary>
		private static void ParseMapChanges(MapChange[] mapChanges)
		{
			if (mapChanges == null || mapChanges.Length < 1)
				return;

			foreach (MapChange ch in mapChanges)
			{
				ParseMapChange(ch);
			}
		}
		
		/// <summary>
		/// Same as ParseMapChanges, but the deltas come grouped in arrays, one per dictionary
		/// entry. Null or empty groups are skipped. The dictionary keys are not used here, because
		/// each MapChange carries its own Sector.
		/// </summary>
		private static void ParseMapChangesDict(Dictionary<int, MapChange[]> mapChangesDict)
		{
			if (mapChangesDict == null || mapChangesDict.Count < 1)
				return;
			
			foreach (MapChange[] mapChanges in mapChangesDict.Values)
			{
				if (mapChanges == null || mapChanges.Length < 1)
					continue;
				
				foreach (MapChange ch in mapChanges)
				{
					ParseMapChange(ch);
				}
			}
		}
		
		/// <summary>
		/// Central delta handler, also public. It checks that the key is in range, then checks the
		/// version sequence, advances the stored version, and finally dispatches on Key to the
		/// matching collection or packed sector array. It returns true only if stored data changed.
		/// </summary>
		public static bool ParseMapChange(MapChange ch)
		{
			// Key doubles as the index into map_versions, so anything outside the array is
			// rejected before any version lookup.
			if (ch.Key < 0 || ch.Key >= map_versions.Length)
				return false;
			
			// Per-sector keys need a valid sector to find their version slot and byte array.
			if (ch.Sector < 0 && (ch.Key == change_type_map_can_build || ch.Key == change_type_map_object_id || ch.Key == change_type_map_object_type))
			{
				return false;
			}

			// Enforces a strict sequence. With a stored version of 4, a delta with version 5 is
			// applied, while version 5 again or version 6 is dropped. A dropped delta leaves the
			// version unchanged.
			if(ch.Version - 1 != getMapVersion(ch.Key, ch.Sector))
			{
				return false;
			}
			
			// The version advances before the data is touched. A delta whose sector array is
			// missing, or whose value is already equal, still consumes the version.
			setMapVersion(ch.Key, ch.Version, ch.Sector);
			
			switch (ch.Key)
			{
				case change_type_user_logins:
					return ParseStringChange(ch, user_logins);
				case change_type_user_titles:
					return ParseIntChange(ch, user_titles);
				case change_type_user_doms:
					return ParseIntChange(ch, user_doms);
				case change_type_clan_names:
					return ParseStringChange(ch, clan_names);
				case change_type_clan_leaders:
					return ParseIntChange(ch, clan_leaders);
				case change_type_city_names:
					return ParseStringChange(ch, city_names);
				case change_type_city_attacks:
					return ParseIntChange(ch, city_attacks);
				case change_type_city_captures:
					return ParseIntChange(ch, city_captures);
				case change_type_city_owners:
					return ParseIntChange(ch, city_owners);
				case change_type_city_clans:
					return ParseIntChange(ch, city_clans);
				case 10:
					return ParseIntChange(ch, city_imgs);
				case 11:
					// Buildability is packed one bit per tile, eight tiles per byte, with the most
					// significant bit first.
					if (!map_can_build.ContainsKey(ch.Sector))
						return false;
					// Id 13 gives byte 13 >> 3 = 1 and shift 7 - 5 = 2. Value is expected to be 0
					// or 1, so it lands on bit 2.
					_int1 = ch.Id >> 3;
					_int2 = 7 - (ch.Id % 8);
					_ival = ((int) ch.Value) << _int2;
					// The shifted value is compared with the masked bit from _bit_value. _bit_mask
					// clears that bit before the new value is ORed in.
					if (_ival != (map_can_build [ch.Sector] [_int1] & _bit_value [_int2]))
					{
						map_can_build [ch.Sector] [_int1] = System.Convert.ToByte((map_can_build [ch.Sector] [_int1] & _bit_mask[_int2]) | _ival);
						return true;
					}
					break;
				case 12:
					if (!map_object_type.ContainsKey(ch.Sector))
						return false;
					// Object types are packed two tiles per byte: an even tile in the high nibble,
					// an odd tile in the low nibble. Id 7 maps to byte 3, low nibble.
					_int1 = ch.Id >> 1;
					_int2 = ch.Id % 2;
					if (_int2 == 0) {
						_ival = ((int) ch.Value & change_type_npc_cities) << 4;
					}
					else {
						_ival = (int) ch.Value & change_type_npc_cities;
					}
					// _hex_value picks out the target nibble for the comparison, and _hex_mask
					// keeps the other nibble when the byte is rewritten.
					if (_ival != (map_object_type [ch.Sector] [_int1] & _hex_value[_int2]))
					{
						map_object_type [ch.Sector] [_int1] = System.Convert.ToByte((map_object_type [ch.Sector] [_int1] & _hex_mask [_int2]) | _ival);
						return true;
					}
					break;
				case 13:
					if (!map_object_id.ContainsKey(ch.Sector))
						return false;
					// Object ids take four bytes per tile, stored big-endian, so tile 5 starts at
					// byte 20. BytesToInt32 reads them back in the same order.
					_int1 = ch.Id << 2;
					_ival = (int) ch.Value;
					if (_ival != BytesToInt32(map_object_id [ch.Sector], _int1))
					{
						// The bytes are written least significant first, at offset + 3 down to
						// offset, to match BytesToInt32.
						map_object_id [ch.Sector] [_int1 + 3] = System.Convert.ToByte(_ival & 255);
						map_object_id [ch.Sector] [_int1 + 2] = System.Convert.ToByte((_ival >> 8) & 255);
						map_object_id [ch.Sector] [_int1 + 1] = System.Convert.ToByte((_ival >> 16) & 255);
						map_object_id [ch.Sector] [_int1] = System.Convert.ToByte((_ival >> 24) & 255);
						return true;
					}
					break;
				case 15:
					// Only the entry for the current user is kept, and deltas for anyone else are
					// ignored.
					if (selfUserId != ch.Id)
						return false;
					if (ch.Id == MAP_INEXISTENT_KEY)
						return false;
					
					if (ch.Value != null)
					{
						// The value is a semicolon-separated string: the first field is parsed as
						// CityId and the second as CellCoord. With fewer than two fields the delta
						// is refused, but its version has already advanced.
						string[] _city_ids = ((string) ch.Value).Split (';');
						if (_city_ids != null && _city_ids.Length > 1) 	 
						{
							NpcCity nc = new NpcCity();
							nc.CityId = int.Parse (_city_ids[0]);
							nc.CellCoord = int.Parse (_city_ids[1]);
							if (npc_cities.ContainsKey(ch.Id))
							{
								if (npc_cities [ch.Id].CityId != nc.CityId || npc_cities [ch.Id].CellCoord != nc.CellCoord)
								{
									npc_cities [ch.Id].CityId = nc.CityId;
									npc_cities [ch.Id].CellCoord = nc.CellCoord;
									return true;
								}
							}
							else
							{
								npc_cities.Add(ch.Id, nc);	
								return true;
							}
						}
						else
						{
							return false;
						}
					}
					else if (npc_cities.ContainsKey(ch.Id))
					{
						npc_cities.Remove(ch.Id);
						return true;
					}

					return false;
			}
			return false;
		}
		
		/// <summary>
		/// Reads four bytes big-endian. The bytes 1,2,3,4 give 16777216 + 131072 + 768 + 4 =
		/// 16909060.
		/// </summary>
		public static int BytesToInt32(byte[] bytes, int offset)
		{
			return bytes[offset + 3] +
				256 * bytes[offset + 2] +
					65536 * bytes[offset + 1] +
					16777216 * bytes[offset];
		}
		
		/// <summary>
		/// Makes collection mirror msg exactly. Keys absent from msg are removed, then every key in
		/// msg is added or overwritten, except the sentinel key.
		/// </summary>
		private static void ParseIntCollection(Dictionary<int, int> msg, Dictionary<int, int> collection)
		{
			// Removal keys are collected first because removing from a Dictionary while
			// enumerating its Keys throws InvalidOperationException.
			List<int> keysToRemove = new List<int>();
			
			foreach (int key in collection.Keys)
			{
				if (!msg.ContainsKey(key))
					keysToRemove.Add(key);
			}
			
			foreach (int key in keysToRemove)
			{
				collection.Remove(key);
			}
			
			foreach (int key in msg.Keys)
			{
				if (key == MAP_INEXISTENT_KEY)
				    continue;
				
				if (collection.ContainsKey(key))
				{
					if (collection [key] != msg [key])
					{
						collection [key] = msg [key];
					}
				}
				else
				{
					collection.Add(key, msg [key]);	
				}
			}
		}
		
		/// <summary>
		/// String twin of ParseIntCollection, with the same replace-all semantics.
		/// </summary>
		private static void ParseStringCollection(Dictionary<int, string> msg, Dictionary<int, string> collection)
		{
			List<int> keysToRemove = new List<int>();
			
			foreach (int key in collection.Keys)
			{
				if (!msg.ContainsKey(key))
					keysToRemove.Add(key);
			}
			
			foreach (int key in keysToRemove)
			{
				collection.Remove(key);
			}

			foreach (int key in msg.Keys)
			{
				if (key == MAP_INEXISTENT_KEY)
				    continue;
				
				if (collection.ContainsKey(key))
				{
					if (collection [key] != msg [key])
					{
						collection [key] = msg [key];
					}
				}
				else
				{
					collection.Add(key, msg [key]);	
				}
			}
		}
		
		/// <summary>
		/// Returns -1 with no instance or no server id. Otherwise it returns the first layer that
		/// still needs a full reset, checking L0_RESET, then L1_RESET, then L2_RESET, so the caller
		/// can request the earliest missing layer. 0 means ready. A negative version in
		/// map_versions counts as not loaded.
		/// </summary>
		public static int checkMapReady(bool collectionOnly = false)
		{
			if (null == instance || instance._serverId < 1)
			{
				return -1;
			}

			// The collection-only check covers logins, clan names and leaders, city names, owners
			// and clans, and NPC cities. It ignores the grid, the sectors and the other
			// dictionaries.
			if(collectionOnly)
			{
				if(map_versions[change_type_user_logins] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_clan_names] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_clan_leaders] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_names] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_owners] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_clans] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_npc_cities] < 0)
				{
					return L2_RESET;
				}

				return 0;
			}
			else
			{
				if (l0MapWidth < 1)
				{
					return L0_RESET;
				}
				if (l0MapHeight < 1)
				{
					return L0_RESET;
				}
				if (l0SectorWidth < 1)
				{
					return L0_RESET;
				}
				if (l0SectorHeight < 1)
				{
					return L0_RESET;
				}
				// The cell array must cover at least the full layer-0 grid, width times height.
				if (map_cells == null || map_cells.Length < l0MapWidth * l0MapHeight)
				{
					return L0_RESET;
				}
				
				if (l1MapWidth < 1)
				{
					return L1_RESET;
				}
				if (l1MapHeight < 1)
				{
					return L1_RESET;
				}
				if (l1SectorWidth < 1)
				{
					return L1_RESET;
				}
				if (l1SectorHeight < 1)
				{
					return L1_RESET;
				}
				if (map_sectors == null || map_sectors.Count < 1)
				{
					return L1_RESET;
				}

				if(map_versions[change_type_user_logins] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_user_doms] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_user_titles] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_clan_names] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_clan_leaders] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_names] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_attacks] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_captures] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_owners] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_clans] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_city_imgs] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_tap_center] < 0)
				{
					return L2_RESET;
				}
				if(map_versions[change_type_npc_cities] < 0)
				{
					return L2_RESET;
				}

				if (mapWidth < 1 || mapHeight < 1)
				{
					return L2_RESET;
				}

				// All three per-sector dictionaries must exist and hold at least one sector.
				if (map_can_build == null || map_can_build.Count < 1 || map_object_type == null || map_object_type.Count < 1 || map_object_id == null || map_object_id.Count < 1)
				{
					return L2_RESET;
				}
				
				return 0;
			}
		}
		
		/// <summary>
		/// ParseMapCollections ORs in sixteen distinct flags from 1 to 32768, which add up to
		/// 65535. With only those bits set, this passes once every part of layer 2 has arrived at
		/// least once.
		/// </summary>
		public static bool checkShortLayer2Ready()
		{
			return l2Ready >= 65535;
		}

		/// <summary>
		/// A flag-based check: unlike checkMapReady, it does not inspect sizes or versions.
		/// </summary>
		public static bool checkShortMapReady()
		{
			return l0Ready && l1Ready && checkShortLayer2Ready();
		}

		public static bool isL0Ready(){
			return l0Ready;
		}
		
		/// <summary>
		/// Парсит ответ сервера с новыми данными о карте.
		/// </summary>
		/// <param name="mr">MapResponse.</param>
		public static bool ParseMapResponse(MapResponseMP mr, int? serverId = null)
		{
			// A null response or an unknown Type returns false without changing state.
			if (mr == null)
				return false;

			if (mr.Type == L0_RESET)
			{
				if (mr.Info == null 
				    || mr.Info.Info == null 
				    || mr.Cells == null 
				    || mr.Cells.Length < 1)
				{
					return false;
				}
				// Rejects a response whose server id does not match the expected one: exactly one
				// side has a value, or both do and they differ. When neither side has an id, the
				// response is accepted.
				if ((serverId.HasValue ^ mr.ServerId.HasValue) || (serverId.HasValue && serverId.GetValueOrDefault() != mr.ServerId.GetValueOrDefault()))
				{
					return false;
				}
				
				l0MapWidth = mr.Info.Width;
				l0MapHeight = mr.Info.Height;
				l0SectorWidth = mr.Info.Info.Width;
				l0SectorHeight = mr.Info.Info.Height;
				
				// Map dimensions are only set when the nested info is present. Otherwise mapWidth
				// and mapHeight keep their old values.
				if(mr.Info.Info.Info != null)
				{
					mapWidth = mr.Info.Info.Info.Width;
					mapHeight = mr.Info.Info.Info.Height;
					Debug.Log(string.Format ("Map width x height: {0}x{1}", mapWidth, mapHeight));
				}
				
				map_cells = mr.Cells;

				l0Ready = true;
				Debug.Log(string.Format ("Map layer 0. {0}x{1}, {2}x{3} {4}", l0MapWidth, l0MapHeight, l0SectorWidth, l0SectorHeight, map_cells.Length));
				
				// The global map controller is initialised only after layer 0 is stored, since it
				// depends on the cell data just written.
				GlobalMapController.getInstance().Init();
				
				return true;
			}
			else if (mr.Type == L1_RESET)
			{
				if (mr.Info == null 
				    || mr.Info.Info == null 
				    || mr.Sectors == null 
				    || mr.Sectors.Count < 1)
				{
					return false;
				}
				if ((serverId.HasValue ^ mr.ServerId.HasValue) || (serverId.HasValue && serverId.GetValueOrDefault() != mr.ServerId.GetValueOrDefault()))
				{
					return false;
				}
				
				l1MapWidth = mr.Info.Width;
				l1MapHeight = mr.Info.Height;
				l1SectorWidth = mr.Info.Info.Width;
				l1SectorHeight = mr.Info.Info.Height;

				if(mr.Info.Info.Info != null)
				{
					// The map size changes only when it differs and both new sides are positive.
					// It then re-creates the per-sector version arrays for the new dimensions.
					if (mapWidth != mr.Info.Info.Info.Width || mapHeight != mr.Info.Info.Info.Height)
					{
						if (mr.Info.Info.Info.Width > 0 && mr.Info.Info.Info.Height > 0)
						{
							mapWidth = mr.Info.Info.Info.Width;
							mapHeight = mr.Info.Info.Info.Height;
							initSectorVersionArray();
						}
					}
					Debug.Log(string.Format ("Map width x height: {0}x{1}", mapWidth, mapHeight));
				}
				
				// The sector collection from the response is assigned as is, replacing the
				// previous one.
				map_sectors = mr.Sectors;

				l1Ready = true;
				Debug.Log(string.Format ("Map layer 1. {0}x{1}, {2}x{3} {4}", l1MapWidth, l1MapHeight, l1SectorWidth, l1SectorHeight, map_sectors.Count));

				return true;
			}
			else if (mr.Type == L2_RESET)
			{
				if (mr.Collections == null)
				{
					return false;
				}
				if ((serverId.HasValue ^ mr.ServerId.HasValue) || (serverId.HasValue && serverId.GetValueOrDefault() != mr.ServerId.GetValueOrDefault()))
				{
					return false;
				}
				
				// In layer 2 the overall map size comes from mr.Info itself, one level shallower
				// than in layers 0 and 1.
				if (mr.Info != null)
				{
					if (mapWidth != mr.Info.Width || mapHeight != mr.Info.Height)
					{
						if (mr.Info.Width > 0 && mr.Info.Height > 0)
						{
							mapWidth = mr.Info.Width;
							mapHeight = mr.Info.Height;
							initSectorVersionArray();
						}
					}
					Debug.Log(string.Format ("Map layer 2 (mapWidth x mapHeight). info: {0}x{1}", mapWidth, mapHeight));
				}

				// The outcome of a layer-2 response is whatever ParseMapCollections returns.
				return ParseMapCollections(mr.Collections);
			}
			return false;
		}

		/// <summary>
		/// Парсит ответ сервера с новыми данными о карте.
		/// </summary>
		/// <param name="mr">MapResponse.</param>
		public static bool ParseMapCollections(MapCollections mr)
		{
			// Each collection is replaced only when both its data and its version are present. Its
			// version and readiness flag are set together, so a later delta is checked against
			// this snapshot's version. A missing part leaves the old data, version and flag
			// untouched.
			if (mr.UserLogins != null)
			{
				if (mr.Versions.UserLogins != null)
				{
					ParseStringCollection(mr.UserLogins, user_logins);
					map_versions [change_type_user_logins] = (int)mr.Versions.UserLogins;
					l2Ready |= 1;
					Log.d(String.Format("Map layer 2. UserLogins. v{0}, {1}", map_versions [change_type_user_logins], user_logins.Count));
				}
			}
			
			if (mr.UserTitles != null)
			{
				if (mr.Versions.UserTitles != null)
				{
					ParseIntCollection(mr.UserTitles, user_titles);
					map_versions [change_type_user_titles] = (int)mr.Versions.UserTitles;
					l2Ready |= 2;
					Log.d(String.Format("Map layer 2. UserTitles. v{0}, {1}", map_versions [change_type_user_titles], user_titles.Count));
				}
			}
			
			if (mr.UserDoms != null)
			{
				if (mr.Versions.UserDoms != null)
				{
					ParseIntCollection(mr.UserDoms, user_doms);
					map_versions [change_type_user_doms] = (int)mr.Versions.UserDoms;
					l2Ready |= 4;
					Debug.Log(String.Format("Map layer 2. UserDoms. v{0}, {1}", map_versions [change_type_user_doms], user_doms.Count));
				}
			}
			
			if (mr.ClanNames != null)
			{
				if (mr.Versions.ClanNames != null)
				{
					ParseStringCollection(mr.ClanNames, clan_names);
					map_versions [change_type_clan_names] = (int)mr.Versions.ClanNames;
					l2Ready |= 8;
					Log.d(String.Format("Map layer 2. ClanNames. v{0}, {1}", map_versions [change_type_clan_names], clan_names.Count));
				}
			}
			
			if (mr.ClanLeaders != null)
			{
				if (mr.Versions.ClanLeaders != null)
				{
					ParseIntCollection(mr.ClanLeaders, clan_leaders);
					map_versions [change_type_clan_leaders] = (int)mr.Versions.ClanLeaders;
					l2Ready |= 16;
					Debug.Log(String.Format("Map layer 2. ClanLeaders. v{0}, {1}", map_versions [change_type_clan_leaders], clan_leaders.Count));
				}
			}
			
			if (mr.CityNames != null)
			{
				if (mr.Versions.CityNames != null)
				{
					ParseStringCollection(mr.CityNames, city_names);
					map_versions [change_type_city_names] = (int)mr.Versions.CityNames;
					l2Ready |= 32;
					Log.d(String.Format("Map layer 2. CityNames. v{0}, {1}", map_versions [change_type_city_names], city_names.Count));
				}
			}
			
			if (mr.CityAttacks != null)
			{
				if (mr.Versions.CityAttacks != null)
				{
					ParseIntCollection(mr.CityAttacks, city_attacks);
					map_versions [change_type_city_attacks] = (int)mr.Versions.CityAttacks;
					l2Ready |= 64;
					Log.d(String.Format("Map layer 2. CityAttacks. v{0}, {1}", map_versions [change_type_city_attacks], city_attacks.Count));
				}
			}
			
			if (mr.CityCaptures != null)
			{
				if (mr.Versions.CityCaptures != null)
				{
					ParseIntCollection(mr.CityCaptures, city_captures);
					map_versions [change_type_city_captures] = (int)mr.Versions.CityCaptures;
					l2Ready |= 128;
					Log.d(String.Format("Map layer 2. CityCaptures. v{0}, {1}", map_versions [change_type_city_captures], city_captures.Count));
				}
			}
			
			if (mr.CityOwners != null)
			{
				if (mr.Versions.CityOwners != null)
				{
					ParseIntCollection(mr.CityOwners, city_owners);
					map_versions [change_type_city_owners] = (int)mr.Versions.CityOwners;
					l2Ready |= 256;
					Log.d(String.Format("Map layer 2. CityOwners. v{0}, {1}", map_versions [change_type_city_owners], city_owners.Count));
				}
			}
			
			if (mr.CityClans != null)
			{
				if (mr.Versions.CityClans != null)
				{
					ParseIntCollection(mr.CityClans, city_clans);
					map_versions [change_type_city_clans] = (int)mr.Versions.CityClans;
					l2Ready |= 512;
					Log.d(String.Format("Map layer 2. CityClans. v{0}, {1}", map_versions [change_type_city_clans], city_clans.Count));
				}
			}
			
			if (mr.CityImgs != null)
			{
				if (mr.Versions.CityImgs != null)
				{
					ParseIntCollection(mr.CityImgs, city_imgs);
					map_versions [change_type_city_imgs] = (int)mr.Versions.CityImgs;
					l2Ready |= 1024;
					Log.d(String.Format("Map layer 2. CityImgs. v{0}, {1}", map_versions [change_type_city_imgs], city_imgs.Count));
				}
			}
			
			// Sectors are replaced one at a time, driven by the version map's keys. Each of those
			// keys must also be present in MapCanBuild, since the data is read with the indexer.
			// Empty arrays are skipped, but the readiness flag is still set.
			if (mr.MapCanBuild != null && mr.MapCanBuild.Count > 0 && mr.Versions.MapCanBuild != null && mr.Versions.MapCanBuild.Count > 0)
			{
				foreach (int key in mr.Versions.MapCanBuild.Keys)
				{
					if (mr.MapCanBuild [key].Length > 0)
					{
						map_can_build [key] = mr.MapCanBuild [key];
						setMapVersion (change_type_map_can_build, mr.Versions.MapCanBuild [key], key);
						Log.d (String.Format ("Map layer 2. MapCanBuild[{0}]. v{1}, {2}", key, getMapVersion (change_type_map_can_build, key), map_can_build [key].Length));
					}
				}
				l2Ready |= 2048;
			}

			if (mr.MapObjectType != null && mr.MapObjectType.Count > 0 && mr.Versions.MapObjectType != null && mr.Versions.MapObjectType.Count > 0)
			{
				foreach (int key in mr.Versions.MapObjectType.Keys)
				{
					if (mr.MapObjectType [key].Length > 0)
					{
						map_object_type [key] = mr.MapObjectType [key];
						setMapVersion (change_type_map_object_type, mr.Versions.MapObjectType [key], key);
						Log.d (String.Format ("Map layer 2. MapObjectType[{0}]. v{1}, {2}", key, getMapVersion (change_type_map_object_type, key), map_object_type [key].Length));
					}
				}
				l2Ready |= 4096;
			}

			if (mr.MapObjectId != null && mr.MapObjectId.Count > 0 && mr.Versions.MapObjectId != null && mr.Versions.MapObjectId.Count > 0)
			{
				foreach (int key in mr.Versions.MapObjectId.Keys)
				{
					if (mr.MapObjectId [key].Length > 0)
					{
						map_object_id [key] = mr.MapObjectId [key];
						setMapVersion (change_type_map_object_id, mr.Versions.MapObjectId [key], key);
					Log.d (String.Format ("Map layer 2. MapObjectId[{0}]. v{1}, {2}", key, getMapVersion (change_type_map_object_id, key), map_object_id [key].Length));
					}
				}
				l2Ready |= 8192;
			}

			if (mr.TapCenter != null)
			{
				if (mr.Versions.TapCenter != null)
				{
					ParseIntCollection(mr.TapCenter, tap_center);
					map_versions [change_type_tap_center] = (int)mr.Versions.TapCenter;
					l2Ready |= 16384;
					Log.d(String.Format ("Map layer 2. TapCenter. v{0}, {1}", map_versions [change_type_tap_center], tap_center.Count));
				}
			}

			if (mr.NpcCities != null)
			{
				if (mr.Versions.NpcCities != null)
				{
					// NPC cities are rebuilt from scratch, and only the current user's entry is
					// copied in, as a new NpcCity object.
					npc_cities.Clear ();
					if (mr.NpcCities.ContainsKey (selfUserId))
					{
						if (npc_cities.ContainsKey (selfUserId))
						{
							if (npc_cities [selfUserId].CityId != mr.NpcCities [selfUserId].CityId || npc_cities [selfUserId].CellCoord != mr.NpcCities [selfUserId].CellCoord)
							{
								npc_cities [selfUserId].CityId = mr.NpcCities [selfUserId].CityId;
								npc_cities [selfUserId].CellCoord = mr.NpcCities [selfUserId].CellCoord;
							}
						}
						else
						{
							NpcCity nc = new NpcCity ();
							nc.CityId = mr.NpcCities [selfUserId].CityId;
							nc.CellCoord = mr.NpcCities [selfUserId].CellCoord;
							npc_cities.Add (selfUserId, nc);
						}
					}
					map_versions [change_type_npc_cities] = (int)mr.Versions.NpcCities;
					l2Ready |= 32768;
					Log.d(String.Format ("Map layer 2. NpcCities. v{0}, {1}", map_versions [change_type_npc_cities], npc_cities.Count));
				}
			}
			
			// Deltas are applied after every snapshot has set its version, so each delta is
			// checked against the freshest baseline. Each list goes through ParseMapChange's
			// one-step version rule.
			ParseMapChanges(mr.UserLoginsChanges);
			ParseMapChanges(mr.UserTitlesChanges);
			ParseMapChanges(mr.UserDomsChanges);
			ParseMapChanges(mr.ClanNamesChanges);
			ParseMapChanges(mr.ClanLeadersChanges);
			ParseMapChanges(mr.CityNamesChanges);
			ParseMapChanges(mr.CityAttacksChanges);
			ParseMapChanges(mr.CityCapturesChanges);
			ParseMapChanges(mr.CityOwnersChanges);
			ParseMapChanges(mr.CityClansChanges);
			ParseMapChanges(mr.CityImgsChanges);
			ParseMapChangesDict(mr.MapCanBuildChanges);
			ParseMapChangesDict(mr.MapObjectTypeChanges);
			ParseMapChangesDict(mr.MapObjectIdChanges);
			ParseMapChanges(mr.NpcCitiesChanges);
			// Always true once reached, whether or not anything was applied.
			return true;
		}
		
		/// <summary>
		/// Sectors are numbered row by row, 101 tiles per side. With mapWidth 250 there are 3
		/// sectors per row, so (205, 120) falls in sector 1 * 3 + 2 = 5. sectorsXNum is computed
		/// only once.
		/// </summary>
		public static int getSectorNumByCoords(int xCoord, int yCoord)
		{
			if (sectorsXNum == 0)
			{
				sectorsXNum = Mathf.CeilToInt (mapWidth / 101f);
			}
			return Mathf.FloorToInt (yCoord / 101f) * sectorsXNum + Mathf.FloorToInt (xCoord / 101f);
		}
		
		/// <summary>
		/// Gives the tile's row-major index inside its sector, using each coordinate's remainder
		/// modulo SECTOR_SIZE.
		/// </summary>
		public static int getTileCoordInSector(int xCoord, int yCoord)
		{
			return (yCoord % SECTOR_SIZE) * SECTOR_SIZE + (xCoord % SECTOR_SIZE);
		}
		
		/// <summary>
		/// Global keys read map_versions by index. The three per-sector keys read their own array
		/// at sectorNum. Any out-of-range or missing case gives MAP_VERSION_UNINITIALIZED.
		/// </summary>
		public static int getMapVersion(int type, int sectorNum = 0)
		{
			if (type >= 0 
				&& type != change_type_map_can_build 
			    && type != change_type_map_object_id 
			    && type != change_type_map_object_type 
			    && map_versions.Length > type)
			{
				return map_versions [type];
			}
			else if (type == change_type_map_can_build 
			         && sectorNum >= 0 
			         && map_can_build_versions != null
			         && map_can_build_versions.Length > sectorNum)
			{
				return map_can_build_versions [sectorNum];
			}
			else if (type == change_type_map_object_type 
			         && sectorNum >= 0 
			         && map_object_type_versions != null
			         && map_object_type_versions.Length > sectorNum)
			{
				return map_object_type_versions [sectorNum];
			}
			else if (type == change_type_map_object_id 
			         && sectorNum >= 0 
			         && map_object_id_versions != null
			         && map_object_id_versions.Length > sectorNum)
			{
				return map_object_id_versions [sectorNum];
			}

			return MAP_VERSION_UNINITIALIZED;
		}
		
		/// <summary>
		/// Checks a single tile, (dx, dy). It returns dy * 10000 + dx only when the tile holds a
		/// city whose state equals s, the city passes the state-specific filters, it is not in the
		/// player's clan, and QuestHelper has no record of helping it for this quest. Otherwise it
		/// returns 0; for example, (37, 512) gives 5120037.
		/// </summary>
		public static int getCoordsByType(int s, int dx, int dy, int ft = 0, int questId = 0)
		{
			//check bounds
			if (dx < 0 || dy < 0 || dx >= mapWidth || dy >= mapHeight)
				return 0;
			
			// get cities
			int cityId = 0;
			
			//find out any city
			cityId = getObjectIdByCoords (dx, dy);
			
			// getObjectIdByCoords gives 0 or less when no city is on the tile.
			if (cityId <= 0) // not city
			{		
				return 0;
			}
			
			// check city state 
			int cityState = getCityStateByCityId (cityId);
			if (cityState != s)
			{
				return 0;
			}
			
			// exclude our clan cities
			int clan_id = 0;
			// The clan is looked up through the city owner. A city with no owner keeps clan_id 0,
			// so it never matches a non-zero selfClanId.
			int user_id = city_owners.ContainsKey (cityId) ? city_owners [cityId] : 0;
			
			if (user_id > 0)
			{
				ClanMember cl = ClanHelper.getClanMemberByUserId (user_id);
				if (cl.Id > 0)
				{
					clan_id = cl.ClanId;
				}
			}
			
			//for event and farm cities - need to check the RType
			if (s == 5)
			{
				if (city_imgs.ContainsKey(cityId))
				{
					// The low byte of the city image selects the resource point entry. That key
					// must exist in resourcePointsDict, since it is read with the indexer.
					int ftype = city_imgs[cityId] % 256;
					ResourcePoints rp = GameStateStatic.resourcePointsDict[ftype];
					//event city item, need to look for the corresponding fTypes in the quest.
					if (ft > 0 && rp.FType != ft)
					{
						if(clan_id != selfClanId || selfClanId == 0)
						{
							return 0;
						}
					}
				}
				else
				{
					return 0;
				}
			}
			
			//if this is quest for defending- false
			if (s == 1)
			{
				// For state 1, an owner whose user_doms value is 1, 2 or 6 excludes the city.
				// Users without an entry count as 0.
				int rType = (user_doms.ContainsKey(user_id)) ? user_doms[user_id] : 0;
				if (rType == 1 || rType == 6 || rType == 2)
				{
					return 0;
				}
			}
			
			// The city is rejected when it belongs to the player's own clan. If the player has no
			// clan, every city passes this test.
			if (selfClanId == 0 || clan_id != selfClanId)
			{		//  NOT OUR CITY!!!!!
				//check if previously as a quest
				if(!QuestHelper.didAlreadyHelp(questId, cityId, user_id))
				{
					return dy * 10000 + dx;
				}
			}
			
			return 0;
		}
		
		/// <summary>
		/// Searches outward from myCoords in square rings of growing size, from 1 up to 29, walking
		/// each ring's four sides. It returns the first non-zero result from getCoordsByType, or 0
		/// if nothing is found.
		/// </summary>
		public static int getNearestCoordsForQuestHelp(int myCoords, int state, int ftype, int questId)
		{
			// The packed value is split by 10000: the remainder goes to cy and the quotient to cx.
			// These are then passed to getCoordsByType as shown in each loop.
			int cy = myCoords % 10000;
			int cx = myCoords / 10000;
			
			int range = 1;
			int res_coords = 0;
			
			for (; range < 30; range++)
			{
				for (int i = cy - range; i <= cy + range; i++)
				{ // bottom left to right	
					res_coords = getCoordsByType(state, i, cx + range, ftype, questId);
					if (res_coords > 0)
						return res_coords;
				}		
				for (int i = cx + range - 1; i >= cx - range; i--)
				{ // right to top
					res_coords = getCoordsByType(state, cy + range, i, ftype, questId);
					if (res_coords > 0)
						return res_coords;
				}
				
				for (int i = cy + range - 1; i >= cy - range; i--)
				{ // topright to topleft	
					res_coords = getCoordsByType(state, i, cx - range, ftype, questId);
					if (res_coords > 0)
						return res_coords;
				}
				
				// The last side starts and stops one step inside the ring, so the corners already
				// visited by the first and third loops are not checked again.
				for (int i = cx - range + 1; i <= cx + range - 1; i++)
				{
					res_coords = getCoordsByType(state, cy - range, i, ftype, questId);
					if (res_coords > 0)
						return res_coords;
				}
			}
			
			return res_coords;
		}
		
		/// <summary>
		/// Reads the nibble that ParseMapChange writes: the high half for an even tile, the low
		/// half for an odd one. The result is masked with change_type_npc_cities. A missing sector
		/// or an out-of-range tile gives 0.
		/// </summary>
		public static int getObjectTypeBySectorCoords(int sectorNum, int tileNum)
		{
			int offset = tileNum / 2;
			return (map_object_type.ContainsKey(sectorNum) && map_object_type [sectorNum].Length > offset ? map_object_type [sectorNum] [offset] >> (tileNum % 2 == 1 ? 0 : 4) & change_type_npc_cities : 0);
		}
		
		/// <summary>
		/// Tile 13 reads byte 1 with mask 1 &lt;&lt; 2 = 4. A missing sector or an out-of-range
		/// tile gives false.
		/// </summary>
		public static bool getCanBuildBySectorCoords(int sectorNum, int tileNum)
		{
			int i = tileNum / 8;
			return (map_can_build.ContainsKey(sectorNum) && map_can_build [sectorNum].Length > i ? 0 != (map_can_build [sectorNum] [i] & (1 << (7 - (tileNum % 8)))) : false);
		}
		
		/// <summary>
		/// Needs all four bytes, from offset to offset + 3, to be inside the array. Otherwise it
		/// gives 0.
		/// </summary>
		public static int getObjectIdBySectorCoords(int sectorNum, int tileNum)
		{
			int offset = (tileNum * 4);
			return (map_object_id.ContainsKey(sectorNum) && map_object_id[sectorNum].Length > offset + 3) ? BytesToInt32(map_object_id[sectorNum], offset) : 0;
		}
		
		/// <summary>
		/// Splits the city image into a base, cityImg / 256, and a parameter, the low byte. For
		/// example 773 gives base 3 and parameter 5, so the result is 2. The base selects the
		/// state, and for bases 3 and 6 the parameter being above zero picks between two results.
		/// </summary>
		public static int getCityStateByCityId(int cityId)
		{
			if (city_imgs.ContainsKey(cityId))
			{
				int cityImg = city_imgs [cityId];
				int cityBase = Mathf.FloorToInt ((float)(cityImg / 256));
				int cityExtParam = cityImg % 256;
				switch (cityBase)
				{
					case 1:
					case 2:
					case 4:
						// simple city, royal city
						return 1;
					case 3:
						// fortress
						return cityExtParam > 0 ? 2 : 3;
					case 5: // event city
						return 5;
					case 6:
						// farm
						return cityExtParam > 0 ? change_type_map_can_build : change_type_map_object_type; // upgraded farm : usual farm
					case 7:
						// dungeon
						return change_type_city_imgs;
					case 8:
						// Ancient ruins
						return 8;
					case 9:
						// Mines
						return 4;
				}
			}
			// Cities without an image entry, or with a base outside the listed cases, give 0.
			// getCoordsByType then treats that 0 as a state like any other value of s.
			return 0;
		}
	}
}
