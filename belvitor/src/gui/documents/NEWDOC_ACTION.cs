/*
 * Ways to start a new document; NO_ACTION is 0, the enum default.
 */
namespace belvitor.gui.documents
{
	public enum NEWDOC_ACTION
	{
		NO_ACTION = 0,
		SCAN_DOC = 1,
		USE_TEMPLATE = 2,
		USE_CATEGORY_DOC = 3,
		IMPORT_DOC = 4,
		USE_HYPERLINK = 5,
		EMPTY_DOC = 6
	}
}
