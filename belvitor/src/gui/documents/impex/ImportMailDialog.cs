/*
 * Lets the user pick one mail from the default mail client's folders through MAPI and import it as
 * documents into a chosen category with a chosen document category. The MAPI session opened on
 * Load is held in one field and released in FormClosed, and at most one folder is held open at a
 * time. Control flows from folder selection, which lists the folder's mails, to mail selection,
 * which lists the attachments with check boxes, and then to Import. Import saves the kept
 * attachments and the letter body as temporary files, imports each as a document, and then removes
 * all of these files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using MAPIEx;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.categories;
using belvitor.gui.tools;

namespace belvitor.gui.documents.impex
{
	/// <summary>
	/// Imports a mail of the default mail client (MAPI) as documents: the letter and the attachments kept
	/// go to the chosen category with the chosen document category
	/// </summary>
	internal class ImportMailDialog : Form
	{
		private TreeView tvFolders;
		private ListView lvMails;
		private CheckedListBox clbAttachments;
		private Label lblCategory;
		private Button btnCategory;
		private ComboBox cmbDocCategory;
		private ProgressBar pbarMails;
		private Button btnImport;
		private Button btnClose;

		/// <summary>
		/// Null when MAPI could not be initialised or after the form has closed; FormClosed uses
		/// this to decide whether anything needs releasing.
		/// </summary>
		private NetMAPI mapi = null;
		/// <summary>
		/// The one folder currently open in the session. It must be closed before another folder is
		/// opened and before the session ends.
		/// </summary>
		private MailFolderData openedFolder = null;
		/// <summary>
		/// Target category for the import; it stays null until the category dialog returns a
		/// selection, and Import refuses to run while it is null.
		/// </summary>
		private Category category = null;

		internal ImportMailDialog()
		{
			InitializeComponent();
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			Label lblAttachments = new Label();
			Label lblDocCategory = new Label();
			this.tvFolders = new TreeView();
			this.lvMails = new ListView();
			this.clbAttachments = new CheckedListBox();
			this.lblCategory = new Label();
			this.btnCategory = new Button();
			this.cmbDocCategory = new ComboBox();
			this.pbarMails = new ProgressBar();
			this.btnImport = new Button();
			this.btnClose = new Button();

			this.tvFolders.Location = new Point(12, 12);
			this.tvFolders.Size = new Size(180, 330);
			this.tvFolders.HideSelection = false;
			this.tvFolders.AfterSelect += new TreeViewEventHandler(tvFolders_AfterSelect);
			this.lvMails.Location = new Point(200, 12);
			this.lvMails.Size = new Size(460, 200);
			this.lvMails.View = View.Details;
			this.lvMails.FullRowSelect = true;
			this.lvMails.MultiSelect = false;
			this.lvMails.HideSelection = false;
			this.lvMails.Columns.Add("Date", 110);
			this.lvMails.Columns.Add("From", 120);
			this.lvMails.Columns.Add("Subject", 150);
			this.lvMails.Columns.Add("Attachments", 75);
			this.lvMails.SelectedIndexChanged += new EventHandler(lvMails_SelectedIndexChanged);
			lblAttachments.Text = "Attachments to keep:";
			lblAttachments.Location = new Point(200, 218);
			lblAttachments.Size = new Size(200, 18);
			this.clbAttachments.Location = new Point(200, 238);
			this.clbAttachments.Size = new Size(460, 104);
			this.clbAttachments.CheckOnClick = true;
			this.lblCategory.Location = new Point(12, 355);
			this.lblCategory.Size = new Size(300, 20);
			this.lblCategory.Text = "Category:";
			this.btnCategory.Text = "Category...";
			this.btnCategory.Location = new Point(320, 351);
			this.btnCategory.Size = new Size(90, 23);
			this.btnCategory.Click += new EventHandler(btnCategory_Click);
			lblDocCategory.Text = "Document category:";
			lblDocCategory.Location = new Point(415, 355);
			lblDocCategory.Size = new Size(115, 20);
			this.cmbDocCategory.Location = new Point(530, 352);
			this.cmbDocCategory.Size = new Size(130, 21);
			this.cmbDocCategory.DropDownStyle = ComboBoxStyle.DropDownList;
			this.pbarMails.Location = new Point(12, 385);
			this.pbarMails.Size = new Size(480, 18);
			this.btnImport.Text = "Import";
			this.btnImport.Location = new Point(504, 382);
			this.btnImport.Click += new EventHandler(btnImport_Click);
			this.btnClose.Text = "Close";
			this.btnClose.Location = new Point(585, 382);
			this.btnClose.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(672, 417);
			this.Controls.AddRange(new Control[] { this.tvFolders, this.lvMails, lblAttachments, this.clbAttachments, this.lblCategory, this.btnCategory,
				lblDocCategory, this.cmbDocCategory, this.pbarMails, this.btnImport, this.btnClose });
			this.CancelButton = this.btnClose;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Import mail";
			this.Load += new EventHandler(ImportMailDialog_Load);
			this.FormClosed += new FormClosedEventHandler(ImportMailDialog_FormClosed);
		}
		#endregion

		#region load, close
		private void ImportMailDialog_Load(object sender, EventArgs e)
		{
			try
			{
				this.mapi = ImportMailUtils.InitMapi();
				// A null session means initialisation was cancelled or failed. The close is posted
				// with BeginInvoke so that it runs after this Load handler has returned.
				if (this.mapi == null)
				{
					Globals.ShowMessage(LangUtils.GetResString("importCancelled"));
					this.BeginInvoke((MethodInvoker)delegate { Close(); });
					return;
				}

				this.cmbDocCategory.DisplayMember = "dcCategory";
				foreach (DocumentCategory dc in CacheDAO.GetValidDocCategories())
					this.cmbDocCategory.Items.Add(dc);
				// Preselects the document category whose name comes from the resource string; if
				// no such category exists, the combo box is left without a selection.
				this.cmbDocCategory.SelectedItem = CacheDAO.GetDocCategory(LangUtils.GetResString("importMailDocCategory"));
				AddFolderNodes(this.tvFolders.Nodes, ImportMailUtils.GetMailFolders(this.mapi));
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Builds the tree recursively and stores each folder object in its node's Tag, which
		/// AfterSelect reads back.
		/// </summary>
		private void AddFolderNodes(TreeNodeCollection nodes, List<MailFolderData> folders)
		{
			foreach (MailFolderData folder in folders)
			{
				TreeNode node = nodes.Add(folder.FolderName);
				node.Tag = folder;
				AddFolderNodes(node.Nodes, folder.SubFolders);
			}
		}

		private void ImportMailDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Nothing was opened if initialisation failed, so there is nothing to release.
			if (this.mapi == null)
				return;
			// The open folder is closed before the session is terminated.
			if (this.openedFolder != null)
				ImportMailUtils.CloseFolder(this.mapi, this.openedFolder);
			ImportMailUtils.TermMapi(this.mapi);
			this.mapi = null;
		}
		#endregion

		#region folders, mails
		private void tvFolders_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				// Both lists are cleared first, so a folder that fails to open leaves the dialog
				// empty rather than showing the previous folder's mails.
				this.lvMails.Items.Clear();
				this.clbAttachments.Items.Clear();
				if (this.openedFolder != null)
					ImportMailUtils.CloseFolder(this.mapi, this.openedFolder);
				this.openedFolder = (MailFolderData)e.Node.Tag;
				if (!ImportMailUtils.OpenFolder(this.mapi, this.openedFolder))
					return;

				foreach (MailLetterData mail in ImportMailUtils.GetOpenedFolderMails(this.mapi, 0, this.pbarMails))
				{
					// Each row keeps its MailLetterData in Tag; the four strings follow the column
					// order set up in InitializeComponent.
					ListViewItem item = new ListViewItem(new string[] { mail.MailDate.ToString("g"), mail.Sender, mail.Subject, mail.AttachmentsCount.ToString() });
					item.Tag = mail;
					this.lvMails.Items.Add(item);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private MailLetterData SelectedMail
		{
			// The list view does not allow multiple selection, so the first selected item is the
			// only one; the property returns null when nothing is selected.
			get { return this.lvMails.SelectedItems.Count > 0 ? (MailLetterData)this.lvMails.SelectedItems[0].Tag : null; }
		}

		private void lvMails_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// the attachments of the mail (none saved yet), all kept unless unchecked
				this.clbAttachments.Items.Clear();
				// The event also fires when the selection is cleared, which is why the list is
				// emptied before this null check. The null map asks only for the details; no
				// attachment is saved at this point.
				if (SelectedMail == null || !ImportMailUtils.GetMailDetails(this.mapi, SelectedMail, null))
					return;
				foreach (string sAttName in SelectedMail.Attachments.Keys)
					this.clbAttachments.Items.Add(sAttName, true);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region import
		private void btnCategory_Click(object sender, EventArgs e)
		{
			SelectCategoryDialog dlg = new SelectCategoryDialog();
			dlg.ShowDialog(this);
			// A cancelled dialog leaves the previously chosen category in place.
			if (dlg.SelectedCategory != null)
			{
				this.category = dlg.SelectedCategory;
				this.lblCategory.Text = "Category: " + this.category.catCategory;
			}
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			MailLetterData mail = SelectedMail;
			if (mail == null)
				return;
			if (this.category == null)
			{
				Globals.ShowMessage(LangUtils.GetResString("catSelectionMandatory"));
				return;
			}
			DocumentCategory docCat = this.cmbDocCategory.SelectedItem as DocumentCategory;
			if (docCat == null)
			{
				Globals.ShowMessage(LangUtils.GetResString("docCategoryMandatory"));
				return;
			}

			string sMailFile = null;
			try
			{
				Dictionary<string, bool> hmSaveAttachment = new Dictionary<string, bool>();
				// Builds a map from each attachment name to its check state. For example, with
				// a.pdf checked and b.png unchecked, the map is {a.pdf: true, b.png: false}, and
				// only attachments that end up with a non-empty path are imported.
				for (int i = 0; i < this.clbAttachments.Items.Count; i++)
					hmSaveAttachment[(string)this.clbAttachments.Items[i]] = this.clbAttachments.GetItemChecked(i);
				if (!ImportMailUtils.GetMailDetails(this.mapi, mail, hmSaveAttachment))
					return;

				// the letter, then the attachments kept
				bool bRtf = mail.MailRtf.Length > 0;
				// The RTF body is preferred when it is not empty, and the extension follows that
				// choice. The fixed name means each import overwrites the same temporary file.
				sMailFile = Globals.GetAppTempDir(false) + Path.DirectorySeparatorChar + "mail" + (bRtf ? ".rtf" : ".txt");
				File.WriteAllText(sMailFile, bRtf ? mail.MailRtf : mail.MailText);
				DocumentsListPanel.ImportDocument(this.category, sMailFile, docCat, false,
					mail.Subject.Length > 0 ? mail.Subject : LangUtils.GetResString("importMailNoSubject"));
				foreach (string sAttPath in mail.Attachments.Values)
				{
					if (sAttPath.Length > 0)
						DocumentsListPanel.ImportDocument(this.category, sAttPath, docCat, false, null);
				}
				Globals.ShowMessage(LangUtils.GetResString("importSuccessful"));
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				// Runs even when the import fails. Saved attachment files are cleared, and the
				// letter file is deleted only if its path was built before any exception.
				ImportMailUtils.ClearAttachmentFiles(mail);
				if (sMailFile != null && File.Exists(sMailFile))
					File.Delete(sMailFile);
			}
		}
		#endregion
	}
}
