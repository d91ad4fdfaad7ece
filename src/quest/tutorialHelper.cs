namespace dalbelix.quest
{
    /// <summary>
    /// Tutorial constants. WebGLLoadingPhases numbers the loading steps reported through
    /// TrackingHelper.sendWebGLLoadingStatistics: the connection reports 5, the tutorial quest file
    /// 6, the first quest function 7.
    /// </summary>
    public static class tutorialHelper
    {
        public static class WebGLLoadingPhases
        {
            public const int Phase6 = 6;
        }
    }
}
