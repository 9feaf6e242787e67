/*
 * Covers document workflows end to end against the database. Files and hyperlinks are imported
 * into processes, contacts, categories and groups, and new documents are made from templates,
 * scans and empty office files. It also covers check-out and check-in through DocTracker, deleting
 * shared documents, export to a folder or zip, sending, scanned pages and PDF, custom data tables
 * in template data, privacy flags, clipboard copy, and the screens and list panel that start these
 * actions. The helpers create a fresh process under the root category for each test and read
 * documents back from the database. Some tests put an xdg-open shell script first on PATH and
 * restore PATH in finally. Others answer modal message boxes from timers while the TestEnv
 * watchdog timer is paused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.docproviders;
using belvitor.gui.doctracker;
using belvitor.gui.documents;
using belvitor.gui.ds;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.contacts;
using belvitor.gui.ds.docs;
using belvitor.gui.ds.processes;
using belvitor.gui.emailproviders;
using belvitor.gui.exportdocs;
using belvitor.gui.notes;
using belvitor.gui.printsend;
using belvitor.gui.tools;

namespace belvitor.tests
{
	[Collection("BelviTor")]
	public class DocumentsTests
	{
		#region helpers
		/// <summary>
		/// Provider name given to CreateEmptyDocument to make an empty Writer file.
		/// </summary>
		private const string WRITER = "OpenOffice Writer Document";

		private static Category Root()
		{
			// Starts the database, builds the categories tree with nothing selected and returns
			// the category of its first node, which is used as the parent of new processes.
			TestEnv.StartDb();
			TreeView tv = new TreeView();
			TreeUtils.BuildCategoriesTree(tv, null, null);
			return (Category)tv.Nodes[0].Tag;
		}

		private static Process NewProcess(string sName)
		{
			// Ticks are appended so that each process name differs across calls and runs.
			return ProcessesDS.CreateProcess(Root(), sName + DateTime.Now.Ticks, true);
		}

		private static DocumentCategory DocCat()
		{
			// The first valid document category is used for every document the tests create.
			return (DocumentCategory)CacheDAO.GetValidDocCategories()[0];
		}

		private static string NewFile(string sName, string sText)
		{
			string sFile = Path.Combine(TestEnv.NewTempDir("docs"), sName);
			File.WriteAllText(sFile, sText);
			return sFile;
		}

		/// <summary>An ODF text document whose content.xml holds the text.</summary>
		private static string NewOdt(string sText)
		{
			// Writes a zip with a deflated mimetype entry and content.xml only, enough for the
			// text to be found; the text is inserted unescaped, so callers pass plain words
			// without markup.
			string sFile = Path.Combine(TestEnv.NewTempDir("odt"), "letter.odt");
			using (ZipOutputStream zip = new ZipOutputStream(File.Create(sFile)))
			{
				zip.PutNextEntry(new ZipEntry("mimetype"));
				byte[] bt = Encoding.ASCII.GetBytes("application/vnd.oasis.opendocument.text");
				zip.Write(bt, 0, bt.Length);
				zip.PutNextEntry(new ZipEntry("content.xml"));
				bt = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><office:document-content xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" "
					+ "xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\"><office:body><office:text><text:p>" + sText + "</text:p></office:text></office:body></office:document-content>");
				zip.Write(bt, 0, bt.Length);
			}
			return sFile;
		}

		private static Document Reload(Document doc)
		{
			// Reads a fresh copy from the database, so the assertions see stored values rather
			// than the object the test changed.
			return (Document)BaseDAO.GetDataByID(typeof(Document), doc.docID);
		}

		private static byte[] PageData(Document doc)
		{
			// Returns the bytes of the page that GetDocPageData gives for index 0.
			return DocumentDAO.GetDocPageData(doc.docID, 0).dpgPageData;
		}

		private static List<long> DocIDs(IBaseDS ds)
		{
			// GetDataList(false) yields Document objects; with true it yields a DataView instead.
			return ds.GetDataList(false).Cast<Document>().Select(d => d.docID).ToList();
		}
		#endregion

		[Fact]
		public void ImportedFileIsListedByItsParent()
		{
			Process proc = NewProcess("list");
			string sFile = NewFile("offer.txt", "offer text");
			// ImportDocument stores the file's bytes as the page and the given text as the subject
			// under the process.
			Document doc = DocumentsListPanel.ImportDocument(proc, sFile, DocCat(), false, "Offer");
			IBaseDS ds = new ProcessDocumentsDS(proc);

			Assert.Equal(new[] { doc.docID }, DocIDs(ds));
			Assert.Equal("Offer", Reload(doc).docSubject);
			Assert.Equal(File.ReadAllBytes(sFile), PageData(doc));
			// A row of the DataView converts back to the same document through
			// TableUtils.ToDataObject.
			DataView dv = (DataView)ds.GetDataList(true);
			Assert.Equal(doc.docID, ((Document)TableUtils.ToDataObject(typeof(Document), dv[0].Row)).docID);
			// The imported document is not outgoing, so this filter hides it, and ClearAllFilters
			// brings it back.
			ds.AddFilterClause("data.docOutgoing<>0", null);
			Assert.Empty(ds.GetDataList(false));
			ds.ClearAllFilters();
			Assert.Single(ds.GetDataList(false));
			// The overload that takes a list of parent ids finds the same single document.
			Assert.Single(ds.GetDataList(new ArrayList(new long[] { proc.prID }), false));
		}

		[Fact]
		public void NewDocActionsEachMakeTheirDocument()
		{
			Process proc = NewProcess("newdoc");
			Category cat = Root();
			Document templ = DocumentsListPanel.ImportDocument(proc, NewFile("templ.txt", "template body"), DocCat(), false, "Template");

			Document scan = DocumentsListPanel.CreateScannedDocument(proc, DocCat(), "Scan");
			Assert.True(Reload(scan).docScanned);
			// A scanned document starts with no pages.
			Assert.Equal(0, DocumentDAO.GetDocPagesNumber(scan.docID));

			// The copy takes the template's subject and page bytes and records the template in
			// docSourceID.
			Document copy = DocumentsListPanel.CreateFromDocument(proc, templ, null, null);
			Assert.Equal(templ.docID, Reload(copy).docSourceID);
			Assert.Equal("Template", copy.docSubject);
			Assert.Equal(PageData(templ), PageData(copy));

			// A hyperlink import stores the URL's UTF-8 text as the page bytes.
			Document link = DocumentsListPanel.ImportDocument(proc, "http://www.melremex.example/offer", DocCat(), true, "Link");
			Assert.True(Reload(link).docHyperlink);
			Assert.Equal("http://www.melremex.example/offer", Encoding.UTF8.GetString(PageData(link)));

			Document empty = DocumentsListPanel.CreateEmptyDocument(proc, WRITER, DocCat(), "Empty");
			// An empty Writer document is a zip package, so its data starts with the byte P, and
			// its page is named with the odt extension.
			Assert.Equal((byte)'P', PageData(empty)[0]);
			Assert.Equal("odt", FileUtils.GetFileExt(DocumentDAO.GetDocPageData(empty.docID, 0).dpgPageName));

			// category document as a link: the same document in both parents
			BaseDS dsCat = new CategoryDocumentsDS(cat);
			dsCat.AddRelData(templ);
			// Adding the same relation twice links the document only once, so the category lists
			// the template a single time.
			dsCat.AddRelData(templ);
			Assert.Single(DocIDs(dsCat).Where(id => id == templ.docID));
			// The process holds all five documents: template, scan, copy, link and empty.
			Assert.Equal(5, DocIDs(new ProcessDocumentsDS(proc)).Count);
		}

		[Fact]
		public void SavedEditComesBackAsNewVersion()
		{
			Process proc = NewProcess("checkin");
			Document doc = DocumentsListPanel.ImportDocument(proc, NewOdt("first text"), DocCat(), false, "Letter");
			// History is turned on, so the check-in below keeps the bytes of version 1.
			doc.docHasPagesHistory = true;
			BaseDAO.SaveData(doc);
			byte[] btOld = PageData(doc);

			// the desktop's opener is a stand-in that does nothing
			string sBin = TestEnv.NewTempDir("bin");
			// The script exits at once; chmod makes it executable, and PATH puts its directory
			// first until the finally block restores it.
			File.WriteAllText(Path.Combine(sBin, "xdg-open"), "#!/bin/sh\nexit 0\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(sBin, "xdg-open")).WaitForExit();
			string sPath = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", sBin + Path.PathSeparator + sPath);
			try
			{
				DocUtils.OpenDocument(doc, new ProcessDocumentsDS(proc), null, false, true);
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", sPath);
			}
			// Opening the document must check it out and add exactly one tracked entry for it,
			// whose temp file the test then edits.
			DocFileData dfd = TrackedDocList.GetTrackedDocList().Cast<DocFileData>().Single(d => d.document.docID == doc.docID);
			Assert.NotNull(Reload(doc).docCheckedOut);

			// the user saves a new text and closes the editor
			File.Copy(NewOdt("second text"), dfd.fileName, true);
			// The write time is moved a minute ahead and dtOpened an hour back, so CheckDocFiles
			// sees the file as changed since it was opened.
			File.SetLastWriteTime(dfd.fileName, DateTime.Now.AddMinutes(1));
			dfd.dtOpened = DateTime.Now.AddHours(-1);
			DocTracker.CheckDocFiles();

			// The check-in raises the version to 2, clears the check-out, deletes the temp file
			// and removes it from the tracked list; the new page text is read from the saved file.
			Document saved = Reload(doc);
			Assert.Equal(2, saved.docVersion);
			Assert.Null(saved.docCheckedOut);
			Assert.False(File.Exists(dfd.fileName));
			Assert.DoesNotContain(dfd, TrackedDocList.GetTrackedDocList().Cast<DocFileData>());
			DocPage page = DocumentDAO.GetDocPageData(doc.docID, 0);
			Assert.Contains("second text", page.dpgPageText);
			ArrayList alHistory = DocHistoryDS.GetDocumentHistory(saved);
			// History holds versions 1 and 2, and version 1 keeps the original bytes.
			Assert.Equal(new long[] { 1, 2 }, alHistory.Cast<DocumentHistory>().Select(h => h.dhVersion).ToArray());
			DocumentHistory dh = (DocumentHistory)alHistory[0];
			Assert.Equal(btOld, DocHistoryDAO.GetDocPageHistoryData(dh.dhID, 0).dphPageData);
		}

		[Fact]
		public void OpenWithoutOpenerDoesNotLeaveCheckOut()
		{
			Process proc = NewProcess("readonly");
			Document doc = DocumentsListPanel.ImportDocument(proc, NewOdt("text"), DocCat(), false, "No opener");
			string sPath = Environment.GetEnvironmentVariable("PATH");
			// PATH holds only an empty directory, so no opener can start; any exception is
			// swallowed, and the document must not remain checked out.
			Environment.SetEnvironmentVariable("PATH", TestEnv.NewTempDir("nobin"));
			try
			{
				try { DocUtils.OpenDocument(doc, new ProcessDocumentsDS(proc), null, false, true); }
				catch (Exception) { }	// no desktop to show it
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", sPath);
			}
			Assert.Null(Reload(doc).docCheckedOut);

			// a scanned document checked out by another user: opened read-only (the question answered No), his check-out stays
			User other = new User();
			other.usUsername = "other" + DateTime.Now.Ticks;
			other.usPassword = "x";
			other.usFirstName = "Other";
			other.usLastName = "User";
			other.usValid = true;
			BaseDAO.SaveData(other);
			// The user cache is reloaded so the new user is known when the check-out is shown.
			CacheDAO.InitCaches(CacheLoadType.USERS);
			Document scan = DocumentsListPanel.CreateScannedDocument(proc, DocCat(), "Checked out scan");
			scan.docCheckedOut = DateTime.Now;
			scan.docCheckedOutBy = other.usID;
			BaseDAO.SaveData(scan);
			DocUtils.OpenDocument(Reload(scan), new ProcessDocumentsDS(proc), null, false, false);
			// Opening must leave the other user's check-out in place.
			Assert.Equal(other.usID, Reload(scan).docCheckedOutBy);
		}

		[Fact]
		public void TemplateOfGroupIsPopulated()
		{
			TestEnv.StartDb();
			Group group = new Group();
			group.grGroup = "Templates " + DateTime.Now.Ticks;
			group.grValid = true;
			BaseDAO.SaveData(group);
			GroupTemplatesDS ds = new GroupTemplatesDS(group);
			// The template contains [doc_subject], which the group's data hash fills from the
			// document subject.
			Document doc = DocumentsListPanel.ImportDocument(group, NewOdt("Dear [doc_subject]"), DocCat(), false, "Customer");

			Assert.Equal("Customer", DocumentDS.GetDocumentDataHash(doc, ds, true)["doc_subject"]);
			// After this open, the stored page text must hold the filled-in template and the
			// document must not be checked out.
			DocUtils.OpenDocument(Reload(doc), ds, null, true, false);
			Assert.Contains("Dear Customer", DocumentDAO.GetDocPageData(doc.docID, 0).dpgPageText);
			Assert.Null(Reload(doc).docCheckedOut);
		}

		[Fact]
		public void SharedDocumentDeletedFromOneParentStaysInTheOther()
		{
			Process proc = NewProcess("shared");
			Contact contact = new Contact();
			contact.coLastName = "Shared";
			contact.coValid = true;
			BaseDAO.SaveData(contact);
			Document doc = DocumentsListPanel.ImportDocument(proc, NewFile("shared.txt", "shared"), DocCat(), false, null);
			// The document now belongs to both the process and the contact.
			ContactDocumentsDS.AddDocument(doc, contact);

			// Deleting from the contact removes only the link; the document stays valid with its
			// page in the process.
			new ContactDocumentsDS(contact).DeleteData(doc);
			Assert.Empty(DocIDs(new ContactDocumentsDS(contact)));
			Assert.True(Reload(doc).docValid);
			Assert.Equal(new[] { doc.docID }, DocIDs(new ProcessDocumentsDS(proc)));
			Assert.Equal(1, DocumentDAO.GetDocPagesNumber(doc.docID));

			// Deleting it from its last parent marks it invalid and removes its pages.
			new ProcessDocumentsDS(proc).DeleteData(doc);
			Assert.False(Reload(doc).docValid);
			Assert.Equal(0, DocumentDAO.GetDocPagesNumber(doc.docID));
		}

		[Fact]
		public void ExportWritesTheTreeOfOutgoingDocuments()
		{
			Process proc = NewProcess("export");
			Process step = ProcessesDS.CreateProcess(proc, "Step", true);
			Document d1 = DocumentsListPanel.ImportDocument(proc, NewFile("root.txt", "root"), DocCat(), false, null);
			Document d2 = DocumentsListPanel.ImportDocument(step, NewFile("step.txt", "step"), DocCat(), false, null);
			DocumentsListPanel.ImportDocument(step, NewFile("internal.txt", "internal"), DocCat(), false, null);
			// The first flag is set on d1 in the process and d2 in the child step, not on the
			// internal document, so the export counts two documents.
			DocumentsListPanel.SetDocumentFlags(d1, true, false, false, false, null);
			DocumentsListPanel.SetDocumentFlags(d2, true, false, false, false, null);

			ExportDocsData data = new ExportDocsData();
			Assert.Equal(2, DocumentDS.GetCallerDocuments(proc, true, true, data).Count);
			Assert.Equal(2, data.AllDocumentsCount);

			Hashtable ht = new Hashtable();
			string sDir = TestEnv.NewTempDir("export");
			ht["exportToFolder"] = sDir;
			// Export providers are looked up by their localized display names.
			IExportDocsProvider folder = ExportDocsFactory.GetExportDocsProvider(LangUtils.GetResString("docsExportFolderName"));
			Assert.True(ExportDocsDialog.ExportDocuments(folder, ht, proc, true, true, null));
			// The folder export makes one directory named after the process with its document, and
			// a subdirectory holding the step's document.
			string sRoot = Path.Combine(sDir, FileUtils.GetProperFileName(proc.ToString()));
			Assert.Equal("root", File.ReadAllText(Directory.GetFiles(sRoot).Single()));
			Assert.Equal("step", File.ReadAllText(Directory.GetFiles(Directory.GetDirectories(sRoot).Single()).Single()));

			ht = new Hashtable();
			string sZip = Path.Combine(sDir, "docs.zip");
			ht["exportToZipFile"] = sZip;
			IExportDocsProvider zip = ExportDocsFactory.GetExportDocsProvider(LangUtils.GetResString("docsExportZipName"));
			Assert.True(ExportDocsDialog.ExportDocuments(zip, ht, proc, true, true, null));
			using (ZipFile zf = new ZipFile(sZip))
				Assert.Equal(2, zf.Cast<ZipEntry>().Count(e => e.IsFile));
			Assert.Equal(string.Empty, ht["exportToZipFile"]);
		}

		/// <summary>
		/// An email provider that sends nothing; each attachment is recorded as its name and
		/// content, so the test sees which files SendDocuments wrote.
		/// </summary>
		private class RecordingEmailProvider : IEmailProvider
		{
			internal List<string> Files = new List<string>();
			internal EmailData Mail;
			public string GetProviderName() { return "Recorder"; }
			public string GetProviderShortName() { return "rec"; }
			public void SetDefaultSettings(Hashtable hmSettings) { }
			public Form GetSettingsDialog(Hashtable hmSettings) { return null; }
			public bool StartSending(Form frmCaller, Hashtable hmSettings, bool bSendDirect) { return true; }
			public void FinishSending() { }
			public void SendMailWithAttachments(EmailData emailData, ArrayList alFileNames)
			{
				Mail = emailData;
				foreach (string s in alFileNames) Files.Add(Path.GetFileName(s) + "=" + File.ReadAllText(s));
			}
		}

		[Fact]
		public void PrintAndSendUseTheDocumentsFiles()
		{
			Process proc = NewProcess("send");
			Document txt = DocumentsListPanel.ImportDocument(proc, NewFile("a.txt", "alpha"), DocCat(), false, null);
			Document odt = DocumentsListPanel.ImportDocument(proc, NewOdt("letter"), DocCat(), false, "Letter");

			RecordingEmailProvider rec = new RecordingEmailProvider();
			EmailData mail = new EmailData();
			mail.subject = "Docs";
			Assert.True(SendDocsDialog.SendDocuments(rec, new Hashtable(), mail, new ArrayList(new[] { txt }), null));
			// The text document is attached under its original file name and content.
			Assert.Equal(new[] { "a.txt=alpha" }, rec.Files.ToArray());

			// no printer and no office host here: the provider's print reports it
			Assert.Throws<NotSupportedException>(() => PrintDocsDialog.PrintDocuments(new ArrayList(new[] { odt }), new PrinterSettings()));
		}

		[Fact]
		public void ScannedPagesAreOrderedDeletedAndSavedAsPdf()
		{
			Process proc = NewProcess("scan");
			Document doc = DocumentsListPanel.CreateScannedDocument(proc, DocCat(), "Scan");
			string sDir = TestEnv.NewTempDir("pages");
			string[] asFiles = new string[3];
			for (int i = 0; i < 3; i++)
			{
				asFiles[i] = Path.Combine(sDir, "page" + i + ".png");
				// The widths 100, 101 and 102 at height 140 give each page its own size.
				using (Bitmap bmp = new Bitmap(100 + i, 140))
				{
					bmp.SetResolution(100, 100);
					bmp.Save(asFiles[i], ImageFormat.Png);
				}
			}
			ScannedDocumentFrame.AddImagePages(doc, asFiles);
			// The first page's settings begin with 0 and then the 100 and 140 of the first bitmap.
			Assert.StartsWith("0 100 140 ", DocumentDAO.GetDocPageData(doc.docID, 0).dpgSettings);

			// Moving page 0 down swaps it with page 1, so the order becomes page1, page0, page2.
			Assert.True(DocumentDS.MoveDocPageDown(DocumentDAO.GetDocPageData(doc.docID, 0)));
			Assert.Equal(new[] { "page1.png", "page0.png", "page2.png" },
				DocumentDAO.GetDocPages(doc.docID).Cast<DocPage>().Select(p => p.dpgExternalName).ToArray());
			DocPage gone = DocumentDAO.GetDocPageData(doc.docID, 1);
			// Deleting index 1, which holds page0, leaves page1 and page2.
			DocumentDS.DeleteDocPage(gone, doc.docID, 1);
			Assert.Equal(new[] { "page1.png", "page2.png" },
				ScannedDocumentFrame.GetPages(doc.docID).Cast<DocPage>().Select(p => p.dpgExternalName).ToArray());

			// the page the user deleted stays deleted when the document comes back
			DeleteDS.DeleteDocument(Reload(doc));
			Assert.Equal(0, DocumentDAO.GetDocPagesNumber(doc.docID));
			UndeleteDS.UndeleteDocument(Reload(doc));
			// Undelete restores only the two pages that were present, not the one deleted earlier.
			Assert.Equal(2, DocumentDAO.GetDocPagesNumber(doc.docID));

			string sPdf = Path.Combine(sDir, "scan.pdf");
			ScannedDocumentPdf.SaveAsPdfDocument(doc.docID, sPdf);
			// The PDF gets one page for each remaining scanned page.
			Assert.Equal(2, new iTextSharp.text.pdf.PdfReader(sPdf).NumberOfPages);
		}

		[Fact]
		public void EveryRowOfACustomDataTableReachesTheTemplate()
		{
			Process proc = NewProcess("table");
			Document doc = DocumentsListPanel.ImportDocument(proc, NewFile("order.txt", "order"), DocCat(), false, "Order");
			CustomData cdTable = new CustomData();
			// The first type with gen type 'a' serves as the table; its rows are CustomData
			// children of the table, and its cells are children of the rows.
			cdTable.customDataType = CacheDAO.GetValidCustomDataTypes().Cast<CustomDataType>().First(t => t.cdtGenType == 'a');
			cdTable.cdDescr = "Items";
			cdTable.cdValid = true;
			new DocumentCustomDataDS(doc).SaveData(cdTable);
			foreach (string sItem in new[] { "Screws", "Nails" })
			{
				CustomData cdRow = new CustomData();
				cdRow.customDataType = cdTable.customDataType;
				cdRow.cdParentID = cdTable.cdID;
				cdRow.cdValid = true;
				BaseDAO.SaveData(cdRow);
				CustomData cdCell = new CustomData();
				cdCell.customDataType = CacheDAO.GetDefaultCustomDataType();
				cdCell.cdParentID = cdRow.cdID;
				cdCell.cdDescr = "Item";
				cdCell.cdValue = sItem;
				cdCell.cdValid = true;
				BaseDAO.SaveData(cdCell);
			}
			// The hash flattens the table into a row count and keys of the form
			// description_row_n_cell, with rows numbered from 1, so the first row gives
			// Items_row_1_Item = Screws.
			Hashtable ht = DocumentDS.GetDocumentDataHash(doc, new ProcessDocumentsDS(proc), false);
			Assert.Equal("2", ht["Items_row_count"]);
			Assert.Equal("Screws", ht["Items_row_1_Item"]);
			Assert.Equal("Nails", ht["Items_row_2_Item"]);
		}

		[Fact]
		public void PrivacyOperationWritesOnlyItsOwnFlags()
		{
			Process proc = NewProcess("privacy");
			Document doc = DocumentsListPanel.ImportDocument(proc, NewFile("p.txt", "private"), DocCat(), false, null);
			doc.docSensData = true;
			BaseDAO.SaveData(doc);
			// docSensData was set before the call; the operation must set private and
			// quick-archive and leave the sensitive-data flag as it was.
			PrivacyDS.SetPrivacyForProcess(proc, PrivacyOp.FLAG_PRIVATE_AND_ARCH, true, false, true);
			Document saved = Reload(doc);
			Assert.True(saved.docPrivate && saved.docQuickArch);
			Assert.True(saved.docSensData);
		}

		[Fact]
		public void ClipboardCopyMakesAnIndependentDocument()
		{
			Process proc1 = NewProcess("copy1");
			Process proc2 = NewProcess("copy2");
			Document doc = DocumentsListPanel.ImportDocument(proc1, NewFile("c.txt", "copy me"), DocCat(), false, null);
			Note note = new Note();
			NotesListPanel.SetNoteData(note, "Remember", "Remember");
			note.ntValid = true;
			new DocumentNotesDS(doc).SaveData(note);

			// The copy gets its own id, the same page bytes and a copy of the note; deleting the
			// original later leaves the copy valid.
			ClipCopyDS.CopyObject(doc, proc2);
			Document copy = new ProcessDocumentsDS(proc2).GetDataList(false).Cast<Document>().Single();
			Assert.NotEqual(doc.docID, copy.docID);
			Assert.Equal(PageData(doc), PageData(copy));
			Assert.Equal("Remember", new DocumentNotesDS(copy).GetDataList(false).Cast<Note>().Single().ntText);
			new ProcessDocumentsDS(proc1).DeleteData(doc);
			Assert.True(Reload(copy).docValid);
		}

		[Fact]
		public void DocumentScreensOpenOnTheirData()
		{
			Process proc = NewProcess("screens");
			Document doc = DocumentsListPanel.ImportDocument(proc, NewFile("s.txt", "screen"), DocCat(), false, "Marked one");
			doc.docBookmark = true;
			BaseDAO.SaveData(doc);
			IBaseDS ds = new ProcessDocumentsDS(proc);

			// Each screen is shown, given one pass of the message loop, then closed and disposed;
			// the message count must not change, so opening them adds no messages.
			int iMessages = TestEnv.Messages.Count;
			MarkedDocsFrame marked = new MarkedDocsFrame();
			Assert.Contains(doc.docID, marked.GetMarkedDocuments().Cast<Document>().Select(d => d.docID));
			List<Form> forms = new List<Form> { marked, new DocumentFrame(doc, null), new DocTemplatesFrame(null),
				new NewDocumentDialog(ds), new NewTemplateDialog(), new SelectTemplateDialog(), new SelectCategoryDocDialog(),
				new ExportDocsDialog(proc), new PrintDocsDialog(proc), new SendDocsDialog(proc) };
			foreach (Form frm in forms)
			{
				frm.Show();
				Application.DoEvents();
				frm.Close();
				frm.Dispose();
			}
			Assert.Equal(belvitor.gui.main.ObjTypes.DOCUMENT, ((belvitor.gui.main.IChildForm)forms[1]).GetObjType());
			Assert.Equal(iMessages, TestEnv.Messages.Count);
		}

		#region new document dialog, links, mail and move
		// a control of a screen, by its field
		private static T Field<T>(object obj, string sName)
		{
			// Reads a private instance field by name; a name with no such field makes GetField
			// return null and the call throw.
			return (T)obj.GetType().GetField(sName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(obj);
		}

		private static DocumentsListPanel ShowPane(IBaseDS ds, Form host)
		{
			// The panel is docked in the host form, which owns and disposes it, and is then filled
			// from the data source.
			DocumentsListPanel pnl = new DocumentsListPanel();
			pnl.Dock = DockStyle.Fill;
			host.Controls.Add(pnl);
			host.Show();
			pnl.populateGrid(ds);
			return pnl;
		}

		[Fact]
		public void NewDocumentDialogTakesAnImportAsItOpens()
		{
			Process proc = NewProcess("newdlg");
			NewDocumentDialog dlg = new NewDocumentDialog(new ProcessDocumentsDS(proc));
			dlg.Show();
			Application.DoEvents();
			dlg.SetAction(NEWDOC_ACTION.IMPORT_DOC);
			// The import action disables the hyperlink text box.
			Assert.False(Field<TextBox>(dlg, "txtHyperlink").Enabled);
			Field<TextBox>(dlg, "txtDocSubject").Text = "Offer";
			Field<ComboBox>(dlg, "cmbDocCategory").SelectedIndex = 0;
			int iMessages = TestEnv.Messages.Count;
			// With a subject and category set, Next must go on without cancelling and without
			// showing a message.
			Field<Button>(dlg, "btnNext").PerformClick();
			Assert.False(dlg.IsCancelled);
			Assert.Equal(iMessages, TestEnv.Messages.Count);
			dlg.Dispose();
		}

		[Fact]
		public void HyperlinkDocumentOpensInTheDesktopOpener()
		{
			Process proc = NewProcess("link");
			DocumentsListPanel.ImportDocument(proc, "http://www.melremex.example/price-list", DocCat(), true, "Price list");
			// the desktop's opener is a stand-in that writes down what it gets
			string sBin = TestEnv.NewTempDir("bin");
			string sOpened = Path.Combine(sBin, "opened.txt");
			// The script writes its first argument to opened.txt, so the test can see which target
			// was opened.
			File.WriteAllText(Path.Combine(sBin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + sOpened + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(sBin, "xdg-open")).WaitForExit();
			string sPath = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", sBin + Path.PathSeparator + sPath);
			int iMessages = TestEnv.Messages.Count;
			using (Form host = new Form())
			{
				DocumentsListPanel pnl = ShowPane(new ProcessDocumentsDS(proc), host);
				Field<ListView>(pnl, "lvDocs").Items[0].Selected = true;
				try { Field<Button>(pnl, "btnOpen").PerformClick(); }
				finally { Environment.SetEnvironmentVariable("PATH", sPath); }
			}
			// The opener may still be running, so the file is polled up to 50 times at 100 ms
			// intervals.
			for (int i = 0; i < 50 && !File.Exists(sOpened); i++)
				System.Threading.Thread.Sleep(100);
			Assert.Equal(iMessages, TestEnv.Messages.Count);
			Assert.Equal("http://www.melremex.example/price-list", File.ReadAllText(sOpened).Trim());
			// hyperlink and scanned documents have icons of their own, drawn as the documents list draws them
			using (ImageList imgIcons = new ImageList())
			using (Bitmap bmp = new Bitmap(16, 16))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				imgIcons.ColorDepth = ColorDepth.Depth32Bit;
				// Two icons from different flag combinations are added to a 32-bit ImageList and
				// drawn the way the documents list draws them; nothing must throw.
				imgIcons.Images.Add(DocUtils.GetDocumentIcon(null, false, false, true));
				imgIcons.Images.Add(DocUtils.GetDocumentIcon(null, false, true, false));
				imgIcons.Draw(g, 0, 0, 0);
				imgIcons.Draw(g, 0, 0, 1);
			}
		}

		[Fact]
		public void DocumentIsMovedFromOneDocumentsPaneToAnother()
		{
			Process proc1 = NewProcess("from");
			Process proc2 = NewProcess("to");
			Document doc = DocumentsListPanel.ImportDocument(proc1, NewFile("m.txt", "move me"), DocCat(), false, "Moved one");
			using (Form host1 = new Form())
			using (Form host2 = new Form())
			{
				DocumentsListPanel pnl1 = ShowPane(new ProcessDocumentsDS(proc1), host1);
				DocumentsListPanel pnl2 = ShowPane(new ProcessDocumentsDS(proc2), host2);
				Field<ListView>(pnl1, "lvDocs").Items[0].Selected = true;
				Field<Button>(pnl1, "btnCopy").PerformClick();
				// Copy in the first pane and Move Here in the second move the document: afterwards
				// only the second process lists it.
				Field<Button>(pnl2, "btnMoveHere").PerformClick();
				Assert.Equal(new[] { "Moved one" }, Field<ListView>(pnl2, "lvDocs").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
			}
			Assert.Empty(DocIDs(new ProcessDocumentsDS(proc1)));
			Assert.Equal(new[] { doc.docID }, DocIDs(new ProcessDocumentsDS(proc2)));
		}
		#endregion

		[Fact]
		public void DroppedFileOfTheSameSubjectBecomesItsNewVersionOnYes()
		{
			Process proc = NewProcess("drop");
			DocumentsListPanel pnl = new DocumentsListPanel();
			pnl.populateGrid(new ProcessDocumentsDS(proc));
			System.Reflection.MethodInfo drop = typeof(DocumentsListPanel).GetMethod("lvDocs_DragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			// The private drop handler is invoked through reflection with a FileDrop of a new
			// offer.txt, with no form shown.
			drop.Invoke(pnl, new object[] { null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { NewFile("offer.txt", "first") }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
			Document doc = new ProcessDocumentsDS(proc).GetDataList(false).Cast<Document>().Single();

			// the question is answered Yes (the watchdog would close it: No)
			Timer tmrWatchdog = (Timer)typeof(TestEnv).GetField("tmrWatchdog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			// The watchdog is stopped so it cannot close the box first; once the box appears, the
			// Yes timer stops itself, restarts the watchdog and clicks Yes.
			Timer tmrYes = new Timer { Interval = 50 };
			tmrYes.Tick += delegate
			{
				foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
				{
					tmrYes.Stop();
					tmrWatchdog.Start();
					frm.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick();
				}
			};
			tmrWatchdog.Stop();
			tmrYes.Start();
			try
			{
				// Dropping a second offer.txt asks whether it becomes a new version of the
				// existing document.
				drop.Invoke(pnl, new object[] { null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { NewFile("offer.txt", "second") }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
			}
			finally
			{
				tmrYes.Dispose();
				tmrWatchdog.Start();
			}
			// The answer Yes keeps a single document with the same id, at version 2, whose page
			// now holds the second file's text.
			Assert.Equal(doc.docID, new ProcessDocumentsDS(proc).GetDataList(false).Cast<Document>().Single().docID);
			Assert.Equal(2, Reload(doc).docVersion);
			Assert.Equal("second", Encoding.UTF8.GetString(PageData(doc)));
			pnl.Dispose();
		}
	}
}
