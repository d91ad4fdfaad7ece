namespace dalbelix.data.model
{
    /// <summary>
    /// The assistant popup's buttons: the action its option button runs (AssistantSmallControl.ACTION_*).
    /// </summary>
    public static class Assistant
    {
        public enum AssistantButtonIndex
        {
            Option1 = dalbelix.ui.popups.AssistantSmallControl.ACTION_CLAN_DISBAND,
            Option2 = dalbelix.ui.popups.AssistantSmallControl.ACTION_CLAN_LEAVE
        }
    }
}
