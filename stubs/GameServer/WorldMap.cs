// Stand-in game server (the real one is not rebuilt here): the small world map of its data file as the
// client's map layer 2 (MapCollections): the names, owners and images of the cities in the store (the
// player's, its neighbours', fields and monsters are all City rows) and, per sector of 101 x 101 tiles,
// what stands on each tile; and one name of it as the change that sets it.
using System.Collections.Generic;
using System.Linq;
using dalbelix.data;
using dalbelix.data.model;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public static class WorldMap {
		public const int SectorSize = 101;
		const int ObjectNone = 1, ObjectCity = 2;
		/// <summary>
		/// City image: kind * 256 + extra; kind 1 is a plain city.
		/// </summary>
		const int PlainCityImage = 256;

		/// <summary>
		/// The map name collections a data source request asks for, with the client's change key of each.
		/// </summary>
		public static readonly Dictionary<DALBELIXDataSources, int> NameKeys = new Dictionary<DALBELIXDataSources, int> {
			{ DALBELIXDataSources.UserLogins, GameState.change_type_user_logins },
			{ DALBELIXDataSources.UserTitles, GameState.change_type_user_titles },
			{ DALBELIXDataSources.CityNames, GameState.change_type_city_names }
		};

		/// <summary>
		/// The change that sets one name as the collections give it: a user's login or title, a map city's
		/// name; no value (the name removed) for an id the map does not have.
		/// </summary>
		public static MapChange NameChange(Store store, DALBELIXDataSources source, int id, int version) {
			object value = null;
			if (source == DALBELIXDataSources.CityNames) {
				JObject city = store.Rows(DALBELIXDataSources.City).FirstOrDefault(k => (int)k["Id"] == id && (int?)k["CellCoordinates"] > 0);
				if (city != null)
					value = (string)city["Name"] ?? "";
			}
			else {
				JObject user = store.Rows(DALBELIXDataSources.User).FirstOrDefault(u => (int)u["Id"] == id);
				if (user != null)
					value = source == DALBELIXDataSources.UserLogins ? (object)((string)user["Login"] ?? "") : (int?)user["Title"] ?? 0;
			}
			return new MapChange { Key = NameKeys[source], Version = version, Id = id, Value = value };
		}

		/// <summary>
		/// The collections with their versions; of the sectors, those the request names (all when it
		/// names none).
		/// </summary>
		public static MapCollections Collections(Store store, MapVersionsMP request) {
			JObject map = (JObject)store.data["map"];
			int version = (int)map["version"], width = (int)map["width"], height = (int)map["height"];
			int sectorsX = (width + SectorSize - 1) / SectorSize, sectorsY = (height + SectorSize - 1) / SectorSize;
			List<JObject> cities = store.Rows(DALBELIXDataSources.City).Where(c => (int?)c["CellCoordinates"] > 0).ToList();
			Dictionary<int, JObject> users = store.Rows(DALBELIXDataSources.User).ToDictionary(u => (int)u["Id"]);
			List<JObject> clans = store.Rows(DALBELIXDataSources.Clan).ToList();
			JObject images = (JObject)map["images"];

			MapCollections c = new MapCollections();
			c.UserLogins = users.Values.ToDictionary(u => (int)u["Id"], u => (string)u["Login"] ?? "");
			c.UserTitles = users.Values.ToDictionary(u => (int)u["Id"], u => (int?)u["Title"] ?? 0);
			c.UserDoms = new Dictionary<int, int>();
			c.ClanNames = clans.ToDictionary(k => (int)k["Id"], k => (string)k["Name"] ?? "");
			c.ClanLeaders = clans.ToDictionary(k => (int)k["Id"], k => (int?)k["Leader"] ?? 0);
			c.CityNames = cities.ToDictionary(k => (int)k["Id"], k => (string)k["Name"] ?? "");
			c.CityAttacks = new Dictionary<int, int>();
			c.CityCaptures = new Dictionary<int, int>();
			c.CityOwners = cities.Where(k => (int?)k["UserId"] > 0).ToDictionary(k => (int)k["Id"], k => (int)k["UserId"]);
			c.CityClans = cities.Where(k => users.ContainsKey((int?)k["UserId"] ?? 0) && (int?)users[(int)k["UserId"]]["ClanId"] > 0)
				.ToDictionary(k => (int)k["Id"], k => (int)users[(int)k["UserId"]]["ClanId"]);
			c.CityImgs = cities.ToDictionary(k => (int)k["Id"], k => (int?)images[(string)k["Id"]] ?? PlainCityImage);
			c.TapCenter = new Dictionary<int, int>();
			c.NpcCities = new Dictionary<int, NpcCity>();

			IEnumerable<int> sectors = request != null && request.MapCanBuild != null && request.MapCanBuild.Count > 0
				? request.MapCanBuild.Keys.Where(s => s >= 0 && s < sectorsX * sectorsY)
				: Enumerable.Range(0, sectorsX * sectorsY);
			c.MapCanBuild = new Dictionary<int, byte[]>();
			c.MapObjectType = new Dictionary<int, byte[]>();
			c.MapObjectId = new Dictionary<int, byte[]>();
			foreach (int s in sectors)
				sector(s, sectorsX, cities, c);

			c.Versions = new MapVersionsMP {
				UserLogins = version, UserTitles = version, UserDoms = version, ClanNames = version, ClanLeaders = version,
				CityNames = version, CityAttacks = version, CityCaptures = version, CityOwners = version, CityClans = version,
				CityImgs = version, TapCenter = version, NpcCities = version,
				MapCanBuild = c.MapCanBuild.Keys.ToDictionary(s => s, s => version),
				MapObjectType = c.MapObjectType.Keys.ToDictionary(s => s, s => version),
				MapObjectId = c.MapObjectId.Keys.ToDictionary(s => s, s => version)
			};
			return c;
		}

		/// <summary>
		/// Tiles row by row: object types two to a byte (even tile in the high half), object ids four
		/// bytes each, high byte first, and a can-build bit each (first tile in the top bit) for the free
		/// tiles.
		/// </summary>
		static void sector(int s, int sectorsX, List<JObject> cities, MapCollections c) {
			int tiles = SectorSize * SectorSize;
			byte[] types = new byte[(tiles + 1) / 2], ids = new byte[tiles * 4], canBuild = new byte[(tiles + 7) / 8];
			for (int t = 0; t < tiles; t++) {
				types[t / 2] |= (byte)(ObjectNone << (t % 2 == 1 ? 0 : 4));
				canBuild[t / 8] |= (byte)(1 << (7 - t % 8));
			}
			foreach (JObject city in cities) {
				int cell = (int)city["CellCoordinates"], x = cell % 10000, y = cell / 10000;
				if ((y / SectorSize) * sectorsX + x / SectorSize != s)
					continue;
				int t = (y % SectorSize) * SectorSize + x % SectorSize, id = (int)city["Id"];
				types[t / 2] = (byte)(types[t / 2] & (t % 2 == 1 ? 0xF0 : 0x0F) | ObjectCity << (t % 2 == 1 ? 0 : 4));
				canBuild[t / 8] &= (byte)~(1 << (7 - t % 8));
				for (int i = 0; i < 4; i++)
					ids[t * 4 + i] = (byte)(id >> (24 - 8 * i));
			}
			c.MapCanBuild[s] = canBuild;
			c.MapObjectType[s] = types;
			c.MapObjectId[s] = ids;
		}
	}
}
