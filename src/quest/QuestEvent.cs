/*
 * Holds one quest event: an int type and subtype, plus five loosely typed parameters. The
 * constructor folds type and subtype into one key, 1000 × type + subtype, and stores it once; type
 * 3 with subtype 42 gives 3042.
 */
namespace dalbelix.quest {
	using UnityEngine;
	
	public partial class QuestEvent {
		private int eventType;
		private int eventSubType;
		private int eventSubEvent;
		internal string param2;
		internal string param3;
		internal object param4;
		internal string param5;
		internal string param6;
		
		public QuestEvent(int eventType, int eventSubType, string param2, string param3, object param4, string param5, string param6) {
			this.eventType = eventType;
			this.eventSubType = eventSubType;
			this.eventSubEvent = QuestEvent.getEventSubEvent(this.eventType, this.eventSubType);
			
			this.param2 = param2;
			this.param3 = param3;
			this.param4 = param4;
			this.param5 = param5;
			this.param6 = param6;
		}
		
		/// <summary>
		/// A subtype of 1000 or more spills into the next type, so (1, 1500) and (2, 500) both give
		/// 2500.
		/// </summary>
		public static int getEventSubEvent(int eventType, int eventSubType) {
			return 1000 * eventType + eventSubType;
		}
		
		public virtual int getEventSubEvent() {
			return eventSubEvent;
		}
		
		public virtual int getEventType() {
			return eventType;
		}
		
		public virtual int getEventSubType() {
			return eventSubType;
		}
	}
}
