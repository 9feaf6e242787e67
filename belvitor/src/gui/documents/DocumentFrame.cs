/*
 * Shows one document in a tabbed child window: its data panel, its notes and its custom data. The
 * constructor keeps the document and a data source, taking one from the document's parent when
 * none is passed. The Load event runs RefreshForm, which reloads the document by ID and
 * repopulates the title and all three panels. ProcessSysAction handles PRINT and DELETE_ITEM and
 * returns false for any other action.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.customdata;
using belvitor.gui.ds;
using belvitor.gui.ds.contacts;
using belvitor.gui.ds.docs;
using belvitor.gui.main;
using belvitor.gui.notes;
using belvitor.gui.printsend;
using belvitor.gui.tools;

namespace belvitor.gui.documents
{
	/// <summary>
	/// One document: its data and flags (DocDataPanel), notes and custom data.
	/// </summary>
	internal class DocumentFrame : Form, IChildForm
	{
		#region fields
		private Document document;
		private IBaseDS dataSrc;

		private DocDataPanel pnlDocData;
		private TabControl tabLists;
		private TabPage tabDocument;
		private TabPage tabNotes;
		private TabPage tabCustomData;
		private NotesListPanel pnlNotes;
		private CustomDataListPanel pnlCustomData;
		#endregion

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.DOCUMENT;
		}

		public long GetObjID()
		{
			return document.docID;
		}

		public void RefreshForm()
		{
			try
			{
				// If the reload returns null, the frame keeps its previous object, so the title
				// and panels still show the last loaded data.
				Document doc = (Document)BaseDAO.GetDataByID(typeof(Document), document.docID);
				if (doc != null)
					document = doc;
				Text = LangUtils.GetResString("objTypeDocument") + ": " + document.docSubject;
				pnlDocData.PopulateData(document, dataSrc);
				// New data sources are built from the reloaded document on each refresh, so the
				// notes and custom data follow it.
				pnlNotes.populateGrid(new DocumentNotesDS(document));
				pnlCustomData.populateGrid(new DocumentCustomDataDS(document));
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			switch (action)
			{
				case SysAction.PRINT:
					new PrintDocsDialog(document).ShowDialog(this);
					return true;
				case SysAction.DELETE_ITEM:
					// No data source, read-only data or a declined confirmation still returns
					// true: the action counts as handled, but nothing is deleted.
					if (dataSrc == null || !dataSrc.IsDataEditable() || !Globals.AskAreYouSure())
						return true;
					try
					{
						dataSrc.DeleteData(document);
						// The frame closes only after DeleteData succeeds; on an exception it
						// stays open.
						Close();
					}
					catch (Exception ex)
					{
						Globals.ShowError(ex);
					}
					return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// The document's frame; dataSrc is the documents list it comes from (null: its first parent's).
		/// </summary>
		internal DocumentFrame(Document document, IBaseDS dataSrc)
		{
			this.document = document;
			this.dataSrc = dataSrc != null ? dataSrc : DocumentDS.GetDocumentDataSrc(ParentUtils.GetDocumentParent(document, false));
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Load += delegate { RefreshForm(); };
			FormClosing += new FormClosingEventHandler(DocumentFrame_FormClosing);
		}

		private void DocumentFrame_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Each panel is told about the closing before the form goes away.
			pnlDocData.formClosing();
			pnlNotes.formClosing();
			pnlCustomData.formClosing();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlDocData = new belvitor.gui.documents.DocDataPanel();
			this.tabLists = new System.Windows.Forms.TabControl();
			this.tabDocument = new System.Windows.Forms.TabPage();
			this.tabNotes = new System.Windows.Forms.TabPage();
			this.tabCustomData = new System.Windows.Forms.TabPage();
			this.pnlNotes = new belvitor.gui.notes.NotesListPanel();
			this.pnlCustomData = new belvitor.gui.customdata.CustomDataListPanel();
			this.tabLists.SuspendLayout();
			this.SuspendLayout();
			this.pnlDocData.AutoScroll = true;
			this.pnlDocData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlDocData.Name = "pnlDocData";
			this.pnlDocData.TabIndex = 0;
			this.tabLists.Controls.Add(this.tabDocument);
			this.tabLists.Controls.Add(this.tabNotes);
			this.tabLists.Controls.Add(this.tabCustomData);
			this.tabLists.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabLists.Name = "tabLists";
			this.tabLists.TabIndex = 1;
			this.tabDocument.Controls.Add(this.pnlDocData);
			this.tabDocument.Name = "tabDocument";
			this.tabDocument.Text = "Document";
			this.tabNotes.Controls.Add(this.pnlNotes);
			this.tabNotes.Name = "tabNotes";
			this.tabNotes.Text = "Notes";
			this.tabCustomData.Controls.Add(this.pnlCustomData);
			this.tabCustomData.Name = "tabCustomData";
			this.tabCustomData.Text = "Custom data";
			this.pnlNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlNotes.Name = "pnlNotes";
			this.pnlCustomData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCustomData.Name = "pnlCustomData";
			this.ClientSize = new System.Drawing.Size(700, 640);
			this.Controls.Add(this.tabLists);
			this.Name = "DocumentFrame";
			this.Text = "Document";
			this.tabLists.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
