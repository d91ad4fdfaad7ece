/*
 * Runs the city map: it builds the background and fixed scenery once, mirrors the city's
 * buildings, rooms and construction queues from game state into the renderer's object collection,
 * and lets the player pick up, move, place, build or destroy buildings by touch. Taps and pointer
 * moves come from the TouchController and are mapped into local coordinates, then between pixels
 * and isometric tiles with TileToPixel and PixelToTile. A building being placed is shown as a copy
 * (movingObject) plus one tile marker per footprint cell, coloured from CanBuildWithType. The tile
 * grid and a per-location prefix-sum cache (preCalcTiles) decide where a footprint fits, and every
 * block or unblock of tiles refreshes that cache. The host drives the lifecycle:
 * willEnterEnabledState, enterEnabledState, ShowCity, and later willLeaveEnabledState and
 * leaveEnabledState.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using EnumTypes;
using synelix.subscription;
using dalbelix.animation.bin;
using dalbelix.animation;
using dalbelix.data;
using dalbelix.data.map;
using dalbelix.render;
using dalbelix.components;
using dalbelix.ui.indicators;
using dalbelix.quest;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.ui.building_info;
using dalbelix.ui.popups;
using Assets.dalbelix.animation;
using Newtonsoft.Json.Linq;
using dalbelix.communication.action;

namespace dalbelix.controllers
{
	
	/// <summary>
	/// Map controller that needs a CityObjectsRenderer and a TouchController on the same
	/// GameObject; Awake reads both, and every other method uses them.
	/// </summary>
	[RequireComponent(typeof(CityObjectsRenderer), typeof(TouchController))]
	public class CityMapController : MonoBehaviour, SubscribeAble<Component>, Controller
	{
		private const int MOBILE_OFFSET_TOP = 210;
		private const int MOBILE_OFFSET_BOTTOM = 210;
		/// <summary>
		/// Zoom range handed to the TouchController in Awake. CreateMap later lowers the y
		/// component so the map's height limits how far the view can zoom.
		/// </summary>
		private Vector4 CAMERA_ZOOMING_RANGE = new Vector4(0.7f, 1.2f, 35f, 36f);
		
		private CityObjectsRenderer rndr;
		public TouchController touchController;
		
		public List<GameObject> objectsToEnable;
		
		/// <summary>
		/// Variant indices passed to DecodeMiscObject for the clouds, one cloud per entry. Repeated
		/// values give clouds of the same variant.
		/// </summary>
		private int[] cloudsBins = {0, 1, 2, 3, 0, 1};
		/// <summary>
		/// Location types that get a prefix-sum table in preCalcTiles. Only these types can be
		/// searched by canBuildInTiles.
		/// </summary>
		private int[] locationNums = {0, 1, 2, 3, 4, 7};
		
		/// <summary>
		/// Last enabled instance, set in OnEnable and returned by getInstance.
		/// </summary>
		private static CityMapController instance;
		
		/// <summary>
		/// Seconds the free-zone hint tiles stay visible after the tutorial is finished.
		/// </summary>
		private const int FREE_ZONE_TILES_LIFETIME = 5;
		
		private MapObject miscTileMO; // Тайл-индикатор незанятой, но и недоступной зоны
		
		/// <summary>
		/// Object type tags stored on each ObjectPosition. Lookups, clicks, indicators and
		/// RemoveOld filter by these tags.
		/// </summary>
		public const int OP_TYPE_MAP = 0;
		public const int OP_TYPE_BUILDING = 1;
		public const int OP_TYPE_ROOM = 2;
		public const int OP_TYPE_BUILDING_QUEUE = 3;
		public const int OP_TYPE_BUILDING_IMMOVABLE = 4;
		public const int OP_TYPE_MISC = 5; 
		public const int OP_TYPE_WALL = 6; 
		public const int OP_TYPE_FIRST_LEVEL_BUILDING_QUEUE = 7;
		public const int OP_TYPE_BUILDING_DESTROY_QUEUE = 8;
		// id фейкового здания-индикатора для стены
		public const int WALL_OP_FAKE_INDICATOR_ID = 3;
		
		/// <summary>
		/// Depth values passed to ObjectPosition. The moving building (61) and its tile markers
		/// (60) sit above placed buildings (50), free-zone hints (49) and rooms (48). Clouds use
		/// 100.
		/// </summary>
		public const int BUILDING_DEPTH = 50;
		public const int ROOMS_DEPTH = 48;
		public const int MOVING_BUILDING_DEPTH = 61;
		public const int MOVING_TILES_DEPTH = 60;
		public const int FREE_TILES_DEPTH = 49;
		public const int CLOUDS_DEPTH = 100;
		
		/// <summary>
		/// Pixel positions of the wall pieces, keyed by the variant index that UpdateCity passes to
		/// DecodeCityObject for the wall building type.
		/// </summary>
		private Dictionary<int, Vector2> wallCoords = new Dictionary<int, Vector2>()
		{
			{0, new Vector2(-1605.2f, -907.9f)},
			{1, new Vector2(-1227.8f, -1472f)},
			{2, new Vector2(19f, -1351.3f)},
			{3, new Vector2(179.1f, -1261.5f)},
			{4, new Vector2(403.5f, -603.2f)},
			{5, new Vector2(20.7f, -511.7f)},
		};
		
		/// <summary>
		/// Object types that may carry a BuildingIndicator. This list includes first-level
		/// construction queues, which OP_TYPE_CLICKED leaves out, so such sites show an indicator
		/// but ignore taps.
		/// </summary>
		private List<int> OP_TYPE_FOR_INDICATOR = new List<int>() { 
			OP_TYPE_BUILDING, 
			OP_TYPE_BUILDING_IMMOVABLE,
			OP_TYPE_WALL,
			OP_TYPE_BUILDING_QUEUE,
			OP_TYPE_FIRST_LEVEL_BUILDING_QUEUE,
			OP_TYPE_BUILDING_DESTROY_QUEUE,
		};
		
		private List<int> OP_TYPE_CLICKED = new List<int>() { 
			OP_TYPE_BUILDING, 
			OP_TYPE_BUILDING_IMMOVABLE,
			OP_TYPE_WALL,
			OP_TYPE_BUILDING_QUEUE,
			OP_TYPE_BUILDING_DESTROY_QUEUE,
		};
		
		/// <summary>
		/// Fixed pixel positions of the main building (also used for its rooms) and the airport.
		/// UpdateCity blocks tiles at these points instead of using a location id.
		/// </summary>
		private Vector2 HARD_MAIN_COORDS = new Vector2(-1615,-940);
		private Vector2 HARD_AIRPORT_COORDS = new Vector2(-266,-110);
		
		/// <summary>
		/// Map size in tiles. It sizes tiles and the prefix-sum tables, and bounds every footprint
		/// search.
		/// </summary>
		public Point mapTileSize;
		public Point startTilePoint;
		
		/// <summary>
		/// Template tile grid of length mapTileSize.x * mapTileSize.y. ShowCity copies it into
		/// tiles.
		/// </summary>
		public Tile[] newTiles; // Тайлы новых зданий
		
		public List<Frame> newBgImages = new List<Frame>();
		
		public Tile[] tiles; // Тайлы уже построенных зданий
		
		/// <summary>
		/// Each table is a two-dimensional prefix sum stored row-major with a zero row and column
		/// in front. Cell (x,y) holds how many tiles in [0..x]x[0..y] are not free for that
		/// location type.
		/// </summary>
		private Dictionary<int, int[]> preCalcTiles; // для каждого типа тайла массив для быстрого вычисления 
		                                             // тайлов для размещения включает фиктивно отрезанную полосу снизу и слева 
		                                             // каждый массив имеет размер [(mapTileSize.x + 1) * (mapTileSize.y + 1)] 
		                                             // array[0] <-> preCalcTiles[-1, -1]

		
		private ObjectPosition hideMovingObject;
		/// <summary>
		/// Copy of the building that follows the pointer in Build and BuildNew modes. While it is
		/// null, taps select buildings instead of placing.
		/// </summary>
		public ObjectPosition movingObject;
		/// <summary>
		/// Pointer-to-building offset, so a dragged building keeps its grab point instead of
		/// jumping its anchor under the pointer.
		/// </summary>
		private Vector2 movingObjectOffset;
		/// <summary>
		/// Location type the moving building must stand on. Every CanBuildWithType and
		/// CanPlaceObject check uses it, and ClearMovingTiles resets it to 0.
		/// </summary>
		private int movingObjectLocationNum;
		/// <summary>
		/// One marker per footprint cell, filled in i-then-j order. onMouseMove walks the footprint
		/// in the same order so its index matches each marker.
		/// </summary>
		private List<ObjectPosition> movingObjectTiles = new List<ObjectPosition>();
		
		private List<ObjectPosition> freeZoneTiles = new List<ObjectPosition>();
		
		private int cityId;
		
		public Dictionary<int, BuildingIndicator> indicatorsCollection = new Dictionary<int, BuildingIndicator>();
		
		private BuildBuilding buildBuilding;
		
		// --локальные переменные
		private Vector2 _invertedPos;
		/// <summary>
		/// Scratch values reused on every pointer move. _invertedPos keeps the last local pointer
		/// position, which CreateMovingObject falls back to.
		/// </summary>
		private Vector2 _tilePos;
		private Tile _tmpTile;
		private int _k;
		/// <summary>
		/// Static scratch shared by PixelToTile. These hold only intermediate values inside a
		/// single call.
		/// </summary>
		private static float ry;// temporal vars
		private static float rx;// temporal vars
		
		/// <summary>
		/// Kept so RemoveFreeZoneTiles can stop the pending removal coroutine before clearing the
		/// list itself.
		/// </summary>
		private IEnumerator clearTilesEnumerator;
		
		/// <summary>
		/// Map bounds in local pixels. Inspector values are widened by the background sprites in
		/// ResizeMap, and they feed the camera borders.
		/// </summary>
		public float xMin;
		public float xMax;
		public float yMin;
		public float yMax;
		
		/// <summary>
		/// Final step of leaving: hides every renderer layer, deactivates the linked objects and
		/// turns off rendering, input and this component. It expects willLeaveEnabledState to have
		/// removed the touch handlers already.
		/// </summary>
		public void leaveEnabledState() {
			rndr.ActiveMask = 0;
			if(objectsToEnable != null) {
				foreach(GameObject go in objectsToEnable) {
					if(null != go) {
						go.SetActive(false);
					}
				}
			}
			
			rndr.enabled = false;
			touchController.enabled = false;
			this.enabled = false;
		}
		
		public void willLeaveEnabledState() {
			// Removing a freshly made delegate still detaches the handler, because delegate
			// equality compares target and method.
			touchController.OnClick -= new Action<Vector3>( onClick );
			touchController.onMouseMove -= new Action< Vector3 >( onMouseMove );
			touchController.OnTouchDown -= new Action< Vector3 >( onTouchDown );
			touchController.OnTouchUp -= new Action< Vector3 >( onTouchUp );
			
			// Keeps only layer 1 rendering during the transition out. enterEnabledState sets
			// layers 1 and 2.
			rndr.ActiveMask = 1;
		}
		
		/// <summary>
		/// Turns the map on: creates the tile-marker image once, attaches the touch handlers and
		/// enables rendering and input. A second call without willLeaveEnabledState in between
		/// would attach each handler twice.
		/// </summary>
		public void enterEnabledState() {
			this.enabled = true;
			
			if (miscTileMO == null) {
				miscTileMO = MapImage.DecodeMiscObject(7, 0);
			}

			touchController.OnClick += new Action<Vector3>( onClick );
			touchController.onMouseMove += new Action< Vector3 >( onMouseMove );
			touchController.OnTouchDown += new Action< Vector3 >( onTouchDown );
			touchController.OnTouchUp += new Action< Vector3 >( onTouchUp  );
				
			rndr.ActiveMask = 1 | 2;
			
			if(objectsToEnable != null) {
				foreach(GameObject go in objectsToEnable) {
					if(null != go) {
						go.SetActive(true);
					}
				}
			}
			
			rndr.enabled = true;
			touchController.enabled = true;
		}
		
		/// <summary>
		/// Builds the map before it is shown. CreateMap returns at once after its first run.
		/// </summary>
		public void willEnterEnabledState() {
			CreateMap();
		}
		
		public void MarkChanged() {
		}
		
		public ComponentPublisher<Component> getPublisher()
		{
			return DALBELIXPublisher.instance;
		}
		
		public static CityMapController getInstance() {
			return instance;
		}
		
		private void Awake() 
		{
			rndr = GetComponent<CityObjectsRenderer>();
			touchController = GetComponent<TouchController>();
			
			// Set here so the zoom limits exist before CreateMap reads and lowers ZoomingRange.y.
			touchController.ZoomingRange = CAMERA_ZOOMING_RANGE;
			
			touchController.disableInertialScroll = true;
		}
		
		private void OnEnable() {
			instance = this;
		}
		
		/// <summary>
		/// При перемещении мыши и наличии активного здания в режиме его строительства перемещаем 
		/// здание вслед за мышью и подкрашиваем тайлы активного здания в зависимости от возможности размещения 
		/// в данном месте здания и его тайлов
		/// </summary>
		/// <param name="pos">Pos.</param>
		void onMouseMove( Vector3 pos )
		{
			// Pointer moves matter only while a building is being moved or placed. In other modes
			// the map's own scrolling handles them.
			if(movingObject!=null){
				if (GameController.CurrentCityMode == CityMode.Build
					|| GameController.CurrentCityMode == CityMode.BuildNew)
				{
					// мышка перемещается на экране
					_invertedPos = transform.InverseTransformPoint(pos);
					_invertedPos += movingObjectOffset;
					// вычисляем координаты базового тайла перемещаемого здания относительно
					// текущего положения мыши на экране
					movingObject.Pos = TileToPixel(PixelToTile(_invertedPos));
					_tilePos = PixelToTile(movingObject.Pos);
					// перемещаем и подкрашиваем тайлы перемещаемого здания
					_k = 0;
					for (var i = 0; i < movingObject.MO.TileSize.x; i++) {
						for (var j = 0; j < movingObject.MO.TileSize.y; j++) {
							if (movingObjectTiles[_k] != null) {
								movingObjectTiles[_k].Pos = TileToPixel(new Vector2(_tilePos.x + i, _tilePos.y + j));
								var cti = PixelToTile(movingObjectTiles[_k].Pos);
								// Idle marks a cell the building may occupy and Default marks a
								// blocked one, matching the colouring in
								// CreateTilesForMovingObject.
								if (this.CanBuildWithType((int)cti.x, (int)cti.y, movingObjectLocationNum)) {
									movingObjectTiles[_k].ActiveLayer = LayerType.Idle;
								} else {
									movingObjectTiles[_k].ActiveLayer = LayerType.Default;
								}
								_k++;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Tap handler. With no moving building it hit-tests the clickable object types and acts on
		/// the current city mode; with one, it tries to place it at its snapped position.
		/// </summary>
		void onClick( Vector3 pos )
		{
			Vector2 invertedpos = transform.InverseTransformPoint(pos);
			var tPos = PixelToTile(invertedpos);
			Debug.LogError("On click " + invertedpos.ToString() + " pos " + pos+" "+tPos + " " + this.CanBuildWithType((int)tPos.x, (int)tPos.y, 4));
			
			if(movingObject==null){
				//если активного здания нет
				//Начинаем проверять, не было ли клика на здании
				ObjectPosition clickedObject = rndr.objectsCollection.getObjectPositionByCoordsAndType(invertedpos, OP_TYPE_CLICKED);
				// Проверка объекта на то, что хоть какой то квест заблокирован, но он блокирует возможность клика
				// на объект и дает возможность нативно назад
				if (clickedObject != null && !QuestHelper.isMapObjectBlockedByQuestEngine(clickedObject)) {
					QuestHelper.generateQuestEvent(Events.Click, 2, ""+PixelToTile(clickedObject.Pos).x, ""+PixelToTile(clickedObject.Pos).y, clickedObject, clickedObject.MO.Name, null);
					// проверим и будем соответственно реагировать на тот или иной режим работы карты в городе:
					if (GameController.CurrentCityMode == CityMode.Constructor) {
						if(clickedObject.ObjectType == OP_TYPE_BUILDING) {
							//в режиме строительства еще обрабатываем перемещение зданий
							Debug.LogError("get object " + clickedObject.MO.Name);
							// Only regular movable buildings can be picked up. Immovable ones,
							// walls and queued buildings are skipped.
							UpMovingObject( clickedObject, invertedpos );
						}
					} else 
					if (GameController.CurrentCityMode == CityMode.Destroy) {
						if (clickedObject.ObjectType == OP_TYPE_BUILDING) {
							Controls.get<DestroyBuildingControl>().SetBuilding(clickedObject).ShowControl();
							Debug.LogError("need destroy object " + clickedObject.MO.Name);
						}
					} else 
					if (GameController.CurrentCityMode == CityMode.Normal) {
						//оповащаем о клике по зданию
						Debug.LogError(string.Format("normal mode click object: {0} id: {1} type: {2}", clickedObject.MO.Name, clickedObject.Id, clickedObject.ObjectType));
						// Walls have no single city building behind the tapped piece, so their
						// sound and info panel use the city's wall building by type.
						SoundPlayerFunctions.PlaySoundOnCityBuildingClick(clickedObject.ObjectType == OP_TYPE_WALL ? 
							BuildingType.Wall : clickedObject.getBuilding().FType);
						if(clickedObject.ObjectType == OP_TYPE_WALL) {
							//Если ломка, то открем инфу по универсальной стене как по клику
							Controls.get<BuildingInfoControl>().SetParentControl(null).
								SetBuilding( GameState.selfCity.getCityBuildingByType(BuildingType.Wall) , 1).ShowControl();
						} else {
							Controls.get<BuildingInfoControl>().SetParentControl(null).
								SetBuilding( GameState.cityBuildingsList.Find(x=>x.Id==clickedObject.Id) , 1).ShowControl();
						}
					}
			 	} else {
					// A tap on empty ground still tells the quest engine, using the raw screen
					// position.
					QuestHelper.generateQuestEvent(Events.Click, 1, null, null, pos, null, null);
				}
			} else { 
				//нажатие когда создается новое здание либо перемещается старое
				
				//проверим, можно ли разместить активное здание в текущем месте
				if (CanPlaceObject(movingObject)) {
					//если это строительство нового здания, размещаем и обрабатываем только если совершил
					//действие над зданием, а значит кликнули на окне (progress/caution)
					if (GameController.CurrentCityMode == CityMode.BuildNew) {
						Debug.LogError("build new object " + movingObject.MO.Name);
						BuildNewObjct();
					} else 
					if (GameController.CurrentCityMode == CityMode.Build) {
						Debug.LogError("place object " + movingObject.MO.Name);
						PlaceMovingObject();
					}
				} else {
					Debug.LogError("Moving object pos " + movingObject.Pos.ToString());
					Debug.LogError("cant pace object in this tile " + movingObject.MO.Name);
				}
			}
		}
		
		/// <summary>
		/// A press inside the moving building stores its offset from the pointer, so the next drag
		/// moves it relative to where it was grabbed.
		/// </summary>
		void onTouchDown( Vector3 pos )
		{
			Vector2 invertedpos = transform.InverseTransformPoint(pos);
			
			if(movingObject != null)
			{
				if (GameController.CurrentCityMode == CityMode.Build
					|| GameController.CurrentCityMode == CityMode.BuildNew) {
					if(clickInObject(movingObject,invertedpos)) {
						Debug.LogError("Click in object ");
						movingObjectOffset = movingObject.Pos - invertedpos;
					}
				} 
			} 
		}
		
		void onTouchUp( Vector3 pos )
		{
			
		}
		
		/// <summary>
		/// Преобразует координаты тайла в координаты экранные (пиксели) (для трансформации экранных координат
		/// в игровые они применяются в обратном порядке со знаками минус)
		/// </summary>
		/// <returns>The to pixel.</returns>
		/// <param name="p">P.</param>
		public static Vector2 TileToPixel( Vector2 p )
		{
			return new Vector2( Mathf.Round(ObjectsCollection.HalfCityTileSize.x * (p.x - p.y)) - ObjectsCollection.CityPositionTop.x , ObjectsCollection.CityPositionTop.y - Mathf.Round(ObjectsCollection.HalfCityTileSize.y*(p.x+p.y)) - ObjectsCollection.HalfCityTileSize.y);
		}

		/// <summary>
		/// Преобразует координаты пикселя в координаты тайла 
		/// </summary>
		/// <returns>The to tile.</returns>
		/// <param name="p">P.</param>
		public static Vector2 PixelToTile( Vector2 p )
		{
			ry = (ObjectsCollection.CityPositionTop.y - p.y) / ObjectsCollection.CityTileSize.y;
			rx = (p.x + ObjectsCollection.CityPositionTop.x) / ObjectsCollection.CityTileSize.x;
			return new Vector2(Mathf.Floor(ry+rx), Mathf.Floor(ry-rx));
		}
		
		/// <summary>
		/// Проверяет, является ли здание (cbId - идентификатор city building) перемещаем в данный момент
		/// </summary>
		/// <returns><c>true</c>, if moving object was checked, <c>false</c> otherwise.</returns>
		/// <param name="cbId">Cb identifier.</param>
		private bool CheckMovingObject( int cbId ) {
			return hideMovingObject == null || !(hideMovingObject.Id==cbId);
		}

		/// <summary>
		/// Marks the footprint cells blocked and unbuildable, then refreshes the prefix-sum cache.
		/// It must run after any tile change, or canBuildInTiles would use stale counts. Default
		/// tiles returned by GetTile are left alone.
		/// </summary>
		public void SetTilesBlockedForObject(Vector2 tPos, Point tSize) {
			for (var i = 0; i < tSize.x; i++) {
				for (var j = 0; j < tSize.y; j++) {
					var tile = this.GetTile((int)tPos.x + i, (int)tPos.y + j);
					if (!tile.Equals(default(Tile))) {
						tile.Blocked = true;
						tile.CanBuild = false;
						this.SetTile(tile);
					}
				}
			}
			recalcPreCalcTilesForRect((int)tPos.x, (int)tPos.y, tSize.x, tSize.y);
		}
		
		
		/// <summary>
		/// Выделяет тайлы под здание как свободные для перестройки или выруба
		/// </summary>
		/// <param name="tPos">T position at pixel</param>
		/// <param name="tSize">T size in pixels</param>
		public void SetTilesUnBlockedForObject(Vector2 tPos, Point tSize) {
			for (var i = 0; i < tSize.x; i++) {
				for (var j = 0; j < tSize.y; j++) {
					// Each cell gets its default state back instead of being set to a fixed
					// buildable state.
					var tile = this.GetDefaultTile((int)tPos.x + i, (int)tPos.y + j);
					if (!tile.Equals(default(Tile))) {
						this.SetTile(tile);
					}
				}
			}
			// Refreshes the cache so searches can reuse the freed footprint at once.
			recalcPreCalcTilesForRect((int)tPos.x, (int)tPos.y, tSize.x, tSize.y);
		}
		
		/// <summary>
		/// Проверяет, можно ли разместить объект по указанным координатам
		/// </summary>
		private bool CanPlaceObject(Vector2 tilePos, Point tileSize) {
			for (var i = 0; i < tileSize.x; i++) {
				for (var j = 0; j < tileSize.y; j++) {
					if (!this.CanBuildWithType((int)tilePos.x+i, (int)tilePos.y+j, movingObjectLocationNum))
						return false;
				}
			}
			return true;
		}

		public bool CanPlaceObject(ObjectPosition obj) {
			// Converts the object's pixel anchor to its base tile and checks its whole MO.TileSize
			// footprint.
			return CanPlaceObject(PixelToTile(obj.Pos), obj.MO.TileSize);
		}

		/// <summary>
		/// Создает невидимые и блокирующие тайлы, которыми обладает перемещаемое здание
		/// </summary>
		/// <param name="op">Op.</param>
		private void CreateTilesForMovingObject(ObjectPosition op) {
			if (miscTileMO != null) {
				var dstp = PixelToTile(op.Pos); //необходимо для расчетов положения индикатора на тайле
				for (int i = 0; i < op.MO.TileSize.x; i++) {
					for (int j = 0; j < op.MO.TileSize.y; j++) {
						var tile = new ObjectPosition(rndr.objectsCollection, -1, OP_TYPE_BUILDING, 
							true, miscTileMO, LayerType.Default, 
							TileToPixel(new Vector2(dstp.x+i,dstp.y+j)), 
							drawBounds: false, depth: MOVING_TILES_DEPTH
						);
						movingObjectTiles.Add(tile);
						var ti = PixelToTile(tile.Pos);
						if (this.CanBuildWithType(ti, movingObjectLocationNum)) {
							tile.ActiveLayer = LayerType.Idle;
						} else {
							tile.ActiveLayer = LayerType.Default;
						}
					}
				}
			}
		}

		/// <summary>
		/// Создает фиктивные тайлы (для лучшей информативности игрока), которыми обладает перемещаемое здание
		/// </summary>
		/// <param name="op">Op.</param>
		private void CreateFreeZoneTiles(Vector2 tilePos, Point size) {
			if (miscTileMO != null) {
				for (int i = 0; i < size.x; i++) {
					for (int j = 0; j < size.y; j++) {
						var tile = new ObjectPosition(rndr.objectsCollection, -1, OP_TYPE_BUILDING, 
							true, miscTileMO, LayerType.Default, 
							TileToPixel(new Vector2(tilePos.x + i, tilePos.y + j)), 
							drawBounds: false, depth: FREE_TILES_DEPTH
						);
						freeZoneTiles.Add(tile);
						_tmpTile = this.GetTile(PixelToTile(tile.Pos));
						tile.ActiveLayer = LayerType.Upgrade;
						tile.animTimeBase = 0; // чтобы индикатор сразу же появился - обнулим счетчики времени
					}
				}
				if (QuestHelper.isTutorialFinished()) {
					clearTilesEnumerator = ClearFreeZoneTiles();
					StartCoroutine(clearTilesEnumerator);
				}
			}
		}
		
		protected IEnumerator ClearFreeZoneTiles()
		{
			yield return new WaitForSeconds(FREE_ZONE_TILES_LIFETIME);
			RemoveFreeZoneTiles();
			yield return true;
		}

		/// <summary>
		/// Takes each hint out of the object collection and destroys it, stopping the pending timer
		/// first so it cannot run on an empty list later.
		/// </summary>
		private void RemoveFreeZoneTiles() {
			if (null != clearTilesEnumerator) {
				StopCoroutine(clearTilesEnumerator);
			}
			foreach (var op in freeZoneTiles) {
				rndr.objectsCollection.Remove(op.idx);
				op.Destroy(true);
			}
			freeZoneTiles.Clear();
		}

		/// <summary>
		/// Создает перемещаемое здание
		/// </summary>
		/// <param name="buildingId">Building identifier.</param>
		public void CreateMovingObject( BuildBuilding buildBuilding ) {
			this.buildBuilding = buildBuilding;
			this.movingObjectLocationNum = buildBuilding.LocationNum;
			var mo = MapImage.DecodeCityObject(buildBuilding.BuildingType, 0);
			if (mo != null) {
				// Определение свободных тайлов с заданными размерами в локации
				Vector2 tileCoords = getFreeTilesForNewBuilding(mo.TileSize, buildBuilding);
				// Grab point a third of the sprite height above the anchor, so the building sits
				// above the pointer instead of under it.
				movingObjectOffset = new Vector2(0, mo.PixelSize.y/3);
				
				// Если тайлы не найдены - спавнимся там, где были при клике
				if (tileCoords.x < 0) {
					tileCoords = PixelToTile(_invertedPos);
				}
				else {
					CreateFreeZoneTiles(tileCoords, mo.TileSize);
				}
				
				touchController.MoveViewPortToTile(tileCoords, 1.0f, delegate {
					movingObject =
					new ObjectPosition(rndr.objectsCollection, -1, OP_TYPE_FIRST_LEVEL_BUILDING_QUEUE, 
						true, mo, LayerType.Idle, 
						TileToPixel(tileCoords),
		                drawBounds: false, depth: MOVING_BUILDING_DEPTH
					);
					CreateTilesForMovingObject(movingObject);
				}, true);
			}
		}

		/// <summary>
		/// Picks up an existing building in Constructor mode. The original is hidden and kept in
		/// hideMovingObject, and a copy follows the pointer; the mode then switches to Build so the
		/// next tap places it.
		/// </summary>
		public void UpMovingObject( ObjectPosition clickedObject, Vector2 invertedPos ) {
			if (GameController.CurrentCityMode == CityMode.Constructor) {
				movingObjectLocationNum = clickedObject.getBuilding().LocationType;
				
				// Освобождаем тайлы под зданием 
				SetTilesUnBlockedForObject(PixelToTile(clickedObject.Pos), clickedObject.MO.TileSize);
				
				// Создадим необходимые невидимые тайлы
				CreateTilesForMovingObject(clickedObject);
				
				// Объект становится невидимым
				clickedObject.Visible = false;
				
				// Скрываем индикатор зданию выбранному для перемещения
				if (indicatorsCollection.ContainsKey(clickedObject.Id)) {
					indicatorsCollection[clickedObject.Id].HideControl();
				}

				//Сохраняем спрятанное здание для того, чтобы в будущем показать индикаторы
				hideMovingObject = clickedObject;
				
				// Сохранение смещения здания относительно точки клика
				movingObjectOffset = clickedObject.Pos - invertedPos;

				//Необходимо показать перемещаемое здание без tiles с добавлением режима перемещения объекта				
				movingObject = new ObjectPosition (rndr.objectsCollection, -1, OP_TYPE_BUILDING, 
					                true, clickedObject.MO, LayerType.Idle, clickedObject.Pos,
					                drawBounds: false, depth: MOVING_BUILDING_DEPTH
				                );

				// С этого момента кликом можно поставить перемещенное здание
				GameController.SetCityMode(CityMode.Build);
			}
		}
		
		/// <summary>
		/// Confirms a new building in BuildNew mode. It sends the start request with the moving
		/// copy's server position, blocks the footprint at once so nothing else can be placed
		/// there, and switches to Normal mode.
		/// </summary>
		public void BuildNewObjct ()
		{
			if (GameController.CurrentCityMode == CityMode.BuildNew) {
				if (movingObject == null) return;
				CityQueueBuilding findedCQB = GameState.cityQueueBuildingsList
					.Find (x => x.CityId == cityId && x.BuildTime > GameState.currentServerTime);
				// queueOccupied is true when this city has a queue entry finishing after the
				// current server time. The check relies on a Find with no match yielding an entry
				// whose Id is 0.
				bool queueOccupied = findedCQB.Id != 0;
				Action_WRAPPER_BUILDING_START.create(cityId, buildBuilding.BuildingId, movingObject.serverPosition(), buildBuilding.ForMoney, queueOccupied);
				// После отправки на сервер запроса на начало строительства блокируем участок этого объекта на карте
				SetTilesBlockedForObject(PixelToTile(movingObject.Pos), movingObject.MO.TileSize);
				
				// Очищаем временные данные 
				GameController.SetCityMode(CityMode.Normal);
				
				RemoveFreeZoneTiles();
				rndr.SortObjects();
			}
		}
		
		/// <summary>
		/// Drops the moving copy and its markers. If an existing building was being moved, it shows
		/// it again, restores its indicator in Normal mode and re-blocks its footprint at its
		/// current position.
		/// </summary>
		public void CancelMovingObject()
		{
			if (movingObject != null) {
				RemoveFreeZoneTiles();
				ClearMovingTiles();
				if (hideMovingObject != null)
				{
					if (indicatorsCollection.ContainsKey(hideMovingObject.Id) && GameState.settings.Indicators && GameController.CurrentCityMode == CityMode.Normal) {
						indicatorsCollection[hideMovingObject.Id].ShowControl(hideMovingObject);
					}
					hideMovingObject.Visible = true;
					SetTilesBlockedForObject(PixelToTile(hideMovingObject.Pos), hideMovingObject.MO.TileSize);
					hideMovingObject = null;
				}
				rndr.objectsCollection.Remove(movingObject.idx);
				movingObject = null;
				movingObjectOffset = Vector2.zero;
				
				rndr.SortObjects();
			}
		}

		private void ClearMovingTiles() {
			foreach (var op in movingObjectTiles) {
				rndr.objectsCollection.Remove(op.idx);
				op.Destroy(true);
			}
			movingObjectTiles.Clear();
			movingObjectLocationNum = 0;
		}

		/// <summary>
		/// Разместить перемещаемое объект в указанном месте
		/// </summary>
		/// <param name="newCoords">If set to <c>true</c> new coords.</param>
		public void PlaceMovingObject(bool newCoords = true) {
			if(GameController.CurrentCityMode == CityMode.Build)
			{
				if (movingObject == null) return;
				if (hideMovingObject != null) {
					//вычисляем и применяем новые координаты для здания
					hideMovingObject.Pos = movingObject.Pos;
					hideMovingObject.Visible = true;
					
					if (indicatorsCollection.ContainsKey(hideMovingObject.Id) && GameState.settings.Indicators && GameController.CurrentCityMode == CityMode.Normal) {
						indicatorsCollection[hideMovingObject.Id].ShowControl(hideMovingObject);
					}
					// Отправляем новые координаты на сервер
					WrapperHelper.wrapperRequest(WrapperRequests.Building.MoveBuilding, cityId.ToString(), hideMovingObject.Id.ToString(), hideMovingObject.serverPosition().ToString());
					
					GameController.SetCityMode(CityMode.Constructor);
					CancelMovingObject();
				}
			}
			// Runs even when nothing was placed, so a call from any mode ends in Constructor mode.
			GameController.SetCityMode(CityMode.Constructor);	
			rndr.SortObjects();
		}
		
		/// <summary>
		/// Widens the stored bounds so each background sprite fits, using its top-left position and
		/// sprite size. The bounds never shrink, because they start from their current values.
		/// </summary>
		public void ResizeMap() {
			for (var i = 0; i < newBgImages.Count; i++) {
				var frame = newBgImages[i];
				if (KHAWUIHelper.Sprites.ContainsKey(frame.ImageName)) {
					var sp = KHAWUIHelper.GetSprite(frame.ImageName);
					xMin = Mathf.Min(xMin, frame.Position.x);
					xMax = Mathf.Max(xMax, frame.Position.x+sp.width);
					yMin = Mathf.Min(yMin, frame.Position.y-sp.height);
					yMax = Mathf.Max(yMax, frame.Position.y);
				}
			}
			SetBordersOffset();
		}
		
		/// <summary>
		/// Sets the camera's hard border. Unless force is set, the vertical extension applies
		/// exactly in Normal mode, and setOffset is ignored. At orthographicSize 1 the top and
		/// bottom move out by 210 units.
		/// </summary>
		public void SetBordersOffset(bool force=false, bool setOffset=true) {
			bool gs = setOffset;
			if (!force) {
				if (GameController.CurrentCityMode == CityMode.Normal) {
					gs = true;
				} else {
					gs = false;
				}
			}
			if (gs) {
				touchController.SetHardBorder(xMin, xMax, 
				                              yMin-210*touchController.MapCamera.orthographicSize, yMax+210*touchController.MapCamera.orthographicSize);
			} else {
				touchController.SetHardBorder(xMin, xMax, yMin, yMax);
			}
		}
		bool _mapCreated = false;
		/// <summary>
		/// One-time map build: bounds, zoom limit, camera borders, background sprites and fixed
		/// scenery. _mapCreated keeps later calls from adding duplicate objects.
		/// </summary>
		private void CreateMap() {
			// создавать можно только один раз
			if (_mapCreated) return;
			_mapCreated = true;
			ResizeMap();
			// Lowers the zoom limit so the map height fills the UI at most. With yMin = -2400 and
			// activeHeight 1600 the limit is at most 1.5.
			touchController.ZoomingRange.y = Mathf.Min(touchController.ZoomingRange.y, Mathf.Abs(yMin)/GameController.UIRoot().activeHeight);
			// Soft border is the exact map rectangle. Its four edges get outward normals in the
			// order top, right, bottom, left.
			var rect = Poligon.Rect(
				new Vector3(xMin, yMax),
				new Vector3(xMax, yMax),
				new Vector3(xMax, yMin),
				new Vector3(xMin, yMin))
			;
			rect.SetEdgeNormale(0, new Vector2(0,1));
			rect.SetEdgeNormale(1, new Vector2(1,0));
			rect.SetEdgeNormale(2, new Vector2(0,-1));
			rect.SetEdgeNormale(3, new Vector2(-1,0));
			rect.SetCenter(xMin + (xMax-xMin)/2f, yMin + (yMax-yMin)/2f);
			
			Poligon rectHard;
			float margin_x = 100, margin_y = 50;
			// Hard border is the same rectangle grown by 100 horizontally and 50 vertically, with
			// the soft border's normals and centre.
			rectHard = Poligon.Rect(
				new Vector3(xMin - margin_x, yMax + margin_y),
				new Vector3(xMax + margin_x, yMax + margin_y),
				new Vector3(xMax + margin_x, yMin - margin_y),
				new Vector3(xMin - margin_x, yMin - margin_y));
			for (int i = 0; i < 4; i++) {
				rectHard.SetEdgeNormale(i, rect.norms[i]);
			}
			rectHard.center = rect.center;
			
			touchController.SetBorders(rect, rectHard, transform.localToWorldMatrix);

			// Создаем объекты-задники (фоновые рисунки)
			for (var i = 0; i < newBgImages.Count; i++) {
				var frame = newBgImages[i];
				if (KHAWUIHelper.Sprites.ContainsKey(frame.ImageName)) {
					var bMo = BinExt.createMapObject(frame.ImageName);
					if (bMo != null) {
						var op = new ObjectPosition(rndr.objectsCollection, i, OP_TYPE_MAP, 
							                       true, bMo, 
							                       LayerType.Idle, frame.Position
						                        );
						op.Pivot = UIWidget.Pivot.TopLeft;
					}
				}
			}
			
			CreateMiscObjects();
		}
		
		/// <summary>
		/// Adds the fixed wall and poison pieces and the clouds at hard-coded pixel positions. Each
		/// cloud's y offset is its variant value times 10, so equal variants start at the same
		/// point.
		/// </summary>
		private void CreateMiscObjects() {
			//wall
			var mo = MapImage.DecodeMiscObject(3, 0);
			if (mo != null) {
				new ObjectPosition(rndr.objectsCollection, -1, OP_TYPE_MISC,
				                                      true, mo, LayerType.Default, 
				                                      new Vector2(-1292f,-1710f), drawBounds:false, depth: BUILDING_DEPTH
				                                      );
			}
			//poison
			mo = MapImage.DecodeMiscObject(5, 0);
			if (mo != null) {
				new ObjectPosition(rndr.objectsCollection, -1, OP_TYPE_MISC,
				                                      true, mo, LayerType.Default, 
				                                      new Vector2(399f,-1460f), drawBounds:false, depth: BUILDING_DEPTH
				                                      );
			}
			//clouds
			foreach (var i in cloudsBins) {
				mo = MapImage.DecodeMiscObject(2, i);
				if (mo != null) {
					new CloudPosition(rndr.objectsCollection, -1, OP_TYPE_MISC,
					                  true, mo, LayerType.Default, 
					                  new Vector2(399,-1460+i*10), drawBounds:false, depth: CLOUDS_DEPTH
					                                      );
				}
			}
		}

		/// <summary>
		/// Показывает город с указанным идентификатором
		/// </summary>
		/// <param name="cityId">City identifier.</param>
		public void ShowCity(int cityId) {
			this.cityId = cityId;

			DALBELIXHelper.AddSubsciption(
				this, DALBELIXDataSources.CityQueueRoom, 0, "UpdateCity");
			DALBELIXHelper.AddSubsciption(
				this, DALBELIXDataSources.CityRoom, 0, "UpdateCity");
			DALBELIXHelper.AddSubsciption(
				this, DALBELIXDataSources.CityBuilding, 0, "UpdateCity");
			DALBELIXHelper.AddSubsciption(
				this, DALBELIXDataSources.CityQueueBuilding, 0, "UpdateCity");
			DALBELIXHelper.AddSubsciption(
				this, DALBELIXDataSources.CityQueueBuildingDestroy, 0, "UpdateCity");

			SetBordersOffset();
			
			var sz = mapTileSize.x * mapTileSize.y;
			if (tiles == null || tiles.Length != sz) {
				tiles = new Tile[sz];
			}
			for (var i = 0; i < sz; i++) {
				tiles[i] = newTiles[i];
			}
			
			UpdateCity();
			
			rndr.SortObjects();
		}
		
		/// <summary>
		/// Mirrors game state into the object collection. It upserts first-level construction
		/// sites, buildings, walls, the main building, the airport and rooms, blocking their tiles,
		/// and records each kept id by type. RemoveOld gets that list afterwards.
		/// </summary>
		public void UpdateCity() {
			Room cr;
			
			var objectsToIgnore = new Dictionary<int, List<int>>()
			{
				{OP_TYPE_BUILDING_QUEUE, new List<int>()},
				{OP_TYPE_FIRST_LEVEL_BUILDING_QUEUE, new List<int>()},
				{OP_TYPE_WALL, new List<int>()},
				{OP_TYPE_BUILDING_IMMOVABLE, new List<int>()},
				{OP_TYPE_BUILDING, new List<int>()},
				{OP_TYPE_ROOM, new List<int>()},
				{OP_TYPE_BUILDING_DESTROY_QUEUE, new List<int>()},
			};

			var layer = LayerType.Idle;
			var destroyBuildingQueue = false;

			// city queue building
			Building b;
			MapObject mo;
			foreach (var cqb in GameState.cityQueueBuildingsList) {
				if (cqb.CityId == cityId) {
					// Queue entries already finished by server time are skipped, and so are
					// buildings missing from the static dictionary.
					if (cqb.BuildTime < GameState.currentServerTime) continue;
					if (!GameStateStatic.buildingsDict.ContainsKey(cqb.BuildingId)) continue;
					b = GameStateStatic.buildingsDict[cqb.BuildingId];
					// построен? может и постоится больше двух раз, так что лучше проверить отдельно
					if (b.Level == 1 && GameState.cityBuildingsList.FindIndex(x => x.LocationId == cqb.LocationId && x.CityId == cqb.CityId) < 0) {
						objectsToIgnore[OP_TYPE_FIRST_LEVEL_BUILDING_QUEUE].Add(cqb.LocationId);
						mo = MapImage.DecodeCityObject(b.FType, 0);
						if (mo != null) {
							// LocationId packs the base tile as x * 10000 + y. For example 120045
							// gives tile (12,45).
							var htfp = new Vector2(cqb.LocationId/10000, cqb.LocationId%10000); // Экранные координаты тайла
							SetTilesBlockedForObject(htfp, mo.TileSize);
							rndr.objectsCollection.UpdateFirstLevelBuilding(mo, cqb.LocationId, TileToPixel(htfp), LayerType.Build, OP_TYPE_FIRST_LEVEL_BUILDING_QUEUE);
						}
					}
				}
			}

			foreach(var cb in GameState.cityBuildingsList)
			{
				if (cb.CityId == cityId) 
				{
					if (!GameStateStatic.buildingsDict.ContainsKey(cb.BuildingId)) continue;
					b = GameStateStatic.buildingsDict[cb.BuildingId];
					var hasQueue = GameState.cityQueueBuildingsList.FindIndex(x => x.CityId == cb.CityId && x.LocationId == cb.LocationId && x.BuildTime > GameState.currentServerTime) >= 0;
					// Buildings with an active upgrade queue or a pending destroy are drawn on the
					// Upgrade layer.
					layer = (hasQueue || cb.DestroyBuildingId > 0) ? LayerType.Upgrade : LayerType.Idle;

					// Wall pieces get ids 1, 2, ... in wallCoords order, except piece 3, which
					// takes the city building id. ShowBuildingIndicators shows walls only with Id
					// > 10, so only that piece can carry the wall's indicator. cornerN grows only
					// when a piece decodes.
					if (b.FType == 7) {
						var cornerN = 1;
						foreach (var c_ in wallCoords) {
							var isStub = cornerN == WALL_OP_FAKE_INDICATOR_ID;
							var cornerN_ = isStub ? cb.Id : cornerN;
							objectsToIgnore[OP_TYPE_WALL].Add(cornerN_);
							mo = MapImage.DecodeCityObject(b.FType, c_.Key);
							if (mo != null) {
								rndr.objectsCollection.UpdateWall(mo, cornerN_, c_.Value, layer, OP_TYPE_WALL);
								++cornerN;
							}
						}
					} else 
					if (b.FType == 19) { //main
						// The main building is drawn through UpdateRoom at its fixed position. It
						// is tagged as a queue object while upgrading, else immovable.
						var objType = hasQueue ? OP_TYPE_BUILDING_QUEUE : OP_TYPE_BUILDING_IMMOVABLE;
						objectsToIgnore[objType].Add(cb.Id);
						var nlevel = 0;
						mo = MapImage.DecodeCityObject(b.FType, nlevel);
						if (mo != null) {
							SetTilesBlockedForObject(PixelToTile(HARD_MAIN_COORDS), mo.TileSize);
							rndr.objectsCollection.UpdateRoom(mo, cb.Id, HARD_MAIN_COORDS, layer, objType);
						}
					} else 
					if (b.FType == 25) { //airport
						var objType = hasQueue ? OP_TYPE_BUILDING_QUEUE : OP_TYPE_BUILDING_IMMOVABLE;
						objectsToIgnore[objType].Add(cb.Id);
						// Airport art has two variants: 1 once the building level is above 0, else
						// 0.
						var nlevel = b.Level > 0 ? 1 : 0;
						mo = MapImage.DecodeCityObject(b.FType, nlevel);
						if (mo != null) {
							SetTilesBlockedForObject(PixelToTile(HARD_AIRPORT_COORDS), mo.TileSize);
							rndr.objectsCollection.UpdateBuilding(mo, cb.Id, HARD_AIRPORT_COORDS, layer, objType);
						}
					} else {
						// A pending destroy outranks an upgrade queue when the object type is
						// chosen.
						destroyBuildingQueue = GameState.cityQueueBuildingDestroysList.FindIndex(x => x.BuildingId == cb.Id && x.CityId == cb.CityId) >= 0;
						var objType = OP_TYPE_BUILDING;

						if (destroyBuildingQueue)
						{
							objType = OP_TYPE_BUILDING_DESTROY_QUEUE;
						}
						else if (hasQueue) {
							objType = OP_TYPE_BUILDING_QUEUE;
						}
						
						objectsToIgnore[objType].Add(cb.Id);
						mo = MapImage.DecodeCityObject(b.FType, 0);
						if (mo != null) {
							var htfp = new Vector2(cb.LocationId/10000, cb.LocationId%10000); // Экранные координаты тайла
							// The footprint of the building currently being moved stays unblocked,
							// so its copy can be dropped back on or near its old spot.
							if (CheckMovingObject(cb.Id)) //если объект перемещается то защита не нужна
								SetTilesBlockedForObject(htfp, mo.TileSize);
							rndr.objectsCollection.UpdateBuilding(mo, cb.Id, TileToPixel(htfp), layer, objType);
						}
					}
				}
			}
			
			// building rooms
			foreach(var cqr in GameState.cityQueueRoomsList)
			{
				if (cqr.CityId != cityId) continue;
				if (!GameStateStatic.roomsDict.ContainsKey(cqr.RoomId)) continue;
				cr = GameStateStatic.roomsDict[cqr.RoomId];
				// Queued rooms above level 1 are skipped; only first-level rooms get their own
				// object from the queue.
				if (cr.Level > 1) continue;
				
				objectsToIgnore[OP_TYPE_ROOM].Add(cqr.RoomId);
				mo = MapImage.DecodeRoomObject(cr.FType, 0);
				if (mo != null)
					rndr.objectsCollection.UpdateRoom(mo, cr.Id, HARD_MAIN_COORDS, LayerType.Upgrade, OP_TYPE_ROOM);
			}
			
			foreach(var cor in GameState.cityRoomsList)
			{
				if (cor.CityId != cityId) continue;
				if (!GameStateStatic.roomsDict.ContainsKey(cor.RoomId)) continue;
				cr = GameStateStatic.roomsDict[cor.RoomId];
				
				objectsToIgnore[OP_TYPE_ROOM].Add(cor.RoomId);
				// A room is drawn as upgrading while any queued room has the same FType, in any
				// city.
				var cqr_exists = GameState.cityQueueRoomsList.FindIndex(x => x.FType == cr.FType) >= 0;
				layer = cqr_exists ? LayerType.Upgrade : LayerType.Idle;
				mo = MapImage.DecodeRoomObject(cr.FType, 0);
				if (mo != null)
					rndr.objectsCollection.UpdateRoom(mo, cr.Id, HARD_MAIN_COORDS, layer, OP_TYPE_ROOM);
			}

			rndr.objectsCollection.RemoveOld(objectsToIgnore);
			
			// Indicators are refreshed in Normal mode when the setting is on, and always in
			// Destroy mode.
			if ( (GameState.settings.Indicators && GameController.CurrentCityMode == CityMode.Normal) ||
				GameController.CurrentCityMode == CityMode.Destroy) {
				ShowBuildingIndicators();
			}
			
			rndr.SortObjects();
		}
		
		/// <summary>
		/// Возвращает экземпляр здания по его наименованию
		/// </summary>
		/// <returns>The city building by name.</returns>
		/// <param name="buildingName">Building name.</param>
		public ObjectPosition getCityBuildingByName( String buildingName )
		{
			foreach ( var cityBuilding in rndr.objectsCollection.getCityBuildingsList() ) {
				if ( cityBuilding.MO.Name == buildingName ) {
					return cityBuilding;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Возвращает здание по указанному Id
		/// </summary>
		/// <returns>The city building by identifier.</returns>
		/// <param name="buildingId">Building identifier.</param>
		public ObjectPosition getCityBuildingById( int buildingId ) {
			foreach ( var cityBuilding in rndr.objectsCollection.getCityBuildingsList() ) {
				if ( cityBuilding.MO.Id == buildingId ) {
					return cityBuilding;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Возвращает список зданий
		/// </summary>
		/// <returns>The city buildings list.</returns>
		public List<ObjectPosition> getCityBuildingsList()
		{
			return rndr.objectsCollection.getCityBuildingsList();
		}
		
		/// <summary>
		/// Возвращает здание на карте и его позицию по заданному ID
		/// </summary>
		/// <returns>The object position by city building identifier.</returns>
		/// <param name="cityBuildingId">City building identifier.</param>
		public ObjectPosition getObjectPositionByCityBuildingId( int cityBuildingId )
		{
			return rndr.objectsCollection.getObjectPositionByCityBuildingId( cityBuildingId );
		}
		
		/// <summary>
		/// Показывает индикаторы над зданиями по ходу надобности
		/// </summary>
		public void ShowBuildingIndicators() {
			var cbIds = new List<int> ();
			foreach ( var ob in rndr.objectsCollection.getCityBuildingsListByType( OP_TYPE_FOR_INDICATOR ) ) {
				if ( ((ob.ObjectType != OP_TYPE_WALL) || (ob.ObjectType == OP_TYPE_WALL && ob.Id > 10))) { // Для стены показывай лишь на первом блоке
					if (ob.Id > 0) {
						cbIds.Add (ob.Id);
						if (indicatorsCollection.ContainsKey (ob.Id)) {
							indicatorsCollection [ob.Id].ShowControl (ob);
						} else {
							var ind = Controls.get<BuildingIndicator>();
							indicatorsCollection.Add (ob.Id, ind);
							ind.ShowControl (ob);
						}
					}
				}
			}
			// Stale ids are gathered first because the dictionary cannot change while its keys are
			// being enumerated.
			var toRemove = new List<int> ();
			foreach (var cbId in indicatorsCollection.Keys) {
				if (cbIds.FindIndex (x => x == cbId) < 0) {
					toRemove.Add (cbId);
				}
			}
			foreach (var i in toRemove) {
				indicatorsCollection [i].HideControl ();
				indicatorsCollection [i].RemoveControl ();
				indicatorsCollection.Remove (i);
			}
		}
		
		/// <summary>
		/// Скрывает индикаторы над зданиями
		/// </summary>
		public void HideBuildingIndicators() {
			foreach (var indicator in indicatorsCollection.Values) {
				indicator.HideControl();
			}
		}

		/// <summary>
		/// During the tutorial fixed footprints are preferred. Afterwards the first fitting
		/// footprint in scan order is used.
		/// </summary>
		public Vector2 getFreeTilesForNewBuilding(Point tileSize, BuildBuilding building) {
			if (QuestHelper.isTutorialFinished ()) {
				return getRandomFreeTilesByPixelRect (tileSize, building.LocationNum);
			} else {
				return getFreeTilesForTutorialBuildings (tileSize, building);
			}
		}

		/// <summary>
		/// Tutorial spots for five building types. Types not listed keep (-1,-1), and any spot that
		/// fails CanPlaceObject falls back to the general search.
		/// </summary>
		public Vector2 getFreeTilesForTutorialBuildings(Point tileSize, BuildBuilding building) {
			Vector2 pos = new Vector2 (-1, -1);
			switch(building.BuildingType) {
				case BuildingType.Fort: pos = new Vector2(112, 73); break;
				case BuildingType.Restaurant: pos = new Vector2(49, 51); break;
				case BuildingType.Bank: pos = new Vector2(28, 50); break;
				case BuildingType.Hospital: pos = new Vector2(10, 72); break;
				case BuildingType.Factory: pos = new Vector2(14, 58); break;
			}
			if (!CanPlaceObject (pos, tileSize)) {
				pos = getRandomFreeTilesByPixelRect (tileSize, building.LocationNum);
			}
			return pos;
		}
		
		/// <summary>
		/// Координаты в векторе "кэше" (фиктивные 0-е значения по бокам и сверху) 
		/// 2d-массив odnomer_array[(х+1) * (max+1) + y+1]
		/// </summary>
		/// <returns>The coords.</returns>
		private int pcCoords(int x, int y) {
			return (x+1)*(mapTileSize.y + 1) + y+1;
		}
		
		/// <summary>
		/// Builds every table from scratch. The padding row and column are zeroed once, then each
		/// cell adds its left and lower neighbours, subtracts their shared corner and adds 1 when
		/// the tile is not a free, buildable tile of that type.
		/// </summary>
		public void recalcPreCalcTilesAll() {
			if (null == preCalcTiles) {
				preCalcTiles = new Dictionary<int, int[]>();
			}
			foreach (var type in locationNums) {
				// Создаем кэш, если он не создан для текущего типа земли
				if (!preCalcTiles.ContainsKey(type))
				{
					preCalcTiles.Add(type, new int[(mapTileSize.x+1)*(mapTileSize.y+1)]);
					
					// инициализируем фиктивные значения сделаем их произвольного типа - для отрезания стен
					for (var i = -1; i < mapTileSize.x; i++) {
						preCalcTiles[type][pcCoords(i, -1)] = 0;
					}
					for (var j = 0; j < mapTileSize.y; j++) {
						preCalcTiles[type][pcCoords(-1, j)] = 0;
					}
				}
			}
			for (var i = 0; i < mapTileSize.x; i++) {
				for (var j = 0; j < mapTileSize.y; j++) {
					// Вычисляем предварительно кэш для каждого типа local num
					Tile t = this.GetTile(i, j);
					foreach (var pcType in locationNums) {
						preCalcTiles[pcType][pcCoords(i,j)] = 
							preCalcTiles[pcType][pcCoords(i-1,j)] + 
							preCalcTiles[pcType][pcCoords(i,j-1)] - 
							preCalcTiles[pcType][pcCoords(i-1,j-1)] + 
							(pcType == t.LocationNum && 
							!t.Equals(default(Tile)) && 
							!t.Blocked && t.CanBuild
							? 0 : 1);
					}
				}
			}
		}
		
		/// <summary>
		/// Updates the tables after tiles change. Every cell from the start corner to the far end
		/// of the map is recomputed, because each later prefix sum includes the changed cells.
		/// Missing tables trigger a full rebuild.
		/// </summary>
		public void recalcPreCalcTilesForRect(int startX, int startY, int sizeX, int sizeY) {
			if (null == preCalcTiles) {
				recalcPreCalcTilesAll();
				return;
			}
			foreach (var type in locationNums) {
				if (!preCalcTiles.ContainsKey(type)) {
					recalcPreCalcTilesAll();
					return;
				}
			}
			
			Tile t;
			var type_ = -1;
			for (var i = Math.Max(0, startX); i < mapTileSize.x; i++) {
				for (var j = Math.Max(0, startY); j < mapTileSize.y; j++) {
					t = this.GetTile(i, j);
					foreach (var pcType in locationNums) {
						type_ = pcType;
						preCalcTiles[type_][pcCoords(i,j)] = 
							preCalcTiles[type_][pcCoords(i-1,j)] + 
							preCalcTiles[type_][pcCoords(i,j-1)] - 
							preCalcTiles[type_][pcCoords(i-1,j-1)] + 
							(type_ == t.LocationNum && !t.Equals(default(Tile)) && !t.Blocked && t.CanBuild ? 0 : 1);
					}
				}
			}
		}
		
		/// <summary>
		/// Answers in constant time by inclusion-exclusion over the prefix sums. The rectangle fits
		/// when it holds zero non-free tiles. Example: start (2,3), size 2x2 reads corners (3,4),
		/// (1,4), (3,2) and (1,2).
		/// </summary>
		public bool canBuildInTiles(int type, int startX, int startY, int sizeX, int sizeY) {
			if (null == preCalcTiles) {
				return false;
			}
			if (!preCalcTiles.ContainsKey(type)) {
				return false;
			}
			if (sizeX < 0 || sizeY < 0 || startX + sizeX > mapTileSize.x || startY + sizeY > mapTileSize.y) {
				return false;
			}
			return preCalcTiles[type][pcCoords(startX+sizeX-1, startY + sizeY-1)] - 
				preCalcTiles[type][pcCoords(startX-1, startY + sizeY -1 )] - 
				preCalcTiles[type][pcCoords(startX+sizeX-1, startY-1)] + 
				preCalcTiles[type][pcCoords(startX-1,startY - 1)] == 0;
		}
		
		/// <summary>
		/// Scans every possible base tile, x outer and y inner, and returns the first fit. When
		/// nothing fits it logs and returns (-1,0), whose negative x callers treat as not found.
		/// </summary>
		public Vector2 getRandomFreeTilesByPixelRect(Point tileSize, int type) {
			List<Vector3> freeCorners = new List<Vector3>();
			bool checked_ = false;
			int mapx = mapTileSize.x;
			int mapy = mapTileSize.y; 
			for (var i = 0; i <= mapx - tileSize.x; i++) {
				for (var j = 0; j <= mapy - tileSize.y; j++) {
					if (canBuildInTiles(type, i, j, tileSize.x, tileSize.y)) {
						checked_ = true;
						freeCorners.Add(new Vector3(i, j));
					}
				}
			}
			if (freeCorners.Count==0) {
				if (checked_)
					return Vector2.zero;
				Debug.LogError("Free tiles not found");
				return new Vector3(-1,0);
			}
			return freeCorners[0];
		}
		
		public bool hasMovingObject() {
			return movingObject != null;
		}
		
		/// <summary>
		/// Hit test against the map object's clickable areas, offset by the object's position.
		/// Bounds are inclusive on all four sides.
		/// </summary>
		public bool clickInObject(ObjectPosition op, Vector2 pp) {
			foreach (Rectangle r in op.MO.Areas) {
				if (pp.x >= op.Pos.x + r.left && pp.x <= op.Pos.x + r.right &&
				    pp.y >= op.Pos.y + r.bottom && pp.y <= op.Pos.y + r.top) {
					return true;
				}
			} 
			return false;
		}
	}
}
