/*
 * Runs a text search over documents, their pages and other object kinds. Each kind is switched by
 * its own checkbox, with optional date bounds, a document category and a marked-only choice.
 * Search gathers every hit, maps pages to their documents, and drops nulls and duplicates. It can
 * then keep only hits inside the owner set through FilterByOwner, and lists the rest with type,
 * description and parent. Each item's Tag holds its object for opening on double-click, and the
 * kept list is exposed as Results.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.search
{
	/// <summary>
	/// Search of documents (subjects and page texts) and of the other objects by their text.
	/// </summary>
	class SearchFrame : Form, IChildForm
	{
		#region fields
		/// <summary>
		/// The object set through FilterByOwner; null means no owner restriction.
		/// </summary>
		private object filterOwner = null;
		/// <summary>
		/// This is replaced by a new list on each search, so a list taken earlier from Results is
		/// not updated.
		/// </summary>
		private ArrayList alResults = new ArrayList();
		#endregion

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.SEARCH;
		}

		public long GetObjID()
		{
			// 0, as the window is not tied to a single object.
			return 0;
		}

		public void RefreshForm()
		{
			// Goes through the click handler, so errors are shown and the cursor is restored.
			btnSearch_Click(this, EventArgs.Empty);
		}

		public bool ProcessSysAction(SysAction action)
		{
			return false;
		}
		#endregion

		internal SearchFrame()
		{
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			// The first item is a plain string, so the as-cast in Search gives null and category
			// ID 0 for it.
			cmbDocCategory.Items.Add(LangUtils.GetResString("comboChoiceAll"));
			try
			{
				foreach (DocumentCategory dc in CacheDAO.GetValidDocCategories())
					cmbDocCategory.Items.Add(dc);
			}
			catch (Exception ex)
			{
				// If the categories fail to load, the error is logged and only the all choice
				// remains.
				Globals.LogError(ex);
			}
			cmbDocCategory.SelectedIndex = 0;
		}

		/// <summary>
		/// Searches only within this object (category, process, workflow, ...).
		/// </summary>
		internal object FilterByOwner
		{
			set
			{
				filterOwner = value;
				// A non-null owner makes the restriction checkable and turns it on, while null
				// turns it off and disables it.
				cbOwner.Enabled = (value != null);
				cbOwner.Checked = (value != null);
				cbOwner.Text = "Only within: " + (value != null ? ParentUtils.GetParentTypeName(value) + " " + ParentUtils.GetParentDesc(value) : string.Empty);
			}
		}

		/// <summary>
		/// The text searched for.
		/// </summary>
		internal string SearchText
		{
			get { return txtSearch.Text; }
			set { txtSearch.Text = value; }
		}

		/// <summary>
		/// The objects found by the last search (a document page is given as its document).
		/// </summary>
		internal ArrayList Results
		{
			get { return alResults; }
		}

		#region search
		/// <summary>
		/// Runs the search with the form's choices.
		/// </summary>
		internal void Search()
		{
			string sWhat = txtSearch.Text.Trim();
			// Unchecked bounds are null, and .Date drops the time of day.
			DateTime? dtFrom = (cbFrom.Checked ? (DateTime?)dtpFrom.Value.Date : null);
			DateTime? dtTo = (cbTo.Checked ? (DateTime?)dtpTo.Value.Date : null);
			DocumentCategory dc = cmbDocCategory.SelectedItem as DocumentCategory;
			long lDocCatID = (dc != null ? dc.dcID : 0);

			ArrayList alFound = new ArrayList();
			if (cbDocuments.Checked)
			{
				// Marked-only is applied to documents after the query, through docBookmark.
				foreach (Document doc in SearchDAO.SearchDocuments(sWhat, SearchDAO.GetObjectFilters("doc", dtFrom, dtTo), lDocCatID))
					if (!cbMarkedOnly.Checked || doc.docBookmark)
						alFound.Add(doc);
				// Pages are searched only when text is given, with the marked flag passed into the
				// page query. Each page is replaced by its document, which the loop below may drop
				// as null or as a duplicate.
				if (sWhat.Length > 0)
					foreach (DocPage page in SearchDAO.SearchDocPages(sWhat, SearchDAO.GetObjectFilters("dpg", dtFrom, dtTo), lDocCatID, cbMarkedOnly.Checked))
						alFound.Add(BaseDAO.GetDataByID(typeof(Document), page.dpgDocID));
			}
			if (cbCustomData.Checked)
				alFound.AddRange(SearchDAO.SearchCustomData(sWhat, SearchDAO.GetObjectFilters("cd", dtFrom, dtTo)));
			if (cbNotes.Checked)
				alFound.AddRange(SearchDAO.SearchNotes(sWhat, SearchDAO.GetObjectFilters("nt", dtFrom, dtTo)));
			if (cbCategories.Checked)
				alFound.AddRange(SearchDAO.SearchCategories(sWhat, SearchDAO.GetObjectFilters("cat", dtFrom, dtTo)));
			if (cbProcesses.Checked)
				alFound.AddRange(SearchDAO.SearchProcesses(sWhat, SearchDAO.GetObjectFilters("pr", dtFrom, dtTo)));
			if (cbWorkflows.Checked)
				alFound.AddRange(SearchDAO.SearchWorkflows(sWhat, SearchDAO.GetObjectFilters("wf", dtFrom, dtTo)));
			if (cbContacts.Checked)
				alFound.AddRange(SearchDAO.SearchContacts(sWhat, SearchDAO.GetObjectFilters("co", dtFrom, dtTo)));
			if (cbAppoints.Checked)
				alFound.AddRange(SearchDAO.SearchAppoints(sWhat, SearchDAO.GetObjectFilters("ap", dtFrom, dtTo)));

			// Duplicates are found by Equals through Contains, so a document matched by both
			// subject and page is listed once.
			alResults = new ArrayList();
			foreach (object hit in alFound)
			{
				if (hit == null || alResults.Contains(hit))
					continue;
				// A hit of the owner's own type is compared itself; any other hit is judged by its
				// parent of that type as ParentUtils finds it. For example, with a process as
				// owner, a note is kept only if its Process parent equals that process.
				if (filterOwner != null && cbOwner.Checked)
				{
					object owner = (hit.GetType().Equals(filterOwner.GetType()) ? hit : ParentUtils.GetObjectParentOfType(hit, filterOwner.GetType()));
					if (owner == null || !owner.Equals(filterOwner))
						continue;
				}
				alResults.Add(hit);
			}

			lstResults.BeginUpdate();
			lstResults.Items.Clear();
			foreach (object hit in alResults)
			{
				ListViewItem lvi = new ListViewItem(ParentUtils.GetParentTypeName(hit));
				lvi.SubItems.Add(ParentUtils.GetParentDesc(hit));
				object parent = null;
				// A failed parent lookup is logged and leaves the Belongs to column empty, so one
				// bad hit does not stop the listing.
				try { parent = ParentUtils.GetObjectParent(hit, false); }
				catch (Exception ex) { Globals.LogError(ex); }
				lvi.SubItems.Add(parent != null ? ParentUtils.GetParentTypeName(parent) + " " + ParentUtils.GetParentDesc(parent) : string.Empty);
				lvi.Tag = hit;
				lstResults.Items.Add(lvi);
			}
			lstResults.EndUpdate();
			// The title carries the count of results kept.
			Text = "Search (" + alResults.Count + ")";
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			try
			{
				// The default cursor comes back in both paths, and the catch restores it before
				// showing the error.
				Cursor = Cursors.WaitCursor;
				Search();
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		private void lstResults_DoubleClick(object sender, EventArgs e)
		{
			if (lstResults.SelectedItems.Count == 0)
				return;
			try
			{
				object hit = lstResults.SelectedItems[0].Tag;
				// The object opens together with its parent.
				ObjectFrames.OpenObjectFrame(hit, ParentUtils.GetObjectParent(hit, false));
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region designer
		private Panel pnlTop;
		private Label lblSearch;
		private TextBox txtSearch;
		private Button btnSearch;
		private CheckBox cbFrom, cbTo, cbMarkedOnly, cbOwner;
		private DateTimePicker dtpFrom, dtpTo;
		private ComboBox cmbDocCategory;
		private CheckBox cbDocuments, cbCustomData, cbNotes, cbCategories, cbProcesses, cbWorkflows, cbContacts, cbAppoints;
		private ListView lstResults;

		/// <summary>
		/// Makes a 20-pixel-high checkbox at the given place and width, in the given first state.
		/// </summary>
		private static CheckBox NewCheck(string sText, int x, int y, int iWidth, bool bChecked)
		{
			CheckBox cb = new CheckBox();
			cb.Text = sText;
			cb.Location = new Point(x, y);
			cb.Size = new Size(iWidth, 20);
			cb.Checked = bChecked;
			return cb;
		}

		/// <summary>
		/// The list is added before the top panel, so the panel docks first and the list fills the
		/// rest. cbOwner starts disabled until FilterByOwner gets an owner, and Enter runs the
		/// search through AcceptButton.
		/// </summary>
		private void InitializeComponent()
		{
			pnlTop = new Panel();
			lblSearch = new Label();
			txtSearch = new TextBox();
			btnSearch = new Button();
			dtpFrom = new DateTimePicker();
			dtpTo = new DateTimePicker();
			cmbDocCategory = new ComboBox();
			lstResults = new ListView();
			SuspendLayout();
			pnlTop.Dock = DockStyle.Top;
			pnlTop.Height = 116;
			lblSearch.Location = new Point(6, 9);
			lblSearch.Size = new Size(60, 20);
			lblSearch.Text = "Text:";
			txtSearch.Location = new Point(70, 6);
			txtSearch.Size = new Size(300, 20);
			btnSearch.Location = new Point(380, 4);
			btnSearch.Size = new Size(90, 23);
			btnSearch.Text = "Search";
			btnSearch.Click += new EventHandler(btnSearch_Click);
			cbFrom = NewCheck("From:", 6, 34, 60, false);
			dtpFrom.Location = new Point(70, 32);
			dtpFrom.Size = new Size(110, 20);
			dtpFrom.Format = DateTimePickerFormat.Short;
			cbTo = NewCheck("To:", 190, 34, 45, false);
			dtpTo.Location = new Point(240, 32);
			dtpTo.Size = new Size(110, 20);
			dtpTo.Format = DateTimePickerFormat.Short;
			cmbDocCategory.Location = new Point(360, 32);
			cmbDocCategory.Size = new Size(150, 21);
			cmbDocCategory.DropDownStyle = ComboBoxStyle.DropDownList;
			cbMarkedOnly = NewCheck("Marked only", 520, 34, 110, false);
			cbDocuments = NewCheck("Documents", 6, 60, 100, true);
			cbCustomData = NewCheck("Custom data", 110, 60, 100, true);
			cbNotes = NewCheck("Notes", 214, 60, 70, true);
			cbCategories = NewCheck("Folders", 288, 60, 80, true);
			cbProcesses = NewCheck("Processes", 372, 60, 90, true);
			cbWorkflows = NewCheck("Workflows", 466, 60, 90, true);
			cbContacts = NewCheck("Contacts", 560, 60, 80, true);
			cbAppoints = NewCheck("Appointments", 644, 60, 110, true);
			cbOwner = NewCheck("Only within:", 6, 86, 600, false);
			cbOwner.Enabled = false;
			pnlTop.Controls.AddRange(new Control[] { lblSearch, txtSearch, btnSearch, cbFrom, dtpFrom, cbTo, dtpTo, cmbDocCategory,
				cbMarkedOnly, cbDocuments, cbCustomData, cbNotes, cbCategories, cbProcesses, cbWorkflows, cbContacts, cbAppoints, cbOwner });
			lstResults.Dock = DockStyle.Fill;
			lstResults.View = View.Details;
			lstResults.FullRowSelect = true;
			lstResults.Columns.Add("Type", 100);
			lstResults.Columns.Add("Found", 320);
			lstResults.Columns.Add("Belongs to", 320);
			lstResults.DoubleClick += new EventHandler(lstResults_DoubleClick);
			AcceptButton = btnSearch;
			ClientSize = new Size(780, 480);
			Controls.Add(lstResults);
			Controls.Add(pnlTop);
			Text = "Search";
			ResumeLayout(false);
		}
		#endregion
	}
}
