namespace dalbelix.data.model
{
    /// <summary>
    /// Wrapper request ids by group.
    /// </summary>
    public static class WrapperRequests
    {
        /// <summary>
        /// The building requests take 50 to 59 (see the building actions); 52 is free among them.
        /// Parameters: cityId, cityBuildingId, new position.
        /// </summary>
        public static class Building
        {
            public const int MoveBuilding = 52;
        }
    }
}
