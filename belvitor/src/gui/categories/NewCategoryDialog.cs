/*
 * Collects the data and groups of a new sub-category under a given parent through a
 * CategoryDataPanel. OK asks the panel to save and closes only if it returns a category, which the
 * Category property then exposes. Any close without a saved category lets the panel cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.categories
{
	/// <summary>
	/// Dialog to enter a new sub-category: its data and groups (saved on OK).
	/// The caller adds it to the cache and copies the parent's inheritable data.
	/// </summary>
	internal class NewCategoryDialog : Form
	{
		private Category newCategory;

		private CategoryDataPanel pnlData;
		private Button btnOK;
		private Button btnCancel;

		internal NewCategoryDialog(Category parent)
		{
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Text = LangUtils.GetResString("objTypeCategory") + (parent != null ? " - " + parent.FullName() : "");
			// A null category with a parent sets up the panel for a new child of that parent.
			pnlData.populateGrid(null, parent);
			FormClosing += new FormClosingEventHandler(NewCategoryDialog_FormClosing);
		}

		/// <summary>
		/// The saved category, null while none (cancelled).
		/// </summary>
		internal Category Category
		{
			get { return newCategory; }
		}

		/// <summary>
		/// Checks and saves the entered category with its groups; null when refused.
		/// </summary>
		internal Category SaveCategory()
		{
			// The panel returns the saved category, or null when it refuses the input.
			newCategory = pnlData.formClosing();
			return newCategory;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// On null the dialog stays open so the user can correct the input.
			if (SaveCategory() != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void NewCategoryDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// OK also raises FormClosing, but with newCategory set the cancel step is skipped.
			if (newCategory == null)
				pnlData.formCancelling();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlData = new CategoryDataPanel();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// pnlData
			// 
			this.pnlData.Dock = DockStyle.Top;
			this.pnlData.Name = "pnlData";
			this.pnlData.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(226, 290);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(307, 290);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// NewCategoryDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(394, 322);
			this.Controls.Add(this.pnlData);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewCategoryDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
