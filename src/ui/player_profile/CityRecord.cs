/*
 * Renders one city as a slider card in the player profile. SetCityRecord stores the city and
 * chooses what a click does. ShowControl subscribes to city building data and refreshes the icon:
 * camps get a fixed picture, and player cities get a picture chosen by city hall level. A click
 * either flies the global map to the city's tile and opens the lens there, or opens the matching
 * own, enemy or camp profile.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.controllers;
using dalbelix.ui.camp;
using dalbelix.ui.city_profile;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using synelix.subscription;
using synelix.common;
using dalbelix.mm.strings;

namespace dalbelix.ui.player_profile
{
    public class CityRecord : Control
    {
        #region PUBLIC MEMBERS
        [SerializeField]
        private UISprite spriteCityIcon;

        #endregion
        #region PRIVATE MEMBERS

        private dalbelix.components.Control parentControl;
        private City _city = Defaults.City;
        /// <summary>
        /// Starts true, but SetCityRecord defaults its argument to false, so callers that omit the
        /// flag get the profile behaviour.
        /// </summary>
        private bool _goToCityCoords = true;

        #endregion
        #region CONST VALUES START

        #endregion CONST VALUES END
        #region INITIALIZATION
        public override dalbelix.components.ControlType getType()
        {
            return dalbelix.components.ControlType.SliderCard;
        }

        public CityRecord SetCityRecord(City city, bool goToCityCoords=false)
        {
            _city = city;
            _goToCityCoords = goToCityCoords;
            return this;
        }

        public CityRecord SetParentControl(dalbelix.components.Control control)
        {
            parentControl = control;
            return this;
        }


        public override void ResetControl()
        {
            _city = Defaults.City;
            base.ResetControl();
        }
        
        public override void ShowControl()
        {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.CityBuilding);

            base.ShowControl();

            UpdateControl();

        }

        public override void UpdateControl()
        {
            var city_State = _city.State;

            // Only camp and player states change the icon; any other state leaves the sprite as it
            // was.
            switch (city_State)
            {
                case CityTypes.P_STATE_CAMP:
                    KHAWUIHelper.setControlImage(spriteCityIcon, "player_encampment_1_miniature");
                    break;
                case CityTypes.P_STATE_PLAYER:
                    // Looks for a city hall or a home building in the city's data.
                    var cityHall = _city.getBuildingInCityByTypes(new[]{ CityBuildingType.CITY_HALL,CityBuildingType.HOME }, false);
                    var cityHallLevel = cityHall.Level;
                    // Another player's city without a loaded hall triggers server requests for
                    // both building types, and the icon is left unchanged.
                    if (cityHall.Id <= 0 && GameState.selfUserId != _city.UserId)
                    {
                        dalbelix.communication.MyConn.GetCityBuildingsByBuildingTypeAndCityId(CityBuildingType.CITY_HALL, _city.Id);
                        dalbelix.communication.MyConn.GetCityBuildingsByBuildingTypeAndCityId(CityBuildingType.HOME, _city.Id);
                        break; //dont update header
                    }

                    string avatarIcon = "player_city_lvl_1_miniature";
                    // First picks the first predicate that matches, in enumeration order. Level 12
                    // fails the under-5 and under-10 checks and matches under 15, giving the level
                    // 3 icon.
                    var cityLevels = new Dictionary<Func<int, bool>, Action>
                    {
                        {x => x < 5, () => avatarIcon = "player_city_lvl_1_miniature"}, //city level from 1 - 4
					    {x => x < 10, () => avatarIcon = "player_city_lvl_2_miniature"}, //city level from 5 - 9
					    {x => x < 15, () => avatarIcon = "player_city_lvl_3_miniature"}, //city level from 10 - 14
					    {x => x < 20, () => avatarIcon = "player_city_lvl_4_miniature"}, //city level from 15 - 19
					    {x => x >= 20, () => avatarIcon = "player_city_lvl_5_miniature"} //city level from 20 
				    };
                    cityLevels.First(sw => sw.Key(cityHallLevel)).Value();

                    KHAWUIHelper.setControlImage(spriteCityIcon, avatarIcon);
                    break;
            }
        }
        #endregion
        #region EVENTS
        bool selectButtonClick(GameObject go)
        {
            if (_goToCityCoords)
            {
                Vector2 cellCoord = _city.getVectorCoordinates();
                // The callbacks chain: the map opens on the city's tile, then zooms in, and only
                // then opens the lens on the map object decoded from the cell coordinates.
                GameController.ShowGlobalMapOnTile(cellCoord,()=>
                    {
                        GlobalMapController.getInstance().ZoomMapIn(() =>
                        {
                            Controls.get<dalbelix.ui.map.LensControl>().SetMapObject(GlobalMapController.decode(cellCoord)).ShowControl();
                        });
                    });

                // Stacked controls are hidden only in this map branch; the profile branch keeps
                // them open.
                ControlManager.HideAllVisibleStackControls();
            }
            else
            {
                if (_city.State == CityTypes.P_STATE_PLAYER)
                {
                    // Own cities open the own profile and others the enemy profile; camps open the
                    // camp view, and any other state does nothing.
                    if (_city.UserId == GameState.selfUserId)
                    {
                        Controls.get<CityProfile>().SetParentControl(this).SetCity(_city.Id).ShowControl();
                    }
                    else
                    {
                        Controls.get<CityProfileEnemy>().SetParentControl(this).SetCity(_city.Id).ShowControl();
                    }
                }
                else if (_city.State == CityTypes.P_STATE_CAMP)
                {
                    Controls.get<CampControl>().SetParentControl(this).SetCamp(_city.Id).ShowControl();
                }
            }
            return true;
        }
        #endregion
        #region UI DELEGATES

        private string getCoordText(dalbelix.components.ManagedLabel mLabel)
        {
            // A non-positive id is treated as no city and gives empty text; getNameText does the
            // same.
            if (_city.Id <= 0)
            {
                return string.Empty;
            }
            return _city.GetCoordString();
        }
        private string getNameText(dalbelix.components.ManagedLabel mLabel)
        {
            if (_city.Id <= 0)
            {
                return string.Empty;
            }

            // The "-" placeholder is always overwritten, since every branch, including default,
            // assigns a name; camps get the localized camp word.
            string cityName = "-";
            switch (_city.State)
            {
                case CityTypes.P_STATE_CAMP:
                    cityName = Localization.Get("CAMP");
                    break;
                case CityTypes.P_STATE_PLAYER:
                    cityName = _city.Name;
                    break;
                default:
                    cityName = _city.Name;
                    break;
            }
            return cityName;
        }
        #endregion

        #region OTHER FUNCTIONS



        #endregion
    }
}
