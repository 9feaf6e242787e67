/*
 * Builds encrypted licence requests, downloads and stores the licence file, and writes and reads a
 * checksummed binary licence format. MakeRequest and CliEncAesData derive the same client AES key
 * from the first 16 bytes of the embedded root certificate's signature, while the server copy of
 * the random master key is RSA-encrypted with that certificate's public key. SaveLicenseFile and
 * LoadLicenseFile share one layout: data, random block, its 16-bit length, a type byte, a 32-bit
 * byte-sum checksum and two fixed trailer bytes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Net;
using belvitor.gui.tools;
using belvitor.gui.service.request;

namespace belvitor.gui.licmgr.com
{
	internal class LicUtils
	{
		#region ===== HTTP REQUEST ROUTINES =====
		internal static byte[] MakeRequest(ReqDataCont reqDataCont, out byte[] btEncRandomS, out byte[] btEncRandomC, out byte[] btKeyHash)
		{
			// An empty KeyHash gets 16 fresh random bytes, stored back into the container as
			// Base64, so the caller's object changes and later requests reuse that hash.
			if (reqDataCont.KeyHash == null || reqDataCont.KeyHash.Length == 0)
			{
				btKeyHash = CryptoUtils.generateRandom(16);
				reqDataCont.KeyHash = Convert.ToBase64String(btKeyHash);
			}
			else
			{
				btKeyHash = Convert.FromBase64String(reqDataCont.KeyHash);
			}
			// генерация мастер-ключа
			byte[] btRndData = CryptoUtils.generateRandom(16);
			// шифрация информации о запросе
			byte[] btEncData = reqDataCont.ExportToEncryptedData(btRndData);
			// открытый ключ корневого сертификата
			Org.BouncyCastle.X509.X509Certificate caCert = LicUtils.GetRootCert();
			Org.BouncyCastle.Crypto.AsymmetricKeyParameter pubKey = caCert.GetPublicKey();
			// шифрация мастер-ключа - серверный
			btEncRandomS = CryptoUtils.encryptDataWithRSA(pubKey, btRndData);
			// подпись CA - клиентский
			byte[] btKeyData = new byte[16];
			// Only the first 16 signature bytes become the AES key; CliEncAesData takes the same
			// slice, so the two must stay in step.
			System.Array.Copy(caCert.GetSignature(), btKeyData, btKeyData.Length);
			btEncRandomC = CryptoUtils.encryptDataWithAES(btKeyData, btRndData);
			return btEncData;
		}
		/// <summary>
		/// Перезагрузка поточного файла ліцензії.
		/// </summary>
		internal static bool ReloadCurLicence()
		{
			try
			{
				int iVendorID = settings.AppSettings.ProVendorID;
				// Pipe characters become spaces because the order number is then joined with IP,
				// host name, version and language using '|' as the separator.
				string sOrderNo = settings.AppSettings.ProOrderNo.Trim().Replace('|', ' ');
				string sKeyHash = settings.AppSettings.ProKeyHash.Trim();
				if (iVendorID <= 0) return false;
				if (sOrderNo == null || sOrderNo.Length == 0) return false;
				if (sKeyHash == null || sKeyHash.Length == 0) return false;
				Version vers = Assembly.GetExecutingAssembly().GetName().Version;
				string sVersion = vers.ToString();
				sOrderNo = sOrderNo + "|" + NetUtils.GetLocalHostIP() + "|" + NetUtils.GetLocalHostName() + "|" + sVersion + "|" + LangUtils.OriginalLang;
				RequestLicence rqLic = new RequestLicence();
				IWebProxy proxy = NetUtils.GetWebProxy();
				if (proxy != null) rqLic.Proxy = proxy;
				string sResult = rqLic.GetLicence2(4, iVendorID, sOrderNo, sKeyHash);
				if (sResult == null || sResult.Length == 0) return false;
				byte[] btData;
				// The manager directory is tried first; on any error it is logged and the data
				// goes to the personal directory instead, whose own failure falls to the outer
				// catch and returns false.
				try
				{
					string sFileName = Globals.GetLicManagerDir() + Path.DirectorySeparatorChar + "License.dat";
					btData = Convert.FromBase64String(sResult);
					File.WriteAllBytes(sFileName, btData);
				}
				catch (Exception excpt)
				{
					Globals.LogError(excpt);
					string sFileName = Globals.GetLicPersonalDir() + Path.DirectorySeparatorChar + "License.dat";
					byte[] btData1 = Convert.FromBase64String(sResult);
					File.WriteAllBytes(sFileName, btData1);
				}
				return true;
			}
			catch (Exception excpt)
			{
				Globals.LogError(excpt);
			}
			return false;
		}

		internal static byte[] CliEncAesData(byte[] btRndData)
		{
			Org.BouncyCastle.X509.X509Certificate caCert = LicUtils.GetRootCert();
			// подпись CA - клиентский
			byte[] btKeyData = new byte[16];
			System.Array.Copy(caCert.GetSignature(), btKeyData, btKeyData.Length);
			byte[] btEncData = CryptoUtils.encryptDataWithAES(btKeyData, btRndData);
			return btEncData;
		}

		internal static Org.BouncyCastle.X509.X509Certificate GetRootCert()
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			ResourceManager rm = new ResourceManager("belvitor.gui.licmgr.CertRoot", asm);
			byte[] btRawCert = (byte[])rm.GetObject("certroot");
			return CryptoUtils.loadCertFromBase64(btRawCert);
		}
		internal static bool IsLicenseExists()
		{
			// The personal directory is checked before the manager directory; either file counts,
			// and its content is not inspected.
			string sFileName = Globals.GetLicPersonalDir() + Path.DirectorySeparatorChar + "License.dat";
			if (File.Exists(sFileName)) return true;
			sFileName = Globals.GetLicManagerDir() + Path.DirectorySeparatorChar + "License.dat";
			if (File.Exists(sFileName)) return true;
			return false;
		}
		#endregion

		#region ===== LICENSE DATA ROUTINES =====
		internal static void SaveLicenseFile(string sFileName, byte btFileType, byte[] btFileData, byte[] btRndData)
		{
			MemoryStream oUsr = null;
			BinaryWriter oUsw = null;

			try
			{
				oUsr = new MemoryStream();
				oUsw = new BinaryWriter(oUsr);
				// Example: 75 data bytes and 16 random bytes give 75 + 16 + 2 + 1 = 94 checksummed
				// bytes, then 4 checksum and 2 trailer bytes, 100 in all.
				oUsw.Write(btFileData);
				oUsw.Write(btRndData);
				// Довжина та тип структури
				oUsw.Write((short)btRndData.Length);
				oUsw.Write(btFileType);
				oUsw.Flush();
				byte[] btBuff = oUsr.ToArray();
				int iChkSum = LicUtils.CalcDataChksum(btBuff, 0, btBuff.Length);
				oUsw.Write(iChkSum);
				oUsw.Write((byte)0x52);
				oUsw.Write((byte)0x46);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (oUsw != null) oUsw.Close();
				if (oUsr != null) oUsr.Close();
			}
			// ToArray still works on a closed MemoryStream, so the full buffer with checksum and
			// trailer is written only after the writer is closed.
			File.WriteAllBytes(sFileName, oUsr.ToArray());
		}
		/// <summary>
		/// Зчитування файлу ліцензії.
		/// Зчитувати тільки бінарно!
		/// </summary>
		/// <param name="sFileName">Повний шлях до файлу</param>
		/// <param name="btLicData">Зчитані дані - другі різні компоненти</param>
		/// <param name="btRndData">Зчитані дані - перша спільна компонента</param>
		/// <returns>Тип файлу або 0 якщо файл хибний</returns>
		internal static byte LoadLicenseFile(string sFileName, byte btFileType, out byte[] btLicData, out byte[] btRndData)
		{
			btLicData = null;
			btRndData = null;
			if (!File.Exists(sFileName)) return 0;
			byte[] btData = File.ReadAllBytes(sFileName);
			int iCnt = btData.Length;
			// Nine bytes is the smallest possible trailer: 2 length, 1 type, 4 checksum and 2
			// fixed bytes.
			if (btData.Length < 9 || btData[iCnt - 2] != 0x52 || btData[iCnt - 1] != 0x46) return 0;
			int iChkSum = GetInt32Value(btData, iCnt - 6);
			int iTestSum = CalcDataChksum(btData, 0, iCnt - 6);
			if (iTestSum != iChkSum) return 0;
			// The high bit of the stored type byte is ignored here, but the full byte, bit
			// included, is what the method returns.
			if (btFileType != (btData[iCnt - 7] & 0x7F)) return 0;
			// Длина вектора инициализации
			int iItLen = GetInt16Value(btData, iCnt - 9);
			if (iItLen < 0 || iItLen > iCnt) return 0;
			// Общий массив дынных
			int iDataLen = iCnt - 9 - iItLen;
			btLicData = new byte[iDataLen];
			Array.Copy(btData, 0, btLicData, 0, iDataLen);
			// Общий вектор для шифрации и дешифрации
			btRndData = new byte[iItLen];
			Array.Copy(btData, iDataLen, btRndData, 0, iItLen);
			return btData[iCnt - 7];
		}
		#endregion

		#region ===== COMMON ROUTINES =====

		/// <summary>
		/// Reads little-endian, the order BinaryWriter used; the value is sign-extended, so a
		/// stored length above 32767 arrives negative and the caller rejects it.
		/// </summary>
		private static int GetInt16Value(byte[] btBuf, int iOfs)
		{
			MemoryStream oUsr = null;
			BinaryReader oUsw = null;

			try
			{
				oUsr = new MemoryStream(btBuf, iOfs, 2);
				oUsw = new BinaryReader(oUsr);
				return oUsw.ReadInt16();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (oUsw != null) oUsw.Close();
				if (oUsr != null) oUsr.Close();
			}
		}
		private static int GetInt32Value(byte[] btBuf, int iOfs)
		{
			MemoryStream oUsr = null;
			BinaryReader oUsw = null;

			try
			{
				oUsr = new MemoryStream(btBuf, iOfs, 4);
				oUsw = new BinaryReader(oUsr);
				return oUsw.ReadInt32();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (oUsw != null) oUsw.Close();
				if (oUsr != null) oUsr.Close();
			}
		}
		/// <summary>
		/// Adds the bytes as unsigned values into an int; e.g. {1, 2, 255} gives 258, whatever the
		/// order of the bytes.
		/// </summary>
		private static int CalcDataChksum(byte[] btBuf, int iOfs, int iLen)
		{
			int i = 0;
			int iCnt = iOfs + iLen;
			for (int iCur = iOfs; iCur < iCnt; ++iCur) i += btBuf[iCur];
			return i;
		}
		#endregion
	}
}
