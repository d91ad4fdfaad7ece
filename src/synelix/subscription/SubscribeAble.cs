namespace synelix.subscription
{
	/// <summary>
	/// A party that can subscribe to data changes: it names the publisher that serves it.
	/// </summary>
	public interface SubscribeAble<T> where T : UnityEngine.Component
	{
		ComponentPublisher<T> getPublisher();
	}
}
