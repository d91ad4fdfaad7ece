// Stand-in game server (the real one is not rebuilt here): one client connection, of the player the login
// token names. It answers the handshake, pings, acks every emit that carries a call id, and answers each
// request on its own event, emitting only events the client listens to (its "state" list, or the token's
// client_listeners). Wrapper requests are printed and answered as done, or with the data file's answer for
// their id; a chat line is relayed to its channel. Once logged in, the player gets the data file's pushes.
// Nothing in the store changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using com.synelix.feudals2;
using dalbelix.communication;
using dalbelix.communication.scclient;
using dalbelix.data;
using dalbelix.data.model;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public class Session {
		/// <summary>
		/// The request that sends a chat line: [text in URL-safe Base64, clan id (0 for the common chat)].
		/// </summary>
		const int ChatSend = 240;

		readonly Server server;
		readonly Store store;
		readonly WebSocket socket;
		readonly string id;
		readonly SemaphoreSlim sending = new SemaphoreSlim(1, 1);
		HashSet<string> listening = new HashSet<string>();
		string requested;
		bool authenticated;
		CancellationToken stopped;
		/// <summary>
		/// The login rows of the session's player; null before the handshake.
		/// </summary>
		public JObject player;
		/// <summary>
		/// The version of each map name collection the client holds, as this session sent it.
		/// </summary>
		readonly Dictionary<int, int> mapVersions = new Dictionary<int, int>();

		public Session(Server server, WebSocket socket, string id) {
			this.server = server;
			this.store = server.store;
			this.socket = socket;
			this.id = id;
		}

		public async Task Run(CancellationToken stop) {
			stopped = stop;
			_ = ping(stop);
			byte[] buffer = new byte[64 * 1024];
			try {
				while (socket.State == WebSocketState.Open && !stop.IsCancellationRequested) {
					MemoryStream frame = new MemoryStream();
					WebSocketReceiveResult r;
					do {
						r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), stop);
						frame.Write(buffer, 0, r.Count);
					} while (!r.EndOfMessage && r.MessageType != WebSocketMessageType.Close);
					if (r.MessageType == WebSocketMessageType.Close) {
						await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
						break;
					}
					if (r.MessageType != WebSocketMessageType.Binary) {
						server.Log("{0}: text frame ignored", id);
						continue;
					}
					ClientMessage m = null;
					try {
						m = Wire.Read(frame.ToArray());
					}
					catch (Exception e) {
						server.Log("{0}: unreadable frame: {1}", id, e.Message);
					}
					try {
						if (m != null)
							await handle(m);
					}
					catch (Exception e) when (!(e is WebSocketException)) {
						server.Log("{0}: {1} not answered: {2}", id, Wire.EventName(m.eventId), e.Message);
					}
				}
			}
			catch (Exception e) when (e is WebSocketException || e is OperationCanceledException) {
			}
			server.Forget(this);
			server.Log("{0} disconnected", id);
		}

		async Task ping(CancellationToken stop) {
			try {
				while (socket.State == WebSocketState.Open) {
					await Task.Delay(store.pingSeconds * 1000, stop);
					await send(Wire.Ping());
				}
			}
			catch (Exception e) when (e is WebSocketException || e is OperationCanceledException) {
			}
		}

		async Task send(byte[] frame) {
			await sending.WaitAsync();
			try {
				if (socket.State == WebSocketState.Open)
					await socket.SendAsync(new ArraySegment<byte>(frame), WebSocketMessageType.Binary, true, CancellationToken.None);
			}
			finally {
				sending.Release();
			}
		}

		/// <summary>
		/// Emits on an event the client listens to, or on the one it has just sent a request on (the
		/// client switches an event on before it emits on it; after a reconnect its "state" follows its
		/// first request); otherwise the message is dropped.
		/// </summary>
		Task emit(string eventName, int typeId, byte[] payload) {
			if (!listening.Contains(eventName) && eventName != requested) {
				server.Log("{0}: not listening to {1}, dropped", id, eventName);
				return Task.CompletedTask;
			}
			return send(Wire.EmitFrame(eventName, typeId, payload));
		}

		Task ack(int cid, string error) {
			return send(Wire.AckFrame(cid, Wire.TError, error == null ? Wire.Nil() : Wire.Error(error)));
		}

		async Task handle(ClientMessage m) {
			// Pongs, the client's acks and channel subscriptions (no channel is used) need no answer.
			if (m.code != Wire.Emit)
				return;
			if (m.eventId == Wire.Handshake) {
				await handshake(m);
				return;
			}
			string name = Wire.EventName(m.eventId);
			string error = null;
			if (!authenticated)
				error = "not authenticated";
			else if (name == "wrapper" && m.cid != Wire.Unset) {
				// The request is acked before its answer, which frees its place in the client's queue.
				await ack(m.cid, null);
				m.cid = Wire.Unset;
			}
			if (error == null && !await answer(name, m.payload)) {
				error = "unsupported";
				server.Log("{0}: {1} ({2}) not answered", id, name ?? m.eventId.ToString(), m.payload);
			}
			if (m.cid != Wire.Unset)
				await ack(m.cid, error);
		}

		/// <summary>
		/// The token (JSON, or a web token whose middle part is JSON in URL-safe Base64) must be a PlayMode
		/// token of this server with a wrapper id, or a Login token, which is answered with a PlayMode
		/// token by #setAuthToken.
		/// </summary>
		async Task handshake(ClientMessage m) {
			JObject token = readToken(m.payload as string);
			SessionTokenType type = token != null ? (SessionTokenType)((int?)token["token_type"] ?? 0) : SessionTokenType.Empty;
			authenticated = type == SessionTokenType.Login
				|| type == SessionTokenType.PlayMode && (int?)token["server_id"] == store.serverId && (int?)token["wrapper_id"] >= 1;
			if (authenticated)
				player = store.Player((string)token["sub"]);
			server.Log("{0}: handshake with {1} token, authenticated: {2}", id, type, authenticated);
			// The token names the events the client listened to when it was given.
			if (token != null && token["client_listeners"] is JArray)
				listening = new HashSet<string>(token["client_listeners"].ToObject<string[]>());
			if (m.cid != Wire.Unset)
				await send(Wire.AckFrame(m.cid, Wire.THandshake, Wire.HandshakeAnswer(id, authenticated)));
			if (authenticated && type == SessionTokenType.Login) {
				token["token_type"] = (int)SessionTokenType.PlayMode;
				token["server_id"] = store.serverId;
				token["wrapper_id"] = store.wrapperId;
				token["global_id"] = Store.UserOf(player)["GlobalId"];
				token["local_id"] = Store.UserOf(player)["Id"];
				token.Remove("exp");
				await send(Wire.SystemFrame("#setAuthToken", Wire.TString, Wire.Str(token.ToString(Newtonsoft.Json.Formatting.None))));
			}
		}

		static JObject readToken(string text) {
			if (string.IsNullOrEmpty(text))
				return null;
			try {
				if (text[0] != '{') {
					string[] parts = text.Split('.');
					if (parts.Length != 3)
						return null;
					string s = parts[1].Replace('-', '+').Replace('_', '/');
					text = Encoding.UTF8.GetString(Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '=')));
				}
				return JObject.Parse(text);
			}
			catch (Exception e) when (e is FormatException || e is Newtonsoft.Json.JsonException) {
				return null;
			}
		}

		/// <summary>
		/// False for a request it has no answer for.
		/// </summary>
		async Task<bool> answer(string name, object payload) {
			ScDataIntArray ints = payload as ScDataIntArray;
			requested = name;
			switch (name) {
				case "state":
					listening = new HashSet<string>(((ScDataStringArray)payload).param);
					return true;
				case "get_time":
					ScDataDoubleArray time = (ScDataDoubleArray)payload;
					await emit(name, Wire.TDoubleArray, Wire.DoubleArray(time.id, time.param.FirstOrDefault(), Server.Now()));
					return true;
				case "get_static":
					await emit(name, Wire.TStatic, Tables.Static(store.staticTables, store.staticVersion));
					return true;
				case "get_login":
					await emit(name, Wire.TIntArray, Wire.IntArray(ints.id, (int)Store.UserOf(player)["GlobalId"], store.serverId, (int)Store.UserOf(player)["Id"]));
					return true;
				case "get_login_data":
					// The count, one DynamicData per source of the player's rows, then the end marker; the chat's
					// rows are those of the player's channels: the common chat's and the clan's, whoever sent them.
					JObject login = (JObject)player.DeepClone();
					string chatField = Tables.FieldOf(DALBELIXDataSources.ChatMessageRedis);
					login[chatField] = new JArray(store.Rows(DALBELIXDataSources.ChatMessageRedis).Where(r => (int)r["ClanId"] == 0 || (int)r["ClanId"] == ((int?)Store.UserOf(player)["ClanId"] ?? 0)));
					await emit(name, Wire.TIntArray, Wire.IntArray(1, login.Count));
					foreach (JProperty p in login.Properties())
						await emit(name, Wire.TDynamic, Tables.Dynamic(Tables.SourceOf(p.Name), p.Value));
					await emit(name, Wire.TIntArray, Wire.IntArray(0, 0));
					return true;
				case "logged_in":
					_ = push(stopped);
					return true;
				case "get_data_source":
					DALBELIXDataSources source = (DALBELIXDataSources)ints.id;
					// A map name comes as the change that sets it, one per id asked, in the collection's next version.
					int key;
					if (WorldMap.NameKeys.TryGetValue(source, out key)) {
						foreach (int nameId in ints.param) {
							mapVersions[key] = (mapVersions.ContainsKey(key) ? mapVersions[key] : 0) + 1;
							await emit(name, Wire.TMapChange, Wire.MapChange(WorldMap.NameChange(store, source, nameId, mapVersions[key])));
						}
					}
					else
						await emit(name, Wire.TDynamic, Tables.Dynamic(source, store.ByKeys(source, ints.param)));
					return true;
				case "getter":
					DalbelixDatabaseGetter getter = (DalbelixDatabaseGetter)payload;
					DALBELIXDataSources getterSource;
					JArray rows;
					if (!store.Getter(getter.GetterName, getter.Params ?? new int[0], out getterSource, out rows))
						return false;
					await emit(name, Wire.TDynamic, Tables.Dynamic(getterSource, rows));
					return true;
				case "get_messages":
					DALBELIXDataSources messages;
					JArray found = store.Messages(ints.id, ints.param, out messages);
					await emit(name, Wire.TDynamic, Tables.Dynamic(messages, found));
					return true;
				case "enter_map":
					await emit(name, Wire.TDynamic, Tables.Dynamic(DALBELIXDataSources.City,
						new JArray(store.Rows(DALBELIXDataSources.City).Where(c => (int?)c["CellCoordinates"] > 0))));
					return true;
				case "leave_map":
					await emit(name, Wire.TData, Wire.Data(0));
					return true;
				case "sync_map":
				case "get_layer2":
					MapCollections collections = WorldMap.Collections(store, payload as MapVersionsMP);
					// The client takes each name collection whole, in the map's version.
					foreach (int nameKey in WorldMap.NameKeys.Values)
						mapVersions[nameKey] = collections.Versions.UserLogins.GetValueOrDefault();
					await emit(name, Wire.TMapCollections, Wire.MapCollections(collections));
					return true;
				case "get_rating":
					RatingRequest rating = (RatingRequest)payload;
					await emit(name, Wire.TRating, Tables.Rating(store.Rating(rating.TypeId, rating.ClientPageSize, rating.PageIds, Store.UserOf(player))));
					return true;
				case "wrapper":
					await wrapper((ScDataStringArray)payload);
					return true;
			}
			return false;
		}

		/// <summary>
		/// A wrapper request is [wrapper id; session wrapper id, request key, params...]. It is printed and
		/// answered as an accepted action with a new event id, then that event as finished (status 4); a
		/// request the data file has an answer for (one made without an action) gets that answer, without
		/// request key and event. A chat line goes to its channel first.
		/// </summary>
		async Task wrapper(ScDataStringArray request) {
			List<string> p = request.param;
			string rk = p.Count > 1 ? p[1] : "0";
			server.Log("{0}: wrapper {1} (session wrapper {2}, rk {3}): {4}", id, request.id, p.Count > 0 ? p[0] : "?", rk,
				string.Join(" | ", p.Skip(2).Select(Wire.DescribeParam)));
			if (request.id == ChatSend && p.Count > 3)
				await chat(Wire.Text(p[2]) ?? p[2], int.Parse(p[3]));
			JObject answer = store.data["answers"]?[request.id.ToString()] as JObject;
			if (answer != null) {
				JObject entry = new JObject { { "ans", WrapperErrorCodes.OK }, { "getter_id", request.id } };
				entry.Merge(answer.DeepClone());
				// A payment registration is of the item the request names.
				if (request.id == WrapperHelper.RegisterPayment && p.Count > 5 && entry["data"] is JObject)
					entry["data"]["skuName"] = JObject.Parse(p[5])["skuName"];
				await emit("wrapper", Wire.TString, Wire.Str(new JObject { { "m", new JArray(entry) } }.ToString(Newtonsoft.Json.Formatting.None)));
				return;
			}
			int eventId = server.NextEventId();
			await emit("wrapper", Wire.TString, Wire.Str(string.Format("{{\"m\":[{{\"ans\":1,\"getter_id\":{0},\"rk\":{1},\"event_id\":{2}}}]}}", request.id, rk, eventId)));
			await emit("wrapper", Wire.TString, Wire.Str(string.Format("e#{0}#{1}", eventId, (int)ServerEventStatus.STATUS_FINISHED)));
		}

		/// <summary>
		/// A chat line as its channel's players get it: a chat row from the sender with the chat message
		/// of its id, to every logged-in player for the common chat, to the clan's members for a clan's.
		/// </summary>
		async Task chat(string text, int clanId) {
			JObject user = Store.UserOf(player);
			JObject row = new JObject {
				{ "Id", server.NextChatId() }, { "ClanId", clanId }, { "Message", text }, { "SenderId", user["Id"] },
				{ "SenderName", user["Login"] }, { "Time", (long)Server.Now() }, { "UserAvatar", user["Avatar"] ?? 0 }
			};
			byte[] rows = Tables.Dynamic(new JObject {
				{ Tables.FieldOf(DALBELIXDataSources.ChatMessageRedis), new JArray(row) },
				{ Tables.FieldOf(DALBELIXDataSources.ChatMessage), new JArray(new JObject { { "Id", row["Id"] } }) }
			});
			foreach (Session s in server.Sessions().Where(s => s.player != null && (clanId < 1 || (int?)Store.UserOf(s.player)["ClanId"] == clanId)))
				await s.emit("push_data", Wire.TDynamic, rows);
		}

		/// <summary>
		/// The data file's pushes, each the given seconds after the login: rows (as changes of the stored
		/// rows) and notification strings.
		/// </summary>
		async Task push(CancellationToken stop) {
			DateTime login = DateTime.UtcNow;
			try {
				foreach (JObject p in (store.data["pushes"] as JArray ?? new JArray()).Cast<JObject>().OrderBy(p => (double)p["after"])) {
					TimeSpan wait = login.AddSeconds((double)p["after"]) - DateTime.UtcNow;
					if (wait > TimeSpan.Zero)
						await Task.Delay(wait, stop);
					if (socket.State != WebSocketState.Open)
						return;
					if (p["string"] != null)
						await emit("push_data", Wire.TString, Wire.Str((string)p["string"]));
					if (p["rows"] is JObject rows)
						await emit("push_data", Wire.TDynamic, Tables.Dynamic(new JObject(rows.Properties().Select(r =>
							new JProperty(r.Name, store.Changed(Tables.SourceOf(r.Name), (JArray)r.Value))))));
					server.Log("{0}: pushed {1}", id, p["string"] ?? string.Join(", ", ((JObject)p["rows"]).Properties().Select(r => r.Name)));
				}
			}
			catch (Exception e) when (e is WebSocketException || e is OperationCanceledException) {
			}
		}
	}
}
