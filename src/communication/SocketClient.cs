/*
 * GetUrl receives a callback and hands it the URL, so the URL may be supplied later.
 */
using dalbelix.animation.bin;
using dalbelix.communication.scclient;

namespace dalbelix.communication {
	public delegate void GetUrlCb(string url);
	public delegate void GetUrl(GetUrlCb cb);
}
