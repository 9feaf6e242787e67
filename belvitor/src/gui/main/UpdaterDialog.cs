/*
 * Shows a dialog that describes the pending version updates and, on Update, applies them to the
 * data and repository databases. The constructor fills the label from GetUpdatesDescription.
 * btnStart_Click disables both buttons and calls RunUpdates, which walks the ordered version
 * steps. For each database whose current version equals a step's start version, RunUpdate runs
 * that step's script and class, and the step's end version is then recorded. RunUpdate closes the
 * session it is given in every case, so a new session is requested for each step. RunUpdates is
 * static and takes the progress bar and label as arguments, so it can run without this dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db;
using belvitor.db.updater;
using belvitor.gui.tools;

namespace belvitor.gui.main
{
	/// <summary>
	/// Brings DMSDATA and DMSREPO up to the program's version with the updates of versionupdates.xml
	/// </summary>
	internal class UpdaterDialog : Form
	{
		private Label lblMessage;
		private ProgressBar pbarAction;
		private Button btnStart;
		private Button btnCancel;

		internal UpdaterDialog()
		{
			InitializeComponent();
			this.lblMessage.Text = GetUpdatesDescription();
		}

		private void InitializeComponent()
		{
			this.lblMessage = new Label();
			this.pbarAction = new ProgressBar();
			this.btnStart = new Button();
			this.btnCancel = new Button();

			this.lblMessage.Location = new Point(12, 12);
			this.lblMessage.Size = new Size(400, 80);
			this.pbarAction.Location = new Point(12, 100);
			this.pbarAction.Size = new Size(400, 20);
			this.btnStart.Location = new Point(256, 132);
			this.btnStart.Text = "&Update";
			this.btnStart.Click += new EventHandler(btnStart_Click);
			this.btnCancel.Location = new Point(337, 132);
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(424, 167);
			this.Controls.AddRange(new Control[] { this.lblMessage, this.pbarAction, this.btnStart, this.btnCancel });
			this.AcceptButton = this.btnStart;
			this.CancelButton = this.btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "BelviTor";
		}

		private static string GetUpdatesDescription()
		{
			// The text starts with the start version and the program version. For example, with
			// 1.2 and 1.4 it begins "1.2 -> 1.4", followed by one line for each step whose display
			// message is not empty.
			string sDescr = UpdaterUtils.GetUpdaterStartVersion() + " -> " + UpdaterUtils.GetAssemblyVersion();
			foreach (VersionContainer vc in UpdaterUtils.GetVersionsList(UpdaterUtils.GetUpdaterStartVersion(), UpdaterUtils.GetAssemblyVersion()))
			{
				if (vc.DisplayMessage != null && vc.DisplayMessage.Length > 0)
					sDescr += "\n" + vc.DisplayMessage;
			}
			return sDescr;
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			// Both buttons stay disabled because either branch sets DialogResult, which closes the
			// dialog when it was shown with ShowDialog.
			this.btnStart.Enabled = false;
			this.btnCancel.Enabled = false;
			try
			{
				RunUpdates(this.pbarAction, this.lblMessage);
				Globals.ShowStatusMsg(LangUtils.GetResString("updaterFinished"));
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Globals.ShowError(LangUtils.GetResString("updaterIntProblem"), ex);
				this.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Runs every update from the databases' version to the program's one (scripts, then classes) and stamps each version
		/// </summary>
		internal static void RunUpdates(ProgressBar pbarAction, Label lblMessage)
		{
			string sVerTo = UpdaterUtils.GetAssemblyVersion();
			IList<VersionContainer> vcList = UpdaterUtils.GetVersionsList(UpdaterUtils.GetUpdaterStartVersion(), sVerTo);
			// Nothing runs unless the chain of steps ends exactly at the program version. An empty
			// list, or one that ends short, throws before any database is touched.
			if (vcList.Count == 0 || !vcList[vcList.Count - 1].VersionTo.Equals(sVerTo))
				throw new Exception(LangUtils.GetResString("updaterInsufficientUpdates"));

			foreach (VersionContainer vc in vcList)
			{
				lblMessage.Text = String.Format(LangUtils.GetResString("updaterItemRunning"), vc.ToString());
				// DoEvents lets the label repaint, because the updates run on the calling thread.
				Application.DoEvents();
				// A database is updated only when its current version equals this step's start
				// version, so a database that is already ahead skips steps. Each new version is
				// stored right after its step.
				if (UpdaterUtils.GetVersionData().Equals(vc.VersionFrom))
				{
					RunUpdate(HibernateUtil.GetDataSession(), "DMSDATA", vc.ScriptDbData, vc.ClassDbData, UpdaterUtils.GetLangData(), pbarAction, lblMessage);
					HibernateUtil.VersionData = vc.VersionTo;
				}
				if (UpdaterUtils.GetVersionRepo().Equals(vc.VersionFrom))
				{
					RunUpdate(HibernateUtil.GetRepoSession(), "DMSREPO", vc.ScriptDbRepo, vc.ClassDbRepo, UpdaterUtils.GetLangRepo(), pbarAction, lblMessage);
					HibernateUtil.VersionRepo = vc.VersionTo;
				}
				lblMessage.Text = String.Format(LangUtils.GetResString("updaterItemFinished"), vc.ToString());
			}
		}

		private static void RunUpdate(NHibernate.ISession session, string sDbName, string sScript, string sClass, string sLang,
		                              ProgressBar pbarAction, Label lblMessage)
		{
			try
			{
				// An empty script or class name skips that part. The script always runs before the
				// class.
				if (sScript != null && sScript.Length > 0)
					DbAdminUtils.RunResSqlScript(session.Connection, sScript, pbarAction, null);
				if (sClass != null && sClass.Length > 0)
				{
					// Passing true to Type.GetType makes it throw when the named type cannot be
					// found. The created instance must implement IUpdaterClass.
					IUpdaterClass updater = (IUpdaterClass)Activator.CreateInstance(Type.GetType(sClass, true));
					updater.RunUpdate(session, sDbName, sLang, pbarAction, lblMessage);
				}
			}
			finally
			{
				// Any name other than DMSDATA is closed as the repository session.
				if (sDbName == "DMSDATA")
					HibernateUtil.CloseDataSession(session);
				else
					HibernateUtil.CloseRepoSession(session);
			}
		}
	}
}
