/*
 * Shows import or export errors in a read-only grid, one row per error with its line number,
 * message and record text. The caller passes the error list and an optional name that is appended
 * to the window title. The grid is filled once, on Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FileHelpers;
using belvitor.gui.tools;

namespace belvitor.gui.custom.importexport
{
	///////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Display list of contact import errors
	/// </summary>
	internal class ImportExportErrorsDialog : Form
	{
		/// <summary>
		/// Every element is read as a FileHelpers ErrorInfo; any other element type makes the
		/// foreach cast throw, which the Load handler catches and shows.
		/// </summary>
		private ArrayList alErrors;
		private bool bImport;
		private IContainer components;
		private DataGridView gridErrors;
		private DataGridViewTextBoxColumn errLineNo;
		private DataGridViewTextBoxColumn errMessage;
		private DataGridViewTextBoxColumn errLineText;
		private string sImportName = string.Empty;

		///////////////////////////////////////////////////////////////////////
		internal ImportExportErrorsDialog(ArrayList alErrors, bool bImport, string sImportName) 
		{
			this.alErrors = alErrors;
			this.bImport = bImport;
			this.sImportName = sImportName;
			
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();

			Load += new EventHandler(ImportExportErrorsDialog_Load);
		}

		///////////////////////////////////////////////////////////////////////
		private void ImportExportErrorsDialog_Load(Object sender, EventArgs e)
		{
			try
			{
				// A null or empty name leaves the title as loaded from the resources.
				if (sImportName != null && sImportName.Length > 0)
				{
					this.Text += " - " + sImportName;
				}
				foreach (ErrorInfo info in alErrors)
				{
					// Rows.Add returns the new row's index, which addresses its cells by the
					// column names set in InitializeComponent.
					int iRowIndex = gridErrors.Rows.Add();
					gridErrors["errLineNo", iRowIndex].Value = info.LineNumber;
					gridErrors["errMessage", iRowIndex].Value = info.ExceptionInfo.Message;
					gridErrors["errLineText", iRowIndex].Value = info.RecordString;
				}
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container when one exists.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		///////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportExportErrorsDialog));
			this.gridErrors = new DataGridView();
			this.errLineNo = new DataGridViewTextBoxColumn();
			this.errMessage = new DataGridViewTextBoxColumn();
			this.errLineText = new DataGridViewTextBoxColumn();
			((ISupportInitialize)(this.gridErrors)).BeginInit();
			this.SuspendLayout();
			// 
			// gridErrors
			// 
			this.gridErrors.AllowUserToAddRows = false;
			this.gridErrors.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.BackColor = Color.Linen;
			this.gridErrors.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.gridErrors.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridErrors.Columns.AddRange(new DataGridViewColumn[] {
				this.errLineNo,
				this.errMessage,
				this.errLineText});
			resources.ApplyResources(this.gridErrors, "gridErrors");
			this.gridErrors.Name = "gridErrors";
			this.gridErrors.ReadOnly = true;
			// 
			// errLineNo
			// 
			resources.ApplyResources(this.errLineNo, "errLineNo");
			this.errLineNo.Name = "errLineNo";
			this.errLineNo.ReadOnly = true;
			// 
			// errMessage
			// 
			resources.ApplyResources(this.errMessage, "errMessage");
			this.errMessage.Name = "errMessage";
			this.errMessage.ReadOnly = true;
			// 
			// errLineText
			// 
			resources.ApplyResources(this.errLineText, "errLineText");
			this.errLineText.Name = "errLineText";
			this.errLineText.ReadOnly = true;
			// 
			// ImportExportErrorsDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.gridErrors);
			this.Name = "ImportExportErrorsDialog";
			this.ShowInTaskbar = false;
			((ISupportInitialize)(this.gridErrors)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
