// Stand-in for the OpenOffice.org UNO CLI bridge (cli_basetypes, cli_cppuhelper, cli_oootypes: namespaces uno,
// uno.util, unoidl.com.sun.star.*) and the OpenOffice host behind it, which cannot run here (Debian has no CLI UNO
// bridge). Only the interfaces and members the OpenOffice document providers call. Instead of a running office,
// Bootstrap gives a "desktop" that works on the ODF file itself (a zip with content.xml): load, text of Writer
// documents, sheets and slides, search/replace, store and store as text (csv). There is no printer: print reports it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace uno
{
	/// <summary>A value with its UNO type.</summary>
	public struct Any
	{
		private readonly object value;
		private readonly System.Type type;
		public Any(object value)
		{
			this.value = value;
			type = value != null ? value.GetType() : typeof(void);
		}
		public Any(System.Type type, object value)
		{
			this.value = value;
			this.type = type;
		}
		public object Value { get { return value; } }
		public System.Type Type { get { return type; } }
	}
}

namespace unoidl.com.sun.star.uno
{
	public interface XComponentContext { unoidl.com.sun.star.lang.XMultiComponentFactory getServiceManager(); }
}

namespace unoidl.com.sun.star.lang
{
	public interface XComponent { }
	public interface XMultiComponentFactory { }
	public interface XMultiServiceFactory { object createInstance(string aServiceSpecifier); }
}

namespace unoidl.com.sun.star.beans
{
	public class PropertyValue
	{
		public string Name;
		public global::uno.Any Value;
	}
	public interface XPropertySet { void setPropertyValue(string aPropertyName, global::uno.Any aValue); }
}

namespace unoidl.com.sun.star.frame
{
	using unoidl.com.sun.star.beans;
	using unoidl.com.sun.star.lang;
	public interface XComponentLoader { XComponent loadComponentFromURL(string URL, string TargetFrameName, int SearchFlags, PropertyValue[] Arguments); }
	public interface XDesktop { bool terminate(); }
	public interface XStorable { void store(); void storeAsURL(string sURL, PropertyValue[] lArguments); }
}

namespace unoidl.com.sun.star.util
{
	public interface XCloseable { void close(bool DeliverOwnership); }
	public interface XSearchDescriptor : unoidl.com.sun.star.beans.XPropertySet { void setSearchString(string aString); }
	public interface XReplaceDescriptor : XSearchDescriptor { void setReplaceString(string aReplaceString); }
	public interface XReplaceable { XReplaceDescriptor createReplaceDescriptor(); int replaceAll(XSearchDescriptor xDesc); }
}

namespace unoidl.com.sun.star.view
{
	public interface XPrintable
	{
		void setPrinter(unoidl.com.sun.star.beans.PropertyValue[] aPrinter);
		void print(unoidl.com.sun.star.beans.PropertyValue[] xOptions);
	}
}

namespace unoidl.com.sun.star.text
{
	public interface XTextRange { string getString(); }
	public interface XText : XTextRange { }
	public interface XTextDocument { XText getText(); }
}

namespace unoidl.com.sun.star.container
{
	public interface XElementAccess { bool hasElements(); }
	public interface XIndexAccess : XElementAccess { int getCount(); global::uno.Any getByIndex(int Index); }
}

namespace unoidl.com.sun.star.sheet
{
	public interface XSpreadsheets { }
	public interface XSpreadsheet { }
	public interface XSpreadsheetDocument { XSpreadsheets getSheets(); }
}

namespace unoidl.com.sun.star.drawing
{
	public interface XShape { }
	public interface XDrawPage : unoidl.com.sun.star.container.XIndexAccess { }
	public interface XDrawPages : unoidl.com.sun.star.container.XIndexAccess { }
	public interface XDrawPagesSupplier { XDrawPages getDrawPages(); }
}

// Namespaces that the providers import without using a type from them (kept so that their using lines compile).
namespace unoidl.com.sun.star.awt { public interface XWindow { } }
namespace unoidl.com.sun.star.bridge { public interface XUnoUrlResolver { } }
namespace unoidl.com.sun.star.document { public interface XDocumentInsertable { } }
namespace unoidl.com.sun.star.ui.dialogs { public interface XFilePicker { } }

namespace uno.util
{
	using unoidl.com.sun.star.beans;
	using unoidl.com.sun.star.container;
	using unoidl.com.sun.star.drawing;
	using unoidl.com.sun.star.frame;
	using unoidl.com.sun.star.lang;
	using unoidl.com.sun.star.sheet;
	using unoidl.com.sun.star.text;
	using unoidl.com.sun.star.util;
	using unoidl.com.sun.star.view;
	using XComponentContext = unoidl.com.sun.star.uno.XComponentContext;

	/// <summary>
	/// Returns a context without any installed office; the real Bootstrap.bootstrap starts or
	/// connects to an office process and throws when it cannot.
	/// </summary>
	public static class Bootstrap
	{
		/// <summary>The context of the stand-in office (always available: it needs no installed office).</summary>
		public static XComponentContext bootstrap() { return new OdfContext(); }
	}

	internal class OdfContext : XComponentContext, XMultiComponentFactory, XMultiServiceFactory
	{
		public XMultiComponentFactory getServiceManager() { return this; }
		/// <summary>
		/// Only the Desktop service gives an object; any other name gives null, while the office's
		/// service manager creates many services.
		/// </summary>
		public object createInstance(string sService)
		{
			if (sService == "com.sun.star.frame.Desktop") return new OdfDesktop();
			return null;
		}
	}

	internal class OdfDesktop : XComponentLoader, XDesktop
	{
		/// <summary>
		/// Only the ReadOnly argument is read; the frame name, search flags and properties such as
		/// Hidden or FilterName are ignored, and no office frame is opened.
		/// </summary>
		public XComponent loadComponentFromURL(string sUrl, string sFrame, int iFlags, PropertyValue[] args)
		{
			bool bReadOnly = false;
			if (args != null)
				foreach (PropertyValue pv in args)
					if (pv != null && pv.Name == "ReadOnly" && pv.Value.Value is bool) bReadOnly = (bool)pv.Value.Value;
			return new OdfDocument(OdfDocument.UrlToPath(sUrl), bReadOnly);
		}
		/// <summary>
		/// Always true; in OpenOffice terminate gives false when a listener vetoes it.
		/// </summary>
		public bool terminate() { return true; }
	}

	/// <summary>An ODF document (text, spreadsheet or presentation) loaded from its zip file.</summary>
	internal class OdfDocument : XComponent, XTextDocument, XText, XReplaceable, XStorable, XCloseable, XPrintable,
		XSpreadsheetDocument, XSpreadsheets, XIndexAccess, XDrawPagesSupplier, XDrawPages
	{
		internal const string NsOffice = "urn:oasis:names:tc:opendocument:xmlns:office:1.0";
		internal const string NsText = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
		internal const string NsTable = "urn:oasis:names:tc:opendocument:xmlns:table:1.0";
		internal const string NsDraw = "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0";

		private string sPath;
		private readonly bool bReadOnly;
		private XmlDocument xmlContent;
		private XmlNamespaceManager nsm;

		internal OdfDocument(string sPath, bool bReadOnly)
		{
			this.sPath = sPath;
			this.bReadOnly = bReadOnly;
			if (!File.Exists(sPath)) throw new FileNotFoundException("Document not found", sPath);
			using (ZipArchive zip = ZipFile.OpenRead(sPath))
			{
				ZipArchiveEntry entry = zip.GetEntry("content.xml");
				if (entry == null) throw new IOException("Not an OpenDocument file (no content.xml): " + sPath);
				xmlContent = new XmlDocument { PreserveWhitespace = true };
				using (Stream s = entry.Open()) xmlContent.Load(s);
			}
			nsm = new XmlNamespaceManager(xmlContent.NameTable);
			nsm.AddNamespace("office", NsOffice);
			nsm.AddNamespace("text", NsText);
			nsm.AddNamespace("table", NsTable);
			nsm.AddNamespace("draw", NsDraw);
		}

		internal static string UrlToPath(string sUrl)
		{
			string s = sUrl;
			if (s.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) s = Uri.UnescapeDataString(s.Substring(5)).TrimStart('/');
			if (Path.DirectorySeparatorChar == '/' && !s.StartsWith("/")) s = "/" + s;
			return s.Replace('/', Path.DirectorySeparatorChar);
		}

		private XmlElement Body
		{
			get
			{
				XmlNode n = xmlContent.SelectSingleNode("/office:document-content/office:body/*", nsm);
				if (n == null) throw new IOException("The document has no body: " + sPath);
				return (XmlElement)n;
			}
		}

		#region text
		public XText getText() { return this; }
		public string getString() { return OdfText.GetText(Body, "\n"); }
		#endregion

		#region replace
		public XReplaceDescriptor createReplaceDescriptor() { return new OdfReplaceDescriptor(); }
		public int replaceAll(XSearchDescriptor desc) { return OdfText.ReplaceAll(Body, (OdfReplaceDescriptor)desc); }
		#endregion

		#region sheets (spreadsheet) and draw pages (presentation)
		public XSpreadsheets getSheets() { return this; }
		public XDrawPages getDrawPages() { return this; }

		private List<XmlElement> Parts()
		{
			List<XmlElement> lst = new List<XmlElement>();
			foreach (XmlNode n in Body.SelectNodes("table:table | draw:page", nsm)) lst.Add((XmlElement)n);
			return lst;
		}
		public bool hasElements() { return getCount() > 0; }
		public int getCount() { return Parts().Count; }
		/// <summary>
		/// A bad index throws ArgumentOutOfRangeException here, not UNO's
		/// IndexOutOfBoundsException.
		/// </summary>
		public global::uno.Any getByIndex(int i)
		{
			XmlElement e = Parts()[i];
			if (e.LocalName == "page") return new global::uno.Any(typeof(XDrawPage), new OdfPart(e));
			return new global::uno.Any(typeof(XSpreadsheet), new OdfPart(e));
		}
		#endregion

		#region store, close, print
		/// <summary>
		/// Only content.xml is rewritten; styles, metadata and other zip entries stay as loaded,
		/// unlike OpenOffice, which writes the whole document.
		/// </summary>
		public void store()
		{
			if (bReadOnly) throw new IOException("The document was loaded read-only: " + sPath);
			using (ZipArchive zip = ZipFile.Open(sPath, ZipArchiveMode.Update))
			{
				ZipArchiveEntry old = zip.GetEntry("content.xml");
				if (old != null) old.Delete();
				ZipArchiveEntry entry = zip.CreateEntry("content.xml", CompressionLevel.Optimal);
				using (Stream s = entry.Open())
				using (XmlWriter w = XmlWriter.Create(s, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
					xmlContent.Save(w);
			}
		}

		/// <summary>Stores a copy: as text when a text/csv filter is asked (cells of each row joined by the
		/// FilterOptions field separator, UTF-8), otherwise as the ODF file with its current content.</summary>
		public void storeAsURL(string sUrl, PropertyValue[] args)
		{
			string sFilter = null, sOptions = null;
			if (args != null)
				foreach (PropertyValue pv in args)
				{
					if (pv == null) continue;
					if (pv.Name == "FilterName") sFilter = pv.Value.Value as string;
					if (pv.Name == "FilterOptions") sOptions = pv.Value.Value as string;
				}
			string sTarget = UrlToPath(sUrl);
			// Other filters, such as PDF export, still get a copy of the ODF file instead of that
			// format.
			if (sFilter != null && (sFilter.StartsWith("Text") || sFilter.IndexOf("csv", StringComparison.OrdinalIgnoreCase) >= 0))
			{
				string sSep = "\t";
				int iSep;
				// Only the separator token of FilterOptions is read; the text delimiter and
				// character set tokens are ignored, the output is UTF-8 without quoting, and all
				// tables are written, whereas OpenOffice's CSV filter writes only the active
				// sheet.
				if (sOptions != null && int.TryParse(sOptions.Split(',')[0], out iSep)) sSep = ((char)iSep).ToString();
				File.WriteAllText(sTarget, OdfText.GetTableText(Body, sSep), new UTF8Encoding(false));
				return;
			}
			if (!string.Equals(Path.GetFullPath(sTarget), Path.GetFullPath(sPath))) File.Copy(sPath, sTarget, true);
			// The path is put back, so the document keeps its loaded location, unlike OpenOffice's
			// storeAsURL, which moves the document to the new URL.
			string sOld = sPath;
			sPath = sTarget;
			try { store(); } finally { sPath = sOld; }
		}

		/// <summary>
		/// Only drops the parsed content: DeliverOwnership is ignored, no close listener is asked,
		/// and later reads of the text throw NullReferenceException.
		/// </summary>
		public void close(bool bDeliverOwnership) { xmlContent = null; }

		/// <summary>
		/// setPrinter ignores its settings and print always throws, where OpenOffice prints the
		/// document.
		/// </summary>
		public void setPrinter(PropertyValue[] aPrinter) { }
		public void print(PropertyValue[] xOptions)
		{
			throw new NotSupportedException("OpenOffice printing is not available: there is no office host here.");
		}
		#endregion
	}

	/// <summary>A sheet or a slide: replace within it; a slide also gives its shapes.</summary>
	internal class OdfPart : XSpreadsheet, XDrawPage, XReplaceable
	{
		private readonly XmlElement element;
		internal OdfPart(XmlElement element) { this.element = element; }

		private List<XmlElement> Shapes()
		{
			List<XmlElement> lst = new List<XmlElement>();
			foreach (XmlNode n in element.ChildNodes)
				if (n is XmlElement && n.NamespaceURI == OdfDocument.NsDraw) lst.Add((XmlElement)n);
			return lst;
		}
		public bool hasElements() { return getCount() > 0; }
		public int getCount() { return Shapes().Count; }
		public global::uno.Any getByIndex(int i) { return new global::uno.Any(typeof(XShape), new OdfShape(Shapes()[i])); }
		public XReplaceDescriptor createReplaceDescriptor() { return new OdfReplaceDescriptor(); }
		public int replaceAll(XSearchDescriptor desc) { return OdfText.ReplaceAll(element, (OdfReplaceDescriptor)desc); }
	}

	/// <summary>A shape of a slide; its text when it holds paragraphs.</summary>
	internal class OdfShape : XShape, XText
	{
		private readonly XmlElement element;
		internal OdfShape(XmlElement element) { this.element = element; }
		public string getString() { return OdfText.GetText(element, "\n"); }
	}

	internal class OdfReplaceDescriptor : XReplaceDescriptor
	{
		internal string SearchString = string.Empty, ReplaceString = string.Empty;
		internal bool SearchWords, SearchCaseSensitive;
		public void setSearchString(string s) { SearchString = s ?? string.Empty; }
		public void setReplaceString(string s) { ReplaceString = s ?? string.Empty; }
		/// <summary>
		/// Only SearchWords and SearchCaseSensitive take effect; other names such as
		/// SearchRegularExpression are silently ignored, where OpenOffice honours them and rejects
		/// unknown ones with UnknownPropertyException.
		/// </summary>
		public void setPropertyValue(string sName, global::uno.Any value)
		{
			if (sName == "SearchWords" && value.Value is bool) SearchWords = (bool)value.Value;
			if (sName == "SearchCaseSensitive" && value.Value is bool) SearchCaseSensitive = (bool)value.Value;
		}
	}

	/// <summary>Text of paragraphs and search/replace across the text nodes of each paragraph.</summary>
	internal static class OdfText
	{
		private static bool IsParagraph(XmlNode n) { return n.NamespaceURI == OdfDocument.NsText && (n.LocalName == "p" || n.LocalName == "h"); }

		internal static string GetText(XmlElement root, string sLineSep)
		{
			StringBuilder sb = new StringBuilder();
			foreach (XmlElement p in Paragraphs(root))
			{
				if (sb.Length > 0) sb.Append(sLineSep);
				AppendText(p, sb);
			}
			return sb.ToString();
		}

		/// <summary>Text of the tables (rows, cells joined by sSep); for a document without tables, its paragraphs.</summary>
		internal static string GetTableText(XmlElement root, string sSep)
		{
			StringBuilder sb = new StringBuilder();
			XmlNodeList rows = root.GetElementsByTagName("table-row", OdfDocument.NsTable);
			if (rows.Count == 0) return GetText(root, "\n");
			foreach (XmlElement row in rows)
			{
				List<string> cells = new List<string>();
				foreach (XmlNode c in row.ChildNodes)
				{
					if (!(c is XmlElement) || c.NamespaceURI != OdfDocument.NsTable) continue;
					int iRep = 1;
					int.TryParse(((XmlElement)c).GetAttribute("number-columns-repeated", OdfDocument.NsTable), out iRep);
					string sCell = GetText((XmlElement)c, " ");
					for (int i = 0; i < Math.Max(1, Math.Min(iRep, 1024)); i++) cells.Add(sCell);
				}
				while (cells.Count > 0 && cells[cells.Count - 1].Length == 0) cells.RemoveAt(cells.Count - 1);
				if (cells.Count == 0) continue;
				sb.Append(string.Join(sSep, cells.ToArray())).Append("\n");
			}
			return sb.ToString();
		}

		private static List<XmlElement> Paragraphs(XmlElement root)
		{
			List<XmlElement> lst = new List<XmlElement>();
			if (IsParagraph(root))
			{
				lst.Add(root);
				return lst;
			}
			foreach (XmlNode n in root.ChildNodes)
				if (n is XmlElement) lst.AddRange(Paragraphs((XmlElement)n));
			return lst;
		}

		private static void AppendText(XmlNode n, StringBuilder sb)
		{
			foreach (XmlNode c in n.ChildNodes)
			{
				if (c is XmlText || c is XmlWhitespace || c is XmlSignificantWhitespace) sb.Append(c.Value);
				else if (c is XmlElement && c.NamespaceURI == OdfDocument.NsText)
				{
					if (c.LocalName == "s")
					{
						int iCnt = 1;
						int.TryParse(((XmlElement)c).GetAttribute("c", OdfDocument.NsText), out iCnt);
						sb.Append(' ', Math.Max(1, iCnt));
					}
					else if (c.LocalName == "tab") sb.Append('\t');
					else if (c.LocalName == "line-break") sb.Append('\n');
					else if (c.LocalName != "note" && c.LocalName != "bookmark") AppendText(c, sb);
				}
				else if (c is XmlElement) AppendText(c, sb);
			}
		}

		private static void TextNodes(XmlNode n, List<XmlNode> lst)
		{
			foreach (XmlNode c in n.ChildNodes)
			{
				if (c is XmlText || c is XmlSignificantWhitespace) lst.Add(c);
				else if (c is XmlElement && !(c.NamespaceURI == OdfDocument.NsText && c.LocalName == "note")) TextNodes(c, lst);
			}
		}

		/// <summary>Replaces every match in each paragraph, also where the match spans several text nodes
		/// (formatting runs): the replacement goes into the node where the match starts.</summary>
		internal static int ReplaceAll(XmlElement root, OdfReplaceDescriptor desc)
		{
			if (desc.SearchString.Length == 0) return 0;
			StringComparison cmp = desc.SearchCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			int iCount = 0;
			foreach (XmlElement p in Paragraphs(root))
			{
				List<XmlNode> nodes = new List<XmlNode>();
				TextNodes(p, nodes);
				iCount += ReplaceRest(nodes, desc, cmp, 0);
			}
			return iCount;
		}

		private static int ReplaceRest(List<XmlNode> nodes, OdfReplaceDescriptor desc, StringComparison cmp, int iStart)
		{
			int iCount = 0;
			for (; ; )
			{
				StringBuilder sb = new StringBuilder();
				foreach (XmlNode n in nodes) sb.Append(n.Value);
				string sAll = sb.ToString();
				if (iStart >= sAll.Length) return iCount;
				int iRel = FindMatch(sAll.Substring(iStart), desc, cmp);
				if (iRel < 0) return iCount;
				int iPos = iStart + iRel, iEnd = iPos + desc.SearchString.Length, iOfs = 0;
				bool bPlaced = false;
				foreach (XmlNode n in nodes)
				{
					int iLen = n.Value.Length, iFrom = Math.Max(iPos, iOfs), iTo = Math.Min(iEnd, iOfs + iLen);
					if (iFrom < iTo)
					{
						string sVal = n.Value;
						n.Value = sVal.Substring(0, iFrom - iOfs) + (bPlaced ? string.Empty : desc.ReplaceString) + sVal.Substring(iTo - iOfs);
						bPlaced = true;
					}
					iOfs += iLen;
				}
				iCount++;
				iStart = iPos + desc.ReplaceString.Length;
			}
		}

		private static int FindMatch(string sAll, OdfReplaceDescriptor desc, StringComparison cmp)
		{
			int iFrom = 0;
			for (; ; )
			{
				int iPos = sAll.IndexOf(desc.SearchString, iFrom, cmp);
				if (iPos < 0 || !desc.SearchWords) return iPos;
				int iEnd = iPos + desc.SearchString.Length;
				bool bStart = iPos == 0 || !char.IsLetterOrDigit(sAll[iPos - 1]);
				bool bEnd = iEnd >= sAll.Length || !char.IsLetterOrDigit(sAll[iEnd]);
				if (bStart && bEnd) return iPos;
				iFrom = iPos + 1;
			}
		}
	}
}
