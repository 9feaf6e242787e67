namespace belvitor.gui.tools
{
	/// <summary>
	/// Generic types of custom data (CustomDataType.cdtGenType).
	/// </summary>
	internal class CDGenTypes
	{
		/// <summary>
		/// Each code is matched by the switches in CustomDataUtils, so the letters must stay
		/// distinct.
		/// </summary>
		internal const char DG_TEXT = 't';
		internal const char DG_NUMBER = 'n';
		internal const char DG_DATE = 'd';
		internal const char DG_YES_NO = 'b';
		internal const char DG_LIST = 'l';
		internal const char DG_TABLE = 'a';
		internal const char DG_ENUM = 'e';
	}
}
