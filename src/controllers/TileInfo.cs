/*
 * A value type describing one map cell: coordinates, build flag, object type and id, a linked
 * MapObject, and state, level and name data. ToString turns it into a readable label, choosing the
 * form first by mapObjectType and then by state.
 */
using UnityEngine;
using dalbelix.animation.bin;
using dalbelix.data;
using dalbelix.animation;
using dalbelix.map;
using dalbelix.controllers;

namespace dalbelix.controllers
{
    public struct TileInfo
    {
        public int x;
        public int y;
        public int mapObjectType;
        public bool mapCanBuild;
        public int mapObjectId;
        public MapObject mapObject;
        public int state;
        public int level;
        public string name;
        public string serverName;

        public override string ToString()
        {
            // Types below 2 count as bare tiles, so state, level and name are ignored; e.g. type 1
            // at (3,4) with mapCanBuild true gives "Tile (3,4) Can Build".
            if (mapObjectType < 2)
            {
                return string.Format("Tile ({0},{1}) {2}", x, y, mapCanBuild ? "Can Build" : "Can't Build");
            }
            switch (state)
            {
                case 1: return string.Format("City {0} lvl '{1}' ({2},{3})", level, name, x, y);
                case 2: return string.Format("Zombie {0} lvl '{1}' ({2},{3})", level, name, x, y);
                case 3: return string.Format("Ruins(by zombie) '{0}' ({1},{2})", name, x, y);
                case 4:
                    {
                        // Level text appears only when positive, so level 0 yields "Citadel 'name'
                        // (x,y)" with no level part.
                        string _lvl = level > 0 ? string.Format(" {0} lvl", level) : string.Empty;
                        // The trailing "tile" or "image" reflects only whether mapObject is null.
                        return mapObject == null ? string.Format("Citadel{0} '{1}' ({2},{3}) tile", _lvl, name, x, y) : string.Format("Citadel{0} '{1}' ({2},{3}) image", _lvl, name, x, y);
                    }
                case 5:
                    return string.Format("Resource Point {0} type '{1}' ({2},{3})", level, name, x, y);
                case 8:
                    return string.Format("Camp '{0}' ({1},{2})", name, x, y);
                case 10:
                    return mapObject == null ? string.Format("The Throne '{0}' ({1},{2}) tile", name, x, y) : string.Format("The Throne '{0}' ({1},{2}) image", name, x, y);
                case 11:
                    return string.Format("The Monster {0} type '{1}' ({2},{3})", level, name, x, y);
                case 12:
                    return string.Format("Monster Ruins '{0}' ({1},{2})", name, x, y);
            }
                // Any unmatched state, such as 0, 6, 7, 9 or above 12, ends here with a "?"
                // marker.
                return string.Format("City '{0}' ({1},{2}) ?", name, x, y);
        }
    }
}
