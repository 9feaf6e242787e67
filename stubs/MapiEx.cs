// Stand-in for MAPIEx (Noel Dillabough's .NET wrapper of the native MAPIEx.dll over Windows Simple/Extended MAPI):
// there is no MAPI here, so Init() reports it unavailable (false) and every other call fails. Only the members that
// MapiEmailProvider and ImportMailUtils call. Sensitivity and SortFields are the program's own (004 MAPIEx/).
using System;
using System.Text;

namespace MAPIEx
{
	public class NetMAPI
	{
		/// <summary>Initialises MAPI: always false, MAPI is not available on this system.</summary>
		public static bool Init() { return false; }
		public static void Term() { }

		public bool Login() { return false; }
		public void Logout() { }
		public bool OpenMessageStore() { return false; }
		public bool OpenOutbox() { return false; }
		public bool OpenDrafts() { return false; }
		public bool OpenRootFolder() { return false; }
		public bool OpenSubFolder(string sFolderName) { return false; }
		public bool GetHierarchy() { return false; }
		public bool GetHierarchy(IntPtr pFolder) { return false; }
		public IntPtr GetNextSubFolder(StringBuilder sbFolderName) { return IntPtr.Zero; }
		public void ReleaseFolder(IntPtr pFolder) { }
		public bool GetContents() { return false; }
		public int RowCount { get { return 0; } }
		public void SortContents(bool bAscending) { }
		public bool GetNextMessage(out MAPIMessage message, bool bUnreadOnly)
		{
			message = null;
			return false;
		}
	}

	public class MAPIMessage : IDisposable
	{
		public enum Priority { IMPORTANCE_LOW, IMPORTANCE_NORMAL, IMPORTANCE_HIGH }
		public enum RecipientType { TO = 1, CC = 2, BCC = 3 }

		public bool Create(NetMAPI mapi, Priority priority) { return false; }
		public bool AddRecipient(string sEmail, RecipientType type) { return false; }
		public bool AddAttachment(string sPath, string sName) { return false; }
		public void SetSubject(string sSubject) { }
		public void SetBody(string sBody) { }
		/// <summary>Shows the mail client's form: 0, no form can be shown.</summary>
		public int ShowForm(NetMAPI mapi) { return 0; }
		public bool Send() { return false; }
		public bool GetReceivedTime(out DateTime dt)
		{
			dt = DateTime.MinValue;
			return false;
		}
		public bool GetSubmitTime(out DateTime dt)
		{
			dt = DateTime.MinValue;
			return false;
		}
		public void GetSenderName(StringBuilder sb) { }
		public void GetSenderEmail(StringBuilder sb) { }
		public void GetTo(StringBuilder sb) { }
		public void GetSubject(StringBuilder sb) { }
		public int GetAttachmentCount() { return 0; }
		public void GetAttachmentName(StringBuilder sb, int iIndex) { }
		public bool SaveAttachment(string sFolder, int iIndex) { return false; }
		public int GetRTFSize() { return 0; }
		public void GetRTF(StringBuilder sb) { }
		public int GetBodySize() { return 0; }
		public void GetBody(StringBuilder sb) { }
		public void Dispose() { }
	}
}
