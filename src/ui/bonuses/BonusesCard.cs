/*
 * Displays one user bonus with its name, its icon and, once it has started, a progress bar and a
 * countdown. SetUserBonus looks up the bonus's premium item, which ShowControl needs, so it must
 * be called first.
 */
using dalbelix.components;
using UnityEngine;
using dalbelix.data.model;
using dalbelix.data;

namespace dalbelix.ui.bonuses {
	public class BonusesCard : Control {

		[SerializeField]
		private ManagedLabel lblBonusName;
		[SerializeField]
		private UISprite spriteBonusImage;
		[SerializeField]
		private GameObject goTime;
		[SerializeField]
		private GameObject goProgressBar;
		[SerializeField]
		private GameObject goTimePause;

		private UserBonus _userBonus;

		PremiumItems pi;

		public override ControlType getType() {
			return ControlType.SliderCard;
		}

		public BonusesCard SetUserBonus(UserBonus userBonus) {
			_userBonus = userBonus;
			pi = GameStateStatic.premiumItemsDict[_userBonus.PremiumItemId];
			return this;
		}

		public override void ShowControl() {
			// For this one item id, the name comes from the linked subscription's description,
			// reached through the subscription bonus record; any other item shows its own name.
			if (pi.Id == 4066) {
				SubscriptionBonus sb = GameStateStatic.subscriptionBonusDict[_userBonus.BonusId];
				Subscription sub = GameStateStatic.subscriptionsDict[sb.SubscriptionId];
				lblBonusName.setServerString(sub.Description);
			} else {
				lblBonusName.setServerString(pi.Name);
			}
			base.ShowControl();
			float timerTotal = _userBonus.Expire - _userBonus.Made;
			float timerPassed = (int)(GameState.currentServerTime - _userBonus.Made);

			KHAWUIHelper.setControlImage(spriteBonusImage, pi.Icon);
			
			// A bonus whose start is still ahead shows the pause marker instead of timers. With
			// Made 1000, Expire 4600 and server time 2000, the bar gets full 3600 and passed 1000,
			// and the countdown gets 2600.
			if (GameState.currentServerTime > _userBonus.Made) {
				goProgressBar.SetActive(true);
				goTime.SetActive(true);
				goTimePause.SetActive(false);
				goProgressBar.GetComponent<KHAWUIProgress>().full = timerTotal;
				goProgressBar.GetComponent<KHAWUIProgress>().passed = timerPassed;
				goTime.GetComponent<KHAWUICountDown>().time = timerTotal - timerPassed;
				goProgressBar.GetComponent<KHAWUIProgress>().start();
				goTime.GetComponent<KHAWUICountDown>().start();

			} else {
				goProgressBar.SetActive(false);
				goTime.SetActive(false);
				goTimePause.SetActive(true);
			}
		}
	}
}
