/*
 * Places one map object on screen and tracks which sprite atlases it draws into. Its layers are
 * split into static and animated lists. The constructor registers the object with its collection
 * and picks its layers. Setters for position, rotation, inversion, object and visibility mark the
 * affected atlases dirty in the collection or reselect the layers. Animate advances animated
 * frames and marks the atlases it changes. fillStaticLayers and fillAnimatedLayers then push
 * sprites into the batches, but only for atlases the collection has listed as dirty.
 */
using UnityEngine;
using System;
using dalbelix.animation.bin;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.components;

namespace dalbelix.animation
{
	public class ObjectPosition
	{
		/// <summary>
		/// Starting length of every per-layer array and the step by which selectActiveLayer grows
		/// them.
		/// </summary>
		const int ArrMagic = 10;

		public readonly int idx; // Index
		/// <summary>
		/// Set once by the constructor; every later change is reported to this collection through
		/// MarkDirty, ShowObject, HideObject and Index.
		/// </summary>
		public ObjectsCollection objectsCollection;

		public UIWidget.Pivot Pivot = UIWidget.Pivot.Center;
		
		private int id;
		public readonly int ObjectType;
		
		private MapObject mo;
		private Vector2 pos;
		private float rotationAngle;
		private bool inverted;
		/// <summary>
		/// Neither rank field is read or written by this class.
		/// </summary>
		public int sortRank;
		public int tempSortRank;
		private LayerType activeLayer;
		
		public readonly int Depth;
		public readonly int StaticLayId;
		public readonly int AnimatedLayId;

		/// <summary>
		/// Parallel arrays indexed by active-layer slot: the layer chosen for the slot and the
		/// atlas id its current sprite belongs to, or -1 when there is none.
		/// </summary>
		private Layer[] activeLayers = new Layer[ArrMagic];
		private int[] activeLayerAtlasId = new int[ArrMagic];

		private int activeLayerCount;
		
		/// <summary>
		/// Each entry is a slot index into activeLayers for a static layer; only the first
		/// staticLayerCount entries are live.
		/// </summary>
		private int   [] staticLayerIds = new int [ArrMagic];
		
		private int staticLayerCount;
		
		private int   [] animatedLayerIds = new int [ArrMagic];
		/// <summary>
		/// Parallel to animatedLayerIds: the frame currently shown for each animated layer, or -1
		/// until Animate picks one.
		/// </summary>
		private int   [] animatedLayerFrameId = new int [ArrMagic];
		
		private int animatedLayerCount;
		public bool VisiblePassive;
		private bool destroyed;
		
		public          float animTimeBase;

		/// <summary>
		/// Scratch values shared by every instance and overwritten by each method that uses them,
		/// so they hold nothing between calls.
		/// </summary>
		private static int     _frameId1;
		private static int     _frameId2;
		private static int     _layerId;
		private static int     _atlasId;
		private static int     _i;
		private static Layer   _layer;
		private static Frame   _frame;
		private static bool    _b1;
		private static bool    _b2;
		
		public ObjectPosition(ObjectsCollection collection, int id, int ot, bool visible, MapObject mo, LayerType activeLayer, Vector2 pos, bool inverted, int depth, int staticLayId, int animatedLayId)
		{
			objectsCollection	= collection;
			this.id				= id;
			ObjectType			= ot;
			this.mo				= mo;
			this.activeLayer	= activeLayer;
			this.pos			= pos;
			this.inverted		= inverted;
			
			Depth				= depth;
			StaticLayId			= staticLayId;
			AnimatedLayId		= animatedLayId;
			
			// Add returns -1 when another object of the same type already holds this id, so the
			// object is left destroyed and invisible.
			idx					= collection.Add(this, visible);
			
			if(idx > 0)
			{
				VisiblePassive = visible;
				
				if(animatedLayId >= 0)
				{
					if(SystemRandom == null)
					{
						SystemRandom	= new System.Random();
					}
					// Random start offset of 0 to 30 frames, so copies of the same animation do
					// not play in step.
					animTimeBase	= (float)(SystemRandom.NextDouble() * 30.0);
				}
				
				selectActiveLayer();
			}
			else
			{
				VisiblePassive = false;
				destroyed = true;
			}
		}

		/// <summary>
		/// City objects: drawn in lay 1 (static) and lay 2 (animated), never inverted. drawBounds
		/// (outlining the click areas) is passed as false by every caller and draws nothing.
		/// </summary>
		public ObjectPosition(ObjectsCollection collection, int id, int ot, bool visible, MapObject mo, LayerType activeLayer, Vector2 pos, bool drawBounds = false, int depth = 0)
			: this(collection, id, ot, visible, mo, activeLayer, pos, false, depth, 1, 2)
		{
		}
		
		public int Id
		{
			get
			{
				isValid(false);
				return id;
			}
			set
			{
				// Only a change between -1 and a real id is re-indexed; assigning one real id over
				// another is ignored.
				if(isValid(true))
				{
					if(id == -1 && value != -1)
					{
						id = value;
						objectsCollection.Index(idx, ObjectType, id);
					}
					else if(id != -1 && value == -1)
					{
						id = value;
						objectsCollection.Index(idx, ObjectType, id);
					}
				}
			}
		}

		public bool Destroyed
		{
			get { return destroyed; }
		}

		public Vector2 Pos
		{
			get
			{
				isValid(false);
				return pos;
			}
			set
			{
				// Marking the atlases dirty makes the next fill pass redraw them with the new
				// position.
				if (isValid(true) && pos != value)
				{
					pos = value;

					markStaticLayersChanged();
					markAnimatedLayersChanged();
				}
			}
		}

		public float Rotation
		{
			get
			{
				isValid(false);
				return rotationAngle;
			}
			set
			{
				if(isValid(true) && rotationAngle != value)
				{
					rotationAngle = value;

					markStaticLayersChanged();
					markAnimatedLayersChanged();
				}
			}
		}

		public void Replace(MapObject mo, LayerType activeLayer)
		{
			if (isValid(true))
			{
				if (this.mo != mo || this.activeLayer != activeLayer)
				{
					this.mo = mo;
					this.activeLayer = activeLayer;
					
					selectActiveLayer();
				}
			}
		}

		public void Set(MapObject mo, LayerType activeLayer, Vector2 pos)
		{
			if (isValid(true))
			{
				if (this.mo != mo || this.activeLayer != activeLayer)
				{
					this.mo = mo;
					this.activeLayer = activeLayer;
					// _b1 means the object or layer changed and _b2 means the position changed; a
					// full reselect already marks every old atlas dirty, so the position marks are
					// only needed when _b1 is false.
					_b1 = true;
				}
				else
				{
					_b1 = false;
				}
				
				if (this.pos != pos)
				{
					this.pos = pos;
					_b2 = true;
				}
				else
				{
					_b2 = false;
				}
				
				if(_b1)
				{
					selectActiveLayer();
				}
				else if(_b2)
				{
					markStaticLayersChanged();
					markAnimatedLayersChanged();
				}
			}
		}

		public MapObject MO
		{
			get
			{
				isValid(false);
				return mo;
			}
			set
			{
				if(isValid(true) && mo != value)
				{
					mo = value;
					
					selectActiveLayer();
				}
			}
		}

		public bool Inverted
		{
			get
			{
				isValid(false);
				return inverted;
			}
			set
			{
				if(isValid(true) && inverted != value)
				{
					inverted = value;
					
					markStaticLayersChanged();
					markAnimatedLayersChanged();
				}
			}
		}

		public LayerType ActiveLayer
		{
			get
			{
				isValid(false);
				return activeLayer;
			}
			set
			{
				if(isValid(true) && value != activeLayer)
				{
					activeLayer = value;
					
					selectActiveLayer();
				}
			}
		}
		
		public bool Visible
		{
			get
			{
				isValid(false);
				return VisiblePassive;
			}
			set
			{
				if(isValid(true) && value != VisiblePassive)
				{
					VisiblePassive	= value;
					
					// The collection's visible set decides which objects UpdateAnimation animates;
					// reselecting then either picks the layers again or, when hidden, drops them
					// all.
					if(value)
					{
						objectsCollection.ShowObject(idx);
					}
					else
					{
						objectsCollection.HideObject(idx);
					}
					
					selectActiveLayer();
				}
			}
		}

		private void markStaticLayersChanged()
		{
			if (StaticLayId < 0)
				return;

			// staticLayerIds holds slots, so each entry is mapped through activeLayerAtlasId to
			// reach the atlas to mark.
			for (_i = 0; _i < staticLayerCount; _i++)
			{
				_atlasId = activeLayerAtlasId[staticLayerIds[_i]];

				if (_atlasId >= 0)
				{
					objectsCollection.MarkDirty(_atlasId, StaticLayId);
				}
			}
		}

		private void markAnimatedLayersChanged(bool resetFrameId = false)
		{
			if (AnimatedLayId < 0)
				return;

			for (_i = 0; _i < animatedLayerCount; _i++)
			{
				// On reset the frame is set back to -1, so the next Animate marks nothing for the
				// old frame and picks a new one.
				if (resetFrameId)
				{
					_layerId = animatedLayerIds[_i];
					_atlasId = activeLayerAtlasId[_layerId];
					animatedLayerFrameId[_i] = -1;
				}
				else
				{
					_atlasId = activeLayerAtlasId[animatedLayerIds[_i]];
				}

				if (_atlasId >= 0)
				{
					objectsCollection.MarkDirty(_atlasId, AnimatedLayId);
				}
			}
		}

		private void selectActiveLayer()
		{
			// The atlases of the old layers are marked dirty before the counts are cleared, so the
			// sprites they still hold get redrawn.
			if (activeLayerCount > 0)
			{
				markStaticLayersChanged();
				staticLayerCount = 0;

				markAnimatedLayersChanged(true);
				animatedLayerCount = 0;
			}

			activeLayerCount = 0;
			
			// A hidden object keeps no layers, so Animate and the fill methods have nothing to
			// draw for it.
			if(!VisiblePassive)
				return;

			foreach (var layer in mo.SelectLayer(activeLayer))
			{
				// A layer with more than one frame is animated only if the object has an animated
				// draw layer; otherwise it falls to the static branch and shows frame 0, and a
				// layer with no frames is skipped.
				if (layer.FramesCount > 1 && AnimatedLayId >= 0)
				{
					_layerId = activeLayerCount;
					
					// Growth example: with 10 slots filled and a length of 10, both arrays are
					// resized to 20.
					if(activeLayers.Length <= activeLayerCount)
					{
						Array.Resize(ref activeLayers, activeLayerCount + ArrMagic);
						Array.Resize(ref activeLayerAtlasId, activeLayerCount + ArrMagic);
					}
					
					activeLayers[_layerId] = layer;

					if(animatedLayerIds.Length <= animatedLayerCount)
					{
						Array.Resize(ref animatedLayerIds, animatedLayerCount + ArrMagic);
						Array.Resize(ref animatedLayerFrameId, animatedLayerCount + ArrMagic);
					}
					
					animatedLayerIds[animatedLayerCount]			= _layerId;
					animatedLayerFrameId[animatedLayerCount]		= -1;
					
					// The atlas stays -1 until Animate picks the first frame and looks up its
					// sprite.
					activeLayerAtlasId[_layerId]					= -1;
					
					animatedLayerCount++;
					activeLayerCount++;
				}
				else if (layer.FramesCount > 0 && StaticLayId >= 0)
				{
					_layerId = activeLayerCount;
					
					if(activeLayers.Length <= activeLayerCount)
					{
						Array.Resize(ref activeLayers, activeLayerCount + ArrMagic);
						Array.Resize(ref activeLayerAtlasId, activeLayerCount + ArrMagic);
					}
					
					activeLayers[_layerId] = layer;

					if(staticLayerIds.Length <= staticLayerCount)
					{
						Array.Resize(ref staticLayerIds, staticLayerCount + ArrMagic);
					}
					
					staticLayerIds[staticLayerCount]	= _layerId;
					
					// The image name of the first frame is looked up in the sprite table for its
					// atlas id; a name that is not there gives -1 and the layer is never drawn.
					_atlasId = KHAWUIHelper.Sprites.ContainsKey(layer.Frames[0].ImageName)
						? KHAWUIHelper.Sprites[layer.Frames[0].ImageName]
					    : -1;

					activeLayerAtlasId[_layerId]		= _atlasId;
					
					if (_atlasId >= 0)
					{
						objectsCollection.MarkDirty(_atlasId, StaticLayId);
					}
					
					staticLayerCount++;
					activeLayerCount++;
				}
			}
		}
		
		public virtual void Animate(float time)
		{
			if (destroyed || AnimatedLayId < 0 || !VisiblePassive)
				return;

			for (_i = 0; _i < animatedLayerCount; _i++)
			{
				_layerId		= animatedLayerIds[_i];
				_frameId1		= animatedLayerFrameId[_i];
				// Frame index = floor(animTimeBase + time * FrameRate) mod FramesCount; for
				// example, base 2.5, time 1, rate 12 and 8 frames give floor(14.5) = 14, which is
				// frame 6.
				_frameId2		= (Mathf.FloorToInt(animTimeBase + time * activeLayers[_layerId].FrameRate)) % activeLayers[_layerId].FramesCount;

				if (_frameId2 != _frameId1)
				{
					// The atlas of the old frame is marked so its sprite is cleared; on the first
					// frame (-1) there is nothing to clear.
					if (_frameId1 >= 0)
					{
						_atlasId = activeLayerAtlasId[_layerId];

						if (_atlasId >= 0)
						{
							objectsCollection.MarkDirty(_atlasId, AnimatedLayId);
						}
					}

					animatedLayerFrameId[_i]	= _frameId2;

					_atlasId = KHAWUIHelper.Sprites.ContainsKey(activeLayers[_layerId].Frames[_frameId2].ImageName)
					    ? KHAWUIHelper.Sprites[activeLayers[_layerId].Frames[_frameId2].ImageName]
					    : -1;

					activeLayerAtlasId[_layerId]	= _atlasId;
					
					if (_atlasId >= 0)
					{
						objectsCollection.MarkDirty(_atlasId, AnimatedLayId);
					}
				}
			}
		}
		
		public void Destroy(bool unregister)
		{
			if(destroyed)
				return;
			
			destroyed = true;
			
			// Clear passes false, because the whole collection is being emptied and no redraw is
			// needed.
			if(unregister)
			{
				markStaticLayersChanged();
				markAnimatedLayersChanged();
			}
        }

		public static System.Random SystemRandom = null;

		private bool isValid(bool throwException = true)
		{
            return !destroyed && objectsCollection != null;
        }

        public void fillStaticLayers(RenderAtlas.IntDictIntHashSet DirtyRenderers, SpriteBatch[] batches)
        {
            if (destroyed || StaticLayId < 0)
				return;

			// Nothing is added unless this draw layer has dirty atlases.
			if (!DirtyRenderers.ContainsKey(StaticLayId))
				return;

            // _i is advanced at the top of the loop, so continue still moves on to the next layer.
            for (_i = -1; _i < staticLayerCount-1;)
			{
				_i++;

                _layerId = staticLayerIds[_i];
                _atlasId = activeLayerAtlasId[_layerId];

				if (_atlasId < 0 || !DirtyRenderers.ContainsValue(StaticLayId, _atlasId))
					continue;

				_layer = activeLayers[_layerId];
				_frame = _layer.Frames[0];
				// A layer on the same atlas as the first static layer is drawn at the object's
				// base Depth; any other layer adds its own layer Depth.
				var depth = activeLayerAtlasId[staticLayerIds[_i]] == activeLayerAtlasId[staticLayerIds[0]]
					? Depth
					: Depth + _layer.Depth;

				// Inverted objects mirror the frame offset and flip the sprite horizontally; the
				// value AddSprite returns replaces the stored atlas id for the slot.
				activeLayerAtlasId[_layerId] = batches[StaticLayId].AddSprite(
					_frame.ImageName, 
					pos + (inverted ? -_frame.Position : _frame.Position), 
					depth,
					Pivot,
					inverted ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing,
					rotationAngle
				);
					
            }
        }

		public void fillAnimatedLayers(RenderAtlas.IntDictIntHashSet DirtyRenderers, SpriteBatch[] batches)
		{
            if (destroyed || AnimatedLayId < 0)
				return;

			if (!DirtyRenderers.ContainsKey(AnimatedLayId))
				return;

            for (_i = -1; _i < animatedLayerCount-1;)
			{
				_i++;

                _frameId1 = animatedLayerFrameId[_i];
				// A layer with no frame picked by Animate yet is skipped.
				if(_frameId1 < 0)
					continue;

                _layerId = animatedLayerIds[_i];
                _atlasId = activeLayerAtlasId[_layerId];

				if(_atlasId < 0 || !DirtyRenderers.ContainsValue(AnimatedLayId, _atlasId))
					continue;

                _layer = activeLayers[_layerId];
				_frame = _layer.Frames[_frameId1];

				var depth = activeLayerAtlasId[animatedLayerIds[_i]] == activeLayerAtlasId[staticLayerIds[0]]
					? Depth
					: Depth + _layer.Depth;

				activeLayerAtlasId[_layerId] = batches[AnimatedLayId].AddSprite(
					_frame.ImageName, 
					pos + (inverted ? -_frame.Position : _frame.Position), 
					depth,
					Pivot,
					inverted ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing,
					rotationAngle
				);
            }
        }

        public void setAlpha()
        {
        }

        public Vector2 getIndicatorPos()
        {
            return new Vector2(pos.x + MO.levelIndicatorPos.x, pos.y + MO.levelIndicatorPos.y);
        }

        public Vector2 getMapIndicatorPos()
        {
			// The point sits one quarter of the object's pixel height below its position.
			return new Vector2(pos.x, pos.y - mo.PixelSize.y *0.25f);
		}

        public Vector2 tilePosition()
        {
            float i, j;
            // Reverses the city tile centre projection; for example, position (38, -50) gives i =
            // 2.5 and j = 1, so the tile is (floor 3.5, floor 1.5) = (3, 1).
            i = (ObjectsCollection.CityPositionTop.y - pos.y) / ObjectsCollection.CityTileSize.y;
            j = (pos.x + ObjectsCollection.CityPositionTop.x) / ObjectsCollection.CityTileSize.x;
            return new Vector2(Mathf.Floor(i + j), Mathf.Floor(i - j));
        }

        public int serverPosition()
        {
            Vector2 tilePos = tilePosition();
            // Packs the tile as x * 10000 + y, so tile (3, 1) becomes 30001.
            return (int)(tilePos.y + tilePos.x * 10000);
        }

		public Building getBuilding()
		{
			// Id is matched against the game's city buildings list; its building type is resolved
			// through buildingsDict, and an object with no match gets the default building.
			if (GameState.cityBuildingsList.Exists(x => x.Id == Id))
			{
				CityBuilding cityBuilding = GameState.cityBuildingsList.Find(x => x.Id == Id);
				return GameStateStatic.buildingsDict[cityBuilding.BuildingId()];
			}

			return Defaults.Building;
		}

		public CityBuilding getCityBuilding()
		{
			return GameState.cityBuildingsList.Exists(x => x.Id == Id)
				? GameState.cityBuildingsList.Find(x => x.Id == Id)
				: Defaults.CityBuilding;
		}
	}
}
