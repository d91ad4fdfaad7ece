/*
 * Slider card for one user bonus: it looks up the premium item by id and shows its icon and name.
 * For the one item id checked below, the label instead shows the name of the subscription reached
 * through the bonus.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.city_profile
{
    public class UpgradeInCity : Control
    {      
        [SerializeField]
        ManagedLabel lblItemName;

        [SerializeField]
        UISprite spriteIcon;
        
        PremiumItems _premiumItem;
        
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public UpgradeInCity SetUpgradeCard(UserBonus bonus)
        {
            this._premiumItem = GameStateStatic.premiumItemsDict[bonus.PremiumItemId];
            KHAWUIHelper.setControlImage(spriteIcon, this._premiumItem.Icon);
            if(_premiumItem.Id == 4066) // bonus
            {
                // Two lookups: BonusId gives the subscription bonus, whose SubscriptionId gives
                // the subscription.
                var subsBonus = GameStateStatic.subscriptionBonusDict[bonus.BonusId];
                var subs = GameStateStatic.subscriptionsDict[subsBonus.SubscriptionId];
                lblItemName.setServerString(subs.Name);
            }
            else
            {
                lblItemName.setServerString(this._premiumItem.Name);
            }
            return this;
        }
    }
}
