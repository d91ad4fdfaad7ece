using System;

namespace synelix.subscription
{
	/// <summary>
	/// What a receiver listens to: a source (a table id) and a key (a record id in it). Key 0
	/// stands for every record of the source, so a receiver subscribed with key 0 gets each key
	/// published for that source. The default value (source 0, key 0) is what a refused
	/// subscription returns.
	/// </summary>
	public struct Subscription : IEquatable<Subscription>
	{
		public int source;
		public int key;

		public Subscription(int source, int key)
		{
			this.source = source;
			this.key = key;
		}

		/// <summary>The same source with key 0, the one every record's publication reaches.</summary>
		public Subscription AllKeys()
		{
			return new Subscription(source, 0);
		}

		public bool Equals(Subscription other)
		{
			return source == other.source && key == other.key;
		}

		public override bool Equals(object obj)
		{
			return obj is Subscription && Equals((Subscription) obj);
		}

		public override int GetHashCode()
		{
			return source * 397 ^ key;
		}

		public override string ToString()
		{
			return string.Format("{0}:{1}", source, key);
		}
	}
}
