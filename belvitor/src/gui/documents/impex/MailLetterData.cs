using System;
using System.Collections.Generic;

namespace belvitor.gui.documents.impex
{
	/// <summary>
	/// One mail letter of an opened MAPI folder (ImportMailUtils.GetOpenedFolderMails / GetMailDetails).
	/// </summary>
	internal class MailLetterData
	{
		#region fields
		/// <summary>
		/// Position in the folder's sorted contents, counting mails that were not listed. It is
		/// checked again by GetMailDetails.
		/// </summary>
		internal int MailIndex = 0;
		/// <summary>
		/// True only when a received time was found; MailDate then holds the submit time, or
		/// MinValue if neither time is present.
		/// </summary>
		internal bool IsIncomingMail = false;
		internal DateTime MailDate = DateTime.MinValue;
		internal string Sender = string.Empty;
		internal string SenderMail = string.Empty;
		internal string Recepients = string.Empty;
		internal string Subject = string.Empty;
		internal int AttachmentsCount = 0;
		internal string MailRtf = string.Empty;
		internal string MailText = string.Empty;
		/// <summary>Attachment name -> path of its saved temp file, or empty when not saved.</summary>
		internal Dictionary<string, string> Attachments = new Dictionary<string, string>();
		#endregion
	}
}
