/*
 * Lets the user pick an e-mail provider, recipients, subject, body and documents of the calling
 * object, then sends one mail with those documents attached. Choosing a provider in the combo box
 * loads that provider's settings into hmSettings. The Settings button edits that table and stores
 * it, and Send passes a copy of it to SendDocuments. SendDocuments writes the chosen documents'
 * files to a temporary folder, calls the provider's StartSending, SendMailWithAttachments and
 * FinishSending in that order, and deletes the folder afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.ds.appointments;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;
using belvitor.gui.emailproviders;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.printsend
{
	/// <summary>
	/// Sends the documents of an object by e-mail (attachments) to its contacts and other addresses.
	/// </summary>
	internal class SendDocsDialog : BaseDocsDialog
	{
		/// <summary>
		/// Settings of the selected provider: replaced on each provider change, handed to the
		/// provider's settings dialog for editing, and copied for each send.
		/// </summary>
		private Hashtable hmSettings = new Hashtable();

		private Label lblProvider;
		private ComboBox cmbProvider;
		private Button btnSettings;
		private Label lblContacts;
		private CheckedListBox lstContacts;
		private Label lblTo;
		private TextBox txtTo;
		private Label lblSubject;
		private TextBox txtSubject;
		private TextBox txtBody;
		private Label lblDocs;
		private CheckedListBox lstDocs;
		private CheckBox cbOutDocsOnly;
		private Button btnSend;
		private Button btnCancel;

		internal SendDocsDialog(object oCaller) : base(oCaller)
		{
			InitializeComponent();
			txtSubject.Text = CallerName;
			try
			{
				cmbProvider.Items.AddRange(EmailProviderFactory.GetAllEmailProviders().ToArray());
				// Items are provider names as strings, and selecting one raises
				// SelectedIndexChanged, which loads its settings. A stored name that is not in the
				// list leaves the index at -1, so the first provider is taken instead.
				cmbProvider.SelectedItem = ClientSettings.GetClientSetting("emailProvider", "");
				if (cmbProvider.SelectedIndex < 0 && cmbProvider.Items.Count > 0)
					cmbProvider.SelectedIndex = 0;
				// Callers other than a process, workflow, appointment or category get no contacts
				// source, which leaves the contact list empty.
				IBaseDS dsContacts = GetContactsDS(oCaller);
				if (dsContacts != null)
					foreach (Contact contact in dsContacts.GetDataList(false))
						lstContacts.Items.Add(contact, false);
				// Fills the document list once at start, using the same outgoing-only choice that
				// the check box applies later.
				cbOutDocsOnly_CheckedChanged(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private static IBaseDS GetContactsDS(object oCaller)
		{
			if (oCaller is Process) return new ProcessContactsDS((Process)oCaller);
			if (oCaller is Workflow) return new WorkflowContactsDS((Workflow)oCaller);
			if (oCaller is Appointment) return new AppointContactsDS((Appointment)oCaller);
			if (oCaller is Category) return new CategoryContactsDS((Category)oCaller);
			return null;
		}

		private void cbOutDocsOnly_CheckedChanged(object sender, EventArgs e)
		{
			FillDocuments(lstDocs, false, cbOutDocsOnly.Checked);
		}

		private void cmbProvider_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				IEmailProvider provider = EmailProviderFactory.GetEmailProvider((string)cmbProvider.SelectedItem);
				// Replaces any settings edited for the previous provider with the stored or
				// default ones of the new provider.
				hmSettings = LoadProviderSettings(provider);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// The provider's stored settings (client settings), else its defaults.
		/// </summary>
		internal static Hashtable LoadProviderSettings(IEmailProvider provider)
		{
			string sXml = ClientSettings.GetClientSetting("emailSettings_" + provider.GetProviderShortName(), "");
			// An empty stored value, or one that converts to null, falls back to the provider's
			// defaults.
			Hashtable ht = sXml.Length > 0 ? ClientSettings.GetProviderSettingsAsHashtable(sXml) : null;
			if (ht == null)
			{
				ht = new Hashtable();
				provider.SetDefaultSettings(ht);
			}
			return ht;
		}

		private void btnSettings_Click(object sender, EventArgs e)
		{
			if (cmbProvider.SelectedItem == null)
				return;
			try
			{
				IEmailProvider provider = EmailProviderFactory.GetEmailProvider((string)cmbProvider.SelectedItem);
				Form dlg = provider.GetSettingsDialog(hmSettings);
				if (dlg == null || dlg.ShowDialog(this) != DialogResult.OK)
					return;
				// Saved only when the dialog returns OK, under the same key that
				// LoadProviderSettings reads.
				ClientSettings.SetClientSetting("emailSettings_" + provider.GetProviderShortName(), ClientSettings.GetProviderSettingsAsXml(hmSettings));
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			if (cmbProvider.SelectedItem == null)
				return;
			RunAndClose(delegate
			{
				EmailData emailData = new EmailData();
				foreach (Contact contact in lstContacts.CheckedItems)
					emailData.listSendTo.Add(contact);
				foreach (string sAddress in txtTo.Text.Split(new char[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Contact contact = new Contact();
					contact.coEmail = sAddress;
					emailData.listSendTo.Add(contact);
				}
				emailData.subject = txtSubject.Text;
				emailData.bodyText = txtBody.Text;

				IEmailProvider provider = EmailProviderFactory.GetEmailProvider((string)cmbProvider.SelectedItem);
				// Stores the provider name under the key that the constructor reads to preselect
				// it next time.
				ClientSettings.SetClientSetting("emailProvider", provider.GetProviderName());
				// The delegate returns SendDocuments' result, which is false when the provider
				// declines to start sending.
				return SendDocuments(provider, hmSettings, emailData, new ArrayList(lstDocs.CheckedItems), this);
			}, "docsSendCompleted");
		}

		/// <summary>
		/// Sends one mail with the documents' files attached.
		/// </summary>
		internal static bool SendDocuments(IEmailProvider provider, Hashtable hmSettings, EmailData emailData, ArrayList alDocs, Form frmCaller)
		{
			string sTmpDir = GetTempDir();
			try
			{
				// Files are written into sTmpDir, and the outer finally deletes it with all its
				// contents whether sending succeeds, is declined or throws.
				ArrayList alFiles = new ArrayList(GetDocumentFiles(alDocs, sTmpDir));
				// the provider may clear the settings it gets when it finishes
				if (!provider.StartSending(frmCaller, new Hashtable(hmSettings), emailData.sendDirectly))
					return false;
				try
				{
					// FinishSending runs after every send that StartSending allowed, even when
					// sending throws.
					provider.SendMailWithAttachments(emailData, alFiles);
				}
				finally
				{
					provider.FinishSending();
				}
				return true;
			}
			finally
			{
				Directory.Delete(sTmpDir, true);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The provider combo box's SelectedIndexChanged handler is attached here, before the
		/// constructor fills the list, so the first selection already loads settings.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblProvider = new System.Windows.Forms.Label();
			this.cmbProvider = new System.Windows.Forms.ComboBox();
			this.btnSettings = new System.Windows.Forms.Button();
			this.lblContacts = new System.Windows.Forms.Label();
			this.lstContacts = new System.Windows.Forms.CheckedListBox();
			this.lblTo = new System.Windows.Forms.Label();
			this.txtTo = new System.Windows.Forms.TextBox();
			this.lblSubject = new System.Windows.Forms.Label();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.txtBody = new System.Windows.Forms.TextBox();
			this.lblDocs = new System.Windows.Forms.Label();
			this.lstDocs = new System.Windows.Forms.CheckedListBox();
			this.cbOutDocsOnly = new System.Windows.Forms.CheckBox();
			this.btnSend = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblProvider.Location = new System.Drawing.Point(12, 15);
			this.lblProvider.Size = new System.Drawing.Size(90, 20);
			this.lblProvider.Text = "Send with:";
			this.cmbProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbProvider.Location = new System.Drawing.Point(108, 12);
			this.cmbProvider.Name = "cmbProvider";
			this.cmbProvider.Size = new System.Drawing.Size(220, 21);
			this.cmbProvider.TabIndex = 0;
			this.cmbProvider.SelectedIndexChanged += new System.EventHandler(this.cmbProvider_SelectedIndexChanged);
			this.btnSettings.Location = new System.Drawing.Point(337, 11);
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Size = new System.Drawing.Size(75, 23);
			this.btnSettings.TabIndex = 1;
			this.btnSettings.Text = "Settings...";
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			this.lblContacts.Location = new System.Drawing.Point(12, 42);
			this.lblContacts.Size = new System.Drawing.Size(90, 20);
			this.lblContacts.Text = "Contacts:";
			this.lstContacts.CheckOnClick = true;
			this.lstContacts.Location = new System.Drawing.Point(108, 42);
			this.lstContacts.Name = "lstContacts";
			this.lstContacts.Size = new System.Drawing.Size(304, 64);
			this.lstContacts.TabIndex = 2;
			this.lblTo.Location = new System.Drawing.Point(12, 115);
			this.lblTo.Size = new System.Drawing.Size(90, 20);
			this.lblTo.Text = "Other addresses:";
			this.txtTo.Location = new System.Drawing.Point(108, 112);
			this.txtTo.Name = "txtTo";
			this.txtTo.Size = new System.Drawing.Size(304, 20);
			this.txtTo.TabIndex = 3;
			this.lblSubject.Location = new System.Drawing.Point(12, 141);
			this.lblSubject.Size = new System.Drawing.Size(90, 20);
			this.lblSubject.Text = "Subject:";
			this.txtSubject.Location = new System.Drawing.Point(108, 138);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.Size = new System.Drawing.Size(304, 20);
			this.txtSubject.TabIndex = 4;
			this.txtBody.Location = new System.Drawing.Point(12, 164);
			this.txtBody.Multiline = true;
			this.txtBody.Name = "txtBody";
			this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtBody.Size = new System.Drawing.Size(400, 70);
			this.txtBody.TabIndex = 5;
			this.lblDocs.Location = new System.Drawing.Point(12, 240);
			this.lblDocs.Size = new System.Drawing.Size(90, 20);
			this.lblDocs.Text = "Documents:";
			this.lstDocs.CheckOnClick = true;
			this.lstDocs.Location = new System.Drawing.Point(108, 240);
			this.lstDocs.Name = "lstDocs";
			this.lstDocs.Size = new System.Drawing.Size(304, 94);
			this.lstDocs.TabIndex = 6;
			this.cbOutDocsOnly.Location = new System.Drawing.Point(108, 340);
			this.cbOutDocsOnly.Name = "cbOutDocsOnly";
			this.cbOutDocsOnly.Size = new System.Drawing.Size(304, 20);
			this.cbOutDocsOnly.TabIndex = 7;
			this.cbOutDocsOnly.Text = "Outgoing documents only";
			this.cbOutDocsOnly.CheckedChanged += new System.EventHandler(this.cbOutDocsOnly_CheckedChanged);
			this.btnSend.Location = new System.Drawing.Point(256, 370);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(75, 23);
			this.btnSend.TabIndex = 8;
			this.btnSend.Text = "Send";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(337, 370);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(424, 405);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblProvider, this.cmbProvider, this.btnSettings,
				this.lblContacts, this.lstContacts, this.lblTo, this.txtTo, this.lblSubject, this.txtSubject, this.txtBody,
				this.lblDocs, this.lstDocs, this.cbOutDocsOnly, this.btnSend, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SendDocsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Send documents";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
