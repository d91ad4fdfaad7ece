/*
 * One card for a single alliance prize. SetGift stores the prize, reads its premium item and
 * chest, sets the chest icon, and shows either the expired block or a running countdown. The name
 * labels and the delete and open buttons read that stored prize, so SetGift must run before the
 * card is shown.
 */
using UnityEngine;

using dalbelix.data;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;

namespace dalbelix.ui.alliance {
	internal class AllianceGiftCard : Control {

        [SerializeField]
        private UISprite spriteChestIcon = null;

        [SerializeField]
        private UISprite spritePrizeIcon = null;

        [SerializeField]
        private GameObject goDeleteButton = null;

        [SerializeField]
        private GameObject goOpenButton = null;

        [SerializeField]
        private GameObject goExpiredGiftInfoBLock = null;

        [SerializeField]
        private GameObject goDurationInfoBlock = null;

        [SerializeField]
        private GameObject goDurationTimeCountDown = null;

        /// <summary>
        /// All three are filled by SetGift; until then they hold default values.
        /// </summary>
        private ClanPrizeUserPrizes _allianceGift = default;
        private ClanPrizeChests _chest = default;
        private PremiumItems _premiumItem = default;
        private KHAWUICountDown _durationTimer = null;

        public AllianceGiftCard()
            : base()
        { }

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public AllianceGiftCard SetGift(ClanPrizeUserPrizes _gift)
        {
            _allianceGift = _gift;
            _premiumItem = _allianceGift.GetAwardPremiumItem();
            _chest = _allianceGift.GetClanPrizeChest();

            // The chest icon is set in both the expired and the active case.
            KHAWUIHelper.setControlImage(spriteChestIcon, _chest.GetChestIcon());

            if (_allianceGift.IsGiftExpired())
            {
                fillExpiredInfoBlock();
            }
            else
            {
                fillActiveInfoBlock();
            }

            return this;
        }

        /// <summary>
        /// Hides the expired block, shows the countdown block and starts the timer.
        /// </summary>
        private void fillActiveInfoBlock()
        {
            NGUITools.SetActive(goExpiredGiftInfoBLock, false);
            NGUITools.SetActive(goDurationInfoBlock, true);
            _durationTimer = goDurationTimeCountDown.GetComponent<KHAWUICountDown>();
            // Remaining time is the prize's finish time minus server time, in the units of those
            // values. Finish 10000 with server time 9400 gives 600.
            _durationTimer.time = _allianceGift.GetFinishTime() - (float)GameState.currentServerTime;
            _durationTimer.start();
        }

        /// <summary>
        /// An expired prize shows the icon of the premium item it would have given, instead of a
        /// timer.
        /// </summary>
        private void fillExpiredInfoBlock()
        {
            NGUITools.SetActive(goExpiredGiftInfoBLock, true);
            NGUITools.SetActive(goDurationInfoBlock, false);

            KHAWUIHelper.setControlImage(spritePrizeIcon, _premiumItem.Icon); 
        }

        public override void ShowControl() {
            base.ShowControl();
            UpdateControl();
        }

        public override void UpdateControl() {
            base.UpdateControl();
        }

        public override void HideControl() {
            base.HideControl();
        }

        protected string getGiftNameText(ManagedLabel mLabel)
        {
            // Chests with FType 0 get the localized REBEL_CHEST_TEXT filled with the award level;
            // all other types use the chest's own name.
            if (_chest.FType != 0)
            {
                return _chest.GetChestName();
            }
            else
            {
                return string.Format(Localization.Get("REBEL_CHEST_TEXT"), _allianceGift.GetAwardLevel());
            }
        }

        private string getMissedAwardNameText(ManagedLabel mLabel)
        {
            return _premiumItem.GetName();
        }

        /// <summary>
        /// Sends request 3074 with this prize's id; AllianceGiftControl sends the same request with
        /// "-1" for all expired prizes.
        /// </summary>
        private bool deleteButtonClick(GameObject go)
        {
            WrapperHelper.wrapperRequest(3074, _allianceGift.Id.ToString());
            return true;
        }

        /// <summary>
        /// Sends the open-prize action for this prize's id.
        /// </summary>
        private bool openButtonClick(GameObject go)
        {
            Action_WRAPPER_USER_OPEN_CLAN_PRIZE.create(_allianceGift.Id);
            return true;
        }
	}
}
