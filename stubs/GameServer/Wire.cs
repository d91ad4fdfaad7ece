// Stand-in game server (the real one is not rebuilt here): the frames of the client's socket protocol seen
// from the server's side. The client's codec (MyBinaryCodec) writes client messages and reads server ones;
// this reads what it writes and writes what it reads. Payload type ids are taken from the client's codec,
// map and request payloads go through the client's MessagePack formatters.
using System;
using System.Collections.Generic;
using System.Text;
using dalbelix.communication;
using dalbelix.communication.scclient;
using dalbelix.data.model;
using MessagePack;
using MessagePack.Resolvers;

namespace GameServer {
	/// <summary>
	/// One message from a client: an emit [5, cid|nil, event, type] + payload, an ack [1, rid, type] +
	/// payload, a subscription change [4, cid, channel], or the bare pong 2.
	/// </summary>
	public class ClientMessage {
		public int code;
		public int cid = Wire.Unset;
		public int eventId = Wire.Unset;
		public int typeId = Wire.Unset;
		public object payload;
	}

	public static class Wire {
		public const int Unset = int.MinValue;
		public const int Emit = 5;
		public const int Ack = 1;
		public const int PubSub = 4;
		public const int Handshake = -4;

		/// <summary>
		/// The event names and the ids the client sends them as (MyConn registers the same pairs).
		/// </summary>
		public static readonly Dictionary<int, string> EventNames = new Dictionary<int, string> {
			{ 0x01, "state" }, { 0x0B, "get_static" }, { 0x0C, "get_login" }, { 0x0D, "get_rating" },
			{ 0x0E, "getter" }, { 0x0F, "get_messages" }, { 0x10, "enter_map" }, { 0x11, "leave_map" },
			{ 0x12, "get_layer0" }, { 0x13, "get_layer1" }, { 0x14, "sync_map" }, { 0x15, "get_data_source" },
			{ 0x16, "wrapper" }, { 0x17, "get_time" }, { 0x18, "get_login_data" }, { 0x19, "get_layer2" },
			{ 0x1A, "push_data" }, { 0x1B, "logged_in" }, { 0x64, "test_channel" }
		};

		static readonly IFormatterResolver resolver;
		static readonly ScEmitter types;

		public static readonly int TError, TData, TIntArray, TDoubleArray, TStringArray, TByteArray, TString;
		public static readonly int THandshake, TMapVersions, TRatingRequest, TGetter, TStatic, TDynamic, TRating, TMapCollections, TMapChange;

		static Wire() {
			MessagePackSetup.Register();
			resolver = CompositeResolver.Instance;
			types = new MyBinaryCodec(resolver).scEmitter;
			TError = types.iType<ScError>();
			TData = types.iType<ScData>();
			TIntArray = types.iType<ScDataIntArray>();
			TDoubleArray = types.iType<ScDataDoubleArray>();
			TStringArray = types.iType<ScDataStringArray>();
			TByteArray = types.iType<ScDataByteArray>();
			TString = types.iType<string>();
			THandshake = types.iType<ScHandshakeResponse>();
			TMapVersions = types.iType<MapVersionsMP>();
			TRatingRequest = types.iType<RatingRequest>();
			TGetter = types.iType<DalbelixDatabaseGetter>();
			TStatic = types.iType<StaticDataVersions>();
			TDynamic = types.iType<DynamicData>();
			TRating = types.iType<RatingResponse>();
			TMapCollections = types.iType<MapCollections>();
			TMapChange = types.iType<MapChange>();
		}

		/// <summary>
		/// Null for a frame that is none of the client's message kinds.
		/// </summary>
		public static ClientMessage Read(byte[] bytes) {
			int o = 0, n;
			if (bytes.Length < 1)
				return null;
			MessagePackType kind = MessagePackBinary.GetMessagePackType(bytes, 0);
			if (kind == MessagePackType.Integer)
				return new ClientMessage { code = MessagePackBinary.ReadInt32(bytes, 0, out n) };
			if (kind != MessagePackType.Array)
				return null;
			int length = MessagePackBinary.ReadArrayHeader(bytes, o, out n); o += n;
			if (length < 3)
				return null;
			ClientMessage m = new ClientMessage { code = MessagePackBinary.ReadInt32(bytes, o, out n) }; o += n;
			m.cid = readIntOrNil(bytes, ref o);
			if (m.code == PubSub)
				return m;
			if (m.code == Emit) {
				if (length < 4)
					return null;
				m.eventId = MessagePackBinary.ReadInt32(bytes, o, out n); o += n;
			}
			else if (m.code != Ack)
				return null;
			m.typeId = MessagePackBinary.ReadInt32(bytes, o, out n); o += n;
			m.payload = readPayload(m.typeId, bytes, o);
			return m;
		}

		static int readIntOrNil(byte[] bytes, ref int o) {
			int n;
			if (MessagePackBinary.GetMessagePackType(bytes, o) == MessagePackType.Nil) {
				MessagePackBinary.ReadNil(bytes, o, out n); o += n;
				return Unset;
			}
			int value = MessagePackBinary.ReadInt32(bytes, o, out n); o += n;
			return value;
		}

		/// <summary>
		/// The client writes its id arrays flat: a bare id, or [id, p1, ... pn]; a byte array as a bare id
		/// or [id, bin].
		/// </summary>
		static object readPayload(int typeId, byte[] bytes, int o) {
			int n;
			if (o >= bytes.Length || MessagePackBinary.GetMessagePackType(bytes, o) == MessagePackType.Nil)
				return null;
			if (typeId == TString)
				return MessagePackBinary.ReadString(bytes, o, out n);
			if (typeId == TData)
				return new ScData(MessagePackBinary.ReadInt32(bytes, o, out n));
			if (typeId == TIntArray || typeId == TDoubleArray || typeId == TStringArray || typeId == TByteArray) {
				int count = 0;
				if (MessagePackBinary.GetMessagePackType(bytes, o) == MessagePackType.Array) {
					count = MessagePackBinary.ReadArrayHeader(bytes, o, out n) - 1; o += n;
				}
				int id = MessagePackBinary.ReadInt32(bytes, o, out n); o += n;
				if (typeId == TIntArray) {
					ScDataIntArray a = new ScDataIntArray(id);
					for (int i = 0; i < count; i++, o += n)
						a.addParam(MessagePackBinary.ReadInt32(bytes, o, out n));
					return a;
				}
				if (typeId == TDoubleArray) {
					ScDataDoubleArray a = new ScDataDoubleArray(id);
					for (int i = 0; i < count; i++, o += n)
						a.addParam(MessagePackBinary.ReadDouble(bytes, o, out n));
					return a;
				}
				if (typeId == TStringArray) {
					ScDataStringArray a = new ScDataStringArray(id);
					for (int i = 0; i < count; i++, o += n)
						a.addParam(MessagePackBinary.ReadString(bytes, o, out n));
					return a;
				}
				return new ScDataByteArray(id).setBytes(count > 0 ? MessagePackBinary.ReadBytes(bytes, o, out n) : null);
			}
			ArraySegment<byte> block = new ArraySegment<byte>(bytes, o, MessagePackBinary.ReadNextBlock(bytes, o));
			if (typeId == TMapVersions)
				return MessagePackSerializer.Deserialize<MapVersionsMP>(block, resolver);
			if (typeId == TRatingRequest)
				return MessagePackSerializer.Deserialize<RatingRequest>(block, resolver);
			if (typeId == TGetter)
				return MessagePackSerializer.Deserialize<DalbelixDatabaseGetter>(block, resolver);
			return null;
		}

		public static string EventName(int eventId) {
			string name;
			return EventNames.TryGetValue(eventId, out name) ? name : null;
		}

		// Server messages: a ping is the bare -1; an ack [-1, cid, type], an emit [-5, nil, event, type] and
		// a system emit [-6, nil, name, type] are followed by their payload.

		public static byte[] Ping() {
			byte[] b = new byte[1];
			int o = MessagePackBinary.WriteInt32(ref b, 0, -1);
			MessagePackBinary.FastResize(ref b, o);
			return b;
		}

		public static byte[] AckFrame(int cid, int typeId, byte[] payload) {
			return frame(payload, -1, cid, typeId);
		}

		public static byte[] EmitFrame(string eventName, int typeId, byte[] payload) {
			return frame(payload, -5, null, eventName, typeId);
		}

		public static byte[] SystemFrame(string name, int typeId, byte[] payload) {
			return frame(payload, -6, null, name, typeId);
		}

		static byte[] frame(byte[] payload, params object[] header) {
			byte[] b = new byte[64 + payload.Length];
			int o = MessagePackBinary.WriteArrayHeader(ref b, 0, header.Length);
			foreach (object h in header) {
				if (h == null)
					o += MessagePackBinary.WriteNil(ref b, o);
				else if (h is string)
					o += MessagePackBinary.WriteString(ref b, o, (string)h);
				else
					o += MessagePackBinary.WriteInt32(ref b, o, (int)h);
			}
			o += MessagePackBinary.WriteRaw(ref b, o, payload);
			MessagePackBinary.FastResize(ref b, o);
			return b;
		}

		// Payloads. The client reads id arrays as [id, [params]]. An error is [message, nil]; it and the
		// handshake answer are written here rather than by the client's formatters, whose instances keep
		// their position in fields and are shared with a client running in the same process.

		public static byte[] Nil() {
			return new byte[] { MessagePackCode.Nil };
		}

		public static byte[] Error(string message) {
			return write(delegate(ref byte[] b, int o) {
				o += MessagePackBinary.WriteArrayHeader(ref b, o, 2);
				o += MessagePackBinary.WriteString(ref b, o, message);
				return o + MessagePackBinary.WriteNil(ref b, o);
			});
		}

		public static byte[] Data(int id) {
			return write(delegate(ref byte[] b, int o) { return o + MessagePackBinary.WriteInt32(ref b, o, id); });
		}

		public static byte[] Str(string text) {
			return write(delegate(ref byte[] b, int o) { return o + MessagePackBinary.WriteString(ref b, o, text); });
		}

		public static byte[] HandshakeAnswer(string id, bool isAuthenticated) {
			return write(delegate(ref byte[] b, int o) {
				o += MessagePackBinary.WriteArrayHeader(ref b, o, 2);
				o += MessagePackBinary.WriteString(ref b, o, id);
				return o + MessagePackBinary.WriteBoolean(ref b, o, isAuthenticated);
			});
		}

		public static byte[] IntArray(int id, params int[] values) {
			return write(delegate(ref byte[] b, int o) {
				o += MessagePackBinary.WriteArrayHeader(ref b, o, 2);
				o += MessagePackBinary.WriteInt32(ref b, o, id);
				o += MessagePackBinary.WriteArrayHeader(ref b, o, values.Length);
				foreach (int v in values)
					o += MessagePackBinary.WriteInt32(ref b, o, v);
				return o;
			});
		}

		public static byte[] DoubleArray(int id, params double[] values) {
			return write(delegate(ref byte[] b, int o) {
				o += MessagePackBinary.WriteArrayHeader(ref b, o, 2);
				o += MessagePackBinary.WriteInt32(ref b, o, id);
				o += MessagePackBinary.WriteArrayHeader(ref b, o, values.Length);
				foreach (double v in values)
					o += MessagePackBinary.WriteDouble(ref b, o, v);
				return o;
			});
		}

		public static byte[] MapCollections(MapCollections collections) {
			return MessagePackSerializer.Serialize(collections, resolver);
		}

		public static byte[] MapChange(MapChange change) {
			return MessagePackSerializer.Serialize(change, resolver);
		}

		delegate int Writer(ref byte[] bytes, int offset);

		static byte[] write(Writer writer) {
			byte[] b = new byte[32];
			int o = writer(ref b, 0);
			MessagePackBinary.FastResize(ref b, o);
			return b;
		}

		/// <summary>
		/// A wrapper parameter as sent, with its text when it is user text in URL-safe Base64
		/// (CryptoFunctionsHelper.Base64WebSave), e.g. "TmV3IG5hbWU=" ("New name").
		/// </summary>
		public static string DescribeParam(string p) {
			if (p == null)
				return "null";
			string text = Text(p);
			return text == null ? p : string.Format("{0} (\"{1}\")", p, text);
		}

		/// <summary>
		/// The user text a parameter holds in URL-safe Base64; null for any other parameter.
		/// </summary>
		public static string Text(string p) {
			bool digits = true;
			foreach (char c in p)
				digits &= char.IsDigit(c) || c == '-';
			if (p.Length == 0 || p.Length % 4 != 0 || digits)
				return null;
			try {
				string text = new UTF8Encoding(false, true).GetString(Convert.FromBase64String(p.Replace('-', '+').Replace('_', '/')));
				foreach (char c in text)
					if (char.IsControl(c))
						return null;
				return text;
			}
			catch (FormatException) {
				return null;
			}
			catch (ArgumentException) {
				return null;
			}
		}
	}
}
