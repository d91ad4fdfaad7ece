/*
 * Reads and writes the city's tile grids, which are flat arrays laid out column by column: tile
 * (x, y) sits at index y + x * mapTileSize.y, so with mapTileSize (10, 20) tile (3, 5) is index
 * 65. Reads outside the grid return a default Tile, and the build check treats that default value
 * as no tile.
 */
using dalbelix.animation;
using UnityEngine;

namespace dalbelix.controllers
{
    public static class CityMapObjectsExt
    {
        public static Tile GetDefaultTile(this CityMapController city, int x, int y)
        {
            // newTiles and tiles share the same layout and the same bounds.
            if (x < 0 || x >= city.mapTileSize.x || y < 0 || y >= city.mapTileSize.y)
                return new Tile();
            return city.newTiles[y + x * city.mapTileSize.y];
        }

        public static Tile GetDefaultTile(this CityMapController city, Vector2 pos)
        {
            // The cast truncates toward zero, so a position of (-0.5, 2.7) reads tile (0, 2).
            return GetDefaultTile(city, (int)pos.x, (int)pos.y);
        }

        public static Tile GetTile(this CityMapController city, int x, int y)
        {
            if (x < 0 || x >= city.mapTileSize.x || y < 0 || y >= city.mapTileSize.y)
                return new Tile();
            return city.tiles[y + x * city.mapTileSize.y];
        }

        public static Tile GetTile(this CityMapController city, Vector2 pos)
        {
            return GetTile(city, (int)pos.x, (int)pos.y);
        }

        public static void SetTile(this CityMapController city, Tile tile)
        {
            // Writes to the slot given by the tile's own PositionX and PositionY, with the same
            // index formula the getters use.
            city.tiles[tile.PositionY + tile.PositionX * city.mapTileSize.y] = tile;
        }

        public static bool CanBuildWithType(this CityMapController city, Vector2 pos, int type)
        {
            return CanBuildWithType(city, (int)pos.x, (int)pos.y, type);
        }

        public static bool CanBuildWithType(this CityMapController city, int x, int y, int type)
        {
            if (x < 0 || x >= city.mapTileSize.x || y < 0 || y >= city.mapTileSize.y)
                return false;

            Tile tile = GetTile(city, x, y);

            // Building needs a real tile that is not blocked, allows building, and whose
            // LocationNum equals the requested type.
            return !tile.Equals(new Tile()) && !tile.Blocked && tile.CanBuild && type == tile.LocationNum;
        }
    }
}
