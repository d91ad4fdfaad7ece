/*
 * Gives an AssistantSmallControl action type a second name; the value is that control's own
 * constant, so the two cannot drift apart.
 */
namespace dalbelix.data.model
{
    /// <summary>
    /// AssistantSmallControl actions.
    /// </summary>
    public static class AssistantSmallControlActionTypes
    {
        public const int DISBAND_TROOPS = dalbelix.ui.popups.AssistantSmallControl.ACTION_TYPE_DISBAND_TROOP;
    }
}
