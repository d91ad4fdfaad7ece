/*
 * Enable lifecycle hooks, each enter or leave preceded by a "will" notification.
 */
namespace dalbelix.controllers {
	public interface Controller {
		void willEnterEnabledState();
		void enterEnabledState();
		void willLeaveEnabledState();
		void leaveEnabledState();
	}
}
