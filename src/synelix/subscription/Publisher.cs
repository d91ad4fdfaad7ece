using System.Collections.Generic;

namespace synelix.subscription
{
	/// <summary>
	/// Keeps who listens to what and hands each publication to the receivers of its subscription
	/// and to those of the same source with key 0. A party subscribes once per subscription and
	/// signal; subscribing again changes nothing. How a receiver is told is up to PublishUpdate.
	/// </summary>
	public abstract class Publisher<T> where T : class
	{
		private readonly Dictionary<Subscription, List<Receiver<T>>> receivers = new Dictionary<Subscription, List<Receiver<T>>>();

		public abstract void PublishUpdate(Receiver<T> receiver);

		public Subscription Subscribe(Subscription subscription, T component, object signal = null)
		{
			List<Receiver<T>> list;
			if (!receivers.TryGetValue(subscription, out list))
			{
				list = new List<Receiver<T>>();
				receivers.Add(subscription, list);
			}
			if (!list.Exists(x => x.component == component && Equals(x.signal, signal)))
			{
				list.Add(new Receiver<T>(subscription, component, signal));
			}
			return subscription;
		}

		/// <summary>Drops every subscription of the party.</summary>
		public void Free(T component)
		{
			foreach (var list in receivers.Values)
			{
				list.RemoveAll(x => x.component == component);
			}
		}

		/// <summary>Tells the receivers of the subscription, then those of its source's key 0.</summary>
		public virtual void Publish(Subscription subscription)
		{
			notify(subscription);
			if (subscription.key != 0)
			{
				notify(subscription.AllKeys());
			}
		}

		/// <summary>Whether the receiver can still be told; a publisher drops those that cannot.</summary>
		protected virtual bool isAlive(Receiver<T> receiver)
		{
			return receiver.component != null;
		}

		private void notify(Subscription subscription)
		{
			List<Receiver<T>> list;
			if (!receivers.TryGetValue(subscription, out list))
			{
				return;
			}
			list.RemoveAll(x => !isAlive(x));
			// A copy, so a receiver may subscribe or free while it is told.
			foreach (var receiver in list.ToArray())
			{
				PublishUpdate(receiver);
			}
		}
	}
}
