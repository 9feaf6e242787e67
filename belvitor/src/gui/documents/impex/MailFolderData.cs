/*
 * Holds one MAPI mail folder as a node in the folder tree: its name, its parent, a native folder
 * pointer and its child folders. CompareTo orders folders by name, using the current culture and
 * ignoring case.
 */
using System;
using System.Collections.Generic;

namespace belvitor.gui.documents.impex
{
	/// <summary>
	/// A mail folder of the MAPI message store (ImportMailUtils.GetMailFolders), sorted by name.
	/// </summary>
	internal class MailFolderData : IComparable
	{
		#region fields
		internal MailFolderData Parent = null;
		internal IntPtr FolderPtr = IntPtr.Zero;
		internal string FolderName = string.Empty;
		internal List<MailFolderData> SubFolders = new List<MailFolderData>();
		#endregion

		public int CompareTo(object obj)
		{
			MailFolderData other = obj as MailFolderData;
			// Any object that is not a folder, including null, compares as smaller, so such
			// objects sort before every folder.
			if (other == null) return 1;
			return string.Compare(FolderName, other.FolderName, StringComparison.CurrentCultureIgnoreCase);
		}

		public override string ToString()
		{
			return FolderName;
		}
	}
}
