/*
 * Edits the name of one category, prefilled with its current name. On OK, a name that trims to
 * empty is refused with a message and the dialog stays open. Otherwise the trimmed name is stored,
 * stamped with the logged-in user and saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.categories
{
	/// <summary>
	/// Dialog to give a category a new name (saved on OK).
	/// </summary>
	internal class RenameCategoryDialog : Form
	{
		private Category category;

		private Label lblPrompt;
		private TextBox txtCategory;
		private Button btnOK;
		private Button btnCancel;

		internal RenameCategoryDialog(Category category)
		{
			this.category = category;
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Text = LangUtils.GetResString("categoryRenameTitle");
			lblPrompt.Text = LangUtils.GetResString("categoryRenamePrompt");
			// Prefills the current name and gives the text box focus.
			txtCategory.Text = category.catCategory;
			ActiveControl = txtCategory;
		}

		/// <summary>
		/// Renames and saves the category; false when the name is empty (refused).
		/// </summary>
		internal bool RenameCategory(string sName)
		{
			// Null or whitespace only is refused; the dialog stays open and the category is
			// unchanged.
			if (sName == null || sName.Trim().Length == 0)
			{
				Globals.ShowMessage(LangUtils.GetResString("categoryNameMandatory"));
				return false;
			}
			category.catCategory = sName.Trim();
			// The modified time and user are stamped before saving, so both are stored in the same
			// write.
			TableUtils.SetUserTimestamp(category, "catModified", "catModifiedBy", Globals.loggedUserID);
			BaseDAO.SaveData(category);
			return true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// A save error is shown and the dialog stays open, without a DialogResult being
				// set.
				if (RenameCategory(txtCategory.Text))
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblPrompt = new Label();
			this.txtCategory = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.AutoSize = true;
			this.lblPrompt.Location = new Point(12, 12);
			this.lblPrompt.Name = "lblPrompt";
			// 
			// txtCategory
			// 
			this.txtCategory.Location = new Point(12, 32);
			this.txtCategory.MaxLength = 100;
			this.txtCategory.Name = "txtCategory";
			this.txtCategory.Size = new Size(300, 20);
			this.txtCategory.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new Point(156, 64);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(237, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// RenameCategoryDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(324, 98);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.txtCategory);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameCategoryDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
