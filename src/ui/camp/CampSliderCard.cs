/*
 * Card that lists one stationed army's hero and troops in the camp view. SetCard stores the troop
 * list, the home city name and the hero id. ShowControl then rebuilds the child cards, placing a
 * hero card first when a hero is set and adding one TroopInCityCard per troop, and lays out the
 * grid. Arrow clicks page through the child cards five at a time by showing only the current page.
 * The label getters sum troop counts and defence from the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.components;
using dalbelix.data.model;
using dalbelix.communication;
using dalbelix.components.Mobile;
using dalbelix.ui.Mobile.tower_info;
using dalbelix.data;
using dalbelix.ui.city_profile;
using dalbelix.ui.player_profile;
using TNetSdk;
using UnityEngine;

namespace dalbelix.ui.camp
{
    public class CampSliderCard : Control
    {
        [SerializeField]
        GameObject goGrid;

        string cityName;
        
        /// <summary>
        /// Page size used by UpdateTroopsGrid.
        /// </summary>
        const int ITEMS_IN_PAGE = 5;
        int currentPage = 0;
        int pageCount;
        int start, finish;

        /// <summary>
        /// Child cards in display order; when a hero card exists it sits at index 0.
        /// </summary>
        List<Control> cards = new List<Control>();
        
        List<ArmyTroop> troops = new List<ArmyTroop>();
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public CampSliderCard SetCard(List<ArmyTroop> troops, string cityName, int heroId)
        {
            this.troops = troops;
            this.cityName = cityName;
            _heroId = heroId;
            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();

            UpdateControl();
        }
        public override void UpdateControl()
        {
            base.UpdateControl();

            RemoveCards();
            // HeroId comes from the base field set by SetCard; a value of 0 or less means no hero
            // card.
            if (HeroId > 0)
            {
                Control heroCard = Controls.get<CampHeroCard>(goGrid).SetCard(getHero());
                heroCard.ShowControl();
                cards.Add(heroCard);
            }
            //troops
            foreach (ArmyTroop troop in troops)
            {
                TroopInCityCard troopInCityCard = Controls.get<TroopInCityCard>(goGrid).SetArmyTroopCard(troop);
                troopInCityCard.ShowControl();
                cards.Add(troopInCityCard);
            }

            goGrid.GetComponent<UIGrid>().Reposition();
        }

        void UpdateTroopsGrid()
        {
            // Page 1 gives start 5 and finish 10, so cards 5 to 9 are shown and all others are
            // hidden.
            start = ITEMS_IN_PAGE * currentPage;
            finish = start + ITEMS_IN_PAGE;

            int index = 0;
            foreach (Control control in cards)
            {
                if (index >= start && index < finish)
                {
                    control.ShowControl();
                }
                else
                {
                    control.HideControl();
                }
                index++;
            }

            goGrid.GetComponent<UIGrid>().Reposition();
        }

        public override void HideControl()
        {
            base.HideControl();
            // Paging restarts at the first page the next time the card is shown.
            currentPage = 0;
            RemoveCards();
        }

        void RemoveCards()
        {
            // Removes each child card, then empties the list.
            foreach (Control card in cards)
            {
                card.RemoveControl();
            }
            cards.Clear();
        }

        protected String getCityNameLabelText(ManagedLabel managedLabel)
        {
            return cityName;
        }

        protected String getTroopsCountLabelText(ManagedLabel managedLabel)
        {
            // Sums TroopCount across the stored list; an empty list gives "0".
            return troops.Aggregate(0, (acc, x) => acc+x.TroopCount).ToString();
        }
        protected String getTroopsDefenceLabelText(ManagedLabel managedLabel)
        {
            // Each troop type's four defence values are added together and multiplied by its
            // count.
            int defenceSum = 0;
            foreach (ArmyTroop t in troops)
            {
                Troop troop = GameStateStatic.troopsDict[t.TroopId];
                defenceSum += (troop.DefenceCav + troop.DefenceInf + troop.DefenceRan + troop.DefenceMag) * t.TroopCount;
            }
            return defenceSum.ToString();
        }

        bool arrowLeftClick(GameObject gameObject)
        {
            // A click on the first page does nothing.
            if (currentPage <= 0) { return true; }

            currentPage--;
            UpdateTroopsGrid();

            return true;
        }
        bool arrowRightClick(GameObject gameObject)
        {
            // Clicks stop once currentPage reaches pageCount.
            if (currentPage >= pageCount) { return true; }

            currentPage++;
            UpdateTroopsGrid();

            return true;
        }
    }
}
