/*
 * Sets up a CustomData data source for one Document, relating the two through DocumentCustomData.
 */
using belvitor.db.model;

namespace belvitor.gui.ds.contacts
{
	internal class DocumentCustomDataDS : BaseDS {
		internal DocumentCustomDataDS(Document document) 
			: base(typeof(CustomData), "cd", "document", document) {
			this.SetRelData(typeof(DocumentCustomData), "dcd","customData");
		}
	}

}
