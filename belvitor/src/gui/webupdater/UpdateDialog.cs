using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.webupdater
{
	/// <summary>
	/// A newer version on the updates server (the tracker's new updates): offers its download and fetches it
	/// with FileDownloader into the program's folder of the user
	/// </summary>
	internal class UpdateDialog : Form
	{
		private Label lblInfo;
		private ProgressBar pbarDownload;
		private Button btnDownload;
		private Button btnClose;

		// the version data: version, download link
		private IList alData;

		/// <summary>
		/// alData[0] must exist; the tracker raises the event only with at least one line.
		/// </summary>
		internal UpdateDialog(IList alData)
		{
			this.alData = alData;
			InitializeComponent();
			this.lblInfo.Text = "BelviTor " + alData[0] + " is available.";
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.lblInfo = new Label();
			this.pbarDownload = new ProgressBar();
			this.btnDownload = new Button();
			this.btnClose = new Button();

			this.lblInfo.Location = new Point(12, 12);
			this.lblInfo.Size = new Size(360, 40);
			this.pbarDownload.Location = new Point(12, 58);
			this.pbarDownload.Size = new Size(360, 18);
			this.btnDownload.Text = "Download";
			this.btnDownload.Location = new Point(216, 88);
			this.btnDownload.Click += new EventHandler(btnDownload_Click);
			this.btnClose.Text = "Close";
			this.btnClose.Location = new Point(297, 88);
			this.btnClose.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(384, 123);
			this.Controls.AddRange(new Control[] { this.lblInfo, this.pbarDownload, this.btnDownload, this.btnClose });
			this.CancelButton = this.btnClose;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New version";
		}
		#endregion

		/// <summary>
		/// Downloads the file through the proxy of the settings, with its progress on the bar; returns its path ("" when it failed)
		/// </summary>
		internal static string Download(FileDownloader downloader, ProgressBar pbarDownload)
		{
			// Runs on the UI thread. DoEvents lets the bar repaint during the blocking download.
			downloader.ProxyUri = AppSettings.HttpProxyUri;
			downloader.DownloadProgressChanged += delegate(FileDownloader d, int iPercent, long lSize, long lFileSize)
			{
				// The clamp keeps Value within the bar's 0–100 range when the last block
				// overshoots the expected length.
				pbarDownload.Value = Math.Min(iPercent, 100);
				Application.DoEvents();
			};
			return downloader.StartDownload();
		}

		private void btnDownload_Click(object sender, EventArgs e)
		{
			try
			{
				// Without a second line there is no link to fetch.
				if (alData.Count < 2)
				{
					Globals.ShowMessage(LangUtils.GetResString("updaterNoDownloadLink"));
					return;
				}
				this.btnDownload.Enabled = false;
				string sPath = Download(new FileDownloader(((string)alData[1]).Trim(), Globals.GetPersonalUserDir()), this.pbarDownload);
				this.lblInfo.Text = sPath.Length > 0 ? "Saved to " + sPath : "The download failed.";
				// The button comes back only after a failure, to allow a retry.
				this.btnDownload.Enabled = sPath.Length == 0;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
	}
}
