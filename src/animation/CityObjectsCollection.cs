using System.Collections.Generic;
using UnityEngine;
using dalbelix.animation.bin;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data.model;

namespace dalbelix.animation
{
	/// <summary>
	/// What is drawn in the city. Buildings, walls and rooms are kept by (object type, id), so an
	/// update moves or redraws the object already there. Visible objects are drawn in the order of
	/// SortedObjects, which FullSortCityObjects puts back to front.
	/// </summary>
	public class CityObjectsCollection : ObjectsCollection
	{
		/// <summary>
		/// Object types whose id is a city building id.
		/// </summary>
		private static readonly int[] BuildingTypes = {
			CityMapController.OP_TYPE_BUILDING,
			CityMapController.OP_TYPE_BUILDING_IMMOVABLE,
			CityMapController.OP_TYPE_WALL,
			CityMapController.OP_TYPE_BUILDING_QUEUE,
			CityMapController.OP_TYPE_BUILDING_DESTROY_QUEUE,
		};

		private readonly int maxLaysCount;
		private readonly int atlasCount;

		public CityObjectsCollection(int MaxLaysCount, int AtlasCount)
		{
			maxLaysCount = MaxLaysCount;
			atlasCount = AtlasCount;
			DirtyRenderers = new RenderAtlas.IntDictIntHashSet(MaxLaysCount, AtlasCount);
		}

		/// <summary>
		/// Bit 1 refills static layers and bit 2 animated layers, object by object in draw order.
		/// </summary>
		public override void flashChanges(int mask, SpriteBatch[] batches)
		{
			foreach (int idx in SortedObjects)
			{
				_op = Objects[idx];
				if (_op == null)
					continue;
				if ((mask & MapObjectsCollection.DoRenderCityStaticLayers) != 0)
					_op.fillStaticLayers(DirtyRenderers, batches);
				if ((mask & MapObjectsCollection.DoRenderCityAnimation) != 0 && _op.VisiblePassive)
					_op.fillAnimatedLayers(DirtyRenderers, batches);
			}
			_op = null;
			DirtyRenderers.Clear();
		}

		public void UpdateBuilding(MapObject mo, int id, Vector2 pos, LayerType layer, int objType)
		{
			update(mo, id, pos, layer, objType, CityMapController.BUILDING_DEPTH);
		}

		public void UpdateFirstLevelBuilding(MapObject mo, int id, Vector2 pos, LayerType layer, int objType)
		{
			update(mo, id, pos, layer, objType, CityMapController.BUILDING_DEPTH);
		}

		public void UpdateWall(MapObject mo, int id, Vector2 pos, LayerType layer, int objType)
		{
			update(mo, id, pos, layer, objType, CityMapController.BUILDING_DEPTH);
		}

		/// <summary>
		/// Rooms and the headquarters they belong to share the rooms depth.
		/// </summary>
		public void UpdateRoom(MapObject mo, int id, Vector2 pos, LayerType layer, int objType)
		{
			update(mo, id, pos, layer, objType, CityMapController.ROOMS_DEPTH);
		}

		/// <summary>
		/// An object already kept under (objType, id) takes the new look and position and keeps its
		/// visibility (a building being moved stays hidden); otherwise a visible one is made.
		/// </summary>
		private void update(MapObject mo, int id, Vector2 pos, LayerType layer, int objType, int depth)
		{
			_op = find(objType, id);
			if (_op != null)
				_op.Set(mo, layer, pos);
			else
				new ObjectPosition(this, id, objType, true, mo, layer, pos, drawBounds: false, depth: depth);
			_op = null;
		}

		private ObjectPosition find(int objType, int id)
		{
			if (!ObjectsIndex.ContainsKey(objType) || !ObjectsIndex[objType].ContainsKey(id))
				return null;
			return Get(ObjectsIndex[objType][id]);
		}

		/// <summary>
		/// Removes, for each type listed, every object of that type whose id is not in its list.
		/// Types not listed are left alone.
		/// </summary>
		public void RemoveOld(Dictionary<int, List<int>> objectsToKeep)
		{
			var toRemove = new List<int>();
			foreach (var keep in objectsToKeep)
			{
				if (!ObjectsIndex.ContainsKey(keep.Key))
					continue;
				foreach (var indexed in ObjectsIndex[keep.Key])
				{
					if (!keep.Value.Contains(indexed.Key))
						toRemove.Add(indexed.Value);
				}
			}
			foreach (int idx in toRemove)
			{
				Remove(idx);
			}
		}

		/// <summary>
		/// Every kept city object (buildings, queues, walls, rooms), in the order they were made.
		/// </summary>
		public List<ObjectPosition> getCityBuildingsList()
		{
			var result = new List<ObjectPosition>();
			foreach (var byType in ObjectsIndex)
			{
				if (byType.Key == CityMapController.OP_TYPE_MAP)
					continue;
				foreach (int idx in byType.Value.Values)
				{
					_op = Get(idx);
					if (_op != null)
						result.Add(_op);
				}
			}
			_op = null;
			result.Sort((a, b) => a.idx.CompareTo(b.idx));
			return result;
		}

		public List<ObjectPosition> getCityBuildingsListByType(List<int> types)
		{
			return getCityBuildingsList().FindAll(x => types.Contains(x.ObjectType));
		}

		/// <summary>
		/// The object that stands for a city building, whichever building state it is drawn in.
		/// </summary>
		public ObjectPosition getObjectPositionByCityBuildingId(int cityBuildingId)
		{
			foreach (int type in BuildingTypes)
			{
				ObjectPosition op = find(type, cityBuildingId);
				if (op != null)
					return op;
			}
			return null;
		}

		/// <summary>
		/// The front-most visible object of one of the types whose click areas hold pos (map
		/// pixels). Areas are relative to the object position, edges included, y up.
		/// </summary>
		public ObjectPosition getObjectPositionByCoordsAndType(Vector2 pos, List<int> types)
		{
			for (int i = SortedObjects.Count - 1; i >= 0; i--)
			{
				ObjectPosition op = Objects[SortedObjects[i]];
				if (op == null || !op.VisiblePassive || !types.Contains(op.ObjectType))
					continue;
				foreach (Rectangle r in op.MO.Areas)
				{
					if (pos.x >= op.Pos.x + r.left && pos.x <= op.Pos.x + r.right &&
						pos.y >= op.Pos.y + r.bottom && pos.y <= op.Pos.y + r.top)
						return op;
				}
			}
			return null;
		}

		/// <summary>
		/// Puts the visible objects back to front: sortRank is an object's place when ordered from
		/// the top of the screen down (then left to right). The draw order is by tempSortRank, which
		/// is the headquarters parts' fixed priority or else sortRank, so they stack in a set order
		/// where they share one spot. The lays in use are then redrawn in the new order.
		/// </summary>
		public void FullSortCityObjects()
		{
			var ops = new List<ObjectPosition>();
			foreach (int idx in SortedObjects)
			{
				if (Objects[idx] != null)
					ops.Add(Objects[idx]);
			}
			ops.Sort((a, b) => a.Pos.y != b.Pos.y ? b.Pos.y.CompareTo(a.Pos.y) : a.Pos.x.CompareTo(b.Pos.x));
			for (int i = 0; i < ops.Count; i++)
			{
				ops[i].sortRank = i;
			}
			foreach (var op in ops)
			{
				op.tempSortRank = BuildingHelper.getCityRoomSortPriority(op);
			}
			ops.Sort((a, b) => a.tempSortRank != b.tempSortRank ? a.tempSortRank.CompareTo(b.tempSortRank) : a.sortRank.CompareTo(b.sortRank));

			SortedObjects.Clear();
			var lays = new HashSet<int>();
			foreach (var op in ops)
			{
				SortedObjects.Add(op.idx);
				lays.Add(op.StaticLayId);
				lays.Add(op.AnimatedLayId);
			}
			foreach (int layId in lays)
			{
				if (layId < 0 || layId >= maxLaysCount)
					continue;
				for (int atlasId = 0; atlasId < atlasCount; atlasId++)
				{
					if (KHAWUIHelper.GetAtlasByID(atlasId) != null)
						MarkDirty(atlasId, layId);
				}
			}
		}
	}
}
