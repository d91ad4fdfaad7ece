using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.components.RenderAtlas
{
	/// <summary>
	/// Groups values by int key in parallel arrays instead of a Dictionary. Used keys fill the
	/// front slots, and InvalidKey marks the first free slot, so every lookup scans linearly and
	/// stops there.
	/// </summary>
	public class IntDictValueList<T> where T : struct
	{
		private const int DictMagic = 10;

		public readonly int InvalidKey = int.MaxValue;

		public int[] DictKeys;
		public List<T>[] DictValues;

		public Dictionary<int, int> Stats;

		int keysCount;

		private static int _i;

		/// <summary>
		/// With valid stats every slot holds a real key and no InvalidKey slot remains, so the
		/// first new key always takes the resize path in Add.
		/// </summary>
		private IntDictValueList(IntDictValueListStats stats)
		{
			if (null != stats && stats.IsValid)
			{
				keysCount = stats.keys.Length;

				DictKeys = new int[keysCount];
				DictValues = new List<T>[keysCount];
				
				for (_i = 0; _i < keysCount; _i++)
				{
					DictKeys[_i] = stats.keys[_i];
					
					// Presizes each list to the longest length recorded earlier, so refilling
					// after Clear does not reallocate.
					if (stats.lengths[_i] > 1)
					{
						DictValues[_i] = new List<T>(stats.lengths[_i]);
					}
					else
					{
						DictValues[_i] = new List<T>();
					}
				}
				
				return;
			}
				
			// Without stats this starts with ten free slots. keysCount stays 0 until Add fills
			// one.
			DictKeys = new int[DictMagic];
			DictValues = new List<T>[DictMagic];

			for (_i = 0; _i < DictMagic; _i++)
			{
				DictKeys[_i] = InvalidKey;
			}
		}
		
		/// <summary>
		/// Gets the keys count.
		/// </summary>
		/// <value>The keys count.</value>
		public int KeysCount{ get{ return keysCount; } }
		
		/// <summary>
		/// Clear the specified CollectStats.
		/// </summary>
		/// <param name="CollectStats">If set to <c>true</c> collect stats.</param>
		public void Clear(bool CollectStats = false)
		{
			for (_i = 0; _i < DictKeys.Length; _i++)
			{
				// Slots after the first InvalidKey are unused, so the scan can stop here.
				if (InvalidKey == DictKeys[_i]){break;}

				if (CollectStats)
				{
					if (null == Stats)
					{
						Stats = new Dictionary<int, int>();
					}
					
					if (!Stats.ContainsKey(DictKeys[_i]))
					{
						Stats.Add(DictKeys[_i], 0);
					}
					
					// Keeps the largest count seen per key across all Clear calls, not the latest
					// count.
					Stats[DictKeys[_i]] = Mathf.Max(Stats[DictKeys[_i]], DictValues[_i].Count);
				}

				// Lists are emptied rather than dropped, so keys and capacity survive for the next
				// frame.
				DictValues[_i].Clear();
			}
		}
		
		/// <summary>
		/// Returns a <see cref="System.Boolean"/> that indicates whether container contains key.
		/// </summary>
		/// <param name="di">Key.</param>
		public bool ContainsKey(int di)
		{
			if (di == InvalidKey){return false;}

			for (_i = 0; _i < DictKeys.Length; _i++)
			{
				if (InvalidKey == DictKeys[_i]){return false;}

				if (DictKeys[_i] == di)
				{
					// A key that is present but was emptied by Clear counts as absent.
					return (DictValues[_i].Count > 0);
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Adds value with the key specified.
		/// </summary>
		/// <param name="di">Key.</param>
		/// <param name="value">Value.</param>
		public void Add(int di, T value)
		{
			for (_i = 0; _i < DictKeys.Length; _i++)
			{
				if (InvalidKey == DictKeys[_i])
				{
					DictKeys[_i] = di;
					
					if (null == DictValues[_i])
					{
						DictValues[_i] = new List<T>();
					}
					
					DictValues[_i].Add(value);
					
					keysCount++;

					return;
				}
				
				if (DictKeys[_i] == di)
				{
					DictValues[_i].Add(value);

					return;
				}
			}
			
			// Reached only when every slot holds another key. _i then equals the old length, which
			// is the first new slot.
			Array.Resize(ref DictKeys, DictKeys.Length + DictMagic);
			Array.Resize(ref DictValues, DictKeys.Length + DictMagic);
			
			DictKeys[_i] = di;
			
			DictValues[_i] = new List<T>();

			DictValues[_i].Add(value);
			
			_i ++;

			// The slots after the new key must be marked free, or later scans would read the
			// default key 0.
			for (; _i < DictKeys.Length; _i++)
			{
				DictKeys[_i] = InvalidKey;
				DictValues[_i] = null;
			}

			keysCount++;
		}
		
		/// <summary>
		/// Adds values range with the key specified.
		/// </summary>
		/// <param name="di">Key.</param>
		/// <param name="values">Values.</param>
		public void AddRange(int di, IEnumerable<T> values)
		{
			for (_i = 0; _i < DictKeys.Length; _i++)
			{
				if (InvalidKey == DictKeys[_i])
				{
					DictKeys[_i] = di;
					
					if (null == DictValues[_i])
					{
						DictValues[_i] = new List<T>(values);
					}
					else
					{
						DictValues[_i].AddRange(values);
					}
					
					keysCount++;

					return;
				}
				
				if (DictKeys[_i] == di)
				{
					DictValues[_i].AddRange(values);
					
					return;
				}
			}
			
			Array.Resize(ref DictKeys, DictKeys.Length + DictMagic);
			Array.Resize(ref DictValues, DictKeys.Length + DictMagic);
			
			DictKeys[_i] = di;
			
			DictValues[_i] = new List<T>(values);
			
			_i++;
			
			for (; _i < DictKeys.Length; _i++)
			{
				DictKeys[_i] = InvalidKey;
				DictValues[_i] = null;
			}

			keysCount++;
		}
		
		/// <summary>
		/// Create the specified stats.
		/// </summary>
		/// <param name="stats">Stats.</param>
		public static IntDictValueList<T> Create(IntDictValueListStats stats = null)
		{
			return new IntDictValueList<T>(stats);
		}
	}
	
	#region stats
	/// <summary>
	/// Holds each key with its list length, so a new IntDictValueList can be presized. IsValid
	/// requires equal-length, non-empty arrays.
	/// </summary>
	[Serializable]
	/// <summary>
	/// Int dict value list stats.
	/// </summary>
	public class IntDictValueListStats
	{
		/// <summary>
		/// The layer.
		/// </summary>
		public int layer;
		
		/// <summary>
		/// The lay identifier.
		/// </summary>
		public int layId;
		
		/// <summary>
		/// The atlas identifier.
		/// </summary>
		public int atlasId;
		
		/// <summary>
		/// The keys.
		/// </summary>
		public int[] keys;
		
		/// <summary>
		/// The lengths.
		/// </summary>
		public int[] lengths;
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="IntDictValueListStats"/> is valid.
		/// </summary>
		/// <value><c>true</c> if is valid; otherwise, <c>false</c>.</value>
		public bool IsValid
		{
			get
			{
				return null != keys && null != lengths && keys.Length > 0 && keys.Length == lengths.Length;
			}
		}
	}
	#endregion
}
