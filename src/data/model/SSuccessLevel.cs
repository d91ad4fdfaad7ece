namespace dalbelix.data.model
{
    /// <summary>
    /// Success levels as bit flags. MoreControl ORs levels 2 and 3 into the tab number it opens a
    /// building window on: 3, which BuildingInfoControl maps to the market's sell window.
    /// </summary>
    [System.Flags]
    public enum SSuccessLevel
    {
        SUCCESS_LEVEL_2 = 1,
        SUCCESS_LEVEL_3 = 2
    }
}
