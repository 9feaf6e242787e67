/*
 * Reads a mail store through MAPI. InitMapi opens a session, GetMailFolders builds a tree of
 * folder names, and OpenFolder reopens one folder from that tree. GetOpenedFolderMails lists the
 * opened folder's mails, and GetMailDetails loads one listed mail in full. No MAPI handles are
 * kept between calls: folders are found again by name, and mails by their position in the same
 * sorted contents. TermMapi ends the session, and ClearAttachmentFiles removes the attachment
 * copies that were saved.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using MAPIEx;

namespace belvitor.gui.documents.impex
{
	internal class ImportMailUtils
	{
		#region init, term
		/// <summary>
		/// Initializes MAPI interface and logon in the MAPI session
		/// </summary>
		/// <returns></returns>
		internal static NetMAPI InitMapi()
		{
			// The steps run in the order Init, Login, OpenMessageStore. If one fails, the earlier
			// steps are undone and null is returned, so a non-null result is a logged-on session
			// with an open store.
			if (NetMAPI.Init())
			{
				NetMAPI mapi = new NetMAPI();

				if (!mapi.Login())
				{
					// error - log on
					tools.Globals.LogMessage("MAPI - Cannot login with default profile!");
					NetMAPI.Term();
					return null;
				}

				if (!mapi.OpenMessageStore())
				{
					// error - store
					tools.Globals.LogMessage("MAPI - Cannot open message store!");
					mapi.Logout();
					NetMAPI.Term();
					return null;
				}

				return mapi;
			}
			else
				tools.Globals.LogMessage("MAPI - Cannot init NetMAPI!");

			return null;
		}

		internal static void TermMapi(NetMAPI mapi)
		{
			if (mapi == null)
				return;

			mapi.Logout();
			NetMAPI.Term();
		}
		#endregion

		#region folders methods
		internal static List<MailFolderData> GetMailFolders(NetMAPI mapi)
		{
			List<MailFolderData> folders = new List<MailFolderData>();

			if (mapi.OpenRootFolder())
			{
				// GetNextSubFolder takes no folder handle, so it walks whichever hierarchy was
				// loaded last. All top-level folders are therefore collected first, and only then
				// does the recursion load each child's hierarchy.
				if (mapi.GetHierarchy())
				{
					IntPtr pFolder;
					StringBuilder sbFolderName = new StringBuilder(1024);

					// first level items
					do
					{
						pFolder = mapi.GetNextSubFolder(sbFolderName);
						if (pFolder != IntPtr.Zero)
						{
							MailFolderData mfld = new MailFolderData();
							mfld.Parent = null;
							mfld.FolderPtr = pFolder;
							mfld.FolderName = sbFolderName.ToString();
							folders.Add(mfld);
						}
					} while (pFolder != IntPtr.Zero);

					// after we released the pointers get additional folders
					foreach (MailFolderData mfl in folders)
					{
						pFolder = mfl.FolderPtr;
						GetMailFolders(mapi, pFolder, mfl);
						// Each pointer is released once its subtree is read and then set to
						// IntPtr.Zero, so the returned tree holds no open folders.
						mapi.ReleaseFolder(pFolder);
						mfl.FolderPtr = IntPtr.Zero;
					}
				}
			}

			return folders;
		}

		/// <summary>
		/// Same two-phase walk as the public overload, one level down. Unlike the top-level list,
		/// each folder's children are sorted using MailFolderData's own ordering.
		/// </summary>
		private static void GetMailFolders(NetMAPI mapi, IntPtr pFolder, MailFolderData folder)
		{
			if (mapi.GetHierarchy(pFolder))
			{
				IntPtr pLStore;
				StringBuilder sbFolderName = new StringBuilder(1024);

				// sub folders for parameter folder
				do
				{
					pLStore = mapi.GetNextSubFolder(sbFolderName);
					if (pLStore != IntPtr.Zero)
					{
						MailFolderData mfld = new MailFolderData();
						mfld.Parent = folder;
						mfld.FolderPtr = pLStore;
						mfld.FolderName = sbFolderName.ToString();
						folder.SubFolders.Add(mfld);
					}
				} while (pLStore != IntPtr.Zero);

				// after we released the pointers get additional folders
				foreach (MailFolderData mfl in folder.SubFolders)
				{
					pLStore = mfl.FolderPtr;
					GetMailFolders(mapi, pLStore, mfl);
					mapi.ReleaseFolder(pLStore);
					mfl.FolderPtr = IntPtr.Zero;
				}

				// sort
				if (folder.SubFolders.Count > 0)
					folder.SubFolders.Sort();
			}
		}

		/// <summary>
		/// A zero pointer means the folder is reopened by its path: an unopened parent is opened
		/// first by recursion, a top-level folder starts from the root, and then this folder is
		/// opened by name. Example: for Inbox/Work the calls open the root, then Inbox, then Work.
		/// A non-zero pointer returns true at once.
		/// </summary>
		internal static bool OpenFolder(NetMAPI mapi, MailFolderData folder)
		{
			// folder open
			if (folder.FolderPtr == IntPtr.Zero)
			{
				// recursive to parent
				if (folder.Parent != null && folder.Parent.FolderPtr == IntPtr.Zero)
				{
					bool bPOpen = OpenFolder(mapi, folder.Parent);
					if (!bPOpen) return false;
				}

				if (folder.Parent == null)
				{
					bool bPOpen = mapi.OpenRootFolder();
					if (!bPOpen) return false;
				}

				return mapi.OpenSubFolder(folder.FolderName);
			}

			return true;
		}

		internal static void CloseFolder(NetMAPI mapi, MailFolderData folder)
		{
		}
		#endregion

		#region mail methods
		internal static List<MailLetterData> GetOpenedFolderMails(NetMAPI mapi, int iMaxCount, ProgressBar pBar)
		{
			List<MailLetterData> mails = new List<MailLetterData>();
			if (mapi.GetContents())
			{
				// progress bar
				int iRowCount = mapi.RowCount;
				// An iMaxCount of zero or less means no limit. Otherwise it caps both the loop and
				// the progress total; for example, 200 rows with a cap of 10 gives a total of 10.
				if (iMaxCount > 0 && iMaxCount < iRowCount)
					iRowCount = iMaxCount;

				mapi.SortContents(false);
				int iCount = 0;
				MAPIMessage msg;
				StringBuilder sbTemp = new StringBuilder(1024);
				while (mapi.GetNextMessage(out msg, false))
				{
					// max count
					if (iMaxCount > 0 && iCount >= iMaxCount)
						break;
	
					// create data for received mail letter 
					MailLetterData mail = new MailLetterData();
					// This is the position in the sorted contents. It counts every message read,
					// including those skipped below for having no recipients, and GetMailDetails
					// uses the same sort to find the mail again.
					mail.MailIndex = iCount;

					// date
					DateTime dtMailDate = DateTime.MinValue;
					try
					{
						// A received time marks the mail as incoming; otherwise the submit time is
						// used. If either call throws, the error is logged and MailDate stays
						// DateTime.MinValue.
						mail.IsIncomingMail = msg.GetReceivedTime(out dtMailDate);
						if (!mail.IsIncomingMail) // if no received time was found - try submit time
							msg.GetSubmitTime(out dtMailDate);
					}
					catch (Exception ex)
					{
						tools.Globals.LogError(ex);
					}
					mail.MailDate = dtMailDate;

					// sender
					msg.GetSenderName(sbTemp);
					mail.Sender = sbTemp.ToString();
					msg.GetSenderEmail(sbTemp);
					mail.SenderMail = sbTemp.ToString();
					
					// if no sender name, copy sender email
					if (mail.Sender.Length == 0)
						mail.Sender = sbTemp.ToString();

					// reciever and subject
					msg.GetTo(sbTemp);
					mail.Recepients = sbTemp.ToString();
					msg.GetSubject(sbTemp);
					mail.Subject = sbTemp.ToString();

					// attacments count
					mail.AttachmentsCount = msg.GetAttachmentCount();

					// check if recepients exist otherwise dont add to list
					if (mail.Recepients != null && mail.Recepients.Length > 0)
						mails.Add(mail);
					msg.Dispose();

					// progress bar
					iCount++;
					if (pBar != null)
					{
						// calculate the progressbar value which differs from the row index
						// mails might not be on the first positions
						int iPBvalue = iCount * 100 / iRowCount;
						// The value is messages read times 100 divided by the total; for example,
						// 50 of 200 gives 25. DoEvents lets the form repaint during the loop.
						pBar.Value = iPBvalue;
						Application.DoEvents();
					}
				}
			}

			return mails;
		}

		internal static bool GetMailDetails(NetMAPI mapi, MailLetterData mail, Dictionary<string, bool> hmSaveAttachment)
		{
			// Walks to mail.MailIndex in the same sort order and throws if the sender email,
			// recipients or subject differ, since a changed folder shifts positions. Returns false
			// if the contents fail to load or the index is past the end.
			if (mapi.GetContents())
			{
				mapi.SortContents(false);
				MAPIMessage msg;
				StringBuilder sbTemp = new StringBuilder(1024);
				int iIndex = 0;
				while (mapi.GetNextMessage(out msg, false))
				{
					if (iIndex == mail.MailIndex)
					{
						// check sender
						msg.GetSenderEmail(sbTemp);
						if (mail.SenderMail != sbTemp.ToString())
							throw new Exception("Mail order has changed - sender differs. Please reload!");

						// check receiver
						msg.GetTo(sbTemp);
						if (mail.Recepients != sbTemp.ToString())
							throw new Exception("Mail order has changed - recepients differ. Please reload!");
						
						// check subject
						msg.GetSubject(sbTemp);
						if (mail.Subject != sbTemp.ToString())
							throw new Exception("Mail order has changed - subject differs. Please reload!");

						// rtf
						StringBuilder sbRtf = new StringBuilder(msg.GetRTFSize());
						msg.GetRTF(sbRtf);
						mail.MailRtf = sbRtf.ToString();

						// text
						StringBuilder sbText = new StringBuilder(msg.GetBodySize());
						msg.GetBody(sbText);
						mail.MailText = sbText.ToString();

						// get attachments
						String appTempDir = tools.Globals.GetAppTempDir(true);
						for (int i = 0; i < msg.GetAttachmentCount(); i++)
						{
							msg.GetAttachmentName(sbTemp, i);
							string sAttFileName = sbTemp.ToString();

							// An attachment is saved only when hmSaveAttachment maps its name to
							// true, so a null map saves nothing. Saved entries record the temp
							// directory plus the file-name part of the name, and the others record
							// an empty string. A name repeated within one mail overwrites the same
							// key.
							bool bSaveAtt = hmSaveAttachment != null && hmSaveAttachment.ContainsKey(sAttFileName) ? hmSaveAttachment[sAttFileName] : false;
							string sAttPath = bSaveAtt ? appTempDir + Path.DirectorySeparatorChar + Path.GetFileName(sAttFileName) : String.Empty;

							// save attachment to temporary directory
							if (bSaveAtt)
								msg.SaveAttachment(appTempDir, i);

							mail.Attachments[sAttFileName] = bSaveAtt ? sAttPath : String.Empty;
						}

						msg.Dispose();
						
						return true;
					}

					msg.Dispose();
					iIndex++;
				}
			}

			return false;
		}

		internal static void ClearAttachmentFiles(MailLetterData mail)
		{
			// Only non-empty paths are deleted. A failure on one file is logged, and the remaining
			// files are still tried.
			foreach (string sFileName in mail.Attachments.Keys)
			{
				string sFilePath = (String)mail.Attachments[sFileName];
				if (sFilePath != null && sFilePath.Length > 0)
				{
					try
					{
						if (File.Exists(sFilePath))
							File.Delete(sFilePath);
					}
					catch (Exception ex)
					{
						tools.Globals.LogError(ex);
					}
				}
			}
		}
		#endregion
	}
}
