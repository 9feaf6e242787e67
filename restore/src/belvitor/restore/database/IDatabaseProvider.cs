/*
 * Contract for each database backend: names, connection and dialect details, default credentials
 * and connection flags, an admin-login check, and restoring backups while updating a ProgressBar.
 */
using belvitor.restore.database.config;

namespace belvitor.restore.database
{
	/// <summary>
	/// <b>BelviTor Database Restore utility</b>Database provider interface
	/// </summary>
	public interface IDatabaseProvider
	{
		/// <summary>
		/// The factory keys providers by this name, so it must be unique; GetShortName lookups
		/// compare with exact, case-sensitive equality.
		/// </summary>
		string GetDescriptiveName();
		string GetShortName();
		/// <summary>"mysql" etc.</summary>
		string       GetDbProviderName();
		string       GetDbDriver();
		string       GetDbConnectionString(DatabaseInfo dbInfo, string sDbName);
		bool IsDatabaseNameMandatory();
		string       GetDbDialect();
		string GetDefaultPort();
		string       GetSysadminUsername();
		string       GetSysadminPassword();
		string GetDefaultUsername();
		string GetDefaultPassword();
		bool IsByDefaultUseWinAuth();
		bool IsByDefaultUseTcpConn();
		bool IsByDefaultUseSpecPort();
		bool CheckUserAdmin(string dbUrl, string sUsername, string sPassword);
		void RestoreDatabases(string backupFile,
			DatabaseInfo dbInfo, DbAdminInfo dbaInfo,
			string sArchPassword,
			System.Windows.Forms.ProgressBar pBar);
	}
}
