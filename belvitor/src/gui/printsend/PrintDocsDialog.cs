/*
 * Prints the ticked documents of an object on a printer chosen by the user. The list is refilled
 * whenever either option check box changes. Print asks for a printer, then runs PrintDocuments
 * through RunAndClose. Scanned documents print from their pages directly, while other documents
 * are written to a temporary file and printed by the provider that matches the file. The temporary
 * folder is deleted at the end.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.docproviders;
using belvitor.gui.documents;
using belvitor.gui.tools;

namespace belvitor.gui.printsend
{
	/// <summary>
	/// Prints the documents of an object (the ones ticked) on a printer chosen by the user.
	/// </summary>
	internal class PrintDocsDialog : BaseDocsDialog
	{
		private CheckedListBox lstDocs;
		private CheckBox cbInclChildren;
		private CheckBox cbOutDocsOnly;
		private Button btnPrint;
		private Button btnCancel;

		internal PrintDocsDialog(object oCaller) : base(oCaller)
		{
			InitializeComponent();
			Text = Text + ": " + CallerName;
			// Fills the list once with the designer's option values.
			cbOptions_CheckedChanged(this, EventArgs.Empty);
		}

		private void cbOptions_CheckedChanged(object sender, EventArgs e)
		{
			FillDocuments(lstDocs, cbInclChildren.Checked, cbOutDocsOnly.Checked);
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			// Takes a copy of the ticked documents before the print dialog opens.
			ArrayList alDocs = new ArrayList(lstDocs.CheckedItems);
			if (alDocs.Count == 0)
				return;
			PrintDialog dlg = new PrintDialog();
			dlg.PrinterSettings = new PrinterSettings();
			// No page range can be chosen; every document prints in full.
			dlg.AllowSomePages = false;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			RunAndClose(delegate
			{
				PrintDocuments(alDocs, dlg.PrinterSettings);
				return true;
			}, "docsPrintCompleted");
		}

		/// <summary>
		/// Prints the documents: scanned pages directly, other files through their document provider.
		/// </summary>
		internal static void PrintDocuments(ArrayList alDocs, PrinterSettings settings)
		{
			string sTmpDir = GetTempDir();
			try
			{
				foreach (Document doc in alDocs)
				{
					if (doc.docScanned)
					{
						// Scanned documents bypass the temporary folder and any document provider.
						PrintDocument printDoc = new ScannedDocumentPrint().GetPrintDocument(doc);
						printDoc.PrinterSettings = settings;
						printDoc.Print();
						continue;
					}
					string sFile = GetDocumentFile(doc, sTmpDir);
					// Hyperlinks and documents without page data are skipped without a message.
					if (sFile == null)
						continue;
					IDocProvider provider = DocProviderFactory.GetDocProviderForFile(sFile);
					if (provider == null)
						throw new Exception(string.Format(LangUtils.GetResString("docNoProvider"), FileUtils.GetFileName(sFile)));
					try
					{
						provider.InitApplication(sFile);
						provider.PrintDocument(sFile, settings);
					}
					finally
					{
						// Runs even when InitApplication or printing throws.
						provider.TermApplication();
					}
				}
			}
			finally
			{
				Directory.Delete(sTmpDir, true);
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lstDocs = new System.Windows.Forms.CheckedListBox();
			this.cbInclChildren = new System.Windows.Forms.CheckBox();
			this.cbOutDocsOnly = new System.Windows.Forms.CheckBox();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lstDocs.CheckOnClick = true;
			this.lstDocs.Location = new System.Drawing.Point(12, 12);
			this.lstDocs.Name = "lstDocs";
			this.lstDocs.Size = new System.Drawing.Size(400, 184);
			this.lstDocs.TabIndex = 0;
			this.cbInclChildren.Location = new System.Drawing.Point(12, 204);
			this.cbInclChildren.Name = "cbInclChildren";
			this.cbInclChildren.Size = new System.Drawing.Size(400, 20);
			this.cbInclChildren.TabIndex = 1;
			this.cbInclChildren.Text = "Include the documents of the sub-items";
			this.cbInclChildren.CheckedChanged += new System.EventHandler(this.cbOptions_CheckedChanged);
			this.cbOutDocsOnly.Location = new System.Drawing.Point(12, 228);
			this.cbOutDocsOnly.Name = "cbOutDocsOnly";
			this.cbOutDocsOnly.Size = new System.Drawing.Size(400, 20);
			this.cbOutDocsOnly.TabIndex = 2;
			this.cbOutDocsOnly.Text = "Outgoing documents only";
			this.cbOutDocsOnly.CheckedChanged += new System.EventHandler(this.cbOptions_CheckedChanged);
			this.btnPrint.Location = new System.Drawing.Point(256, 258);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(75, 23);
			this.btnPrint.TabIndex = 3;
			this.btnPrint.Text = "Print...";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(337, 258);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(424, 293);
			this.Controls.Add(this.lstDocs);
			this.Controls.Add(this.cbInclChildren);
			this.Controls.Add(this.cbOutDocsOnly);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintDocsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print documents";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
