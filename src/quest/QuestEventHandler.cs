/*
 * Runs the quest condition engine on static shared state: events and finished conditions are
 * matched against lookup tables keyed by string hashes, and each match calls checkAccomplishment
 * on a condition block. handleEvent queues every event, but only the call that finds the queue
 * empty runs the loop. Events passed to handleEvent during that loop are appended and handled by
 * the same loop, in arrival order. A condition can mark the current event consumed through
 * removeLastQuestEvent, which skips its remaining checks. reloadQuestsFromFile rebuilds the
 * tables, applies server progress and re-checks every condition. Other helpers keep one sustained
 * quest running and hold needed-game-state events until the window and map/city mode match.
 */
using dalbelix.controllers;
using dalbelix.data.model;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace dalbelix.quest
{
	public class QuestEventHandler
	{
		/// <summary>
		/// Sentinel condition name. Pairing a quest name with it gives the quest-level key used by
		/// getQuestByName, handleQuest and wsconnectedQuest.
		/// </summary>
		public const string nullConditionName = "-:_:_:-";
		public static bool shouldLogQuests = false;
        /// <summary>
        /// Nesting depth: the handleEvent loop, checkAllAccomplishment and handleCondition each
        /// raise it on entry and lower it on exit, so a nonzero value means one of them is running.
        /// </summary>
        public static int handlingInProcess = 0; // Define recursive handleCondition

        /// <summary>
        /// Maps a lowercase function name to its numeric id. initFunctionList fills it with ids 1
        /// to 61.
        /// </summary>
        public static Dictionary<string, int> allFunctions = new Dictionary<string, int>();
        public static Dictionary<int, int> questIdFromQchashes = null;
        public static Dictionary<int, List<int>> questDepends = new Dictionary<int, List<int>>(); // <int quest_id, List<int> child_quest_ids>
        public static Dictionary<int, List<int>> questDepends2 = new Dictionary<int, List<int>>(); // <int quest_id2, List<int> parent_quest_ids>
        public static Dictionary<int, QCQuestBlock> questById = new Dictionary<int, QCQuestBlock>();

        public static HashSet<int> allQuestList = null;
		public static bool finishedQuestFlag = false;
        public static HashSet<int> finishedQuestList = new HashSet<int>();
    
        public static QCQuestBlock currentQuest = null;
        public static List<QCConditionQueueElement> // in stopSustainedBlock() will process and delete some elements
			conditionQueue = new List <QCConditionQueueElement>();
        public static List<QCQuestBlock> nonFinishedQuestsQueue = new List<QCQuestBlock>();

        /// <summary>
        /// Key is a subevent hash from QuestEvent.getEventSubEvent; value lists the condition
        /// hashes that handleEvent checks when that event arrives.
        /// </summary>
        public static Dictionary<int, List<int>> eventsToQuestCondition = new Dictionary<int, List<int>>();
        /// <summary>
        /// Key is a condition hash; value lists the condition hashes that handleCondition re-checks
        /// when that condition or quest is handled.
        /// </summary>
        public static Dictionary<int, List<int>> conditionToQuestCondition = new Dictionary<int, List<int>>();
        /// <summary>
        /// Every condition block by its quest/condition hash. A block under the nullConditionName
        /// key also gives access to its quest through questBlock.
        /// </summary>
        public static Dictionary<int, QCConditionBlock> questConditionBlocks= new Dictionary<int, QCConditionBlock>();
        /// <summary>
        /// Events waiting for processing. Index 0 is the event currently being handled, and it
        /// stays in the list until getFirstQuestEventWithRemove drops it.
        /// </summary>
        private static List<QuestEvent> questEventQueue = new List<QuestEvent>();
        /// <summary>
        /// States requested by getNeededGameState that did not hold yet. An entry stays here until
        /// an event with its stateId is consumed.
        /// </summary>
        private static List<NeededGameState> neededStateQueue = new List<NeededGameState>();

        /// <summary>
        /// Set by removeLastQuestEvent to mark the front event consumed. It stops the condition
        /// loops in handleEvent and makes getFirstQuestEvent return null, until the queue advances
        /// and clears it.
        /// </summary>
        public static bool isEventRemoved = false;
		public static int[] clausesFinishedPr = new int[QCQuestBlock.maxClausesNum];

        /// <summary>
        /// Computed at type initialisation with the same literal as nullConditionName, so it is the
        /// quest-level key of the WSConnected quest.
        /// </summary>
        public static int wsconnectedQuest = getQuestConditionHash("WSConnected", "-:_:_:-");

		/// <summary>
		/// Resets every slot of clausesFinishedPr to 500.
		/// </summary>
		public static void initClausesPr()
		{
			for (int i = 0; i < QCQuestBlock.maxClausesNum; i++)
				clausesFinishedPr[i] = 500;
		}

        public static void initFunctionList()
        {
            // Builds a WSConnected quest block on every call, including each call from
            // reloadQuestsFromFile.
            QCQuestBlock qcBlock = new QCQuestBlock();
            qcBlock.setName("WSConnected");
            qcBlock.finishCreating(0);
            
            // Dictionary.Add throws on a key that already exists, so the table must be cleared
            // before a second call; reloadQuestsFromFile does this.
            allFunctions.Add("none", 1);
            allFunctions.Add("settutorialfinished", 2);
            allFunctions.Add("moveviewporttoobjectbyname", 3);
            allFunctions.Add("moveviewporttolocation", 4);
            allFunctions.Add("moveviewporttotile", 5);
            allFunctions.Add("moveworldviewporttorandomcity", 6);
            allFunctions.Add("moveworldviewporttorandomtile", 7);
            allFunctions.Add("openassistantbigwindow", 8);
            allFunctions.Add("addarrowtoobjectbyname", 9);
            allFunctions.Add("addarrowtolocation", 10);
            allFunctions.Add("addarrowtotile", 11);
            allFunctions.Add("addarrowtocurrenttile", 12);
            allFunctions.Add("addarrowtocurrentworldtile", 13);
            allFunctions.Add("addarrowtouiobjectbysid", 14);
            allFunctions.Add("deletearrowfromobjectbyname", 15);
            allFunctions.Add("deletearrowfromlocation", 16);
            allFunctions.Add("deletearrowfromtile", 17);
            allFunctions.Add("deletearrowfromcurrenttile", 18);
            allFunctions.Add("deleteallobjectarrows", 19);
            allFunctions.Add("deletealllocationarrows", 20);
            allFunctions.Add("deletealltilearrows", 21);
            allFunctions.Add("deletearrowfromcurrentworldtile", 22);
            allFunctions.Add("deleteallworldtilearrows", 23);
            allFunctions.Add("openwindowbyname", 24);
            allFunctions.Add("closewindowbyname", 25);
            allFunctions.Add("addmailmessagetocurrentuser", 26);
            allFunctions.Add("takeserverquestaward", 27);
            allFunctions.Add("setcurrentobjectinslider", 28);
            allFunctions.Add("blockmapobjectbyname", 29);
            allFunctions.Add("blockcontrolbysid", 30);
            allFunctions.Add("blockallmapobjects", 31);
            allFunctions.Add("blockallcontrols", 32);
            allFunctions.Add("blockcurrentworldtile", 33);
            allFunctions.Add("blockoutcitytile", 34);
            allFunctions.Add("blockallworldtiles", 35);
            allFunctions.Add("unblockmapobjectbyname", 36);
            allFunctions.Add("unblockcontrolbysid", 37);
            allFunctions.Add("unblockallmapobjects", 38);
            allFunctions.Add("unblockallcontrols", 39);
            allFunctions.Add("unblockcurrentworldtile", 40);
            allFunctions.Add("unblockourcitytile", 41);
            allFunctions.Add("unblockallworldtiles", 42);
            allFunctions.Add("setscalecoeff", 43);
            allFunctions.Add("deletearrowfromuiobjectbysid", 44);
            allFunctions.Add("deleteallarrowsfromuiobjects", 45);
            allFunctions.Add("getserverquestawardstatus", 46);
            allFunctions.Add("addarrowtouiobjectofscroll", 47);
            allFunctions.Add("deletearrowfromuiobjectofscroll", 48);
            allFunctions.Add("blockscrollbox", 49);
            allFunctions.Add("unblockscrollbox", 50);
            allFunctions.Add("deleteallcontrolarrows", 51);
            allFunctions.Add("opencampaigndialogwindow", 52);
            allFunctions.Add("moveviewporttotutorialfield", 53);
            allFunctions.Add("startsustainedblock", 54);
            allFunctions.Add("stopsustainedblock", 55);
			allFunctions.Add("savequeststate", 56);
			allFunctions.Add("openassistantbigwindowontop", 57);
			allFunctions.Add("getneedgamestate", 58);
            allFunctions.Add("closevisiblestackcontrols", 59);
			allFunctions.Add("resetscrollpositiontobottom", 60);
			allFunctions.Add("resetscrollpositiontotop", 61);
		}
        

        /// <summary>
        /// Unknown hashes report false rather than throwing.
        /// </summary>
        public static bool getQuestConditionAccomplishment(int questConditionHash) {
            if (questConditionBlocks.ContainsKey(questConditionHash)) {
                QCConditionBlock conditionBlock = questConditionBlocks[questConditionHash];
				return conditionBlock.isAccomplishment();
            }
            return false;
        }

        public static QuestEvent getFirstQuestEvent() {
            // While isEventRemoved is set, this reports no event even though the consumed one is
            // still at index 0.
            if ((questEventQueue.Count > 0) && !isEventRemoved)
                return questEventQueue[0];
            return null;
        }

        // Return the next one and handle the removed event: delete neededgamestate
        public static QuestEvent getFirstQuestEventWithRemove() {
            // With two or more events: drop the front event, together with its parked needed state
            // if it is a needed-game-state event, then return the new front.
            if (questEventQueue.Count > 1) {
                QuestEvent firstEvent = questEventQueue[0];
                if ((firstEvent != null) && (firstEvent.getEventType() == QuestEventType.EVENT_SYSTEM_ACTIVITY)
                && (firstEvent.getEventSubType() == QuestEventType.SYSTEM_NEEDED_GAME_STATE)) {
                    foreach (NeededGameState state in neededStateQueue) {
                        if (state.stateId == firstEvent.param2) {
                            neededStateQueue.Remove(state);
                            break;
                        }
                    }
                }

                // Clearing the flag here lets the next event be checked from scratch.
                questEventQueue.RemoveAt(0);
                isEventRemoved = false;

                return questEventQueue[0];
            }

            // With exactly one event left, it is removed the same way and null ends the
            // handleEvent loop. The next handleEvent call then finds the queue empty and starts a
            // new loop.
            if (questEventQueue.Count != 0) {
                QuestEvent firstEvent = questEventQueue[0];
                if ((firstEvent != null) && (firstEvent.getEventType() == QuestEventType.EVENT_SYSTEM_ACTIVITY)
                && (firstEvent.getEventSubType() == QuestEventType.SYSTEM_NEEDED_GAME_STATE)) {
                    foreach (NeededGameState state in neededStateQueue) {
                        if (state.stateId == firstEvent.param2) {
                            neededStateQueue.Remove(state);
                            break;
                        }
                    }
                }
                questEventQueue.Clear();
            }

            isEventRemoved = false;
            return null; //all events will be removed
        }

        public static int getIntHash(String st) {
            // Every lookup key in this class comes from the string's GetHashCode.
            return st.GetHashCode();
        }

        public static int getQuestConditionHash(string questName, string conditionName) {
            // For example, quest "WSConnected" with nullConditionName hashes
            // "WSConnected-QCDelimiter--:_:_:-".
            return getIntHash(questName + "-QCDelimiter-" + conditionName);
        }

        public static void handleEvent(QuestEvent qe) {
            // A needed-game-state event with id "ShowSuperDealOnStart" is handled at once. It
            // opens the bank control with the promo, drops the parked state and never enters the
            // queue.
            if (qe.getEventType() == QuestEventType.EVENT_SYSTEM_ACTIVITY
            && qe.getEventSubType() == QuestEventType.SYSTEM_NEEDED_GAME_STATE
            && qe.param2.Equals("ShowSuperDealOnStart")) {
                dalbelix.components.Controls.get<ui.bank.BankDetailControl>()
                .SetPromo(data.payment.PaymentHelper.superDealPromo)
                .SetParentControl(null)
                .ShowControl();

                foreach (NeededGameState state in neededStateQueue) {
                    if (state.stateId == qe.param2) {
                        neededStateQueue.Remove(state);
                        break;
                    }
                }
                return;
            }

            if (QuestEventHandler.shouldLogQuests) {
                QLog.q("Handle Event", "[" + QuestEventType.getEventNameById(qe.getEventType())
                + "; " + QuestEventType.getSubEventNameById(qe.getEventType(), qe.getEventSubType())
                + "; P2=" + qe.param2 + "; P3=" + qe.param3 + "; P4="
                + (qe.param4 == null ? "null" : "class \"" + qe.param4.GetType().Name + "\""
                + (qe.param4.GetType().FullName == "System.String" // string value has to be included in log
                ? " = " + (string)qe.param4
                : string.Empty)) + "; P5=" + qe.param5 + "; P6=" + qe.param6 + "]");
            }
            
            // The event is queued before the count check, so a Count of 1 means no loop is running
            // and this call must run it.
            questEventQueue.Add(qe);

            // A loop further up the call stack is already draining the queue and will reach this
            // event later.
            if (QuestEventHandler.questEventQueue.Count > 1)
                return;

            // First call: start the loop, process all events
            handlingInProcess++;
            int subeventHash;

			isEventRemoved = false;
			QuestEvent qev = getFirstQuestEvent();

			do
			{
				// First pass: conditions bound to this exact type and subtype.
				subeventHash = qev.getEventSubEvent();

				if (eventsToQuestCondition.ContainsKey(subeventHash) && eventsToQuestCondition[subeventHash] != null) {
					// The list is copied because checkAccomplishment and deleteConditionLink may
					// change the mapping while it is being walked.
					List<int> questConditionList = new List<int>();
					foreach (int templocqn in eventsToQuestCondition[subeventHash])
						questConditionList.Add(templocqn);

					foreach (int qcHash in questConditionList) {
						if (isEventRemoved) // One event can be handled only once: we have call removeLocalQuestEvent from conditions (checkAccomplishment())
							break;

						if (questConditionBlocks.ContainsKey(qcHash)) {
							QCConditionBlock conditionBlock = questConditionBlocks[qcHash];
							if (conditionBlock != null && !conditionBlock.isAccomplishment()) {
                                // If the owning quest is already accomplished, the condition is
                                // marked done and unlinked without being evaluated.
                                if (conditionBlock.questBlock.isAccomplishment()) {
                                    conditionBlock.setAccomplishmentFlag(true);
                                    conditionBlock.deleteConditionLink();
                                } else
									conditionBlock.checkAccomplishment();
							}
						}
					}
				}

				if (!isEventRemoved) {
					// Second pass: conditions bound to subtype 0 of the same type, i.e. to any
					// event of that type. It is skipped once a condition has consumed the event.
					subeventHash = QuestEvent.getEventSubEvent(qev.getEventType(), 0);

					if (eventsToQuestCondition.ContainsKey(subeventHash) && eventsToQuestCondition[subeventHash] != null) {
						List<int> questConditionList = new List<int>();
						foreach (int templocqn in eventsToQuestCondition[subeventHash])
							questConditionList.Add(templocqn);

						foreach (int qcHash in questConditionList) { // Check each connected condition
							if (isEventRemoved) // One event can be handled only once: we have call removeLocalQuestEvent from conditions (checkAccomplishment())
								break;

							if (questConditionBlocks.ContainsKey(qcHash)) // Check if we have this condition
							{
								QCConditionBlock conditionBlock = questConditionBlocks[qcHash];
								if (conditionBlock != null && !conditionBlock.isAccomplishment()) {
                                    if (conditionBlock.questBlock.isAccomplishment()) {
                                        conditionBlock.setAccomplishmentFlag(true);
                                        conditionBlock.deleteConditionLink();
                                    } else
										conditionBlock.checkAccomplishment();
								}
							}
						}
					}
				}

				if (QuestEventHandler.shouldLogQuests) {
					QLog.q("HANDLE EVENT FINISH", "[" + QuestEventType.getEventNameById(qev.getEventType())
					+ "; " + QuestEventType.getSubEventNameById(qev.getEventType(), qev.getEventSubType())
					+ "; P2=" + qev.param2 + "; P3=" + qev.param3 + "; P4=" + (qev.param4 == null ? "null" : "class \""
					+ qev.param4.GetType().Name + "\"") + "; P5=" + qev.param5 + "; P6=" + qev.param6 + "]");
				}

				// Advances the queue, so any events appended during the checks above are handled
				// by this same loop.
				qev = getFirstQuestEventWithRemove(); 
			} while (qev != null);

	        handlingInProcess--;
        }

        /// <summary>
        /// Acts on the front event, which is the one being handled. It drops the parked needed
        /// state for a needed-game-state event, but the event leaves the queue only when the
        /// handleEvent loop advances.
        /// </summary>
        public static void removeLastQuestEvent() { // Remove one first event
            QuestEvent qe = getFirstQuestEvent();

            if ((qe != null) && (qe.getEventType() == QuestEventType.EVENT_SYSTEM_ACTIVITY)
            && (qe.getEventSubType() == QuestEventType.SYSTEM_NEEDED_GAME_STATE)) {
                foreach (NeededGameState state in neededStateQueue) {
                    if (state.stateId == qe.param2) {
                        neededStateQueue.Remove(state);
                        break;
                    }
                }
            }

            // Breaks the condition loops in handleEvent, so the remaining bound conditions do not
            // see this event.
            isEventRemoved = true;
        }

        public static void checkAllAccomplishment() {
            QuestEventHandler.handlingInProcess++;

            // A snapshot, because checks can add or remove entries in questConditionBlocks while
            // they run.
            Dictionary <int, QCConditionBlock> oldConditions = new Dictionary<int, QCConditionBlock>(questConditionBlocks);
            foreach (QCConditionBlock conditionBlock in oldConditions.Values) {
                if (conditionBlock != null && !conditionBlock.isAccomplishment())
					conditionBlock.checkAccomplishment(true);
            }

            QuestEventHandler.handlingInProcess--;
        }

        /// <summary>
        /// Re-checks the conditions that depend on one named condition.
        /// </summary>
        public static void handleCondition(string questName, string conditionName) {
            int conditionHash = getQuestConditionHash(questName, conditionName);
            handleCondition(conditionHash);
        }

        public static void handleCondition(int questConditionHash) {
            // Runs before the depth counter is raised.
            trackQuestCondition(questConditionHash);

			QuestEventHandler.handlingInProcess++; // Start recursion
            if (QuestEventHandler.shouldLogQuests) {
                QCConditionBlock block = getConditionByHash(questConditionHash);
                string questBlockName = block == null || block.questBlock == null ? "null" : block.questBlock.getName();
                string conditionName = block == null ? "null" : block.getName();
                QLog.q("Handle Condition. Time = " + dalbelix.data.GameState.currentServerTime,
                "[" + questConditionHash + "; "
                + questBlockName + "-" + conditionName + "]");
            }

            // Unlike handleEvent, this path has no accomplished-quest shortcut and does not stop
            // on isEventRemoved.
            if (conditionToQuestCondition.ContainsKey(questConditionHash) && conditionToQuestCondition[questConditionHash] != null) {
				List<int> questConditionList = new List<int>();
				foreach (int templocqn in conditionToQuestCondition[questConditionHash])
					questConditionList.Add(templocqn);

				// The list is copied for the same reason as in handleEvent: checks may change the
				// mapping.
				foreach (int qcHash in questConditionList) {
                    if (questConditionBlocks.ContainsKey(qcHash)) { //check if we have this condition
						QCConditionBlock conditionBlock = questConditionBlocks[qcHash];

						if (conditionBlock != null && !conditionBlock.isAccomplishment())
							conditionBlock.checkAccomplishment();
					}
				}
			}

            QuestEventHandler.handlingInProcess--;
        }

        private static void trackQuestCondition(int questConditionHash) {
        }

		/// <summary>
		/// Notifies the conditions that depend on a whole quest by using its nullConditionName key.
		/// </summary>
		public static void handleQuest(string questName) {
            int conditionHash = getQuestConditionHash(questName, nullConditionName);
            handleCondition(conditionHash);
        }

		public static void handleQuest(int questConditionHash) {
            handleCondition(questConditionHash);
        }

		/// <summary>
		/// Finds a quest only through its quest-level condition block, so a quest without that
		/// block returns null.
		/// </summary>
		public static QCQuestBlock getQuestByName(string questName) {
            int qchash = getQuestConditionHash(questName, nullConditionName);
            if (questConditionBlocks.ContainsKey(qchash)) {
				return questConditionBlocks[qchash].questBlock;
            }
            return null;
        }

		public static QCConditionBlock getConditionByHash(int qchash) {
            if (questConditionBlocks.ContainsKey(qchash)) {
                return questConditionBlocks[qchash];
            }
            return null;
        }

		public static QCConditionBlock getConditionByName(string questName, string conditionName) {
            int qchash = getQuestConditionHash(questName, conditionName);
            if (questConditionBlocks.ContainsKey(qchash)) {
                return questConditionBlocks[qchash];
            }
            return null;
        }

        public static void updateQuestsStates()
        {
            // Indexes the server's quest list by QuestId; a duplicate id is logged and the first
            // entry kept.
            Dictionary<int, UserQuest> userQuests = new Dictionary<int, UserQuest>();
            foreach (UserQuest userQuest in data.GameState.userQuestsList) {
                if (userQuests.ContainsKey(userQuest.QuestId)) {
                    synelix.Log.e("Dublicate questId in updateQuestsStates(). QuestId = " + userQuest.QuestId);
                } else {
                    userQuests.Add(userQuest.QuestId, userQuest);
                }
            }
            
            // Quests with server id 0 are skipped. Finished server quests are marked accomplished
            // without running their actions.
            foreach (QCQuestBlock qc in questById.Values) {
                if (qc.getServerQuestId() != 0 && userQuests.ContainsKey(qc.getServerQuestId())
                && UserQuestExt.isQuestFinished(userQuests[qc.getServerQuestId()]))
                    qc.setAccomplishmentWithoutAction();
            }
        }

        public static void reloadQuestsFromFile(Stream fis) {
			// Only these three tables are replaced here; questById, the dependency maps and the
			// queues keep their contents.
			eventsToQuestCondition = new Dictionary<int, List<int>>();
			conditionToQuestCondition = new Dictionary<int, List<int>>();
			questConditionBlocks = new Dictionary<int, QCConditionBlock>();

            allFunctions.Clear();
			initFunctionList();

			// Parsing runs after the tables and the function list are reset.
			QCQuestsParser.parseFile(fis);

            // Server progress is applied before checkAllAccomplishment, so quests the server
            // already finished are marked before any condition is evaluated.
            updateQuestsStates();
			checkAllAccomplishment();
		}

		public static void startSustainedBlock(QCQuestBlock questBlock) {
            currentQuest = questBlock;
            //stop all quests except this one
            for (int i = nonFinishedQuestsQueue.Count - 1; i >= 0; i--) {
				// The loop walks backwards so RemoveAt does not shift entries that have not been
				// visited yet.
				QCQuestBlock qb = nonFinishedQuestsQueue[i];
                // Quests are matched by name, so every entry sharing the sustained quest's name is
                // kept.
                if (qb.getName() != questBlock.getName()) {
                    qb.setAccomplishmentWithoutAction();
                    nonFinishedQuestsQueue.RemoveAt(i);
                }
            }
        }

		public static void stopSustainedBlock(bool questFinished) {
            // An unfinished sustained quest goes back to the non-finished queue.
            if (!questFinished && currentQuest != null)
                nonFinishedQuestsQueue.Add(currentQuest);
            
            currentQuest = null;
            int i = 0;
            while(i < conditionQueue.Count) {
                QCConditionQueueElement clauseElement = conditionQueue[i];
                // An element is removed when it is null or executeElement returns true. Otherwise
                // it stays and i advances; after a removal the next element slides into slot i, so
                // i is not advanced.
                if (clauseElement == null || clauseElement.executeElement())
					conditionQueue.Remove(clauseElement);
                else
                    i++;
            }
        }

        /// <summary>
        /// The event fires at once if the state already holds. Otherwise the request is parked for
        /// checkNeededGameStates.
        /// </summary>
        public static void getNeededGameState(int isWindowOpen, int isMapState, string stateId) {
            if (isNeededGameState(isWindowOpen, isMapState)) {
                QuestHelper.generateQuestEvent(QuestEventType.EVENT_SYSTEM_ACTIVITY, QuestEventType.SYSTEM_NEEDED_GAME_STATE, stateId, null, null, null, null);
            } else {
                neededStateQueue.Add(new NeededGameState(isWindowOpen, isMapState, stateId));
            }
        }

        /// <summary>
        /// Fires an event for every parked state that now holds; the state stays parked until its
        /// event is consumed. The backward walk keeps lower indexes valid if entries are removed
        /// during the loop.
        /// </summary>
        public static void checkNeededGameStates() {
            NeededGameState localState = null;
            for (int i = neededStateQueue.Count - 1; i >= 0; i--) {
                localState = neededStateQueue[i];
                if (isNeededGameState(localState.isWindowOpen, localState.isMapState))
                    QuestHelper.generateQuestEvent(QuestEventType.EVENT_SYSTEM_ACTIVITY, QuestEventType.SYSTEM_NEEDED_GAME_STATE, localState.stateId, null, null, null, null);
            }
        }

        // isWindowOpen == 0 -> no windows; 1 -> any; 2 -> ignore
        // isMapState == 0 -> city; 1 -> map; 2 -> ignore
        public static bool isNeededGameState(int isWindowOpen, int isMapState) {
            // For isWindowOpen 0 or 1, a window counts as open if any control is open or a quest
            // loupe event has been created.
            bool haveOpenedWindows = false;
            if (isWindowOpen == 2) {
                haveOpenedWindows = true;
            } else {
                if (dalbelix.components.ControlManager.isAnyControlOpened())
                    haveOpenedWindows = true;
                if (QuestHelper.isCreatedQuestLoupeEvent)
                    haveOpenedWindows = true;

                // For isWindowOpen 0 the result is inverted, so it holds only when nothing is
                // open. Any value other than 0 or 2 behaves like 1.
                if (isWindowOpen == 0) haveOpenedWindows = !haveOpenedWindows;
            }

            // The mode checks use "not equal": 0 passes in any mode except Map, and 1 in any mode
            // except City. Values above 2 never pass. Example: (0, 0) in City mode with a control
            // open gives false.
            if ((isMapState == 0 && GameController.CurrentMode != GameMode.Map)
            || (isMapState == 1 && GameController.CurrentMode != GameMode.City)
            || (isMapState == 2)) {
                if (haveOpenedWindows)
                    return true; // All conditions are OK
            }
            return false;
        }
	}
}
