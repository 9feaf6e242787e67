/*
 * Static helpers wrap RijndaelEnhanced for string and byte-array encryption, building a new
 * instance on each call from the caller's pass phrase and the fixed initVector constant. A round
 * trip works only when Encrypt and Decrypt get the same pass phrase. Decrypt failures are logged
 * through Globals.LogError and turned into an empty result, while Encrypt lets exceptions
 * propagate.
 */
using System;
using System.Security.Cryptography;
using log4net;

namespace belvitor.gui.tools
{
    class CryptoUtils
    {
        /// <summary>
        /// All four methods share this value, which keeps each encrypt and decrypt pair matched.
        /// </summary>
        private const string initVector = "@1B2c3D4e5F6g7H8";

        internal static string Encrypt(string sData, string passPhrase)
        {
            RijndaelEnhanced rijEnh = new RijndaelEnhanced(passPhrase, initVector);
            return rijEnh.Encrypt(sData);
        }

        internal static byte[] Encrypt(byte[] btData, string passPhrase)
        {
            RijndaelEnhanced rijEnh = new RijndaelEnhanced(passPhrase, initVector);
            return rijEnh.EncryptToBytes(btData);
        }

        internal static string Decrypt(string sEncrypted, string passPhrase)
        {
            try
            {
                RijndaelEnhanced rijEnh = new RijndaelEnhanced(passPhrase, initVector);
                return rijEnh.Decrypt(sEncrypted);
            }
            catch (Exception e)
            {
                Globals.LogError(e);
                // Callers get string.Empty here, so an empty result may mean decryption failed
                // rather than an empty plaintext.
                return string.Empty;
            }
        }

        internal static byte[] Decrypt(byte[] btEncrypted, string passPhrase)
        {
            try
            {
                RijndaelEnhanced rijEnh = new RijndaelEnhanced(passPhrase, initVector);
                return rijEnh.DecryptToBytes(btEncrypted);
            }
            catch (Exception e)
            {
                Globals.LogError(e);
                return new byte[0] { };
            }
        }
    }
}
