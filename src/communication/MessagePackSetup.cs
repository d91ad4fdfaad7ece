using dalbelix.communication.scclient;
using dalbelix.data.model;
using MessagePack.Resolvers;

namespace dalbelix.communication {
	/// <summary>
	/// Registers the formatters of the wire types in MessagePack's CompositeResolver, the resolver
	/// the connection's codec is given: the socket payloads, the map data, then MessagePack's
	/// standard resolver for the rest. MessagePack takes registrations only before the resolver's
	/// first use, so the socket does this when it is built.
	/// </summary>
	public static class MessagePackSetup {
		private static bool _registered;

		public static void Register() {
			lock (typeof(MessagePackSetup)) {
				if (_registered)
					return;
				_registered = true;
				CompositeResolver.Register(ScDataResolver.Instance, MapResolver.Instance, StandardResolver.Instance);
			}
		}
	}
}
