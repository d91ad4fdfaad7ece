/*
 * Reconnect attempt policy; setMaxAttempts returns the strategy, so calls can chain.
 */
namespace dalbelix.communication {
	public interface ReconnectStrategy {
		ReconnectStrategy setMaxAttempts(int attempts);
		void Reset ();
		void setAttemptsMade(int count);
		bool canTryConnect();
		int getReconnectInterval();
	}
}
