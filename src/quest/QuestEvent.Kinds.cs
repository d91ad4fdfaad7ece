namespace dalbelix.quest {
	/// <summary>
	/// Event kinds the UI reports, as QuestEventType numbers: a window shown or closed, a tap on a
	/// control by its SID.
	/// </summary>
	public partial class QuestEvent {
		public enum EventType {
			GuiAction = QuestEventType.EVENT_USER_TAP,
			WindowAction = QuestEventType.EVENT_USER_WINDOW_ACTIONS
		}

		public enum GUIActionEventSubtype {
			Click = QuestEventType.USER_TAP_TO_UI_BY_SID
		}

		public enum WindowActionEventSubtype {
			Show = QuestEventType.USER_WINDOW_SHOW,
			Hide = QuestEventType.USER_WINDOW_CLOSE
		}
	}
}
