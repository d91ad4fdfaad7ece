/*
 * Runs the world map view. It listens to a touch controller's move and click events and turns
 * camera positions into map offsets and tile coordinates. From these it registers background
 * tiles, sector objects, cities, user marks, army movement lines and trade carriage lines with the
 * renderer's object collection. enterEnabledState and willLeaveEnabledState/leaveEnabledState
 * switch the view, its helper objects and its event handlers on and off, and updateMap asks
 * LateUpdate to redraw everything. A coroutine hides far-away objects in batches. Version requests
 * for map sectors and data layers are built from static per-layer sector sets.
 */
namespace dalbelix.controllers
{
	using animation;
	using animation.bin;
	using communication;
	using components;
	using data;
	using data.map;
	using data.model;
	using quest;
	using render;
	using ui.map;
	using ui.viewport;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	/// <summary>
	/// Awake fetches both components with GetComponent, so they must sit on the same GameObject.
	/// </summary>
	[RequireComponent(typeof(MapObjectsRenderer), typeof(TouchController))]
	public class GlobalMapController : MonoBehaviour, Controller
	{
		private MapObjectsRenderer mRenderer;
		private TouchController mTouchController;

		/// <summary>
		/// Pixel form of the hide distance, worked out lazily by check; zero means it has not been
		/// worked out yet. It is static, so every instance shares it.
		/// </summary>
		private static int pixelShowingDistanceDX = 0;
		private static int pixelShowingDistanceDY = 0;
		/// <summary>
		/// Half-size in tiles of the square around the centre tile that FillCities scans; check
		/// also uses it for the hide distance.
		/// </summary>
		private const int showingDistanceDX = 10;
		private const int showingDistanceDY = 10;

		public List<GameObject> objectsToEnable;

		private Vector2 lastCenterPosition = new Vector2(0, 0);
		/// <summary>
		/// Awake hands this to TouchController.ZoomingRange; the touch controller decides what its
		/// four parts mean.
		/// </summary>
		private Vector4 CAMERA_ZOOMING_RANGE = new Vector4(0.7f, 1.3f, 30f, 15f);
		/// <summary>
		/// Fallback in tiles, used by enterEnabledState when TouchCanvasTileSize is below 0.1
		/// (unset); Init multiplies it by TileSize to widen the touch canvas past the map border.
		/// </summary>
		private const float DefaultCanvasTileSize = 3.4f;

		public float TouchCanvasTileSize;

		private static Vector2 TileSize = ObjectsCollection.MapTileSize;

		/// <summary>
		/// Set when a click starts moving the camera to a tile; nothing in this class sets it back
		/// to false.
		/// </summary>
		public bool isMapBlocked;

		/// <summary>
		/// Deactivates the listed helper objects and disables the renderer, the touch controller
		/// and this component. The event handlers are removed separately in willLeaveEnabledState.
		/// </summary>
		public void leaveEnabledState()
		{
			if (null != objectsToEnable)
			{
				foreach (GameObject go in objectsToEnable)
				{
					if (null != go)
					{
						go.SetActive(false);
					}
				}
			}

			mRenderer.enabled = false;
			mTouchController.enabled = false;

			enabled = false;
		}

		/// <summary>
		/// Removes the handlers that enterEnabledState adds; without this pairing, repeated enter
		/// calls would stack duplicate onMove/onClick subscriptions.
		/// </summary>
		public void willLeaveEnabledState()
		{
			mTouchController.OnMove -= onMove;
			mTouchController.OnClick -= onClick;
		}

		public void enterEnabledState()
		{
			// mapEnabled gates FillWindow; until this point every fill request returns at once.
			enabled = true;
			mapEnabled = true;

			if (TouchCanvasTileSize < 0.1f)
				TouchCanvasTileSize = DefaultCanvasTileSize;

			mTouchController.OnMove += onMove;
			mTouchController.OnClick += onClick;
			mTouchController.MapCamera.enabled = true;

			if (null != objectsToEnable)
			{
				foreach (GameObject go in objectsToEnable)
				{
					if (null != go)
					{
						go.SetActive(true);
					}
				}
			}

			mRenderer.enabled = true;
			mTouchController.enabled = true;
		
			// Assigning the stored flags back through the properties re-syncs the GameObjects,
			// because the setters also act when activeSelf differs from the stored value.
			ShowGrid = showGrid;
			ShowDistance = showDistance;

			// The coroutine sets HideObjectsIsWorking on its first line, before its first yield.
			// Nothing here clears it, so re-entering never starts a second hiding loop.
			if (!HideObjectsIsWorking)
				StartCoroutine(HideFarObjectsCoroutine());
		}

		public void willEnterEnabledState()
		{
		}

		[HideInInspector]
		public GameObject goMapGrid;
		[HideInInspector]
		public GameObject goDistance;
		[HideInInspector]
		private bool showGrid;
		private bool showIndicators;
		[HideInInspector]
		public bool showDistance;
		/// <summary>
		/// Reads false whenever there is no grid object. The setter does nothing without one;
		/// otherwise it stores the flag, activates the grid to match and snaps it to the camera
		/// position.
		/// </summary>
		public bool ShowGrid
		{
			get { return null != goMapGrid ? showGrid : false; }
			set
			{
				if (null != goMapGrid)
				{
					if (showGrid != value || goMapGrid.activeSelf != value)
					{
						goMapGrid.SetActive(showGrid = value);
						UpdateMapGridPosition();
					}
				}
			}
		}

		/// <summary>
		/// Turning indicators on asks LateUpdate for a full redraw; turning them off removes the
		/// indicator through the object collection.
		/// </summary>
		public bool ShowIndicators
		{
			get { return showIndicators; }
			set
			{
				showIndicators = value;
				if (showIndicators)
					needUpdateMap = true;
				else
					mRenderer.objectsCollection.removeMapIndicatorForObject(0);
			}
		}

		/// <summary>
		/// Reads false without a distance object; turning the overlay on also repositions it at
		/// once.
		/// </summary>
		public bool ShowDistance
		{
			get { return null != goDistance ? showDistance : false; }
			set
			{
				if (null != goDistance)
				{
					if (showDistance != value || goDistance.activeSelf != value)
					{
						goDistance.SetActive(showDistance = value);
						if (value)
							UpdateShadowPosition();
					}
				}
			}
		}

		/// <summary>
		/// Size, in background tiles, of the window that FillBackGround fills. It also sets the
		/// half-spans that updateViewportBorders uses around the current tile.
		/// </summary>
		public int L0WindowWidth;
		public int L0WindowHeight;
		public int L0TilePixelWidth { get { return l0TilePixelWidth; } }
		public int L0TilePixelHeight { get { return l0TilePixelHeight; } }
		public int[,] L0Images { get { return l0ImageIDs; } }
		private int l0TilePixelWidth;
		private int l0TilePixelHeight;
		/// <summary>
		/// Background image ids indexed [x, y], filled by Init; FillWindow does nothing while this
		/// is null.
		/// </summary>
		public int[,] l0ImageIDs;
		/// <summary>
		/// Viewport clip rectangle in map tiles: x is min tile x, y is max tile x, z is min tile y,
		/// w is max tile y. getInterSectCoordViewport tests points against it.
		/// </summary>
		public Vector4 viewportTileBorders = new Vector4(0f, 0f, 0f, 0f);

		private Vector2 direction;
		private float distance;
		private Vector3 position;
		/// <summary>
		/// Added to the snapped grid position in UpdateMapGridPosition.
		/// </summary>
		public Vector2 MapGridOffset;

		private float MapOffsetY;
		/// <summary>
		/// Set by Init to minus half the background's pixel width, so background column x is drawn
		/// at XOffset + x * l0TilePixelWidth and the map is centred on local x = 0.
		/// </summary>
		private float XOffset;
		public Vector2 currentTile = new Vector2(0, 0);
		private Vector2 tilePos;

		private bool mapEnabled;
		/// <summary>
		/// needUpdateMap triggers a full refill of background, tiles, cities and marks in
		/// LateUpdate; needUpdateMovements triggers a refill of army and carriage lines.
		/// </summary>
		private bool needUpdateMap;
		public bool needUpdateMovements;

		/// <summary>
		/// Diamond polygons built by Init and passed to the touch controller as its borders.
		/// </summary>
		public Poligon mapTouchBorder;
		public Poligon mapTouchCanvas;

		private bool HideObjectsIsWorking;
		private bool RequestChangesIsWorking;

		/// <summary>
		/// Movement lines keyed by army id and by carriage id, plus user marks keyed by map cell id
		/// (x + 10000 * y) with the id returned by registerUserMark.
		/// </summary>
		public Dictionary<int, WorldMapArmyMovementLine> armyMovements = new Dictionary<int, WorldMapArmyMovementLine>();
		public Dictionary<int, WorldMapArmyMovementLine> tradeCarriages = new Dictionary<int, WorldMapArmyMovementLine>();
		public Dictionary<int, int> userMarks = new Dictionary<int, int>();

		/// <summary>
		/// Set in Awake; getInstance returns whichever instance woke last.
		/// </summary>
		private static GlobalMapController _instance = null;

		/// <summary>
		/// One set per layer (0 can-build, 1 object type, 2 object id) of the sector numbers last
		/// put in a request by getSectorsMap. It is static, so it outlives any one instance until
		/// clearCurrentSectors empties it.
		/// </summary>
		private static HashSet<int>[] currentSectors = new HashSet<int>[3];

		/// <summary>
		/// Offset of the last drawn window; FillWindow skips a move-driven redraw when the squared
		/// change is under 0.5, i.e. under about 0.71 background tiles.
		/// </summary>
		private Vector2 prevOffset = Vector2.zero;

		public static GlobalMapController getInstance()
		{
			return _instance;
		}

		/// <summary>
		/// Stores the move data and converts the camera's world position into this transform's
		/// local pixel space. It then recomputes the viewport, redraws the window from the matching
		/// background offset and moves the grid.
		/// </summary>
		void onMove(Vector3 cameraPosition, Vector2 direction, float distance)
		{
			this.direction = direction;
			this.distance = distance;
			position = transform.InverseTransformPoint(cameraPosition);
			updateViewportBorders(position);
			FillWindow(PixelToOffset(position), position);

			UpdateMapGridPosition();
		}

		/// <summary>
		/// Snaps the grid to the tile lattice: with TileSize.x of 100, position.x 250 gives
		/// Floor(2.5) * 100 = 200 and -50 gives -100, before MapGridOffset is added.
		/// </summary>
		private void UpdateMapGridPosition()
		{
			if (!ShowGrid)
				return;

			float x = Mathf.Floor(position.x / TileSize.x) * TileSize.x + MapGridOffset.x;
			float y = Mathf.Floor(position.y / TileSize.y) * TileSize.y + MapGridOffset.y;
			goMapGrid.transform.localPosition = new Vector3(x, y);
		}

		/// <summary>
		/// Takes currentTile from the position field. The borders are the current tile plus or
		/// minus half the window, using integer halves: a width of 15 gives 7, so x runs from
		/// currentTile.x - 7 to currentTile.x + 7.
		/// </summary>
		private void updateViewportBorders(Vector3 pos)
		{
			currentTile = MapObjectsCollection.MapPixelToTile(position);

			Controls.get<ViewPortTopLeftMobile>().UpdateCoordinates();
			viewportTileBorders = new Vector4(currentTile.x - L0WindowWidth / 2, currentTile.x + L0WindowWidth / 2,
				currentTile.y - L0WindowHeight / 2, currentTile.y + L0WindowHeight / 2);
		}

		/// <summary>
		/// Clicks do nothing until the tutorial is finished or when they fall outside the map's
		/// tile range. With the lens open, a click only closes it. Otherwise the map is blocked,
		/// zoomed in and moved to the tile over 0.3 s, and the callback then refreshes the viewport
		/// and opens the lens with the decoded tile.
		/// </summary>
		void onClick(Vector3 pos)
		{
			if (!QuestHelper.isTutorialFinished())
				return;

			Vector3 localPos = transform.InverseTransformPoint(pos);
			tilePos = MapObjectsCollection.MapPixelToTile(localPos);
			if (tilePos.x >= 0 && tilePos.x < GameState.mapWidth && tilePos.y >= 0 && tilePos.y < GameState.mapHeight)
			{
				LensControl lens = Controls.get<LensControl>();
				if (lens.isActiveAndEnabled)
				{
					lens.HideControl();
				}
				else
				{
					isMapBlocked = true;
					ZoomMapIn();
					MoveGlobalMapToTile(tilePos, 0.3f, delegate
					{
						updateViewportBorders(position);
						// The callback reads the tilePos field when the move finishes, not a copy
						// taken at click time.
						lens.SetMapObject(decode(tilePos))
							.ShowControl();
					});
				}
			}
		}

		/// <summary>
		/// Resets the redraw flags and pushes the zoom range and inertial scrolling setting into
		/// the touch controller before any handlers are attached.
		/// </summary>
		void Awake()
		{

			_instance = this;
			mapEnabled = false;
			needUpdateMap = false;
			needUpdateMovements = false;

			mRenderer = GetComponent<MapObjectsRenderer>();
			mTouchController = GetComponent<TouchController>();
			mTouchController.ZoomingRange = CAMERA_ZOOMING_RANGE;
			mTouchController.disableInertialScroll = false;
		}

		void Start()
		{
			// MapImage has to be initialised before DecodeL0Image can work. The default background
			// sprite's size becomes the background tile size used by PixelToOffset, FillBackGround
			// and Init.
			MapImage.init(KHAWUIHelper.AnimationInfo);
			MapObject map_image = MapImage.DecodeL0Image(MapImage.DefaultL0ImageId);
			l0TilePixelWidth = KHAWUIHelper.GetSprite(map_image.Name).width;
			l0TilePixelHeight = KHAWUIHelper.GetSprite(map_image.Name).height;
			MapOffsetY = -l0TilePixelWidth * TileSize.x / 2;
		}

		/// <summary>
		/// Redraws when either flag is set, with ignoreOffsetDiff true so that even a camera that
		/// has not moved is redrawn. Movement lines are animated every frame.
		/// </summary>
		void LateUpdate()
		{
			if (needUpdateMap || needUpdateMovements)
			{
				position = transform.InverseTransformPoint(mTouchController.CameraWorldPosition);
				FillWindow(PixelToOffset(position), position, true);
			}
			UpdateArmyMovements();
		}

		/// <summary>
		/// Does not draw; it only refreshes the viewport and sets both flags so the next LateUpdate
		/// performs a full redraw.
		/// </summary>
		public void updateMap()
		{
			updateViewportBorders(position);
			needUpdateMap = true;
			needUpdateMovements = true;
		}

		/// <summary>
		/// Picks the centre tile in this order: the last drawn centre while in map mode with the
		/// short map ready; else the player's capital; else (400, 400). Cell coordinates pack x +
		/// 10000 * y, so 3050412 decodes to x = 412, y = 305.
		/// </summary>
		public Vector2 getCurrentTilePosition()
		{
			Vector2 center;
			if (GameController.CurrentMode == GameMode.Map && GameState.checkShortMapReady())
				center = lastCenterPosition;
			else if (GameState.selfCapitalCityId != 0)
			{
				int pos = GameState.selfCapitalCity.CellCoordinates;
				center = new Vector2(pos % 10000, pos / 10000);
			}
			else center = new Vector2(400, 400);

			return center;
		}

		/// <summary>
		/// Move-driven calls (ignoreOffsetDiff false) redraw both groups, but only once the offset
		/// has changed enough. Flag-driven calls from LateUpdate always pass the distance gate but
		/// redraw only the groups whose flag is set. Each group clears its own flag afterwards.
		/// </summary>
		private void FillWindow(Vector2 offset, Vector3 localPosition, bool ignoreOffsetDiff = false)
		{
			if (!mapEnabled) return;
			if (l0ImageIDs == null) return;

			if (ignoreOffsetDiff || (prevOffset - offset).sqrMagnitude >= 0.5f)
			{
				if (needUpdateMap || !ignoreOffsetDiff)
				{
					FillBackGround(offset);
					FillTileObjects(localPosition);
					// Cities are skipped while GameState.mapWidth is still -1.
					if (GameState.mapWidth != -1)
						FillCities(localPosition);
					FillMarks();
					needUpdateMap = false;
				}
				if (needUpdateMovements || !ignoreOffsetDiff)
				{
					FillArmyMovements();
					FillTradeCarriages();
					needUpdateMovements = false;
				}
				UpdateShadowPosition();

				prevOffset = offset;
			}
		}

		/// <summary>
		/// The offset is truncated to the window's top-left background cell. Cells outside the
		/// background grid use image id 0, and rows are placed downward at -y * l0TilePixelHeight.
		/// </summary>
		private void FillBackGround(Vector2 offset)
		{
			int cx = (int)offset.x;
			int cy = (int)offset.y;

			int map_index;
			for (int i = 0; i < L0WindowWidth; ++i)
			{
				for (int j = 0; j < L0WindowHeight; ++j)
				{
					int x = cx + i;
					int y = cy + j;
					if (x < GameState.l0MapWidth && y < GameState.l0MapHeight && x >= 0 && y >= 0)
						map_index = l0ImageIDs[x, y];
					else
						map_index = 0;

					MapObject map_image = MapImage.DecodeL0Image(map_index);
					if (map_image != null)
					{
						mRenderer.objectsCollection.registerVisibleBackgroundObject(x, y, new Vector2(XOffset + x * l0TilePixelWidth,
							-y * l0TilePixelHeight), map_image);
					}
				}
			}
		}

		/// <summary>
		/// Adds a mark only when its cell is not tracked yet and lies inside the viewport (outcode
		/// 0). Marks that have disappeared are removed in FillCities.
		/// </summary>
		private void FillMarks()
		{
			foreach (UserMark userMark in GameState.userMarksList)
			{
				Vector3 localPosition = (Vector3)DALBELIXHelper.getVectorCoordinates(userMark.MapCell);
				if (!userMarks.ContainsKey(userMark.MapCell) && getInterSectCoordViewport(localPosition) == 0)
				{
					MapObject mo = KHAWUIHelper.GetMapObjectByName("global_map_user_mark_red");
					int userMarkId = mRenderer.objectsCollection.registerUserMark(userMark, mo);

					userMarks.Add(userMark.MapCell, userMarkId);
				}
			}
		}

		/// <summary>
		/// Samples points in tile steps up to two sector widths and heights either side of the
		/// camera and converts each to a tile. Within the 0..800 tile range it collects the sector
		/// numbers that hold data, then registers every tile object of those sectors.
		/// </summary>
		private void FillTileObjects(Vector3 localPosition)
		{
			HashSet<int> sectorsToRegister = new HashSet<int>();

			for (int countX = -2 * GameState.l1SectorWidth; countX < 2 * GameState.l1SectorWidth; countX += 1)
			{
				for (int countY = -2 * GameState.l1SectorHeight; countY < 2 * GameState.l1SectorHeight; countY += 1)
				{
					float x = localPosition.x + countX * TileSize.x;
					float y = localPosition.y + countY * TileSize.y;

					Vector2 tile = MapObjectsCollection.MapPixelToTile(new Vector2(x, y));
					if (tile.x >= 0 && tile.y >= 0 && tile.x < 801 && tile.y < 801)
					{
						// Sector number is column plus row times sectors per row: with a sector
						// width of 20 and 40 sectors per row, tile (45, 70) gives 2 + 40 * 3 =
						// 122.
						int n = Mathf.FloorToInt(tile.x / GameState.l1SectorWidth) + GameState.l1MapWidth *
							Mathf.FloorToInt(tile.y / GameState.l1SectorHeight);

						if (GameState.map_sectors.ContainsKey(n) && GameState.map_sectors[n] != null &&
							GameState.map_sectors[n].Length > 0)
						{
							if (!sectorsToRegister.Contains(n))
							{
								sectorsToRegister.Add(n);
							}
						}
					}
				}
			}

			foreach (int sectorId in sectorsToRegister)
			{
				foreach (MapSectorMP tile in GameState.map_sectors[sectorId])
				{
					MapObject map_image = MapImage.DecodeComplexObject(tile.ImageId);

					if (map_image == null)
					{
						// Tiles whose image id cannot be decoded are logged and skipped, so one
						// bad id does not stop the sector.
						Debug.LogError("Can't decode l1 tile with image id: " + tile.ImageId);
						continue;
					}
					mRenderer.objectsCollection.registerVisibleTileObject(tile, map_image, tile.ImageId);
				}
			}
		}


		#region register cities

		/// <summary>
		/// Records the centre tile (read later by getCurrentTilePosition) and triggers a short map
		/// sync. It then checks each tile of the 21 by 21 square around the centre, clipped to the
		/// map, and registers or unregisters city objects and stale user marks.
		/// </summary>
		private void FillCities(Vector3 localPosition)
		{
			lastCenterPosition = MapObjectsCollection.MapPixelToTile(localPosition);
			MyConn.instance().shortSyncMap();

			int sid = GameState.getSectorNumByCoords((int)lastCenterPosition.x, (int)lastCenterPosition.y);

			int mapCellId, type, id;
			bool canBuild;
			bool switchTutorialResource = false;
			for (int i = (int)lastCenterPosition.x - showingDistanceDX; i <= (int)lastCenterPosition.x + showingDistanceDX; ++i)
			{
				if (i < 0 || i >= GameState.mapWidth) { continue; }
				for (int j = (int)lastCenterPosition.y - showingDistanceDY; j <= (int)lastCenterPosition.y + showingDistanceDY; ++j)
				{
					if (j < 0 || j >= GameState.mapHeight) { continue; }
					mapCellId = i + 10000 * j;

					// The player's own NPC city cell overrides the sector data as type 2 with its
					// city id. From then on switchTutorialResource stays true for the rest of this
					// scan.
					if (GameState.npc_cities != null &&
						GameState.npc_cities.ContainsKey(GameState.selfUserId) && GameState.npc_cities[GameState.selfUserId].CellCoord == mapCellId)
					{
						type = 2;
						canBuild = false;
                        id = GameState.npc_cities[GameState.selfUserId].CityId;
                        switchTutorialResource = true;
					}
					else
					{
						sid = GameState.getSectorNumByCoords(i, j);
						int cids = GameState.getTileCoordInSector(i, j);
						type = GameState.getObjectTypeBySectorCoords(sid, cids);
						canBuild = GameState.getCanBuildBySectorCoords(sid, cids);
						id = GameState.getObjectIdBySectorCoords(sid, cids);
					}

					// A tracked mark no longer present in userMarksList is unregistered. A mark
					// still present on an empty tile (id 0, type 1) makes the tile count as type
					// 4, which keeps it out of the empty-tile clause of the removal branch below.
					if (userMarks.ContainsKey(mapCellId))
					{
						if (!GameState.userMarksList.Exists((UserMark mark) => mark.MapCell == mapCellId))
						{
							mRenderer.objectsCollection.unregisterUserMark(userMarks[mapCellId]);
							userMarks.Remove(mapCellId);
						}
						else if (id == 0 && type == 1)
						{
							type = 4;
						}
					}

					// City-like types with an image status are decoded and registered; a tile
					// whose image cannot be decoded is skipped.
					if ((type == 2 || type == 3 || type == 5) && GameState.city_imgs.ContainsKey(id))
					{
						MapObject map_image = MapImage.DecodeImageAttr(i, j, id);
						if (map_image == null) continue;

						mRenderer.objectsCollection.registerVisibleCityObject(i, j, map_image,
							decode(new Vector2(i, j)));
					}
					else if (type == 1 && id == 0 && mRenderer.objectsCollection.ObjectsByCoords.ContainsKey(mapCellId) &&
						mRenderer.objectsCollection.ObjectsByCoords[mapCellId] != null && mRenderer.objectsCollection.ObjectsByCoords[mapCellId].Count > 0
						|| (switchTutorialResource && QuestHelper.isTutorialFinished() && mRenderer.objectsCollection.ObjectsByCoords.ContainsKey(mapCellId)))
					{
						mRenderer.objectsCollection.unregisterVisibleCityObjects(i, j);
					}
				}
			}
		}

		#endregion



		/// <summary>
		/// Works on a snapshot of the army list. A foreign concealed army away from a resource
		/// field is skipped unless it is linked to one of the player's armies, either through its
		/// initiator or by being some own army's initiator. Each remaining army gets a line added,
		/// removed, or rebuilt when its endpoints changed.
		/// </summary>
		private void FillArmyMovements()
		{
			List<Army> armysList = new List<Army>(GameState.armysList);
			List<Army> selfUserArmysList = new List<Army>(GameState.armysList.Where(x => x.UserId == GameState.selfUserId).ToList());

			foreach (Army army in armysList)
			{
				if (army.UserId != GameState.selfUserId 
					&& !ArmyHelper.isArmyStayingOnResourceField(army)
					&& ArmyHelper.isArmyUnderConcealment(army))
				{
					if (army.InitiatorArmyId > 0 && !selfUserArmysList.Any(x => x.Id == army.InitiatorArmyId))
						continue;

					if (army.InitiatorArmyId < 1 && !selfUserArmysList.Any(x => x.InitiatorArmyId == army.Id))
						continue;
				}

				if (!armyMovements.ContainsKey(army.Id))
				{
					if (MapHelper.needDrawArmyOnMap(army) && isArmyVisibleInViewport(army))
					{
						armyMovements.Add(army.Id, WorldMapArmyMovementLine.createWorldMapArmyMovementLineArmy(army));
					}
				}
				else if (!MapHelper.needDrawArmyOnMap(army) || !isArmyVisibleInViewport(army))
				{
					mRenderer.objectsCollection.unRegisterMovementLineObject(armyMovements[army.Id]);
					armyMovements.Remove(army.Id);
				}
				else if (armyMovements[army.Id].fromTileCoordinates != DALBELIXHelper.getVectorCoordinates(army.LastCoordinates)
					|| armyMovements[army.Id].toTileCoordinates != DALBELIXHelper.getVectorCoordinates(army.DestCoordinates))
				{
					mRenderer.objectsCollection.unRegisterMovementLineObject(armyMovements[army.Id]);
					armyMovements.Remove(army.Id);
					armyMovements.Add(army.Id, WorldMapArmyMovementLine.createWorldMapArmyMovementLineArmy(army));
				}
			}

			// Tracked lines whose army has vanished are collected first, because the dictionary
			// cannot be changed while its Values are enumerated. Lines that remain are registered
			// with the renderer again.
			List<int> removeList = new List<int>();
			foreach (WorldMapArmyMovementLine armyMovement in armyMovements.Values)
			{
				if (!armysList.Exists((Army x) => x.Id == armyMovement.armyId))
					removeList.Add(armyMovement.armyId);
				else
					mRenderer.objectsCollection.registerMapMovement(armyMovement);
			}

			foreach (int removeId in removeList)
			{
				WorldMapArmyMovementLine removeMovement = armyMovements[removeId];
				if (removeMovement != null)
				{
					mRenderer.objectsCollection.unRegisterMovementLineObject(removeMovement);
					armyMovements.Remove(removeId);
				}
			}
		}

		/// <summary>
		/// Same add/remove/rebuild cycle as for armies, but a carriage is kept only while its route
		/// crosses the viewport, with no concealment filter.
		/// </summary>
		private void FillTradeCarriages()
		{
			List<TradeCarriage> tmpCarriagesList = ArmyHelper.getTradeCarriagesList();
			foreach (TradeCarriage carriage in tmpCarriagesList)
			{
				if (!tradeCarriages.ContainsKey(carriage.Id))
				{
					if (isLineIntersectViewport(DALBELIXHelper.getVectorCoordinates(carriage.LastCoordinates), DALBELIXHelper.getVectorCoordinates(carriage.DestCoordinates)))
					{
						tradeCarriages.Add(carriage.Id, WorldMapArmyMovementLine.createWorldMapArmyMovementLineCarriage(carriage));
					}
				}
				else if (!isLineIntersectViewport(DALBELIXHelper.getVectorCoordinates(carriage.LastCoordinates), DALBELIXHelper.getVectorCoordinates(carriage.DestCoordinates)))
				{
					mRenderer.objectsCollection.unRegisterMovementLineObject(tradeCarriages[carriage.Id]);
					tradeCarriages.Remove(carriage.Id);
				}
				else if ((tradeCarriages[carriage.Id].fromTileCoordinates != DALBELIXHelper.getVectorCoordinates(carriage.LastCoordinates) ||
					tradeCarriages[carriage.Id].toTileCoordinates != DALBELIXHelper.getVectorCoordinates(carriage.DestCoordinates)))
				{
					mRenderer.objectsCollection.unRegisterMovementLineObject(tradeCarriages[carriage.Id]);
					tradeCarriages.Remove(carriage.Id);
					tradeCarriages.Add(carriage.Id, WorldMapArmyMovementLine.createWorldMapArmyMovementLineCarriage(carriage));
				}
			}

			List<int> removeList = new List<int>();
			foreach (WorldMapArmyMovementLine tradeMovement in tradeCarriages.Values)
			{
				if (!tmpCarriagesList.Exists((TradeCarriage x) => x.Id == tradeMovement.carriage.Id))
					removeList.Add(tradeMovement.carriage.Id);
				else
					mRenderer.objectsCollection.registerMapMovement(tradeMovement);
			}

			foreach (int removeId in removeList)
			{
				WorldMapArmyMovementLine removeMovement = tradeCarriages[removeId];
				if (removeMovement != null)
				{
					mRenderer.objectsCollection.unRegisterMovementLineObject(removeMovement);
					tradeCarriages.Remove(removeId);
				}
			}
		}

		/// <summary>
		/// Centres the camera on the given city, or on tile (400, 400) when the id is not in the
		/// player's city list. It applies the grid and indicator settings and syncs the camera
		/// position, leaving the actual redraw to the next LateUpdate through updateMap.
		/// </summary>
		public void ShowMap(int cityId)
		{
			Debug.Log("Going to map");
			int posx = 400;
			int posy = 400;

			foreach (City city in GameState.citysList)
			{
				if (city.Id == cityId)
				{
					posx = city.CellCoordinates % 10000;
					posy = city.CellCoordinates / 10000;
					break;
				}
			}

			ShowGrid = GameState.settings.MapGrid;
			ShowIndicators = GameState.settings.MapIndicators;

			mTouchController.MapCamera.transform.localPosition = MapObjectsCollection.MapTileCenter(posx, posy);
			mTouchController.CameraWorldPosition = mTouchController.MapCamera.transform.position;

			position = transform.InverseTransformPoint(mTouchController.CameraWorldPosition);
			UpdateMapGridPosition();

			UpdateShadowPosition();
			updateMap();
		}

		/// <summary>
		/// Needs the tile pixel sizes from Start. It builds the map's diamond outline with left,
		/// top, right and bottom vertices at (-W, -H), (0, 0), (W, -H) and (0, -2H), where W and H
		/// are half the background's pixel size. A larger canvas diamond, widened by
		/// TouchCanvasTileSize tiles, shares the same edge normals and centre.
		/// </summary>
		public void Init()
		{
			if (GameState.l0MapWidth != -1)
			{
				// For example, a 10-column background of 200-pixel tiles gives XOffset = -1000.
				XOffset = -0.5f * (GameState.l0MapWidth * l0TilePixelWidth);
			}

			float mapPixWidth = l0TilePixelWidth * GameState.l0MapWidth / 2;
			float mapPixHeight = l0TilePixelHeight * GameState.l0MapHeight / 2;
			mapTouchBorder = Poligon.Rect(
				new Vector3(-mapPixWidth, -mapPixHeight),
				new Vector3(0, 0),
				new Vector3(mapPixWidth, -mapPixHeight),
				new Vector3(0, -2 * mapPixHeight));
			mapTouchBorder.SetEdgeNormale(0, new Vector2(-TileSize.x / 2, TileSize.y / 2));
			mapTouchBorder.SetEdgeNormale(1, new Vector2(TileSize.x / 2, TileSize.y / 2));
			mapTouchBorder.SetEdgeNormale(2, new Vector2(TileSize.x / 2, -TileSize.y / 2));
			mapTouchBorder.SetEdgeNormale(3, new Vector2(-TileSize.x / 2, -TileSize.y / 2));
			mapTouchBorder.SetCenter(0, -mapPixHeight);

			float cvDx = TouchCanvasTileSize * TileSize.x;
			float cvDy = TouchCanvasTileSize * TileSize.y;
			mapTouchCanvas = Poligon.Rect(
				new Vector3(-mapPixWidth - cvDx, -mapPixHeight),
				new Vector3(0, cvDy),
				new Vector3(mapPixWidth + cvDx, -mapPixHeight),
				new Vector3(0, -2 * mapPixHeight - cvDy));
			for (int i = 0; i < 4; ++i)
				mapTouchCanvas.SetEdgeNormale(i, mapTouchBorder.norms[i]);
			mapTouchCanvas.center = mapTouchBorder.center;


			mTouchController.SetBorders(mapTouchBorder, mapTouchCanvas, transform.localToWorldMatrix);

			// Rebuilds the background id grid from the map cells; cells outside the grid are
			// dropped and uncovered cells stay 0.
			l0ImageIDs = new int[GameState.l0MapWidth, GameState.l0MapHeight];
			foreach (MapCellMP cell in GameState.map_cells)
			{
				if (cell.X < GameState.l0MapWidth && cell.Y < GameState.l0MapHeight)
					l0ImageIDs[cell.X, cell.Y] = cell.ImageId;
			}
		}

		// Hide objects that are out of range
		IEnumerator HideFarObjectsCoroutine()
		{
			HideObjectsIsWorking = true;
			int idx = 0;
			int processed = 0;
			while (HideObjectsIsWorking)
			{
				yield return new WaitForSeconds(0.1f);
				if (mRenderer.objectsCollection.Count < 1)
				{
					continue;
				}
				processed += check(idx, 100);
				idx = idx + 100;
				idx %= mRenderer.objectsCollection.Max;
			}
		}

		/// <summary>
		/// The hide distance is max(10 + 1, 10 + 1) = 11 tiles on each axis, converted to pixels
		/// once. Slots are read modulo max so a batch can wrap past the end. Army movements and
		/// user marks are left to their own Fill methods. Returns how many objects were hidden.
		/// </summary>
		private int check(int start, int n)
		{
			int updated = 0;
			int max = mRenderer.objectsCollection.Max;
			Vector2 p = new Vector2(position.x, position.y);
			if (pixelShowingDistanceDX == 0)
			{
				pixelShowingDistanceDX = (int)(Math.Max(showingDistanceDX + 1, showingDistanceDY + 1) * ObjectsCollection.MapTileSize.x);
				pixelShowingDistanceDY = (int)(Math.Max(showingDistanceDX + 1, showingDistanceDY + 1) * ObjectsCollection.MapTileSize.y);
			}
			for (int count = start; count < start + n; ++count)
			{
				ObjectPosition pos = mRenderer.objectsCollection.Get(count % max);
				if (null != pos && pos.VisiblePassive && pos.ObjectType != MapObjectsCollection.TypeArmyMovement && pos.ObjectType != MapObjectsCollection.TypeUserMark)
				{
					// Hide object that is out of range
					if (Math.Abs(pos.Pos.x - p.x) > pixelShowingDistanceDX || Math.Abs(pos.Pos.y - p.y) > pixelShowingDistanceDY)
					{
						updated++;
						pos.VisiblePassive = false;
						mRenderer.objectsCollection.HideObject(pos.idx);
					}
				}
			}
			return updated;
		}

		/// <summary>
		/// Advances every movement line the collection currently holds, for both armies and
		/// carriages, once per frame.
		/// </summary>
		private void UpdateArmyMovements()
		{
			if (mRenderer.objectsCollection.armyMovements.Count > 0)
			{
				foreach (WorldMapArmyMovementLine movementLine in mRenderer.objectsCollection.armyMovements.Values)
				{
					movementLine.update();
				}
			}

			if (mRenderer.objectsCollection.carriageMovements.Count > 0)
			{
				foreach (WorldMapArmyMovementLine movementLine in mRenderer.objectsCollection.carriageMovements.Values)
				{
					movementLine.update();
				}
			}
		}

		public void MoveGlobalMapToTile(Vector2 tile, float time, Action callback = null)
		{
			// updateMap queues a full redraw for the next LateUpdate while the camera animation is
			// still running.
			mTouchController.MoveGlobalMapToTile(tile, time, callback, true);
			updateMap();
		}

		public void ZoomMapOut(System.Action callback = null)
		{
			mTouchController.ForceZoomOut(callback);
		}

		public void ZoomMapIn(System.Action callback = null)
		{
			mTouchController.ForceZoomIn(callback);
		}

		/// <summary>
		/// Converts a local pixel position to the window's top-left background cell: with 10
		/// columns of 200 pixels and a window 6 wide, x = 0 gives (0 + 1000) / 200 - 3 = 2. With
		/// 100-pixel rows and a window 4 high, y = -600 gives 6 - 2 = 4.
		/// </summary>
		private Vector2 PixelToOffset(Vector2 pixel)
		{
			float x = (pixel.x + GameState.l0MapWidth * l0TilePixelWidth / 2) / l0TilePixelWidth - L0WindowWidth / 2;
			float y = -pixel.y / l0TilePixelHeight - L0WindowHeight / 2;
			return new Vector2(x, y);
		}

		/// <summary>
		/// Isometric projection: +x moves right and down, +y moves left and down, and tile (0, 0)
		/// sits half a tile below MapPositionTop.
		/// </summary>
		public static Vector2 TileToPixel(Vector2 p)
		{
			return new Vector2(Mathf.Round(ObjectsCollection.HalfMapTileSize.x * (p.x - p.y)) + ObjectsCollection.MapPositionTop.x,
				ObjectsCollection.MapPositionTop.y - Mathf.Round(ObjectsCollection.HalfMapTileSize.y * (p.x + p.y)) -
				ObjectsCollection.HalfMapTileSize.y);
		}

		/// <summary>
		/// Builds the TileInfo for a tile, with the own NPC city overriding sector data. It returns
		/// early unless the type is 2, 3 or 4 and the object has an image status. The status packs
		/// type * 256 + level, so 770 gives type 3 and level 2, i.e. state 2, while level 0 would
		/// give state 3.
		/// </summary>
		public static TileInfo decode(Vector2 tile)
		{
			TileInfo result;

			result = new TileInfo();
			result.x = Mathf.FloorToInt(tile.x);
			result.y = Mathf.FloorToInt(tile.y);

			int xy = result.x + result.y * 10000;
			if (GameState.npc_cities != null &&
				GameState.npc_cities.ContainsKey(GameState.selfUserId) && GameState.npc_cities[GameState.selfUserId].CellCoord == xy)
			{
				result.mapObjectType = 2;
				result.mapCanBuild = false;
				result.mapObjectId = GameState.npc_cities[GameState.selfUserId].CityId;
			}
			else
			{
                int sid = GameState.getSectorNumByCoords(result.x, result.y);
                int cids = GameState.getTileCoordInSector((int)tile.x, (int)tile.y);
				result.mapObjectType = GameState.getObjectTypeBySectorCoords(sid, cids);
				result.mapCanBuild = GameState.getCanBuildBySectorCoords(sid, cids);
				result.mapObjectId = GameState.getObjectIdBySectorCoords(sid, cids);
			}

			if (!((result.mapObjectType == 2 || result.mapObjectType == 3 || result.mapObjectType == 4) &&
				GameState.city_imgs.ContainsKey(result.mapObjectId)))
				return result;

			int status = GameState.city_imgs[result.mapObjectId];

			// The integer division already truncates, so the float conversion and floor keep the
			// same value for a non-negative status.
			int type = Mathf.FloorToInt((float)(status / 256));
			int level = status % 256;

			result.mapObject = null;
			result.state = 0;

			switch (type)
			{
				case 1:
					result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = 1;
					result.level = level;
					break;
				case 2:
					result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = 1;
					result.level = level;
					break;
				case 3:
					result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = level > 0 ? 2 : 3;
					result.level = level;
					break;
				case 4:
					result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = 1;
					result.level = level;
					break;
				case 5:
					result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = 5;
					result.level = level;
					break;
				case 6:
					result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = level > 0 ? 11 : 12;
					result.level = level;
					break;
				// For these types the image is attached only on the centre cell stored in
				// tap_center; other cells of the object keep a null mapObject.
				case 7:
					int tap = GameState.tap_center[result.mapObjectId];
					if (result.x == tap % 10000 && result.y == Mathf.FloorToInt((float)(tap / 10000)))
						result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = 10;
					break;
				case 8:
					result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = 8;
					break;
				case 9:
					int tap2 = GameState.tap_center[result.mapObjectId];
					if (result.x == tap2 % 10000 && result.y == Mathf.FloorToInt((float)(tap2 / 10000)))
						result.mapObject = MapImage.DecodeImageAttr(result.x, result.y, result.mapObjectId);
					result.state = 4;
					break;
			}

			// Types outside 1 to 9 leave mapObject null and state 0, but the names are still
			// filled in.
			result.serverName = GameState.GetCityName(result.mapObjectId);
			result.name = CityHelper.TranslitCityName(GameState.GetCityName(result.mapObjectId), result.state);

			return result;
		}

		private bool isArmyVisibleInViewport(Army army)
		{
			// Field attack missions with no last coordinate start from their destination, so their
			// line collapses to a point there.
			Vector3 fromCoords = army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_FIELD && army.LastCoordinates == 0 ? DALBELIXHelper.getVectorCoordinates(army.DestCoordinates) : DALBELIXHelper.getVectorCoordinates(army.LastCoordinates);
			Vector3 toCoords = DALBELIXHelper.getVectorCoordinates(army.DestCoordinates);
			return isLineIntersectViewport(fromCoords, toCoords);
		}

		/// <summary>
		/// Outcode trivial-reject test: false only when both endpoints lie past the same border.
		/// Left (1) to right (2) gives 1 &amp; 2 = 0 and counts as visible, while left-below (5) to
		/// left (1) gives 1 and is rejected. A line passing outside a corner can still count as
		/// visible.
		/// </summary>
		private bool isLineIntersectViewport(Vector3 fromCoords, Vector3 toCoords)
		{
			int fromViewportType = getInterSectCoordViewport(fromCoords);
			int toViewport = getInterSectCoordViewport(toCoords);
			return (fromViewportType & toViewport) == 0;
		}

		/// <summary>
		/// Outcode bits: 1 left of x-min, 2 right of x-max, 4 below y-min, 8 above y-max; 0 means
		/// inside.
		/// </summary>
		private int getInterSectCoordViewport(Vector3 pos)
		{
			int outcode = 0;
			if (pos.x < viewportTileBorders.x)
				outcode |= 1;
			if (pos.x > viewportTileBorders.y)
				outcode |= 2;
			if (pos.y < viewportTileBorders.z)
				outcode |= 4;
			if (pos.y > viewportTileBorders.w)
				outcode |= 8;
			return outcode;
		}

		/// <summary>
		/// Forces the distance overlay on. When it was off, the setter already updates it once, so
		/// updatePosition runs twice on that path.
		/// </summary>
		private void UpdateShadowPosition()
		{
			if (!ShowDistance)
				ShowDistance = true;
			MapDistanceShadow mds = goDistance.GetComponent<MapDistanceShadow>();
			mds.updatePosition();
		}

		/// <summary>
		/// Finds the sectors under the four corners of a square of 30 tiles either side of the
		/// current tile, e.g. (370, 370) to (430, 430) around (400, 400). Returns null when this
		/// layer's stored set already matches and no forced result was asked for. Otherwise sectors
		/// that dropped out map to -1000 and each current sector maps to its layer version (11, 12
		/// or 13).
		/// </summary>
		public Dictionary<int, int> getSectorsMap(int layerType = 0, bool returnSectorsIgnoreSameFlag = false)
		{
			Vector2 currentTile = GlobalMapController.getInstance().getCurrentTilePosition();
			int delta = 30;
			int usedSectors = 1;
			int[] sectors = new int[4];
			bool isCurrentMapStateIsValid = true;
			// Corner coordinates are clamped into the map, and sector numbers are kept within 0 to
			// getNumSectors() - 1.
			sectors[0] = GameState.getSectorNumByCoords(Math.Max(0, (int)currentTile.x - delta), Math.Max(0, (int)currentTile.y - delta));
			if (sectors[0] < 0)
				sectors[0] = 0;
			if (currentSectors[layerType] == null)
			{
				currentSectors[layerType] = new HashSet<int>();
			}
			if (!currentSectors[layerType].Contains(sectors[0]))
				isCurrentMapStateIsValid = false;
			sectors[usedSectors] = GameState.getSectorNumByCoords(Math.Min(GameState.mapWidth - 1, (int)currentTile.x + delta), Math.Max(0, (int)currentTile.y - delta));
			if (sectors[usedSectors] >= GameState.getNumSectors())
				sectors[usedSectors] = GameState.getNumSectors() - 1;
			// The second and third corners are counted only when they differ from the first, and
			// the fourth only when all three earlier ones were distinct.
			if (sectors[0] != sectors[usedSectors])
			{
				if (!currentSectors[layerType].Contains(sectors[usedSectors]))
					isCurrentMapStateIsValid = false;
				usedSectors++;
			}
			sectors[usedSectors] = GameState.getSectorNumByCoords(Math.Max(0, (int)currentTile.x - delta), Math.Min(GameState.mapHeight - 1, (int)currentTile.y + delta));
			if (sectors[usedSectors] < GameState.getNumSectors() && sectors[0] != sectors[usedSectors])
			{
				if (!currentSectors[layerType].Contains(sectors[usedSectors]))
					isCurrentMapStateIsValid = false;
				usedSectors++;
			}
			sectors[usedSectors] = GameState.getSectorNumByCoords(Math.Min(GameState.mapWidth - 1, (int)currentTile.x + delta), Math.Min(GameState.mapHeight - 1, (int)currentTile.y + delta));
			if (sectors[usedSectors] < GameState.getNumSectors() && usedSectors == 3)
			{
				if (!currentSectors[layerType].Contains(sectors[usedSectors]))
					isCurrentMapStateIsValid = false;
				usedSectors++;
			}

			// Even with every sector found, a stored set of a different size means the stored
			// state no longer matches.
			if (isCurrentMapStateIsValid && currentSectors[layerType].Count != usedSectors)
				isCurrentMapStateIsValid = false;

			if (!isCurrentMapStateIsValid || returnSectorsIgnoreSameFlag)
			{
				Dictionary<int, int> result = new Dictionary<int, int>();
				if (!isCurrentMapStateIsValid)
				{
					foreach (int mapSector in currentSectors[layerType])
					{
						if (mapSector == sectors[0])
							continue;
						if (usedSectors >= 2 && mapSector == sectors[1])
							continue;
						if (usedSectors >= 3 && mapSector == sectors[2])
							continue;
						if (usedSectors >= 4 && mapSector == sectors[3])
							continue;
						result.Add(mapSector, -1000);
					}
					// The stored set is replaced by exactly the sectors in this request.
					currentSectors[layerType].Clear();
				}
				for (int sectorIndexToUpdate = 0; sectorIndexToUpdate < usedSectors; ++sectorIndexToUpdate)
				{
					if (!isCurrentMapStateIsValid)
					{
						currentSectors[layerType].Add(sectors[sectorIndexToUpdate]);
					}
					if (layerType == 0)
						result.Add(sectors[sectorIndexToUpdate], GameState.getMapVersion(11, sectors[sectorIndexToUpdate]));
					if (layerType == 1)
						result.Add(sectors[sectorIndexToUpdate], GameState.getMapVersion(12, sectors[sectorIndexToUpdate]));
					if (layerType == 2)
						result.Add(sectors[sectorIndexToUpdate], GameState.getMapVersion(13, sectors[sectorIndexToUpdate]));
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Layer 0 fills MapCanBuild, 1 fills MapObjectType and 2 fills MapObjectId. Returns null
		/// when no layer changed.
		/// </summary>
		public MapVersionsMP getSectorMapRequest(bool returnSectorsIgnoreSameFlag = false)
		{
			MapVersionsMP versionRequest = new MapVersionsMP();
			versionRequest.MapCanBuild = getSectorsMap(0, returnSectorsIgnoreSameFlag);
			versionRequest.MapObjectType = getSectorsMap(1, returnSectorsIgnoreSameFlag);
			versionRequest.MapObjectId = getSectorsMap(2, returnSectorsIgnoreSameFlag);
			if (versionRequest.MapCanBuild != null || versionRequest.MapObjectType != null || versionRequest.MapObjectId != null)
				return versionRequest;
			return null;
		}

		/// <summary>
		/// Asks for only the first layer still missing from the l2Ready bitmask, one per call. Bit
		/// 8192 (object ids) is checked before 4096 (object types). The sector dictionaries start
		/// empty, so those fields are empty rather than null unless getSectorsMap returns null.
		/// With every bit set, only the empty dictionaries are sent.
		/// </summary>
		public MapVersionsMP getMapLayer2Request()
		{
			MapVersionsMP map = new MapVersionsMP();
			map.MapCanBuild = new Dictionary<int, int>();
			map.MapObjectType = new Dictionary<int, int>();
			map.MapObjectId = new Dictionary<int, int>();
			if ((GameState.l2Ready & 1) == 0)
			{
				map.UserLogins = GameState.getMapVersion(0);
				return map;
			}
			if ((GameState.l2Ready & 2) == 0)
			{
				map.UserTitles = GameState.getMapVersion(1);
				return map;
			}
			if ((GameState.l2Ready & 4) == 0)
			{
				map.UserDoms = GameState.getMapVersion(2);
				return map;
			}
			if ((GameState.l2Ready & 8) == 0)
			{
				map.ClanNames = GameState.getMapVersion(3);
				return map;
			}
			if ((GameState.l2Ready & 16) == 0)
			{
				map.ClanLeaders = GameState.getMapVersion(4);
				return map;
			}
			if ((GameState.l2Ready & 32) == 0)
			{
				map.CityNames = GameState.getMapVersion(5);
				return map;
			}
			if ((GameState.l2Ready & 64) == 0)
			{
				map.CityAttacks = GameState.getMapVersion(6);
				return map;
			}
			if ((GameState.l2Ready & 128) == 0)
			{
				map.CityCaptures = GameState.getMapVersion(7);
				return map;
			}
			if ((GameState.l2Ready & 256) == 0)
			{
				map.CityOwners = GameState.getMapVersion(8);
				return map;
			}
			if ((GameState.l2Ready & 512) == 0)
			{
				map.CityClans = GameState.getMapVersion(9);
				return map;
			}
			if ((GameState.l2Ready & 1024) == 0)
			{
				map.CityImgs = GameState.getMapVersion(10);
				return map;
			}
			if ((GameState.l2Ready & 2048) == 0)
			{
				map.MapCanBuild = getSectorsMap();
				return map;
			}
			if ((GameState.l2Ready & 8192) == 0)
			{
				map.MapObjectId = getSectorsMap(2);
				return map;
			}
			if ((GameState.l2Ready & 4096) == 0)
			{
				map.MapObjectType = getSectorsMap(1);
				return map;
			}
			if ((GameState.l2Ready & 16384) == 0)
			{
				map.TapCenter = GameState.getMapVersion(14);
				return map;
			}
			if ((GameState.l2Ready & 32768) == 0)
			{
				map.NpcCities = GameState.getMapVersion(15);
				return map;
			}
			return map;
		}

		/// <summary>
		/// Forces a sector result, so all three sector dictionaries are filled, and then adds every
		/// data-layer version for a full map request.
		/// </summary>
		public MapVersionsMP getMapRequest()
		{
			MapVersionsMP map = getSectorMapRequest(true);
			if (map == null)
				map = new MapVersionsMP();
			map.UserLogins = GameState.getMapVersion(0);
			map.UserTitles = GameState.getMapVersion(1);
			map.UserDoms = GameState.getMapVersion(2);
			map.ClanNames = GameState.getMapVersion(3);
			map.ClanLeaders = GameState.getMapVersion(4);
			map.CityNames = GameState.getMapVersion(5);
			map.CityAttacks = GameState.getMapVersion(6);
			map.CityCaptures = GameState.getMapVersion(7);
			map.CityOwners = GameState.getMapVersion(8);
			map.CityClans = GameState.getMapVersion(9);
			map.CityImgs = GameState.getMapVersion(10);
			map.TapCenter = GameState.getMapVersion(14);
			map.NpcCities = GameState.getMapVersion(15);
			return map;
		}

		/// <summary>
		/// After this every stored set is empty, so the next getSectorsMap call sees changed state
		/// and requests all covered sectors with no -1000 entries.
		/// </summary>
		public void clearCurrentSectors()
		{
			if (currentSectors[0] != null)
			{
				currentSectors[0].Clear();
			}
			if (currentSectors[1] != null)
			{
				currentSectors[1].Clear();
			}
			if (currentSectors[2] != null)
			{
				currentSectors[2].Clear();
			}
		}
	}
}
