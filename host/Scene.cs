// The start (host): the game's scene, which Unity would load from the scene file: the root objects the code
// looks for, with their components and the references between them. Every root is made inactive and woken
// once all are linked, as a scene load wakes its objects together. The game's art is not here: where the
// code needs a picture, the scene has a blank one.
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
		/// <summary>The misc kind of the marker CityMapController puts on the tiles of a building being placed.</summary>
		const int TileMarker = 7;
		const int CityTiles = 128;
		/// <summary>The kinds of objects of the world map (art lists by name, MapImage.init).</summary>
		static readonly string[] MapObjectKinds = {
			"capital_cities", "province_cities", "npc_cities", "zombie_cities", "monsters", "resource_points", "camps", "citadels", "throne"
		};

		public readonly GameObject uiRoot;
		readonly List<GameObject> roots = new List<GameObject>();

		public Scene() {
			uiRoot = root("UI Root", typeof(UIRoot));
			child(uiRoot, "BuildingIndicators");
			child(uiRoot, "MapIndicators");
			root("GameState", typeof(GameState));

			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			List<Control> controls = Prefabs.Build(prefabs);
			root("Controls", typeof(Controls)).GetComponent<Controls>().prefabs = controls;
			root("ControlManager", typeof(ControlManager)).GetComponent<ControlManager>().viewportPrefabs =
				controls.FindAll(c => Array.IndexOf(Viewports, c.GetType()) >= 0);

			root("DALBELIXSender", typeof(DALBELIXSender));
			root("QuestHelper", typeof(QuestHelper));
			root("SoundHelper", typeof(SoundHelper));
			KHAWUIHelper art = root("KHAWUIHelper", typeof(KHAWUIHelper)).GetComponent<KHAWUIHelper>();
			art.ListUIAtlas.Add(blankAtlas(prefabs));
			art.BinAnimationInfo = new DalbelixBinAnimation();
			art.BinAnimationInfo.MapL0Images.Add(BlankMapBackground);
			// A blank building for every building type of the city and every kind of object of the world map.
			art.ListMapObjects.Add(blankBuilding());
			foreach (FieldInfo f in typeof(CommonConstants.BuildingType).GetFields())
				art.BinAnimationInfo.City.Add(new TypedBinsList { Type = (int)f.GetValue(null), Bins = { BlankBuilding } });
			foreach (string kind in MapObjectKinds)
				art.BinAnimationInfo.Map.Add(new TypedBinsList { Name = kind, Bins = { BlankBuilding } });
			art.BinAnimationInfo.misc.Add(new TypedBinsList { Type = TileMarker, Bins = { BlankBuilding } });
			// PaymentHelper is internal to the game: the scene names it, as Unity's scene file names scripts.
			root("PaymentHelper", typeof(Link), typeof(Control).Assembly.GetType("dalbelix.data.payment.PaymentHelper", true), typeof(PaymentListener));
			root("DisconnectController", typeof(DisconnectController));

			GameObject game = root("GameController");
			GameController controller = game.AddComponent<GameController>();
			// The engine's prefab rule gave both map fields one object ("MapController"); the scene has two.
			UnityEngine.Object.DestroyImmediate(controller.cityMapController.gameObject);
			controller.cityMapController = child(game, "CityMapController").AddComponent<CityMapController>();
			controller.globalMapController = child(game, "GlobalMapController").AddComponent<GlobalMapController>();
			controller.cityMapController.mapTileSize = new Point(CityTiles, CityTiles);
			controller.cityMapController.newTiles = cityGround();
			Prefabs.AddAsked(controller.cityMapController);
			Prefabs.AddAsked(controller.globalMapController);
			// Both maps draw in the five lays of their renderers' collections, from the scene's atlases.
			foreach (AtlasRenderer renderer in game.GetComponentsInChildren<AtlasRenderer>(true)) {
				renderer.MaxLaysCount = MapLays;
				renderer.AtlasCount = art.ListUIAtlas.Count;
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
			foreach (GameObject go in roots)
				go.BroadcastMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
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
		/// One city tile in size, clickable in the middle of its diamond (the tiles' boxes overlap).
		/// </summary>
		static MapObject blankBuilding() {
			Vector2 size = ObjectsCollection.CityTileSize;
			MapObject mo = new MapObject { Name = BlankBuilding, PixelSize = size, TileSize = new Point(1, 1) };
			mo.Areas.Add(new Rectangle { left = -size.x / 4, right = size.x / 4, bottom = -size.y / 4, top = size.y / 4 });
			mo.Layers.Add(new Layer { Type = LayerType.Idle, Frames = new[] { new Frame { ImageName = BlankBuilding, Size = size } } });
			return mo;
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
			atlas.spriteList.Add(new UISpriteData { name = BlankBuilding, width = (int)ObjectsCollection.CityTileSize.x, height = (int)ObjectsCollection.CityTileSize.y });
			// One blank texture that holds the largest picture; the others take its corner.
			atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored")) {
				mainTexture = new Texture2D(atlas.spriteList[0].width, atlas.spriteList[0].height)
			};
			return atlas;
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
