/*
 * Renders one row of a hero talent tree, placing each talent in one of three column slots and
 * joining it to related talents with link sprites from LinkedGameObjects. The parent sets it up
 * through the chained SetLevel, SetParentControl and SelectTalent, then calls ShowControl, which
 * turns off any toggled card and runs UpdateControl. UpdateControl fills each card from the hero's
 * own talents or from the static data. It draws links through createLink once the tutorial is
 * finished, or for the first card, and reports the toggled card to the parent.
 */
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.quest;
using dalbelix.ui;
using dalbelix.ui.troop_shop;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class TalentLevelCard : Control
    {
		/// <summary>
		/// Height of one vertical link in widget units; SetLinkState doubles it to 420 for a link
		/// that spans two rows.
		/// </summary>
		private int linkVerticalSize = 210;
		[SerializeField]
		private LinkedGameObjects linkedGameObjects;
	    private Color _blokedColor = new Color(124, 124, 124);
	    private List<HeroTalentStatic> _talents;
	    private bool _isFirstCard;
	    private int _selectedTalentId;
	    private Control _parentControl;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public TalentLevelCard SetLevel(int level, List<HeroTalentStatic> talents, bool isFirstCard)
        {
            foreach (var o in getRegisteredControls()) o.gameObject.SetActive(false);
            _talents = talents;
            _isFirstCard = isFirstCard;
            return this;
        }

	    public TalentLevelCard SetParentControl(Control control)
	    {
		    _parentControl = control;
		    return this;
	    }


	    /// <summary>
	    /// Only a toggle turning on is forwarded; the parent receives the TalentCard on the same
	    /// object, and turning a card off sends nothing.
	    /// </summary>
	    public override void OnControlToggle(UIToggle toggle) {
				    if (toggle.value == true)
				    {
		                _parentControl.OnToggleControl(toggle.GetComponent<TalentCard>());
			    }
	    }

	    /// <summary>
	    /// Pending selection by talent id; UpdateControl consumes it once by toggling on the card
	    /// whose FType matches that talent's FType, then resets it to 0.
	    /// </summary>
	    public TalentLevelCard SelectTalent(int selectedTalentId)
	    {
		    _selectedTalentId = selectedTalentId;
		    return this;
	    }

        public override void ShowControl()
        {
		    // Turns off only the first toggled card it finds, so the row starts unselected before
		    // UpdateControl may select a card again.
		    foreach (var control in getRegisteredControls())
		    {
			    if (control.GetComponent<UIToggle>().value)
			    {
				    control.GetComponent<UIToggle>().Set(false, true);
				    break;
			    }
		    }

            UpdateControl();
            base.ShowControl();
        }

        public override void UpdateControl()
        {
            for (var i = 0; i < _talents.Count; i++)
            {
                var talent = _talents[i];
                // The slot index comes from the talent's column: a position x of 1, 2 or 3 picks
                // registered control 0, 1 or 2, so the registration order must match the column
                // order.
                var talantCardTmp = getRegisteredControls()[(int) talent.GetPosition().x - 1];

                talantCardTmp.GetComponent<UIToggle>().group = tabGroups;

				if (_selectedTalentId > 0) {
				    if (talent.FType == GameStateStatic.heroTalentStaticsDict[_selectedTalentId].FType)
				    {
					    // The parent must be a UserProfileControl here; the cast throws if it is
					    // any other Control type.
					    var buffCard = (UserProfileControl) _parentControl;
					    buffCard.SetSelectedCard(this);
					    talantCardTmp.GetComponent<UIToggle>().Set(true, true);
					    // Cleared so the match is applied only once; later talents in this loop
					    // and later updates do not reselect.
					    _selectedTalentId = 0;
				    }
				}

                var dictionary = GameState.selfHero.Talents();

                // The hero's talents are keyed by FType; when the hero owns this type, the card
                // shows the hero's current talent static, looked up by its Id, and is marked
                // studied.
                if (dictionary.ContainsKey(talent.FType))
                {
                    HeroTalentStatic talentStatic = Defaults.HeroTalentStatic;

                    talentStatic = GameStateStatic.heroTalentStaticsDict[dictionary[talent.FType].Id];

                    bool isBlocked;

                    talantCardTmp.GetComponent<TalentCard>().SetTalent(talentStatic, true, out isBlocked);

                    if (QuestHelper.isTutorialFinished() || _isFirstCard)
                    {
                        createLink(talentStatic, isBlocked);
                    }
                }
                else
                {
                    // Otherwise the row's own talent static is shown as not studied; in both
                    // branches SetTalent reports whether the card is blocked, and that state
                    // colours its links.
                    bool isBlocked;
                    talantCardTmp.GetComponent<TalentCard>().SetTalent(talent, false, out isBlocked);

                    if (QuestHelper.isTutorialFinished() || _isFirstCard)
                    {
                        createLink(talent, isBlocked);
                    }
                }
            }

            // Runs after all cards are set, so the parent hears about the card toggled by a
            // pending selection.
            checkToggled();

            SetControlChanged();

            base.UpdateControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        public bool checkToggled()
        {
            foreach (var control in getRegisteredControls())
            {
                if (control.GetComponent<UIToggle>().value)
                {
	                _parentControl.OnToggleControl(control.GetComponent<UIToggle>().GetComponent<TalentCard>());

                    return true;
                }
            }
            return false;
        }
        
		/// <summary>
		/// Picks one of four sprites: unknown or known, with the circle variant for node icons and
		/// the plain variant for link bars.
		/// </summary>
		void SetLinkState(bool block, GameObject go, bool doubleWidth, bool isNode = false)
		{
			var sprite = go.GetComponent<UISprite>();
			if (block)
			{
				if (isNode)
					sprite.setControlImage("science_tree_unknown_circle_mob");
				else
					sprite.setControlImage("science_tree_unknown_mob");
			}
			else if (isNode)
				sprite.setControlImage("science_tree_known_circle_mob");
			else 
				sprite.setControlImage("science_tree_known_mob");
			// Only a double-width request changes the height, setting it to 2 × 210 = 420.
			if (doubleWidth)
				sprite.height = linkVerticalSize * 2;
		}
	    
	    /// <summary>
	    /// Draws one talent's links in two passes: outgoing links to the talents listed under its
	    /// FType in staticTalentTree, then incoming links from the parents listed in
	    /// staticTalentTreeReverse. Several talents share the same link objects, so each
	    /// SetLinkState call overwrites the state set earlier and the last talent processed decides
	    /// how a shared piece looks.
	    /// </summary>
	    private void createLink(HeroTalentStatic talent, bool isBlocked)
	    {
		    if (GameStateStatic.heroTalentStaticsDict.ContainsKey(talent.FType))
		    {
			    if (GameStateStatic.staticTalentTree.ContainsKey(talent.FType))
			    {
		        int nextLvlTalentId = talent.FType;
	            {
			        System.Collections.Generic.List<int> toAdd = GameStateStatic.staticTalentTree[nextLvlTalentId];

			        foreach (var talentId in toAdd) {
                        bool blocked = isBlocked;

					    var talantStatic = HeroTalentExt.GetTalentByLevelAndType(1, talentId);

					    // Children more than three rows below are skipped; for example, a parent
					    // at PositionLevel 2 still links to a child at 5 but not to one at 6.
					    if (talantStatic.PositionLevel - talent.PositionLevel > 3)
						    continue;

					    // A link starts with the parent's blocked state; when the parent is open
					    // and the child is not yet studied, the first restriction that
					    // isRestrictionNotCompleted reports as unmet blocks it.
					    if (!blocked && !HeroTalentExt.IsStudied(talantStatic))
					    {
						    List<HeroTalentRestriction> restrictions = talantStatic.GetTalantRestriction();
                            if (restrictions != null
                                && talantStatic.GetTalantRestriction().Count > 0)
                            {
                                    foreach (var restriction in restrictions)
								    {

									    if (RestrictionCard.isRestrictionNotCompleted(restriction.FType,
										    restriction.Value, 0))
									    {
										    blocked = true;
										    break;
									    }
                                    }
						    }
					    }

					    // A child in a deeper row and another column gets a branch: a parent in
					    // column 1 lights the node, horizontal and vertical pieces between columns
					    // 1 and 2, and a parent in column 3 lights those between 2 and 3. A parent
					    // in column 2 draws nothing here.
					    if (talent.PositionLevel < talantStatic.PositionLevel)
					    {
						    if ((int) talent.GetPosition().x != (int) talantStatic.GetPosition().x)
						    {
							    switch ((int) talent.GetPosition().x)
							    {
								    case 1:
                                    linkedGameObjects.IconNodeBetween1And2.SetActive(true);
									linkedGameObjects.LinkNodeHorizontalTo1.SetActive(true);
									linkedGameObjects.LinkNodeVerticalBetween1And2.SetActive(true);
									SetLinkState(blocked, linkedGameObjects.IconNodeBetween1And2, false, true);
									SetLinkState(blocked, linkedGameObjects.LinkNodeHorizontalTo1, false);
									SetLinkState(blocked, linkedGameObjects.LinkNodeVerticalBetween1And2, false);
									break;
								    case 3:
                                    linkedGameObjects.IconNodeBetween2And3.SetActive(true);
									linkedGameObjects.LinkNodeHorizontalTo3.SetActive(true);
									linkedGameObjects.LinkNodeVerticalBetween2And3.SetActive(true);
									SetLinkState(blocked, linkedGameObjects.IconNodeBetween2And3, false, true);
									SetLinkState(blocked, linkedGameObjects.LinkNodeHorizontalTo3, false);
									SetLinkState(blocked, linkedGameObjects.LinkNodeVerticalBetween2And3, false);
									break;
							    }
						    }
					    }

					    // A child in the same column gets that column's vertical link, stretched
					    // to double height when it sits exactly two rows lower, e.g. PositionLevel
					    // 1 to 3.
					    if ((int) talent.GetPosition().x == (int) talantStatic.GetPosition().x)
					    {
					        var doubleSize = talantStatic.PositionLevel - talent.PositionLevel == 2;
                            switch ((int) talent.GetPosition().x)
                            {
                                case 1:
                                {
                                    linkedGameObjects.LinkVerticalFrom1.SetActive(true);
                                    SetLinkState(blocked, linkedGameObjects.LinkVerticalFrom1, doubleSize);
                                    break;
                                }
                                case 2:
                                {
                                    linkedGameObjects.LinkVerticalFrom2.SetActive(true);
                                    SetLinkState(blocked, linkedGameObjects.LinkVerticalFrom2, doubleSize);
                                    break;
                                }
                                case 3:
                                {
                                    linkedGameObjects.LinkVerticalFrom3.SetActive(true);
                                    SetLinkState(blocked, linkedGameObjects.LinkVerticalFrom3, doubleSize);
                                    break;
                                }
                            }
					    }
			        }
		        }
		        }

		    if (GameStateStatic.staticTalentTreeReverse.ContainsKey(talent.FType))
		    {
		        var prevTalentIds = GameStateStatic.staticTalentTreeReverse[talent.FType];

		        foreach (var prevId in prevTalentIds)
		        {
		        var parentTalant = HeroTalentExt.GetTalentByLevelAndType(1, prevId);

		        bool blocked = !HeroTalentExt.IsStudied(parentTalant);

		        // An incoming link is blocked when its parent is not studied; restrictions are
		        // checked only for an unstudied level-1 talent whose parent is studied, and any
		        // unmet restriction blocks the link.
		        if (!blocked && !talent.IsStudied() && talent.Level == 1)
			    {
			        List<HeroTalentRestriction> restrictions =talent.GetTalantRestriction();
			        if (restrictions != null 
			            && talent.GetTalantRestriction().Count > 0)
			        {
			            foreach (var restriction in restrictions)
						{
								if (RestrictionCard.isRestrictionNotCompleted(restriction.FType,
									restriction.Value, 0))
								{
									blocked = true;
									break;
								}
						}
						
					}
			    }
				
				// Incoming horizontal links are drawn only into the middle column: a parent in
				// column 1 lights the left node and bar, and a parent in column 3 lights the right
				// ones.
				if ((int)talent.GetPosition().x == 2)
				{
					switch ((int) parentTalant.GetPosition().x)
					{
						case 1:
                            linkedGameObjects.IconNodeBetween1And2.SetActive(true);
							linkedGameObjects.LinkNodeHorizontalTo2Left.SetActive(true);
							SetLinkState(blocked, linkedGameObjects.IconNodeBetween1And2, false, true);
							SetLinkState(blocked, linkedGameObjects.LinkNodeHorizontalTo2Left, false);
							break;
						case 3:
                            linkedGameObjects.IconNodeBetween2And3.SetActive(true);
							linkedGameObjects.LinkNodeHorizontalTo2Right.SetActive(true);
							SetLinkState(blocked, linkedGameObjects.IconNodeBetween2And3, false, true);
							SetLinkState(blocked, linkedGameObjects.LinkNodeHorizontalTo2Right, false);
							break;
					}
				}
		        }
		    }
	        }
	    }
    }
}
