// Replacement for BestHTTP's zlib GZipStream helpers that the game calls (CompressBuffer,
// UncompressBuffer): whole-buffer GZip compression, handed on to .NET's System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace BestHTTP.Decompression.Zlib
{
	public class GZipStream
	{
		public static byte[] CompressBuffer(byte[] b)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(output, CompressionLevel.Optimal, true))
					gzip.Write(b, 0, b.Length);
				return output.ToArray();
			}
		}

		public static byte[] UncompressBuffer(byte[] compressed)
		{
			using (MemoryStream input = new MemoryStream(compressed))
			using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(input, CompressionMode.Decompress))
			using (MemoryStream output = new MemoryStream())
			{
				gzip.CopyTo(output);
				return output.ToArray();
			}
		}
	}
}
