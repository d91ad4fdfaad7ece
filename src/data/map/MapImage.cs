/*
 * Builds static lookup tables from the map section of a bin animation description, then turns
 * numeric image ids from game state into map objects or sprite names. init fills every table once.
 * The Decode methods only read the tables and return null until init has run. Most tables also
 * hold a fallback entry under UNDEFINED_ID: the first object that resolved while that table was
 * filled, so an unknown id still yields a picture. The city, room and misc tables keep a list per
 * type and have no fallback. DecodeImageAttr splits a packed value from GameState.city_imgs into a
 * category and a level, and uses the category to choose the table.
 */
using dalbelix.animation.bin;
using dalbelix.animation.info;
using dalbelix.components;
using dalbelix.controllers;
using System.Collections.Generic;
using UnityEngine;
namespace dalbelix.data.map
{
    public static class MapImage
    {
        public static int DefaultL0ImageId = 0;
        /// <summary>
        /// Highest city level. Capital levels 1 to 25, and province and NPC levels 0 to 25, are
        /// spread over however many bins each list provides.
        /// </summary>
        public const int MaxCityLevel = 25;
        public const string TYPE_STRING_MISC_ARMY_MOVEMENTS = "misc_army_movements";
        public const string TYPE_STRING_MISC_CHIPS = "misc_chips";
        /// <summary>
        /// Category codes read from the high byte of a GameState.city_imgs value in
        /// DecodeImageAttr; any other code decodes to null.
        /// </summary>
        public const int IMG_ATTR_CAPITAL = 1;
        public const int IMG_ATTR_PROVINCE = 2;
        public const int IMG_ATTR_DARK = 3;
        public const int IMG_ATTR_NPC = 4;
        public const int IMG_ATTR_FIELD = 5;
        public const int IMG_ATTR_MONSTR = 6;
        public const int IMG_ATTR_THRONE = 7;
        public const int IMG_ATTR_CAMP = 8;
        public const int IMG_ATTR_CITADEL = 9;
        /// <summary>
        /// Type keys compared with the Type of the misc lists, as in
        /// DecodeMiscObject(MISC_MO_TYPE_CHIP, index).
        /// </summary>
        public const int MISC_MO_TYPE_CLOUD = 2;
        public const int MISC_MO_TYPE_WATERFALL = 3;
        public const int MISC_MO_TYPE_BROKEN_CAR = 5;
        public const int MISC_MO_TYPE_ARMY_MOVEMENTS = 6;
        public const int MISC_MO_TILE_TYPE = 7;
        public const int MISC_MO_TYPE_CHIP = 8;
        public const int MISC_MO_TYPE_MARKS = 9;

        /// <summary>
        /// Key of the fallback entry that each single-object table gets at the end of its pass in
        /// init; that entry can be null if nothing in the list resolved.
        /// </summary>
        public const int UNDEFINED_ID = -1;

        /// <summary>
        /// Keyed by position within info.MapL0Images.
        /// </summary>
        private static Dictionary<int, MapObject> L0Images = new Dictionary<int, MapObject>();

        /// <summary>
        /// One table per category, keyed by level or bin index, plus the UNDEFINED_ID fallback.
        /// </summary>
        private static Dictionary<int, MapObject> CapitalMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> ProvinceMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> DarkMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> NpcMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> FieldMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> MonsterMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> CampsMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> CitadelMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> ThroneMO = new Dictionary<int, MapObject>();
        private static Dictionary<int, MapObject> TileObjects = new Dictionary<int, MapObject>();
        /// <summary>
        /// Holds sprite names, not objects; an id is added only if its sprite is found.
        /// </summary>
        private static Dictionary<int, string> PixelObjects = new Dictionary<int, string>();

        /// <summary>
        /// Keyed by TypedBinsList.Type. Each list keeps only the names that resolved, so later
        /// positions shift when a name fails.
        /// </summary>
        private static Dictionary<int, List<MapObject>> CityMO = new Dictionary<int, List<MapObject>>();
        private static Dictionary<int, List<MapObject>> MiscMO = new Dictionary<int, List<MapObject>>();
        private static Dictionary<int, List<MapObject>> RoomsMO = new Dictionary<int, List<MapObject>>();

        /// <summary>
        /// Guards init against a second run, which would throw on the repeated Dictionary.Add keys.
        /// </summary>
        private static bool initDone = false;

        public static void init(DalbelixBinAnimation info)
        {
            // A null description returns without setting the flag, so a later call with real data
            // still runs.
            if (initDone == true || info == null) // if not initialized --> prevents double call
                return;

            // The flag is set before filling, so from here on the Decode methods treat the tables
            // as ready.
            initDone = true;
            MapObject majorMapObject;
            string majorSprite;

            // Each typed list in info.Map fills the one category table chosen by its name; unknown
            // names are ignored. A name appearing twice would add UNDEFINED_ID again, and
            // Dictionary.Add throws on that duplicate key.
            foreach (TypedBinsList mapElementTypedBinsList in info.Map)
            {
                int count = mapElementTypedBinsList.Bins.Count;
                // Reset so that each table's fallback comes from its own list.
                majorMapObject = null;
                switch (mapElementTypedBinsList.Name)
                {
                    case "capital_cities":
                        for (int i = 1; i <= MaxCityLevel; i++)
                        {
                            // Maps level i onto a bin index in proportion, clamped to the last
                            // bin. With 10 bins, level 1 gives floor(10/25)=0, level 13 gives
                            // floor(5.2)=5, and level 25 gives min(9, 10)=9. A level whose bin
                            // does not resolve gets no key and later falls back to UNDEFINED_ID.
                            int number = Mathf.Min(count - 1, Mathf.FloorToInt(count * i / (float)MaxCityLevel));
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[number]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                CapitalMO.Add(i, mo);
                        }
                        CapitalMO.Add(UNDEFINED_ID, majorMapObject);
                        break;

                    case "province_cities":
                        // Unlike capitals, levels start at 0 here, so levels 0 and 1 both map to
                        // bin 0.
                        for (int i = 0; i <= MaxCityLevel; i++)
                        {
                            int number = Mathf.Min(count - 1, Mathf.FloorToInt(count * i / (float)MaxCityLevel));
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[number]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                ProvinceMO.Add(i, mo);
                        }
                        ProvinceMO.Add(UNDEFINED_ID, majorMapObject);
                        break;

                    case "npc_cities":
                        for (int i = 0; i <= MaxCityLevel; i++)
                        {
                            int number = Mathf.Min(count - 1, Mathf.FloorToInt(count * i / (float)MaxCityLevel));
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[number]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                NpcMO.Add(i, mo);
                        }
                        NpcMO.Add(UNDEFINED_ID, majorMapObject);
                        break;

                    case "zombie_cities":
                        // Each bin index is its own key, starting at 0, with no level scaling.
                        for (int i = 0; i < count; i++)
                        {
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[i]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                DarkMO.Add(i, mo);
                        }
                        DarkMO.Add(UNDEFINED_ID, majorMapObject);
                        break;

                    case "monsters":
                        for (int i = 0; i < count; i++)
                        {
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[i]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                MonsterMO.Add(i, mo);
                        }
                        MonsterMO.Add(UNDEFINED_ID, majorMapObject);
                        break;

                    case "resource_points":
                        for (int i = 0; i < count; i++)
                        {
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[i]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                FieldMO.Add(i + 1, mo);
                        }
                        FieldMO.Add(UNDEFINED_ID, majorMapObject);
                        break;

                    case "camps":
                        for (int i = 0; i < count; i++)
                        {
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[i]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                CampsMO.Add(i, mo);
                        }
                        CampsMO.Add(UNDEFINED_ID, majorMapObject);
                        break;

                    case "citadels":
                        for (int i = 0; i < count; i++)
                        {
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[i]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                CitadelMO.Add(i, mo);
                        }
                        CitadelMO.Add(UNDEFINED_ID, majorMapObject);
                        break;

                    case "throne":
                        for (int i = 0; i < count; i++)
                        {
                            MapObject mo = KHAWUIHelper.GetMapObjectByName(mapElementTypedBinsList.Bins[i]);
                            if (majorMapObject == null && mo != null)
                                majorMapObject = mo;
                            if (mo != null)
                                ThroneMO.Add(i, mo);
                        }
                        ThroneMO.Add(UNDEFINED_ID, majorMapObject);
                        break;
                }
            }

            // Complex tiles are keyed by their own Ids from the data; image entries are skipped. A
            // repeated Id would make Dictionary.Add throw.
            majorMapObject = null;
            foreach (BinOrImgWithId binOrImgWithId in info.MapComplex)
            {
                if (binOrImgWithId.IsBin())
                {
                    MapObject mo = KHAWUIHelper.GetMapObjectByName(binOrImgWithId.Bin);
                    if (majorMapObject == null && mo != null)
                        majorMapObject = mo;

                    if (mo != null)
                    {
                        TileObjects.Add(binOrImgWithId.Id, mo);
                    }
                }
            }
            TileObjects.Add(UNDEFINED_ID, majorMapObject);

            majorSprite = null;
            // Only image entries are taken, and only those whose sprite is found.
            foreach (BinOrImgWithId binOrImgWithId in info.MapPixel)
            {
                if (binOrImgWithId.IsImg()) {
                    UISpriteData sprite = KHAWUIHelper.GetSprite(binOrImgWithId.Img);
                    if (majorSprite == null && sprite != null)
                        majorSprite = binOrImgWithId.Img;

                    if (sprite != null)
                    {
                        PixelObjects.Add(binOrImgWithId.Id, binOrImgWithId.Img);
                    }
                }
            }
            // Stores null when no sprite resolved; in that case DecodePixelObject returns null for
            // unknown ids.
            PixelObjects.Add(UNDEFINED_ID, majorSprite);

            majorMapObject = null;
            for (int i = 0; i < info.MapL0Images.Count; i++)
            {
                string imageName = info.MapL0Images[i];
                // L0 images are built directly from the name, not looked up by name as in the
                // other tables.
                MapObject mo = BinExt.createMapObject(imageName);
                if (majorMapObject == null && mo != null)
                    majorMapObject = mo;
                if (mo != null)
                {
                    L0Images.Add(i, mo);
                }
            }
            L0Images.Add(UNDEFINED_ID, majorMapObject);

            // City, room and misc lists are stored whole per type with no fallback entry; a
            // repeated Type throws in Dictionary.Add.
            foreach (TypedBinsList typedBinsList in info.City)
            {
                majorMapObject = null;
                List<MapObject> mapObjects = new List<MapObject>();
                foreach (string mapObjectName in typedBinsList.Bins)
                {
                    MapObject mo = KHAWUIHelper.GetMapObjectByName(mapObjectName);
                    if (mo != null)
                    {
                        mapObjects.Add(mo);
                    }
                }
                CityMO.Add(typedBinsList.Type, mapObjects);
            }

            foreach (TypedBinsList typedBinsList in info.CityRooms)
            {
                majorMapObject = null;
                List<MapObject> mapObjects = new List<MapObject>();
                foreach (string mapObjectName in typedBinsList.Bins)
                {
                    MapObject mo = KHAWUIHelper.GetMapObjectByName(mapObjectName);
                    if (mo != null)
                    {
                        mapObjects.Add(mo);
                    }
                }
                RoomsMO.Add(typedBinsList.Type, mapObjects);
            }

            foreach (TypedBinsList typedBinsList in info.misc)
            {
                majorMapObject = null;
                List<MapObject> mapObjects = new List<MapObject>();
                foreach (string mapObjectName in typedBinsList.Bins)
                {
                    MapObject mo = KHAWUIHelper.GetMapObjectByName(mapObjectName);
                    if (mo != null)
                    {
                        mapObjects.Add(mo);
                    }
                }
                MiscMO.Add(typedBinsList.Type, mapObjects);
            }
        }

        /// <summary>
        /// Returns the object to draw on tile (x, y) for a map object id that has a packed image
        /// value in GameState.city_imgs, or null when there is none. Requires init to have run,
        /// because the fallback lookups index UNDEFINED_ID directly.
        /// </summary>
        public static MapObject DecodeImageAttr(int x, int y, int mapObjectId)
        {
            if (GameState.city_imgs == null || GameState.city_imgs.ContainsKey(mapObjectId) == false)
                return null;

            int imageType = GameState.city_imgs[mapObjectId];

            // Integer division and remainder split the value into a high-byte category and a
            // low-byte level. For example, 261 gives category 1 (capital) and level 5, so the
            // result is CapitalMO[5] or else the capital fallback.
            int attribute = Mathf.FloorToInt(imageType / 256);
            int level = imageType % 256;
            MapObject result = null;
            switch (attribute)
            {
                case IMG_ATTR_CAPITAL:
                    result = CapitalMO.ContainsKey(level) ? CapitalMO[level] : CapitalMO[UNDEFINED_ID];
                    break;

                case IMG_ATTR_PROVINCE:
                    result = ProvinceMO.ContainsKey(level) ? ProvinceMO[level] : ProvinceMO[UNDEFINED_ID];
                    break;

                case IMG_ATTR_DARK:
                    result = DarkMO.ContainsKey(level) ? DarkMO[level] : DarkMO[UNDEFINED_ID];
                    break;

                case IMG_ATTR_NPC:
                    result = NpcMO.ContainsKey(level) ? NpcMO[level] : NpcMO[UNDEFINED_ID];
                    break;

                case IMG_ATTR_FIELD:
                    result = FieldMO.ContainsKey(level) ? FieldMO[level] : FieldMO[UNDEFINED_ID];
                    break;

                case IMG_ATTR_MONSTR:
                    result = MonsterMO.ContainsKey(level) ? MonsterMO[level] : MonsterMO[UNDEFINED_ID];
                    break;

                case IMG_ATTR_THRONE:
                    // A throne is drawn only on the single tile whose coordinates
                    // GameState.tap_center stores for this object; every other tile with the same
                    // id gets null.
                    if (GameState.tap_center.ContainsKey(mapObjectId))
                    {
                        int throneCoordinates = GameState.tap_center[mapObjectId];
                        // The stored value packs x + y * 10000. For example, 1230456 gives x 456
                        // and y 123.
                        if (x == throneCoordinates % 10000 && y == Mathf.FloorToInt(throneCoordinates / 10000))
                            result = ThroneMO.ContainsKey(level) ? ThroneMO[level] : ThroneMO[UNDEFINED_ID];
                    }
                    break;

                case IMG_ATTR_CAMP:
                    result = CampsMO.ContainsKey(level) ? CampsMO[level] : CampsMO[UNDEFINED_ID];
                    break;

                case IMG_ATTR_CITADEL:
                    // Same single-tile rule as thrones.
                    if (GameState.tap_center.ContainsKey(mapObjectId))
                    {
                        int citadelCoordinates = GameState.tap_center[mapObjectId];
                        if (x == citadelCoordinates % 10000 && y == Mathf.FloorToInt(citadelCoordinates / 10000))
                            result = CitadelMO.ContainsKey(level) ? CitadelMO[level] : CitadelMO[UNDEFINED_ID];
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Extension on the image id; an unknown id gets the complex-tile fallback, which may
        /// itself be null.
        /// </summary>
        public static MapObject DecodeComplexObject(this int imageId)
        {
            if (!initDone)
                return null;

            return TileObjects.ContainsKey(imageId) ? TileObjects[imageId] : TileObjects[UNDEFINED_ID];
        }

        /// <summary>
        /// Returns a sprite name rather than a map object, using the same fallback rule.
        /// </summary>
        public static string DecodePixelObject(this int imageId)
        {
            if (!initDone)
                return null;

            return PixelObjects.ContainsKey(imageId) ? PixelObjects[imageId] : PixelObjects[UNDEFINED_ID];
        }

        /// <summary>
        /// Indexed by position in the L0 image list, with the fallback for ids outside it.
        /// </summary>
        public static MapObject DecodeL0Image(this int imageId)
        {
            if (!initDone)
                return null;

            return L0Images.ContainsKey(imageId) ? L0Images[imageId] : L0Images[UNDEFINED_ID];
        }

        /// <summary>
        /// Picks entry bin from the list stored for typeId. Returns null for an unknown type or an
        /// index outside the list; there is no fallback. The index counts only the names that
        /// resolved in init.
        /// </summary>
        public static MapObject DecodeCityObject(this int typeId, int bin = 0)
        {
            if (!initDone)
                return null;

            if (CityMO.ContainsKey(typeId) && CityMO[typeId].Count > bin && bin >= 0 && CityMO[typeId][bin] != null)
                return CityMO[typeId][bin];

            return null;
        }

        /// <summary>
        /// Same lookup rules as DecodeCityObject, over the room lists.
        /// </summary>
        public static MapObject DecodeRoomObject(this int typeId, int bin = 0)
        {
            if (!initDone)
                return null;

            if (RoomsMO.ContainsKey(typeId) && RoomsMO[typeId].Count > bin && bin >= 0 && RoomsMO[typeId][bin] != null)
                return RoomsMO[typeId][bin];

            return null;
        }

        /// <summary>
        /// The movement lines call this to pick a colour chip by MISC_MO_TYPE_CHIP and a line
        /// segment by MISC_MO_TYPE_ARMY_MOVEMENTS. Same lookup rules as DecodeCityObject.
        /// </summary>
        public static MapObject DecodeMiscObject(this int typeId, int bin = 0)
        {
            if (!initDone)
                return null;

            if (MiscMO.ContainsKey(typeId) && MiscMO[typeId].Count > bin && bin >= 0 && MiscMO[typeId][bin] != null)
                return MiscMO[typeId][bin];

            return null;
        }
    }
}
