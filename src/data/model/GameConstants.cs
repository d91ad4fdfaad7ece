using dalbelix.data;

namespace dalbelix.data.model
{
    /// <summary>
    /// A map cell id is x + y * GRID_SIDE (DALBELIXHelper.getVectorCoordinates).
    /// </summary>
    public static class GameConstants
    {
        public const int GRID_SIDE = DALBELIXHelper.MAP_CELL_MULTIPLICATOR;
    }
}
