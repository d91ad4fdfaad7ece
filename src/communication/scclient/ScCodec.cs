/*
 * Codec over buffer type T: Use loads data, Decode and read extract values, Encode builds outgoing
 * client events.
 */
using System.Collections.Generic;
using systemex.buffer;

namespace dalbelix.communication.scclient {
	public interface ScCodec<T> {
		ScServerEvent Decode(int offset);
		T Encode<D> (ScClientEvent scEvent, D data);
		bool hasEncoder<D>();
		void Use(T Data);
		D read<D>();
		ScError handle(ScType scType, ScSocket scSocket);

		HashSet<int> GetListenersWithDecoders();
		
		ScEmitter getScEmitter();
	}	
}
