// Replacement for the SMC runtime's state base class and its two errors (see FSMContext.cs): a
// generated state is known by its name and its number.
using System;

namespace statemap
{
	[Serializable]
	public abstract class State
	{
		private readonly string _name;
		private readonly int _id;

		protected State(string name, int id)
		{
			_name = name;
			_id = id;
		}

		public string Name
		{
			get { return _name; }
		}

		public int Id
		{
			get { return _id; }
		}

		public override string ToString()
		{
			return _name;
		}
	}

	/// <summary>
	/// Raised when the current state is read while a transition has cleared it.
	/// </summary>
	public class StateUndefinedException : Exception
	{
		public StateUndefinedException(string message) : base(message ?? "state is undefined")
		{
		}
	}

	/// <summary>
	/// Raised when the current state defines no handler for the transition that was called.
	/// </summary>
	public class TransitionUndefinedException : Exception
	{
		public TransitionUndefinedException(string message) : base(message)
		{
		}
	}
}
