/*
 * Typed handler receiving an ScType, CEName, decoded data and the socket.
 */
namespace dalbelix.communication.scclient {
	public delegate void Listener<T>(ScType scType, string CEName, T data, ScSocket scSocket);
}
