using UnityEngine;

namespace synelix.subscription
{
	/// <summary>
	/// Publisher for Unity components. A destroyed component is dropped rather than told. Changes
	/// come in batches: StartChanges opens one (batches may nest), FinishChanges closes it and
	/// returns the publisher's change version, the number of outermost batches finished so far, so
	/// a finished batch reads above zero whether or not it published anything (the login data is
	/// parsed without publishing and must still count as parsed).
	/// </summary>
	public abstract class ComponentPublisher<T> : Publisher<T> where T : Component
	{
		private int batchDepth;
		private int version;

		public void StartChanges()
		{
			batchDepth++;
		}

		public int FinishChanges()
		{
			if (batchDepth > 0 && --batchDepth == 0)
			{
				version++;
			}
			return version;
		}

		protected override bool isAlive(Receiver<T> receiver)
		{
			// Unity's null test, true for a destroyed component as well.
			return receiver.component != null;
		}
	}
}
