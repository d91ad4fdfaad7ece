namespace dalbelix.communication.scclient {
	/// <summary>
	/// A clock that tells the current Unix time in seconds, as one server sees it.
	/// </summary>
	public interface ITimeStamp {
		double getUnixTimestamp();
	}
}
