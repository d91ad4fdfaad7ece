// Stand-in game server (the real one is not rebuilt here): its store, read once at start from the data file
// beside it (server-data.json). It holds the static tables, each playable player's rows sent at login, other
// players' rows, the pushes and request answers it sends, and how getters, data sources and ratings select
// rows. It changes nothing while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using com.synelix.proto;
using dalbelix.data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public class Store {
		public const string FileName = "server-data.json";

		static readonly Regex relativeTime = new Regex(@"^now([+-]\d+)?$");

		public readonly JObject data;
		public readonly int serverId;
		public readonly int wrapperId;
		public readonly int staticVersion;
		public readonly int pingSeconds;
		public readonly JObject staticTables;
		/// <summary>
		/// The playable players' login rows: "login" (the first), then each of "players".
		/// </summary>
		public readonly List<JObject> players;
		readonly JObject others;

		/// <summary>
		/// Reads the file; values "now", "now+N", "now-N" become Unix seconds of the clock, N seconds from
		/// now, so the rows' timestamps are in the clock get_time reports.
		/// </summary>
		public Store(string path, double now) {
			data = JObject.Parse(File.ReadAllText(path));
			foreach (JValue v in data.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList()) {
				Match m = relativeTime.Match((string)v.Value);
				if (m.Success)
					v.Replace(new JValue((long)Math.Floor(now) + (m.Groups[1].Success ? long.Parse(m.Groups[1].Value) : 0)));
			}
			JObject server = (JObject)data["server"];
			serverId = (int)server["id"];
			wrapperId = (int)server["wrapper_id"];
			staticVersion = (int)server["static_version"];
			pingSeconds = (int)server["ping_seconds"];
			staticTables = (JObject)data["static"];
			players = new[] { (JObject)data["login"] }.Concat((data["players"] as JArray ?? new JArray()).Cast<JObject>()).ToList();
			others = (JObject)data["others"];
			// A report's body is a UserReportRecord, written here as JSON and sent as its protobuf bytes. Its
			// lists are replaced, not filled through their getters, so that their _has flags are set.
			JsonSerializer reports = JsonSerializer.Create(new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
			foreach (JProperty rows in data.Descendants().OfType<JProperty>().Where(p => p.Name == "BinaryUserReport").ToList()) {
				foreach (JObject report in rows.Value.OfType<JObject>().Where(r => r["Body"] is JObject))
					report["Body"] = new JArray(report["Body"].ToObject<UserReportRecord>(reports).toByteArray().Cast<object>().ToArray());
			}
		}

		/// <summary>
		/// The player whose login is the token's subject; the first player for any other.
		/// </summary>
		public JObject Player(string sub) {
			return players.FirstOrDefault(p => (string)UserOf(p)["Login"] == sub) ?? players[0];
		}

		public static JObject UserOf(JObject player) {
			return (JObject)player["User"][0];
		}

		/// <summary>
		/// The rows of one source, all players' and the others'.
		/// </summary>
		public IEnumerable<JObject> Rows(DALBELIXDataSources source) {
			string field = Tables.FieldOf(source);
			return players.Concat(new[] { others }).SelectMany(p => p[field] as JArray ?? new JArray()).Cast<JObject>();
		}

		/// <summary>
		/// Rows sent as changes: each is the stored row with the same Id with the given fields set, or the
		/// given row where none is stored.
		/// </summary>
		public JArray Changed(DALBELIXDataSources source, JArray rows) {
			return new JArray(rows.Cast<JObject>().Select(r => {
				JObject stored = Rows(source).FirstOrDefault(s => r["Id"] != null && (int?)s["Id"] == (int)r["Id"]);
				if (stored == null)
					return r;
				JObject row = (JObject)stored.DeepClone();
				row.Merge(r, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
				return row;
			}));
		}

		public IEnumerable<JObject> StaticRows(string table) {
			return (staticTables[table] as JArray ?? new JArray()).Cast<JObject>();
		}

		/// <summary>
		/// get_data_source: the rows whose key (Id, or the field the data file names for the source, as
		/// ClanId for ClanMember) is one of ids.
		/// </summary>
		public JArray ByKeys(DALBELIXDataSources source, IEnumerable<int> ids) {
			string key = (string)data["data_source_keys"][source.ToString()] ?? "Id";
			return new JArray(Rows(source).Where(r => ids.Contains((int?)r[key] ?? 0)));
		}

		/// <summary>
		/// A getter from the data file: a source and the fields its params are compared with, in order.
		/// A field "A>Table.B" compares field B of the static Table row whose Id is the row's A.
		/// </summary>
		public bool Getter(string name, int[] args, out DALBELIXDataSources source, out JArray rows) {
			JObject getter = data["getters"][name] as JObject;
			source = DALBELIXDataSources.None;
			rows = null;
			if (getter == null)
				return false;
			source = (DALBELIXDataSources)Enum.Parse(typeof(DALBELIXDataSources), (string)getter["source"]);
			string[] fields = getter["fields"].ToObject<string[]>();
			rows = new JArray(Rows(source).Where(r => fields.Select((f, i) => i < args.Length && value(r, f) == args[i]).All(b => b)));
			return true;
		}

		int value(JObject row, string field) {
			string[] join = field.Split('>');
			int v = (int?)row[join[0]] ?? 0;
			if (join.Length == 1)
				return v;
			string[] target = join[1].Split('.');
			JObject other = StaticRows(target[0]).FirstOrDefault(r => (int?)r["Id"] == v);
			return other == null ? 0 : (int?)other[target[1]] ?? 0;
		}

		/// <summary>
		/// get_messages: 0 the mails of ids, 1 the reports of ids, 2 the mails between two users older
		/// than the first param's (all of them for 0).
		/// </summary>
		public JArray Messages(int kind, List<int> p, out DALBELIXDataSources source) {
			source = kind == 1 ? DALBELIXDataSources.BinaryUserReport : DALBELIXDataSources.Mail;
			if (kind != 2)
				return ByKeys(source, p);
			int last = p.Count > 0 ? p[0] : 0, a = p.Count > 1 ? p[1] : 0, b = p.Count > 2 ? p[2] : 0;
			return new JArray(Rows(source).Where(r => (last == 0 || (int)r["Id"] < last)
				&& new HashSet<int> { (int?)r["SenderId"] ?? 0, (int?)r["ReceiverId"] ?? 0 }.SetEquals(new[] { a, b })));
		}

		/// <summary>
		/// get_rating: the records of the users (or clans) ordered by the field the data file names for the
		/// type; the pages asked for, of pageSize records each, then a page with the player's own record.
		/// CurrentPosition is the player's place from 0.
		/// </summary>
		public JObject Rating(int type, int pageSize, int[] pages, JObject user) {
			JObject spec = (JObject)(data["ratings"][type.ToString()] ?? data["ratings"]["0"]);
			bool clans = (string)spec["source"] == "Clan";
			string field = (string)spec["field"];
			Dictionary<int, JObject> users = Rows(DALBELIXDataSources.User).ToDictionary(u => (int)u["Id"]);
			Dictionary<int, JObject> clanRows = Rows(DALBELIXDataSources.Clan).ToDictionary(c => (int)c["Id"]);
			List<JObject> records = (clans ? clanRows.Values : users.Values)
				.OrderByDescending(r => (long?)r[field] ?? 0)
				.Select(r => {
					JObject user = clans ? (users.ContainsKey((int?)r["Leader"] ?? 0) ? users[(int)r["Leader"]] : new JObject()) : r;
					JObject clan = clans ? r : (clanRows.ContainsKey((int?)r["ClanId"] ?? 0) ? clanRows[(int)r["ClanId"]] : new JObject());
					return new JObject {
						{ "UserId", user["Id"] ?? 0 }, { "UserName", user["Login"] ?? "" },
						{ "ClanId", clan["Id"] ?? 0 }, { "ClanName", clan["Name"] ?? "" },
						// Negated: the client shows -RatingValue.
						{ "RatingValue", -((long?)r[field] ?? 0) }
					};
				}).ToList();
			int own = clans ? (int?)user["ClanId"] ?? 0 : (int)user["Id"];
			int position = records.FindIndex(r => (int)r[clans ? "ClanId" : "UserId"] == own);
			JArray pageList = new JArray();
			foreach (int page in pages ?? new[] { Math.Max(position, 0) / Math.Max(pageSize, 1) })
				pageList.Add(new JObject { { "PageId", page }, { "Records", new JArray(records.Skip(page * pageSize).Take(pageSize)) } });
			if (position >= 0)
				pageList.Add(new JObject { { "PageId", position + 1 }, { "Records", new JArray(records[position]) } });
			// A player not in the list (a clan rating without a clan) is placed after its end.
			return new JObject { { "CurrentPosition", position >= 0 ? position : records.Count }, { "Pages", pageList } };
		}
	}
}
