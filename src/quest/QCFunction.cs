/*
 * Turns a quest script call such as name(p1, p2) into an executable action. The lower-cased name
 * resolves through QuestEventHandler.allFunctions to an id, and unknown names become None, which
 * does nothing. Each of up to ten parameter slots holds either a literal (string, bool or float)
 * or an event reference of the form [event;subevent;Pn] that is read from a bound QuestEvent.
 * setQuestEvent binds that event, useFunction dispatches on the id to QuestHelper and UI calls,
 * and the bound event is cleared after every use.
 */
using System;
using System.Text.RegularExpressions;
using dalbelix.communication;
using dalbelix.communication.action;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.payment;
using dalbelix.integration;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.quest
{
	public class QCFunction
	{
		/// <summary>
		/// Fixed number of parameter slots; a call with more than ten parameters overruns the
		/// arrays during parsing.
		/// </summary>
		public static int maxNumParams = 10;

	    internal string functionName;
		internal int functionId;
		/// <summary>
		/// Parallel to eventParams: for each slot index, at most one of the two arrays holds a
		/// value, and the other holds null.
		/// </summary>
		internal object[] prms = new object[maxNumParams];
		internal EventParams[] eventParams = new EventParams[maxNumParams];

		private QCQuestBlock questBlock;
		private QCConditionBlock conditionBlock;
		private bool inSubDo;
		/// <summary>
		/// Event bound by setQuestEvent; it is read by getFunctionParam and reset at the end of
		/// useFunction.
		/// </summary>
		private QuestEvent qEvent;

        /// <summary>
        /// Group 1 is the name, and group 2 greedily takes everything up to the last ')'; for
        /// example, foo( 1, "a" ) gives name foo and parameters " 1, "a" ".
        /// </summary>
        private readonly static Regex funcNameParamsPattern = new Regex(@"([a-zA-Z]\w*)\s*[(]([\S\s]*)[)]");
        /// <summary>
        /// Matches one leading parameter, which can be an event reference, a quoted string without
        /// inner quotes, a run of digits, dots and minus signs, or true/false in all-lower or
        /// all-upper case. Group 2 is the remaining text after an optional comma.
        /// </summary>
        private readonly static Regex firstParamPattern = new Regex(@"\s*((?:\[\s*\S+\s*;\s*\S*\s*;\s*[Pp]+\d+\s*\])|(?:""[^""]*"")|(?:[-.\d]+)|true|false|TRUE|FALSE)\s*,?\s*([\S\s]*)\s*");
        private readonly static Regex stringValuePattern = new Regex(@"\s*""([^""]*)""\s*");
        /// <summary>
        /// Group 1 is the event abbreviation, group 2 the optional sub-event abbreviation, and
        /// group 4 the numeric field selector after one or more P letters.
        /// </summary>
        private readonly static Regex eventValuePattern = new Regex(@"\s*\[\s*(\S+)\s*;\s*(\S*)\s*;\s*([Pp]+(\d+))\s*\]\s*");
        private readonly static Regex booleanValuePattern = new Regex(@"(?i)\s*(true|false)\s*");

		public QCFunction(string functionName, object[] prms, EventParams[] eventParams, QCQuestBlock questBlock, QCConditionBlock conditionBlock, bool inSubDo)
		{
			this.functionName = functionName.ToLower();
			if (!QuestEventHandler.allFunctions.ContainsKey(this.functionName))
            {
                Debug.Log("[Error] Cant find function with name = " + this.functionName);
			}

            if (!QuestEventHandler.allFunctions.ContainsKey(this.functionName)) {
				Debug.LogError("[QUEST ENGINE] Function doesnt exist :" + this.functionName + " " + questBlock.getName() + " " + conditionBlock.getName());
			}
			
			// Unknown names map to QuestFunction.None, so useFunction returns at once for them.
			this.functionId = QuestEventHandler.allFunctions.ContainsKey(this.functionName) ? QuestEventHandler.allFunctions[this.functionName] : (int)QuestConstants.QuestFunction.None;
			this.prms = prms;
			this.eventParams = eventParams;
			this.questBlock = questBlock;
			this.conditionBlock = conditionBlock;
			this.inSubDo = inSubDo;
			this.qEvent = null;
		}

		/// <summary>
		/// The event is kept only if at least one slot is event-bound; otherwise qEvent is left as
		/// it was.
		/// </summary>
		public virtual void setQuestEvent(QuestEvent value)
		{
			bool hasEventParams = false;
			for (int i = 0; i < maxNumParams && !hasEventParams; i++)
			{
				if (eventParams[i] != null)
				{
					hasEventParams = true;
				}
			}

			if (hasEventParams)
			{
				qEvent = value;
			}
		}

		public virtual void useFunction()
        {
		    string str, str2, target, text2;
            int darknessType;
		    bool needDarkness;
		    int arrowType;
            string nameFront;
		    Vector2 tileIndexes;
		    bool closeWindow;
		    string sTcname;
            string buttonText;
            int userQuestId;
		    string sParamScroller;
		    string sObjectSID;

            // Parameter indexes passed to getFunctionParam and hasFunctionParam below are 1-based.
            switch ((QuestConstants.QuestFunction)functionId)
			{
				case QuestConstants.QuestFunction.None:
					return;

				case QuestConstants.QuestFunction.SetTutorialFinished:
                    #region
					// The tutorial-completion requests, promo fetch and daily-quest fetch run only
					// while the tutorial is not yet finished.
					if (!QuestHelper.isTutorialFinished())
					{
						WrapperHelper.wrapperRequest(28);
						TrackingHelper.sendWebGLLoadingStatistics(7);
						TrackingHelper.trackEvent(8, null, null);

						PaymentHelper.getPromo();
						UserDailyQuestHelper.getUserDailyQuests(1, true);
					}
                    #endregion
					break;

				case QuestConstants.QuestFunction.MoveViewportToObjectByName:
                    #region
					target = Convertions.objectToString(getFunctionParam(1));
					QuestHelper.moveViewPortToObjectByName(target);
                    #endregion
					break;

				case QuestConstants.QuestFunction.MoveViewportToTile:
                    #region
					tileIndexes = new Vector2(Convertions.objectToFloat(getFunctionParam(1)), Convertions.objectToFloat(getFunctionParam(2)));
					QuestHelper.moveViewPortToTile(tileIndexes);
                    #endregion
					break;

				case QuestConstants.QuestFunction.OpenAssistantBigWindow:
                    #region
				    // Parameter 4 chooses the button label, CLOSE when true and NEXT otherwise,
				    // and is passed on as the close flag.
				    closeWindow = Convertions.objectToBoolean(getFunctionParam(4));
					buttonText = closeWindow ? Localization.Get("CLOSE") : Localization.Get("NEXT");
				    nameFront = Convertions.objectToString(getFunctionParam(1));
					text2 = Convertions.objectToString(getFunctionParam(2));
					str2 = Convertions.objectToString(getFunctionParam(3));
					Controls.get<AssistantBigControl>(null).SetOneButtonParams(nameFront, buttonText, str2, text2, closeWindow, true).ShowControl();
                    #endregion
					break;

				case QuestConstants.QuestFunction.AddArrowToObjectByName:
                    #region
					arrowType = Convertions.objectToInt(getFunctionParam(1));
					target = Convertions.objectToString(getFunctionParam(2));
					// An omitted parameter 3 defaults to darkness type 0.
					darknessType = hasFunctionParam(3) ? Convertions.objectToInt(getFunctionParam(3)) : 0;
					QuestHelper.addArrowToMapObjectByName(target, arrowType, darknessType);
                    #endregion
					break;

				case QuestConstants.QuestFunction.AddArrowToTile:
                    #region
					tileIndexes = new Vector2(Convertions.objectToInt(getFunctionParam(2)), Convertions.objectToInt(getFunctionParam(3)));
                    arrowType = Convertions.objectToInt(getFunctionParam(1));
                    darknessType = hasFunctionParam(4) ? Convertions.objectToInt(getFunctionParam(4)) : 0;
                    #endregion
					break;

				case QuestConstants.QuestFunction.AddArrowToUIObjectBySid:
                    #region
					text2 = Convertions.objectToString(getFunctionParam(2));
				    str = Convertions.objectToString(getFunctionParam(3));
					arrowType = Convertions.objectToInt(getFunctionParam(1));
					darknessType = hasFunctionParam(4) ? Convertions.objectToInt(getFunctionParam(4)) : 0;
				    nameFront = hasFunctionParam(5) ? Convertions.objectToString(getFunctionParam(5)) : null;
					// The darkness shows unless parameter 6 says otherwise.
					needDarkness = hasFunctionParam(6) ? Convertions.objectToBoolean(getFunctionParam(6)) : true;
					QuestHelper.addArrowToUIObjectBySID(text2, str, arrowType, darknessType, nameFront, needDarkness);
                    #endregion
					break;

				case QuestConstants.QuestFunction.DeleteArrowFromObjectByName:
                    #region
					target = Convertions.objectToString(getFunctionParam(1));
					QuestHelper.deleteArrowFromMapObjectByName(target);
                    #endregion
					break;

				case QuestConstants.QuestFunction.OpenWindowByName:
                    #region
					text2 = Convertions.objectToString(getFunctionParam(1));
					QuestHelper.openWindowByName(text2);
                    #endregion
					break;

				case QuestConstants.QuestFunction.CloseWindowByName:
                    #region
					text2 = Convertions.objectToString(getFunctionParam(1));
					QuestHelper.closeWindowByName(text2);
                    #endregion
					break;

				case QuestConstants.QuestFunction.TakeServerQuestAward:
                    #region
					userQuestId = Convertions.objectToInt(getFunctionParam(1));
					Action_WRAPPER_QUEST_GET_REWARD.create(userQuestId);
                    #endregion
					break;

				case QuestConstants.QuestFunction.SetCurrentObjectInSlider:
                    #region
					sObjectSID = Convertions.objectToString(getFunctionParam(1));
				    str2 = Convertions.objectToString(getFunctionParam(2));
					str = Convertions.objectToString(getFunctionParam(3));
					QuestHelper.scrollSliderToElement(sObjectSID, str2, str);
                    #endregion
					break;

				case QuestConstants.QuestFunction.BlockMapObjectByName:
                    #region
					target = Convertions.objectToString(getFunctionParam(1));
					QuestHelper.blockObject(target);
                    #endregion
					break;

				case QuestConstants.QuestFunction.BlockControlBySid:
                    #region
					sObjectSID = Convertions.objectToString(getFunctionParam(1));
				    str2 = Convertions.objectToString(getFunctionParam(2));
					QuestHelper.blockControl(sObjectSID, str2);
                    #endregion
					break;

				case QuestConstants.QuestFunction.BlockAllMapObjects:
                    #region
					QuestHelper.blockAllMapObjects();
                    #endregion
					break;

				case QuestConstants.QuestFunction.BlockAllControls:
                    #region
					QuestHelper.blockAllControls();
                    #endregion
					break;

				case QuestConstants.QuestFunction.UnblockMapObjectByName:
                    #region
					target = Convertions.objectToString(getFunctionParam(1));
					QuestHelper.unBlockObject(target);
                    #endregion
					break;

				case QuestConstants.QuestFunction.UnblockControlBySID:
                    #region
					sObjectSID = Convertions.objectToString(getFunctionParam(1));
				    str2 = Convertions.objectToString(getFunctionParam(2));
					QuestHelper.unBlockControl(sObjectSID, str2);
					// Unblocking AssistantBig also unblocks its ColliderBG element.
					if (sObjectSID == "AssistantBig")
					{
						QuestHelper.unBlockControl(sObjectSID, "ColliderBG");
					}
                    #endregion
					break;

				case QuestConstants.QuestFunction.UnblockAllMapObjects:
                    #region
					QuestHelper.unBlockAllMapObjects();
                    #endregion
					break;

				case QuestConstants.QuestFunction.UnblockAllControls:
                    #region
					QuestHelper.unblockAllControls();
                    #endregion
					break;

				case QuestConstants.QuestFunction.DeleteArrowFromUIObjectBySID:
                    #region
					QuestHelper.deleteArrowFromUIObject();
                    #endregion
					break;

				case QuestConstants.QuestFunction.AddArrowToUIObjectOfScroll:
                    #region
					text2 = Convertions.objectToString(getFunctionParam(2));
					sParamScroller = Convertions.objectToString(getFunctionParam(3));
					str = Convertions.objectToString(getFunctionParam(4));
					sTcname = Convertions.objectToString((getFunctionParam(5)));
					arrowType = Convertions.objectToInt(getFunctionParam(1));
					darknessType = hasFunctionParam(6) ? Convertions.objectToInt(getFunctionParam(6)) : 0;
					nameFront = hasFunctionParam(7) ? Convertions.objectToString(getFunctionParam(7)) : null;
					QuestHelper.addArrowToUIObjectOnScrollerBySID(text2, sParamScroller, str, sTcname, arrowType, darknessType, nameFront);
                    #endregion
					break;

				case QuestConstants.QuestFunction.DeleteArrowFromUIObjectOfScroll:
                    #region
					text2 = Convertions.objectToString(getFunctionParam(1));
					sParamScroller = Convertions.objectToString(getFunctionParam(2));
					QuestHelper.deleteArrowFromScroller(text2, sParamScroller);
                    #endregion
					break;

				case QuestConstants.QuestFunction.DeleteAllControlArrows:
                    #region
					QuestHelper.deleteArrowFromUIObject();
                    #endregion
					break;

				case QuestConstants.QuestFunction.MoveViewportToTutorialField:
                    #region
					QuestHelper.moveViewportToTutorialField();
                    #endregion
					break;

				case QuestConstants.QuestFunction.StartSustainedBlock:
                    #region
					QuestEventHandler.startSustainedBlock(questBlock);
                    #endregion
					break;

				case QuestConstants.QuestFunction.StopSustainedBlock:
                    #region
					// The stop is passed true only when the owning block carries the end flag and
					// this function is not a sub-do function.
					QuestEventHandler.stopSustainedBlock((conditionBlock.getEndFlag() && !(inSubDo)));
                    #endregion
					break;

				case QuestConstants.QuestFunction.SaveQuestState:
                    #region
					// Sends the quest's server id as text with wrapper request 714.
					WrapperHelper.wrapperRequest(714, questBlock.getServerQuestId().ToString());
                    #endregion
					break;

				case QuestConstants.QuestFunction.OpenAssistantBigWindowOnTop:
                    #region
					closeWindow = Convertions.objectToBoolean(getFunctionParam(4));
					buttonText = closeWindow ? Localization.Get("CLOSE") : Localization.Get("NEXT");
				    nameFront = Convertions.objectToString(getFunctionParam(1));
					text2 = Convertions.objectToString(getFunctionParam(2));
					str2 = Convertions.objectToString(getFunctionParam(3));
					// The same as OpenAssistantBigWindow, except that the final argument is false
					// instead of true.
					Controls.get<AssistantBigControl>(null).SetOneButtonParams(nameFront, buttonText, str2, text2, closeWindow, false).ShowControl();
                    #endregion
					break;

				case QuestConstants.QuestFunction.GetNeedGameState:
                    #region
					int state = Convertions.objectToInt(getFunctionParam(1));
					int param2 = Convertions.objectToInt(getFunctionParam(2));
					string param3 = Convertions.objectToString(getFunctionParam(3));
					QuestEventHandler.getNeededGameState(state, param2, param3);
                    #endregion
					break;

				case QuestConstants.QuestFunction.CloseVisibleStackControls:
                    #region
					QuestHelper.hideAllVisibleStackControls();
                    #endregion
					break;

				case QuestConstants.QuestFunction.ResetScrollPositionToBottom:
                    #region
					sObjectSID = Convertions.objectToString(getFunctionParam(1));
					str2 = Convertions.objectToString(getFunctionParam(2));
					QuestHelper.ResetScrollPosition(sObjectSID, str2, false);
                    #endregion
					break;

				case QuestConstants.QuestFunction.ResetScrollPositionToTop:
                    #region
					sObjectSID = Convertions.objectToString(getFunctionParam(1));
					str2 = Convertions.objectToString(getFunctionParam(2));
					QuestHelper.ResetScrollPosition(sObjectSID, str2, true);
                    #endregion
					break;

                default:
					break;
			}

			// Dropping the event keeps a later call without setQuestEvent from reading stale
			// values.
			if (qEvent != null) {
				qEvent = null;
			}
		}

		public virtual bool hasFunctionParam(int index)
		{
		    // Valid indexes run from 1 to maxNumParams. A slot counts as present if it is
		    // event-bound even when no event is bound yet.
		    return eventParams[index - 1] != null || prms[index - 1] != null;
		}

		/// <summary>
		/// A literal slot returns its stored value. An event-bound slot reads the bound event only
		/// if its event/sub-event pair matches the reference, with selector 1 giving the sub-type
		/// and 2 to 6 giving param2 to param6; otherwise the result is null.
		/// </summary>
		public virtual object getFunctionParam(int index)
		{
		    if (eventParams[index - 1] == null)
		    {
		        return prms[index - 1];
		    }

		    if (qEvent != null && qEvent.getEventSubEvent() == QuestEvent.getEventSubEvent(eventParams[index - 1].getParam(0), eventParams[index - 1].getParam(1)))
		    {
		        switch (eventParams[index - 1].getParam(2))
		        {
		            case 1:
		                return qEvent.getEventSubType();
		            case 2:
		                return qEvent.param2;
		            case 3:
		                return qEvent.param3;
		            case 4:
		                return qEvent.param4;
		            case 5:
		                return qEvent.param5;
		            case 6:
		                return qEvent.param6;
		        }
		    }

		    return null;
		}

		public virtual object[] getParams()
		{
			return prms;
		}

		public virtual void setParams(object[] value)
		{
			prms = value;
		}

		public virtual EventParams[] getEventParams()
		{
			return eventParams;
		}

		public virtual void setEventParams(EventParams[] value)
		{
			eventParams = value;
		}

		public virtual void setFunctionId(int value)
		{
			functionId = value;
		}

		/// <summary>
		/// Text with no '(' becomes a name with no parameters. Otherwise parameters are consumed
		/// one at a time from the front until a match fails or nothing remains. For example, f(1,
		/// "Shop", [A;B;P2]) yields 1f in slot 0, "Shop" in slot 1, and an event reference with
		/// selector 2 in slot 2.
		/// </summary>
		public static QCFunction parseString(string str, QCQuestBlock questBlock, QCConditionBlock conditionBlock, bool inSubDo = false)
		{
			object[] prms = new object[maxNumParams];
			EventParams[] eventParams = new EventParams[maxNumParams];
			string funcName = string.Empty;
			string buffer = str.Substring(0);
			buffer = buffer.Trim();

			if (buffer.IndexOf("(") != -1) {
				Match mFuncNameAndParams = funcNameParamsPattern.Match(buffer);
				if (mFuncNameAndParams.Success) {
					funcName = mFuncNameAndParams.Groups[1].Value;
					if (mFuncNameAndParams.Groups.Count >= 2) {
						buffer = mFuncNameAndParams.Groups[2].Value.Trim();

						Match mParam;
						string prmStr;
						int i = 0;
						do {
							mParam = firstParamPattern.Match(buffer);
							if (mParam.Success) {
								prmStr = mParam.Groups[1].Value;
								buffer = mParam.Groups[2].Value;
								prmStr.Trim();

								Match mEventValue = eventValuePattern.Match(prmStr);
								if (mEventValue.Success) {
									// Event and sub-event abbreviations are turned into ids by
									// QuestEventType, and the digits after P become the field
									// selector used by getFunctionParam.
									eventParams[i] = EventParams.Create(QuestEventType.getEventIdByAbbr(mEventValue.Groups[1].Value), 
										QuestEventType.getSubEventIdByAbbr(mEventValue.Groups[2].Value), Convert.ToInt32(mEventValue.Groups[4].Value));
									prms[i] = null;
								} else {
									mEventValue = stringValuePattern.Match(prmStr);
									if (mEventValue.Success) {
										// The quotes are stripped, so only the inner text is
										// stored.
										prms[i] = mEventValue.Groups[1].Value;
									} else {
										mEventValue = booleanValuePattern.Match(prmStr);
										if (mEventValue.Success) {
											prms[i] = Convert.ToBoolean(mEventValue.Groups[1].Value);
										} else {
											// Any remaining numeric parameter is stored as a float
											// through Convert.ToSingle, which uses the current
											// culture; text such as "-" alone throws
											// FormatException.
											prms[i] = Convert.ToSingle(prmStr);
										}
									}

									eventParams[i] = null;
								}

								// The slot advances only on a successful match, so the slot
								// numbers follow the parameter positions.
								++i;
							}

						} while (mParam.Success && buffer != null && buffer != string.Empty);
					}
				}
			} else {
				funcName = buffer;
			}

			QCFunction func = new QCFunction(funcName, prms, eventParams, questBlock, conditionBlock, inSubDo);

			return func;
		}
	}

}
