/*
 * Runs the OpenOffice document providers and the Excel import preview on files built in the test
 * itself. MakeOdf writes a small ODF package whose content.xml wraps a given body. The Writer,
 * Calc and Impress providers are each called in the same order: IsDocumentOfType or
 * InitApplication, PopulateDocumentData to replace [key] markers from a Hashtable,
 * GetDocumentText, then TermApplication. The Excel test writes an .xlsx with NPOI, reads sample
 * rows through ExcelHelper, and checks that the thread culture is restored afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Xunit;

using ICSharpCode.SharpZipLib.Zip;

using belvitor.gui.custom.importexport.providers;
using belvitor.gui.docproviders.providers;

namespace belvitor.tests
{
	/// <summary>
	/// The OpenOffice providers on the stand-in office (stubs/Uno.cs), which works on the ODF file itself;
	/// the Excel import preview on the stand-in of the Excel host (stubs/ExcelInterop.cs, on NPOI).
	/// </summary>
	[Collection("BelviTor")]
	public class DocumentProvidersTests
	{
		/// <summary>
		/// Declares the office, text, table and draw prefixes that the bodies passed to MakeOdf
		/// use.
		/// </summary>
		private const string OdfNs = "xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" "
			+ "xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\" xmlns:table=\"urn:oasis:names:tc:opendocument:xmlns:table:1.0\" "
			+ "xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\"";

		/// <summary>A minimal ODF file: mimetype (stored, first), manifest and content.xml with the given body.</summary>
		private static string MakeOdf(string sDir, string sName, string sMime, string sBody)
		{
			string sFile = Path.Combine(sDir, sName);
			using (ZipOutputStream zip = new ZipOutputStream(File.Create(sFile)))
			{
				// The mimetype entry is written first and uncompressed, as ODF requires; its size
				// and CRC are set before PutNextEntry so the stored entry's header carries them.
				byte[] btMime = Encoding.ASCII.GetBytes(sMime);
				ZipEntry e = new ZipEntry("mimetype") { CompressionMethod = CompressionMethod.Stored, Size = btMime.Length };
				ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
				crc.Update(btMime);
				e.Crc = crc.Value;
				zip.PutNextEntry(e);
				zip.Write(btMime, 0, btMime.Length);
				// The manifest is an empty element, and content.xml wraps the given body in
				// office:body with the declared prefixes.
				foreach (string[] part in new[] {
					new[] { "META-INF/manifest.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><manifest:manifest xmlns:manifest=\"urn:oasis:names:tc:opendocument:xmlns:manifest:1.0\"/>" },
					new[] { "content.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><office:document-content " + OdfNs + " office:version=\"1.2\"><office:body>" + sBody + "</office:body></office:document-content>" } })
				{
					zip.PutNextEntry(new ZipEntry(part[0]));
					byte[] bt = Encoding.UTF8.GetBytes(part[1]);
					zip.Write(bt, 0, bt.Length);
				}
			}
			return sFile;
		}

		[Fact]
		public void OpenOfficeProvidersPopulateAndReadDocumentsOnTheStandInOffice()
		{
			TestEnv.StartDb();
			string sDir = TestEnv.NewTempDir("odf");
			// The two keys fill the [coName] and [docSubject] markers in all three documents.
			Hashtable htData = new Hashtable();
			htData["coName"] = "ACME Ltd.";
			htData["docSubject"] = "Offer 17";

			// Writer: the keys of the data are replaced, an unknown one stays
			string sOdt = MakeOdf(sDir, "letter.odt", "application/vnd.oasis.opendocument.text",
				"<office:text><text:p>To: [coName]</text:p><text:p>Re: [docSubject], [unknown]</text:p></office:text>");
			OpenOfficeDocProvider doc = new OpenOfficeDocProvider();
			Assert.True(doc.IsDocumentOfType(sOdt));
			doc.InitApplication(sOdt);
			doc.PopulateDocumentData(sOdt, htData);
			// The paragraphs come back joined by \n; both known keys are replaced, and [unknown]
			// stays as written.
			Assert.Equal("To: ACME Ltd.\nRe: Offer 17, [unknown]", doc.GetDocumentText(sOdt));
			doc.TermApplication();

			// Calc: the text of the sheet comes as tab-separated rows
			string sOds = MakeOdf(sDir, "list.ods", "application/vnd.oasis.opendocument.spreadsheet",
				"<office:spreadsheet><table:table table:name=\"S1\"><table:table-row><table:table-cell><text:p>[coName]</text:p></table:table-cell>"
				+ "<table:table-cell/><table:table-cell><text:p>42</text:p></table:table-cell></table:table-row></table:table></office:spreadsheet>");
			OpenOfficeCalcProvider calc = new OpenOfficeCalcProvider();
			calc.InitApplication(sOds);
			calc.PopulateDocumentData(sOds, htData);
			// The empty middle cell still yields its tab, so the row reads name, empty, 42;
			// trailing line breaks are trimmed before the comparison.
			Assert.Equal("ACME Ltd.\t\t42", calc.GetDocumentText(sOds).TrimEnd('\n', '\r'));
			calc.TermApplication();

			// Impress: text of the shapes of each slide
			string sOdp = MakeOdf(sDir, "slides.odp", "application/vnd.oasis.opendocument.presentation",
				"<office:presentation><draw:page draw:name=\"p1\"><draw:frame><draw:text-box><text:p>Offer for [coName]</text:p></draw:text-box></draw:frame></draw:page></office:presentation>");
			OpenOfficeImpressProvider impress = new OpenOfficeImpressProvider();
			impress.InitApplication(sOdp);
			impress.PopulateDocumentData(sOdp, htData);
			// Contains is used because the slide text is checked only for the replaced sentence.
			Assert.Contains("Offer for ACME Ltd.", impress.GetDocumentText(sOdp));
			impress.TermApplication();
		}

		[Fact]
		public void ExcelPreviewReadsTheFirstRowsOfTheSheet()
		{
			TestEnv.StartDb();
			string sFile = Path.Combine(TestEnv.NewTempDir("xlspreview"), "orders.xlsx");
			NPOI.XSSF.UserModel.XSSFWorkbook book = new NPOI.XSSF.UserModel.XSSFWorkbook();
			NPOI.SS.UserModel.ISheet sheet = book.CreateSheet("Orders");
			// Numeric strings are written as numbers and empty ones are skipped, so the preview
			// must turn 12.5 back into text and report the missing cell of Beta as an empty
			// string.
			string[][] rows = { new[] { "no", "customer", "sum" }, new[] { "1", "ACME", "12.5" }, new[] { "2", "Beta", "" }, new[] { "3", "Gamma", "7" } };
			for (int r = 0; r < rows.Length; r++)
				for (int c = 0; c < 3; c++)
				{
					double d;
					if (rows[r][c].Length == 0) continue;
					if (double.TryParse(rows[r][c], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d))
						(sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(d);
					else
						(sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
				}
			// This row sits after empty rows 4 and 5, away from the block that starts at A1.
			sheet.CreateRow(6).CreateCell(0).SetCellValue("after an empty row");
			using (FileStream fs = File.Create(sFile)) book.Write(fs, false);

			// The current culture object is captured before the helper starts, so that the end can
			// check the very same object is current again.
			System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
			ExcelHelper helper = new ExcelHelper();
			helper.InitExcelApp();
			// At most 3 rows are asked for; the result is keyed by row index from 0, with one
			// string per cell.
			System.Collections.Generic.Dictionary<int, string[]> sample = helper.GetSampleRows(sFile, 3);

			Assert.Equal(3, sample.Count); // at most iMaxRows rows of the region around A1
			Assert.Equal(new[] { "no", "customer", "sum" }, sample[0]);
			Assert.Equal(new[] { "1", "ACME", "12.5" }, sample[1]);
			Assert.Equal(new[] { "2", "Beta", "" }, sample[2]);
			Assert.Same(ci, System.Threading.Thread.CurrentThread.CurrentCulture); // the culture is back after Excel ended
		}
	}
}
