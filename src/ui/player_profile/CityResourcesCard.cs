/*
 * Fills a slider card with a city's stock and hourly production for five resources.
 * SetCityResourcesCard stores the city and loads one record per resource. The label delegates then
 * pick a record by the name of the label's parent object and format it. Labels under any other
 * parent get null.
 */
using dalbelix.data;
using dalbelix.data.model;
using System;
using System.Collections.Generic;
using synelix.subscription;
using UnityEngine;
using synelix.common;
using dalbelix.mm.strings;

namespace dalbelix.ui.player_profile
{
    public class CityResourcesCard : dalbelix.components.Control
    {
        #region PUBLIC MEMBERS


        #endregion
        #region PRIVATE MEMBERS
        private City _city;
        /// <summary>
        /// Keyed by the short resource names used in initDic; each key is created once and reused.
        /// </summary>
        private Dictionary<string, CityResoursesRecord> _cityResourses = new Dictionary<string, CityResoursesRecord>();

        #endregion

        #region CONST VALUES START
        
        #endregion CONST VALUES END
        #region INITIALIZATION
        public override dalbelix.components.ControlType getType()
        {
            return dalbelix.components.ControlType.SliderCard;
        }

        public CityResourcesCard SetCityResourcesCard(City city)
        {
            _city = city;
            initDic();
            return this;
        }
        
        public override void ShowControl()
        {
            base.ShowControl();
        }
        
        private void initDic()
        {
            // Records are created only on the first fill, so later calls just overwrite their
            // values; adding the keys again would throw on duplicates.
            if (_cityResourses.Count == 0)
            {
                _cityResourses.Add("fuel", new CityResoursesRecord());
                _cityResourses.Add("plastic", new CityResoursesRecord());
                _cityResourses.Add("money", new CityResoursesRecord());
                _cityResourses.Add("energy", new CityResoursesRecord());
                _cityResourses.Add("metal", new CityResoursesRecord());
            }
            // Stock amounts are cast to int, dropping any fraction. Production comes from the
            // city's productivity table, indexed by resource type constant.
            _cityResourses["fuel"].Set((int)_city.getStoreFuel(), _city.productivity()[CResourcesTypes.CITY_RESOURCES_FUEL_TYPE]);
            _cityResourses["plastic"].Set((int)_city.getStorePlastic(), _city.productivity()[CResourcesTypes.CITY_RESOURCES_PLASTICS_TYPE]);
            _cityResourses["money"].Set((int)_city.getStoreMoney(), _city.productivity()[CResourcesTypes.CITY_RESOURCES_MONEY_TYPE]);
            _cityResourses["metal"].Set((int)_city.getStoreMetal(), _city.productivity()[CResourcesTypes.CITY_RESOURCES_METAL_TYPE]);
            _cityResourses["energy"].Set((int)_city.getStoreEnergy(), _city.productivity()[CResourcesTypes.CITY_RESOURCES_ENERGY_TYPE]);
        }
        #endregion
        #region UI DELEGATES

        protected string getCurrentText(dalbelix.components.ManagedLabel mLabel)
        {
            // The parent object's name selects the record; for example, a label under "FuelRecord"
            // shows fuel.
            switch (mLabel.transform.parent.name)
            {
                case "FuelRecord":
                    return _cityResourses["fuel"].Current();
                case "PlasticRecord":
                    return _cityResourses["plastic"].Current();
                case "MoneyRecord":
                    return _cityResourses["money"].Current();
                case "EnergyRecord":
                    return _cityResourses["energy"].Current();
                case "MetalRecord":
                    return _cityResourses["metal"].Current();
                default:
                    return null;
            }
        }

        protected string getPerHourText(dalbelix.components.ManagedLabel mLabel)
        {
            // Each call subscribes the label itself to this control's city data.
            DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.City, CityId);

            switch (mLabel.transform.parent.name)
            {
                case "FuelRecord":
                    return _cityResourses["fuel"].PerHour();
                case "PlasticRecord":
                    return _cityResourses["plastic"].PerHour();
                case "MoneyRecord":
                    return _cityResourses["money"].PerHour();
                case "EnergyRecord":
                    return _cityResourses["energy"].PerHour();
                case "MetalRecord":
                    return _cityResourses["metal"].PerHour();
                default:
                    return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Plain holder of one resource's stock and hourly rate; the values stay as given until the
    /// next Set.
    /// </summary>
    public class CityResoursesRecord
    {
        private int _current;
        private int _perHour;

        public CityResoursesRecord()
        {
        }

        public string Current()
        {
            return DALBELIXHelper.AsQuantityString(_current);
        }

        public string PerHour()
        {
            // The escaped backslash yields a literal one, so the text reads " \ " followed by the
            // formatted rate and the localized per-hour word.
            return String.Format(" \\ {0} {1}", DALBELIXHelper.AsQuantityString(_perHour), Localization.Get("SPACE_IN_HOUR"));
        }

        public void Set(int current, int perhour)
        {
            _current = current;
            _perHour = perhour;
        }
    }
}
