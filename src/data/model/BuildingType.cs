namespace dalbelix.data.model
{
    /// <summary>
    /// Building.FType values under the names the screens use; each is one of CommonConstants.BuildingType.
    /// The troop buildings follow CityExt.getCityBuildingByTroop (troops 1-4 in 9, 5-8 in 24, 9-12 in 23,
    /// 13-16 in 25, 17 in 28, 18-19 in 14, traps in 7); the march limit is the Specific of type 8.
    /// </summary>
    public static class BuildingType
    {
        public const int Wall = CommonConstants.BuildingType.WALL;
        public const int RallyPoint = CommonConstants.BuildingType.COLLECTION_POINT;
        public const int EMBASSY = CommonConstants.BuildingType.COLLECTION_POINT;
        public const int Universitet = CommonConstants.BuildingType.UNIVERSITY;
        public const int Academy = CommonConstants.BuildingType.UNIVERSITY;
        public const int WarFactory = CommonConstants.BuildingType.BLACKSMITH;
        public const int WarAcademy = CommonConstants.BuildingType.WAR_ACADEMY;
        public const int MILITARY_ACADEMY = CommonConstants.BuildingType.WAR_ACADEMY;
        public const int BARRACK = CommonConstants.BuildingType.BARRACKS;
        public const int PORT = CommonConstants.BuildingType.STABLE;
        public const int AIRPORT = CommonConstants.BuildingType.SHOOTING_RANGE;
        public const int FACTORY = CommonConstants.BuildingType.MAGE_TOWER;
        public const int ARCHENERGY = CommonConstants.BuildingType.ARMORY;
        public const int MAGMAGENERATOR = CommonConstants.BuildingType.WORKSHOP;
        public const int LIGHT_FACTORY = CommonConstants.BuildingType.WALL;
        public const int SOLDIER_BASE = CommonConstants.BuildingType.BARRACKS;
        public const int INFANTRY_BASE = CommonConstants.BuildingType.STABLE;
        public const int PLANE_BASE = CommonConstants.BuildingType.SHOOTING_RANGE;
        public const int TANK_BASE = CommonConstants.BuildingType.MAGE_TOWER;
        public const int MISSLE_BASE = CommonConstants.BuildingType.ARMORY;
        public const int BALLOON_BASE = CommonConstants.BuildingType.WORKSHOP;
        public const int DEFENCE = CommonConstants.BuildingType.WALL;
        // Buildings with a fixed tutorial spot (case labels of one switch, so distinct).
        public const int Fort = CommonConstants.BuildingType.BARRACKS;
        public const int Restaurant = CommonConstants.BuildingType.TAVERN;
        public const int Bank = CommonConstants.BuildingType.MINT;
        public const int Hospital = CommonConstants.BuildingType.HOSPITAL;
        public const int Factory = CommonConstants.BuildingType.WORKSHOP;
    }
}
