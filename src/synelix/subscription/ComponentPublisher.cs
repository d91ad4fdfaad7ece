using UnityEngine;

namespace synelix.subscription
{
	/// <summary>
	/// Publisher for Unity components. A destroyed component is dropped rather than told. Changes
	/// come in batches: StartChanges opens one (batches may nest), FinishChanges closes it and
	/// returns how many publications the outermost batch made.
	/// </summary>
	public abstract class ComponentPublisher<T> : Publisher<T> where T : Component
	{
		private int batchDepth;
		private int published;

		public void StartChanges()
		{
			if (batchDepth == 0)
			{
				published = 0;
			}
			batchDepth++;
		}

		public int FinishChanges()
		{
			if (batchDepth > 0)
			{
				batchDepth--;
			}
			return published;
		}

		public override void Publish(Subscription subscription)
		{
			if (batchDepth > 0)
			{
				published++;
			}
			base.Publish(subscription);
		}

		protected override bool isAlive(Receiver<T> receiver)
		{
			// Unity's null test, true for a destroyed component as well.
			return receiver.component != null;
		}
	}
}
