/*
 * A form that collects order data (vendor, order number, date, registered name, e-mail, quantity),
 * prefilled from the Pro* settings, and offers three ways to get a licence: write a request file,
 * request online, or install a licence file. Both request buttons first check the fields and store
 * them through SaveOrderData. The file path then builds the request with LicUtils.MakeRequest and
 * keeps the key data in the settings for reading the reply later. The online and install paths end
 * in CheckLicence, which sets DialogResult from Globals.licChecker.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using belvitor.gui.licmgr.com;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.licmgr
{
	/// <summary>
	/// Licence manager, shown by the start-up when the licence check fails: requests a licence for the order
	/// (by a request file or online) or installs a licence file and runs the check again.
	/// DialogResult.OK only when the licence passes the check.
	/// </summary>
	internal class LicManagerDialog : Form
	{
		#region fields
		private ComboBox cmbVendor;
		private TextBox txtOrderNo;
		private DateTimePicker dtpOrderDate;
		private TextBox txtRegName;
		private TextBox txtRegEmail;
		private NumericUpDown numRegQty;
		private Button btnRequestFile;
		private Button btnRequestOnline;
		private Button btnInstall;
		private Button btnClose;
		#endregion

		/// <summary>
		/// Controls must exist before populateData fills them.
		/// </summary>
		internal LicManagerDialog()
		{
			InitializeComponent();
			populateData();
		}

		#region data
		private void populateData()
		{
			// A vendor is preselected only when its veID matches ProVendorID; otherwise none is
			// selected, and SaveOrderData rejects that.
			foreach (VendorData vendor in VendorUtils.GetVendorsList())
			{
				cmbVendor.Items.Add(vendor);
				if (vendor.veID == AppSettings.ProVendorID)
					cmbVendor.SelectedItem = vendor;
			}
			txtOrderNo.Text = AppSettings.ProOrderNo;
			dtpOrderDate.Value = AppSettings.ProOrderDate;
			txtRegName.Text = AppSettings.ProRegName;
			txtRegEmail.Text = AppSettings.ProRegEmail;
			// The control accepts 1..100000; NumericUpDown throws when Value is set outside that
			// range.
			numRegQty.Value = AppSettings.ProRegQty;
		}

		/// <summary>
		/// Keeps the order data in the Pro* settings; false when a field is empty
		/// </summary>
		private bool SaveOrderData()
		{
			// Quantity and date need no check, because the controls always hold a value and keep
			// the quantity in range; text fields count as empty when they hold only whitespace.
			if (cmbVendor.SelectedItem == null || txtOrderNo.Text.Trim().Length == 0 || txtRegName.Text.Trim().Length == 0 || txtRegEmail.Text.Trim().Length == 0)
			{
				Globals.ShowMessage(LangUtils.GetResString("lmAllFieldsMandatory"));
				return false;
			}
			// The settings are written only after every check has passed.
			AppSettings.ProVendorID = ((VendorData)cmbVendor.SelectedItem).veID;
			AppSettings.ProOrderNo = txtOrderNo.Text.Trim();
			// Only the date part is kept; the time of day is dropped.
			AppSettings.ProOrderDate = dtpOrderDate.Value.Date;
			AppSettings.ProRegName = txtRegName.Text.Trim();
			AppSettings.ProRegEmail = txtRegEmail.Text.Trim();
			AppSettings.ProRegQty = (int)numRegQty.Value;
			return true;
		}

		/// <summary>
		/// Writes the licence request (License.req) into the folder; the settings keep the key hash and the client's copy
		/// of the request key, which the vendor's licence is read with
		/// </summary>
		internal void SaveRequest(string sDir)
		{
			if (sDir == null || sDir.Trim().Length == 0)
			{
				Globals.ShowMessage(LangUtils.GetResString("lmRequestDirMandatory"));
				return;
			}
			try
			{
				ReqDataCont reqData = new ReqDataCont();
				// The cast relies on a selected vendor, which the button path ensures through
				// SaveOrderData; otherwise the resulting exception ends in the catch below.
				reqData.VendorID = ((VendorData)cmbVendor.SelectedItem).veID;
				reqData.OrderNum = txtOrderNo.Text.Trim();
				reqData.OrderDate = dtpOrderDate.Value.Date;
				reqData.RegName = txtRegName.Text.Trim();
				reqData.RegEmail = txtRegEmail.Text.Trim();
				reqData.RegQty = (int)numRegQty.Value;
				reqData.ProductID = Globals.g_appPeID;
				reqData.ProductVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				// The settings later take whatever KeyHash reqData holds after MakeRequest.
				reqData.KeyHash = AppSettings.ProKeyHash;
				byte[] btEncRandomS, btEncRandomC, btKeyHash;
				byte[] btReqData = LicUtils.MakeRequest(reqData, out btEncRandomS, out btEncRandomC, out btKeyHash);
				// The file holds the request data with the encrypted server random; the client's
				// copy is kept in the settings.
				LicUtils.SaveLicenseFile(Path.Combine(sDir, Constants.LIC_FILE_REQUEST), Constants.LIC_ID_REQUEST, btReqData, btEncRandomS);
				// Settings change only after the file was written, so a failed write leaves the
				// previous key data in place.
				AppSettings.ProKeyHash = reqData.KeyHash;
				AppSettings.ProRndData = Convert.ToBase64String(btEncRandomC);
				Globals.ShowMessage(LangUtils.GetResString("lmRequestSucceeded"));
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
				Globals.ShowMessage(LangUtils.GetResString("lmErrorCreatingRequest"));
			}
		}

		/// <summary>
		/// Copies the licence file where the check reads it and runs the check again
		/// </summary>
		internal void InstallLicence(string sFile)
		{
			// File.Exists is also false for a null or empty path.
			if (!File.Exists(sFile))
			{
				Globals.ShowMessage(LangUtils.GetResString("lmFileNotFound"));
				return;
			}
			// Overwrites any existing licence; copy exceptions reach btnInstall_Click, which shows
			// them.
			File.Copy(sFile, Path.Combine(Globals.GetLicPersonalDir(), Constants.LIC_FILE_LICENSE), true);
			CheckLicence();
		}

		/// <summary>
		/// A valid licence closes the window with OK; a rejected one closes it and the program ends
		/// </summary>
		private void CheckLicence()
		{
			if (!Globals.licChecker.Check())
			{
				Globals.ShowMessage(LangUtils.GetResString("lmLicRejected"));
				DialogResult = DialogResult.Cancel;
				return;
			}
			if (Globals.licChecker.IsTimeLimited())
				Globals.ShowMessage(String.Format(LangUtils.GetResString("lmExpirationInfo"), AppSettings.ProExpDate.ToShortDateString()));
			DialogResult = DialogResult.OK;
		}

		private void btnRequestFile_Click(object sender, EventArgs e)
		{
			// The order data is stored before the folder choice, so it is kept even when the
			// choice is cancelled.
			if (!SaveOrderData())
				return;
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.Description = LangUtils.GetResString("lmChooseRequestDir");
			if (dlg.ShowDialog(this) != DialogResult.OK)
			{
				Globals.ShowMessage(LangUtils.GetResString("lmRequestCancelled"));
				return;
			}
			SaveRequest(dlg.SelectedPath);
		}

		private void btnRequestOnline_Click(object sender, EventArgs e)
		{
			if (!SaveOrderData())
				return;
			// On failure the dialog stays open so another path can be tried.
			if (!LicUtils.ReloadCurLicence())
			{
				Globals.ShowMessage(LangUtils.GetResString("lmWebUnavailable"));
				return;
			}
			CheckLicence();
		}

		private void btnInstall_Click(object sender, EventArgs e)
		{
			try
			{
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Title = LangUtils.GetResString("lmChooseLicenseFile");
				// Two filter pairs: *.dat files under the label License.dat, and all files.
				dlg.Filter = "License.dat|*.dat|*.*|*.*";
				// Any name is let through; InstallLicence checks that the file exists itself.
				dlg.CheckFileExists = false;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					InstallLicence(dlg.FileName);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			Label lblVendor = new Label();
			Label lblOrderNo = new Label();
			Label lblOrderDate = new Label();
			Label lblRegName = new Label();
			Label lblRegEmail = new Label();
			Label lblRegQty = new Label();
			this.cmbVendor = new ComboBox();
			this.txtOrderNo = new TextBox();
			this.dtpOrderDate = new DateTimePicker();
			this.txtRegName = new TextBox();
			this.txtRegEmail = new TextBox();
			this.numRegQty = new NumericUpDown();
			this.btnRequestFile = new Button();
			this.btnRequestOnline = new Button();
			this.btnInstall = new Button();
			this.btnClose = new Button();

			lblVendor.Location = new Point(12, 15);
			lblVendor.Size = new Size(120, 20);
			lblVendor.Text = "Vendor:";
			lblOrderNo.Location = new Point(12, 45);
			lblOrderNo.Size = new Size(120, 20);
			lblOrderNo.Text = "Order number:";
			lblOrderDate.Location = new Point(12, 75);
			lblOrderDate.Size = new Size(120, 20);
			lblOrderDate.Text = "Order date:";
			lblRegName.Location = new Point(12, 105);
			lblRegName.Size = new Size(120, 20);
			lblRegName.Text = "Registered name:";
			lblRegEmail.Location = new Point(12, 135);
			lblRegEmail.Size = new Size(120, 20);
			lblRegEmail.Text = "E-mail:";
			lblRegQty.Location = new Point(12, 165);
			lblRegQty.Size = new Size(120, 20);
			lblRegQty.Text = "Quantity:";
			this.cmbVendor.Location = new Point(138, 12);
			this.cmbVendor.Size = new Size(240, 21);
			this.cmbVendor.Name = "cmbVendor";
			this.cmbVendor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.txtOrderNo.Location = new Point(138, 42);
			this.txtOrderNo.Size = new Size(240, 20);
			this.txtOrderNo.Name = "txtOrderNo";
			this.dtpOrderDate.Location = new Point(138, 72);
			this.dtpOrderDate.Size = new Size(120, 20);
			this.dtpOrderDate.Name = "dtpOrderDate";
			this.dtpOrderDate.Format = DateTimePickerFormat.Short;
			this.txtRegName.Location = new Point(138, 102);
			this.txtRegName.Size = new Size(240, 20);
			this.txtRegName.Name = "txtRegName";
			this.txtRegEmail.Location = new Point(138, 132);
			this.txtRegEmail.Size = new Size(240, 20);
			this.txtRegEmail.Name = "txtRegEmail";
			this.numRegQty.Location = new Point(138, 162);
			this.numRegQty.Size = new Size(80, 20);
			this.numRegQty.Name = "numRegQty";
			this.numRegQty.Minimum = 1;
			this.numRegQty.Maximum = 100000;
			this.btnRequestFile.Location = new Point(12, 200);
			this.btnRequestFile.Size = new Size(180, 25);
			this.btnRequestFile.Name = "btnRequestFile";
			this.btnRequestFile.Text = "Request by file...";
			this.btnRequestFile.Click += new EventHandler(this.btnRequestFile_Click);
			this.btnRequestOnline.Location = new Point(198, 200);
			this.btnRequestOnline.Size = new Size(180, 25);
			this.btnRequestOnline.Name = "btnRequestOnline";
			this.btnRequestOnline.Text = "Request online";
			this.btnRequestOnline.Click += new EventHandler(this.btnRequestOnline_Click);
			this.btnInstall.Location = new Point(12, 235);
			this.btnInstall.Size = new Size(180, 25);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.Text = "Install licence...";
			this.btnInstall.Click += new EventHandler(this.btnInstall_Click);
			this.btnClose.Location = new Point(198, 235);
			this.btnClose.Size = new Size(180, 25);
			this.btnClose.Name = "btnClose";
			this.btnClose.Text = "Close";
			this.btnClose.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(390, 272);
			this.Controls.AddRange(new Control[] { lblVendor, this.cmbVendor, lblOrderNo, this.txtOrderNo, lblOrderDate, this.dtpOrderDate,
				lblRegName, this.txtRegName, lblRegEmail, this.txtRegEmail, lblRegQty, this.numRegQty,
				this.btnRequestFile, this.btnRequestOnline, this.btnInstall, this.btnClose });
			this.CancelButton = this.btnClose;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicManagerDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Licence manager";
		}
		#endregion
	}
}
