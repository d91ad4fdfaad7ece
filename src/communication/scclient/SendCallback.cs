/*
 * Reports a sent ScClientEvent with its socket, type, ECName and any ScError.
 */
namespace dalbelix.communication.scclient {
	public delegate void SendCallback(ScSocket scSocket, ScType scType, string ECName, ScClientEvent scEvent, ScError error);
}
