/*
 * Builds, reads and answers the chat messages that carry file transfers between users, in a direct
 * mode and a by-server mode. A direct message carries only a port and per-file names and sizes,
 * while a by-server message carries the whole file as its extra bytes. The sender calls
 * SendFileDirectAskMessage or SendFileServerMessage. The receiver reads them back with
 * GetDirectFilesInfo or GetServerFileInfo, which ask where to save. It then answers with an
 * accept, reject, cancel or failure message that refers back to the original message ID. Reject,
 * cancel and failure replies first clear any stored file bytes and save the message.
 */
using System;
using System.IO.IsolatedStorage;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.settings;
using belvitor.gui.sockets;
using belvitor.gui.documents;

namespace belvitor.gui.messages
{
	class MessageFileUtils
	{
		#region Implementation

		/// <summary>
		/// A null user is looked up as user ID 0.
		/// </summary>
		internal static string GetUserHostIP(User user)
		{
			return MessagesDAO.GetUserHost(user != null ? user.usID : 0);
		}

		/// <summary>
		/// Keeps only the text after the last directory or volume separator, so a received
		/// "a/b/c.txt" becomes "c.txt" and "C:x" becomes "x". With no separator the index is -1 and
		/// the whole name is kept. A null name, ".", or ".." gives an empty string.
		/// </summary>
		private static string GetPlainFileName(string sName)
		{
			if (sName == null) {
				return string.Empty;
			}
			int iPos = sName.LastIndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar });
			string sPlain = sName.Substring(iPos + 1);
			if (sPlain == "." || sPlain == "..") {
				return string.Empty;
			}
			return sPlain;
		}

		/// <summary>
		/// Returns true only when the ping reply status is Success. Null or empty names return
		/// false without pinging. Any exception, such as an unresolvable host, is logged and also
		/// yields false.
		/// </summary>
		internal static bool CheckUserHost(string sHostName)
		{
			if (sHostName == null || sHostName.Length == 0) {
				return false;
			}

			Globals.LogMessage("  trying to ping host: " + sHostName);

			bool bPingResult = false;
			string sStatus = String.Empty;
			try {
				Ping ping = new Ping();
				PingReply reply = ping.Send(sHostName);

				bPingResult = (reply.Status == IPStatus.Success);
				sStatus = reply.Status.ToString();
			} catch(Exception e) {
				sStatus = e.Message;
				Globals.LogError(e);
			}

			Globals.LogMessage("  ping " + ((bPingResult) ? "succeded" : "failed") + ", message: " + sStatus);
			return bPingResult;
		}

		/// <summary>
		/// Returns null when no user or no files are given. Otherwise it sends a
		/// MSG_FILE_DIRECT_ASK whose text names the logged user and the file names.
		/// </summary>
		internal static UserMessage SendFileDirectAskMessage(string sMsgConvID, long lUsID, string[] sFilePaths, int iPort)
		{
			if (lUsID == 0 || sFilePaths == null || sFilePaths.Length == 0) {
				return null;
			}

			string[] sFileNames = new string[sFilePaths.Length];
			for (int i = 0; i < sFilePaths.Length; i++) {
				sFileNames[i] = Path.GetFileName(sFilePaths[i]);
			}
			string sListFileNames = StringUtils.ListToString(sFileNames);

			string sMsg = LangUtils.GetResString("msgSendFileDirectAsk");
			sMsg = String.Format(sMsg, CacheDAO.GetUserName(Globals.loggedUserID), sListFileNames);

			// Key layout read back by GetDirectFilesInfo: PORT_CONNECT, NUM_FILES, then per index
			// i "i_FILE_NAME" and "i_FILE_SIZE". For example, two files give 0_FILE_NAME,
			// 0_FILE_SIZE, 1_FILE_NAME and 1_FILE_SIZE.
			Hashtable ht = new Hashtable();
			ClientSettings.SetHashSettingInt(ht, "PORT_CONNECT", iPort);
			ClientSettings.SetHashSettingInt(ht, "NUM_FILES", sFilePaths.Length);
			for (int i = 0; i < sFilePaths.Length; i++) {
				// FileInfo.Length throws if the path does not exist, so every path must point to
				// an existing file.
				FileInfo fi = new FileInfo(sFilePaths[i]);
				long lFileSize = fi.Length;
				string sFileName = Path.GetFileName(sFilePaths[i]);
				ClientSettings.SetHashSetting(ht, i.ToString() + "_FILE_NAME", sFileName);
				ClientSettings.SetHashSettingLong(ht, i.ToString() + "_FILE_SIZE", lFileSize);
			}

			Globals.LogMessage("  sending message for direct transfer of "
				 + (sFilePaths.Length > 1 ? sFilePaths.Length + " files" : ("file " + Path.GetFileName(sFilePaths[0])))
				 + " to user " + CacheDAO.GetUserName(lUsID)
				 + " using port " + iPort);
			// No file bytes are attached here; the message carries only the metadata and the port.
			return MessageUtils.SendFileMessage(MessageType.MSG_FILE_DIRECT_ASK, lUsID, sMsgConvID, null, sMsg, ht, null);
		}

		/// <summary>
		/// Returns null for no user or an empty path.
		/// </summary>
		internal static UserMessage SendFileServerMessage(string sMsgConvID, long lUsID, string sFilePath)
		{
			if (lUsID == 0 || sFilePath == null || sFilePath.Length == 0) {
				return null;
			}

			string sMsg = LangUtils.GetResString("msgSendFileServerAsk");
			sMsg = String.Format(sMsg, CacheDAO.GetUserName(Globals.loggedUserID), Path.GetFileName(sFilePath));

			Hashtable ht = new Hashtable();
			FileInfo fi = new FileInfo(sFilePath);
			long lFileSize = fi.Length;
			string sFileName = Path.GetFileName(sFilePath);
			ClientSettings.SetHashSetting(ht, "FILE_NAME", sFileName);
			ClientSettings.SetHashSettingLong(ht, "FILE_SIZE", lFileSize);

			// The whole file is read into memory and stored in the message's extra bytes, so its
			// size is bounded by what memory and the message store accept.
			byte[] exBytes = File.ReadAllBytes(sFilePath);

			Globals.LogMessage("  sending message for by-server transfer of file " + Path.GetFileName(sFilePath) 
				+ " to user " + CacheDAO.GetUserName(lUsID));
			return MessageUtils.SendFileMessage(MessageType.MSG_FILE_SERVER_SEND, lUsID, sMsgConvID, null, sMsg, ht, exBytes);
		}

		internal static List<SendFileInfo> GetDirectFilesInfo(UserMessage msg, out int iPort)
		{
			List<SendFileInfo> files = new List<SendFileInfo>();

			// The port defaults to 11000 and is set through the out parameter even when the
			// message is ignored.
			iPort = 11000;

			// message needs to be of ask file direct type - otherwise ignore
			if (msg == null || msg.msgType != (int) MessageType.MSG_FILE_DIRECT_ASK) {
				return files;
			}
			Hashtable ht = ClientSettings.GetProviderSettingsAsHashtable(msg.msgSettings);
			if (ht == null || ht.Count == 0) {
				return files;
			}
			// If PORT_CONNECT is missing, the default 11000 is kept. A missing or zero NUM_FILES
			// returns an empty list.
			iPort = ClientSettings.GetHashSettingInt(ht, "PORT_CONNECT", iPort); // the port should be set
			int iNumFiles = ClientSettings.GetHashSettingInt(ht, "NUM_FILES", 0); // the number of files should be specified
			if (iNumFiles == 0) {
				return files;
			}

			// An empty folder means the user is asked per file. For more than one file, a single
			// folder is chosen up front, and cancelling the folder dialog falls back to My
			// Documents.
			string sFolder = string.Empty;
			// if we have more than one file transfer, ask folder where to save all of them
			if (iNumFiles > 1) {
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				if (dlg.ShowDialog() == DialogResult.OK) {
					sFolder = dlg.SelectedPath;
				} else {
					sFolder = Globals.GetUserMyDocumentsDir();
				}
			}

			// for each file (transfer order, why not) ask to open/save file ..
			for (int i = 0; i < iNumFiles; i++) {
				// Received names are cut to their last path segment, so the file is placed
				// directly in the chosen folder.
				string sName = GetPlainFileName(ClientSettings.GetHashSetting(ht, i.ToString() + "_FILE_NAME", string.Empty));
				long lSize = ClientSettings.GetHashSettingLong(ht, i.ToString() + "_FILE_SIZE", 0);
				string sFilePath = string.Empty;

				// This branch runs for a single file. Cancelling the save dialog does not abort;
				// the file is placed in My Documents under its received name.
				if (sFolder == null || sFolder.Length == 0) {
					SaveFileDialog dlg = new SaveFileDialog();
					dlg.FileName = sName;
					dlg.CheckPathExists = true;
					dlg.OverwritePrompt = true;
					if (dlg.ShowDialog() == DialogResult.OK) {
						sFolder = Path.GetDirectoryName(dlg.FileName);
						sFilePath = dlg.FileName;
					} else {
						sFolder = Globals.GetUserMyDocumentsDir();
						sFilePath = sFolder + Path.DirectorySeparatorChar + sName;
					}
				} else {
					sFilePath = sFolder + Path.DirectorySeparatorChar + sName;
				}

				SendFileInfo sendFileInfo = new SendFileInfo(sName, sFilePath);
				sendFileInfo.FileSize = lSize;
				files.Add(sendFileInfo);
			}

			Globals.LogMessage("  received message for direct transfer of "
				 + (iNumFiles > 1 ? iNumFiles + " files" : ("file " + Path.GetFileName(files[0].ToString())))
				 + " from user " + CacheDAO.GetUserName(msg.msgSentBy)
				 + " using port " + iPort);
			return files;
		}

		/// <summary>
		/// Returns null for a wrong message type or missing settings. Otherwise it reads FILE_NAME
		/// and FILE_SIZE as written by SendFileServerMessage.
		/// </summary>
		internal static SendFileInfo GetServerFileInfo(UserMessage msg)
		{
			// message needs to be of ask file by-server send type - otherwise ignore
			if (msg == null || msg.msgType != (int) MessageType.MSG_FILE_SERVER_SEND) {
				return null;
			}
			Hashtable ht = ClientSettings.GetProviderSettingsAsHashtable(msg.msgSettings);
			if (ht == null || ht.Count == 0) {
				return null;
			}
			string sName = GetPlainFileName(ClientSettings.GetHashSetting(ht, "FILE_NAME", string.Empty));
			long lSize = ClientSettings.GetHashSettingLong(ht, "FILE_SIZE", 0);
			string sFolder = string.Empty;
			string sFilePath = string.Empty;

			// As in the direct case, cancelling the dialog does not abort; the target path falls
			// back to My Documents plus the received name.
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.FileName = sName;
			dlg.CheckPathExists = true;
			dlg.OverwritePrompt = true;
			if (dlg.ShowDialog() == DialogResult.OK) {
				sFolder = Path.GetDirectoryName(dlg.FileName);
				sFilePath = dlg.FileName;
			} else {
				sFolder = Globals.GetUserMyDocumentsDir();
				sFilePath = sFolder + Path.DirectorySeparatorChar + sName;
			}

			SendFileInfo sendFileInfo = new SendFileInfo(sName, sFilePath);
			sendFileInfo.FileSize = lSize;

			Globals.LogMessage("  received message for by-server transfer of file " + Path.GetFileName(sFilePath) + " from user " + CacheDAO.GetUserName(msg.msgSentBy));

			return sendFileInfo;
		}

		/// <summary>
		/// Missing settings count as zero files in the reply text. The accept is addressed to the
		/// original sender and carries the conversation ID and the asked message's ID.
		/// </summary>
		internal static UserMessage AcceptDirectFile(UserMessage msg)
		{
			// message needs to be of ask file direct type - otherwise ignore
			if (msg == null || msg.msgType != (int) MessageType.MSG_FILE_DIRECT_ASK) {
				return null;
			}
			Hashtable ht = ClientSettings.GetProviderSettingsAsHashtable(msg.msgSettings);
			if (ht == null) {
				ht = new Hashtable();
			}
			int iNumFiles = ClientSettings.GetHashSettingInt(ht, "NUM_FILES", 0); // the number of files should be specified

			string sMsg = LangUtils.GetResString("msgSendFileDirectOk");
			sMsg = String.Format(sMsg, CacheDAO.GetUserName(Globals.loggedUserID), iNumFiles);

			Globals.LogMessage("  sending message for accepting " + iNumFiles + " direct file(s) " 
				+ " to user " + CacheDAO.GetUserName(msg.msgSentBy));

			return MessageUtils.SendFileMessage(MessageType.MSG_FILE_ACCEPT, msg.msgSentBy, msg.msgConvID, msg.msgID, sMsg, null, null);
		}

		/// <summary>
		/// Requires the message to still hold the file bytes. sFileSaveTo is written with them,
		/// overwriting any existing file.
		/// </summary>
		internal static UserMessage AcceptServerFile(UserMessage msg, string sFileSaveTo)
		{
			// message needs to be of ask file by-server send type - otherwise ignore
			if (msg == null || msg.msgType != (int) MessageType.MSG_FILE_SERVER_SEND || msg.msgExtra == null) {
				return null;
			}

			// everything is OK to start the file save
			// open file to be saved and save it
			File.WriteAllBytes(sFileSaveTo, msg.msgExtra);

			// remove them file contents after saving - no need to be in the database anymore
			msg.msgExtra = null;
			// The bytes are cleared only after the write. If writing throws, the message keeps its
			// content and is not saved.
			msg.msgModified = DateTime.Now;
			msg.msgModifiedBy = Globals.loggedUserID;
			BaseDAO.SaveData(msg);

			string sMsg = LangUtils.GetResString("msgSendFileServerOk");
			sMsg = String.Format(sMsg, CacheDAO.GetUserName(Globals.loggedUserID));

			Globals.LogMessage("  sending message for accepting the file " + Path.GetFileName(sFileSaveTo)
				+ " to user " + CacheDAO.GetUserName(msg.msgSentBy));

			// send message back that file transfer was accepted
			return MessageUtils.SendFileMessage(MessageType.MSG_FILE_ACCEPT, msg.msgSentBy, msg.msgConvID, msg.msgID, sMsg, null, null);
		}

		/// <summary>
		/// Any stored file bytes are dropped and persisted before the rejection goes back to the
		/// original sender. A message without bytes is sent as is.
		/// </summary>
		internal static UserMessage RejectFileTransfer(UserMessage msg)
		{
			if (msg == null) {
				return null;
			}

			if (msg.msgExtra != null) {
				msg.msgExtra = null;
				msg.msgModified = DateTime.Now;
				msg.msgModifiedBy = Globals.loggedUserID;
				BaseDAO.SaveData(msg);
			}

			string sMsg = LangUtils.GetResString("msgSendFileRejected");
			sMsg = String.Format(sMsg, CacheDAO.GetUserName(Globals.loggedUserID));

			Globals.LogMessage("  sending message for rejecting file(s) transfer "
				+ " to user " + CacheDAO.GetUserName(msg.msgSentBy));

			// send message back that file transfer was rejected
			return MessageUtils.SendFileMessage(MessageType.MSG_FILE_REJECT, msg.msgSentBy, msg.msgConvID, msg.msgID, sMsg, null, null);
		}

		/// <summary>
		/// bSendMode picks the recipient: true sends to the message's msgUsID, false to its
		/// msgSentBy.
		/// </summary>
		internal static UserMessage CancelFileTransfer(UserMessage msg, bool bSendMode)
		{
			if (msg == null) {
				return null;
			}

			if (msg.msgExtra != null) {
				msg.msgExtra = null;
				msg.msgModified = DateTime.Now;
				msg.msgModifiedBy = Globals.loggedUserID;
				BaseDAO.SaveData(msg);
			}

			string sMsg = LangUtils.GetResString("msgSendFileCanceled");
			sMsg = String.Format(sMsg, CacheDAO.GetUserName(Globals.loggedUserID));

			Globals.LogMessage("  sending message for canceling file(s) transfer "
				+ " to user " + CacheDAO.GetUserName(msg.msgSentBy));

			// send message back that file transfer was canceled
			return MessageUtils.SendFileMessage(MessageType.MSG_FILE_CANCEL,
					(bSendMode ? msg.msgUsID : msg.msgSentBy), msg.msgConvID, msg.msgID, sMsg, null, null);
		}

		/// <summary>
		/// A null error text becomes "Unspecified". The reply text is built from the error only,
		/// not the user name. The recipient is chosen by bSendMode as in CancelFileTransfer.
		/// </summary>
		internal static UserMessage FileTransferFailed(UserMessage msg, string sErrorMsg, bool bSendMode)
		{
			if (msg == null) {
				return null;
			}

			if (msg.msgExtra != null) {
				msg.msgExtra = null;
				msg.msgModified = DateTime.Now;
				msg.msgModifiedBy = Globals.loggedUserID;
				BaseDAO.SaveData(msg);
			}

			if (sErrorMsg == null) {
				sErrorMsg = "Unspecified";
			}
			string sMsg = LangUtils.GetResString("msgSendFileFailed");
			sMsg = String.Format(sMsg, sErrorMsg);

			Globals.LogMessage("  sending message for failing file transfer "
				+ " to user " + CacheDAO.GetUserName(msg.msgSentBy) + ", Error msg: " + sErrorMsg);

			// send message back that file transfer failed
			return MessageUtils.SendFileMessage(MessageType.MSG_FILE_FAILED,
					(bSendMode ? msg.msgUsID : msg.msgSentBy), msg.msgConvID, msg.msgID, sMsg, null, null);
		}

		#endregion
	}
}
