using System;
using System.Collections.Generic;

namespace dalbelix.communication.scclient {
	/// <summary>
	/// The registry behind a socket: event and channel names with the numbers that stand for them on
	/// the wire, payload types with their type ids, one listener per payload type, and the names the
	/// client has switched on. Lookups that find nothing give int.MinValue or null.
	/// </summary>
	public class ScEmitter {
		public const int UnexistentValue = int.MinValue;

		private readonly Dictionary<string, int> nameIds = new Dictionary<string, int>();
		private readonly Dictionary<int, string> idNames = new Dictionary<int, string>();
		private readonly Dictionary<Type, int> encodeTypes = new Dictionary<Type, int>();
		private readonly Dictionary<Type, int> decodeTypes = new Dictionary<Type, int>();
		private readonly Dictionary<int, object> listeners = new Dictionary<int, object>();
		private readonly Dictionary<ScType, List<string>> active = new Dictionary<ScType, List<string>>();

		public ScEmitter registerName(string name, int id) {
			nameIds[name] = id;
			idNames[id] = name;
			return this;
		}

		/// <summary>
		/// encoder tells whether the id is the one D is written with or the one it is read with.
		/// </summary>
		public void registerType<D>(int iType, bool encoder) {
			if (encoder)
				encodeTypes[typeof(D)] = iType;
			else
				decodeTypes[typeof(D)] = iType;
		}

		/// <summary>
		/// The id D is written with; a type only read gives its reading id.
		/// </summary>
		public int iType<D>() {
			int id;
			if (encodeTypes.TryGetValue(typeof(D), out id) || decodeTypes.TryGetValue(typeof(D), out id))
				return id;
			return UnexistentValue;
		}

		/// <summary>
		/// The listener gets every payload read with T's id, whatever the event.
		/// </summary>
		public void registerListener<T>(Listener<T> listener) {
			int id;
			if (!decodeTypes.TryGetValue(typeof(T), out id) && !encodeTypes.TryGetValue(typeof(T), out id))
				throw new ArgumentException(string.Format("no type id for {0}", typeof(T).Name));
			listeners[id] = listener;
		}

		public object getListener(int iType) {
			object listener;
			return listeners.TryGetValue(iType, out listener) ? listener : null;
		}

		public HashSet<int> GetRegisteredListeners() {
			return new HashSet<int>(listeners.Keys);
		}

		public int iName(string name) {
			int id;
			return name != null && nameIds.TryGetValue(name, out id) ? id : UnexistentValue;
		}

		/// <summary>
		/// The id itself when a name is registered under it.
		/// </summary>
		public int iName(int id) {
			return idNames.ContainsKey(id) ? id : UnexistentValue;
		}

		public string sName(int id) {
			string name;
			return idNames.TryGetValue(id, out name) ? name : null;
		}

		/// <summary>
		/// Switches a registered name on or off; true when that changed anything.
		/// </summary>
		public bool setActive(ScType scType, string name, bool on) {
			if (iName(name) == UnexistentValue)
				return false;
			List<string> names;
			if (!active.TryGetValue(scType, out names)) {
				names = new List<string>();
				active.Add(scType, names);
			}
			if (on == names.Contains(name))
				return false;
			if (on)
				names.Add(name);
			else
				names.Remove(name);
			return true;
		}

		/// <summary>
		/// The names switched on, in the order they were switched on.
		/// </summary>
		public string[] ActiveList(ScType scType) {
			List<string> names;
			return active.TryGetValue(scType, out names) ? names.ToArray() : new string[0];
		}
	}
}
