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
	}
}
