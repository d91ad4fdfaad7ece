using System.Text;
using BestHTTP.Decompression.Zlib;
using Xunit;

namespace Game.Tests.Plugins
{
	public class ZlibTests
	{
		/// <summary>
		/// A map layer as MapMP writes it (CompressBuffer) and MyConn reads it back (UncompressBuffer).
		/// </summary>
		[Fact]
		public void MapLayerCompressedAndRestored()
		{
			byte[] layer = Encoding.UTF8.GetBytes(new string('x', 4000) + "layer0");

			byte[] packed = GZipStream.CompressBuffer(layer);

			Assert.True(packed.Length < layer.Length);
			Assert.Equal(new byte[] { 0x1f, 0x8b }, new[] { packed[0], packed[1] });
			Assert.Equal(layer, GZipStream.UncompressBuffer(packed));
		}
	}
}
