using System.IO;
using System.IO.Compression;
using System.Text;

namespace RentaRo.XmlBlob.ZetaCompressionLibrary
{
	// Deflate-compressed blobs; text inside is UTF-8.
	public static class CompressionHelper
	{
		public static byte[] DecompressBytes(byte[] input)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (DeflateStream deflate = new DeflateStream(new MemoryStream(input), CompressionMode.Decompress))
				{
					deflate.CopyTo(output);
				}
				return output.ToArray();
			}
		}

		public static string DecompressString(byte[] input)
		{
			return Encoding.UTF8.GetString(DecompressBytes(input));
		}
	}
}
