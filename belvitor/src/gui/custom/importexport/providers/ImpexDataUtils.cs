/*
 * Finds the highest leading row number among imported CustomData descriptions, returning 0 for an
 * empty list.
 */
using System.Drawing.Text;
using System.Windows.Forms;

using iTextSharp.text;
using iTextSharp.text.pdf;

using belvitor.db.config;
using belvitor.db.model;
using belvitor.db.dao;
using belvitor.db.repo;

using belvitor.gui.tools;

namespace belvitor.gui.custom.importexport.providers
{
	internal class ImpexDataUtils
	{
		/// <summary>
		/// The highest row number of the imported data items (named "row_field")
		/// </summary>
		internal static int GetMaxRowNum(System.Collections.IList alData)
		{
			int iMax = 0;
			foreach (CustomData cd in alData)
			{
				int iPos = cd.cdDescr.IndexOf('_');
				int iNum;
				// For example, "12_name" gives 12. A description with no underscore, a leading
				// underscore, or a prefix with a sign, space or other non-digit is skipped.
				if (iPos > 0 && System.Int32.TryParse(cd.cdDescr.Substring(0, iPos), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out iNum) && iNum > iMax)
				{
					iMax = iNum;
				}
			}
			return iMax;
		}
	}
}
