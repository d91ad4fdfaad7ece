/*
 * A popup to create, edit or delete a map mark on one cell, which Set must supply before
 * ShowControl along with the create or edit mode. UpdateControl resolves the cell's saved mark,
 * decodes the tile, and looks up its city and owner, asking the server for any that are missing.
 * The subscriptions bring UpdateControl back when that data arrives. It then works out the
 * suggested name and icon that addMarkButtonClick sends. HideControl resets the mark, city, owner
 * and name.
 */
using synelix;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.popups {
	public class MarkAddControl : Control {
		[SerializeField]
		private ManagedLabel lblOutputNameLabel;
		[SerializeField]
		private GameObject goColliderInputNameLabel;
		[SerializeField]
		private GameObject goAddNewButtons;
		[SerializeField]
		private GameObject goEditButtons;

		/// <summary>
		/// Modes for Set. They choose which button group ShowControl shows.
		/// </summary>
		public const int SHOW_TYPE_CREATE = 1;
		public const int SHOW_TYPE_EDIT = 2;

		private TileInfo _tileInfo;
		private UserMark _mark = Defaults.UserMark;
		private User _ownerUser = Defaults.User;
		private City _city = Defaults.City;
		/// <summary>
		/// Packed cell index. getCoordsLabelText splits it into the remainder and quotient by
		/// 10000.
		/// </summary>
		private int _mapCell;
		private int _showType;
		private string _name = string.Empty;
		private string _image = string.Empty;
		
		public override ControlType getType() {
			return ControlType.SmallInterface;
		}
		
		public override void ShowControl() {
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.UserMark);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.City);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.User);
			
			_ownerUser = Defaults.User;
			_city = Defaults.City;

			// Clearing the input first means fillName, called through UpdateControl, builds a
			// suggested name instead of keeping earlier typed text.
			goColliderInputNameLabel.GetComponent<UIInput>().value = string.Empty;
			goAddNewButtons.SetActive(_showType == SHOW_TYPE_CREATE);
			goEditButtons.SetActive(_showType == SHOW_TYPE_EDIT);

			UpdateControl();

			base.ShowControl();
		}

		public override void UpdateControl() {
			// If no mark matches the cell, _mark keeps its value, which is the default after
			// HideControl.
			int markIndex = GameState.userMarksList.FindIndex(x => x.MapCell == _mapCell);
			if (markIndex >= 0) {
				_mark = GameState.userMarksList[markIndex];
			}
			
			Vector2 coords = DALBELIXHelper.getVectorCoordinates(_mapCell);
			_tileInfo = GlobalMapController.decode(coords);
			
			if (_tileInfo.mapObjectId > 0) {
				_city = getCityById(_tileInfo.mapObjectId);
				// A city with a non-positive id is not loaded yet, so it is requested. The City
				// subscription triggers another refresh once it arrives.
				if (_city.Id <= 0) {
					MyConn.GetData(DALBELIXDataSources.City, _tileInfo.mapObjectId);
				}
				_ownerUser = getUserById(_city.UserId);
				// The owner is requested only when the city names a real user, so unowned cities
				// cause no request.
				if (_ownerUser.Id <= 0 && _city.UserId > 0) {
					MyConn.GetData(DALBELIXDataSources.User, _city.UserId);
				}
			}
			
			fillName();
			fillImage();
			
			base.UpdateControl();
			SetControlChanged();
		}

		public override void HideControl() {
			_mark = Defaults.UserMark;
			_ownerUser = Defaults.User;
			_city = Defaults.City;
			_name = string.Empty;
			base.HideControl();
		}

		public MarkAddControl Set(int mapCell, int showType) {
			_mapCell = mapCell;
			_showType = showType;
			
			return this;
		}

		/// <summary>
		/// Picks the mark icon from the tile state and level. For the three city states with no map
		/// object, _image keeps its earlier value.
		/// </summary>
		private void fillImage() {
			int level = 0;
			switch (_tileInfo.state) {
				case TileObject.CITY_PLAYER:
					if (_tileInfo.mapObjectId > 0) {
						level = _tileInfo.level;
						int newLevel = 0;
						// Player city icons group levels by fives: below 5 gives 1, 5–9 gives 2,
						// 10–14 gives 3, 15–19 gives 4, and 20 or more gives 5. For example, level
						// 12 gives icon_player_city_3_sm.
						if (level < 5) {
							newLevel = 1;
						}
						else if (level >= 5 && level < 10) {
							newLevel = 2;
						}
						else if (level >= 10 && level < 15) {
							newLevel = 3;
						}
						else if (level >= 15 && level < 20) {
							newLevel = 4;
						}
						else if (level >= 20) {
							newLevel = 5;
						}
						_image = string.Format("icon_player_city_{0}_sm", newLevel.ToString());
					}
					break;
				case TileObject.CITY_NPC:
					if (_tileInfo.mapObjectId > 0) {
						level = _tileInfo.level;
						int newLevel = 1;
						// For an NPC city, a level of 5 or less is used as it is, and a level
						// above 5 falls back to 1. For example, level 3 gives 3 and level 7 gives
						// 1.
						if (level <= 5) {
							newLevel = level;
						}
						_image = string.Format("icon_npc_city_{0}_sm", newLevel.ToString());
					}
					break;
				case TileObject.CITY_NPC_MINE:
					if (_tileInfo.mapObjectId > 0) {
						level = _tileInfo.level;
						int newLevel = 1;
						if (level < 5) {
							newLevel = 1;
						}
						else if (level >= 5 && level < 10) {
							newLevel = 2;
						}
						else if (level >= 10 && level < 15) {
							newLevel = 3;
						}
						else if (level >= 15 && level < 20) {
							newLevel = 4;
						}
						else if (level >= 20) {
							newLevel = 5;
						}
						_image = string.Format("icon_npc_city_{0}_sm", newLevel.ToString());
					}
					break;
				case TileObject.CITY_NPC_DESTROYED:
					_image = "icon_npc_city_destroyed_sm";
					break;
				case TileObject.MANUF:
					// Known resource names map to their icons. Any other name gets the empty tile
					// icon.
					switch (_tileInfo.mapObject.Name) {
						case "plastic_resource_global":
							_image = "icon_plastic_resource_sm";
							break;
						case "money_resource_global":
							_image = "icon_money_resource_sm";
							break;
						case "oil_resource_global":
							_image = "icon_oil_resource_sm";
							break;
						case "energy_resource_global":
							_image = "icon_energy_resource_sm";
							break;
						case "metal_resource_global":
							_image = "icon_metal_resource_sm";
							break;
						case "diamonds_resource_global":
							_image = "icon_diamonds_resource_sm";
							break;
						default:
							_image = "icon_global_tile_empty_sm";
							break;
					}
					break;
				case TileObject.CITY_RAID:
					_image = "icon_player_encampment_sm";
					break;
				case TileObject.BLOCKPOST:
					_image = "icon_npc_blockpost";
					break;
				case TileObject.BLOCKPOST_DESTROYED:
					_image = "icon_npc_blockpost_destroyed";
					break;
				default:
					_image = "icon_global_tile_empty_sm";
					break;
			}
		}
		
		private void fillName() {
			// Typed text always wins. Without it, a saved mark's title is used. Without a mark,
			// the city or tile name is used, with the owner's login in brackets, or a localized
			// prompt when the tile has no name.
			if (string.IsNullOrEmpty(goColliderInputNameLabel.GetComponent<UIInput>().value)) {
				if (_mark.Id < 1) {
					if (!string.IsNullOrEmpty(_tileInfo.name)) {
						_name = string.Format("{0} {1}", _city.Id > 0 ? _city.GetName() : _tileInfo.name, _ownerUser.Id > 0 ? "(" + _ownerUser.Login + ")" : string.Empty);
					}
					else {
						_name = Localization.Get("ENTER_MARK_TITLE");
					}
				}
				else {
					_name = _mark.Title;
				}
			}
			else {
				_name = goColliderInputNameLabel.GetComponent<UIInput>().value;
			}
		}

		private string getCoordsLabelText(ManagedLabel mLabel) {
			// For example, mapCell 1230045 shows as "45 / 123".
			return string.Format("{0} / {1}", _mapCell % 10000, _mapCell / 10000);
		}

		private string getOutputNameLabelText(ManagedLabel mLabel) {
			return _name;
		}
		
		// Button clicks
		private bool cancelButtonClick(GameObject go) {
			HideControl();
			return true;
		}

		private bool deleteButtonClick(GameObject go) {
			// Sends request 200 for the cell and closes the popup whatever the response.
			WrapperHelper.wrapperRequest(200, _mapCell.ToString());
			HideControl();
			return true;
		}

		private bool addMarkButtonClick(GameObject go) {
			string title = lblOutputNameLabel.GetComponent<UILabel>().text;
			// An existing mark whose title and image are unchanged sends no request and returns
			// false.
			if (_mark.Id > 0 && _mark.Title == title && _image == _mark.Image) {
				return false;
			}
			// An empty title, or one still showing the prompt, is replaced with the localized
			// empty-tile text before sending.
			if (title == string.Empty || title == Localization.Get("ENTER_MARK_TITLE")) {
				title = Localization.Get("EMPTY_TILE");
			}
			long response = WrapperHelper.wrapperRequest(201, _mapCell.ToString(), CryptoFunctionsHelper.Base64WebSave(title), _image);
			if (response > 0) {
				HideControl();
				return true;
			}
			return false;
		}
	}
}
