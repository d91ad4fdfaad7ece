/*
 * Holds the scene's map-effect templates and parent objects behind a static instance set in Start,
 * and hands out MapEffect objects through static factory methods. Each factory picks a template by
 * type or GameObject name, then reuses an inactive effect from MapEffectsPool under that
 * template's effectId. If none is pooled, it instantiates the template under the matching parent.
 * MapEffect.DeActivate calls DeactivateMapEffect, which hides the object and pushes it back onto
 * the list for its id.
 */
using System.Collections.Generic;
using dalbelix.controllers;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.data.map
{
    public class MapHelper : MonoBehaviour
    {
        /// <summary>
        /// Set only in Start; until then the static parent getters, pool methods and factories
        /// return null or do nothing.
        /// </summary>
        private static MapHelper _instance;

        public GameObject ResourcePointsEffectsParent;
        public GameObject MapCityGuardsParent;
        public GameObject CityOnFireAnimsParent;
        public GameObject HelicoptersParent;

        public List<MapEffect>     ResourcePointEffectsTemplates = new List<MapEffect>();
        public List<MapFireEffect> FireEffectsTemplates          = new List<MapFireEffect>();

        public MapEffect ArmyHelicopterTemplate;
        public MapEffect TradeHelicopterTemplate;
        public MapEffect CityGuardAttack;
        public MapEffect CityGuardScouting;
        public MapEffect CityGuardFull;

        /// <summary>
        /// Inactive effects waiting for reuse, one stack per MapEffectId. DeactivateMapEffect
        /// creates each list on first use, and a list may be empty.
        /// </summary>
        public Dictionary<MapEffectId, List<MapEffect>> MapEffectsPool = new Dictionary<MapEffectId,List<MapEffect>>();
        public List<MapEffect> pool = new List<MapEffect>();


        /// <summary>
        /// FULL (6) equals FROM_ATTACKING (2) | FROM_SCOUTING (4); createCityGuard gives NOOB the
        /// same full guard.
        /// </summary>
        public const int PROTECTION_TYPE_NONE               = 0;
        public const int PROTECTION_TYPE_NOOB               = 1;
        public const int PROTECTION_TYPE_FROM_ATTACKING     = 2;
        public const int PROTECTION_TYPE_FROM_SCOUTING      = 4;
        public const int PROTECTION_TYPE_FULL               = 6;

        public const int MAP_OBJECT_HELICOPTER_TYPE_ARMY    = 1;
        public const int MAP_OBJECT_HELICOPTER_TYPE_TRADE   = 2;

        public const string MAP_SHADOW_IMAGE_NAME           = "tile_shadow";

        // Helicopter const
        public const int MAP_HELICOPTER_OFFSET_Y            = 75;
        public const int MAP_HELICOPTER_OFFSET_Z            = -1500;

        // Smoke const
        public const int MAP_CITY_IN_THE_FIRE_TIMEOUT       = 150;
        public const int MAP_CITY_SMOKE_LIFETIME            = 150;
        public const int MAP_CITY_SMOKE_MINIMAL_LIFETIME    = 90;
        public const int MAP_CITY_SMOKE_MIN_DELAY           = 1;
        public const int MAP_CITY_SMOKE_MAX_DELAY           = 4;
        public const int SMOKE_FADE_OUT_DELAY               = 3;


        /// <summary>
        /// Pops the most recently returned effect for effectId, so reuse is last-in-first-out.
        /// Returns null when there is no instance, no list for the id, or an empty list. The effect
        /// comes back still inactive and no longer pooled, so the caller owns it until it is
        /// deactivated again.
        /// </summary>
        public static MapEffect GetMapEffectFromPool(MapEffectId effectId)
        {
            if (_instance == null)
                return null;

            if (_instance.MapEffectsPool.ContainsKey(effectId) && _instance.MapEffectsPool[effectId].Count > 0)
            {
                List<MapEffect> pool = _instance.MapEffectsPool[effectId];
                MapEffect       effect = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
                return effect;
            }

            return null;
        }


        /// <summary>
        /// Hides the effect and appends it to the list for its effectId, creating that list the
        /// first time the id is seen; with no instance or a null effect nothing happens.
        /// </summary>
        public static void DeactivateMapEffect(MapEffect mapEffect)
        {
            if (_instance != null && mapEffect != null)
            {
                mapEffect.gameObject.SetActive(false);

                if (_instance.MapEffectsPool.ContainsKey(mapEffect.effectId))
                {
                    _instance.MapEffectsPool[mapEffect.effectId].Add(mapEffect);
                }
                else
                {
                    List<MapEffect> _pool = new List<MapEffect>();
                    _pool.Add(mapEffect);
                    _instance.MapEffectsPool.Add(mapEffect.effectId, _pool);
                }
            }
        }


        public static GameObject getResourcePointsEffectsParent()
        {
            return _instance != null ? _instance.ResourcePointsEffectsParent : null;
        }


        public static GameObject getMapCityGuardsParent()
        {
            return _instance != null ? _instance.MapCityGuardsParent : null;
        }
        
        
        public static GameObject getCityOnFireAnimsParent()
        {
            return _instance != null ? _instance.CityOnFireAnimsParent : null;
        }

        
        public static GameObject getHelicoptersParent()
        {
            return _instance != null ? _instance.HelicoptersParent : null;
        }


        public static MapEffect createHelicopter(int helicopterType)
        {
            if (_instance == null)
                return null;

            // Any type other than MAP_OBJECT_HELICOPTER_TYPE_ARMY, such as 2 or 0, is treated as a
            // trade helicopter.
            MapEffect effect = GetMapEffectFromPool(helicopterType == MAP_OBJECT_HELICOPTER_TYPE_ARMY ? MapEffectId.HELICOPTER_ARMY : MapEffectId.HELICOPTER_TRADE);
            if (effect != null)
                return effect;
            
            MapEffect template = helicopterType == MAP_OBJECT_HELICOPTER_TYPE_ARMY ? _instance.ArmyHelicopterTemplate : _instance.TradeHelicopterTemplate;
            // A new copy is parented under HelicoptersParent and enters the pool only when later
            // deactivated.
            return Instantiate(template.gameObject, getHelicoptersParent().transform).GetComponent<MapEffect>();
        }


        public static MapEffect createCityGuard(int guardType)
        {
            if (_instance == null)
                return null;

            MapEffect template = null;
            // NOOB (1) and FULL (6) share the full guard. NONE (0) and any other value, including
            // combinations such as 3, return null before the pool is touched.
            switch (guardType)
            {
                case PROTECTION_TYPE_NOOB:
                case PROTECTION_TYPE_FULL:
                    template = _instance.CityGuardFull;
                    break;
                case PROTECTION_TYPE_FROM_ATTACKING:
                    template = _instance.CityGuardAttack;
                    break;
                case PROTECTION_TYPE_FROM_SCOUTING:
                    template = _instance.CityGuardScouting;
                    break;
                default:
                    return null;
            }
            
            MapEffect effect = GetMapEffectFromPool(template.effectId);
            return effect != null ? effect : Instantiate(template.gameObject, getMapCityGuardsParent().transform).GetComponent<MapEffect>();
        }


        public static MapEffect createResourceEffect(string effectName)
        {
            if (_instance == null)
                return null;

            MapEffect template = null;
            // Matches templates by GameObject name; the loop does not stop at a hit, so with
            // duplicate names the last template wins.
            foreach (MapEffect resourcePointEffectsTemplate in _instance.ResourcePointEffectsTemplates)
            {
                if (resourcePointEffectsTemplate.gameObject.name == effectName)
                {
                    template = resourcePointEffectsTemplate;
                }
            }

            if (template == null)
                return null;
            
            // The pool is keyed by the template's effectId, so the reused object is any
            // deactivated effect with that id, not necessarily a copy of this exact template.
            MapEffect effect = GetMapEffectFromPool(template.effectId);
            return effect != null ? effect : Instantiate(template.gameObject, getResourcePointsEffectsParent().transform).GetComponent<MapEffect>();
        }


        public static MapFireEffect createFireEffect(string fireName)
        {
            if (_instance == null)
            {
                return null;
            }
            
            MapFireEffect template = null;
            foreach (MapFireEffect fireEffectsTemplate in MapHelper.getInstance().FireEffectsTemplates)
            {
                if (fireEffectsTemplate.gameObject.name == fireName)
                {
                    template = fireEffectsTemplate;
                }
            }

            if (template == null)
                return null;
            
            // Lookup and pooling work as in createResourceEffect, but over FireEffectsTemplates
            // and under CityOnFireAnimsParent. Objects pooled under a fire id must be
            // MapFireEffect, or this explicit cast throws InvalidCastException.
            MapFireEffect effect = (MapFireEffect) GetMapEffectFromPool(template.effectId);
            return effect != null ? effect : Instantiate(template.gameObject, getCityOnFireAnimsParent().transform).GetComponent<MapFireEffect>();
        }


        public static MapHelper getInstance()
        {
            return _instance;
        }

        
        /// <summary>
        /// Registers this component as the static instance; static calls made before this Start
        /// runs get null results.
        /// </summary>
        void Start()
        {
            _instance = this;
        }


        /// <summary>
        /// Maps the three guard ids back to their protection values; any other id, including
        /// non-guard effects, yields 0, which equals PROTECTION_TYPE_NONE. NOOB is never returned:
        /// the full-guard id gives 6.
        /// </summary>
        public static int getGuardTypeByEffectId(MapEffectId effectId)
        {
            int guardType = 0;
            switch (effectId)
            {
                case MapEffectId.CITY_GUARD_ATTACK:
                    guardType = PROTECTION_TYPE_FROM_ATTACKING;
                    break;
                case MapEffectId.CITY_GUARD_SCOUTING:
                    guardType = PROTECTION_TYPE_FROM_SCOUTING;
                    break;
                case MapEffectId.CITY_GUARD_FULL:
                    guardType = PROTECTION_TYPE_FULL;
                    break;
            }

            return guardType;
        }
        
        /// <summary>
        /// Unloading armies are drawn unless they are returning (OPERATION_BACK) to a home city
        /// other than GameState.selfCityId. Occupations are drawn only when their home is that
        /// city, and sponsored transport and construction only once LastCoordinates is non-zero.
        /// The listed scouting, raid, reinforcement, garrison, metropolis-attack and colonize
        /// missions are always drawn, and any other mission type never is.
        /// </summary>
        public static bool needDrawArmyOnMap(Army army)
        {
            bool result = false;

            switch (army.MissionType)
            {
                case MissionType.UNLOADING:
                    result = true;
                    if (army.SendMissionType == ArmyOperation.OPERATION_BACK && army.HomeCityId != GameState.selfCityId)
                        result = false;
                    break;
                case MissionType.SCOUTING:
                case MissionType.RAID:
                case MissionType.REINFORCEMENT:
                case MissionType.GARRISON:
                case MissionType.METROPOLIS_ATTACK:
                case MissionType.COLONIZE:
                    result = true;
                    break;
                case MissionType.OCCUPATION:
                    result = army.HomeCityId == GameState.selfCityId;
                    break;
                case MissionType.SPONSORED_TRANSPORTATION:
                case MissionType.SPONSORED_CONSTRUCTION:
                    result = army.LastCoordinates == 0 ? false : true;
                    break;
            }

            return result;
        }


        /// <summary>
        /// Numbering starts at 1 and each later member counts up from the previous one. Inserting a
        /// member in the middle shifts every following value, which Unity stores as integers in
        /// serialized fields such as MapEffect.effectId.
        /// </summary>
        public enum MapEffectId
        {
            // GUARD
            CITY_GUARD_ATTACK = 1,
            CITY_GUARD_SCOUTING,
            CITY_GUARD_FULL,

            // HELICOPTER
            HELICOPTER_ARMY,
            HELICOPTER_TRADE,

            // RESOURCE POINT EFFECT
            RESOURCE_POINT_OIL,
            RESOURCE_POINT_PLASTIC,
            RESOURCE_POINT_MONEY,
            RESOURCE_POINT_METAL,
            RESOURCE_POINT_ENERGY,
            RESOURCE_POINT_DIAMONDS,

            // FIRE
            FIRE_CAMP,
            FIRE_CITY_1,
            FIRE_CITY_2,
            FIRE_CITY_3,
            FIRE_CITY_4,
            FIRE_CITY_5,
            FIRE_ZOMBIE_1,
            FIRE_ZOMBIE_2,
            FIRE_ZOMBIE_3,
            FIRE_ZOMBIE_4,
            FIRE_ZOMBIE_5,
            FIRE_CLANHALL,
            FIRE_ZOMBIE_RUINS,
            FIRE_FIELD_DIAMONDS,
            FIRE_FIELD_ENERGY,
            FIRE_FIELD_METAL,
            FIRE_FIELD_MONEY,
            FIRE_FIELD_OIL,
            FIRE_FIELD_PLASTIC,
            FIRE_GOLEM_RUINS,
            FIRE_NPC,
            FIRE_METROPOLIS_1,
            FIRE_METROPOLIS_2,
            FIRE_METROPOLIS_3,
            FIRE_METROPOLIS_4,
            FIRE_METROPOLIS_5
        }


        /// <summary>
        /// Starts at 1, so a field left at its default value 0 holds no member.
        /// </summary>
        public enum  MapEffectType
        {
            GUARD = 1,
            FIRE,
            HELICOPTER,
            RESOURCE_POINT_EFFECT
        }
    }
}
