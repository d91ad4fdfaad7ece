/*
 * Places a set of scaled shadow pieces around the player's own city on the global map, sized from
 * the army's maximum moving distance. updatePosition reads the city's tile coordinates and returns
 * early if they match the last layout. Otherwise it derives one piece span from the radius and
 * walks eight inner and sixteen outer grid cells. Each cell is converted to a map position with
 * GlobalMapController.TileToPixel and passed to centerPartAtPoint, which scales the piece and
 * shifts it by half its scaled size plus half the map height.
 */
using dalbelix.controllers;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.data.map
{
    class MapDistanceShadow : MonoBehaviour
    {
        /// <summary>
        /// Unscaled width and height of one shadow piece in local units; centerPartAtPoint
        /// multiplies them by the piece scale to get the shift it adds.
        /// </summary>
        private const int TILE_SHADOW_WIDTH    = 532;
        private const int TILE_SHADOW_HEIGHT   = 280;

        public GameObject Center;
        public GameObject Top;
        public GameObject TopRight;
        public GameObject Right;
        public GameObject BottomRight;
        public GameObject Bottom;
        public GameObject BottomLeft;
        public GameObject Left;
        public GameObject TopLeft;
        /// <summary>
        /// The sixteen SecondRaw pieces form the outer border of a 5×5 grid of piece cells.
        /// updatePosition places them in order along that border: the row at −2 parts, then the
        /// column at +4, the row at +6 and the column at −4.
        /// </summary>
        public GameObject SecondRaw1;
        public GameObject SecondRaw2;
        public GameObject SecondRaw3;
        public GameObject SecondRaw4;
        public GameObject SecondRaw5;
        public GameObject SecondRaw6;
        public GameObject SecondRaw7;
        public GameObject SecondRaw8;
        public GameObject SecondRaw9;
        public GameObject SecondRaw10;
        public GameObject SecondRaw11;
        public GameObject SecondRaw12;
        public GameObject SecondRaw13;
        public GameObject SecondRaw14;
        public GameObject SecondRaw15;
        public GameObject SecondRaw16;
        /// <summary>
        /// Refreshed from ArmyHelper.getMaxArmyMovingDistance only when the city's coordinates
        /// change, so a change in that distance alone does not relayout the pieces.
        /// </summary>
        public int        radius;

        /// <summary>
        /// City tile coordinates used for the last layout; the early return in updatePosition
        /// compares against them.
        /// </summary>
        public Vector2 lastCoordinates = new Vector2(0, 0);


        /// <summary>
        /// Recomputes the layout only when the city's tile coordinates differ from lastCoordinates;
        /// otherwise the call returns without touching any piece.
        /// </summary>
        public void updatePosition()
        {
            Vector3 selfCityCoordinates = DALBELIXHelper.getVectorCoordinates(GameState.selfCity.CellCoordinates);

            // Update only when city is moved
            if ((lastCoordinates.x == selfCityCoordinates.x) && (lastCoordinates.y == selfCityCoordinates.y))
                return;

            lastCoordinates = selfCityCoordinates;
            radius          = ArmyHelper.getMaxArmyMovingDistance();

            // Half the span of a (2·radius+1)-tile square, so part·2 steps one whole span. For
            // radius 3 the span is 7 and part is 3.5, so pieces sit 7 or 14 tiles apart. The same
            // value is each piece's x and y scale.
            float part = (radius * 2 + 1) / 2f;

            // Grid origin is one less than the city's coordinates on both axes; every offset below
            // is a multiple of part added to this (x, y).
            int   x = (int) selfCityCoordinates.x - 1;
            int   y = (int) selfCityCoordinates.y - 1;

            // NE
            Vector3 position = GlobalMapController.TileToPixel(new Vector2(x, y));
            // The first eight pieces take x offsets of −2, 0 and +2 parts and y offsets of 0, 2
            // and 4 parts. Together they fill that 3×3 block except its middle cell (x, y +
            // 2·part).
            centerPartAtPoint(TopRight, position, new Vector3(part, part));

            // E
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 2, y));
            centerPartAtPoint(Right, position, new Vector3(part, part));

            // N
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 2, y));
            centerPartAtPoint(Top, position, new Vector3(part, part));

            // SW
            position = GlobalMapController.TileToPixel(new Vector2(x, y + part * 4));
            centerPartAtPoint(BottomLeft, position, new Vector3(part, part));

            // S
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 2, y + part * 4));
            centerPartAtPoint(Bottom, position, new Vector3(part, part));

            // W
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 2, y + part * 4));
            centerPartAtPoint(Left, position, new Vector3(part, part));

            // SE
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 2, y + part * 2));
            centerPartAtPoint(BottomRight, position, new Vector3(part, part));

            // NW
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 2, y + part * 2));
            centerPartAtPoint(TopLeft, position, new Vector3(part, part));

            // SECOND RAW

            // 1
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 4, y - part * 2));
            // Outer pieces use x offsets from −4 to +4 parts and y offsets from −2 to +6 parts,
            // one span outside the inner block on every side.
            centerPartAtPoint(SecondRaw1, position, new Vector3(part, part));

            // 2
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 2, y - part * 2));
            centerPartAtPoint(SecondRaw2, position, new Vector3(part, part));

            // 3
            position = GlobalMapController.TileToPixel(new Vector2(x, y - part * 2));
            centerPartAtPoint(SecondRaw3, position, new Vector3(part, part));

            // 4
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 2, y - part * 2));
            centerPartAtPoint(SecondRaw4, position, new Vector3(part, part));

            // 5
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 4, y - part * 2));
            centerPartAtPoint(SecondRaw5, position, new Vector3(part, part));

            // 6
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 4, y));
            centerPartAtPoint(SecondRaw6, position, new Vector3(part, part));

            // 7
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 4, y + part * 2));
            centerPartAtPoint(SecondRaw7, position, new Vector3(part, part));

            // 8
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 4, y + part * 4));
            centerPartAtPoint(SecondRaw8, position, new Vector3(part, part));

            // 9
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 4, y + part * 6));
            centerPartAtPoint(SecondRaw9, position, new Vector3(part, part));

            // 10
            position = GlobalMapController.TileToPixel(new Vector2(x + part * 2, y + part * 6));
            centerPartAtPoint(SecondRaw10, position, new Vector3(part, part));

            // 11
            position = GlobalMapController.TileToPixel(new Vector2(x, y + part * 6));
            centerPartAtPoint(SecondRaw11, position, new Vector3(part, part));

            // 12
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 2, y + part * 6));
            centerPartAtPoint(SecondRaw12, position, new Vector3(part, part));

            // 13
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 4, y + part * 6));
            centerPartAtPoint(SecondRaw13, position, new Vector3(part, part));

            // 14
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 4, y + part * 4));
            centerPartAtPoint(SecondRaw14, position, new Vector3(part, part));

            // 15
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 4, y + part * 2));
            centerPartAtPoint(SecondRaw15, position, new Vector3(part, part));

            // 16
            position = GlobalMapController.TileToPixel(new Vector2(x - part * 4, y));
            centerPartAtPoint(SecondRaw16, position, new Vector3(part, part));
        }


        /// <summary>
        /// Sets the piece's scale, then its local position to centerPosition shifted by half the
        /// scaled piece size, plus half of GameState.mapHeight on y; z is set to 0. For scale 3.5
        /// the shift is 931 on x and 490 + mapHeight/2 on y.
        /// </summary>
        void centerPartAtPoint(GameObject part, Vector3 centerPosition, Vector3 scale)
        {
            part.transform.localScale = scale;
            Vector3 effectSize = new Vector3(TILE_SHADOW_WIDTH * scale.x, TILE_SHADOW_HEIGHT * scale.y);
            part.transform.localPosition = new Vector3(centerPosition.x + effectSize.x / 2, centerPosition.y + effectSize.y / 2 + GameState.mapHeight / 2f);
        }
    }
}
