using System;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.backuprestore
{
	/// <summary>
	/// Common code of the archive and restore dialogs
	/// </summary>
	internal class BackupUtils
	{
		#region Document list
		/// <summary>
		/// List item of a document: last modified, subject, owner, owner type (Tag = the document)
		/// </summary>
		internal static ListViewItem DocumentToListItem(Document doc)
		{
			object oParent = ParentUtils.GetDocumentParent(doc, false);

			// Never-modified documents show their added date. The Tag holds the document, and the
			// restore dialog reads it back from there.
			ListViewItem item = new ListViewItem(DateUtils.DateTimeToString(doc.docModified ?? doc.docAdded));
			item.SubItems.Add(doc.docSubject ?? String.Empty);
			item.SubItems.Add(ParentUtils.GetParentDesc(oParent));
			item.SubItems.Add(ParentUtils.GetParentTypeName(oParent));
			item.Tag = doc;
			return item;
		}
		#endregion
	}
}
