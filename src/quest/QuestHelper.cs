/*
 * Bridges the UI and map layers to the quest engine. Control show, hide and click callbacks become
 * quest events passed to QuestEventHandler, and static lists decide which controls and map
 * buildings the player may touch before the tutorial ends. Dialogs, viewports and the Lens
 * notification are tracked by name in visibleControls. The arrow, scroll and close helpers that
 * take a control name look it up there, so that control must already have been reported as
 * showing. Coroutine helpers delay arrows, scrolls, condition accomplishment and quest-file
 * parsing on the component instance stored in Start, and the help methods decode quest data to
 * open the matching window or map lens.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using dalbelix.ui.windows;
using dalbelix.ui.troop_upgrade;
using dalbelix.ui.building_info;
using dalbelix.ui.research_shop;
using dalbelix.ui.map;
using dalbelix.ui.indicators;
using dalbelix.animation;
using dalbelix.controllers;
using dalbelix.integration;
using dalbelix.ui.popups;
using dalbelix.ui.science;
using dalbelix.ui.building_shop;
using dalbelix.ui.troop_shop;
using dalbelix.ui.player_profile;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.data.model.module;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.quest;
using com.synelix.json;

namespace dalbelix.quest
{
    /// <summary>
    /// Holds mostly static state; its one component instance exists only to run the coroutines
    /// below, so it must be started before any delayed helper is used.
    /// </summary>
    public class QuestHelper : MonoBehaviour
    {
        /// <summary>
        /// Set in Start; until then getInstance returns null and every StartCoroutine call through
        /// it fails.
        /// </summary>
        private static QuestHelper _instance = null;

        public static Dictionary<int, List<int>> _helpButtonUsedObjects = new Dictionary<int, List<int>>(); 

        /// <summary>
        /// Maps a city building name to the scene arrow shown over it, so
        /// deleteArrowFromMapObjectByName can find and remove that arrow later.
        /// </summary>
        public static Dictionary<string, Control> arrowIndicators = new Dictionary<string, Control>();
        /// <summary>
        /// These instance fields are given the same list objects as the static lists below, and the
        /// code only clears or edits those lists and never replaces them, so changes show through
        /// either name.
        /// </summary>
        public List<string> UnBlockedControls = unBlockedControls;
        public List<string> UnBlockedBuildings = unBlockedObjects;

        /// <summary>
        /// Switches the meaning of unBlockedControls: when true it lists the only controls allowed,
        /// when false it lists the controls that are blocked.
        /// </summary>
        public static bool allControlsAreBlocked;

        public static bool isCreatedQuestLoupeEvent = false;

        public static bool isTutorialFileLoaded = false;

		/// <summary>
		/// Names of map buildings the player may use while the tutorial runs; any building not
		/// listed counts as blocked.
		/// </summary>
		public static List<string> unBlockedObjects = new List<string>();
		/// <summary>
		/// Keys built as parent control name + "--++--" + element SID, with null parts replaced by
		/// empty strings; see allControlsAreBlocked for how they are read.
		/// </summary>
		public static List<string> unBlockedControls = new List<string>();

		/// <summary>
		/// Keyed by control name, so only one control per name is tracked; a second control with
		/// the same name is ignored until the first is removed.
		/// </summary>
		public static Dictionary<string, Control> visibleControls = new Dictionary<string, Control>();

        public static void addToVisibleControls(Control control)
        {
            if (!visibleControls.ContainsKey(control.getName()))
            {
                visibleControls.Add(control.getName(),control);
            }
        }

        public static void removeFromVisibleControls(Control control)
        {
            if (visibleControls.ContainsKey(control.getName()))
            {
                visibleControls.Remove(control.getName());
            }
        }

        /// <summary>
        /// Keeps visibleControls in step with what is on screen and reports window events to the
        /// quest engine. On hide it always emits a Hide event, passing the assistant window SID as
        /// param3 only for AssistantBig; on show it emits a Show event only for AssistantBig or
        /// "DepartmentsWindow (1)", passing the SID as param4.
        /// </summary>
        public static void OnShowHideControl(Control control, bool isShowing)
        {
            if (isShowing)
            {
                if (control.getType() == ControlType.Dialog || control.getType() == ControlType.Viewport ||
                    (control.getType() == ControlType.Notification && control.getName() == "Lens"))
                {
                    addToVisibleControls(control);
                }

                // Both names read the window SID from the AssistantBigControl, even when the
                // control being shown is the departments window.
                if (control.getName() == "AssistantBig" || control.getName() == "DepartmentsWindow (1)")
                {
                    var aBigControl = Controls.get<AssistantBigControl>();
                    // Only these two window SIDs send the 715 wrapper request; its last argument
                    // is "0" when the window opens and "1" when it closes.
                    if (aBigControl._windowSID == "NSQ_1t1" || aBigControl._windowSID=="NSQ_1t2")
                    {
                        WrapperHelper.wrapperRequest(715, aBigControl._windowSID, "0");
                    }
                    generateQuestEvent((int)QuestEvent.EventType.WindowAction, (int)QuestEvent.WindowActionEventSubtype.Show, control.getName(), string.Empty, aBigControl._windowSID);
                }
                
            }
            else
            {
                if (control.getType() == ControlType.Dialog || control.getType() == ControlType.Viewport ||
                    (control.getType() == ControlType.Notification && control.getName() == "Lens"))
                {
                    removeFromVisibleControls(control);
                }

                // Once the tutorial is finished, closing any control also clears the current UI
                // arrow, since hints no longer stay in place across windows.
                if (isTutorialFinished())
                {
                    deleteArrowFromUIObject();
                }
                string aBigSID = string.Empty;
                if (control.getName() == "AssistantBig")
                {

                   // The SID is read before resetParams below, because the reset would otherwise
                   // clear it before it reaches the Hide event.
                   aBigSID = Controls.get<AssistantBigControl>()._windowSID;
                    if (aBigSID == "NSQ_1t1" || aBigSID == "NSQ_1t2")
                    {
                        WrapperHelper.wrapperRequest(715, aBigSID, "1");
                    }

                    Controls.get<AssistantBigControl>().resetParams();
                }
                
                generateQuestEvent((int)QuestEvent.EventType.WindowAction, (int)QuestEvent.WindowActionEventSubtype.Hide, control.getName(), aBigSID);
            }
        }

        /// <summary>
        /// Clears any post-tutorial arrow before reporting the click, so a hint pointing at the
        /// clicked element goes away as the quest engine reacts.
        /// </summary>
        public static void OnClickControl(Control control, string ctrlName, string SID)
        {
            if (isTutorialFinished())
            {
                deleteArrowFromUIObject();
            }
            generateQuestEvent((int)QuestEvent.EventType.GuiAction, (int)QuestEvent.GUIActionEventSubtype.Click, ctrlName, SID);
        }
		
		/// <summary>
		/// Returns quests still worth showing: started and not finished, or finished with the award
		/// not yet taken. Quests in the title or tutorial chapters, and quests with no entry in
		/// userQuestConditionsList, are left out. Order follows GameState.userQuestsList.
		/// </summary>
		public static List<UserQuest> GetActualUserQuests()
		{
			List<UserQuest> userQuests = new List<UserQuest>();

			foreach (UserQuest uq in GameState.userQuestsList)
			{
				int indexUserCondition = GameState.userQuestConditionsList.FindIndex(x=>x.UserQuestId == uq.Id);
				if((uq.isQuestStarted() && !uq.isQuestFinished()) || (uq.isQuestFinished() && !uq.isAwardTaken()))
				{
					if (!uq.isInTitleQuestChapter() && !uq.isInTutorialQuestChapter() && indexUserCondition >= 0 )
						userQuests.Add(uq);
				}
			}

			return userQuests;
		}

        /// <summary>
        /// Only resolves controls tracked by OnShowHideControl (dialogs, viewports and Lens); any
        /// other name, or a hidden control, gives null.
        /// </summary>
        public static Control getControlByName(string name)
        {
            return visibleControls.ContainsKey(name) ? visibleControls[name] : null;
        }

        public static bool isTutorialFinished()
        {
            // Only a TutorialFinish value of exactly 1 counts as finished; any other value keeps
            // tutorial blocking active.
            return GameState.selfUser.TutorialFinish == 1 ? true : false;
        }

        /// <summary>
        /// Builds the quest resource name from the UI language; for example "German" gives
        /// "quests_mobile_de_DE". Languages not in the switch fall back to the Russian file.
        /// </summary>
        public static string getQuestFilePath()
        {
            string langSrc;
            switch (Localization.language)
            {
                case "Russian": langSrc = "ru_RU"; break;
                case "English": langSrc = "en_US"; break;
                case "German": langSrc = "de_DE"; break;
                case "French": langSrc = "fr_FR"; break;
                case "Spanish": langSrc = "es_ES"; break;
                case "Portuguese": langSrc = "pt_PT"; break;
                default: langSrc = "ru_RU"; break;
            }
            return "quests_mobile_" + langSrc;
        }

		public static QuestHelper getInstance()
		{
			return _instance;
		}
		

        private void Start()
        {
            _instance = this;
        }

        /// <summary>
        /// Waits, then removes whichever UI arrow is active; the control name and SID are not used
        /// to choose the arrow.
        /// </summary>
        public IEnumerator hideShortQuestArrowDelayed(float delay, string cntrlName, string sid)
        {
            yield return new WaitForSeconds(delay);
            deleteArrowFromUIObject();
        }

        public IEnumerator scrollSliderDelayed(float delay, string cntrlName, string sliderName, string elementName)
        {
            yield return new WaitForSeconds(delay);
            scrollSliderToElementWithReposition(cntrlName, sliderName, elementName);
        }

        /// <summary>
        /// Marks the block accomplished after the delay unless it is null or already accomplished,
        /// so running it twice has no further effect.
        /// </summary>
        public IEnumerator accomplishConditionEventDelayed(float delay, QCConditionBlock conditionBlock)
        {
            yield return new WaitForSeconds(delay);
			if (conditionBlock!=null && !conditionBlock.isAccomplishment())
			{
				conditionBlock.setAccomplishmented();
			}
        }

        /// <summary>
        /// Runs the same load sequence as parseTutorialQuestFile after a delay, but unconditionally
        /// and without setting isTutorialFileLoaded. The function list must be set up before
        /// parsing, and quest states must be updated before accomplishment is checked.
        /// </summary>
        public IEnumerator questParseDelayed(float delay)
        {
            yield return new WaitForSeconds(delay);
			QLog.q("DelayedQuestParserEvent.execute()");

			QLog.q("CommonConstants.SHOULD_LOAD_QUEST");
            QuestEventHandler.initFunctionList();
		    
	        QLog.q("CommonConstants.LOAD_QUESTS_FROM_FILE");
	        QCQuestsParser.parseFile(QuestHelper.getQuestFilePath());
            QuestEventHandler.updateQuestsStates();
			QuestEventHandler.checkAllAccomplishment();

       }

        public IEnumerator showShortQuestArrowDelayed(float delay, string cntrlName, string sid,int arrowType)
        {
            yield return new WaitForSeconds(delay);
            addArrowToUIObjectBySID(cntrlName, sid, arrowType);
        }

        /// <summary>
        /// After one second, detaches the quest condition hash from every event and condition it
        /// was waiting on, for both the main and the sub need block. Either block may be null, and
        /// keys missing from the handler maps are skipped.
        /// </summary>
        public IEnumerator deleteConditionLinkDelayed(int qchash, QCNeed needBlock, QCNeed subNeedBlock )
        {
            yield return new WaitForSeconds(1.0f); 
			if (needBlock!=null)
			{
				if (needBlock.getNeededEvents()!=null)
                {
                    foreach (int e in needBlock.getNeededEvents())
                    {
                        if (QuestEventHandler.eventsToQuestCondition.ContainsKey(e))
						    if (QuestEventHandler.eventsToQuestCondition[e].Contains(qchash))
							{
							    QuestEventHandler.eventsToQuestCondition[e].Remove(qchash);
						    }
                    }
				}
				
				if (needBlock.getNeededConditions()!=null)
				{
					foreach (int caseValue in needBlock.getNeededConditions())
					{
						if (QuestEventHandler.conditionToQuestCondition.ContainsKey(caseValue))
						if (QuestEventHandler.conditionToQuestCondition[caseValue].Contains(qchash))
						{
							QuestEventHandler.conditionToQuestCondition[caseValue].Remove(qchash);
						}
					}
				}
			}
			
			if (subNeedBlock!=null)
			{
				
                if (subNeedBlock.getNeededEvents()!=null)
                {
                    foreach (int currentEvent in subNeedBlock.getNeededEvents())
                    {
                        if (QuestEventHandler.eventsToQuestCondition.ContainsKey(currentEvent))
						if (QuestEventHandler.eventsToQuestCondition[currentEvent].Contains(qchash))
						{
							QuestEventHandler.eventsToQuestCondition[currentEvent].Remove(qchash);
						}
                    }
                }

                if (subNeedBlock.getNeededConditions()!=null)
				{
					foreach (int e in subNeedBlock.getNeededConditions())
					{
						if (QuestEventHandler.conditionToQuestCondition.ContainsKey(e))
						if (QuestEventHandler.conditionToQuestCondition[e].Contains(qchash))
						{
							QuestEventHandler.conditionToQuestCondition[e].Remove(qchash);
						}
					}
				}
			}
        }
		
        /// <summary>
        /// Places a UI arrow on the child named SID inside a visible control. When focusObjectSID
        /// names a child of that target, the arrow focuses on it; otherwise it focuses on the
        /// target itself. If the control, the target or the focus object cannot be found, the call
        /// degrades silently as described.
        /// </summary>
        public static void addArrowToUIObjectBySID(string ctrlName,string SID, int arrowType, int darknessType = 0, string focusObjectSID = null, bool needDarkness=true)
        {
            QLog.q("[ADDING ARROW]", "Trying to add arrow to element " + SID + " in " + ctrlName);
            Control control = getControlByName(ctrlName);
            if (control != null)
            {
                GameObject goControl = getControlByName(ctrlName).gameObject;
                if (goControl != null)
                {
                    GameObject targetObject = goControl.getControlChildByName(SID);
                    if (targetObject != null)
                    {
                        if (focusObjectSID != null)
                        {
                            GameObject focusObject = targetObject.getControlChildByName(focusObjectSID);
                            if (focusObject != null)
                            {
                                Controls.get<UIArrowIndicator>(targetObject).SetArrowType(arrowType, darknessType, focusObject, needDarkness).ShowControl();
                                return;
                            }
                        }
                        Controls.get<UIArrowIndicator>(targetObject).SetArrowType(arrowType, darknessType, targetObject, needDarkness).ShowControl();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the scroll view with its content pivot set to Top or Bottom, so the content lines
        /// up at that edge, then leaves the pivot at the opposite value.
        /// </summary>
        public static void ResetScrollPosition(string ctrlName, string scrollerName, bool resetToTop)
        {
            Control control = getControlByName(ctrlName);
            if (control != null)
            {
                GameObject goControl = control.gameObject;
                if (control != null)
                {
                    GameObject scrollView = goControl.getControlChildByName(scrollerName);
                    if (scrollView != null)
                    {
                        UIScrollView sv = scrollView.GetComponent<UIScrollView>();
                        if (sv != null)
                        {
                            sv.contentPivot = resetToTop ? UIWidget.Pivot.Top : UIWidget.Pivot.Bottom;
                            sv.ResetPosition();
                            sv.contentPivot = resetToTop ? UIWidget.Pivot.Bottom : UIWidget.Pivot.Top;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like addArrowToUIObjectBySID, but the target sits in a card inside a scroll view. The
        /// panel is switched to ConstrainButDontClip so the arrow is not clipped at the panel edge;
        /// deleteArrowFromScroller switches it back to SoftClip.
        /// </summary>
        public static void addArrowToUIObjectOnScrollerBySID(string ctrlName, string scrollerName, string cardName, string elementSID, int arrowType, int darknessType, string focusObjectSID)
        {
            QLog.q("[ADDING ARROW]", string.Format("Trying to add arrow to element {0} in card {1} on scroller {2} in control {3}",
                    elementSID, cardName, scrollerName, ctrlName));
            Control control = getControlByName(ctrlName);
            if (control != null)
            {
                GameObject goControl = getControlByName(ctrlName).gameObject;
                if (control != null)
                {
                    GameObject scrollView = goControl.getControlChildByName(scrollerName);
                    if (scrollView != null)
                    {
                        UIPanel panel = scrollView.GetComponent<UIPanel>();
                        if (panel != null)
                        {
                            panel.clipping = UIDrawCall.Clipping.ConstrainButDontClip;
                        }
                        UIScrollView sv = scrollView.GetComponent<UIScrollView>();
                        GameObject card = scrollView.getControlChildByName(cardName);
                        if (card != null)
                        {
                            GameObject targetObject = card.getControlChildByName(elementSID);
                            // A missing element inside the card falls back to the card itself, so
                            // the null check after it always passes once a card is found.
                            if (targetObject == null) targetObject = card;
                            if (targetObject != null)
                            {
                                if (focusObjectSID != null)
                                {
                                    GameObject focusObject = targetObject.getControlChildByName(focusObjectSID);
                                    if (focusObject != null)
                                    {
                                        Controls.get<UIArrowIndicator>(targetObject).SetArrowType(arrowType, darknessType, focusObject).ShowControl();
                                        return;
                                    }
                                }
                                Controls.get<UIArrowIndicator>(targetObject).SetArrowType(arrowType, darknessType, targetObject).ShowControl();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls from the slider's current position; use the WithReposition variant when the
        /// scroll view should first return to its start.
        /// </summary>
        public static void scrollSliderToElement(string ctrlName, string sliderName, string cardName)
        {
            Control control = getControlByName(ctrlName);
            if (control != null)
            {
                GameObject goControl = getControlByName(ctrlName).gameObject;
                if (goControl != null)
                {
                    GameObject slider = goControl.getControlChildByName(sliderName);
                    if (slider != null)
                    {
                        slider.scrollSliderToElement(cardName);
                    }
                }
            }
        }
        /// <summary>
        /// Resetting the scroll view first makes the slide start from a known position instead of
        /// wherever the user left it.
        /// </summary>
        public static void scrollSliderToElementWithReposition(string ctrlName, string sliderName, string cardName)
        {
            Control control = getControlByName(ctrlName);
            if (control != null)
            {
                GameObject goControl = getControlByName(ctrlName).gameObject;
                if (goControl != null)
                {
                    GameObject slider = goControl.getControlChildByName(sliderName);
                    if (slider != null)
                    {
                        slider.GetComponent<UIScrollView>().ResetPosition();
                        slider.scrollSliderToElement(cardName);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only if the single arrow indicator is active, so calling it when no arrow is shown
        /// does nothing.
        /// </summary>
        public static void deleteArrowFromUIObject()
        {
            UIArrowIndicator uiAI = (Controls.get<UIArrowIndicator>());
            if (uiAI.gameObject.activeSelf)
            {
                uiAI.HideControl();
                uiAI.RemoveControl();
            }
        }

        /// <summary>
        /// Undoes addArrowToUIObjectOnScrollerBySID: restores soft clipping on the scroller panel
        /// and then removes the active UI arrow. The arrow is removed even when the control or
        /// scroller cannot be found.
        /// </summary>
        public static void deleteArrowFromScroller(string ctrlName, string scrollerSID)
        {
            Control control = getControlByName(ctrlName);
            if (control != null)
            {
                GameObject goControl = getControlByName(ctrlName).gameObject;
                if (control != null)
                {
                    GameObject scrollView = goControl.getControlChildByName(scrollerSID);
                    if (scrollView != null)
                    {
                        UIPanel panel = scrollView.GetComponent<UIPanel>();
                        if (panel != null)
                        {
                            panel.clipping = UIDrawCall.Clipping.SoftClip;
                        }
                        else
                        {
                            synelix.Log.e(scrollView.name + "doenst have uipanel !!!");
                        }
                    }
                }
            }
            UIArrowIndicator uiAI = (Controls.get<UIArrowIndicator>());
            if (uiAI.gameObject.activeSelf)
            {
                uiAI.HideControl();
                uiAI.RemoveControl();
            }
        }


		//===========			Block/UnBlock			===========
		
		
		public static void blockObject(string name)
		{
			// Map objects are allowed only while listed, so blocking just removes the name; an
			// unlisted name is left as it is.
			if (unBlockedObjects.Contains(name))
			{
				unBlockedObjects.Remove(name);
			}
		}
		
		public static void unBlockObject(string name)
		{
			if (!unBlockedObjects.Contains(name))
			{
				unBlockedObjects.Add(name);
			}
		}
		
		/// <summary>
		/// With the list empty, every map building counts as blocked while the tutorial runs.
		/// </summary>
		public static void blockAllMapObjects()
		{
			unBlockedObjects.Clear();
		}
		
		/// <summary>
		/// Fills the list with the buildings in the city at the time of the call; buildings added
		/// later stay blocked until unblocked by name.
		/// </summary>
		public static void unBlockAllMapObjects () 
		{
			unBlockedObjects.Clear();
			foreach (ObjectPosition op in CityMapController.getInstance().getCityBuildingsList())
			{
				unBlockedObjects.Add(op.MO.Name);
			}
		}


		/// <summary>
		/// Because the list is read in two ways, blocking removes the key in block-all mode and
		/// adds it otherwise. Example: with allControlsAreBlocked false, blockControl("Shop",
		/// "Buy") adds "Shop--++--Buy", and that element then reports blocked.
		/// </summary>
		public static void blockControl(string nameParentControl, string sidControl)
		{
			string _name = (nameParentControl == null ? string.Empty : nameParentControl) + "--++--" + (sidControl == null ? string.Empty : sidControl);
			if (allControlsAreBlocked)
			{
                if (unBlockedControls.Contains(_name))
				{
                    unBlockedControls.Remove(_name);
				}
			}
			else
			{
                if (!unBlockedControls.Contains(_name))
				{
                    unBlockedControls.Add(_name);
				}
			}
		}
		
		/// <summary>
		/// The mirror of blockControl: in block-all mode the key is added to the allowed list,
		/// otherwise it is taken off the blocked list.
		/// </summary>
		public static void unBlockControl(string nameParentControl, string sidControl)
		{
			string _name = (nameParentControl == null ? string.Empty : nameParentControl) + "--++--" + (sidControl == null ? string.Empty : sidControl);
			if (allControlsAreBlocked)
			{
                if (!unBlockedControls.Contains(_name))
				{
                    unBlockedControls.Add(_name);
				}
			}
			else
			{
                if (unBlockedControls.Contains(_name))
				{
                    unBlockedControls.Remove(_name);
				}
			}
		}
		
		/// <summary>
		/// Clears the list before setting the flag, so no key left from the other mode is read with
		/// the wrong meaning.
		/// </summary>
		public static void blockAllControls()
		{
            unBlockedControls.Clear();
			allControlsAreBlocked = true;
		}

		/// <summary>
		/// Clearing the list means no control reports blocked until blockControl adds one.
		/// </summary>
		public static void unblockAllControls()
        {
			unBlockedControls.Clear();
			allControlsAreBlocked = false;
		}
		
		
		/// <summary>
		/// Shows a scene arrow over the named city building and records it by name. Dictionary.Add
		/// throws on a name already present, so the old arrow for that name must be deleted before
		/// adding another.
		/// </summary>
		public static void addArrowToMapObjectByName(string buildingName, int arrowType, int darknessType = 0)
		{
            ObjectPosition op = CityMapController.getInstance().getCityBuildingByName(buildingName);
            Control control = Controls.get<SceneArrowIndicator>();
            Controls.get<SceneArrowIndicator>().SetObjPos(op).ShowControl();
			arrowIndicators.Add(buildingName, control);

		}
		
        /// <summary>
        /// Hides and removes the recorded arrow and forgets the name; unknown names are ignored.
        /// </summary>
        public static void deleteArrowFromMapObjectByName(string buildingName)
		{
			if (arrowIndicators.ContainsKey(buildingName))
			{
				arrowIndicators[buildingName].HideControl();
				arrowIndicators[buildingName].RemoveControl();
				arrowIndicators.Remove(buildingName);
			}
		}





		/// <summary>
		/// Wraps the parameters into a QuestEvent and hands it to QuestEventHandler at once, inside
		/// the caller's frame.
		/// </summary>
		public static void generateQuestEvent(int eventType, int eventSubType, string param2, string param3 = null, object param4 = null, string param5 = null, string param6 = null)
		{
            QuestEvent _event = new QuestEvent(eventType, eventSubType, param2, param3, param4, param5, param6);
			QuestEventHandler.handleEvent(_event);
		}

        /// <summary>
        /// Loads the quest file at most once per session, guarded by isTutorialFileLoaded. The flag
        /// is set before the statistics call and state update, so a failure later in the sequence
        /// still prevents a reload.
        /// </summary>
        public static void parseTutorialQuestFile()
        {
            if (!isTutorialFileLoaded)
            {
                QuestEventHandler.initFunctionList();
                QCQuestsParser.parseFile(QuestHelper.getQuestFilePath());
                isTutorialFileLoaded = true;
                
                TrackingHelper.sendWebGLLoadingStatistics(tutorialHelper.WebGLLoadingPhases.Phase6);

                QuestEventHandler.updateQuestsStates();
                QuestEventHandler.checkAllAccomplishment();
            }
        }
        
		
		
		
		
		/// <summary>
		/// Always false after the tutorial. Before it, a control is blocked in block-all mode
		/// unless its key is listed, and in the other mode only if its key is listed. Example:
		/// after blockAllControls and unBlockControl("Main", "Btn"), ("Main", "Btn") gives false
		/// and ("Main", "Other") gives true.
		/// </summary>
		public static bool isControlBlockedByQuestEngine(string ctrlName, string SID)
		{
            if (!isTutorialFinished())
            {
                string _name = (ctrlName == null ? string.Empty : ctrlName) + "--++--" + (SID == null ? string.Empty : SID);
                if (allControlsAreBlocked)
                {
                    return unBlockedControls.Count > 0 && unBlockedControls.Contains(_name) ? false : true;
                } else
                {
                    return unBlockedControls.Count > 0 && unBlockedControls.Contains(_name) ? true : false;
                }
            }
            else return false;
		}
		
		/// <summary>
		/// Before the tutorial ends, any building not in unBlockedObjects is blocked; afterwards
		/// none are.
		/// </summary>
		public static bool isMapObjectBlockedByQuestEngine(ObjectPosition objectPosition)
		{
			if (!isTutorialFinished())
    		return unBlockedObjects.Contains(objectPosition.MO.Name)? false : true;
			else return false;
		}
		

        /// <summary>
        /// Opens the map lens at the cell stored in the Data of the first user condition whose type
        /// is 8, 9 or 60 and whose Data is not null, then stops. Data is parsed with int.Parse, so
        /// non-numeric text throws. A condition id missing from questConditionsDict also throws.
        /// </summary>
        public static void moveViewportToTutorialField()
        {
            foreach (UserQuestCondition uc in GameState.userQuestConditionsList)
            {
                int type = GameStateStatic.questConditionsDict[uc.QuestConditionId].FType;
                if (type == 8 ||
                    type == 9 ||
                    type == 60)
                {
                    if (uc.Data != null)
                    {
                        int layer = 4;
                        showMapLens(DALBELIXHelper.getVectorCoordinates(int.Parse(uc.Data)), "Attack", layer);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Converts the building's pixel position to a tile before moving the camera there.
        /// </summary>
        public static void moveViewPortToObjectByName(string objectName)
        {
            ObjectPosition op = CityMapController.getInstance().getCityBuildingByName(objectName);
            moveViewPortToTile(CityMapController.PixelToTile(op.Pos));
        }

        public static void moveViewPortToTile(Vector2 pos)
        {
            CityMapController.getInstance().touchController.MoveViewPortToTile(pos, 0.9f, null, true);
        }

        /// <summary>
        /// Only "HeroLevelUp" and "BuildingInfo" are handled; any other name opens nothing.
        /// </summary>
        public static void openWindowByName(string controlName)
        {
			if (controlName == "HeroLevelUp")
			{
				Controls.get<HeroLevelUpControl>().ShowControl();
			}

            if (controlName == "BuildingInfo")
            {
				Control info = Controls.get<BuildingInfoControl>().SetParentControl(null).SetBuilding(CityExt.getCityBuildingByType(GameState.selfCity, 19), 2);
                info.ShowControl();
            }
        }

        /// <summary>
        /// Only controls tracked in visibleControls can be closed this way.
        /// </summary>
        public static void closeWindowByName(string controlName)
        {
            Control control = getControlByName(controlName);
            if (control != null) control.HideControl();
        }


        public static void hideAllVisibleStackControls()
        {
            ControlManager.HideAllVisibleStackControls();
        }


		
		/// <summary>
		/// Starts both coroutines at once, so the two delays run side by side rather than one after
		/// the other. With extra delays of 1.0 and 5.0, the arrow appears after 1.5 s and is
		/// removed after 10 s.
		/// </summary>
		public static void addAndRemoveArrowOnUIDelayed(string ctrlName, string SID, int arrowType, float additionalStartDelay = 0.0f, float additionalRemoveDelay = 0.0f)
		{
			getInstance().StartCoroutine(getInstance().showShortQuestArrowDelayed(0.5f + additionalStartDelay, ctrlName, SID, arrowType));
			getInstance().StartCoroutine(getInstance().hideShortQuestArrowDelayed(5.0f + additionalRemoveDelay, ctrlName, SID));
		}

        /// <summary>
        /// Chains map callbacks so the lens opens only after the global map has moved to the tile
        /// and finished zooming in. After the tutorial, the arrow on the lens button is temporary;
        /// during it, the arrow stays, with darkness type 2 and focus on the AttackCityButton
        /// child.
        /// </summary>
        public static void showMapLens(Vector2 coords, string buttonName, int arrowType)
        {
			GameController.ShowGlobalMapOnTile(coords, delegate()
			{
                GlobalMapController.getInstance().ZoomMapIn(delegate()
                {
                    GlobalMapController.getInstance().updateMap();
                    Controls.get<LensControl>().SetMapObject(GlobalMapController.decode(coords)).ShowControl();

                    if (QuestHelper.isTutorialFinished())
                    {
                        addAndRemoveArrowOnUIDelayed("Lens", buttonName, arrowType, 1.0f, 5.0f);
                    }
                    else
                    {
                        addArrowToUIObjectBySID("Lens", buttonName, arrowType, 2, "AttackCityButton");
                    }


                });
			});
        }


        /// <summary>
        /// Delays by half a second so the slider exists before the scroll, and uses the variant
        /// that resets the position first.
        /// </summary>
        public static void scrollSliderToElementDelayed(string ctrlName, string scrollerName, string elementName)
        {
            getInstance().StartCoroutine(getInstance().scrollSliderDelayed(0.5f,ctrlName,scrollerName, elementName));
        }



        /// <summary>
        /// Finds the first quest condition of the quest and checks whether the target id appears in
        /// the JSON array stored in the user condition's Data. The target is the user id for
        /// condition types 11 and 5 and the city id otherwise. Example: Data "[12,40]" with type 14
        /// and cityId 40 gives true.
        /// </summary>
        public static bool didAlreadyHelp(int questId, int cityId, int userId)
        {
            QuestCondition qc = GameStateStatic.questConditionsDict.Values.ToList().Find(x => x.QuestId == questId);
            if (qc.Id > 0)
            {
                int targetId = (qc.FType == 11 || qc.FType == 5) ? userId : cityId;
                UserQuestCondition uqc = GameState.userQuestConditionsList.Find(x => x.QuestConditionId == qc.Id);
                if (uqc.Id > 0)
                {
                    JSONArray arr = JSONArray.FromString(uqc.Data);
                    if (arr == null) return false;
                    for (int i = 0; i < arr.length(); i++)
                    {
                        if (arr.getInt(i) == targetId) return true;
                    }
                }
            }
            return false;
        }

        public static void helpUserWithQuestCondition(UserQuestCondition userQuestCondition, int currQuestInt, int chapterId)
        {
            System.Random rnd = new System.Random();

            int coords = 0;
            Building building = Defaults.Building;
            CityBuilding cityBuilding = Defaults.CityBuilding;
            QuestCondition questCondition = GameStateStatic.questConditionsDict[userQuestCondition.QuestConditionId];
            // Each case opens the screen that advances that condition type. Map cases search for
            // the nearest fitting cell around the player's city; if none is found (coords not
            // above 0), they show the empty-help assistant message instead of the lens.
            switch (questCondition.FType)
            {
                case 53: 
                case 54:
                case 56:
                case 5:
                    {
                        City currentCity = GameState.selfCity;
                        coords = GameState.getNearestCoordsForQuestHelp(currentCity.CellCoordinates, 1, 1, questCondition.QuestId);
                        // These four types share one search and open the lens with the Attack
                        // button.
                        if (coords > 0) showMapLens(coords.getVectorCoordinates(), "Attack", 2);
                        else Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EMPTY_QUEST_HELP_LIST"), Localization.Get("OK")).ShowControl();     
                    } break;
				case 11:
                    {
                        City currentCity = GameState.selfCity;
                        coords = GameState.getNearestCoordsForQuestHelp(currentCity.CellCoordinates, 1, 1, questCondition.QuestId);
                        // Same search as the attack types, but the lens points at the Scout
                        // button.
                        if (coords > 0) showMapLens(coords.getVectorCoordinates(), "Scout", 2);
                        else Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EMPTY_QUEST_HELP_LIST"), Localization.Get("OK")).ShowControl();                     
                    } break;
                case 21:
                    {
                        City currentCity = GameState.selfCity;
                        // Unlike the other map cases, the search takes the condition's Data2 as
                        // its third argument.
                        coords = GameState.getNearestCoordsForQuestHelp(currentCity.CellCoordinates,
                            5, questCondition.Data2, questCondition.QuestId);
                        if (coords > 0) showMapLens(coords.getVectorCoordinates(), "Attack", 2);
                        else Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EMPTY_QUEST_HELP_LIST"), Localization.Get("OK")).ShowControl();                     
                    } break;
                case 14:
                    {
                        City currentCity = GameState.selfCity;
                        coords = GameState.getNearestCoordsForQuestHelp(currentCity.CellCoordinates, 5, 0, questCondition.QuestId);
                        if (coords > 0) showMapLens(coords.getVectorCoordinates(), "Attack", 2);
                        else Controls.get<AssistantSmallControl>().Set(1, Localization.Get("EMPTY_QUEST_HELP_LIST"), Localization.Get("OK")).ShowControl();                     
                    }break;
				case 31:
                    {
                        int unitType = questCondition.Data2;
                        // Pre-fills only the units still missing. Example: Data1 10 and Points 3
                        // open the hire window with 7.
                        int cnt = questCondition.Data1 - userQuestCondition.Points;

                        TroopShopControl control = Controls.get<TroopShopControl>();
                        control.SetParentControl(null).SetUnit(unitType, cnt).ShowControl();
                        addAndRemoveArrowOnUIDelayed(control.getName(), "HireButton", 2);
                    } break;
                case 37:
                    {
                        // Arguments follow the method's level-then-type order, so Data2 gives the
                        // level and Data1 gives the building type.
                        building = BuildingHelper.getBuildingByLevelAndType(questCondition.Data2, questCondition.Data1);
                        foreach (CityBuilding cb in CityExt.getCityBuildingsByType(GameState.selfCity, building.FType))
                        {
                            // Keeps the highest-level city building of the type. The comparison is
                            // strict, so among equal levels the first one listed stays.
                            if (cityBuilding.Id == 0) cityBuilding = cb;
                            else
                            {
                                int cbLvl = CityBuildingExt.GetBuildingLevel(cityBuilding);
                                int cLvl = CityBuildingExt.GetBuildingLevel(cb);
                                if (cbLvl < cLvl) cityBuilding = cb;
                            }
                        }
                        // An existing building opens its info window; with none in the city, the
                        // building shop opens on that type instead.
                        if (cityBuilding.Id > 0)
                        {
                            BuildingInfoControl info = Controls.get<BuildingInfoControl>();
                            info.SetBuilding(cityBuilding, 1).ShowControl();
                            addAndRemoveArrowOnUIDelayed(info.getName(), "BuildButton", 2);
                        }
                        else
                        {
                            BuildingShopControl buildShop = Controls.get<BuildingShopControl>();
                            buildShop.SetBuildingType(building.FType).ShowControl();
                            addAndRemoveArrowOnUIDelayed(buildShop.getName(), "BuildButton", 2);
                        }
                    } break;
                case 39:
                    {
                        BuildingInfoControl info = Controls.get<BuildingInfoControl>();
                        // Opens building type 19 in mode 2 on the card from Data1, pointing at the
                        // department build button.
                        info.SetBuildingByType(19, 2).SetCard(questCondition.Data1).ShowControl();
                        addAndRemoveArrowOnUIDelayed(info.getName(), "BuildDepartmentButton", 2);
                    } break;
                case 41:
                    {
                        int type = questCondition.Data1;
                        int level = questCondition.Data2;
                        int scienceId;
                        // Here Data1 is the science type and Data2 its level, the reverse of case
                        // 37.
                        Science science = ScienceHelper.GetScienceByLevelAndType(level, type);
                        scienceId = science.Id;
                        ScienceControl scienceC = Controls.get<ScienceControl>();
                        scienceC.SetScience(scienceId).ShowControl();
                        addAndRemoveArrowOnUIDelayed(scienceC.getName(), "ResearchButton", 2);
                    } break;
                default: QLog.q("conditionType = " + questCondition.FType.ToString() + "  not found"); break;
            }
        }

        /// <summary>
        /// Restriction values pack type and level as type*100 + level. For example, rValue 1905
        /// decodes to type 19, level 5. Restriction types not listed do nothing.
        /// </summary>
        public static void helpUserWithRestriction(int rType, int rValue, int rValue2 = 0)
        {
            int talentId = 0;
            switch (rType)
            {
				// OPEN WINDOW
                case 1: 
                case 10:
                    {
                        CityBuilding cityBuilding = Defaults.CityBuilding;
                        Building building = BuildingHelper.getBuildingByLevelAndType(rValue % 100, rValue / 100);
                        if (rValue2 > 0)
                        {
                            Building building2 = BuildingHelper.getBuildingByLevelAndType(rValue2 % 100, rValue2 / 100);
                            // Uses the second building when the first lookup fails, or when the
                            // current city is the capital and the second building exists.
                            if (building.Id < 1 || (GameState.selfCity.Id == GameState.selfCapitalCity.Id && building2.Id > 0)) building = building2;
                        }
                        // Same choice as quest help case 37: the highest-level building of the
                        // type opens its info window; with none, the shop opens.
                        foreach (CityBuilding cb in CityExt.getCityBuildingsByType(GameState.selfCity, building.FType))
                        {
                            if (cityBuilding.Id == 0) cityBuilding = cb;
                            else
                            {
                                int cbLvl = CityBuildingExt.GetBuildingLevel(cityBuilding);
                                int cLvl = CityBuildingExt.GetBuildingLevel(cb);
                                if (cbLvl < cLvl) cityBuilding = cb;
                            }
                        }
                        if (cityBuilding.Id > 0)
                        {
                            BuildingInfoControl info = Controls.get<BuildingInfoControl>();
                            info.SetBuilding(cityBuilding, 1).ShowControl();
                        }
                        else
                        {
                            BuildingShopControl buildShop = Controls.get<BuildingShopControl>();
                            buildShop.SetBuildingType(building.FType).ShowControl();
                        }
                    }break;
                case 5:
                    {
                        int type = rValue / 100;
                        int level = rValue % 100;
                        // The window opens only if the science lookup yields an id above 0.
                        int scienceId = ScienceHelper.GetScienceByLevelAndType(level, type).Id;
                        if (scienceId > 0)
                        {
                            ScienceControl scienceC = Controls.get<ScienceControl>();
                            scienceC.SetScience(scienceId).ShowControl();
                        }
                    } break;
                case 9:
                    {
                        // Troop upgrades open only if the city has a building of type 27;
                        // otherwise the assistant explains what must be built.
                        if (CityExt.getCityBuildingByType(GameState.selfCity, 27).Id > 0)
                        {
                            int trType = rValue / 100;
                            TroopUpgradeControl tupC = Controls.get<TroopUpgradeControl>();
                            // The troop type comes from rValue / 100; the dictionary indexer
                            // throws if that type is missing.
                            tupC.SetParentControl(null).SetTroop(GameStateStatic.troopsDict[trType]).ShowControl();
                        }
                        else
                        {
                            Controls.get<AssistantSmallControl>().Set(1, Localization.Get("NEED_BUILD_WAR_ACADEMY"), Localization.Get("OK")).ShowControl();
                        }                    
                    } break;
                case 4:
                    {
                        // Looks up the room by the packed level and type, then opens the type 19
                        // building window on the card for that room's type.
                        Room r = RoomHelper.getRoomByLevelAndType(rValue % 100, rValue / 100);
                        if (r.Id > 0)
                        {
                            BuildingInfoControl info = Controls.get<BuildingInfoControl>();
                            info.SetBuildingByType(19, 2).SetCard(r.FType).ShowControl();
                        }
                    }break;
                
				// OPEN TALENT
                case 7: 
                    {
                        // Always asks for level 1 of the talent type given directly in rValue,
                        // then opens the profile window on tab 4 with that talent.
                        talentId = HeroTalentExt.GetTalentByLevelAndType(1, rValue).Id;
                        if (talentId > 0)
                        {
                            UserProfileControl profC = Controls.get<UserProfileControl>();
                            profC.SetTalent(talentId).SetTab(4).ShowControl();
                        }
                    }break;
                case 8:
                    {
                        // Unlike case 7, the level and type are decoded from the packed rValue.
                        talentId = HeroTalentExt.GetTalentByLevelAndType(rValue % 100, rValue / 100).Id;
                        if (talentId > 0)
                        {
                            UserProfileControl profC = Controls.get<UserProfileControl>();
                            profC.SetTalent(talentId).SetTab(4).ShowControl();
                        }
                    } break;
            }

        }
	}
}
