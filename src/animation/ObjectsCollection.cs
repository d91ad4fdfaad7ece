/*
 * Keeps a registry of ObjectPosition entries keyed by an index counter that starts at 1, plus a
 * per-type map from game ids to those indexes. It holds a visible set that UpdateAnimation walks
 * to animate objects, and a DirtyRenderers store that MarkDirty fills with draw-layer and atlas
 * pairs. Concrete subclasses then use flashChanges to redraw those pairs into sprite batches.
 * Static helpers turn tile coordinates into isometric screen centres and create map tiles.
 */
using UnityEngine;
using System.Collections.Generic;
using dalbelix.components;

namespace dalbelix.animation
{
	public abstract class ObjectsCollection
	{
		public static readonly Vector2	MapTileSize				= new Vector2(266f, 140f);
		public static readonly Vector2	HalfMapTileSize			= new Vector2(MapTileSize.x / 2.0f, MapTileSize.y / 2.0f);
		public static readonly Vector2	MapPositionTop			= new Vector2(0f, 0f);
		/// <summary>
		/// City tiles are 38 by 20 pixels; these sizes are shared by CityTileCenter and
		/// ObjectPosition.tilePosition.
		/// </summary>
		public static readonly Vector2 	HalfCityTileSize		= new Vector2(19, 10);
		public static readonly Vector2	CityTileSize			= new Vector2(HalfCityTileSize.x * 2, HalfCityTileSize.y * 2);

		public const int				ObjectIndexUndefined	= -1;
		
		protected int _added_objects_counter = 0;
		protected int _removed_objects_counter = 0;

		public static readonly Vector2 CityPositionTop			= new Vector2(0, 0);
		
		protected Dictionary<int, ObjectPosition> 			Objects = new Dictionary<int, ObjectPosition>();

		protected HashSet<int>								VisibleObjects				= new HashSet<int>();
		protected List<int>									SortedObjects				= new List<int>();
		/// <summary>
		/// Maps object type to a map from game id to collection index.
		/// </summary>
		protected Dictionary<int, Dictionary<int, int>>		ObjectsIndex				= new Dictionary<int, Dictionary<int, int>>();

        protected ObjectsCollection()
		{
		}
		
		public int Count
		{
			// Removed entries stay in Objects as null, so the live count is the number added minus
			// the number removed.
			get { return _added_objects_counter - _removed_objects_counter; }
		}
		
		public int Max
		{
			get { return _added_objects_counter; }
		}
		
		public int Add(ObjectPosition objectPosition, bool visible)
		{
			_id		= objectPosition.Id;
			_ot		= objectPosition.ObjectType;
			
			if(_id != -1)
			{
				if(!ObjectsIndex.ContainsKey(_ot))
				{
					ObjectsIndex.Add(_ot, new Dictionary<int, int>());
				}
				
				// A duplicate id of the same type returns -1 without using up an index.
				if(!ObjectsIndex[_ot].ContainsKey(_id))
				{
					// The counter is incremented before use, so the first index handed out is 1
					// and indexes are not reused until Clear.
					_idx = ++_added_objects_counter;
					ObjectsIndex[_ot].Add(_id, _idx);
				}
				else
				{
					return -1;
				}
			}
			else
			{
				_idx = ++_added_objects_counter;
			}
			
			Objects.Add(_idx, objectPosition);

			if(visible)
			{				
				VisibleObjects	.Add		(_idx);
				SortedObjects	.Add		(_idx);
			}
			
			return _idx;
		}

		public virtual void HideObject(int idx)
		{
			VisibleObjects	.Remove	(idx);
			SortedObjects	.Remove	(idx);
		}
		
		public void ShowObject(int idx)
		{
			VisibleObjects	.Add	(idx);
			SortedObjects	.Add	(idx);
		}
		
		public ObjectPosition Get(int idx)
		{
			return Objects.ContainsKey(idx) ? Objects[idx] : null;
		}

        /// <summary>
        /// Hook objectPosition with id from game
        /// </summary>
		public void Index(int idx, int ot, int id)
		{
			if(!Objects.ContainsKey(idx))
				return;
			
			if(id != -1)
			{
				if(!ObjectsIndex.ContainsKey(ot))
				{
					ObjectsIndex.Add(ot, new Dictionary<int, int>());
				}
				
				// An id that is already present is pointed at the new index.
				if(!ObjectsIndex[ot].ContainsKey(id))
				{
					ObjectsIndex[ot].Add(id, idx);
				}
				else
				{
					ObjectsIndex[ot][id] = idx;
				}
			}
			else if(ObjectsIndex.ContainsKey(ot) && ObjectsIndex[ot].ContainsKey(id))
			{
				ObjectsIndex[ot].Remove(id);
			}
		}

		public void Remove(int idx)
		{
			if(!Objects.ContainsKey(idx))
				return;

			_op	= Objects[idx];
			
			// The key stays with a null value, so a second Remove finds null and does not count
			// the object twice.
			Objects[idx]	= null;
			
			if(_op != null)
			{
				_removed_objects_counter++;
				
				_id = _op.Id;
				_ot = _op.ObjectType;
				
				if(_id != -1 && ObjectsIndex.ContainsKey(_ot) && ObjectsIndex[_ot].ContainsKey(_id))
				{
					ObjectsIndex[_ot].Remove(_id);
				}

				VisibleObjects	.Remove		(idx);
				SortedObjects	.Remove		(idx);
				
				// The object marks its atlases dirty so its sprites are redrawn without it.
				_op.Destroy(true);
				_op = null;
			}
		}

		public void MarkDirty(int atlasId, int layId)
		{
			if (atlasId >= 0)
			{
				DirtyRenderers.Add(layId, atlasId);
			}
		}

		/// <summary>
		/// Scratch values shared by every collection and overwritten by each call that uses them.
		/// </summary>
		protected static int _idx;
		protected static int _id;
		protected static int _ot;
		protected static int _coordId;
		
		public void Clear()
		{
			_added_objects_counter	= 0;
			_removed_objects_counter = 0;
			
			ObjectsIndex			.Clear();
			
			VisibleObjects			.Clear();
			SortedObjects			.Clear();
			
			foreach(ObjectPosition op in Objects.Values)
			{
				if(op != null)
				{
					// Objects are destroyed without marking atlases, because every index and set
					// is being emptied.
					op.Destroy(false);
				}
			}

            Objects					.Clear();
        }

		public void UpdateAnimation(float time)
		{
			foreach(int idx in VisibleObjects)
			{
				_op = Objects[idx];
			    _op?.Animate(time);
			}
		}

		public RenderAtlas.IntDictIntHashSet DirtyRenderers;

        public abstract void flashChanges(int mask, SpriteBatch[] batches);

		protected static int _cityElem;
		protected static ObjectPosition _op;
    }

	public static class ObjectsCollectionExt
	{
		public static Vector3 MapTileCenter(Vector2 tPos)
		{
			// Isometric centre of a map tile with fractional coordinates floored; tile (2, 1)
			// gives x = round(133 * 1) = 133 and y = -round(70 * 3) - 70 = -280.
			return new Vector3(
				ObjectsCollection.MapPositionTop.x + Mathf.Round(ObjectsCollection.HalfMapTileSize.x *(Mathf.Floor(tPos.x) - Mathf.Floor(tPos.y))),
				ObjectsCollection.MapPositionTop.y - Mathf.Round(ObjectsCollection.HalfMapTileSize.y *(Mathf.Floor(tPos.x) + Mathf.Floor(tPos.y))) - ObjectsCollection.HalfMapTileSize.y);
		}
		
		public static Vector3 CityTileCenter(Vector2 tPos)
		{
			return new Vector3(
				ObjectsCollection.CityPositionTop.x + Mathf.Round(ObjectsCollection.HalfCityTileSize.x * (Mathf.Floor(tPos.x) - Mathf.Floor(tPos.y))),
				ObjectsCollection.CityPositionTop.y - Mathf.Round(ObjectsCollection.HalfCityTileSize.y * (Mathf.Floor(tPos.x) + Mathf.Floor(tPos.y))) - ObjectsCollection.HalfCityTileSize.y);
		}

		public static ObjectPosition addMapTile(this ObjectsCollection objectsCollection, bin.MapObject mo, bin.LayerType activeLayer, Vector2 tPos, bool inverted = false)
		{
			// Map tiles have no game id and object type 0, are visible, and draw in layers 1 and
			// 2.
			return new ObjectPosition(objectsCollection, ObjectsCollection.ObjectIndexUndefined, 0, true, mo, activeLayer, MapTileCenter(tPos), inverted, 0, 1, 2);
		}
	}

	[System.Serializable]
	public struct Tile
	{
		public int PositionX;
		public int PositionY;
		public bool CanBuild;
		public bool Blocked;
		public int LocationNum;
		public bool LockedBlock;
		public bool Relative;
		/// <summary>
		/// The constructor creates this list, while default(Tile) leaves it null.
		/// </summary>
		public List<int> settledObject;

		public Tile(int x, int y, bool blocked, bool canBuild, int locationNum)
		{
			PositionX = x;
			PositionY = y;
			CanBuild = canBuild;
			Blocked = blocked;
			LocationNum = locationNum;
			Relative = false;
			LockedBlock = false;
			settledObject = new List<int>();
		}
	}
}
