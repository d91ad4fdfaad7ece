// The start (host): the game's scene, which Unity would load from the scene file: the root objects the code
// looks for, with their components and the references between them. Every root is made inactive and woken
// once all are linked, as a scene load wakes its objects together. The game's art is not here: where the
// code needs a picture, the scene has a blank one.
using System;
using System.Collections.Generic;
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
			// PaymentHelper is internal to the game: the scene names it, as Unity's scene file names scripts.
			root("PaymentHelper", typeof(Link), typeof(Control).Assembly.GetType("dalbelix.data.payment.PaymentHelper", true), typeof(PaymentListener));
			root("DisconnectController", typeof(DisconnectController));

			GameObject game = root("GameController");
			GameController controller = game.AddComponent<GameController>();
			// The engine's prefab rule gave both map fields one object ("MapController"); the scene has two.
			UnityEngine.Object.DestroyImmediate(controller.cityMapController.gameObject);
			controller.cityMapController = child(game, "CityMapController").AddComponent<CityMapController>();
			controller.globalMapController = child(game, "GlobalMapController").AddComponent<GlobalMapController>();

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
		/// What Unity does when the player quits: OnApplicationQuit to every behaviour.
		/// </summary>
		public void Quit() {
			foreach (GameObject go in roots)
				go.BroadcastMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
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
