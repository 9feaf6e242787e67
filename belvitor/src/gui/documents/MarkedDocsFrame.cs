/*
 * Lists the marked documents that pass a category filter and two process filters, one row per
 * document with its subject, category, date added and parent. RefreshForm runs on Load and from
 * the Refresh button. It gets the documents through GetMarkedDocuments and rebuilds the list view.
 * A double-click reloads the chosen document and opens its frame. The form stands for no single
 * object, so GetObjID returns 0, and it handles no system actions.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds.docs;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.documents
{
	/// <summary>
	/// The marked (bookmarked) documents, filtered by document category and by process.
	/// </summary>
	internal class MarkedDocsFrame : Form, IChildForm
	{
		private ComboBox cmbDocCategory;
		private CheckBox cbProcessOnly;
		private CheckBox cbActiveProcOnly;
		private Button btnRefresh;
		private Panel pnlFilter;
		private ListView lvDocs;
		private ColumnHeader colSubject;
		private ColumnHeader colCategory;
		private ColumnHeader colAdded;
		private ColumnHeader colParent;

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.MARKED_DOCS;
		}

		public long GetObjID()
		{
			return 0;
		}

		public void RefreshForm()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				lvDocs.BeginUpdate();
				// The list is cleared before the search runs. If the search throws, the finally
				// block still ends the update and restores the cursor, leaving an empty list.
				lvDocs.Items.Clear();
				foreach (Document doc in GetMarkedDocuments())
				{
					object oParent = ParentUtils.GetDocumentParent(doc, false);
					// A missing category or parent is shown as an empty cell.
					ListViewItem item = new ListViewItem(new string[] { doc.docSubject,
						doc.documentCategory != null ? doc.documentCategory.ToString() : string.Empty,
						DateUtils.DateTimeToString(doc.docAdded), oParent != null ? oParent.ToString() : string.Empty });
					// The document is kept in Tag for the double-click handler.
					item.Tag = doc;
					lvDocs.Items.Add(item);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				lvDocs.EndUpdate();
				Cursor = Cursors.Default;
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			return false;
		}
		#endregion

		internal MarkedDocsFrame()
		{
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			// The first entry is a plain string, not a DocumentCategory, so GetMarkedDocuments
			// reads it as no category and passes 0.
			cmbDocCategory.Items.Add(LangUtils.GetResString("comboChoiceAll"));
			cmbDocCategory.Items.AddRange(CacheDAO.GetValidDocCategories().ToArray());
			cmbDocCategory.SelectedIndex = 0;
			Load += delegate { RefreshForm(); };
		}

		/// <summary>
		/// The marked documents the filter lets through.
		/// </summary>
		internal ArrayList GetMarkedDocuments()
		{
			DocumentCategory docCat = cmbDocCategory.SelectedItem as DocumentCategory;
			return SearchDAO.SearchMarkedDocuments(cbProcessOnly.Checked, cbActiveProcOnly.Checked, null, docCat != null ? docCat.dcID : 0);
		}

		private void cbProcessOnly_CheckedChanged(object sender, EventArgs e)
		{
			// Disabling does not clear the box, and GetMarkedDocuments passes its Checked state
			// either way.
			cbActiveProcOnly.Enabled = cbProcessOnly.Checked;
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			RefreshForm();
		}

		private void lvDocs_DoubleClick(object sender, EventArgs e)
		{
			if (lvDocs.SelectedItems.Count == 0)
				return;
			try
			{
				// The document is reloaded by ID so the opened frame gets current data rather than
				// the row's copy from the last refresh.
				Document doc = (Document)BaseDAO.GetDataByID(typeof(Document), ((Document)lvDocs.SelectedItems[0].Tag).docID);
				ObjectFrames.OpenObjectFrame(doc, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlFilter = new System.Windows.Forms.Panel();
			this.cmbDocCategory = new System.Windows.Forms.ComboBox();
			this.cbProcessOnly = new System.Windows.Forms.CheckBox();
			this.cbActiveProcOnly = new System.Windows.Forms.CheckBox();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.lvDocs = new System.Windows.Forms.ListView();
			this.colSubject = new System.Windows.Forms.ColumnHeader();
			this.colCategory = new System.Windows.Forms.ColumnHeader();
			this.colAdded = new System.Windows.Forms.ColumnHeader();
			this.colParent = new System.Windows.Forms.ColumnHeader();
			this.pnlFilter.SuspendLayout();
			this.SuspendLayout();
			this.pnlFilter.Controls.Add(this.cmbDocCategory);
			this.pnlFilter.Controls.Add(this.cbProcessOnly);
			this.pnlFilter.Controls.Add(this.cbActiveProcOnly);
			this.pnlFilter.Controls.Add(this.btnRefresh);
			this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlFilter.Name = "pnlFilter";
			this.pnlFilter.Size = new System.Drawing.Size(640, 34);
			this.cmbDocCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDocCategory.Location = new System.Drawing.Point(6, 6);
			this.cmbDocCategory.Name = "cmbDocCategory";
			this.cmbDocCategory.Size = new System.Drawing.Size(160, 21);
			this.cmbDocCategory.TabIndex = 0;
			this.cbProcessOnly.Location = new System.Drawing.Point(176, 6);
			this.cbProcessOnly.Name = "cbProcessOnly";
			this.cbProcessOnly.Size = new System.Drawing.Size(170, 21);
			this.cbProcessOnly.TabIndex = 1;
			this.cbProcessOnly.Text = "Process documents only";
			this.cbProcessOnly.CheckedChanged += new System.EventHandler(this.cbProcessOnly_CheckedChanged);
			this.cbActiveProcOnly.Enabled = false;
			this.cbActiveProcOnly.Location = new System.Drawing.Point(350, 6);
			this.cbActiveProcOnly.Name = "cbActiveProcOnly";
			this.cbActiveProcOnly.Size = new System.Drawing.Size(170, 21);
			this.cbActiveProcOnly.TabIndex = 2;
			this.cbActiveProcOnly.Text = "Active processes only";
			this.btnRefresh.Location = new System.Drawing.Point(530, 5);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(75, 23);
			this.btnRefresh.TabIndex = 3;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			this.lvDocs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colSubject, this.colCategory, this.colAdded, this.colParent });
			this.lvDocs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDocs.FullRowSelect = true;
			this.lvDocs.MultiSelect = false;
			this.lvDocs.Name = "lvDocs";
			this.lvDocs.TabIndex = 4;
			this.lvDocs.View = System.Windows.Forms.View.Details;
			this.lvDocs.DoubleClick += new System.EventHandler(this.lvDocs_DoubleClick);
			this.colSubject.Text = "Subject";
			this.colSubject.Width = 220;
			this.colCategory.Text = "Category";
			this.colCategory.Width = 110;
			this.colAdded.Text = "Added";
			this.colAdded.Width = 110;
			this.colParent.Text = "Belongs to";
			this.colParent.Width = 170;
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.Controls.Add(this.lvDocs);
			this.Controls.Add(this.pnlFilter);
			this.Name = "MarkedDocsFrame";
			this.Text = "Marked documents";
			this.pnlFilter.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
