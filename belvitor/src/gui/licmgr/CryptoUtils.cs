/*
 * Byte-level cryptography helpers built on BouncyCastle: random bytes from one shared
 * SecureRandom, AES-CBC with PKCS7 padding, RSA PKCS#1 v1.5 encryption with a public key, and
 * loading of an X.509 certificate from PEM, bare base64 or DER. The two AES methods are a matched
 * pair. Encryption puts a fresh random IV in front of the ciphertext, and decryption expects
 * exactly that layout. The shared generator supplies both the AES IVs and the RSA padding bytes.
 */
using System;
using System.Text;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

using belvitor.gui.licmgr.com;

namespace belvitor.gui.licmgr
{
	/// <summary>
	/// Cryptography of the licence files and requests: random data, AES (CBC, PKCS7, the init vector in front
	/// of the encrypted data), RSA (PKCS#1 v1.5) and the root certificate.
	/// </summary>
	internal class CryptoUtils
	{
		/// <summary>
		/// Single generator shared by generateRandom and the RSA padding; generateRandom locks on
		/// it so concurrent callers do not call NextBytes at the same time.
		/// </summary>
		private static readonly SecureRandom random = new SecureRandom();

		#region random
		internal static byte[] generateRandom(int iSize)
		{
			byte[] btData = new byte[iSize];
			lock (random) random.NextBytes(btData);
			return btData;
		}
		#endregion

		#region AES
		private static IBufferedCipher GetAesCipher(bool bEncrypt, byte[] btKey, byte[] btIV)
		{
			// A new cipher is built for every call, so no chaining state carries over between
			// messages; PKCS7 pads to the 16-byte AES block, e.g. 20 bytes of data become 32 bytes
			// of ciphertext.
			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()), new Pkcs7Padding());
			cipher.Init(bEncrypt, new ParametersWithIV(new KeyParameter(btKey), btIV));
			return cipher;
		}

		internal static byte[] encryptDataWithAES(byte[] btKey, byte[] btData)
		{
			// A fresh IV for every message; CbcBlockCipher requires its length to equal the
			// 16-byte AES block.
			byte[] btIV = generateRandom(Constants.AES_IV_SIZE);
			byte[] btEnc = GetAesCipher(true, btKey, btIV).DoFinal(btData);
			// Result layout is IV followed by ciphertext, e.g. a 16-byte IV and 20 bytes of data
			// give 16 + 32 = 48 bytes.
			byte[] btRes = new byte[btIV.Length + btEnc.Length];
			Array.Copy(btIV, btRes, btIV.Length);
			Array.Copy(btEnc, 0, btRes, btIV.Length, btEnc.Length);
			return btRes;
		}

		internal static byte[] decryptDataWithAES(byte[] btKey, byte[] btData)
		{
			// Only checks that the IV fits; a wrong key or damaged data usually surfaces as an
			// exception from DoFinal when the padding does not check out.
			if (btData == null || btData.Length < Constants.AES_IV_SIZE)
				throw new ArgumentException("Encrypted data too short");
			byte[] btIV = new byte[Constants.AES_IV_SIZE];
			Array.Copy(btData, btIV, btIV.Length);
			// Decrypts only the bytes after the IV.
			return GetAesCipher(false, btKey, btIV).DoFinal(btData, btIV.Length, btData.Length - btIV.Length);
		}
		#endregion

		#region RSA
		internal static byte[] encryptDataWithRSA(AsymmetricKeyParameter pubKey, byte[] btData)
		{
			// PKCS#1 v1.5 takes at most the modulus length minus 11 bytes in one block, e.g. 245
			// bytes for a 2048-bit key; longer input throws, and the output is one modulus-length
			// block.
			Pkcs1Encoding rsa = new Pkcs1Encoding(new RsaEngine());
			rsa.Init(true, new ParametersWithRandom(pubKey, random));
			return rsa.ProcessBlock(btData, 0, btData.Length);
		}
		#endregion

		#region certificate
		/// <summary>
		/// Loads a certificate given as PEM text, as base64 text or as DER bytes.
		/// </summary>
		internal static X509Certificate loadCertFromBase64(byte[] btRawCert)
		{
			// Default case: the bytes are parsed as DER unchanged.
			byte[] btDer = btRawCert;
			// ASCII decoding is used only to look for the PEM markers and to read base64 text.
			string sText = Encoding.ASCII.GetString(btRawCert);
			int iBegin = sText.IndexOf(Constants.BEGIN_CERT);
			if (iBegin >= 0)
			{
				// The end marker is searched only after the begin marker.
				int iEnd = sText.IndexOf(Constants.END_CERT, iBegin);
				if (iEnd < 0) throw new ArgumentException("Certificate end marker missing");
				// Takes the text between the markers: with the begin marker at 0 and the end
				// marker at E, it starts at the marker length and runs for E minus that length.
				sText = sText.Substring(iBegin + Constants.BEGIN_CERT.Length, iEnd - iBegin - Constants.BEGIN_CERT.Length);
				btDer = Convert.FromBase64String(sText.Replace("\r", "").Replace("\n", "").Trim());
			}
			else if (btRawCert.Length > 0 && btRawCert[0] != 0x30)
			{
				// No PEM markers, and the first byte is not 0x30 (the DER SEQUENCE tag), so the
				// whole input is read as base64 text.
				btDer = Convert.FromBase64String(sText.Trim());
			}
			X509Certificate cert = new X509CertificateParser().ReadCertificate(btDer);
			// The parser yields null when the bytes hold no certificate; that case is turned into
			// an exception here.
			if (cert == null) throw new ArgumentException("No certificate found");
			return cert;
		}
		#endregion
	}
}
