using NHibernate;

namespace belvitor.gui.custom.updater
{
	/// <summary>
	/// One update of a custom updater: embedded data/repo SQL scripts, then code run in the sessions' transactions.
	/// </summary>
	public interface ISingleUpdate
	{
		string GetSingleUpdateName();
		string GetSingleUpdateDescription();
		/// <summary>
		/// Embedded resource names in the updater assembly; null or empty skips that script.
		/// </summary>
		string GetUpdateDataScriptName();
		string GetUpdateRepoScriptName();
		/// <summary>
		/// Runs inside transactions on both sessions; either session may be null.
		/// </summary>
		void RunSingleUpdate(ISession sessData, ISession sessRepo);
	}
}
