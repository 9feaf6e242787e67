using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using belvitor.db.model;
using belvitor.gui.emailproviders;
using belvitor.gui.licmgr.chk;
using belvitor.gui.licmgr.com;
using belvitor.gui.settings;
using belvitor.gui.tools;
using belvitor.gui.webupdater;
using belvitor.gui.webupdater.manuals;

namespace belvitor.tests
{
	/// <summary>
	/// Licence check (refusals only), e-mail over SMTP to a sink of the test, the web updater's downloads from a server of the test.
	/// </summary>
	[Collection("BelviTor")]
	public class LicenceMailTests
	{
		#region licence
		private static string PersonalLicPath { get { return Path.Combine(Globals.GetLicPersonalDir(), "License.dat"); } }

		/// <summary>Removes every License.dat the checker looks at and sets the registration value.</summary>
		private static void ResetLicence(string sRndData)
		{
			File.Delete(PersonalLicPath);
			File.Delete(Path.Combine(Globals.GetLicManagerDir(), "License.dat"));
			AppSettings.ProRndData = sRndData;
		}

		private static void WriteLicenceFile(byte btType)
		{
			LicUtils.SaveLicenseFile(PersonalLicPath, btType, belvitor.gui.licmgr.CryptoUtils.generateRandom(96), belvitor.gui.licmgr.CryptoUtils.generateRandom(48));
		}

		private static bool LoadsAsLicence()
		{
			byte[] btData, btRnd;
			return LicUtils.LoadLicenseFile(PersonalLicPath, Constants.LIC_ID_LICENSE, out btData, out btRnd) == Constants.LIC_ID_LICENSE;
		}

		[Fact]
		public void LicenceCheckRefusesMissingDamagedForeignAndUnregisteredFiles()
		{
			TestEnv.StartDb();
			string sRnd = Convert.ToBase64String(belvitor.gui.licmgr.CryptoUtils.generateRandom(48));
			try
			{
				// no licence file at all
				ResetLicence(sRnd);
				Assert.False(LicUtils.IsLicenseExists());
				Assert.False(new LicChecker().Check());

				// a file of another type (a licence request)
				WriteLicenceFile(Constants.LIC_ID_REQUEST);
				Assert.False(LoadsAsLicence());
				Assert.False(new LicChecker().Check());

				// a damaged licence file (one byte changed: the checksum fails)
				WriteLicenceFile(Constants.LIC_ID_LICENSE);
				Assert.True(LoadsAsLicence());
				byte[] btFile = File.ReadAllBytes(PersonalLicPath);
				btFile[10] ^= 0x5A;
				File.WriteAllBytes(PersonalLicPath, btFile);
				Assert.False(LoadsAsLicence());
				Assert.False(new LicChecker().Check());

				// a well-formed licence file whose contents do not decrypt with the registration value
				WriteLicenceFile(Constants.LIC_ID_LICENSE);
				Assert.True(LicUtils.IsLicenseExists());
				Assert.False(new LicChecker().Check());

				// the same without the registration value
				AppSettings.ProRndData = string.Empty;
				Assert.False(new LicChecker().Check());

				// the vendor's service (stand-in) gives no licence for an order
				File.Delete(PersonalLicPath);
				AppSettings.ProOrderNo = "T-1";
				AppSettings.ProKeyHash = Convert.ToBase64String(belvitor.gui.licmgr.CryptoUtils.generateRandom(16));
				Assert.False(LicUtils.ReloadCurLicence());
				Assert.False(LicUtils.IsLicenseExists());
			}
			finally
			{
				AppSettings.ProOrderNo = string.Empty;
				AppSettings.ProKeyHash = string.Empty;
				ResetLicence(string.Empty);
			}
		}

		[Fact]
		public void LicenceExpiryWatchStartsAndStops()
		{
			TestEnv.StartDb();
			LicChecker checker = new LicChecker();
			bool bExpired = false;
			checker.LicenseExpired += delegate { bExpired = true; };
			Assert.True(checker.IsStopped());

			checker.CheckExpirationRegulary(50);
			Assert.True(WaitFor(() => !checker.IsStopped()), "the expiry watch did not start");
			Thread.Sleep(200);
			Assert.False(checker.IsStopped());

			checker.StopChecker();
			Assert.True(WaitFor(() => checker.IsStopped()), "the expiry watch did not stop");
			Assert.False(bExpired);
			Assert.False(checker.IsTimeLimited());
		}

		[Fact]
		public void LicenceRequestIsEncryptedForTheRootCertificate()
		{
			TestEnv.StartDb();
			Org.BouncyCastle.X509.X509Certificate cert = LicUtils.GetRootCert();
			Assert.Contains("BelviTor", cert.SubjectDN.ToString());

			ReqDataCont req = new ReqDataCont();
			req.VendorID = 8;
			req.OrderNum = "T-1";
			req.RegName = "Test Company";
			req.RegEmail = "office@test.example";
			req.RegQty = 1;
			req.ProductID = 4;
			byte[] btEncS, btEncC, btKeyHash;
			byte[] btData = LicUtils.MakeRequest(req, out btEncS, out btEncC, out btKeyHash);
			Assert.True(btData.Length > 16);
			Assert.Equal(256, btEncS.Length); // RSA block of the 2048-bit root key
			Assert.Equal(16, btKeyHash.Length);
			Assert.Equal(Convert.ToBase64String(btKeyHash), req.KeyHash);

			string sReq = Path.Combine(TestEnv.NewTempDir("licreq"), Constants.LIC_FILE_REQUEST);
			LicUtils.SaveLicenseFile(sReq, Constants.LIC_ID_REQUEST, btData, btEncS);
			byte[] btLoaded, btRnd;
			Assert.Equal(Constants.LIC_ID_REQUEST, LicUtils.LoadLicenseFile(sReq, Constants.LIC_ID_REQUEST, out btLoaded, out btRnd));
			Assert.Equal(btData, btLoaded);
			Assert.Equal(btEncS, btRnd);
		}
		#endregion

		#region SMTP
		/// <summary>A tiny SMTP server on 127.0.0.1 that keeps one message.</summary>
		internal class SmtpSink
		{
			internal readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			internal readonly List<string> Recipients = new List<string>();
			internal string From, Data;
			internal Thread thread;
			internal int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

			internal SmtpSink()
			{
				listener.Start();
				thread = new Thread(Serve) { IsBackground = true };
				thread.Start();
			}

			private void Serve()
			{
				using (TcpClient client = listener.AcceptTcpClient())
				using (NetworkStream ns = client.GetStream())
				{
					ns.ReadTimeout = 20000;
					StreamReader reader = new StreamReader(ns, Encoding.ASCII);
					StreamWriter writer = new StreamWriter(ns, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
					writer.WriteLine("220 localhost test sink");
					string sLine;
					while ((sLine = reader.ReadLine()) != null)
					{
						string sCmd = sLine.ToUpperInvariant();
						if (sCmd.StartsWith("EHLO") || sCmd.StartsWith("HELO")) writer.WriteLine("250 localhost");
						else if (sCmd.StartsWith("MAIL FROM:")) { From = sLine.Substring(10).Trim(); writer.WriteLine("250 OK"); }
						else if (sCmd.StartsWith("RCPT TO:")) { Recipients.Add(sLine.Substring(8).Trim().Trim('<', '>')); writer.WriteLine("250 OK"); }
						else if (sCmd == "DATA")
						{
							writer.WriteLine("354 end with .");
							StringBuilder sb = new StringBuilder();
							while ((sLine = reader.ReadLine()) != null && sLine != ".") sb.Append(sLine).Append("\n");
							Data = sb.ToString();
							writer.WriteLine("250 queued");
						}
						else if (sCmd == "QUIT") { writer.WriteLine("221 bye"); break; }
						else writer.WriteLine("250 OK");
					}
				}
				listener.Stop();
			}
		}

		[Fact]
		public void SmtpProviderSendsMailWithAttachment()
		{
			TestEnv.StartDb();
			SmtpSink sink = new SmtpSink();
			string sFile = Path.Combine(TestEnv.NewTempDir("mail"), "report.txt");
			File.WriteAllText(sFile, "attached report contents");

			IEmailProvider provider = EmailProviderFactory.GetEmailProvider("SMTP Server");
			Assert.Contains("SMTP Server", EmailProviderFactory.GetAllEmailProviders().ToArray());
			Hashtable hmSettings = new Hashtable();
			provider.SetDefaultSettings(hmSettings);
			hmSettings["mailFrom"] = "sender@test.example";
			hmSettings["smtpHost"] = "127.0.0.1";
			hmSettings["smtpPort"] = sink.Port.ToString();
			hmSettings["useSSL"] = "f";

			EmailData mail = new EmailData();
			Contact to = new Contact();
			to.coEmail = "anna@test.example";
			Contact cc = new Contact();
			cc.coHomeEmail = "bob@home.example";
			mail.listSendTo.Add(to);
			mail.listSendCc.Add(cc);
			mail.subject = "Documents of the week";
			mail.bodyText = "Please see the attachment.";

			Assert.True(provider.StartSending(null, hmSettings, true));
			provider.SendMailWithAttachments(mail, new ArrayList(new string[] { sFile }));
			provider.FinishSending();
			Assert.True(sink.Data != null, "the sink did not get the message");

			Assert.Contains("sender@test.example", sink.From);
			Assert.Equal(new[] { "anna@test.example", "bob@home.example" }, sink.Recipients.ToArray());
			Assert.Contains("Subject: Documents of the week", sink.Data);
			Assert.Contains("report.txt", sink.Data);
			Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("attached report contents")), sink.Data.Replace("\n", ""));
		}

		[Fact]
		public void SmtpSettingsDialogNeedsServerAndKeepsCredentialsEncrypted()
		{
			TestEnv.StartDb();
			IEmailProvider provider = EmailProviderFactory.GetEmailProvider("SMTP Server");
			Hashtable hmSettings = new Hashtable();
			provider.SetDefaultSettings(hmSettings);
			using (Form dlg = provider.GetSettingsDialog(hmSettings))
			{
				dlg.Show();
				Application.DoEvents();
				Control[] host = dlg.Controls.Find("txtHost", true);
				Assert.Equal("mail.yourcompany.com", host[0].Text);
				host[0].Text = " ";
				((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("mailSmtpHostMandatory")));
				Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
				Assert.Equal("mail.yourcompany.com", hmSettings["smtpHost"]);

				host[0].Text = "smtp.test.example";
				((CheckBox)dlg.Controls.Find("cbUseSSL", true)[0]).Checked = false;
				((CheckBox)dlg.Controls.Find("cbAuthRequired", true)[0]).Checked = true;
				dlg.Controls.Find("txtUser", true)[0].Text = "mailuser";
				dlg.Controls.Find("txtPass", true)[0].Text = "s3cret";
				((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}
			Assert.Equal("smtp.test.example", hmSettings["smtpHost"]);
			Assert.Equal("f", hmSettings["useSSL"]);
			Assert.Equal("t", hmSettings["authRequired"]);
			string sAppDir = ClientSettings.IsLoadedFromCommonDir ? Globals.GetCommonUserDir() : Globals.GetPersonalUserDir();
			Assert.NotEqual("s3cret", hmSettings["authPass"]);
			Assert.Equal("mailuser", CryptoUtils.Decrypt((string)hmSettings["authUser"], sAppDir));
			Assert.Equal("s3cret", CryptoUtils.Decrypt((string)hmSettings["authPass"], sAppDir));
		}

		[Fact]
		public void MapiProviderReportsMapiUnavailable()
		{
			TestEnv.StartDb();
			IEmailProvider provider = EmailProviderFactory.GetEmailProvider("Default Mail");
			Assert.Null(provider.GetSettingsDialog(new Hashtable()));
			Assert.False(provider.StartSending(null, new Hashtable(), true));
			provider.SendMailWithAttachments(new EmailData(), new ArrayList());
			provider.FinishSending();
			Assert.Null(belvitor.gui.documents.impex.ImportMailUtils.InitMapi());
		}
		#endregion

		#region web updater
		/// <summary>A tiny HTTP server on 127.0.0.1 that answers every GET with the same file (or 404 for other paths).</summary>
		private class HttpSink
		{
			private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			private readonly Dictionary<string, byte[]> files;
			internal readonly List<string> Paths = new List<string>();
			internal int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

			internal HttpSink(Dictionary<string, byte[]> files)
			{
				this.files = files;
				listener.Start();
				new Thread(Serve) { IsBackground = true }.Start();
			}

			private void Serve()
			{
				try
				{
					for (; ; )
					{
						using (TcpClient client = listener.AcceptTcpClient())
						using (NetworkStream ns = client.GetStream())
						{
							StreamReader reader = new StreamReader(ns, Encoding.ASCII);
							string sRequest = reader.ReadLine() ?? string.Empty;
							while (!string.IsNullOrEmpty(reader.ReadLine())) { }
							string sPath = sRequest.Split(' ').Length > 1 ? sRequest.Split(' ')[1] : string.Empty;
							lock (Paths) Paths.Add(sPath);
							byte[] btBody;
							string sHead = files.TryGetValue(sPath, out btBody) ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found";
							btBody = btBody ?? new byte[0];
							byte[] btHead = Encoding.ASCII.GetBytes(sHead + "\r\nContent-Length: " + btBody.Length + "\r\nConnection: close\r\n\r\n");
							ns.Write(btHead, 0, btHead.Length);
							ns.Write(btBody, 0, btBody.Length);
						}
					}
				}
				catch (Exception) { }
			}

			internal void Stop() { listener.Stop(); }
		}

		[Fact]
		public void FileDownloaderFetchesFileIntoItsFolderWithProgress()
		{
			TestEnv.StartDb();
			byte[] btFile = new byte[100000];
			new Random(7).NextBytes(btFile);
			HttpSink server = new HttpSink(new Dictionary<string, byte[]> { { "/files/My%20Manual.pdf", btFile } });
			try
			{
				string sDir = TestEnv.NewTempDir("download");
				FileDownloader downloader = new FileDownloader("http://127.0.0.1:" + server.Port + "/files/My%20Manual.pdf", sDir);
				List<int> lstPercent = new List<int>();
				bool bStarted = false, bSuccess = false;
				downloader.DownloadStarting += delegate { bStarted = true; };
				downloader.DownloadProgressChanged += delegate(FileDownloader d, int iPercent, long lSize, long lFileSize) { lstPercent.Add(iPercent); };
				downloader.DownloadCompleted += delegate(FileDownloader d, bool bOk) { bSuccess = bOk; };

				string sPath = downloader.StartDownload();

				Assert.Equal(Path.Combine(sDir, "My Manual.pdf"), sPath);
				Assert.Equal(btFile, File.ReadAllBytes(sPath));
				Assert.True(bStarted && bSuccess);
				Assert.True(lstPercent.Count >= 3, "progress reported " + lstPercent.Count + " times");
				Assert.Equal(100, lstPercent[lstPercent.Count - 1]);
				Assert.Equal(btFile.Length, downloader.DownloadedSize);

				// a missing file: nothing is written and no success is reported
				FileDownloader missing = new FileDownloader("http://127.0.0.1:" + server.Port + "/files/none.pdf", sDir);
				Assert.Equal(string.Empty, missing.StartDownload());
				Assert.False(missing.IsDownloadSuccessful);
				Assert.False(File.Exists(Path.Combine(sDir, "none.pdf")));
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void ManualsListComesFromTheUpdateServerOfTheSettings()
		{
			TestEnv.StartDb();
			string sXml = "<manuals><manual descr=\"User manual\" version=\"1.8.3\" versionDate=\"2010-05-01\" download=\"http://127.0.0.1/m.pdf\"/></manuals>";
			HttpSink server = new HttpSink(new Dictionary<string, byte[]> { { "/ws/manuals_4.dat", Encoding.UTF8.GetBytes(sXml) } });
			string sOld = ClientSettings.GetClientSetting("updatesUri", string.Empty);
			try
			{
				ClientSettings.SetClientSetting("updatesUri", "http://127.0.0.1:" + server.Port + "/ws/");
				string sContent = FileDownloader.GetServiceContent("manuals", true);
				Assert.Equal("/ws/manuals_4.dat", server.Paths[0]);
				List<MelremexManualData> lstManuals = MelremexManualUtils.GetManualsList(sContent);
				Assert.Single(lstManuals);
				Assert.Equal("User manual", lstManuals[0].Description);
				Assert.Equal("1.8.3", lstManuals[0].Version);
			}
			finally
			{
				ClientSettings.SetClientSetting("updatesUri", sOld);
				server.Stop();
			}
		}
		#endregion

		private static bool WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++) Thread.Sleep(25);
			return condition();
		}
	}
}
