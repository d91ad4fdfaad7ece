namespace synelix.subscription
{
	/// <summary>
	/// One subscribed party: the component to tell, the subscription it listens to and the signal
	/// it asked for, which the publisher hands on when the subscription is published.
	/// </summary>
	public class Receiver<T>
	{
		public readonly Subscription subscription;
		public readonly T component;
		public readonly object signal;

		public Receiver(Subscription subscription, T component, object signal)
		{
			this.subscription = subscription;
			this.component = component;
			this.signal = signal;
		}
	}
}
