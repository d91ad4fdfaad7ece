/*
 * Shows the action buttons for one clan attack and opens the dialog for the button pressed.
 * SetAttack hides all three buttons and then shows one of them, based on whether the player
 * started the attack and whether they already have an army in it. The click handlers read the
 * stored attack and GameState.clanAttackArmysList, and open either an army-send flow or a
 * premium-item dialog keyed by an attack or army id.
 */
namespace dalbelix.ui.alliance
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	using dalbelix.communication;
	using dalbelix.components;
	using dalbelix.data.model;
	using dalbelix.ui.popups;
	using dalbelix.data;
    using dalbelix.ui.army;

	public class AllianceAttackDetailsButtonsCard : Control
	{
		[SerializeField] GameObject goTakePlace;
		[SerializeField] GameObject goLeaveAttack;
		[SerializeField] GameObject goCancelAttack;

		/// <summary>
		/// Holds Defaults.ClanAttack until SetAttack runs, so the click handlers always read a
		/// non-null attack.
		/// </summary>
		dalbelix.data.model.ClanAttack _attack = Defaults.ClanAttack;

		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}

        public AllianceAttackDetailsButtonsCard SetAttack(dalbelix.data.model.ClanAttack attack)
		{
			goTakePlace.SetActive(false);
			goLeaveAttack.SetActive(false);
			goCancelAttack.SetActive(false);
			_attack = attack;
			List<ClanAttackArmy> attackArmies = GameState.clanAttackArmysList.Where(x => x.ClanAttackId == _attack.Id).ToList();

			// The initiator sees only cancel. Another member sees leave if an army of theirs is
			// already in this attack, and take place otherwise.
			if (_attack.InitiatorUserId != GameState.selfUserId)
			{
				if (attackArmies.Exists(x => x.UserId == GameState.selfUserId))
				{
					goLeaveAttack.SetActive(true);
				}
				else
				{
					goTakePlace.SetActive(true);
				}
			}
			else
			{
				goCancelAttack.SetActive(true);
			}

			return this;
		}

		bool takePlaceClick(GameObject go)
		{
			// The slot dialog opens when the slots are full and the type-296 bonus is 0 or less.
			// For example, with SlotsCount 5, five armies and no bonus, the slot item is offered,
			// while four armies go on to the send flow.
			if (GameState.clanAttackArmysList.Where(x => x.ClanAttackId == _attack.Id).ToList().Count >= _attack.SlotsCount  && Bonus.getBonusAmountByType(296, true) <= 0f)
			{
                get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(dalbelix.data.model.PremiumItemHelper.getPremiumItemByType(28), Localization.Get("CLAN_ATTACK_ADD_NEW_SLOT"), _attack.Id.ToString(), 0).ShowControl();
            }
            else
            {
                int protectionType = dalbelix.data.model.UserExt.getUserProtectionType(GameState.selfUser);
                // For protection types 2 and 6, the send control is passed to the assistant dialog
                // instead of being shown directly.
                if (protectionType == 2 || protectionType == 6)
                {
                    get<AssistantSmallControl>().Set(2, Localization.Get("DROP_IMMORTAL_EXPL"), Localization.Get("INTO_BATTLE"), get<ArmySendControl>().SetParentControl(this).SetControl(_attack.DestCityId, _attack.MissionType, _attack.Id)).ShowControl();
                }
                else
                {
                    get<ArmySendControl>().SetParentControl(this).SetControl(_attack.DestCityId, _attack.MissionType, _attack.Id).ShowControl();
                }
            }

			return true;
		}

		bool leaveAttackClick(GameObject go)
		{
            // Looks up the player's own army record in this attack and passes its Id, not the
            // attack Id, to the dialog. This expects such a record to exist.
            int originId = GameState.clanAttackArmysList.Find(x => x.ClanAttackId == _attack.Id && x.UserId == GameState.selfUserId).Id;

            get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(dalbelix.data.model.PremiumItemHelper.getPremiumItemByType(29), Localization.Get("CLAN_ATTACK_LEAVE_ATTACK"), originId.ToString(), 0).ShowControl(); 			

			return true;
		}

		bool cancelAttackClick(GameObject go)
		{
            int originId = GameState.clanAttackArmysList.Find(x => x.ClanAttackId == _attack.Id && x.UserId == GameState.selfUserId).Id;

            get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(dalbelix.data.model.PremiumItemHelper.getPremiumItemByType(30), Localization.Get("CLAN_ATTACK_REMOVE_ATTACK"), originId.ToString(), 0).ShowControl(); 	

			return true;
		}

		bool addSlotClick(GameObject go)
		{
            // Offers the same type-28 item that takePlaceClick offers when slots are full, keyed
            // by the attack Id.
            get<BuyOrUsePremiumItemControl>().SetPremiumItemAndDescription(dalbelix.data.model.PremiumItemHelper.getPremiumItemByType(28), Localization.Get("CLAN_ATTACK_ADD_NEW_SLOT"), _attack.Id.ToString(), 0).ShowControl(); 
			
			return true;
		}
	}
}
