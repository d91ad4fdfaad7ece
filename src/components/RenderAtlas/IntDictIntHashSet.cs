// The animation code names this namespace as "RenderAtlas." from dalbelix.animation.
global using RenderAtlas = dalbelix.components.RenderAtlas;

using System;
using System.Collections.Generic;

namespace dalbelix.components.RenderAtlas
{
	/// <summary>
	/// The dirty (lay, atlas) pairs of a renderer: for each lay id the set of atlas ids whose
	/// sprite batch must be rebuilt. A lay counts as present while its set is not empty.
	/// </summary>
	public class IntDictIntHashSet
	{
		private HashSet<int>[] sets;

		private int atlasCount;

		public IntDictIntHashSet(int maxLaysCount, int atlasCount)
		{
			this.atlasCount = atlasCount;
			sets = new HashSet<int>[Math.Max(maxLaysCount, 1)];
		}

		public void Add(int layId, int atlasId)
		{
			if (layId >= sets.Length)
			{
				Array.Resize(ref sets, layId + 1);
			}
			if (null == sets[layId])
			{
				sets[layId] = new HashSet<int>(atlasCount);
			}
			sets[layId].Add(atlasId);
		}

		public bool ContainsKey(int layId)
		{
			return layId >= 0 && layId < sets.Length && null != sets[layId] && sets[layId].Count > 0;
		}

		public bool ContainsValue(int layId, int atlasId)
		{
			return layId >= 0 && layId < sets.Length && null != sets[layId] && sets[layId].Contains(atlasId);
		}

		/// <summary>
		/// Adds every pair of this set to target; target keeps the pairs it had.
		/// </summary>
		public void CopyTo(IntDictIntHashSet target)
		{
			for (int layId = 0; layId < sets.Length; layId++)
			{
				if (null == sets[layId])
				{
					continue;
				}
				foreach (int atlasId in sets[layId])
				{
					target.Add(layId, atlasId);
				}
			}
		}

		public void Clear()
		{
			foreach (var set in sets)
			{
				if (null != set)
				{
					set.Clear();
				}
			}
		}
	}
}
