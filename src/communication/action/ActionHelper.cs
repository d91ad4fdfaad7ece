using synelix;
using com.synelix.json;
using dalbelix.communication;
using dalbelix.communication.response;
using System;
using System.Collections.Generic;

namespace dalbelix.communication.action
{
	/// <summary>
	/// Static helpers that match server replies and event status updates to active actions. A
	/// status for an event id no action holds yet is kept in missingEvents.
	/// </summary>
	public class ActionHelper {

		// ##################################################################
        // @return boolean flag that true if the request is converted to an action
		// ##################################################################
		public static bool processActionsJsoResponse( int executedWrapperId, JSONObject jso, int requestKey )  {
            bool actionCreated = false;

			// Only when requests are pending for this wrapper is the reply matched to an action;
			// otherwise nothing is created and false is returned.
			if( ActionCollection.getActiveRequestsCountForWrapperId( executedWrapperId ) > 0  ) {
				AbstractAction action = getActionByRequestKey( requestKey );
				
                //if we cant find an action here for the requestKey it has be already timeouted or removed
                if (action != null) {
                    actionCreated = true;
                    bool eventIdCreated = false;
                    Log.d("ActionHelper", "processActionsJsoResponse executedWrapperId: " + executedWrapperId + " jso: " + (jso != null ? jso.ToString() : "null"));
                    try {
                        // If onPostExecuted or setEventId throws, eventIdCreated stays false, yet
                        // the method still returns true because the action was found.
                        eventIdCreated = action.setEventId(action.onPostExecuted(jso));
                    }
                    catch (Exception e) {
                        Log.e("ActionHelper", "processActionsJsoResponse executedWrapperId: " + executedWrapperId + " jso: " + (jso != null ? jso.ToString() : "null"), e);
                    }
                    if (eventIdCreated)  {
						Log.d( "ActionHelper", "got event_id");
                        int eid = action.getEventId();
						// A status that arrived before this action had its event id is applied
						// now.
						if( ActionCollection.missingEvents.ContainsKey(eid)  ) {
							ServerEventStatus missingEventStatus = ActionCollection.missingEvents[eid];
                            Log.d("ActionHelper", "missingEvents has record for eventId: " + eid);
                            processEventStatusChanged(eid, missingEventStatus);
						}
					}
				 }
            }


            // Only wrapper ids below 2000 are logged when no action was made from them.
            if (executedWrapperId < 2000 && !actionCreated)
            {
                Log.w("ActionHelper", "wrapper event is not converted to Action!!! processActionsJsoResponse executedWrapperId: " + executedWrapperId + " jso: " + (jso != null ? jso.ToString() : "null"));
            }

            return actionCreated;
		}
		
		/// <summary>
		/// Returns the first active action whose RequestKey matches, or null if none does.
		/// </summary>
		public  static AbstractAction getActionByRequestKey( int requestKey ) { 
			AbstractAction action = null; 
			
			foreach( var val in ActionCollection.activeActions ) {
				if(( val as AbstractAction ).RequestKey == requestKey ) {
					action = ( val as AbstractAction );
					break;
				}
			}//end of foreach
			return action;
		}
		
		
		
		// ##################################################################
		// when EventServer returns with event status change informing.
		// ##################################################################
		public static void processEventStatusChanged( int eventId, ServerEventStatus newStatus ) {
            bool hasAction = false;
			
			// Returning here also skips the save below, so a status that arrives while no action
			// is active is not kept in missingEvents.
			if( ActionCollection.activeActions.Count < 1 ) {
				return;
			}
			
			// The loop runs over a copy so that finishing or failing an action can change
			// activeActions without breaking the iteration.
			List<AbstractAction> copy = new List<AbstractAction>();
			
			//copy items
			foreach( var action in ActionCollection.activeActions ) {
				copy.Add(action as AbstractAction);
			}
			
			// go for every event which user could have
			foreach( var action in copy ) {

                if ( action.getEventId() == eventId )
                {
                    hasAction = true;
                    if (newStatus == ServerEventStatus.STATUS_FINISHED)
                    {
                        synelix.Log.d("ActionHelper", "1. before processEventFinished(). processEventStatusChanged eventId: " + eventId + " newStatus: " + newStatus);
                        action.processEventFinished();
                    }
                    else if (newStatus == ServerEventStatus.STATUS_FAILED)
                    {
                        synelix.Log.d("ActionHelper", "2. before processEventFailed(). processEventStatusChanged eventId: " + eventId + " newStatus: " + newStatus);
                        // -4 marks a failure reported by the server; -5 below marks any status not
                        // handled here.
                        action.processEventFailed(-4);
                    }
                    else if (newStatus == ServerEventStatus.STATUS_NEW)
                    {
                        //no need an update here. Event Server created a new event.
                        //just the first time user start an event. from duplicateef session or...
                        synelix.Log.w("ActionHelper", "missing clause!!! processEventStatusChanged eventId: " + eventId + " newStatus: " + newStatus);
                    }
                    else
                    {
                        synelix.Log.d("ActionHelper", "3. before processEventFailed(). processEventStatusChanged eventId: " + eventId + " newStatus: " + newStatus);
                        action.processEventFailed(-5);
                    }
                }
			}//end of foreach
			
			
			//no events found to match (yet)
			//just save it for later usage (keep it in missingEvents. It should come async response form to the client any time.)
			if(!hasAction){
				// Only the latest status is kept per event id; a repeat for the same id replaces
				// the stored one.
				if( !ActionCollection.missingEvents.ContainsKey(eventId) ) {
                    ActionCollection.missingEvents.Add(eventId, newStatus);
                    synelix.Log.d( "ActionHelper", "activeActions doesnot know about eventId: " + eventId + ". Added to missingEvents");
                }else{
					//its a  weird situation. why missingEvents already have the record?
					//fix for overwrite again
					ActionCollection.missingEvents[eventId] = newStatus;
					synelix.Log.w( "ActionHelper", "activeActions doesnot know about eventId: " + eventId + ". But missingEvents already knows about this!");
				}
			}
			
		}
	}
}
