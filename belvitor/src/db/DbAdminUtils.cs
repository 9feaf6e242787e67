/*
 * Administers application databases through NHibernate and provider objects chosen by the name in
 * DatabaseInfo.dbProviderName. ConnectDatabase builds a session from an embedded configuration
 * that the provider adjusts, and DisconnectDatabase tears the session and its factory down. SQL
 * scripts are read from files or embedded resources and executed in batches. Each management
 * method temporarily puts the admin credentials into the caller's DatabaseInfo, opens a
 * server-level session only when the provider does not insist on a database name, delegates to the
 * provider, then restores the credentials and disconnects in finally. TestDatabaseConnection
 * instead swaps HibernateUtil's global configurations and puts the originals back afterwards.
 */
namespace belvitor.db {
	using System;
	using System.IO;
	using System.Reflection;
	using System.Data;
	using System.Data.Common;
	using System.Windows.Forms;
	using System.Text;
	using belvitor.gui.tools;
	using belvitor.gui.db.config;
	using belvitor.db.providers;
	using belvitor.db.config;
	using NHibernate;
	using NHibernate.Cfg;
	
	/// <summary>
	/// Stateless static helpers; the only shared state they touch is the caller's DatabaseInfo,
	/// whose dbUser and dbPass hold admin values while a management method runs, and
	/// HibernateUtil's global configurations.
	/// </summary>
	internal class DbAdminUtils
	{
		/// <summary>
		/// The returned path is built from the default directory plus the name, and the directory
		/// is created if missing, so callers can write into it at once.
		/// </summary>
		internal static string GetDatabaseDir(string sDbName, bool bInSharedDir)
		{
			String sPath = Globals.GetDefaultDatabaseDir(bInSharedDir) + Path.DirectorySeparatorChar + sDbName;
			if (!Directory.Exists(sPath))
			{
				Directory.CreateDirectory((sPath));
			}
			return sPath;
		}
		
		
		#region Database connection and disconnection utils
		
		/// <summary>
		/// Returns null when no provider matches the name, so callers must check. A null sDbName
		/// asks the provider for a connection string without a specific database, which the
		/// management methods use for server-level work. Every call builds a new session factory,
		/// which DisconnectDatabase later closes.
		/// </summary>
		internal static ISession ConnectDatabase(DatabaseInfo dbInfo, string sDbName)
		{
			Globals.LogMessage("Connecting to DB: " + dbInfo.ToString());
			Configuration cfg = new Configuration();
			// Loads the configuration embedded in this assembly under this manifest resource name;
			// renaming the resource makes Configure fail.
			cfg.Configure(Assembly.GetExecutingAssembly(), "belvitor.gui.db.dms_newdb.cfg.xml");
			
			IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
			if (dbProvider == null) {
				Globals.LogMessage("DB Provider not found");
				return null;
			}

			string strConn = dbProvider.GetDbConnectionString(dbInfo, sDbName, dbInfo.dbInSharedDir);

			// These properties are set after Configure, so they replace whatever the embedded file
			// supplies for driver, connection string and dialect.
			cfg.SetProperty("connection.driver_class", dbProvider.GetDbDriver());
			cfg.SetProperty("connection.connection_string", strConn);
			cfg.SetProperty("dialect", dbProvider.GetDbDialect());
			
			ISessionFactory factory = cfg.BuildSessionFactory();
			ISession session = factory.OpenSession() ;
			if (!session.IsConnected)
				session.Reconnect();
			
			Globals.LogMessage("Database connected: " + sDbName);
			
			return session;
		}
		
		/// <summary>
		/// Accepts null so finally blocks can call it unconditionally. Pending changes are flushed
		/// before Close so they are written, and the factory is closed afterwards because
		/// ConnectDatabase creates one factory per session.
		/// </summary>
		internal static void DisconnectDatabase(ISession session) 
		{
			if ( session == null )
				return;

			if (session.IsOpen)
			{
				session.Flush();
				session.Close();
			}
			
			ISessionFactory factory = session.SessionFactory;
			// The cast throws InvalidCastException if the factory does not implement
			// ISessionFactoryImplementor.
			NHibernate.Connection.IConnectionProvider cp = ((NHibernate.Engine.ISessionFactoryImplementor)factory).ConnectionProvider;
			IDbConnection conn = cp != null ? cp.GetConnection() : null;
			if (conn != null)
			{
				HibernateUtil.CloseConnection(conn);
			}
			factory.Close();
			
			Globals.LogMessage("Database disconnected.");
		}
		
		
		#endregion
		
		
		
		#region DB Scripts utils
		/// <summary>
		/// Splits a script into statements line by line: a line ending in ';' completes and
		/// executes the batch, a line that is just "go" or "commit;" executes what has accumulated,
		/// and other lines are appended. Example: "CREATE TABLE t (" then "id int);" executes
		/// "CREATE TABLE t (\nid int)\n". Only whole-line "--" comments are skipped. The stream is
		/// closed on every path after the null check, so callers hand it over; a null stream
		/// returns without doing anything.
		/// </summary>
		internal static void RunSqlScript(IDbConnection conn, Stream stream, ProgressBar pBar, IDbTransaction tran)
		{
			if (stream == null)
				return;

			IDbCommand cmd = null;
			StringBuilder batch = new StringBuilder();
			string thisLine = null;
			int lineNo = 0;
			
			try
			{
				cmd = conn.CreateCommand();
				if (tran != null)
					cmd.Transaction = tran;
				
				StreamReader reader = new StreamReader(stream, Encoding.UTF8);
				while ((thisLine = reader.ReadLine())!= null)
				{
					lineNo++;
					// Trimmed, lower-cased text is used only for matching; the batch receives the
					// original line.
					string trimmedLine = thisLine.Trim().ToLower();
					// Ignore empty lines and comments
					if (trimmedLine.Length == 0 || trimmedLine.StartsWith("--"))
						continue;

					// Check for one of the commands
					if (trimmedLine == "go" || trimmedLine == "commit;")
					{
						if (batch.Length > 0)
						{
							cmd.CommandText = batch.ToString();
							cmd.ExecuteNonQuery();
							batch.Remove(0, batch.Length);
						}
					}
					else if (trimmedLine.EndsWith(";"))
					{
						// The last ';' in the raw line is the terminator, because the trimmed line
						// ends with it; Substring drops it together with any whitespace after it.
						int index = thisLine.LastIndexOf(";");
						batch.Append(thisLine.Substring(0, index)).Append('\n');
						if (batch.Length > 0)
						{
							cmd.CommandText = batch.ToString();
							cmd.ExecuteNonQuery();
							batch.Remove(0, batch.Length);
							if (pBar != null && stream.Length != 0)
							{
								// Percentage of bytes consumed, e.g. position 512 of 2048 gives
								// 25. Position counts what the StreamReader has buffered, so the
								// bar can advance in jumps, and reading Length needs a seekable
								// stream. DoEvents lets the form repaint during the loop.
								pBar.Value = (int)Math.Round(stream.Position * 100 / (double)stream.Length);
								Application.DoEvents();
							}
						}
					}
					else
					{
						batch.Append(thisLine).Append('\n');
					}
				}
				if (pBar != null)
				{

					pBar.Value = 100;
					Application.DoEvents();
				}
				
				reader.Close();
				
				// Text left without a terminator at the end of the file is still executed as a
				// final batch.
				if (batch.Length > 0)
				{
					cmd.CommandText = batch.ToString();
					cmd.ExecuteNonQuery();
					batch.Remove(0, batch.Length);
				}
			}
			catch (Exception ex)
			{
				// lineNo counts every physical line read, skipped ones included. The batch is
				// cleared only after a successful execution, so on failure it still holds the
				// failing statement.
				String errorMessage = "Script error at line " + lineNo
						+ ". Executing statement: \n" + batch.ToString() + '\n';
				Exception e = new Exception(errorMessage, ex);
				throw e;
			}
			finally
			{
				if (cmd != null)
					cmd.Dispose();
				
				stream.Close();
			}
		}
		
		/// <summary>
		/// Returns the affected-row count reported by the driver, and wraps any error with the
		/// query text.
		/// </summary>
		internal static int ExecuteSqlNonQuery(IDbConnection conn, IDbTransaction tran, String sQuery)
		{
			IDbCommand cmd = null;
			try
			{
				cmd = conn.CreateCommand();
				if (tran != null)
					cmd.Transaction = tran;

				cmd.CommandText = sQuery;
				return cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				String errorMessage = "Error executing non-query: " + sQuery;
				Exception e = new Exception(errorMessage, ex);
				throw e;
			}
			finally
			{
				if (cmd != null)
					cmd.Dispose();
			}
		}
		
		/// <summary>
		/// The FileStream constructor throws before RunSqlScript is reached if the file cannot be
		/// opened; otherwise RunSqlScript closes the stream.
		/// </summary>
		internal static void RunFileSqlScript(IDbConnection conn, string sFileName, ProgressBar pBar, IDbTransaction tran)
		{
			Stream stream = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
			RunSqlScript(conn, stream, pBar, tran);
		}
		
		/// <summary>
		/// Unlike RunSqlScript, which silently ignores a null stream, a missing resource is an
		/// error here.
		/// </summary>
		internal static void RunResSqlScript(IDbConnection conn, string sResFileName, ProgressBar pBar, IDbTransaction tran)
		{
			Stream stream = ResUtils.GetResourceStream(sResFileName);
			if (stream == null)
				throw new Exception("Script not found: " + sResFileName);
			RunSqlScript(conn, stream, pBar, tran);
		}
		
		/// <summary>
		/// Runs, in order, the "_create_db" script, a base-data script, a Version insert and, for
		/// resource names ending in "dmsdata", a dbLanguage setting. All of them use the given
		/// connection and transaction, and the method returns silently when the provider is
		/// unknown.
		/// </summary>
		internal static void RunDataPopulationScripts(IDbConnection conn, DatabaseInfo dbInfo,
		                                              string sDbResName, string sDbLang,
		                                              ProgressBar pBar, IDbTransaction tran)
		{
			Globals.LogMessage("Running DB creation scripts");
			IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
			if (dbProvider == null)
				return;
			
			// 1) create table structure
			string fileName = sDbResName + "_create_db.sql";
			System.Console.Out.WriteLine("Running script " + fileName);
			RunResSqlScript(conn, fileName, pBar, tran);
			Globals.LogMessage("    Script " + fileName + " completed successfully.");
			
			if (sDbLang == null)
				sDbLang = String.Empty;
			// With sDbResName "x" and language "DE" this looks for "x_base_data_de.sql" and falls
			// back to "x_base_data.sql" when no such resource exists; an empty language goes
			// straight to "x_base_data.sql".
			fileName = sDbResName + "_base_data" + (sDbLang.Length > 0 ? "_" + sDbLang.ToLower() : "") + ".sql";
			if (ResUtils.GetResourceStream(fileName) == null)
				fileName = sDbResName + "_base_data.sql";
			System.Console.Out.WriteLine("Running script " + fileName);
			RunResSqlScript(conn, fileName, pBar, tran);
			Globals.LogMessage("    Script " + fileName + " completed successfully.");
			
			// 4) create version data posting
			System.Version v = Assembly.GetExecutingAssembly().GetName().Version;
			string sVersion = v.Major + "." + v.Minor + '.' + v.Build;
			string sSql = String.Empty;
			// Providers that need explicit key values get vID 1; the others let the database
			// generate the key.
			if (dbProvider.IsSupplyPrimaryKeyValue()) {
				sSql = "insert into Version(vID, vVersion) values(1, '" + sVersion + "')";
			} else {
				sSql = "insert into Version(vVersion) values('" + sVersion + "')";
			}
			
			ExecuteSqlNonQuery(conn, tran, sSql);
			
			// 5) post first data record as db language
			if (sDbResName.EndsWith("dmsdata")) {
				if (dbProvider.IsSupplyPrimaryKeyValue()) {
					// Single quotes are doubled so the language code stays a valid SQL string
					// literal.
					sSql = "insert into SHAREDSETTINGS(ssID, ssValid, ssSetting, ssValue, ssType) values(1, 1, 'dbLanguage', '" + sDbLang.ToLower().Replace("'", "''") + "', 't')";
				} else {
					sSql = "insert into SHAREDSETTINGS(ssValid, ssSetting, ssValue, ssType) values(1, 'dbLanguage', '" + sDbLang.ToLower().Replace("'", "''") + "', 't')";
				}
				
				ExecuteSqlNonQuery(conn, tran, sSql);
			}
			
			Globals.LogMessage("DB creation scripts completed successfully");
		}
		#endregion
		
		
		
		#region Database management utils
		
		/// <summary>
		/// Runs with the admin credentials: checks for an existing database and asks the user
		/// whether to drop it, where declining returns without changes. It then creates the
		/// database, reconnects to it, restores the application user, creates that user's login and
		/// runs the population scripts. tempSession stays null for providers that need a database
		/// name, so they receive a null connection.
		/// </summary>
		internal static void CreateDatabase(DatabaseInfo dbInfo, DbAdminInfo dbaInfo, string sDbName, string sDbResName, ProgressBar pBar)
		{
			ISession tempSession = null;
			string sTmpUser = dbInfo.dbUser;
			string sTmpPass = dbInfo.dbPass;
			dbInfo.dbUser = dbaInfo.dbaUserName;
			dbInfo.dbPass = dbaInfo.dbaPassword;
			
			try {
				IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
				if (dbProvider == null)
					return;

				if (!dbProvider.IsDatabaseNameMandatory())
				{
					tempSession = ConnectDatabase(dbInfo, null);
				}
				
				if (dbProvider.IsDatabaseExists(tempSession==null ? null : tempSession.Connection, sDbName, dbInfo.dbServer, dbInfo.dbInSharedDir))
				{
					String message = String.Format(LangUtils.GetResString("dbCreateDatabaseExists"), sDbName);
					if (!Globals.ShowQuestion(message))
					{
						Globals.LogMessage("Skipping database: " + sDbName);
						return;
					} else {
						Globals.LogMessage("Dropping database: " + sDbName);
						dbProvider.DeleteDatabase(tempSession==null ? null : tempSession.Connection, sDbName, dbInfo.dbServer, dbInfo.dbInSharedDir);
						Globals.LogMessage("Database dropped successfully");
					}
				}
				
				dbProvider.CreateDatabase(tempSession==null ? null : tempSession.Connection, sDbName, dbInfo.dbServer, dbaInfo.dbaLanguage, dbInfo.dbInSharedDir);
				Globals.LogMessage("Database " + sDbName + " created.");
				
				// The server-level session must be released before connecting to the new database.
				DisconnectDatabase(tempSession);
				tempSession = null;
				
				// The credentials are restored only after connecting, because ConnectDatabase
				// builds the connection string from dbInfo, so this session still runs with admin
				// rights.
				tempSession = ConnectDatabase(dbInfo, sDbName);
				dbInfo.dbUser = sTmpUser;
				dbInfo.dbPass = sTmpPass;
				Globals.LogMessage("Database user restored: " + dbInfo.dbUser);
				
				bool bValue = dbProvider.CreateDatabaseLogin(tempSession==null ? null : tempSession.Connection, sDbName, dbInfo.dbUser, dbInfo.dbPass);
				Globals.LogMessage("Database user " + dbInfo.dbUser + (bValue ? " created." : " already exists."));
				
				// No transaction is passed, so the scripts run without an explicit transaction.
				RunDataPopulationScripts(tempSession==null ? null : tempSession.Connection, dbInfo, sDbResName, dbaInfo.dbaLanguage, pBar, null);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// Restoring here covers the early returns and exceptions too, since dbInfo belongs
				// to the caller.
				dbInfo.dbUser = sTmpUser;
				dbInfo.dbPass = sTmpPass;
				
				DisconnectDatabase(tempSession);
				tempSession = null;
			}
		}
		
		
		
		/// <summary>
		/// Drops without asking for confirmation; the caller is responsible for that.
		/// </summary>
		internal static void DeleteDatabase(DatabaseInfo dbInfo, DbAdminInfo dbaInfo, string sDbName)
		{
			ISession tempSession = null;
			string sTmpUser = dbInfo.dbUser;
			string sTmpPass = dbInfo.dbPass;
			dbInfo.dbUser = dbaInfo.dbaUserName;
			dbInfo.dbPass = dbaInfo.dbaPassword;
			try {
				Globals.LogMessage("Dropping database: " + sDbName);
				IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
				if (dbProvider == null)
					return;
				
				if (!dbProvider.IsDatabaseNameMandatory())
				{
					tempSession = ConnectDatabase(dbInfo, null);
				}
				
				dbProvider.DeleteDatabase(tempSession==null ? null : tempSession.Connection, sDbName, dbInfo.dbServer, dbInfo.dbInSharedDir);
				Globals.LogMessage("Database " + sDbName + " dropped.");
			}
			catch (Exception)
			{
				throw;
			}
			finally {
				dbInfo.dbUser = sTmpUser;
				dbInfo.dbPass = sTmpPass;
				
				DisconnectDatabase(tempSession);
				tempSession = null;
			}
		}
		
		
		/// <summary>
		/// Also returns false when the provider is unknown, which cannot be told apart from a
		/// database that does not exist.
		/// </summary>
		internal static bool IsDatabaseExists(DatabaseInfo dbInfo, DbAdminInfo dbaInfo, string sDbName)
		{
			bool bRet = false;
			ISession tempSession = null;
			string sTmpUser = dbInfo.dbUser;
			string sTmpPass = dbInfo.dbPass;
			dbInfo.dbUser = dbaInfo.dbaUserName;
			dbInfo.dbPass = dbaInfo.dbaPassword;
			try {
				Globals.LogMessage("Checking database existence: " + sDbName);
				IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
				if (dbProvider == null)
					return false;
				
				if (!dbProvider.IsDatabaseNameMandatory())
				{
					tempSession = ConnectDatabase(dbInfo, null);
				}
				bRet = dbProvider.IsDatabaseExists(tempSession==null ? null : tempSession.Connection, sDbName, dbInfo.dbServer, dbInfo.dbInSharedDir);
				Globals.LogMessage("Database " + sDbName + (bRet ? " exists." : " does not exist."));
				return bRet;
			}
			catch (Exception)
			{
				throw;
			}
			finally {
				dbInfo.dbUser = sTmpUser;
				dbInfo.dbPass = sTmpPass;
				
				DisconnectDatabase(tempSession);
				tempSession = null;
			}
		}
		
		
		
		// Hibernate database connection test
		internal static bool TestDatabaseConnection(DatabaseInfo dbInfo, bool bExitIfCannotRestoreConn, out Exception exOut)
		{
			// Points HibernateUtil's data configuration at dbInfo and opens it, then does the same
			// for the repository configuration only if the first step worked. exOut holds the
			// failure and the partly opened factory is closed. The saved original configurations
			// are then reinstated on every path, success included. The result is true only when
			// both factories opened.
			bool bRet = true;
			exOut = null;
			
			Configuration cfgDataOrg = HibernateUtil.ConfigDmsData;
			Configuration cfgRepoOrg = HibernateUtil.ConfigDmsRepo;
			
			try {
				Globals.LogMessage("Testing DB connection to: " + dbInfo.ToString());
				if (bRet)
				{
					HibernateUtil.SetConfigurationData(dbInfo);
					HibernateUtil.OpenDataFactory();
					Globals.LogMessage("DB Data connected!");
				}
			} catch (Exception ex) {
				exOut = ex;
				HibernateUtil.CloseDataFactory();
				bRet = false;
			}
			
			try {
				if (bRet)
				{
					HibernateUtil.SetConfigurationRepo(dbInfo);
					HibernateUtil.OpenRepoFactory();
					Globals.LogMessage("DB Repo connected!");
				}
			} catch (Exception ex) {
				exOut = ex;
				HibernateUtil.CloseRepoFactory();
				bRet = false;
			}
			
			try
			{
				// Reopening is skipped when no original configuration existed. A failure here is
				// shown to the user instead of being returned.
				HibernateUtil.ConfigDmsData = cfgDataOrg;
				if (cfgDataOrg != null)
				{
					HibernateUtil.OpenDataFactory();
				}
				
				Globals.LogMessage("Original DB Data re-connected!");
			} catch (Exception ex) {
				Globals.ShowError(LangUtils.GetResString("dbConnectionFailed") + " DMSDATA", ex);
				// Application.Exit only asks the message loops to end; this method still continues
				// and returns.
				if (bExitIfCannotRestoreConn)
					Application.Exit();
			}
			
			try
			{
				HibernateUtil.ConfigDmsRepo = cfgRepoOrg;
				if (cfgRepoOrg != null)
				{
					HibernateUtil.OpenRepoFactory();
				}
				
				Globals.LogMessage("Original DB Repo re-connected!");
			} catch (Exception ex) {
				Globals.ShowError(LangUtils.GetResString("dbConnectionFailed") + " DMSREPO", ex);
				if (bExitIfCannotRestoreConn)
					Application.Exit();
			}
			
			return bRet;
		}
		
		
		/// <summary>
		/// The provider receives dbInfo while it still holds the admin credentials.
		/// </summary>
		internal static void CompactAndRepairDatabase(DatabaseInfo dbInfo, DbAdminInfo dbaInfo, string sDbName)
		{
			ISession tempSession = null;
			string sTmpUser = dbInfo.dbUser;
			string sTmpPass = dbInfo.dbPass;
			dbInfo.dbUser = dbaInfo.dbaUserName;
			dbInfo.dbPass = dbaInfo.dbaPassword;
			try {
				Globals.LogMessage("Repairing database: " + sDbName);
				IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
				if (dbProvider == null)
					return;
				
				if (!dbProvider.IsDatabaseNameMandatory())
				{
					tempSession = ConnectDatabase(dbInfo, null);
				}
				dbProvider.CompactRepairDatabase(tempSession==null ? null : tempSession.Connection, dbInfo, sDbName, dbInfo.dbInSharedDir);
				Globals.LogMessage("Database " + sDbName + " repaired and compacted.");
			}
			catch (Exception)
			{
				throw;
			}
			finally {
				dbInfo.dbUser = sTmpUser;
				dbInfo.dbPass = sTmpPass;
				
				DisconnectDatabase(tempSession);
				tempSession = null;
			}
		}
		
		
		
		/// <summary>
		/// Same credential swap and optional server-level session as the other management methods;
		/// where the backup is written is decided by the provider.
		/// </summary>
		internal static void BackupDatabase(DatabaseInfo dbInfo, DbAdminInfo dbaInfo, string sDbName)
		{
			ISession tempSession = null;
			string sTmpUser = dbInfo.dbUser;
			string sTmpPass = dbInfo.dbPass;
			dbInfo.dbUser = dbaInfo.dbaUserName;
			dbInfo.dbPass = dbaInfo.dbaPassword;
			try {
				Globals.LogMessage("Backing up database: " + sDbName);
				IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
				if (dbProvider == null)
					return;
				
				if (!dbProvider.IsDatabaseNameMandatory())
				{
					tempSession = ConnectDatabase(dbInfo, null);
				}
				dbProvider.BackupDatabase(tempSession==null ? null : tempSession.Connection, dbInfo, sDbName, dbInfo.dbInSharedDir);
				Globals.LogMessage("Database " + sDbName + " backed up successfully.");
			}
			catch (Exception)
			{
				throw;
			}
			finally {
				dbInfo.dbUser = sTmpUser;
				dbInfo.dbPass = sTmpPass;
				
				DisconnectDatabase(tempSession);
				tempSession = null;
			}
		}
		
		
		
		/// <summary>
		/// The provider decides the backup source; credentials and the temporary session are
		/// restored and released in finally.
		/// </summary>
		internal static void RestoreDatabase(DatabaseInfo dbInfo, DbAdminInfo dbaInfo, string sDbName)
		{
			ISession tempSession = null;
			string sTmpUser = dbInfo.dbUser;
			string sTmpPass = dbInfo.dbPass;
			dbInfo.dbUser = dbaInfo.dbaUserName;
			dbInfo.dbPass = dbaInfo.dbaPassword;
			try {
				Globals.LogMessage("Restoring database: " + sDbName);
				IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
				if (dbProvider == null)
					return;
				
				if (!dbProvider.IsDatabaseNameMandatory())
				{
					tempSession = ConnectDatabase(dbInfo, null);
				}
				dbProvider.RestoreDatabase(tempSession==null ? null : tempSession.Connection, dbInfo, sDbName, dbInfo.dbInSharedDir);
				Globals.LogMessage("Database " + sDbName + " restored successfully.");
			}
			catch (Exception)
			{
				throw;
			}
			finally {
				dbInfo.dbUser = sTmpUser;
				dbInfo.dbPass = sTmpPass;
				
				DisconnectDatabase(tempSession);
				tempSession = null;
			}
		}
		
		#endregion
	}
}
