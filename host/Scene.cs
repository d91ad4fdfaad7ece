// The start (host): the game's scene, which Unity would load from the scene file: the root objects the code
// looks for, with their components and the references between them. Every root is made inactive and woken
// once all are linked, as a scene load wakes its objects together. The game's art and sound are not here:
// each picture, map object, map effect and misc kind the code names has a blank one, each track of the sounds list a
// silent clip.
using System;
using System.Collections.Generic;
using System.Reflection;
using dalbelix;
using dalbelix.animation.bin;
using Assets.dalbelix.controllers;
using dalbelix.animation;
using dalbelix.animation.info;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.map;
using dalbelix.payment;
using dalbelix.quest;
using dalbelix.ui.viewport;
using local;
using UnityEngine;

namespace Host {
	public class Scene {
		/// <summary>
		/// The HUD: the viewports ControlManager shows and hides by type, and of the web HUD's, ViewPortRight,
		/// whose buttons open the game's windows, and ViewPortTopLeft, whose label names the city.
		/// </summary>
		static readonly Type[] Viewports = {
			typeof(ViewPortTopMobile), typeof(ViewPortTopLeftMobile), typeof(ViewPortBottom), typeof(ViewPortBottomMobile),
			typeof(ViewPortProgressMobile), typeof(ViewPortQuestLine), typeof(ViewPortRight), typeof(ViewPortTopLeft)
		};

		/// <summary>
		/// The world map's background picture, one for its whole layer 0 (Resources/map_layer0: one cell
		/// over the 101 x 101 tiles).
		/// </summary>
		const string BlankMapBackground = "blank_map_l0";
		const int MapTiles = 101;
		const string BlankBuilding = "blank_building";
		const int MapLays = 5;
		/// <summary>
		/// The bins of each misc kind: the most the code reads of one kind is a chip per line colour
		/// (WorldMapArmyMovementLine.setChip: COLOR_LINE_GRAY to COLOR_LINE_YELLOW).
		/// </summary>
		const int MiscBins = 5;
		const int CityTiles = 128;
		/// <summary>
		/// The world map's window, in tiles: GlobalMapController fills the cities within showingDistanceDX/DY
		/// (10) tiles of its centre, 21 a side (updateViewportBorders: "window width 21 gives 90..110").
		/// </summary>
		const int MapWindowTiles = 21;
		/// <summary>
		/// The user layers of the two maps: each renderer draws under a render root of its layer
		/// (RenderHelper.GetRenderer), which the map hides when it is left.
		/// </summary>
		const int CityLayer = 8, MapLayer = 9;
		const int SampleRate = 44100;
		/// <summary>The kinds of objects of the world map (art lists by name, MapImage.init).</summary>
		static readonly string[] MapObjectKinds = {
			"capital_cities", "province_cities", "npc_cities", "zombie_cities", "monsters", "resource_points", "camps", "citadels", "throne"
		};

		public readonly GameObject uiRoot;
		readonly List<GameObject> roots = new List<GameObject>();

		public Scene() {
			uiRoot = root("UI Root", typeof(UIRoot));
			GameObject buildingIndicators = child(uiRoot, "BuildingIndicators");
			GameObject mapIndicators = child(uiRoot, "MapIndicators");
			root("GameState", typeof(GameState));

			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			List<Control> controls = Prefabs.Build(prefabs);
			root("Controls", typeof(Controls)).GetComponent<Controls>().prefabs = controls;
			root("ControlManager", typeof(ControlManager)).GetComponent<ControlManager>().viewportPrefabs =
				controls.FindAll(c => Array.IndexOf(Viewports, c.GetType()) >= 0);

			root("DALBELIXSender", typeof(DALBELIXSender));
			root("QuestHelper", typeof(QuestHelper));
			SoundHelper sound = root("SoundHelper", typeof(SoundHelper)).GetComponent<SoundHelper>();
			sound.audioClips = silentClips();
			// The engine's prefab rule gave both sound fields one object ("SoundObject"); the scene has two, each
			// with its own source: the effects' and the music's, by the names SoundHelper gives them.
			UnityEngine.Object.DestroyImmediate(sound.sceneSoundObject);
			sound.sceneSoundObject = child(sound.gameObject, "DefaultSceneSoundObject");
			sound.backgroundSoundObject = child(sound.gameObject, "BackgroundSoundObject");
			KHAWUIHelper art = root("KHAWUIHelper", typeof(KHAWUIHelper)).GetComponent<KHAWUIHelper>();
			art.ListUIAtlas.Add(blankAtlas(prefabs));
			art.BinAnimationInfo = new DalbelixBinAnimation();
			art.BinAnimationInfo.MapL0Images.Add(BlankMapBackground);
			// A blank building for every building type of the city and every kind of object of the world map,
			// a blank object of each name the code asks for, and blank bins of each misc kind.
			art.ListMapObjects.Add(blankObject(BlankBuilding));
			foreach (string name in named(mapObjectLookups))
				art.ListMapObjects.Add(blankObject(name));
			foreach (FieldInfo f in typeof(CommonConstants.BuildingType).GetFields())
				art.BinAnimationInfo.City.Add(new TypedBinsList { Type = (int)f.GetValue(null), Bins = { BlankBuilding } });
			foreach (string kind in MapObjectKinds)
				art.BinAnimationInfo.Map.Add(new TypedBinsList { Name = kind, Bins = { BlankBuilding } });
			foreach (FieldInfo f in typeof(MapImage).GetFields()) {
				if (f.IsLiteral && f.Name.StartsWith("MISC_MO_", StringComparison.Ordinal)) {
					TypedBinsList misc = new TypedBinsList { Type = (int)f.GetValue(null) };
					for (int i = 0; i < MiscBins; i++)
						misc.Bins.Add(BlankBuilding);
					art.BinAnimationInfo.misc.Add(misc);
				}
			}
			// PaymentHelper is internal to the game: the scene names it, as Unity's scene file names scripts.
			root("PaymentHelper", typeof(Link), typeof(Control).Assembly.GetType("dalbelix.data.payment.PaymentHelper", true), typeof(PaymentListener));
			root("DisconnectController", typeof(DisconnectController));

			// The maps draw through the UI root their renderers find above them (RenderHelper.GetRenderer):
			// GameController is under it, and wakes in its turn.
			GameObject game = root("GameController");
			game.transform.SetParent(uiRoot.transform, false);
			GameController controller = game.AddComponent<GameController>();
			// The engine's prefab rule gave both map fields one object ("MapController"); the scene has two.
			UnityEngine.Object.DestroyImmediate(controller.cityMapController.gameObject);
			controller.cityMapController = child(game, "CityMapController").AddComponent<CityMapController>();
			controller.globalMapController = child(game, "GlobalMapController").AddComponent<GlobalMapController>();
			controller.cityMapController.mapTileSize = new Point(CityTiles, CityTiles);
			controller.cityMapController.newTiles = cityGround();
			// Each map shows its own indicators while it is on.
			controller.cityMapController.objectsToEnable.Add(buildingIndicators);
			controller.globalMapController.objectsToEnable.Add(mapIndicators);
			controller.globalMapController.L0WindowWidth = controller.globalMapController.L0WindowHeight = MapWindowTiles;
			// The world map's effects, shown while it is on: the prefab rule makes MapHelper's parents and its
			// helicopters' and guards' templates; a fire is found by the name of the map object that burns, here
			// the blank building, a resource point's effect by "effect_" and that name (addResourceEffect).
			MapHelper effects = child(controller.globalMapController.gameObject, "MapHelper").AddComponent<MapHelper>();
			controller.globalMapController.objectsToEnable.Add(effects.gameObject);
			blankEffect(effects.ArmyHelicopterTemplate, MapHelper.MapEffectType.HELICOPTER, MapHelper.MapEffectId.HELICOPTER_ARMY);
			blankEffect(effects.TradeHelicopterTemplate, MapHelper.MapEffectType.HELICOPTER, MapHelper.MapEffectId.HELICOPTER_TRADE);
			blankEffect(effects.CityGuardAttack, MapHelper.MapEffectType.GUARD, MapHelper.MapEffectId.CITY_GUARD_ATTACK);
			blankEffect(effects.CityGuardScouting, MapHelper.MapEffectType.GUARD, MapHelper.MapEffectId.CITY_GUARD_SCOUTING);
			blankEffect(effects.CityGuardFull, MapHelper.MapEffectType.GUARD, MapHelper.MapEffectId.CITY_GUARD_FULL);
			effects.FireEffectsTemplates.Add(blankEffect(child(effects.gameObject, BlankBuilding).AddComponent<MapFireEffect>(),
				MapHelper.MapEffectType.FIRE, MapHelper.MapEffectId.FIRE_CITY_1));
			effects.ResourcePointEffectsTemplates.Add(blankEffect(child(effects.gameObject, "effect_" + BlankBuilding).AddComponent<MapEffect>(),
				MapHelper.MapEffectType.RESOURCE_POINT_EFFECT, MapHelper.MapEffectId.RESOURCE_POINT_OIL));
			Prefabs.AddAsked(controller.cityMapController);
			Prefabs.AddAsked(controller.globalMapController);
			// Both maps draw in the five lays of their renderers' collections, from the scene's atlases, each
			// on its own layer.
			LayerMask.NameLayer(CityLayer, "City");
			LayerMask.NameLayer(MapLayer, "Map");
			foreach (AtlasRenderer renderer in game.GetComponentsInChildren<AtlasRenderer>(true)) {
				renderer.MaxLaysCount = MapLays;
				renderer.AtlasCount = art.ListUIAtlas.Count;
				renderer.Layer = renderer.gameObject.layer = renderer.GetComponent<CityMapController>() != null ? CityLayer : MapLayer;
			}

			root("Loader", typeof(Loader));
		}

		/// <summary>
		/// Wakes the scene: Awake and OnEnable now, Start in the next frame.
		/// </summary>
		public void Load() {
			foreach (GameObject go in roots)
				go.SetActive(true);
		}

		/// <summary>
		/// What Unity does when the player quits: OnApplicationQuit to every behaviour, then the player's
		/// prefs written to their file.
		/// </summary>
		public void Quit() {
			foreach (GameObject go in roots) {
				if (go.transform.parent == null)
					go.BroadcastMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
			}
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The city's ground, column by column (CityMapObjectsExt): the first half of the columns takes
		/// buildings (location 1), the other half resource fields (location 2).
		/// </summary>
		static Tile[] cityGround() {
			Tile[] tiles = new Tile[CityTiles * CityTiles];
			for (int x = 0; x < CityTiles; x++)
				for (int y = 0; y < CityTiles; y++)
					tiles[y + x * CityTiles] = new Tile(x, y, false, true, x < CityTiles / 2 ? 1 : 2);
			return tiles;
		}

		/// <summary>
		/// One city tile in size, clickable in the middle of its diamond (the tiles' boxes overlap), drawn by
		/// the blank building in each layer type (LayerType), as the code draws an object in one of them.
		/// </summary>
		static MapObject blankObject(string name) {
			Vector2 size = ObjectsCollection.CityTileSize;
			MapObject mo = new MapObject { Name = name, PixelSize = size, TileSize = new Point(1, 1) };
			mo.Areas.Add(new Rectangle { left = -size.x / 4, right = size.x / 4, bottom = -size.y / 4, top = size.y / 4 });
			foreach (LayerType type in Enum.GetValues(typeof(LayerType)))
				mo.Layers.Add(new Layer { Type = type, Frames = new[] { new Frame { ImageName = BlankBuilding, Size = size } } });
			return mo;
		}

		/// <summary>
		/// A blank map effect's template, which is not shown itself (as a prefab is not): its copies are drawn as
		/// one map tile's blank quad.
		/// </summary>
		static T blankEffect<T>(T effect, MapHelper.MapEffectType type, MapHelper.MapEffectId id) where T : MapEffect {
			Vector2 half = ObjectsCollection.MapTileSize / 2;
			Mesh quad = new Mesh();
			quad.SetVertices(new List<Vector3> { new Vector3(-half.x, -half.y), new Vector3(-half.x, half.y), new Vector3(half.x, half.y), new Vector3(half.x, -half.y) });
			quad.SetTriangles(new List<int> { 0, 1, 2, 0, 2, 3 }, 0);
			effect.effectType = type;
			effect.effectId = id;
			effect.gameObject.AddComponent<MeshFilter>().sharedMesh = quad;
			effect.gameObject.AddComponent<MeshRenderer>();
			effect.gameObject.SetActive(false);
			return effect;
		}

		/// <summary>
		/// A silent clip for each track of the sounds list (Resources/sounds), at the track's id: SoundHelper
		/// plays audioClips[trackId].
		/// </summary>
		static List<AudioClip> silentClips() {
			SoundPlayerFunctions.loadTrackInfo(Resources.Load<TextAsset>("sounds"));
			List<AudioClip> clips = new List<AudioClip>();
			for (int id = 0; SoundPlayerFunctions.trackNames.ContainsKey(id); id++)
				clips.Add(AudioClip.Create(SoundPlayerFunctions.trackNames[id], (int)(SoundPlayerFunctions.trackLengths[id] * SampleRate), 1, SampleRate, false));
			return clips;
		}

		static UIAtlas blankAtlas(GameObject assets) {
			GameObject go = new GameObject("BlankAtlas");
			go.transform.SetParent(assets.transform, false);
			UIAtlas atlas = go.AddComponent<UIAtlas>();
			atlas.spriteList.Add(new UISpriteData {
				name = BlankMapBackground,
				width = (int)(MapTiles * ObjectsCollection.MapTileSize.x),
				height = (int)(MapTiles * ObjectsCollection.MapTileSize.y)
			});
			// The blank building, and a blank of each picture the code or a prefab names.
			List<string> names = named(spriteLookups);
			names.Insert(0, BlankBuilding);
			foreach (UISprite sprite in assets.GetComponentsInChildren<UISprite>(true))
				names.Add(sprite.spriteName);
			foreach (string name in names) {
				if (name.Length > 0 && atlas.GetSprite(name) == null)
					atlas.spriteList.Add(new UISpriteData { name = name, width = (int)ObjectsCollection.CityTileSize.x, height = (int)ObjectsCollection.CityTileSize.y });
			}
			// One blank texture that holds the largest picture; the others take its corner.
			atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored")) {
				mainTexture = new Texture2D(atlas.spriteList[0].width, atlas.spriteList[0].height)
			};
			return atlas;
		}

		/// <summary>
		/// What takes a picture's name: a parameter spriteName (KHAWUIHelper.setControlImage, GetSprite,
		/// getAtlasByImage), a sprite property or field (UISprite.spriteName, UIButton.normalSprite).
		/// </summary>
		static bool spriteLookups(MemberInfo m) {
			return m is MethodBase method ? method.Name == "set_spriteName" || method.Name.StartsWith("set_", StringComparison.Ordinal) && method.Name.EndsWith("Sprite", StringComparison.Ordinal)
				|| lastParameter(method) == "spriteName" : m is FieldInfo f && f.FieldType == typeof(string) && f.Name.EndsWith("Sprite", StringComparison.Ordinal);
		}

		/// <summary>What takes a map object's name: a parameter moName (KHAWUIHelper.GetMapObjectByName).</summary>
		static bool mapObjectLookups(MemberInfo m) {
			return m is MethodBase method && lastParameter(method) == "moName";
		}

		static string lastParameter(MethodBase m) {
			ParameterInfo[] p = m.GetParameters();
			return p.Length > 0 && p[p.Length - 1].ParameterType == typeof(string) ? p[p.Length - 1].Name : null;
		}

		const byte Ldstr = 0x72, Ldfld = 0x7B, Ldsfld = 0x7E, Stfld = 0x7D, Stsfld = 0x80, Call = 0x28, Callvirt = 0x6F;
		const byte StringToken = 0x70;

		/// <summary>
		/// The names the game's code hands to a lookup, read from its compiled code: a literal handed straight
		/// to it (setControlImage(sprite, "energy_big")), or a literal stored in a field that is handed to it
		/// (_chestIcon = ICON_CHEST_OPENED_NAME; ... setControlImage(spriteChestIconOpened, _chestIcon)).
		/// </summary>
		static List<string> named(Func<MemberInfo, bool> lookup) {
			List<string> names = new List<string>();
			HashSet<FieldInfo> held = new HashSet<FieldInfo>();
			List<MethodBase> methods = new List<MethodBase>();
			foreach (Type t in typeof(Control).Assembly.GetTypes()) {
				methods.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				methods.AddRange(t.GetConstructors(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
			}
			for (int pass = 0; pass < 2; pass++) {
				foreach (MethodBase m in methods) {
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					for (int i = 5; il != null && i + 5 <= il.Length; i++) {
						string literal = null;
						try {
							if (pass == 0 && (il[i] == Call || il[i] == Callvirt || il[i] == Stfld || il[i] == Stsfld)
							    && lookup(il[i] == Stfld || il[i] == Stsfld ? m.Module.ResolveField(BitConverter.ToInt32(il, i + 1)) : (MemberInfo)m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)))) {
								if (il[i - 5] == Ldstr && il[i - 1] == StringToken)
									literal = m.Module.ResolveString(BitConverter.ToInt32(il, i - 4));
								else if (il[i - 5] == Ldfld || il[i - 5] == Ldsfld)
									held.Add(m.Module.ResolveField(BitConverter.ToInt32(il, i - 4)));
							} else if (pass == 1 && il[i - 5] == Ldstr && il[i - 1] == StringToken && (il[i] == Stfld || il[i] == Stsfld)
							           && held.Contains(m.Module.ResolveField(BitConverter.ToInt32(il, i + 1))))
								literal = m.Module.ResolveString(BitConverter.ToInt32(il, i - 4));
						} catch (Exception e) when (e is ArgumentException || e is BadImageFormatException) {
							// not an instruction start: the bytes only looked like one
						}
						if (literal != null && !names.Contains(literal))
							names.Add(literal);
					}
				}
			}
			return names;
		}

		GameObject root(string name, params Type[] components) {
			GameObject go = new GameObject(name);
			go.SetActive(false);
			foreach (Type type in components)
				go.AddComponent(type);
			roots.Add(go);
			return go;
		}

		static GameObject child(GameObject parent, string name) {
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
