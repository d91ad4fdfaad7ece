// Replacement for the SMC (State Machine Compiler) runtime, outside code that generated state machines
// (src/communication/MyConnContext.cs) are built on: the context that holds the current state, the
// state being left during a transition, and the name of the transition under way.
using System;

namespace statemap
{
	[Serializable]
	public abstract class FSMContext
	{
		protected State state_;
		protected State previousState_;
		protected string transition_;

		protected FSMContext(State initialState)
		{
			state_ = initialState;
			previousState_ = null;
			transition_ = string.Empty;
		}

		public abstract void EnterStartState();

		/// <summary>
		/// Between ClearState and the next SetState there is no current state.
		/// </summary>
		public bool InTransition
		{
			get { return state_ == null; }
		}

		/// <summary>
		/// The state left by the last ClearState; null before the first transition.
		/// </summary>
		public State PreviousState
		{
			get { return previousState_; }
		}

		public void SetState(State state)
		{
			state_ = state;
		}

		public void ClearState()
		{
			previousState_ = state_;
			state_ = null;
		}

		public string GetTransition()
		{
			return transition_;
		}
	}
}
