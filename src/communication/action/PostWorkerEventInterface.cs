/*
 * Event contracts for tracking processing; the post-worker variant adds a wrapper id, an
 * int-returning JSON result handler, and a bool-returning setter for the event id.
 */
using com.synelix.json;

namespace dalbelix.communication.action {
	/**
 	* Простое событие, несуящее только id
 	*/
	public interface EventProcessingInterface {
		void processEventFailed(int errorCode);
		void processEventFinished();
		int getEventId();
	}

	public interface PostWorkerEventInterface : EventProcessingInterface {
		int getWrapperId();
		int onPostExecuted(JSONObject jso);
		bool setEventId(int eventId);
	}
}
