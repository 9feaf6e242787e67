using belvitor.db.model;

namespace belvitor.gui.tools
{
	/// <summary>
	/// One column of a table custom data field (kept in the field's cdSettings, see CustomDataUtils).
	/// </summary>
	internal class CustomDataColumn
	{
		private string sName;
		private string sFormat;
		private string sDefValue;
		/// <summary>
		/// ConvSettingsToColumns always assigns this, falling back to the default type when the
		/// stored id is unknown or invalid.
		/// </summary>
		private CustomDataType dataType;

		internal string Name
		{
			get { return sName; }
			set { sName = value; }
		}

		internal string Format
		{
			get { return sFormat; }
			set { sFormat = value; }
		}

		internal string DefValue
		{
			get { return sDefValue; }
			set { sDefValue = value; }
		}

		internal CustomDataType DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}
	}
}
