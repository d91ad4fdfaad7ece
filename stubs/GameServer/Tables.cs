// Stand-in game server (the real one is not rebuilt here): builds the FlatBuffers the client reads
// (DynamicData, StaticDataVersions, RatingResponse) with the client's own generated table code, from JSON
// objects whose keys are the tables' field names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using dalbelix.data;
using dalbelix.data.model;
using Google.FlatBuffers;
using Newtonsoft.Json.Linq;

namespace GameServer {
	public static class Tables {
		/// <summary>
		/// The file identifier the client checks on a StaticDataVersions buffer.
		/// </summary>
		public const string StaticIdentifier = "DSTC";

		/// <summary>
		/// A DynamicData with the rows of one source: its Index names the source, its field of the same
		/// name (MessageCounters for MessagesCounters) holds them.
		/// </summary>
		public static byte[] Dynamic(DALBELIXDataSources source, JToken rows) {
			return Dynamic(new JObject { { FieldOf(source), rows } });
		}

		/// <summary>
		/// A DynamicData with the rows of several sources: the tables' field names and their rows.
		/// </summary>
		public static byte[] Dynamic(JObject tables) {
			JObject root = new JObject();
			root["Index"] = new JArray(tables.Properties().Select(p => (int)SourceOf(p.Name)));
			foreach (JProperty p in tables.Properties())
				root[p.Name] = p.Value;
			FlatBufferBuilder b = new FlatBufferBuilder(1024);
			b.Finish(Build(b, typeof(DynamicData), root));
			return b.SizedByteArray();
		}

		public static string FieldOf(DALBELIXDataSources source) {
			return source == DALBELIXDataSources.MessagesCounters ? "MessageCounters" : source.ToString();
		}

		public static DALBELIXDataSources SourceOf(string field) {
			return field == "MessageCounters" ? DALBELIXDataSources.MessagesCounters : (DALBELIXDataSources)Enum.Parse(typeof(DALBELIXDataSources), field);
		}

		/// <summary>
		/// StaticDataVersions: the static tables, the sources sent with their version, and the versions
		/// as bytes (what the client sends back with its next get_static).
		/// </summary>
		public static byte[] Static(JObject staticTables, int version) {
			FlatBufferBuilder b = new FlatBufferBuilder(4096);
			int data = Build(b, typeof(StaticData), staticTables);
			int[] sources = staticTables.Properties().Select(p => (int)SourceOf(p.Name)).ToArray();
			JObject versions = new JObject();
			versions["Sources"] = new JArray(sources);
			versions["Versions"] = new JArray(sources.Select(s => version));
			int sv = Build(b, typeof(StaticVersions), versions);
			byte[] versionBytes = BitConverter.GetBytes(version);
			b.StartVector(1, versionBytes.Length, 1);
			for (int i = versionBytes.Length - 1; i >= 0; i--)
				b.AddByte(versionBytes[i]);
			int bytes = b.EndVector().Value;
			// StaticDataVersions has readers only: slot 0 StaticData, 1 StaticVersions, 2 the bytes.
			b.StartTable(3);
			b.AddOffset(0, data, 0);
			b.AddOffset(1, sv, 0);
			b.AddOffset(2, bytes, 0);
			b.Finish(b.EndTable(), StaticIdentifier);
			return b.SizedByteArray();
		}

		public static byte[] Rating(JObject response) {
			FlatBufferBuilder b = new FlatBufferBuilder(1024);
			b.Finish(Build(b, typeof(RatingResponse), response));
			return b.SizedByteArray();
		}

		/// <summary>
		/// Builds one table of type t through its generated Start/Add/End methods; strings, vectors and
		/// nested tables first, as FlatBuffers requires. Returns the table's offset.
		/// </summary>
		public static int Build(FlatBufferBuilder b, Type t, JObject row) {
			List<KeyValuePair<MethodInfo, object>> adds = new List<KeyValuePair<MethodInfo, object>>();
			foreach (JProperty p in row.Properties()) {
				if (p.Value.Type == JTokenType.Null)
					continue;
				MethodInfo add = t.GetMethod("Add" + p.Name, BindingFlags.Public | BindingFlags.Static);
				if (add == null)
					throw new ArgumentException(string.Format("{0} has no field {1}", t.Name, p.Name));
				Type arg = add.GetParameters()[1].ParameterType;
				object value;
				if (arg == typeof(StringOffset))
					value = b.CreateString((string)p.Value);
				else if (arg == typeof(VectorOffset))
					value = vector(b, t, p.Name, (JArray)p.Value);
				else if (arg.IsGenericType && arg.GetGenericTypeDefinition() == typeof(Offset<>))
					value = offset(arg, Build(b, arg.GetGenericArguments()[0], (JObject)p.Value));
				else
					value = scalar(p.Value, arg);
				adds.Add(new KeyValuePair<MethodInfo, object>(add, value));
			}
			t.GetMethod("Start" + t.Name).Invoke(null, new object[] { b });
			foreach (KeyValuePair<MethodInfo, object> add in adds)
				add.Key.Invoke(null, new object[] { b, add.Value });
			object end = t.GetMethod("End" + t.Name).Invoke(null, new object[] { b });
			return (int)end.GetType().GetField("Value").GetValue(end);
		}

		static object vector(FlatBufferBuilder b, Type t, string name, JArray items) {
			MethodInfo create = t.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.First(m => m.Name == "Create" + name + "Vector" && m.GetParameters()[1].ParameterType.IsArray);
			Type element = create.GetParameters()[1].ParameterType.GetElementType();
			Array array = Array.CreateInstance(element, items.Count);
			for (int i = 0; i < items.Count; i++) {
				object item;
				if (element == typeof(StringOffset))
					item = b.CreateString((string)items[i]);
				else if (element.IsGenericType && element.GetGenericTypeDefinition() == typeof(Offset<>))
					item = offset(element, Build(b, element.GetGenericArguments()[0], (JObject)items[i]));
				else
					item = scalar(items[i], element);
				array.SetValue(item, i);
			}
			return create.Invoke(null, new object[] { b, array });
		}

		static object offset(Type offsetType, int value) {
			return Activator.CreateInstance(offsetType, value);
		}

		static object scalar(JToken token, Type type) {
			if (type.IsEnum)
				return Enum.ToObject(type, token.ToObject<long>());
			return token.ToObject(type);
		}
	}
}
