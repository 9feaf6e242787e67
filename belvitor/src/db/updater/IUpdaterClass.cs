/*
 * One database update step that runs in an NHibernate session and reports progress on a progress
 * bar and a label.
 */
using System.Windows.Forms;

using NHibernate;

namespace belvitor.db.updater
{
	internal interface IUpdaterClass
	{
		void RunUpdate(ISession session, string sDbName, string sLang, ProgressBar pbarAction, Label lblMessage);
	}
}
