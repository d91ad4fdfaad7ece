/*
 * Keeps the isometric world map's drawable objects and the effects attached to them: tiles,
 * background pieces, cities, user marks and army or trade movement lines. Each register method
 * looks up an existing ObjectPosition through ObjectsIndex by object type and key. It then shows
 * and repositions that object, or replaces it, or creates a new one at a fixed depth. City
 * registration also updates the tile-to-objects table ObjectsByCoords and attaches indicators and
 * guard, fire and resource effects keyed by the object's idx, which the hide and unregister paths
 * later remove. The lookups share the base class's static scratch fields (_op, _id, _ot, _idx), so
 * each call must finish before the next starts.
 */
using dalbelix.animation.bin;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.map;
using dalbelix.data.model;
using dalbelix.ui.map;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dalbelix.animation
{
	/// <summary>
	/// Adds map-specific bookkeeping to the base ObjectsCollection: per-object effects, pooled
	/// indicators, a per-tile index of packed object keys and the active movement lines.
	/// </summary>
	public class MapObjectsCollection : ObjectsCollection
	{
		/// <summary>
		/// Object type codes stay below 10 so that id * 10 + type can be split back with / 10 and %
		/// 10 in unregisterVisibleCityObjects.
		/// </summary>
		public const int TypeCityObject = 1;
		public const int TypeTileObject = 2;
		public const int TypeBackground = 3;
		public const int TypeUserMark = 4;
		public const int TypeNPCObject = 5;
		public const int TypeArmyMovement = 6;
		/// <summary>
		/// Depth values passed to each new ObjectPosition; lower values are the background layers,
		/// and army lines, chips and marks sit above cities.
		/// </summary>
		public const int MAP_DEPTH_BACKGROUND = -4;
		public const int MAP_DEPTH_TILE = -3;
		public const int MAP_DEPTH_WATER = -2;
		public const int MAP_DEPTH_CITY = 0;
		public const int MAP_DEPTH_ARMY_LINE_GRAY = 10;
		public const int MAP_DEPTH_ARMY_LINE_BLUE = 11;
		public const int MAP_DEPTH_ARMY_LINE_GREEN = 12;
		public const int MAP_DEPTH_ARMY_LINE_RED = 13;
		public const int MAP_DEPTH_ARMY_LINE_YELLOW = 14;
		public const int MAP_DEPTH_CHIP = 15;
		public const int MAP_DEPTH_MARKS = 16;
		/// <summary>
		/// Bit flags for flashChanges; RenderAllLayers (3) sets both bits.
		/// </summary>
		public const int DoRenderCityStaticLayers = 1;
		public const int DoRenderCityAnimation = 2;
		public const int RenderAllLayers = 3;
		/// <summary>
		/// Guard, fire and resource effects are keyed by ObjectPosition.idx, so each object has at
		/// most one effect of each kind.
		/// </summary>
		public Dictionary<int, MapEffect> guardsCollection = new Dictionary<int, MapEffect>();
		public Dictionary<int, MapFireEffect> firesCollection = new Dictionary<int, MapFireEffect>();
		public Dictionary<int, MapEffect> resourceEffectsCollection = new Dictionary<int, MapEffect>();
		/// <summary>
		/// Static, so indicators and their reuse pool are shared by every instance of this class.
		/// </summary>
		public static Dictionary<int, MapIndicator> connectedIndicatorsCollection = new Dictionary<int, MapIndicator>();
		public static List<MapIndicator> reusableIndicatorsCollection = new List<MapIndicator>();
		/// <summary>
		/// Maps a tile key x + 10000 * y to packed keys id * 10 + type of the objects registered on
		/// that tile.
		/// </summary>
		public Dictionary<int, HashSet<int>> ObjectsByCoords = new Dictionary<int, HashSet<int>>();
		/// <summary>
		/// Army lines are keyed by armyId and carriage lines by carriage Id; registerMapMovement
		/// ignores a key that is already present.
		/// </summary>
		public Dictionary<int, WorldMapArmyMovementLine> armyMovements = new Dictionary<int, WorldMapArmyMovementLine>();
		public Dictionary<int, WorldMapArmyMovementLine> carriageMovements = new Dictionary<int, WorldMapArmyMovementLine>();
		/// <summary>
		/// Static scratch values for MapPixelToTile.
		/// </summary>
		private static float _fx;
		private static float _fy;

		public MapObjectsCollection(int MaxLaysCount, int AtlasCount)
		{
			// DirtyRenderers collects the renderers that flashChanges fills and then clears on
			// every call.
			this.DirtyRenderers = new RenderAtlas.IntDictIntHashSet(MaxLaysCount, AtlasCount);
		}

		public override void HideObject(int idx)
		{
			// Indicators and effects live outside the base object, so they are removed before the
			// base hide.
			this.removeMapIndicatorForObject(idx);
			this.removeMapEffect(idx, MapHelper.MapEffectType.GUARD);
			this.removeMapEffect(idx, MapHelper.MapEffectType.FIRE);
			this.removeMapEffect(idx, MapHelper.MapEffectType.RESOURCE_POINT_EFFECT);
			base.HideObject(idx);
		}

		/// <summary>
		/// Fills the render batches for every visible object. Bit 1 of mask fills static layers for
		/// all of them, and bit 2 fills animated layers only for objects with VisiblePassive set.
		/// </summary>
		public override void flashChanges(int mask, SpriteBatch[] batches)
		{
			if ((mask & MapObjectsCollection.DoRenderCityStaticLayers) != 0)
			{
				foreach (int idxEl in this.VisibleObjects)
				{
					ObjectsCollection._op = this.Objects[idxEl];
					if (ObjectsCollection._op != null)
						ObjectsCollection._op.fillStaticLayers(this.DirtyRenderers, batches);
				}
			}
			if ((mask & MapObjectsCollection.DoRenderCityAnimation) != 0)
			{
				foreach (int idxEl in this.VisibleObjects)
				{
					ObjectsCollection._op = this.Objects[idxEl];
					if (ObjectsCollection._op != null && ObjectsCollection._op.VisiblePassive)
						ObjectsCollection._op.fillAnimatedLayers(this.DirtyRenderers, batches);
				}
			}
			// Clears the shared scratch reference and empties the dirty set so the next call
			// starts fresh.
			ObjectsCollection._op = null;
			this.DirtyRenderers.Clear();
		}

		/// <summary>
		/// Returns the idx of the mark's ObjectPosition. An existing one is shown again and moved;
		/// otherwise one is created at the tile's top corner (MapTilePosition, not MapTileCenter)
		/// at mark depth.
		/// </summary>
		public int registerUserMark(UserMark mark, MapObject mo)
		{
			// _op must start as null, because the creation branch below runs only while it stays
			// null.
			ObjectsCollection._op = null;
			ObjectsCollection._id = mark.Id;
			ObjectsCollection._ot = MapObjectsCollection.TypeUserMark;
			Vector3 mapTilePosition = DALBELIXHelper.getVectorCoordinates(mark.MapCell);
			int objectIdx = -1;
			if (this.ObjectsIndex.ContainsKey(ObjectsCollection._ot) && this.ObjectsIndex[ObjectsCollection._ot].ContainsKey(ObjectsCollection._id))
			{
				ObjectsCollection._idx = this.ObjectsIndex[ObjectsCollection._ot][ObjectsCollection._id];
				if (this.Objects.ContainsKey(ObjectsCollection._idx))
				{
					ObjectsCollection._op = this.Objects[ObjectsCollection._idx];
					if (ObjectsCollection._op != null)
					{
						ObjectsCollection._op.Visible = true;
						ObjectsCollection._op.Pos = MapObjectsCollection.MapTilePosition((int)mapTilePosition.x, (int)mapTilePosition.y);
						objectIdx = ObjectsCollection._op.idx;
					}
				}
			}
			if (ObjectsCollection._op == null)
			{
				// Example: tile (35, 12) gives 35 + 10000 * 12 = 120035; mark id 42 with type 4
				// packs to 424.
				ObjectsCollection._coordId = (int)mapTilePosition.x + 10000 * (int)mapTilePosition.y;
				ObjectsCollection._cityElem = ObjectsCollection._id * 10 + ObjectsCollection._ot;
				if (!this.ObjectsByCoords.ContainsKey(ObjectsCollection._coordId))
					this.ObjectsByCoords.Add(ObjectsCollection._coordId, new HashSet<int>());
				else if (this.ObjectsByCoords[ObjectsCollection._coordId] == null)
					this.ObjectsByCoords[ObjectsCollection._coordId] = new HashSet<int>();
				if (!this.ObjectsByCoords[ObjectsCollection._coordId].Contains(ObjectsCollection._cityElem))
					this.ObjectsByCoords[ObjectsCollection._coordId].Add(ObjectsCollection._cityElem);
				// The per-tile entry is only written when the mark is first created; a reused mark
				// keeps its original entry.
				ObjectsCollection._op = new ObjectPosition(this, ObjectsCollection._id, ObjectsCollection._ot, true, mo, LayerType.Idle, MapObjectsCollection.MapTilePosition((int)mapTilePosition.x, (int)mapTilePosition.y), false, MapObjectsCollection.MAP_DEPTH_MARKS, 3, 0);
				objectIdx = ObjectsCollection._op.idx;
			}
			return objectIdx;
		}

		/// <summary>
		/// Only hides the mark; it stays in Objects and ObjectsIndex, so registerUserMark with the
		/// same id reuses it.
		/// </summary>
		public void unregisterUserMark(int idx)
		{
			if (!this.Objects.ContainsKey(idx))
				return;
			ObjectsCollection._op = this.Objects[idx];
			if (ObjectsCollection._op == null)
				return;
			ObjectsCollection._op.Visible = false;
		}

		/// <summary>
		/// Army movements build line segments and a chip before being stored. Trade carriage
		/// movements only get a helicopter. Any other type and any key already stored are ignored.
		/// </summary>
		public void registerMapMovement(WorldMapArmyMovementLine movement)
		{
			if (movement.type == WorldMapArmyMovementLine.MOVEMENT_TYPE_ARMY)
			{
				if (this.armyMovements.ContainsKey(movement.armyId))
					return;
				if (movement.lineMapObjects.Count > 0)
					this.registerArmyMovementLineObjects(movement);
				if (movement.chipMO != null)
					this.registerMovementChipObject(movement);
				if (movement.needHelicopter && movement.helicopter == null)
					this.addHelicopter(movement);
				// Stored only after all the pieces exist; unRegisterMovementLineObject relies on
				// this entry to remove it.
				this.armyMovements.Add(movement.armyId, movement);
			}
			else
			{
				if (movement.type != WorldMapArmyMovementLine.MOVEMENT_TYPE_TRADE_CARRIAGE || this.carriageMovements.ContainsKey(movement.carriage.Id))
					return;
				if (movement.needHelicopter && movement.helicopter == null)
					this.addHelicopter(movement);
				this.carriageMovements.Add(movement.carriage.Id, movement);
			}
		}

		/// <summary>
		/// The chip is keyed by getObjectKey() under the chip MapObject's own type. A stored chip
		/// with a different MapObject is deleted and recreated. The chip is first placed at the
		/// line midpoint, but its final position is near the destination.
		/// </summary>
		public void registerMovementChipObject(WorldMapArmyMovementLine mapMovement)
		{
			ObjectsCollection._op = null;
			ObjectsCollection._id = mapMovement.getObjectKey();
			ObjectsCollection._ot = mapMovement.chipMO.ObjectType;
			Vector3 midpoint = new Vector3((mapMovement.fromCoordinates.x + mapMovement.toCoordinates.x) / 2f, (mapMovement.fromCoordinates.y + mapMovement.toCoordinates.y) / 2f);
			int objectIdx = -1;
			if (this.ObjectsIndex.ContainsKey(ObjectsCollection._ot) && this.ObjectsIndex[ObjectsCollection._ot].ContainsKey(ObjectsCollection._id))
			{
				ObjectsCollection._idx = this.ObjectsIndex[ObjectsCollection._ot][ObjectsCollection._id];
				if (this.Objects.ContainsKey(ObjectsCollection._idx))
				{
					ObjectsCollection._op = this.Objects[ObjectsCollection._idx];
					if (ObjectsCollection._op != null)
					{
						if (ObjectsCollection._op.MO.Id == mapMovement.chipMO.Id)
						{
							ObjectsCollection._op.Visible = true;
							objectIdx = ObjectsCollection._op.idx;
						}
						else
						{
							// deleteVisibleCityObject takes its indicator and effect keys from the
							// shared _op, which here is the same object being deleted.
							this.deleteVisibleCityObject(ObjectsCollection._op);
							ObjectsCollection._op = null;
						}
					}
				}
			}
			if (ObjectsCollection._op == null)
				ObjectsCollection._op = new ObjectPosition(this, ObjectsCollection._id, ObjectsCollection._ot, true, mapMovement.chipMO, LayerType.Idle, (Vector2)midpoint, false, MapObjectsCollection.MAP_DEPTH_CHIP, 1, 2);
			// Example: destination (500, 300) with a chip 40 pixels wide gives (460, 310), one
			// chip-width left of and 10 pixels above the end point.
			ObjectsCollection._op.Pos = (Vector2)new Vector3(mapMovement.toCoordinates.x - mapMovement.chipMO.PixelSize.x, mapMovement.toCoordinates.y + 10f);
			mapMovement.chip = ObjectsCollection._op;
		}

		/// <summary>
		/// Creates one ObjectPosition per MapObject in lineMapObjects and appends each one to
		/// lineObjectPositions in the same order. lineOffset advances by each segment's width.
		/// </summary>
		public void registerArmyMovementLineObjects(WorldMapArmyMovementLine armyMovement)
		{
			float lineOffset = 0.0f;
			foreach (MapObject mapObject in armyMovement.lineMapObjects)
			{
				ObjectsCollection._op = null;
				ObjectsCollection._id = -1;
				ObjectsCollection._ot = MapObjectsCollection.TypeArmyMovement;
				// Segments are laid end to end from fromCoordinates along normVector, and lineOffset is
				// the length used so far. With segments 20 wide, segment k starts 20 * k along the
				// line. Each segment is then moved half its width along the direction, minus half
				// its width on x and plus half its height on y.
				Vector3 midpoint = new Vector3((armyMovement.fromCoordinates.x + armyMovement.toCoordinates.x) / 2f, (armyMovement.fromCoordinates.y + armyMovement.toCoordinates.y) / 2f);
				int objectIdx = -1;
				if (this.ObjectsIndex.ContainsKey(ObjectsCollection._ot) && this.ObjectsIndex[ObjectsCollection._ot].ContainsKey(ObjectsCollection._id))
				{
					ObjectsCollection._idx = this.ObjectsIndex[ObjectsCollection._ot][ObjectsCollection._id];
					if (this.Objects.ContainsKey(ObjectsCollection._idx))
					{
						ObjectsCollection._op = this.Objects[ObjectsCollection._idx];
						if (ObjectsCollection._op != null)
						{
							ObjectsCollection._op.Visible = true;
							objectIdx = ObjectsCollection._op.idx;
						}
					}
				}
				if (ObjectsCollection._op == null)
				{
					// colorType is passed in the depth argument, and new segments take the
					// movement's start time as their animation base.
					ObjectsCollection._op = new ObjectPosition(this, ObjectsCollection._id, ObjectsCollection._ot, true, mapObject, LayerType.Idle, (Vector2)midpoint, false, armyMovement.colorType, 0, 2);
					ObjectsCollection._op.animTimeBase = armyMovement.startAnimationTime;
				}
				// Worked example: from (100, 200), normVector (1, 0), segment 20 by 8, lineOffset
				// 0 gives x = 100 + 0 + 10 - 10 = 100 and y = 200 + 0 + 0 + 4 = 204. The next
				// segment has lineOffset 20 and gives x = 120.
				float x = armyMovement.fromCoordinates.x + lineOffset * armyMovement.normVector.x + ObjectsCollection._op.MO.PixelSize.x * armyMovement.normVector.x / 2f - ObjectsCollection._op.MO.PixelSize.x / 2f;
				float y = armyMovement.fromCoordinates.y + lineOffset * armyMovement.normVector.y + ObjectsCollection._op.MO.PixelSize.x * armyMovement.normVector.y / 2f + ObjectsCollection._op.MO.PixelSize.y / 2f;
				ObjectsCollection._op.Rotation = armyMovement.rotateZ;
				ObjectsCollection._op.Pos = (Vector2)new Vector3(x, y);
				lineOffset += ObjectsCollection._op.MO.PixelSize.x;
				armyMovement.lineObjectPositions.Add(ObjectsCollection._op);
			}
		}

		/// <summary>
		/// Hides the chip for any movement type. Army lines also hide and drop their segments,
		/// remove the helicopter and leave armyMovements, so a later registerMapMovement for the
		/// same army rebuilds them.
		/// </summary>
		public void unRegisterMovementLineObject(WorldMapArmyMovementLine movement)
		{
			if (movement.chip != null)
				movement.chip.Visible = false;
			if (movement.type == WorldMapArmyMovementLine.MOVEMENT_TYPE_ARMY)
			{
				foreach (ObjectPosition lineObjectPosition in movement.lineObjectPositions)
					lineObjectPosition.Visible = false;
				this.removeHelicopter(movement);
				movement.lineObjectPositions.Clear();
				movement.lineMapObjects.Clear();
				this.armyMovements.Remove(movement.armyId);
			}
			else
			{
				if (movement.type != WorldMapArmyMovementLine.MOVEMENT_TYPE_TRADE_CARRIAGE)
					return;
				this.removeHelicopter(movement);
				this.carriageMovements.Remove(movement.carriage.Id);
			}
		}

		/// <summary>
		/// Registers the city object on tile (x, y) under tileInfo.mapObjectId and returns its idx.
		/// A stored object with a different MapObject is deleted and recreated. The object is
		/// placed at the tile centre, and its indicator and effects are then brought in line with
		/// tileInfo.
		/// </summary>
		public int registerVisibleCityObject(int x, int y, MapObject mo, TileInfo tileInfo)
		{
			ObjectsCollection._id = tileInfo.mapObjectId;
			ObjectsCollection._ot = MapObjectsCollection.TypeCityObject;
			ObjectsCollection._op = null;
			int objectIdx = -1;
			if (this.ObjectsIndex.ContainsKey(ObjectsCollection._ot) && this.ObjectsIndex[ObjectsCollection._ot].ContainsKey(ObjectsCollection._id))
			{
				ObjectsCollection._idx = this.ObjectsIndex[ObjectsCollection._ot][ObjectsCollection._id];
				if (this.Objects.ContainsKey(ObjectsCollection._idx))
				{
					ObjectsCollection._op = this.Objects[ObjectsCollection._idx];
					if (ObjectsCollection._op != null)
					{
						if (ObjectsCollection._op.MO.Id == mo.Id)
						{
							ObjectsCollection._op.Visible = true;
							ObjectsCollection._op.Pos = MapObjectsCollection.MapTileCenter(x, y);
							objectIdx = ObjectsCollection._op.idx;
						}
						else
						{
							this.deleteVisibleCityObject(ObjectsCollection._op);
							ObjectsCollection._op = null;
						}
					}
				}
			}
			if (ObjectsCollection._op == null)
			{
				ObjectsCollection._op = new ObjectPosition(this, ObjectsCollection._id, ObjectsCollection._ot, true, mo, LayerType.Idle, MapObjectsCollection.MapTileCenter(x, y), false, MapObjectsCollection.MAP_DEPTH_CITY, 1, 1);
				objectIdx = ObjectsCollection._op.idx;
			}
			// Runs on every call; the HashSet ignores a key that is already present.
			ObjectsCollection._coordId = x + 10000 * y;
			ObjectsCollection._cityElem = ObjectsCollection._id * 10 + ObjectsCollection._ot;
			if (!this.ObjectsByCoords.ContainsKey(ObjectsCollection._coordId))
				this.ObjectsByCoords.Add(ObjectsCollection._coordId, new HashSet<int>());
			else if (this.ObjectsByCoords[ObjectsCollection._coordId] == null)
				this.ObjectsByCoords[ObjectsCollection._coordId] = new HashSet<int>();
			if (!this.ObjectsByCoords[ObjectsCollection._coordId].Contains(ObjectsCollection._cityElem))
				this.ObjectsByCoords[ObjectsCollection._coordId].Add(ObjectsCollection._cityElem);
			if (GlobalMapController.getInstance().ShowIndicators)
				this.addMapIndicatorForObject(ObjectsCollection._op, tileInfo);
			// Dictionary.Add throws on a duplicate key, so the resource effect is only added when
			// none exists for this idx.
			if (tileInfo.state == CommonConstants.CityStateTypes.CITY_STATE_FIELD && !this.resourceEffectsCollection.ContainsKey(ObjectsCollection._op.idx))
				this.addResourceEffect(ObjectsCollection._op, tileInfo);
			if (tileInfo.state == CommonConstants.CityStateTypes.CITY_STATE_CITY)
				this.checkCityGuard(ObjectsCollection._op, tileInfo);
			// Fire is checked for every state, so a fire on an object that is no longer a city can
			// still run out or be removed.
			this.checkCityFire(ObjectsCollection._op, tileInfo);
			return objectIdx;
		}

		/// <summary>
		/// Hides the object and removes it from Objects and ObjectsIndex, so the next lookup for
		/// its type and id misses and a new object is created. Indicator and effect removal use
		/// ObjectsCollection._op's idx, which callers set to the object being deleted.
		/// </summary>
		public void deleteVisibleCityObject(ObjectPosition _opForDelete)
		{
			_opForDelete.Visible = false;
			this.removeMapIndicatorForObject(ObjectsCollection._op.idx);
			this.removeMapEffect(ObjectsCollection._op.idx, MapHelper.MapEffectType.GUARD);
			this.removeMapEffect(ObjectsCollection._op.idx, MapHelper.MapEffectType.FIRE);
			this.removeMapEffect(ObjectsCollection._op.idx, MapHelper.MapEffectType.RESOURCE_POINT_EFFECT);
			this.Objects.Remove(_opForDelete.idx);
			this.ObjectsIndex[_opForDelete.ObjectType].Remove(_opForDelete.Id);
		}

		/// <summary>
		/// Hides every object packed into the tile's set and removes their indicators and effects,
		/// then empties the set. The objects stay in Objects and ObjectsIndex for reuse.
		/// </summary>
		public void unregisterVisibleCityObjects(int x, int y)
		{
			ObjectsCollection._coordId = x + 10000 * y;
			if (!this.ObjectsByCoords.ContainsKey(ObjectsCollection._coordId) || this.ObjectsByCoords[ObjectsCollection._coordId] == null || this.ObjectsByCoords[ObjectsCollection._coordId].Count <= 0)
				return;
			foreach (int packedKey in this.ObjectsByCoords[ObjectsCollection._coordId])
			{
				// Example: packed key 421 splits into id 42 and type 1.
				ObjectsCollection._id = packedKey / 10;
				ObjectsCollection._ot = packedKey % 10;
				if (this.ObjectsIndex.ContainsKey(ObjectsCollection._ot) && this.ObjectsIndex[ObjectsCollection._ot].ContainsKey(ObjectsCollection._id))
				{
					ObjectsCollection._idx = this.ObjectsIndex[ObjectsCollection._ot][ObjectsCollection._id];
					if (this.Objects.ContainsKey(ObjectsCollection._idx))
					{
						ObjectsCollection._op = this.Objects[ObjectsCollection._idx];
						if (ObjectsCollection._op != null)
						{
							ObjectsCollection._op.Visible = false;
							this.removeMapIndicatorForObject(ObjectsCollection._op.idx);
							this.removeMapEffect(ObjectsCollection._op.idx, MapHelper.MapEffectType.GUARD);
							this.removeMapEffect(ObjectsCollection._op.idx, MapHelper.MapEffectType.FIRE);
							this.removeMapEffect(ObjectsCollection._op.idx, MapHelper.MapEffectType.RESOURCE_POINT_EFFECT);
						}
					}
				}
			}
			this.ObjectsByCoords[ObjectsCollection._coordId].Clear();
		}

		/// <summary>
		/// Terrain tiles are keyed by their coordinates, so a tile that already has an object is
		/// only shown again and its old idx is returned, even if mo or imageId differ.
		/// </summary>
		public int registerVisibleTileObject(MapSectorMP mc, MapObject mo, int imageId)
		{
			ObjectsCollection._id = mc.X + 10000 * mc.Y;
			ObjectsCollection._ot = MapObjectsCollection.TypeTileObject;
			ObjectsCollection._op = null;
			if (this.ObjectsIndex.ContainsKey(ObjectsCollection._ot) && this.ObjectsIndex[ObjectsCollection._ot].ContainsKey(ObjectsCollection._id))
			{
				ObjectsCollection._idx = this.ObjectsIndex[ObjectsCollection._ot][ObjectsCollection._id];
				if (this.Objects.ContainsKey(ObjectsCollection._idx))
				{
					ObjectsCollection._op = this.Objects[ObjectsCollection._idx];
					if (ObjectsCollection._op != null)
					{
						ObjectsCollection._op.Visible = true;
						return ObjectsCollection._op.idx;
					}
				}
			}
			if (ObjectsCollection._op == null)
			{
				// imageId from 194 to 209 inclusive gets water depth; every other image gets tile
				// depth. mc.Inverted is passed on as the flip flag.
				ObjectsCollection._op = new ObjectPosition(this, ObjectsCollection._id, ObjectsCollection._ot, true, mo, LayerType.Idle, MapObjectsCollection.MapTileCenter(mc.X, mc.Y), mc.Inverted, imageId >= 194 && imageId <= 209 ? MapObjectsCollection.MAP_DEPTH_WATER : MapObjectsCollection.MAP_DEPTH_TILE, 1, 2);
				return ObjectsCollection._op.idx;
			}
			return -1;
		}

		/// <summary>
		/// Background pieces are keyed by x + 10000 * y and placed at the given pixel position with
		/// a top-left pivot, not at a tile position.
		/// </summary>
		public int registerVisibleBackgroundObject(int x, int y, Vector2 pos, MapObject mo)
		{
			ObjectsCollection._id = x + 10000 * y;
			ObjectsCollection._ot = MapObjectsCollection.TypeBackground;
			ObjectsCollection._op = null;
			if (this.ObjectsIndex.ContainsKey(ObjectsCollection._ot) && this.ObjectsIndex[ObjectsCollection._ot].ContainsKey(ObjectsCollection._id))
			{
				ObjectsCollection._idx = this.ObjectsIndex[ObjectsCollection._ot][ObjectsCollection._id];
				if (this.Objects.ContainsKey(ObjectsCollection._idx))
				{
					ObjectsCollection._op = this.Objects[ObjectsCollection._idx];
					if (ObjectsCollection._op != null)
					{
						ObjectsCollection._op.Visible = true;
						return ObjectsCollection._op.idx;
					}
				}
			}
			if (ObjectsCollection._op == null)
			{
				ObjectsCollection._op = new ObjectPosition(this, ObjectsCollection._id, ObjectsCollection._ot, true, mo, LayerType.Idle, pos, false, MapObjectsCollection.MAP_DEPTH_BACKGROUND, 0, -1);
				ObjectsCollection._op.Pivot = UIWidget.Pivot.TopLeft;
				return ObjectsCollection._op.idx;
			}
			return -1;
		}

		/// <summary>
		/// Isometric projection to a tile's top corner. With MapPositionTop (0, 0) and
		/// HalfMapTileSize (64, 32), tile (3, 1) gives x = round(64 * 2) = 128 and y = -round(32 *
		/// 4) = -128.
		/// </summary>
		public static Vector2 MapTilePosition(int tPosX, int tPosY)
		{
			return new Vector2(ObjectsCollection.MapPositionTop.x + Mathf.Round(ObjectsCollection.HalfMapTileSize.x * (tPosX - tPosY)), ObjectsCollection.MapPositionTop.y - Mathf.Round(ObjectsCollection.HalfMapTileSize.y * (tPosX + tPosY)));
		}

		/// <summary>
		/// Same as MapTilePosition but half a tile lower; in the example tile (3, 1) gives (128,
		/// -160).
		/// </summary>
		public static Vector2 MapTileCenter(int tPosX, int tPosY)
		{
			return new Vector2(ObjectsCollection.MapPositionTop.x + Mathf.Round(ObjectsCollection.HalfMapTileSize.x * (tPosX - tPosY)), ObjectsCollection.MapPositionTop.y - Mathf.Round(ObjectsCollection.HalfMapTileSize.y * (tPosX + tPosY)) - ObjectsCollection.HalfMapTileSize.y);
		}

		/// <summary>
		/// Inverse of the projection. With the same numbers, pixel (128, -160) gives fx = 1 and fy
		/// = 2.5, so the tile is (floor(3.5), floor(1.5)) = (3, 1); the top corner (128, -128) maps
		/// to the same tile.
		/// </summary>
		public static Vector2 MapPixelToTile(Vector3 p)
		{
			MapObjectsCollection._fx = (p.x - ObjectsCollection.MapPositionTop.x) / ObjectsCollection.HalfMapTileSize.x / 2f;
			MapObjectsCollection._fy = (ObjectsCollection.MapPositionTop.y - p.y) / ObjectsCollection.HalfMapTileSize.y / 2f;
			return new Vector2(Mathf.FloorToInt(MapObjectsCollection._fy + MapObjectsCollection._fx), Mathf.FloorToInt(MapObjectsCollection._fy - MapObjectsCollection._fx));
		}

		/// <summary>
		/// An idx above zero hides that object's indicator and moves it to the reuse pool. Any idx
		/// of zero or below, including the default, removes every indicator, pooled ones included.
		/// </summary>
		public void removeMapIndicatorForObject(int idx = 0)
		{
			if (idx > 0)
			{
				MapIndicator mapIndicator = MapObjectsCollection.connectedIndicatorsCollection.ContainsKey(idx) ? MapObjectsCollection.connectedIndicatorsCollection[idx] : null;
				if (!(mapIndicator != null))
					return;
				mapIndicator.HideControl();
				MapObjectsCollection.connectedIndicatorsCollection.Remove(idx);
				MapObjectsCollection.reusableIndicatorsCollection.Add(mapIndicator);
			}
			else
				MapObjectsCollection.removeAllMapIndicators();
		}

		/// <summary>
		/// Unlike the single removal, this calls RemoveControl and empties the pool as well, so
		/// later indicators come from Controls.get.
		/// </summary>
		public static void removeAllMapIndicators()
		{
			foreach (int key in MapObjectsCollection.connectedIndicatorsCollection.Keys)
				MapObjectsCollection.connectedIndicatorsCollection[key].RemoveControl();
			MapObjectsCollection.connectedIndicatorsCollection.Clear();
			foreach (MapIndicator reusableIndicators in MapObjectsCollection.reusableIndicatorsCollection)
				reusableIndicators.RemoveControl();
			MapObjectsCollection.reusableIndicatorsCollection.Clear();
		}

		/// <summary>
		/// The effect name comes from the tile's MapObject name. When MapHelper returns null,
		/// nothing is stored, and a later registration tries again.
		/// </summary>
		public void addResourceEffect(ObjectPosition op, TileInfo tileInfo)
		{
			string effectName = string.Format("effect_{0}", tileInfo.mapObject.Name);
			MapEffect mapEffect = MapHelper.createResourceEffect(effectName);
			if (mapEffect == null)
				return;
			mapEffect.Activate(new Vector3(op.Pos.x, op.Pos.y, -300f));
			this.resourceEffectsCollection.Add(op.idx, mapEffect);
		}

		/// <summary>
		/// Takes a pooled indicator from the front of the list before creating a new control. An
		/// object that already has an indicator only gets UpdateControl.
		/// </summary>
		public void addMapIndicatorForObject(ObjectPosition op, TileInfo tileInfo)
		{
			if (!MapObjectsCollection.connectedIndicatorsCollection.ContainsKey(op.idx))
			{
				MapIndicator mapIndicator;
				if (MapObjectsCollection.reusableIndicatorsCollection.Count > 0)
				{
					mapIndicator = MapObjectsCollection.reusableIndicatorsCollection[0];
					MapObjectsCollection.reusableIndicatorsCollection.RemoveAt(0);
				}
				else
					mapIndicator = Controls.get<MapIndicator>(null);
				mapIndicator.SetIndicator(op, tileInfo).ShowControl();
				MapObjectsCollection.connectedIndicatorsCollection.Add(op.idx, mapIndicator);
			}
			else
			{
				MapIndicator mapIndicator = MapObjectsCollection.connectedIndicatorsCollection[op.idx];
				if (!(mapIndicator != null))
					return;
				mapIndicator.UpdateControl();
			}
		}

		/// <summary>
		/// Guard types below 2 remove any guard effect. A guard type above 1 replaces an effect
		/// whose effectId maps to a different type, adds one when absent, and otherwise moves the
		/// existing effect to the object's position at z -500.
		/// </summary>
		public void checkCityGuard(ObjectPosition op, TileInfo tileInfo)
		{
			int userGuardType = CityHelper.getUserGuardType(tileInfo);
			if (userGuardType < 2 && this.guardsCollection.ContainsKey(op.idx))
			{
				this.removeMapEffect(op.idx, MapHelper.MapEffectType.GUARD);
			}
			else
			{
				if (userGuardType > 1 && this.guardsCollection.ContainsKey(op.idx) && MapHelper.getGuardTypeByEffectId(this.guardsCollection[op.idx].effectId) != userGuardType)
				{
					this.removeMapEffect(op.idx, MapHelper.MapEffectType.GUARD);
					// Passes the shared _op, which registerVisibleCityObject sets to the same
					// object as op before calling here.
					this.addCityGuard(ObjectsCollection._op, tileInfo);
				}
				else if (userGuardType > 1 && !this.guardsCollection.ContainsKey(op.idx))
				{
					this.addCityGuard(ObjectsCollection._op, tileInfo);
				}
				else
				{
					if (userGuardType <= 1 || !this.guardsCollection.ContainsKey(op.idx))
						return;
					MapEffect mapEffect = this.guardsCollection.ContainsKey(op.idx) ? this.guardsCollection[op.idx] : null;
					if (!(mapEffect != null))
						return;
					mapEffect.UpdatePosition(new Vector3(op.Pos.x, op.Pos.y, -500f));
				}
			}
		}

		/// <summary>
		/// Creates the helicopter and turns it by -rotateZ about its up axis. It then starts it
		/// where it would be after the elapsed time, assuming constant speed from fromCoordinates
		/// to toCoordinates.
		/// </summary>
		public void addHelicopter(WorldMapArmyMovementLine armyMovement)
		{
			MapEffect helicopter = MapHelper.createHelicopter(armyMovement.type);
			if (helicopter == null)
				return;
			helicopter.transform.localRotation = armyMovement.getDefaulthelicopterRotation();
			helicopter.transform.RotateAround(helicopter.transform.position, helicopter.transform.up, -armyMovement.rotateZ);
			// Example: from (0, 0) to (100, 50) with start 1000 and finish 1010 gives velocity
			// (10, 5); with 0.001 * currentServerTime at 1004, elapsed is 4 and the start point is
			// (40, 20).
			double duration = armyMovement.finishTime - armyMovement.startTime;
			double elapsed = 0.001 * GameState.currentServerTime - armyMovement.startTime;
			Vector3 velocity = new Vector3();
			velocity.x = (armyMovement.toCoordinates.x - armyMovement.fromCoordinates.x) / (float)duration;
			velocity.y = (armyMovement.toCoordinates.y - armyMovement.fromCoordinates.y) / (float)duration;
			Vector3 startPosition = new Vector3();
			startPosition.x = armyMovement.fromCoordinates.x + velocity.x * (float)elapsed;
			startPosition.y = armyMovement.fromCoordinates.y + velocity.y * (float)elapsed;
			helicopter.Activate(startPosition);
			armyMovement.helicopter = helicopter;
		}

		/// <summary>
		/// Safe to call when no helicopter exists; clearing the field lets registerMapMovement add
		/// a new one.
		/// </summary>
		public void removeHelicopter(WorldMapArmyMovementLine armyMovement)
		{
			if (!(armyMovement.helicopter != null))
				return;
			armyMovement.helicopter.DeActivate();
			armyMovement.helicopter = null;
		}

		/// <summary>
		/// Expects no guard stored for op.idx, because Dictionary.Add throws on a duplicate key;
		/// checkCityGuard removes the old one first.
		/// </summary>
		public void addCityGuard(ObjectPosition op, TileInfo tileInfo)
		{
			int userGuardType = CityHelper.getUserGuardType(tileInfo);
			MapEffect mapEffect = MapHelper.createCityGuard(userGuardType);
			mapEffect.Activate(new Vector3(op.Pos.x, op.Pos.y, -500f));
			this.guardsCollection.Add(op.idx, mapEffect);
		}

		/// <summary>
		/// A fire lasts 150 time units after the last attack. Example: attack at 1000 and server
		/// time 1100 starts a fire with 50 left. After 1150 the fire is removed, and a newer attack
		/// time restarts its countdown. At exactly 1150 neither the add nor the remove branch runs.
		/// </summary>
		public void checkCityFire(ObjectPosition op, TileInfo tileInfo)
		{
			int lastAttackTime = CityHelper.getLastAttackTime(tileInfo);
			if (lastAttackTime > 0 && GameState.currentServerTime < lastAttackTime + 150 && !this.firesCollection.ContainsKey(op.idx))
			{
				this.addCityFireAnim(op, tileInfo);
			}
			else
			{
				if (this.firesCollection.ContainsKey(op.idx) && (lastAttackTime == 0 || GameState.currentServerTime > lastAttackTime + 150))
				{
					this.removeMapEffect(op.idx, MapHelper.MapEffectType.FIRE);
					return;
				}
				if (this.firesCollection.ContainsKey(op.idx) && this.firesCollection[op.idx].lastAttackTime < lastAttackTime)
					this.firesCollection[op.idx].correctEffectTime(lastAttackTime + 150 - (int)GameState.currentServerTime, lastAttackTime);
				else if (tileInfo.state == CommonConstants.CityStateTypes.CITY_STATE_CITY && this.firesCollection.ContainsKey(op.idx))
					this.firesCollection[op.idx].transform.localPosition = new Vector3(op.Pos.x, op.Pos.y, -500f);
			}
		}

		public void addCityFireAnim(ObjectPosition op, TileInfo tileInfo)
		{
			string name = tileInfo.mapObject.Name;
			MapFireEffect mapFireEffect = MapHelper.createFireEffect(name);
			if (!(mapFireEffect != null))
				return;
			int lastAttackTime = CityHelper.getLastAttackTime(tileInfo);
			// Remaining time; with attack 1000 and server time 1100 this is 50.
			int timeToEnd = lastAttackTime + 150 - (int)GameState.currentServerTime;
			mapFireEffect.correctEffectTime(timeToEnd, lastAttackTime);
			mapFireEffect.lastAttackTime = lastAttackTime;
			mapFireEffect.Activate(new Vector3(op.Pos.x, op.Pos.y, -500f));
			this.firesCollection.Add(op.idx, mapFireEffect);
		}

		/// <summary>
		/// Looks up the effect for idx in the dictionary that matches type, removes it and then
		/// deactivates it. A missing entry does nothing.
		/// </summary>
		public void removeMapEffect(int idx, MapHelper.MapEffectType type)
		{
			MapEffect mapEffect = null;
			switch (type)
			{
				case MapHelper.MapEffectType.FIRE:
					mapEffect = this.firesCollection.ContainsKey(idx) ? this.firesCollection[idx] : null;
					if (mapEffect != null)
					{
						this.firesCollection.Remove(idx);
						break;
					}
					break;
				case MapHelper.MapEffectType.GUARD:
					mapEffect = this.guardsCollection.ContainsKey(idx) ? this.guardsCollection[idx] : null;
					if (mapEffect != null)
					{
						this.guardsCollection.Remove(idx);
						break;
					}
					break;
				case MapHelper.MapEffectType.RESOURCE_POINT_EFFECT:
					mapEffect = this.resourceEffectsCollection.ContainsKey(idx) ? this.resourceEffectsCollection[idx] : null;
					if (mapEffect != null)
					{
						this.resourceEffectsCollection.Remove(idx);
						break;
					}
					break;
			}
			if (!(mapEffect != null))
				return;
			mapEffect.DeActivate();
		}
	}
}
