/*
 * Shows every level of one hero talent type as cards, highlighting the level the hero has.
 * SetTalent sets the title and description and registers an "UpdateControl" subscription on the
 * hero talent data source. ShowControl stores the own user, city and hero ids, sets the list
 * panel's depth and builds the cards. UpdateControl removes the old cards and rebuilds them, and
 * HideControl removes them and resets the talent to its default.
 */
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popup;
using dalbelix.components;
using dalbelix.ui.additional_info_talents;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using apex.step.entity;
using apex;
using synelix.subscription;

namespace dalbelix.ui.additional_info_talents {

    public class AdditionalInfoTalentsControl :Control {
        [SerializeField]
        private     ManagedLabel        lblDescriptionLabel;
        [SerializeField]
        private     ManagedLabel        lblTitle;
        [SerializeField]
        private     GameObject          goScrollView;
        [SerializeField]
        private     GameObject          goGrid;
        [SerializeField]
        private     GameObject          goScrollBar;

        /// <summary>
        /// Header height passed to ResizeScrollViewOnMobiles; smaller than the one used by the
        /// building, science and room list.
        /// </summary>
        private const int HEADER_HEIGHT = 152;

        /// <summary>
        /// The default has Id 0, which makes UpdateControl build no cards until SetTalent runs.
        /// </summary>
        private HeroTalentStatic        _talent           = Defaults.HeroTalentStatic;

        private List<Control>       cards                 = new List<Control>();
        
        
		public AdditionalInfoTalentsControl() { }

        public override ControlType getType() {
            return ControlType.Interface;
        }

        public AdditionalInfoTalentsControl SetTalent(HeroTalentStatic talent) {
            DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUserTalent, 0, "UpdateControl");
            _talent = talent;
            lblTitle.setServerString(_talent.Name);
            lblDescriptionLabel.setServerString(_talent.Description);
            return this;
        }
        
        public override void ShowControl() {
            // The ids are assigned before base.ShowControl and before UpdateControl, which reads
            // getHero().
            _userId = GameState.selfUserId;
            _cityId = GameState.selfCityId;
            _heroId = GameState.selfHeroId;
            base.ShowControl();
            goScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            ControlManager.AddPanel(goScrollView.GetComponent<UIPanel>(), false);

            UpdateControl();
            goScrollView.GetComponent<UIScrollView>().ResizeScrollViewOnMobiles(HEADER_HEIGHT);
        }

        public override void HideControl() {
            cards.ForEach(x => x.RemoveControl());
            cards.Clear();
            _talent = Defaults.HeroTalentStatic;
            
            base.HideControl();
        }

        public override void UpdateControl() {
            // Every rebuild removes the previous cards first, so each subscription callback leaves
            // one set.
            cards.ForEach(x => x.RemoveControl());
            cards.Clear();
            
			if (_talent.Id > 0) {
                // The hero's talent of this type, or the default with Id 0 when the hero does not
                // have it.
                var heroTalent = getHero().Talents().ContainsKey(_talent.FType) ? getHero().Talents()[_talent.FType] : Defaults.HeroTalentStatic;
				// No OrderBy here, so cards follow the dictionary's value order rather than sorted
				// levels.
				List<HeroTalentStatic> talents = GameStateStatic.heroTalentStaticsDict.Values.Where(x => { return x.FType == _talent.FType; } ).ToList();
				foreach(HeroTalentStatic talent in talents) {
                    // Level 0 entries are skipped and get no card.
                    if(talent.Level == 0) {
                        continue;
                    }
					// Selected only when the hero has the talent and this card's level equals the
					// hero's; talent cards have no hidden-stat state.
					TalentLevelInfoCard c = Controls.get<TalentLevelInfoCard>(goGrid).SetTalent(talent, (heroTalent.Id > 0 && talent.Level == heroTalent.Level));
					c.ShowControl();
					cards.Add(c);
				}
			}
            goGrid.GetComponent<UIGrid>().Reposition();
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
            base.UpdateControl();
        }
    }
}
