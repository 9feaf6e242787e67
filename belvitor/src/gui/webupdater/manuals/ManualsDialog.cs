/*
 * Lists the manuals the updates service offers and opens the one chosen. On load, the "manuals"
 * content is parsed by MelremexManualUtils.GetManualsList, sorted and listed. Open, Enter or a
 * double-click takes the selected entry, reuses a file of the same name in the manuals folder or
 * else downloads it with UpdateDialog.Download, and hands the path to WinUtils.RunShellProcess.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using belvitor.gui.tools;

namespace belvitor.gui.webupdater.manuals
{
	/// <summary>
	/// The manuals the updates server offers: the chosen one is downloaded into the manuals folder
	/// (once) and opened
	/// </summary>
	internal class ManualsDialog : Form
	{
		private ListBox lstManuals;
		private ProgressBar pbarDownload;
		private Button btnOpen;
		private Button btnClose;

		internal ManualsDialog()
		{
			InitializeComponent();
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.lstManuals = new ListBox();
			this.pbarDownload = new ProgressBar();
			this.btnOpen = new Button();
			this.btnClose = new Button();

			this.lstManuals.Location = new Point(12, 12);
			this.lstManuals.Size = new Size(360, 160);
			this.lstManuals.DoubleClick += new EventHandler(btnOpen_Click);
			this.pbarDownload.Location = new Point(12, 180);
			this.pbarDownload.Size = new Size(360, 18);
			this.btnOpen.Text = "Open";
			this.btnOpen.Location = new Point(216, 210);
			this.btnOpen.Click += new EventHandler(btnOpen_Click);
			this.btnClose.Text = "Close";
			this.btnClose.Location = new Point(297, 210);
			this.btnClose.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(384, 245);
			this.Controls.AddRange(new Control[] { this.lstManuals, this.pbarDownload, this.btnOpen, this.btnClose });
			this.AcceptButton = this.btnOpen;
			this.CancelButton = this.btnClose;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Manuals";
			this.Load += new EventHandler(ManualsDialog_Load);
		}
		#endregion

		private void ManualsDialog_Load(object sender, EventArgs e)
		{
			try
			{
				List<MelremexManualData> alManuals = MelremexManualUtils.GetManualsList(FileDownloader.GetServiceContent("manuals", true));
				// Sort without a comparer uses the items' own ordering; any exception in this
				// block goes to the catch and leaves the list empty.
				alManuals.Sort();
				this.lstManuals.Items.AddRange(alManuals.ToArray());
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			MelremexManualData manual = this.lstManuals.SelectedItem as MelremexManualData;
			if (manual == null)
				return;
			try
			{
				if (manual.DownloadLink.Length == 0)
				{
					Globals.ShowMessage(LangUtils.GetResString("updaterNoDownloadLink"));
					return;
				}
				// one already in the manuals folder opens without download
				FileDownloader downloader = new FileDownloader(manual.DownloadLink, Globals.GetAppManualsDir());
				// The check uses the downloader's file name with "%20" turned into spaces, so
				// "a%20b.pdf" is looked for as "a b.pdf".
				string sPath = Globals.GetAppManualsDir() + Path.DirectorySeparatorChar + downloader.FileName.Replace("%20", " ");
				if (!File.Exists(sPath))
					sPath = UpdateDialog.Download(downloader, this.pbarDownload);
				if (sPath.Length == 0)
					Globals.ShowMessage(LangUtils.GetResString("docOpenFailed"));
				else
					WinUtils.RunShellProcess(sPath, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
	}
}
