/*
 * Gives an AssistantSmallControl action id a second name; the value is that control's own
 * constant, so the two cannot drift apart.
 */
namespace dalbelix.data.model
{
    /// <summary>
    /// AssistantSmallControl actions.
    /// </summary>
    public static class AssistantControlFunctionType
    {
        public const int HeroRemoveItemFromInventory = dalbelix.ui.popups.AssistantSmallControl.ACTION_HERO_DESTROY_ITEM;
    }
}
