/*
 * Keeps a set of on/off game options in a string-keyed dictionary and stores them as one JSON
 * object under a single PlayerPrefs key. The constructor builds the list of active keys and their
 * defaults. It then either reads the stored JSON through Load or fills every active key from the
 * defaults. Each property reads through get and writes through set, which applies the value to
 * sound, push registration or map display, stores it and rewrites the JSON with Save.
 */
using System.Collections.Generic;
using System.Linq; // used for Enumerable.Contains
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.integration;
using UnityEngine;
using com.synelix.json;

namespace dalbelix.data
{
	public class Settings
	{
		private Dictionary<string, bool> settings;
		
		private const string SETTINGSKEY = "Settings";

		private const string MUSIC = "music";
		private const string SOUND = "sound";
		private const string PUSH = "push";
		private const string INDICATORS = "indicators";
		private const string MAP_INDICATORS = "map_indicators";
		private const string MAP_GRID = "map_grid";
		private const string TRANSLATE = "translate_msg";

		/// <summary>
		/// Only keys in this array are read by Load, written by JsonToString and accepted by set.
		/// </summary>
		private string[] ACTIVE_SETTINGS_LIST;
		private Dictionary<string, bool> DEFAULT_SETTINGS;

		public Settings ()
		{
			settings = new Dictionary<string, bool>();

			ACTIVE_SETTINGS_LIST = new string[] {
				MUSIC, 
				SOUND, 
				INDICATORS, 
				MAP_GRID, 
				MAP_INDICATORS, 
				PUSH
			};

			DEFAULT_SETTINGS = new Dictionary<string, bool> ();
			DEFAULT_SETTINGS.Add (MUSIC, true);
			DEFAULT_SETTINGS.Add (SOUND, true);
			DEFAULT_SETTINGS.Add (PUSH, true);
			DEFAULT_SETTINGS.Add (INDICATORS, true);
			DEFAULT_SETTINGS.Add (MAP_INDICATORS, true);
			DEFAULT_SETTINGS.Add (MAP_GRID, true);

			// When stored data exists the defaults are not applied, so an active key missing from
			// the stored JSON stays out of the dictionary and get reports false for it.
			if (PlayerPrefs.HasKey (SETTINGSKEY)) {
				string json = PlayerPrefs.GetString (SETTINGSKEY);
				JSONObject settingsJso = JSONObject.FromString (json);
				Load (settingsJso);
			} else {
				foreach (string key in ACTIVE_SETTINGS_LIST) {
					settings[key] = DEFAULT_SETTINGS.ContainsKey(key) ? DEFAULT_SETTINGS[key] : false;
				}
			}
		}

		/// <summary>
		/// Overwrites only the active keys that the object contains and ignores its other keys. It
		/// keeps existing values for missing keys, applies no side effects and does not save.
		/// </summary>
		public void Load(JSONObject settingsJso) {
			foreach (string key in ACTIVE_SETTINGS_LIST) {
				if (settingsJso.has (key)) {
					settings [key] = settingsJso.getBoolean (key);
				}
			}
		}

		public void Save() {
			string settingsJsonString = JsonToString ();
			PlayerPrefs.SetString (SETTINGSKEY, settingsJsonString);
		}

		/// <summary>
		/// Writes every active key through get, so a key that was never set is saved as false.
		/// </summary>
		private string JsonToString () {
			JSONObject settingsJson = new JSONObject();
			foreach (string key in ACTIVE_SETTINGS_LIST) {
				settingsJson.putBool(key, get(key));
			}
			return settingsJson.ToString();
		}

		private bool get(string key) {
			return settings.ContainsKey(key) ? settings[key] : false;
		}

		private void set(string key, bool value)
		{
			// A key outside the active list is dropped here, with no side effect, no store and no
			// save.
			if (!ACTIVE_SETTINGS_LIST.Contains (key)) { // Enumerable Contains (has) method extension
				return;
			}

			switch (key) {
				case MUSIC:
					SoundHelper.SetVolumeBackground (value ? 1 : 0);
					break;

				case SOUND:
					SoundHelper.SetVolumeSounds (value ? 1 : 0);
					break;

				// Turning push off only records the flag; registration happens only for a true
				// value.
				case PUSH:
					if (value) {
						PushNotificator.register ();
					}
					break;

				case MAP_GRID:
					GlobalMapController.getInstance ().ShowGrid = value;
					break;

				case MAP_INDICATORS:
					GlobalMapController.getInstance ().ShowIndicators = value;
					break;

				case INDICATORS:
					if (value) {
						CityMapController.getInstance ().ShowBuildingIndicators ();
					} else {
						CityMapController.getInstance ().HideBuildingIndicators ();
					}
					break;

				case TRANSLATE:
					break;
			}

			// Storing after the side effect and then saving means each property write rewrites the
			// full JSON for all active keys.
			settings[key] = value;
			Save ();
		}

		// public properties

		public bool Music {
			get {
				return get (MUSIC);
			}
			set {
				set (MUSIC, value);
			}
		}

		public bool Sound {
			get {
				return get (SOUND);
			}
			set {
				set (SOUND, value);
			}
		}

		public bool Push {
			get {
				return get (PUSH);
			}
			set {
				set (PUSH, value);
			}
		}

		public bool Indicators {
			get {
				return get (INDICATORS);
			}
			set {
				set (INDICATORS, value);
			}
		}

		public bool MapIndicators {
			get {
				return get (MAP_INDICATORS);
			}
			set {
				set (MAP_INDICATORS, value);
			}
		}

		public bool MapGrid {
			get {
				return get (MAP_GRID);
			}
			set {
				set (MAP_GRID, value);
			}
		}

		public bool Translate {
			get {
				return get (TRANSLATE);
			}
			set {
				set (TRANSLATE, value);
			}
		}
	}
}
