/*
 * Integration tests in the shared "BelviTor" collection that drive the application's import/export
 * providers, folder entry forms, document archive and restore, the zip helper, Firebird
 * backup/restore and the updaters against a started test database. Most tests call TestEnv.StartDb
 * first and give the objects they create unique names built from a Guid. The import tests share
 * ImportThenExport: a settings Hashtable from FieldSettings is handed to InitImportExport, the
 * file name is put into that same table afterwards, and then ImportData or ExportData runs and
 * TermImportExport closes the pass. The archive tests configure the directory provider through its
 * settings panel, record the archive in the database, and restore through the provider looked up
 * by the stored type.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

using FirebirdSql.Data.FirebirdClient;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

using belvitor.db;
using belvitor.db.config;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.providers;
using belvitor.db.repo;
using belvitor.gui.archproviders;
using belvitor.gui.archproviders.providers;
using belvitor.gui.backuprestore;
using belvitor.gui.categories;
using belvitor.gui.custom.importexport;
using belvitor.gui.customdata;
using belvitor.gui.db.config;
using belvitor.gui.ds;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.docs;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;
using belvitor.gui.main;
using belvitor.gui.processes;
using belvitor.gui.settings;
using belvitor.gui.tools;
using belvitor.restore.tools;

namespace belvitor.tests
{
	/// <summary>
	/// Data import/export (delimited, fixed length, Excel), archive and restore of documents, zip wrapper,
	/// database backup/restore and version update
	/// </summary>
	[Collection("BelviTor")]
	public class ImpexArchiveTests
	{
		#region Import / export
		/// <summary>
		/// Each call makes a new workflow under category 1 and wraps it in a custom data store. The
		/// store starts with no data, and ImportThenExport's Assert.Empty check depends on that.
		/// </summary>
		private static IBaseDS NewWorkflowData()
		{
			Workflow wf = WorkflowsDS.CreateWorkflow(CacheDAO.GetCategoryByID(1), "Impex " + Guid.NewGuid(), true);
			return new WorkflowCustomDataDS(wf);
		}

		/// <summary>Three fields (name text, amount number, date) as the dialogs store them</summary>
		private static Hashtable FieldSettings(string sShortName)
		{
			Hashtable ht = new Hashtable();
			// The three lengths match the fixed-length columns in the test input: "name      " is
			// 10 characters, "    12.5" is 8 and "01.02.2020" is 10, so each line is 28
			// characters.
			string[] asNames = { "name", "amount", "date" };
			int[] aiTypes = { (int)BaseDataType.TYPE_TEXT, (int)BaseDataType.TYPE_NUMBER, (int)BaseDataType.TYPE_DATE };
			int[] aiLens = { 10, 8, 10 };
			ClientSettings.SetHashSettingInt(ht, "iFieldsNumber", 3);
			for (int i = 0; i < 3; i++)
			{
				ClientSettings.SetHashSetting(ht, "sFieldName" + i, asNames[i]);
				ClientSettings.SetHashSettingInt(ht, "iFieldType" + i, aiTypes[i]);
				ClientSettings.SetHashSettingInt(ht, "iFieldLen" + i, aiLens[i]);
				// Trimming both sides turns the padded fixed-length value "Alpha     " back into
				// "Alpha" before it is stored.
				ClientSettings.SetHashSettingInt(ht, "sFieldTrim" + i, (int)FileHelpers.TrimMode.Both);
			}
			ClientSettings.SetHashSetting(ht, "sFieldDelimiter", ";");
			ClientSettings.SetHashSetting(ht, "sDateFormat", "dd.MM.yyyy");
			ClientSettings.SetHashSetting(ht, "sNumDecimalSeparator", ".");
			ClientSettings.SetHashSettingInt(ht, "iFixedLenMode", 3);
			ClientSettings.SetHashSettingBool(ht, "bFirstRowContainsNames", true);
			ClientSettings.SetHashSettingInt(ht, "iSkipLinesBeg", 1);
			return ht;
		}

		/// <summary>
		/// Test import (2 records, the bad row reported, nothing saved), import as one table, export of the saved data;
		/// returns the exported file
		/// </summary>
		private static string ImportThenExport(string sShortName, string sInFile, int iBadLine, string sExt)
		{
			TestEnv.StartDb();
			IBaseDS ds = NewWorkflowData();
			IImpexProvider provider = ImpexProviderFactory.GetProviderByShortName(sShortName);
			Hashtable ht = FieldSettings(sShortName);

			// The first import runs in test mode (true). It returns the parsed records and reports
			// errors but saves nothing, which the empty data list below confirms.
			Assert.True(provider.InitImportExport(ds, ht));
			ClientSettings.SetHashSetting(ht, "sFileName", sInFile);
			// Beta's amount "abc" cannot be parsed as a number, so only Alpha and Gamma come back
			// as records.
			ArrayList alTest = provider.ImportData(ImportAs.SINGLE_DATA_TABLE, true);
			Assert.Equal(2, alTest.Count);
			ArrayList alErrors = provider.GetErrorsList();
			Assert.NotNull(alErrors);
			Assert.Single(alErrors);
			// The error list holds FileHelpers.ErrorInfo objects, and LineNumber is counted from
			// the top of the file.
			Assert.Equal(iBadLine, ((FileHelpers.ErrorInfo)alErrors[0]).LineNumber);
			Assert.Empty(ds.GetFullDataList());

			ClientSettings.SetHashSetting(ht, "sFileName", sInFile);
			// The second import runs for real and stores the two good rows as one data table.
			provider.ImportData(ImportAs.SINGLE_DATA_TABLE, false);
			provider.TermImportExport();
			// 1 table + 2 rows + 2x3 cells
			IList lstSaved = ds.GetFullDataList();
			Assert.Equal(9, lstSaved.Count);
			// Data fields are named "<row>_<field>". Gamma is stored as row 2, not row 3, because
			// the rejected Beta row does not take a row number: Alpha gets 1_ and Gamma gets 2_.
			foreach (CustomData cd in lstSaved)
				if (cd.cdDescr == "2_name")
					Assert.Equal("Gamma", cd.cdValue);

			string sOut = Path.Combine(TestEnv.NewTempDir("impex-out"), "out" + sExt);
			// A new settings table is built for the export pass and given the output path. The
			// table from the import pass still holds the input file name.
			ht = FieldSettings(sShortName);
			Assert.True(provider.InitImportExport(ds, ht));
			ClientSettings.SetHashSetting(ht, "sFileName", sOut);
			// The export returns the two written rows. After a clean export GetErrorsList gives
			// null, while the failed import gave a one-entry list.
			Assert.Equal(2, provider.ExportData(ImportAs.SINGLE_DATA_TABLE, false).Count);
			Assert.Null(provider.GetErrorsList());
			provider.TermImportExport();

			// the first row's fields deleted (as the custom data panel does): the second row is still exported
			foreach (CustomData cd in ds.GetFullDataList())
				if (cd.cdDescr.StartsWith("1_"))
					ds.DeleteData(cd);
			// A test-mode export after row 1's fields are deleted returns only row 2. It writes to
			// a separate file, so the earlier output in sOut is the one returned.
			ht = FieldSettings(sShortName);
			Assert.True(provider.InitImportExport(ds, ht));
			ClientSettings.SetHashSetting(ht, "sFileName", Path.Combine(TestEnv.NewTempDir("impex-out"), "test" + sExt));
			Assert.Single(provider.ExportData(ImportAs.SINGLE_DATA_TABLE, true));
			provider.TermImportExport();
			return sOut;
		}

		[Fact]
		public void DelimitedTextImportThenExportRoundTrip()
		{
			string sIn = Path.Combine(TestEnv.NewTempDir("impex-csv"), "orders.csv");
			File.WriteAllLines(sIn, new string[] { "name;amount;date", "Alpha;12.5;01.02.2020", "Beta;abc;02.03.2020", "Gamma;7;03.04.2021" });
			// The expected output is the header plus Alpha and Gamma, with Beta dropped. "12.5"
			// keeps the "." separator and dates stay in dd.MM.yyyy.
			string sOut = ImportThenExport("text_delimited", sIn, 3, ".csv");
			Assert.Equal(new string[] { "name;amount;date", "Alpha;12.5;01.02.2020", "Gamma;7;03.04.2021" },
				File.ReadAllLines(sOut));
		}

		[Fact]
		public void FixedLengthTextImportThenExportRoundTrip()
		{
			string sIn = Path.Combine(TestEnv.NewTempDir("impex-fix"), "orders.txt");
			// The columns are 10, 8 and 10 characters wide, and numbers are right-aligned in their
			// 8-character column.
			string[] asLines = { "name      amount  date      ", "Alpha         12.501.02.2020", "Beta           abc02.03.2020", "Gamma            703.04.2021" };
			File.WriteAllLines(sIn, asLines);
			string sOut = ImportThenExport("text_fixedlen", sIn, 3, ".txt");
			string[] asOut = File.ReadAllLines(sOut);
			Assert.Equal(3, asOut.Length);
			// Only the header is compared after TrimEnd. The data lines must match the input
			// exactly, so the export left-pads 12.5 to "    12.5" and 7 to "       7".
			Assert.Equal(asLines[0].TrimEnd(), asOut[0].TrimEnd());
			Assert.Equal(asLines[1], asOut[1]);
			Assert.Equal(asLines[3], asOut[2]);
		}

		[Fact]
		public void ExcelImportThenExportRoundTrip()
		{
			string sIn = Path.Combine(TestEnv.NewTempDir("impex-xls"), "orders.xls");
			HSSFWorkbook wb = new HSSFWorkbook();
			ISheet sheet = wb.CreateSheet("Orders");
			ICellStyle stDate = wb.CreateCellStyle();
			stDate.DataFormat = wb.CreateDataFormat().GetFormat("dd.mm.yyyy");
			// Beta's amount is the string "abc" instead of a number, so it fails the number field.
			// The dates get a date format so Excel stores them as dates rather than plain numbers.
			object[][] aRows = { new object[] { "name", "amount", "date" }, new object[] { "Alpha", 12.5, new DateTime(2020, 2, 1) },
				new object[] { "Beta", "abc", new DateTime(2020, 3, 2) }, new object[] { "Gamma", 7.0, new DateTime(2021, 4, 3) } };
			for (int r = 0; r < aRows.Length; r++)
			{
				IRow row = sheet.CreateRow(r);
				for (int c = 0; c < 3; c++)
				{
					ICell cell = row.CreateCell(c);
					object o = aRows[r][c];
					if (o is double) cell.SetCellValue((double)o);
					else if (o is DateTime)
					{
						cell.SetCellValue((DateTime)o);
						cell.CellStyle = stDate;
					}
					else cell.SetCellValue((string)o);
				}
			}
			using (FileStream fs = File.Create(sIn))
				wb.Write(fs);

			// the preview of the import dialog
			var helper = new belvitor.gui.custom.importexport.providers.ExcelHelper();
			helper.InitExcelApp();
			var dSample = helper.GetSampleRows(sIn, 10);
			Assert.Equal(4, dSample.Count);
			Assert.Equal(new string[] { "name", "amount", "date" }, dSample[0]);

			string sOut = ImportThenExport("excel_file", sIn, 3, ".xls");
			using (FileStream fs = File.OpenRead(sOut))
			{
				// The exported workbook's first sheet has the header in row 0 and Alpha and Gamma
				// in rows 1 and 2, and the number and date cells keep their types.
				ISheet sh = new HSSFWorkbook(fs).GetSheetAt(0);
				Assert.Equal("name", sh.GetRow(0).GetCell(0).StringCellValue);
				Assert.Equal("Alpha", sh.GetRow(1).GetCell(0).StringCellValue);
				Assert.Equal(12.5, sh.GetRow(1).GetCell(1).NumericCellValue);
				Assert.Equal(new DateTime(2020, 2, 1), sh.GetRow(1).GetCell(2).DateCellValue);
				Assert.Equal("Gamma", sh.GetRow(2).GetCell(0).StringCellValue);
				Assert.Equal(7.0, sh.GetRow(2).GetCell(1).NumericCellValue);
			}
		}

		[Fact]
		public void DelimitedImportDialogSuggestsFieldNamesFromTheFirstLine()
		{
			TestEnv.StartDb();
			string sIn = Path.Combine(TestEnv.NewTempDir("impex-dlg"), "orders.csv");
			File.WriteAllLines(sIn, new string[] { "name;amount;date", "Alpha;12.5;01.02.2020" });
			// Only the delimiter is set beforehand. The dialog writes the other settings into this
			// same table, which the asserts read back.
			Hashtable ht = new Hashtable();
			ClientSettings.SetHashSetting(ht, "sFieldDelimiter", ";");
			ImportDataSettings ids = new ImportDataSettings();
			ids.idsImportName = "saved";
			ids.idsImportAs = (int)ImportAs.LISTOF_DATA_ROWS;
			var dlg = new belvitor.gui.custom.importexport.providers.TextDelimitedImportDialog(NewWorkflowData(),
				ImpexProviderFactory.GetProviderByShortName("text_delimited"), ht, ids);
			dlg.Show();
			// Pending window messages are processed so the shown dialog has finished loading
			// before the test drives its controls.
			Application.DoEvents();
			dlg.SetImportFile(sIn);
			dlg.cbFirstRowFieldNames.Checked = true;
			// The handler is called directly with a null sender. It splits the first line on ";",
			// sets the field count to 3, builds one FieldSettingsPanel per field, and stores
			// iSkipLinesBeg 1 and the names sFieldName0 to sFieldName2.
			dlg.btnSuggestFieldNames_Click(null, EventArgs.Empty);

			Assert.Equal(3, (int)dlg.txtFieldsNumber.Value);
			Assert.Equal(3, dlg.pnlFieldsSpec.Controls.Count);
			Assert.Equal(1, ClientSettings.GetHashSettingInt(ht, "iSkipLinesBeg", 0));
			Assert.Equal("amount", ClientSettings.GetHashSetting(ht, "sFieldName1", ""));
			var pnl = (belvitor.gui.custom.importexport.providers.FieldSettingsPanel)dlg.pnlFieldsSpec.Controls[1];
			// Changing a field panel's type combo writes iFieldType1 into the shared table
			// straight away, with no separate save step.
			pnl.cmbFieldType.SelectedIndex = (int)BaseDataType.TYPE_NUMBER;
			Assert.Equal((int)BaseDataType.TYPE_NUMBER, ClientSettings.GetHashSettingInt(ht, "iFieldType1", 0));
			dlg.Dispose();
		}

		[Fact]
		public void SavedImportSettingsAreListedForTheirProviderUntilDeleted()
		{
			TestEnv.StartDb();
			ImportDataSettings ids = new ImportDataSettings();
			ids.idsImportName = "csv " + Guid.NewGuid();
			ids.idsImportType = "text_delimited";
			ids.idsCatID = 1L;
			ids.idsImportAs = (int)ImportAs.LISTOF_DATA_ROWS;
			// The settings table is stored as XML. Reading it back through
			// GetProviderSettingsAsHashtable gives the same sDateFormat value.
			ids.idsSettings = ClientSettings.GetProviderSettingsAsXml(FieldSettings("text_delimited"));
			ids.idsValid = true;
			BaseDAO.SaveData(ids);

			// Saved imports are filtered by category and by a list of provider short names. A list
			// without "text_delimited" hides this entry, and an empty list returns nothing for
			// category 1.
			ImportDataSettings idsRead = FindSaved(ImportExportDAO.GetCategorySavedImports(1L, ImpexProviderFactory.GetAllProviderShortNames()), ids.idsID);
			Assert.NotNull(idsRead);
			Assert.Equal((int)ImportAs.LISTOF_DATA_ROWS, idsRead.idsImportAs);
			Assert.Equal("dd.MM.yyyy", ClientSettings.GetHashSetting(ClientSettings.GetProviderSettingsAsHashtable(idsRead.idsSettings), "sDateFormat", ""));
			Assert.Null(FindSaved(ImportExportDAO.GetCategorySavedImports(1L, new ArrayList { "text_fixedlen" }), ids.idsID));
			Assert.Empty(ImportExportDAO.GetCategorySavedImports(1L, new ArrayList()));

			// Saving the entry again with idsValid false removes it from the listing even for its
			// own provider.
			ids.idsValid = false;
			BaseDAO.SaveData(ids);
			Assert.Null(FindSaved(ImportExportDAO.GetCategorySavedImports(1L, new ArrayList { "text_delimited" }), ids.idsID));
		}

		/// <summary>
		/// This is a linear search by ID. It returns null when no entry in the list has that ID.
		/// </summary>
		private static ImportDataSettings FindSaved(ArrayList al, long lID)
		{
			foreach (ImportDataSettings ids in al)
				if (ids.idsID == lID)
					return ids;
			return null;
		}
		#endregion

		#region Entry form
		private static T FindCtl<T>(Control parent, string sName) where T : Control
		{
			// The search covers all nested controls and takes the first match. It throws if no
			// control has that name.
			return (T)parent.Controls.Find(sName, true)[0];
		}

		[Fact]
		public void IncomingInvoiceFormOfAFolderTakesTheInvoiceOfItsProcesses()
		{
			TestEnv.StartDb();
			Category cat = CategoriesDS.CreateCategory(CacheDAO.GetCategoryByID(1), "Invoices " + Guid.NewGuid(), true);
			using (Form frmCat = new Form())
			{
				CategoryDataPanel pnl = new CategoryDataPanel();
				frmCat.Controls.Add(pnl);
				frmCat.Show();
				// Loading the new folder into the panel enables the entry-form combo.
				pnl.populateGrid(cat, null);
				ComboBox cmb = FindCtl<ComboBox>(pnl, "cmbEntryForm");
				Assert.True(cmb.Enabled);
				// Selecting a form in the combo saves the folder at once. The check after the form
				// is disposed reads the stored category, and there is no separate save call.
				cmb.SelectedItem = "Incoming Invoice Form";
			}
			Category catSaved = (Category)BaseDAO.GetDataByID(typeof(Category), cat.catID);
			Assert.NotNull(catSaved.catEntryFormID);
			Assert.Equal(new object[] { "IncInvoiceForm" }, EntryFormsDAO.GetCategoryEntryForms(cat.catID).ToArray());

			// A process created in the folder copies the folder's entry form ID.
			Process pr = ProcessesDS.CreateProcess(catSaved, "Invoice " + Guid.NewGuid(), true);
			Assert.Equal(catSaved.catEntryFormID, pr.prEntryFormID);
			SingleProcessForm frm = new SingleProcessForm(pr);
			frm.Show();
			// With an entry form set, the generic data grid is hidden and the form's own text
			// boxes are used instead.
			Assert.False(FindCtl<DataGridView>(frm, "gridData").Visible);
			FindCtl<TextBox>(frm, "txtInvNo").Text = "INV-7";
			FindCtl<TextBox>(frm, "txtInvSum").Text = "100";
			FindCtl<TextBox>(frm, "txtSuppCompany").Text = "ACME Ltd";
			// The values typed into the boxes are stored when the form is closed.
			frm.Close();

			Hashtable htSaved = new Hashtable();
			foreach (CustomData cd in new ProcessCustomDataDS(pr).GetDataList(false))
				htSaved.Add(cd.cdDescr, cd.cdValue);
			// Hashtable.Add throws on a duplicate key, so this loop also checks that no field name
			// is stored twice. The form saves 16 fields, not only the three filled in.
			Assert.Equal(16, htSaved.Count);
			Assert.Equal("INV-7", htSaved["invoice_no"]);
			Assert.Equal("ACME Ltd", htSaved["supplier_company"]);
			// The sum is stored as text and parsed back to compare it as a number.
			Assert.Equal(100.0, double.Parse((string)htSaved["invoice_sum"]));

			// opened again: the form shows what was entered and saves over the same fields
			frm = new SingleProcessForm(pr);
			frm.Show();
			Assert.Equal("INV-7", FindCtl<TextBox>(frm, "txtInvNo").Text);
			frm.Close();
			Assert.Equal(16, new ProcessCustomDataDS(pr).GetDataList(false).Count);
		}

		[Fact]
		public void FolderKeepsOneLinkPerEntryFormAndItsOwnFieldsInTheList()
		{
			TestEnv.StartDb();
			Category cat = CategoriesDS.CreateCategory(CacheDAO.GetCategoryByID(1), "Invoices " + Guid.NewGuid(), true);
			using (Form frmCat = new Form())
			{
				CategoryDataPanel pnl = new CategoryDataPanel();
				CustomDataListPanel pnlData = new CustomDataListPanel();
				pnlData.Dock = DockStyle.Bottom;
				frmCat.Controls.AddRange(new Control[] { pnl, pnlData });
				frmCat.Show();
				pnl.populateGrid(cat, null);
				ComboBox cmb = FindCtl<ComboBox>(pnl, "cmbEntryForm");
				cmb.SelectedItem = "Incoming Invoice Form";
				// The selection updates the category object in place, so its form ID can be kept
				// for comparison.
				long? lFormID = cat.catEntryFormID;
				// Index 0 clears the link, and the stored category then has a null entry form ID.
				cmb.SelectedIndex = 0;
				Assert.Null(((Category)BaseDAO.GetDataByID(typeof(Category), cat.catID)).catEntryFormID);
				cmb.SelectedItem = "Incoming Invoice Form";
				// Choosing the form again gives back the same ID, and the folder still has exactly
				// one entry-form link.
				Assert.Equal(lFormID, ((Category)BaseDAO.GetDataByID(typeof(Category), cat.catID)).catEntryFormID);
				Assert.Single(DataHelperDAO.GetCategoryEntryForms(cat.catID, true, true));
				pnl.populateGrid(null, cat);			// a new subfolder takes its parent's form, chosen once it is saved
				Assert.Equal("Incoming Invoice Form", cmb.SelectedItem);
				// The inherited form is shown in the combo but cannot be changed there.
				Assert.False(cmb.Enabled);

				// A folder's own custom data still shows in the grid. A workflow inside the folder
				// shows the entry form's controls instead, and formClosing brings the grid back.
				pnlData.populateGrid(new CategoryCustomDataDS(cat));
				Assert.True(FindCtl<DataGridView>(pnlData, "gridData").Visible);
				pnlData.populateGrid(new WorkflowCustomDataDS(WorkflowsDS.CreateWorkflow(cat, "Invoice check", true)));
				Assert.False(FindCtl<DataGridView>(pnlData, "gridData").Visible);
				Assert.Single(pnlData.Controls.Find("txtInvNo", true));
				pnlData.formClosing();
				Assert.True(FindCtl<DataGridView>(pnlData, "gridData").Visible);
			}
		}
		#endregion

		#region Archive / restore
		/// <summary>A document of the root folder with two pages (file bytes, then bytes and text)</summary>
		private static Document NewDocumentWithTwoPages(out byte[] btPage1)
		{
			string sFile = Path.Combine(TestEnv.NewTempDir("arch-src"), "letter.txt");
			// The Guid makes the page content differ from run to run, so the restore check
			// compares against this run's bytes.
			File.WriteAllText(sFile, "Dear customer, " + Guid.NewGuid());
			btPage1 = File.ReadAllBytes(sFile);
			Document doc = DocumentDS.CreateDocumentFromFile(sFile, (DocumentCategory)CacheDAO.GetValidDocCategories()[0], false, CacheDAO.GetCategoryByID(1), "cat");
			// This adds page index 1 with raw bytes and a text. Page 0 comes from the file itself.
			DocumentDS.CreateDocData(doc.docID, 1, "0", null, null, new byte[] { 1, 2, 3, 250 }, "second page text");
			return doc;
		}

		/// <summary>What ArchiveDialog does with the checked documents, then what RestoreDialog does</summary>
		[Fact]
		public void ArchiveThenRestoreDocumentsWithSavedPassword()
		{
			TestEnv.StartDb();
			byte[] btPage1;
			Document doc = NewDocumentWithTwoPages(out btPage1);
			// With argument 0 the new document is listed as ready to archive, and with 30 it is
			// not.
			Assert.Contains(ArchiveDAO.GetValidArchiveDocs(0).ToArray(), o => ((Document)o).docID == doc.docID);
			Assert.DoesNotContain(ArchiveDAO.GetValidArchiveDocs(30).ToArray(), o => ((Document)o).docID == doc.docID);
			ListViewItem item = BackupUtils.DocumentToListItem(doc);
			// The list item has four columns, the last one is not empty, and the Tag holds the
			// same document object.
			Assert.Equal(4, item.SubItems.Count);
			Assert.NotEqual("", item.SubItems[3].Text);
			Assert.Same(doc, item.Tag);

			string sDir = TestEnv.NewTempDir("arch-dir");
			string sName = "Archive_" + Guid.NewGuid().ToString("N");
			// The directory provider is looked up by its display name, which comes from the
			// resource strings.
			IArchProvider provider = ArchProviderFactory.GetArchProvider(LangUtils.GetResString("archProviderDirectoryName"));
			// The provider reads this panel's values when it archives under sName. Both password
			// boxes get the same text because the panel checks that they match.
			ArchDirectorySettingsPanel pnl = (ArchDirectorySettingsPanel)provider.GetSettingsPanel(sName);
			pnl.txtDirectory.Text = sDir;
			pnl.cbEncrypt.Checked = true;
			pnl.txtPassword.Text = pnl.txtConfirm.Text = "s3cret";
			pnl.cbSavePassword.Checked = true;
			try
			{
				// The documents are written to the zip first. Then the archive record is saved
				// with the provider's settings for sName, and the document is marked as archived.
				provider.ArchiveDocs(sName, new ArrayList { doc });
				DocumentArchive dar = new DocumentArchive();
				dar.darArchiveName = sName;
				dar.darArchiveType = provider.GetProviderName();
				dar.darSettings = provider.GetSettings(sName);
				dar.darValid = true;
				BaseDAO.SaveData(dar);
				DocumentDAO.SetDocArchived(doc, dar, Globals.loggedUserID);
			}
			finally
			{
				// Temporary data is cleared even when archiving or saving fails.
				provider.clearTmpData();
			}
			Assert.True(File.Exists(Path.Combine(sDir, sName + ".zip")));
			// Marking the document archived removes the page bytes from the database, and the
			// document is no longer offered for archiving.
			Assert.Null(DocumentDAO.GetDocPageData(doc.docID, 0).dpgPageData);
			Assert.DoesNotContain(ArchiveDAO.GetValidArchiveDocs(0).ToArray(), o => ((Document)o).docID == doc.docID);

			// the headers in the zip are encrypted
			string sUnz = TestEnv.NewTempDir("arch-unz");
			// Unzipping with an empty password works. The password protects the header file's
			// content, so the header does not hold the document ID as plain text.
			ZipUtils.unzipArchive(Path.Combine(sDir, sName + ".zip"), sUnz, "");
			string[] asHeaders = Directory.GetFiles(sUnz, "DOCUMENT_HEADER", SearchOption.AllDirectories);
			Assert.Single(asHeaders);
			Assert.NotEqual(doc.docID.ToString(), File.ReadAllText(asHeaders[0]));

			DocumentArchive darRead = null;
			foreach (DocumentArchive d in ArchiveDAO.GetValidDocumentArchives(false, true))
				if (d.darArchiveName == sName)
					darRead = d;
			Assert.NotNull(darRead);
			ArrayList alDocs = ArchiveDAO.GetNotRestoredDocsInArchive(darRead);
			Assert.Single(alDocs);
			// The restorer is found from the stored type name. It uses the stored settings, which
			// include the saved password.
			IArchProvider restorer = ArchProviderFactory.GetArchProvider(darRead.darArchiveType);
			try
			{
				restorer.RestoreDocs(darRead, alDocs);
				DocumentDAO.SetDocRestored((Document)alDocs[0], Globals.loggedUserID);
			}
			finally
			{
				restorer.clearTmpData();
			}
			// Both pages come back byte for byte, and page 2's text comes back too.
			Assert.Equal(btPage1, DocumentDAO.GetDocPageData(doc.docID, 0).dpgPageData);
			DocPage page2 = DocumentDAO.GetDocPageData(doc.docID, 1);
			Assert.Equal(new byte[] { 1, 2, 3, 250 }, page2.dpgPageData);
			Assert.Equal("second page text", page2.dpgPageText);
			// After SetDocRestored the document no longer counts as not restored, but it stays
			// listed as part of the archive.
			Assert.Empty(ArchiveDAO.GetNotRestoredDocsInArchive(darRead));
			Assert.Single(ArchiveDAO.GetAllDocsInArchive(darRead));
		}

		[Fact]
		public void ArchiveSettingsPanelRefusesMissingDirectoryAndUnconfirmedPassword()
		{
			TestEnv.StartDb();
			ArchDirectorySettingsPanel pnl = new ArchDirectorySettingsPanel();
			pnl.txtDirectory.Text = Path.Combine(Path.GetTempPath(), "no-such-dir-" + Guid.NewGuid());
			// isOK throws with a resource message. A directory that does not exist fails first,
			// and once a valid directory is set, a password that differs from its confirmation
			// fails next.
			Assert.Equal(LangUtils.GetResString("archDirMandatory"), Assert.ThrowsAny<Exception>(() => pnl.isOK()).Message);
			pnl.txtDirectory.Text = TestEnv.NewTempDir("arch-pnl");
			pnl.cbEncrypt.Checked = true;
			pnl.txtPassword.Text = "a";
			pnl.txtConfirm.Text = "b";
			Assert.Equal(LangUtils.GetResString("passwordNotMatching"), Assert.ThrowsAny<Exception>(() => pnl.isOK()).Message);
		}
		#endregion

		#region Zip
		[Fact]
		public void ZipUtilsTakesMaskListsAndRefusesAWrongPassword()
		{
			string sSrc = TestEnv.NewTempDir("zip-src");
			Directory.CreateDirectory(Path.Combine(sSrc, "sub"));
			foreach (string s in new string[] { "a.txt", "b.dat", "c.log", "NOEXT", Path.Combine("sub", "d.txt") })
				File.WriteAllText(Path.Combine(sSrc, s), "content of " + s);
			string sDir = TestEnv.NewTempDir("zip-out");
			string sZip = Path.Combine(sDir, "t.zip");

			// The mask list is split on ";" and applied in subfolders too. a.txt, b.dat and
			// sub/d.txt are taken, while c.log and NOEXT are left out, and every entry is
			// encrypted with "pw".
			ZipUtils.compressDir(sSrc, sZip, "*.txt;*.dat", "pw");
			ArrayList alNames = new ArrayList();
			using (ICSharpCode.SharpZipLib.Zip.ZipFile zf = new ICSharpCode.SharpZipLib.Zip.ZipFile(sZip))
				foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry e in zf)
				{
					alNames.Add(e.Name);
					Assert.True(e.IsCrypted);
				}
			alNames.Sort();
			// Entry names are relative paths that use "/" as the separator.
			Assert.Equal(new object[] { "a.txt", "b.dat", "sub/d.txt" }, alNames.ToArray());

			// A wrong password throws, while the right one extracts the files with their
			// subfolder.
			Assert.ThrowsAny<Exception>(() => ZipUtils.unzipArchive(sZip, Path.Combine(sDir, "bad"), "wrong"));
			ZipUtils.unzipArchive(sZip, Path.Combine(sDir, "ok"), "pw");
			Assert.Equal("content of " + Path.Combine("sub", "d.txt"), File.ReadAllText(Path.Combine(sDir, "ok", "sub", "d.txt")));

			// This writes over the same zip path. "*.*" also takes the file without an extension,
			// so all 5 files come back, and a null password is accepted when extracting.
			ZipUtils.compressDir(sSrc, sZip, "*.*", "");
			ZipUtils.unzipArchive(sZip, Path.Combine(sDir, "all"), null);
			Assert.Equal(5, Directory.GetFiles(Path.Combine(sDir, "all"), "*", SearchOption.AllDirectories).Length);
			// A zip path that does not exist throws.
			Assert.ThrowsAny<Exception>(() => ZipUtils.unzipArchive(Path.Combine(sDir, "missing.zip"), sDir, ""));
		}
		#endregion

		#region Database backup, version update
		[Fact]
		public void DatabaseBackupRestoredGivesTheSameRows()
		{
			TestEnv.StartDb();
			DatabaseInfo dbInfo = TestEnv.DbInfo;
			DbAdminInfo dbaInfo = new DbAdminInfo();
			dbaInfo.dbaUserName = "SYSDBA";
			dbaInfo.dbaPassword = "masterkey";
			IDatabaseProvider provider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
			string sCopy = "TBAK" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
			const string sCount = "select count(*) from CUSTOMDATATYPES";
			// Adding the sum of the IDs to the row count means that a change in either the number
			// of rows or their IDs makes the two results differ.
			const string sSum = "select coalesce(sum(psID),0) + count(*) from PROCESSSTATUSES";

			// The backup is written as "<database>.fbk" into that database's directory. It is
			// copied under the new name so RestoreDatabase can create a separate database called
			// sCopy from it.
			DbAdminUtils.BackupDatabase(dbInfo, dbaInfo, dbInfo.dbDmsData);
			string sBackup = Path.Combine(DbAdminUtils.GetDatabaseDir(dbInfo.dbDmsData, dbInfo.dbInSharedDir), dbInfo.dbDmsData + ".fbk");
			Assert.True(File.Exists(sBackup));
			File.Copy(sBackup, Path.Combine(DbAdminUtils.GetDatabaseDir(sCopy, dbInfo.dbInSharedDir), sCopy + ".fbk"), true);
			try
			{
				DbAdminUtils.RestoreDatabase(dbInfo, dbaInfo, sCopy);
				using (FbConnection connLive = new FbConnection(provider.GetDbConnectionString(dbInfo, dbInfo.dbDmsData, false)))
				using (FbConnection connCopy = new FbConnection(provider.GetDbConnectionString(dbInfo, sCopy, false)))
				{
					connLive.Open();
					connCopy.Open();
					foreach (string sSql in new string[] { sCount, sSum })
						using (FbCommand c1 = new FbCommand(sSql, connLive))
						using (FbCommand c2 = new FbCommand(sSql, connCopy))
							Assert.Equal(Convert.ToInt64(c1.ExecuteScalar()), Convert.ToInt64(c2.ExecuteScalar()));
				}
			}
			finally
			{
				// Pooled connections from the blocks above are released before the copy is
				// deleted.
				FbConnection.ClearAllPools();
				DbAdminUtils.DeleteDatabase(dbInfo, dbaInfo, sCopy);
			}
		}

		[Fact]
		public void UpdaterRunMovesTheDatabaseVersion()
		{
			TestEnv.StartDb();
			// Counts valid process statuses whose psState is 4. The update is expected to add
			// exactly one such row.
			const string sPaused = " from ProcessStatus where psValid<>0 and psState=4";
			int iPaused = BaseDAO.GetDataList(sPaused, null, null).Count;
			// Setting both versions back to 1.8.2 makes IsUpdateNeeded report true, so RunUpdates
			// has work to do.
			HibernateUtil.VersionData = "1.8.2";
			HibernateUtil.VersionRepo = "1.8.2";
			Assert.True(belvitor.db.updater.UpdaterUtils.IsUpdateNeeded());

			UpdaterDialog.RunUpdates(new ProgressBar(), new Label());

			// After the run, both the data and the repository version read 1.8.3 and no further
			// update is needed.
			Assert.Equal("1.8.3", HibernateUtil.VersionData);
			Assert.Equal("1.8.3", HibernateUtil.VersionRepo);
			Assert.False(belvitor.db.updater.UpdaterUtils.IsUpdateNeeded());
			Assert.Equal(iPaused + 1, BaseDAO.GetDataList(sPaused, null, null).Count);
		}

		[Fact]
		public void CustomUpdaterFromAnAssemblyRunsItsScriptThenItsCode()
		{
			TestEnv.StartDb();
			string sDir = TestEnv.NewTempDir("custupd");
			string sTable = "CUSTUPD" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
			// The script creates the table. RunSingleUpdate then inserts into it, so the final
			// select finds "done" only if the script ran before the code.
			File.WriteAllText(Path.Combine(sDir, "upd.sql"), "create table " + sTable + " (id integer not null, txt varchar(20));\n");
			string sCode = "using belvitor.gui.custom.updater; using System.Collections.Generic;\n" +
				"public class Upd : BaseSingleUpdate { public override string GetSingleUpdateName() { return \"one\"; }\n" +
				" public override string GetUpdateDataScriptName() { return \"upd.sql\"; }\n" +
				" public override void RunSingleUpdate(NHibernate.ISession d, NHibernate.ISession r) { d.CreateSQLQuery(\"insert into " + sTable + " values (1, 'done')\").ExecuteUpdate(); } }\n" +
				"public class Cust : BaseCustomUpdater { public override string GetUpdaterName() { return \"Customer\"; }\n" +
				" public override List<ISingleUpdate> GetUpdatesList() { return new List<ISingleUpdate> { new Upd() }; } }\n";
			// The assembly is compiled at run time against System, the updater interfaces and
			// NHibernate. upd.sql is embedded as a resource, and that is the name
			// GetUpdateDataScriptName returns.
			System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters(new string[] { "System.dll",
				typeof(belvitor.gui.custom.updater.ICustomUpdater).Assembly.Location, typeof(NHibernate.ISession).Assembly.Location },
				Path.Combine(sDir, "CustUpdater.dll"));
			cp.EmbeddedResources.Add(Path.Combine(sDir, "upd.sql"));
			System.CodeDom.Compiler.CompilerResults cr = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(cp, sCode);
			Assert.False(cr.Errors.HasErrors);

			// The updater is loaded from the compiled file. ExecuteUpdates runs its single update
			// with null as the third argument.
			belvitor.gui.custom.updater.ICustomUpdater upd = belvitor.gui.custom.updater.CustomUpdaterFactory.GetCustomUpdater(cp.OutputAssembly);
			Assert.Equal("Customer", upd.GetUpdaterName());
			belvitor.gui.custom.updater.CustomUpdaterFactory.ExecuteUpdates(cp.OutputAssembly, upd.GetUpdatesList(), null);

			IDatabaseProvider provider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(TestEnv.DbInfo.dbProviderName);
			// A new connection to the live database checks that the table exists and holds the row
			// written by the code.
			using (FbConnection conn = new FbConnection(provider.GetDbConnectionString(TestEnv.DbInfo, TestEnv.DbInfo.dbDmsData, false)))
			{
				conn.Open();
				using (FbCommand cmd = new FbCommand("select txt from " + sTable, conn))
					Assert.Equal("done", cmd.ExecuteScalar());
			}
		}
		#endregion
	}
}
