/*
 * Update step that stores the current application language, as a two-letter code, in the shared
 * setting "dbLanguage". The session, database name, language argument and UI controls are not
 * used.
 */
using System;
using System.Windows.Forms;

using NHibernate;
using NHibernate.Criterion;

namespace belvitor.db.updater.classes
{
	class data_1_0_3_to_1_1_0 : IUpdaterClass
	{
		#region IUpdaterClass Members

		public void RunUpdate(ISession session, string sDbName, string sLang, System.Windows.Forms.ProgressBar pbarAction, System.Windows.Forms.Label lblMessage)
		{
			// set database language based on application language
			string sTwoLetterLanguage = gui.tools.LangUtils.GetTwoLetterLang();
			gui.settings.SharedSettings.SetSharedSetting("dbLanguage", sTwoLetterLanguage);
			Console.WriteLine("Database language set: " + sTwoLetterLanguage);
		}
	}
	#endregion
}
