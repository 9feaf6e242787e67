// Stand-in for RijndaelEnhanced (Obviex's freely published Rijndael helper class that the program bundled as
// outside code; the original source is not part of this repository). Written anew with the same scheme: the key is
// derived from the pass phrase (PasswordDeriveBytes, SHA1, 256 bits), Rijndael CBC with the given init vector,
// and a random 4..8 byte salt in front of the plain text whose length is kept in the first 4 salt bytes.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace belvitor.gui.tools
{
	public class RijndaelEnhanced
	{
		private const int MinSalt = 4, MaxSalt = 8;
		private readonly byte[] btKey, btIV;

		public RijndaelEnhanced(string passPhrase, string initVector)
		{
			btIV = new byte[16];
			byte[] btInit = Encoding.ASCII.GetBytes(initVector ?? string.Empty);
			Array.Copy(btInit, btIV, Math.Min(16, btInit.Length));
#pragma warning disable 618
			btKey = new PasswordDeriveBytes(passPhrase ?? string.Empty, new byte[0], "SHA1", 1).GetBytes(32);
#pragma warning restore 618
		}

		private ICryptoTransform CreateTransform(bool bEncrypt)
		{
			using (RijndaelManaged rm = new RijndaelManaged())
			{
				rm.Mode = CipherMode.CBC;
				return bEncrypt ? rm.CreateEncryptor(btKey, btIV) : rm.CreateDecryptor(btKey, btIV);
			}
		}

		public string Encrypt(string plainText) { return Convert.ToBase64String(EncryptToBytes(Encoding.UTF8.GetBytes(plainText ?? string.Empty))); }

		public string Decrypt(string cipherText) { return Encoding.UTF8.GetString(DecryptToBytes(Convert.FromBase64String(cipherText))); }

		public byte[] EncryptToBytes(byte[] plainTextBytes)
		{
			byte[] btSalt = GenerateSalt();
			byte[] btData = new byte[btSalt.Length + plainTextBytes.Length];
			Array.Copy(btSalt, btData, btSalt.Length);
			Array.Copy(plainTextBytes, 0, btData, btSalt.Length, plainTextBytes.Length);
			using (MemoryStream ms = new MemoryStream())
			{
				using (CryptoStream cs = new CryptoStream(ms, CreateTransform(true), CryptoStreamMode.Write))
				{
					cs.Write(btData, 0, btData.Length);
					cs.FlushFinalBlock();
					return ms.ToArray();
				}
			}
		}

		public byte[] DecryptToBytes(byte[] cipherTextBytes)
		{
			byte[] btData;
			using (MemoryStream ms = new MemoryStream(cipherTextBytes))
			using (CryptoStream cs = new CryptoStream(ms, CreateTransform(false), CryptoStreamMode.Read))
			using (MemoryStream res = new MemoryStream())
			{
				cs.CopyTo(res);
				btData = res.ToArray();
			}
			int iSalt = 0;
			if (btData.Length >= MinSalt)
				iSalt = (btData[0] & 0x03) | (btData[1] & 0x0c) | (btData[2] & 0x30) | (btData[3] & 0xc0);
			if (iSalt < MinSalt || iSalt > MaxSalt || iSalt > btData.Length) throw new CryptographicException("Invalid encrypted data.");
			byte[] btPlain = new byte[btData.Length - iSalt];
			Array.Copy(btData, iSalt, btPlain, 0, btPlain.Length);
			return btPlain;
		}

		/// <summary>Random salt of 4..8 bytes; its length is stored in bits 0-1, 2-3, 4-5 and 6-7 of the first 4 bytes.</summary>
		private static byte[] GenerateSalt()
		{
			using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
			{
				byte[] b = new byte[1];
				rng.GetBytes(b);
				int iLen = MinSalt + b[0] % (MaxSalt - MinSalt + 1);
				byte[] btSalt = new byte[iLen];
				rng.GetNonZeroBytes(btSalt);
				btSalt[0] = (byte)((btSalt[0] & 0xfc) | (iLen & 0x03));
				btSalt[1] = (byte)((btSalt[1] & 0xf3) | (iLen & 0x0c));
				btSalt[2] = (byte)((btSalt[2] & 0xcf) | (iLen & 0x30));
				btSalt[3] = (byte)((btSalt[3] & 0x3f) | (iLen & 0xc0));
				return btSalt;
			}
		}
	}
}
