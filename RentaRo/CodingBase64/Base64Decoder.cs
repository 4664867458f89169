/*
 * Wraps a Base64 character array and decodes it on request.
 */
using System;

namespace RentaRo.CodingBase64
{
	public class Base64Decoder
	{
		private char[] m_Source;

		public Base64Decoder(char[] source)
		{
			m_Source = source;
		}

		public byte[] GetDecoded()
		{
			// Decodes the whole array each call; invalid Base64 throws FormatException, and a null
			// array fails here.
			return Convert.FromBase64CharArray(m_Source, 0, m_Source.Length);
		}
	}
}
