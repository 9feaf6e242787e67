/*
 * Configures a BaseDS for Note rows (alias nt) tied to a document through DocumentNote links
 * (alias dn).
 */
using belvitor.db.model;
namespace belvitor.gui.ds.contacts {
	/// <summary>
	/// Summary description for DocumentNotesDS.
	/// </summary>
	internal class DocumentNotesDS : BaseDS {
		internal DocumentNotesDS(Document document) : base(typeof(Note), "nt", "document", document) {
			SetRelData(typeof(DocumentNote), "dn", "note");
		}
	}
}
