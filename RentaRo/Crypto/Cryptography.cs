/*
 * Encrypts and decrypts strings, or arrays of strings element by element. A password is stretched
 * once with PBKDF2 into 64 bytes and cached: the first 32 are the AES key, the last 32 the HMAC
 * key. Encrypt writes IV, then AES cipher text, then a 16-byte truncated HMAC-SHA256 over both;
 * Decrypt checks that MAC before it decrypts anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RentaRo.Crypto
{
	public enum DpuCryptoFlags
	{
		SIMPLE = 1
	}

	// Symmetric encryption of the strings sent between client and server. Every "off" name is 0 and
	// leaves the text as it is; every "on" name is 1 and means AES with a key derived from the
	// password. The result is Base64 of IV, cipher text and a MAC, so a wrong password is detected.
	public static class Cryptography
	{
		/// <summary>
		/// Only value 0 leaves text unchanged; any other value, ExactMatch included, takes the
		/// encrypting path.
		/// </summary>
		public enum Method
		{
			NoSecure = 0, NOT_CRYPTED = 0, NO_CRYPTO = 0, NONE = 0, None = 0, none = 0, Off = 0, Disable = 0,
			Unsecure = 0, Clear = 0,
			Secure = 1, SYMMETRIC = 1, Rijndael = 1, Rijndael256 = 1, rc2 = 1, hw2c = 1, REGISTRY = 1, SSL = 1,
			Encryption = 1, md5 = 1, Cipher = 1,
			ExactMatch = 2
		}

		private static readonly byte[] s_Salt = Encoding.ASCII.GetBytes("RentaRo.Crypto.Cryptography");
		private static readonly Dictionary<string, byte[]> s_Keys = new Dictionary<string, byte[]>();
		private const int MAC_LENGTH = 16;

		/// <summary>
		/// The derived key is cached per password under a lock, so the 1000 PBKDF2 rounds run once
		/// per password per process.
		/// </summary>
		private static byte[] GetKey(string sPassword)
		{
			lock (s_Keys)
			{
				byte[] key;
				if (!s_Keys.TryGetValue(sPassword, out key))
				{
					using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(sPassword, s_Salt, 1000))
						key = kdf.GetBytes(64);
					s_Keys[sPassword] = key;
				}
				return key;
			}
		}

		/// <summary>
		/// Covers the first nLength bytes only, so Decrypt can leave the stored MAC out of its own
		/// input; the 32-byte result is cut to MAC_LENGTH.
		/// </summary>
		private static byte[] Mac(byte[] key, byte[] data, int nLength)
		{
			using (HMACSHA256 hmac = new HMACSHA256(key))
			{
				byte[] mac = new byte[MAC_LENGTH];
				Array.Copy(hmac.ComputeHash(data, 0, nLength), mac, MAC_LENGTH);
				return mac;
			}
		}

		private static Aes CreateAes(byte[] key)
		{
			Aes aes = Aes.Create();
			byte[] aesKey = new byte[32];
			// Only the first 32 bytes become the AES-256 key; bytes 32 to 63 are kept for the MAC.
			Array.Copy(key, aesKey, 32);
			aes.Key = aesKey;
			return aes;
		}

		public static string Encrypt(string sText, string sPassword, Method method)
		{
			// Null text is returned as null in both modes.
			if (method == Method.NoSecure || sText == null)
				return sText;
			byte[] key = GetKey(sPassword);
			byte[] macKey = new byte[32];
			Array.Copy(key, 32, macKey, 0, 32);
			using (Aes aes = CreateAes(key))
			using (MemoryStream ms = new MemoryStream())
			{
				// A fresh random IV for each call means the same text and password give different
				// output each time.
				aes.GenerateIV();
				ms.Write(aes.IV, 0, aes.IV.Length);
				using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] plain = Encoding.UTF8.GetBytes(sText);
					cs.Write(plain, 0, plain.Length);
				}
				// Read after the CryptoStream is disposed, which writes the final padded block.
				// For "abc": 16 IV bytes and one 16-byte block make 32, plus 16 MAC bytes gives 48
				// bytes, or 64 Base64 characters.
				byte[] data = ms.ToArray();
				byte[] result = new byte[data.Length + MAC_LENGTH];
				data.CopyTo(result, 0);
				Mac(macKey, data, data.Length).CopyTo(result, data.Length);
				return Convert.ToBase64String(result);
			}
		}

		public static string Decrypt(string sText, string sPassword, Method method)
		{
			if (method == Method.NoSecure || sText == null)
				return sText;
			byte[] key = GetKey(sPassword);
			byte[] macKey = new byte[32];
			Array.Copy(key, 32, macKey, 0, 32);
			byte[] data = Convert.FromBase64String(sText);
			int nLength = data.Length - MAC_LENGTH;
			// At least 32 bytes must remain after the MAC: 16 for the IV and one cipher block.
			if (nLength < 32)
				throw new CryptographicException("encrypted text too short");
			byte[] mac = Mac(macKey, data, nLength);
			// Any mismatch throws before decryption, so a wrong password gives this error and not
			// garbled text.
			for (int i = 0; i < MAC_LENGTH; i++)
				if (mac[i] != data[nLength + i])
					throw new CryptographicException("wrong password or damaged text");
			using (Aes aes = CreateAes(key))
			{
				byte[] iv = new byte[16];
				// The first 16 bytes are the IV; the cipher text lies between them and the MAC.
				Array.Copy(data, iv, 16);
				aes.IV = iv;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
					return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, nLength - 16));
			}
		}

		public static string[] Encrypt(string[] texts, string sPassword, Method method)
		{
			// Null arrays stay null, and a null element stays null through the single-string
			// overload.
			return texts == null ? null : Array.ConvertAll(texts, s => Encrypt(s, sPassword, method));
		}

		public static string[] Decrypt(string[] texts, string sPassword, Method method)
		{
			return texts == null ? null : Array.ConvertAll(texts, s => Decrypt(s, sPassword, method));
		}
	}
}
