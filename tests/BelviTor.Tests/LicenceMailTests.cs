/*
 * Tests the licence checking, the SMTP mail provider and the web updater against local fixtures.
 * Licence files are written and damaged on disk, mail goes to an in-process SMTP listener, and
 * downloads come from an in-process HTTP listener on the loopback address. Each test starts the
 * database and changes shared settings such as the registration value, order number, key hash,
 * updates URI or PATH, then restores them in a finally block so later tests in the same collection
 * start clean. Dialog tests find controls by name or type, click them and check the messages
 * TestEnv records as shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
using belvitor.gui.tracker;
using belvitor.gui.webupdater;
using belvitor.gui.webupdater.manuals;
using LicManagerDialog = belvitor.gui.licmgr.LicManagerDialog;

namespace belvitor.tests
{
	/// <summary>
	/// Licence check (refusals only), e-mail over SMTP to a sink of the test, the web updater's downloads from a server of the test.
	/// </summary>
	[Collection("BelviTor")]
	public class LicenceMailTests
	{
		#region licence
		/// <summary>
		/// Path of the licence file in the personal licence folder; the helpers below write, read
		/// and delete this copy.
		/// </summary>
		private static string PersonalLicPath { get { return Path.Combine(Globals.GetLicPersonalDir(), "License.dat"); } }

		/// <summary>Removes every License.dat the checker looks at and sets the registration value.</summary>
		private static void ResetLicence(string sRndData)
		{
			// Both the personal and the licence-manager copies are removed so no check can pick up
			// a file left by an earlier step; File.Delete does not throw when the file is absent.
			File.Delete(PersonalLicPath);
			File.Delete(Path.Combine(Globals.GetLicManagerDir(), "License.dat"));
			AppSettings.ProRndData = sRndData;
		}

		private static void WriteLicenceFile(byte btType)
		{
			// Writes a file of the given type from 96 random data bytes and 48 random bytes, so
			// its structure and checksum are valid but its contents come from no real licence.
			LicUtils.SaveLicenseFile(PersonalLicPath, btType, belvitor.gui.licmgr.CryptoUtils.generateRandom(96), belvitor.gui.licmgr.CryptoUtils.generateRandom(48));
		}

		private static bool LoadsAsLicence()
		{
			byte[] btData, btRnd;
			// True only when the load returns the licence type itself; a file of another type or
			// with a bad checksum returns something else.
			return LicUtils.LoadLicenseFile(PersonalLicPath, Constants.LIC_ID_LICENSE, out btData, out btRnd) == Constants.LIC_ID_LICENSE;
		}

		[Fact]
		public void LicenceCheckRefusesMissingDamagedForeignAndUnregisteredFiles()
		{
			TestEnv.StartDb();
			// A random 48-byte value in Base64 serves as the registration value; no file written
			// here was made with it, so no case can pass the checker.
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
				// XOR with a nonzero mask always changes the byte, so the file keeps its length
				// but no longer matches its checksum.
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
				// With no file on disk, a reload has to ask for a licence using the order number
				// and key hash; a false result and still no file show nothing was installed.
				Assert.False(LicUtils.ReloadCurLicence());
				Assert.False(LicUtils.IsLicenseExists());
			}
			finally
			{
				// Order number, key hash and registration value are cleared whatever the outcome,
				// since other tests read the same settings.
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
			// Set by the expiry event; it must stay false because no time-limited licence is
			// loaded.
			checker.LicenseExpired += delegate { bExpired = true; };
			Assert.True(checker.IsStopped());

			// Starts the periodic check every 50 ms; WaitFor then allows about 5 s for the watch
			// to report itself running.
			checker.CheckExpirationRegulary(50);
			Assert.True(WaitFor(() => !checker.IsStopped()), "the expiry watch did not start");
			// Several intervals pass here, so the watch is shown to keep running across ticks when
			// there is no licence.
			Thread.Sleep(200);
			Assert.False(checker.IsStopped());

			checker.StopChecker();
			Assert.True(WaitFor(() => checker.IsStopped()), "the expiry watch did not stop");
			Assert.False(bExpired);
			Assert.False(checker.IsTimeLimited());
		}

		/// <summary>
		/// Runs the start-up's licence check; the licence manager it opens is handed to act and then closed
		/// </summary>
		private static bool CheckLicenceWithManager(Action<LicManagerDialog> act)
		{
			Exception exAct = null;
			// CheckLicence blocks this thread in a modal dialog, so a WinForms timer, which ticks
			// on this thread's message loop, is how the test reaches the dialog while it is open.
			System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 100 };
			tmr.Tick += delegate
			{
				LicManagerDialog dlg = null;
				// Keeps the first open LicManagerDialog; until one appears the tick returns and
				// the timer polls again after 100 ms.
				foreach (Form frm in Application.OpenForms)
					dlg = dlg ?? frm as LicManagerDialog;
				if (dlg == null)
					return;
				// Stopping first means act runs once, even if its work pumps messages and lets
				// another tick arrive.
				tmr.Stop();
				// An exception from act is kept rather than thrown in the timer handler, and the
				// dialog is closed in any case so CheckLicence can return.
				try { act(dlg); }
				catch (Exception ex) { exAct = ex; }
				finally { dlg.Close(); }
			};
			tmr.Start();
			bool bResult = Globals.mainForm.CheckLicence();
			tmr.Stop();
			// Rethrows on the test thread so a failed assertion inside act fails the test.
			if (exAct != null)
				throw exAct;
			return bResult;
		}

		[Fact]
		public void LicenceManagerNeedsEveryFieldAndWritesTheRequestFile()
		{
			TestEnv.StartDb();
			ResetLicence(string.Empty);
			string sDir = TestEnv.NewTempDir("licreq");
			try
			{
				// The dialog is built directly rather than through the start-up check, so
				// SaveRequest can write into a temporary folder.
				using (LicManagerDialog dlg = new LicManagerDialog())
				{
					dlg.Show();
					// An empty order number with the other fields filled must make the request
					// button refuse with the all-fields message.
					dlg.Controls.Find("txtOrderNo", true)[0].Text = "";
					dlg.Controls.Find("txtRegName", true)[0].Text = "Test Company";
					dlg.Controls.Find("txtRegEmail", true)[0].Text = "office@test.example";
					((Button)dlg.Controls.Find("btnRequestFile", true)[0]).PerformClick();
					Assert.True(TestEnv.WasShown(LangUtils.GetResString("lmAllFieldsMandatory")));

					dlg.Controls.Find("txtOrderNo", true)[0].Text = "T-19";
					// The request file is then loaded back and must report the request type,
					// showing it was written well formed.
					dlg.SaveRequest(sDir);
					Assert.True(TestEnv.WasShown(LangUtils.GetResString("lmRequestSucceeded")));
				}
				byte[] btData, btRnd;
				string sReq = Path.Combine(sDir, Constants.LIC_FILE_REQUEST);
				Assert.Equal(Constants.LIC_ID_REQUEST, LicUtils.LoadLicenseFile(sReq, Constants.LIC_ID_REQUEST, out btData, out btRnd));
			}
			finally
			{
				// Key hash and licence files are reset whatever the outcome so no request state
				// reaches other tests.
				AppSettings.ProKeyHash = string.Empty;
				ResetLicence(string.Empty);
			}
		}

		[Fact]
		public void LicenceManagerRejectsInstalledMadeUpFileAndStartEnds()
		{
			TestEnv.StartDb();
			ResetLicence(string.Empty);
			string sFile = Path.Combine(TestEnv.NewTempDir("licfile"), "License.dat");
			// Plain text rather than a licence file, so installing it must be rejected.
			File.WriteAllText(sFile, "made-up licence");
			try
			{
				Assert.False(CheckLicenceWithManager(delegate(LicManagerDialog dlg)
				{
					// A missing path first, for the file-not-found message, then the made-up file,
					// for the rejection message.
					dlg.InstallLicence(sFile + ".missing");
					dlg.InstallLicence(sFile);
				}));
				// The first-use message appears because no licence exists when the start-up check
				// runs.
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("lmFirstUse")));
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("lmFileNotFound")));
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("lmLicRejected")));
				// The rejected file is still copied to the personal licence path, as this read
				// shows; the finally block removes it.
				Assert.Equal("made-up licence", File.ReadAllText(PersonalLicPath));
			}
			finally
			{
				ResetLicence(string.Empty);
			}
		}
		#endregion

		#region SMTP
		/// <summary>A tiny SMTP server on 127.0.0.1 that keeps one message.</summary>
		internal class SmtpSink
		{
			/// <summary>
			/// Port 0 lets the system choose a free port; Port reads the chosen one once Start has
			/// run.
			/// </summary>
			internal readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			internal readonly List<string> Recipients = new List<string>();
			/// <summary>
			/// Written by the server thread and read by the test after sending; Data stays null
			/// until a DATA block ends.
			/// </summary>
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
				// Accepts a single connection; after QUIT or the client closing, the listener is
				// stopped, so each sink serves one session.
				using (TcpClient client = listener.AcceptTcpClient())
				using (NetworkStream ns = client.GetStream())
				{
					// The read timeout keeps the thread from waiting forever if the client stalls;
					// being a background thread, it also cannot keep the process alive.
					ns.ReadTimeout = 20000;
					StreamReader reader = new StreamReader(ns, Encoding.ASCII);
					StreamWriter writer = new StreamWriter(ns, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
					writer.WriteLine("220 localhost test sink");
					string sLine;
					while ((sLine = reader.ReadLine()) != null)
					{
						// Commands are matched in upper case so lower-case verbs match too;
						// arguments are cut from the original line to keep their case.
						string sCmd = sLine.ToUpperInvariant();
						if (sCmd.StartsWith("EHLO") || sCmd.StartsWith("HELO")) writer.WriteLine("250 localhost");
						else if (sCmd.StartsWith("MAIL FROM:"))
						{
							// Substring(10) skips the ten characters of "MAIL FROM:"; angle
							// brackets are kept, so the test only checks that the value contains
							// the address.
							From = sLine.Substring(10).Trim();
							writer.WriteLine("250 OK");
						}
						else if (sCmd.StartsWith("RCPT TO:"))
						{
							// Substring(8) skips "RCPT TO:" and the brackets are trimmed, so "RCPT
							// TO:<a@x>" adds "a@x"; recipients keep their arrival order.
							Recipients.Add(sLine.Substring(8).Trim().Trim('<', '>'));
							writer.WriteLine("250 OK");
						}
						else if (sCmd == "DATA")
						{
							writer.WriteLine("354 end with .");
							StringBuilder sb = new StringBuilder();
							while ((sLine = reader.ReadLine()) != null && sLine != ".") sb.Append(sLine).Append("\n");
							Data = sb.ToString();
							writer.WriteLine("250 queued");
						}
						else if (sCmd == "QUIT")
						{
							writer.WriteLine("221 bye");
							break;
						}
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

			// The provider is looked up by its display name, which must also be in the list of all
			// providers.
			IEmailProvider provider = EmailProviderFactory.GetEmailProvider("SMTP Server");
			Assert.Contains("SMTP Server", EmailProviderFactory.GetAllEmailProviders().ToArray());
			Hashtable hmSettings = new Hashtable();
			// Defaults fill every key first; the test then overrides sender, host, port and SSL so
			// the client talks plain SMTP to the sink.
			provider.SetDefaultSettings(hmSettings);
			hmSettings["mailFrom"] = "sender@test.example";
			hmSettings["smtpHost"] = "127.0.0.1";
			hmSettings["smtpPort"] = sink.Port.ToString();
			hmSettings["useSSL"] = "f";

			EmailData mail = new EmailData();
			Contact to = new Contact();
			to.coEmail = "anna@test.example";
			Contact cc = new Contact();
			// The copy recipient has only a home address; the recipients assertion shows that
			// address is used, after the To address.
			cc.coHomeEmail = "bob@home.example";
			mail.listSendTo.Add(to);
			mail.listSendCc.Add(cc);
			mail.subject = "Documents of the week";	// the body left empty

			Assert.True(provider.StartSending(null, hmSettings, true));
			provider.SendMailWithAttachments(mail, new ArrayList(new string[] { sFile }));
			// The session is ended here, and only then is the sink's data checked.
			provider.FinishSending();
			Assert.True(sink.Data != null, "the sink did not get the message");

			Assert.Contains("sender@test.example", sink.From);
			Assert.Equal(new[] { "anna@test.example", "bob@home.example" }, sink.Recipients.ToArray());
			Assert.Contains("Subject: Documents of the week", sink.Data);
			Assert.Contains("report.txt", sink.Data);
			// Attachment content is expected as Base64 of its UTF-8 bytes; newlines are removed
			// because the encoded text may be wrapped over several lines.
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
				// The host field starts with the provider's default host.
				Assert.Equal("mail.yourcompany.com", host[0].Text);
				// A single space must count as empty: OK is refused, the dialog result is not OK
				// and the settings keep the old host.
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
			// Credentials are encrypted with the folder the client settings were loaded from, so
			// the test decrypts with the same folder.
			string sAppDir = ClientSettings.IsLoadedFromCommonDir ? Globals.GetCommonUserDir() : Globals.GetPersonalUserDir();
			// The stored password must differ from the typed text yet decrypt back to it.
			Assert.NotEqual("s3cret", hmSettings["authPass"]);
			Assert.Equal("mailuser", CryptoUtils.Decrypt((string)hmSettings["authUser"], sAppDir));
			Assert.Equal("s3cret", CryptoUtils.Decrypt((string)hmSettings["authPass"], sAppDir));
		}
		#endregion

		#region web updater
		/// <summary>A tiny HTTP server on 127.0.0.1 that answers every GET with the same file (or 404 for other paths).</summary>
		private class HttpSink
		{
			/// <summary>
			/// Port 0 again lets the system pick a free port.
			/// </summary>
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

			/// <summary>
			/// Serves one request per connection in a loop; Stop closes the listener,
			/// AcceptTcpClient then throws and the catch ends the thread.
			/// </summary>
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
							// Reads and drops header lines up to the blank line that ends the
							// request head.
							while (!string.IsNullOrEmpty(reader.ReadLine())) { }
							// The path is the second space-separated token, so "GET /a%20b
							// HTTP/1.1" gives "/a%20b"; it stays URL-encoded, which is why
							// dictionary keys use %20.
							string sPath = sRequest.Split(' ').Length > 1 ? sRequest.Split(' ')[1] : string.Empty;
							// The test thread reads Paths to see whether a request was made, so
							// adds are locked.
							lock (Paths) Paths.Add(sPath);
							byte[] btBody;
							string sHead = files.TryGetValue(sPath, out btBody) ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found";
							// Unknown paths get a 404 with an empty body.
							btBody = btBody ?? new byte[0];
							// Content-Length and Connection: close tell the client where the body
							// ends and that the socket closes after it.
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
			// Seed 7 gives the same 100000 bytes on every run, enough data for several progress
			// reports.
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

				// The saved name comes from the URL with %20 decoded to a space.
				Assert.Equal(Path.Combine(sDir, "My Manual.pdf"), sPath);
				Assert.Equal(btFile, File.ReadAllBytes(sPath));
				Assert.True(bStarted && bSuccess);
				// At least three reports ending at 100 show progress is reported during the
				// transfer, not only at its end.
				Assert.True(lstPercent.Count >= 3, "progress reported " + lstPercent.Count + " times");
				Assert.Equal(100, lstPercent[lstPercent.Count - 1]);
				Assert.Equal(btFile.Length, downloader.DownloadedSize);
			}
			finally
			{
				server.Stop();
			}
		}

		/// <summary>Runs one pass of the tracker (its first pass asks the updates server); the version data it reports, or null.</summary>
		private static IList RunTrackerPass(HttpSink server)
		{
			IList alData = null;
			bool bFinished = false;
			Form frmHost = new Form();
			frmHost.Show();
			TrackerController tracker = new TrackerController(frmHost);
			tracker.newUpdatesAvailableHandler = delegate(object s, ListEventArgs e) { alData = e.DataList; };
			tracker.trackerFinishedHandler = delegate { bFinished = true; };
			// Counts earlier requests; the loop below pumps messages until the server sees a new
			// one or 30 s pass.
			int iAsked = server.Paths.Count;
			tracker.StartTracker();
			DateTime dtEnd = DateTime.Now.AddSeconds(30);
			while (server.Paths.Count == iAsked && DateTime.Now < dtEnd)
				Application.DoEvents();
			// Stops right after the request, then waits under the same deadline for the tracker to
			// end and its finished handler to run.
			tracker.StopTracker();
			while ((tracker.IsTrackerAlive() || !bFinished) && DateTime.Now < dtEnd)
				Application.DoEvents();
			frmHost.Dispose();
			Assert.True(bFinished);
			return alData;
		}

		[Fact]
		public void TrackerReportsANewerVersionAndItsDialogDownloadsIt()
		{
			TestEnv.StartDb();
			Version v = typeof(FileDownloader).Assembly.GetName().Version;
			// One build ahead of the running assembly, so 2.5.9 gives 2.5.10, which the tracker
			// must treat as newer.
			string sNew = v.Major + "." + v.Minor + "." + (v.Build + 1);
			byte[] btSetup = Encoding.ASCII.GetBytes("setup of the new version");
			Dictionary<string, byte[]> files = new Dictionary<string, byte[]> { { "/files/BelviTor-" + sNew + ".exe", btSetup } };
			HttpSink server = new HttpSink(files);
			string sOld = ClientSettings.GetClientSetting("updatesUri", string.Empty);
			try
			{
				ClientSettings.SetClientSetting("updatesUri", "http://127.0.0.1:" + server.Port + "/ws/");
				// the running version: nothing is reported
				files["/ws/version_4.dat"] = Encoding.ASCII.GetBytes(v.Major + "." + v.Minor + "." + v.Build + "\r\n");
				Assert.Null(RunTrackerPass(server));
				Assert.Equal("/ws/version_4.dat", server.Paths[0]);

				// The second line is the download link for the setup file served by the same sink.
				files["/ws/version_4.dat"] = Encoding.ASCII.GetBytes(sNew + "\r\nhttp://127.0.0.1:" + server.Port + "/files/BelviTor-" + sNew + ".exe\r\n");
				IList alData = RunTrackerPass(server);
				Assert.Equal(sNew, alData[0]);
				using (UpdateDialog dlg = new UpdateDialog(alData))
				{
					dlg.Show();
					// The dialog has exactly one label and one Download button; Single fails the
					// test if that changes.
					Label lblInfo = dlg.Controls.OfType<Label>().Single();
					Assert.Contains(sNew, lblInfo.Text);
					dlg.Controls.OfType<Button>().Single(b => b.Text == "Download").PerformClick();
					// The setup is saved into the personal user folder under the file name from
					// the link.
					string sPath = Path.Combine(Globals.GetPersonalUserDir(), "BelviTor-" + sNew + ".exe");
					Assert.Equal(btSetup, File.ReadAllBytes(sPath));
					Assert.Equal("Saved to " + sPath, lblInfo.Text);
				}

				// version data without a link
				using (UpdateDialog dlg = new UpdateDialog(new string[] { sNew }))
				{
					dlg.Show();
					dlg.Controls.OfType<Button>().Single(b => b.Text == "Download").PerformClick();
				}
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("updaterNoDownloadLink")));
			}
			finally
			{
				ClientSettings.SetClientSetting("updatesUri", sOld);
				server.Stop();
			}
		}

		[Fact]
		public void HelpManualsDownloadsTheChosenManualOnceAndOpensIt()
		{
			TestEnv.StartDb();
			byte[] btManual = Encoding.ASCII.GetBytes("%PDF-1.4 user manual");
			Dictionary<string, byte[]> files = new Dictionary<string, byte[]> { { "/files/User%20Manual.pdf", btManual } };
			HttpSink server = new HttpSink(files);
			string sBase = "http://127.0.0.1:" + server.Port;
			// Two manuals are listed, but only the user manual is served; the administrator
			// manual's link gets a 404.
			files["/ws/manuals_4.dat"] = Encoding.UTF8.GetBytes("<manuals><manual descr=\"User manual\" version=\"1.8.3\" versionDate=\"2010-05-01\" download=\"" + sBase +
				"/files/User%20Manual.pdf\"/><manual descr=\"Administrator manual\" version=\"1.8.3\" versionDate=\"2010-05-01\" download=\"" + sBase + "/files/admin.pdf\"/></manuals>");

			// the desktop's opener is a stand-in that notes the file it gets
			string sBin = TestEnv.NewTempDir("bin");
			string sOpened = Path.Combine(sBin, "opened.txt");
			// A shell script under the opener's name appends each path it gets to opened.txt;
			// putting its folder first in PATH makes it the one that runs.
			File.WriteAllText(Path.Combine(sBin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + sOpened + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(sBin, "xdg-open")).WaitForExit();
			string sEnvPath = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", sBin + Path.PathSeparator + sEnvPath);
			string sOld = ClientSettings.GetClientSetting("updatesUri", string.Empty);
			try
			{
				ClientSettings.SetClientSetting("updatesUri", sBase + "/ws/");
				using (ManualsDialog dlg = new ManualsDialog())
				{
					dlg.Show();
					ListBox lstManuals = dlg.Controls.OfType<ListBox>().Single();
					// The list shows the descriptions sorted, not in the order they appear in the
					// server data.
					Assert.Equal(new[] { "Administrator manual", "User manual" }, lstManuals.Items.Cast<object>().Select(o => o.ToString()).ToArray());
					Button btnOpen = dlg.Controls.OfType<Button>().Single(b => b.Text == "Open");

					// Index 1 is the user manual in that sorted list.
					lstManuals.SelectedIndex = 1;
					btnOpen.PerformClick();
					string sPath = Path.Combine(Globals.GetAppManualsDir(), "User Manual.pdf");
					Assert.Equal(btManual, File.ReadAllBytes(sPath));
					Assert.True(WaitFor(() => File.Exists(sOpened) && File.ReadAllText(sOpened).Contains(sPath)), "the manual was not opened");

					// already in the manuals folder: opened again without a download
					int iRequests = server.Paths.Count;
					btnOpen.PerformClick();
					// An unchanged request count shows the copy already in the manuals folder is
					// reused.
					Assert.Equal(iRequests, server.Paths.Count);
					// Each opening appends one line, so two lines mean a second opening.
					Assert.True(WaitFor(() => File.ReadAllLines(sOpened).Length == 2), "the manual was not opened again");

					// a manual the server does not have: nothing opens
					lstManuals.SelectedIndex = 0;
					btnOpen.PerformClick();
					Assert.True(TestEnv.WasShown(LangUtils.GetResString("docOpenFailed")));
				}
			}
			finally
			{
				// PATH and the updates URI are restored so other tests do not run the script or
				// use the sink.
				Environment.SetEnvironmentVariable("PATH", sEnvPath);
				ClientSettings.SetClientSetting("updatesUri", sOld);
				server.Stop();
			}
		}
		#endregion

		private static bool WaitFor(Func<bool> condition)
		{
			// Polls up to 200 times at 25 ms, about 5 s, then checks once more so the result
			// reflects the final state.
			for (int i = 0; i < 200 && !condition(); i++) Thread.Sleep(25);
			return condition();
		}
	}
}
