/*
 * Manages two NHibernate connections, one to the DMSDATA database and one to the DMSREPO database;
 * each side keeps a static configuration, a session factory and a list of open sessions, guarded
 * by its own lock object. Callers run InitHibernate, then ConnectDatabases, which configures each
 * side from a DatabaseInfo through a provider and builds its factory, loading the version and
 * language values. Each GetDataSession or GetRepoSession must then be paired with the matching
 * Close call. TermHibernate closes both factories and drops the configurations, and the version
 * and CompanySettings properties read or write single rows through short-lived sessions.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;

using Cfg = NHibernate.Cfg;

using belvitor.gui.tools;
using belvitor.db.model;
using belvitor.db.config;
using belvitor.db.dao;
using belvitor.db.repo;
using belvitor.db.providers;
using FirebirdSql.Data.FirebirdClient;
using NHibernate.JetDriver;

namespace belvitor.db
{
    internal sealed class HibernateUtil
    {
        #region Private variables
        private static Cfg.Configuration configDmsData = null;
        private static NHibernate.ISessionFactory factoryDmsData = null;
        private static Cfg.Configuration configDmsRepo = null;
        private static NHibernate.ISessionFactory factoryDmsRepo = null;
        private static Object lockDmsData = new Object();
        private static Object lockDmsRepo = new Object();
        /// <summary>
        /// Cached by OpenDataFactory and OpenRepoFactory and by the version setters; an empty
        /// string means no version row or no value was found.
        /// </summary>
        private static string sVersionData = String.Empty;
        private static string sVersionRepo = String.Empty;
        /// <summary>
        /// Read from the data database's SharedSetting table, yet returned by both LangData and
        /// LangRepo.
        /// </summary>
        private static string sDbLanguage = String.Empty;
        /// <summary>
        /// Every session handed out by GetDataSession is added here and removed only by
        /// CloseDataSession, so a session closed any other way stays listed.
        /// </summary>
        private static IList alSessionData = new ArrayList();
        private static IList alSessionRepo = new ArrayList();
        /// <summary>
        /// Shared by both sides: whichever SetConfiguration method ran last, and found a provider,
        /// decides what DbProvider returns.
        /// </summary>
        private static IDatabaseProvider provider = null;
        #endregion

        #region Initializers
        internal static void InitHibernate()
        {
            DatabaseProviderFactory.InitProviderFactory();
        }

        /// <summary>
        /// Order matters: the user host is deleted while the databases are still reachable, then
        /// both factories are closed, and only then are the configurations cleared so IsDataInited
        /// and IsRepoInited report false.
        /// </summary>
        internal static void TermHibernate()
        {
            if (Globals.userHost != null)
            {
                NetUtils.DeleteUserHost(Globals.userHost);
                Globals.userHost = null;
            }

            HibernateUtil.CloseDataFactory();
            HibernateUtil.CloseRepoFactory();

            configDmsData = null;
            configDmsRepo = null;
            DatabaseProviderFactory.TermProviderFactory();
        }

        internal static bool IsDataInited()
        {
            return configDmsData != null;
        }

        internal static bool IsRepoInited()
        {
            return configDmsRepo != null;
        }

        /// <summary>
        /// The configuration is created from the embedded XML first, so IsDataInited is true even
        /// when dbInfo is null or no provider matches. In that case only the XML settings apply,
        /// and no driver, connection string or dialect is set.
        /// </summary>
        internal static void SetConfigurationData(DatabaseInfo dbInfo)
        {
            configDmsData = new Cfg.Configuration();
            configDmsData.Configure(Assembly.GetExecutingAssembly(), "belvitor.gui.db.dmsdata.cfg.xml");

            if (dbInfo != null && configDmsData != null)
            {
                provider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
                if (provider != null)
                {
                    String sConnString = provider.GetDbConnectionString(dbInfo, dbInfo.dbDmsData, dbInfo.dbInSharedDir);
                    configDmsData.SetProperty("connection.driver_class", provider.GetDbDriver());
                    configDmsData.SetProperty("connection.connection_string", sConnString);
                    configDmsData.SetProperty("dialect", provider.GetDbDialect());

                    // This is reset only on the data side and only when a provider was found;
                    // SetConfigurationRepo leaves it unchanged.
                    BaseDAO.SqlUpper = null;
                }
            }
        }

        internal static void SetConfigurationRepo(DatabaseInfo dbInfo)
        {
            configDmsRepo = new Cfg.Configuration();
            configDmsRepo.Configure(Assembly.GetExecutingAssembly(), "belvitor.gui.db.dmsrepo.cfg.xml");

            if (dbInfo != null && configDmsRepo != null)
            {
                provider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
                if (provider != null)
                {
                    String sConnString = provider.GetDbConnectionString(dbInfo, dbInfo.dbDmsRepo, dbInfo.dbInSharedDir);
                    configDmsRepo.SetProperty("connection.driver_class", provider.GetDbDriver());
                    configDmsRepo.SetProperty("connection.connection_string", sConnString);
                    configDmsRepo.SetProperty("dialect", provider.GetDbDialect());
                }
            }
        }

        /// <summary>
        /// Requires SetConfigurationData first, or configDmsData is null and BuildSessionFactory
        /// fails. Any existing factory is closed before the new one is built, so calling this again
        /// replaces the connection. The lock is reentrant, so the nested GetDataSession and
        /// CloseDataSession calls on the same thread do not block. Query exceptions propagate, and
        /// ConnectDatabases then closes both factories.
        /// </summary>
        internal static void OpenDataFactory()
        {
            lock (lockDmsData)
            {
                CloseDataFactory();
                factoryDmsData = configDmsData.BuildSessionFactory();

                NHibernate.ISession sessionDmsData = GetDataSession();

                // Only the first row counts; for example, if the table holds no rows,
                // GetFirstResult gives null and the cached version becomes an empty string.
                IList alVersions = sessionDmsData.CreateQuery(" from VersionData").List();
                VersionData vd = (VersionData)GetFirstResult(alVersions);
                sVersionData = (vd != null && vd.vVersion != null) ? vd.vVersion : String.Empty;

                // Takes only a valid (ssValid nonzero) "dbLanguage" row; a missing row or a null
                // value leaves sDbLanguage empty, so LangData falls back to the UI language.
                IList alSettings = sessionDmsData.CreateQuery(" from SharedSetting where ssValid<>0 and ssSetting=?").SetString(0, "dbLanguage").List();
                SharedSetting ss = (SharedSetting)GetFirstResult(alSettings);
                sDbLanguage = (ss != null && ss.ssValue != null) ? ss.ssValue : String.Empty;

                CloseDataSession(sessionDmsData);
            }
        }

        /// <summary>
        /// Mirrors OpenDataFactory for the repository side but reads only the version; it needs
        /// SetConfigurationRepo to have run.
        /// </summary>
        internal static void OpenRepoFactory()
        {
            lock (lockDmsRepo)
            {
                CloseRepoFactory();
                factoryDmsRepo = configDmsRepo.BuildSessionFactory();

                NHibernate.ISession sessionDmsRepo = GetRepoSession();

                IList l = sessionDmsRepo.CreateQuery(" from VersionRepo").List();
                VersionRepo vr = (VersionRepo)GetFirstResult(l);
                sVersionRepo = (vr != null && vr.vVersion != null) ? vr.vVersion : String.Empty;

                CloseRepoSession(sessionDmsRepo);
            }
        }

        /// <summary>
        /// Two checks tell apart "never configured" from "configured but no factory built or
        /// factory closed". The session is registered before the reconnect check, so a Reconnect
        /// failure leaves it in the list.
        /// </summary>
        internal static NHibernate.ISession GetDataSession()
        {
            lock (lockDmsData)
            {
                if (configDmsData == null)
                {
                    throw new Exception("Hibernate not initialized!");
                }
                if (factoryDmsData == null)
                {
                    throw new Exception("DMSDATA database not connected!");
                }

                NHibernate.ISession sessionDmsData = factoryDmsData.OpenSession();
                alSessionData.Add(sessionDmsData);

                if (!sessionDmsData.IsConnected)
                {
                    sessionDmsData.Reconnect();
                }

                return sessionDmsData;
            }
        }

        internal static NHibernate.ISession GetRepoSession()
        {
            lock (lockDmsRepo)
            {
                if (configDmsRepo == null)
                {
                    throw new Exception("Hibernate not initialized!");
                }
                if (factoryDmsRepo == null)
                {
                    throw new Exception("DMSREPO database not connected!");
                }

                NHibernate.ISession sessionDmsRepo = factoryDmsRepo.OpenSession();
                alSessionRepo.Add(sessionDmsRepo);

                if (!sessionDmsRepo.IsConnected)
                {
                    sessionDmsRepo.Reconnect();
                }

                return sessionDmsRepo;
            }
        }

        /// <summary>
        /// A null session is ignored. Flush runs before Close, so pending SaveOrUpdate calls are
        /// written here. Flush or Close errors are shown to the user and swallowed, but the finally
        /// block still removes the session from the tracking list.
        /// </summary>
        internal static void CloseDataSession(NHibernate.ISession sessionDmsData)
        {
            if (sessionDmsData == null)
            {
                return;
            }
            try
            {
                lock (lockDmsData)
                {
                    sessionDmsData.Flush();
                    sessionDmsData.Close();
                }
            }
            catch (Exception e)
            {
                Globals.ShowError(e);
            }
            finally
            {
                lock (lockDmsData)
                {
                    alSessionData.Remove(sessionDmsData);
                    sessionDmsData = null;
                }
            }
        }

        internal static void CloseRepoSession(NHibernate.ISession sessionDmsRepo)
        {
            if (sessionDmsRepo == null)
            {
                return;
            }
            try
            {
                lock (lockDmsRepo)
                {
                    sessionDmsRepo.Flush();
                    sessionDmsRepo.Close();
                }
            }
            catch (Exception e)
            {
                Globals.ShowError(e);
            }
            finally
            {
                lock (lockDmsRepo)
                {
                    alSessionRepo.Remove(sessionDmsRepo);
                    sessionDmsRepo = null;
                }
            }
        }

        /// <summary>
        /// Gets a connection from the factory's connection provider and passes it to
        /// CloseConnection so the driver's pool is cleared before the factory closes. If that
        /// throws (for example for an unsupported connection type) the error is only logged, and
        /// factoryDmsData keeps its value because the assignment to null is skipped.
        /// </summary>
        internal static void CloseDataFactory()
        {
            lock (lockDmsData)
            {
                if (factoryDmsData != null)
                {
                    try
                    {
                        NHibernate.Connection.IConnectionProvider cp = ((NHibernate.Engine.ISessionFactoryImplementor)factoryDmsData).ConnectionProvider;
                        IDbConnection conn = cp != null ? cp.GetConnection() : null;
                        if (conn != null)
                        {
                            CloseConnection(conn);
                        }
                        factoryDmsData.Close();
                        factoryDmsData = null;
                    }
                    catch (Exception e)
                    {
                        Globals.LogError(e);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as CloseDataFactory, applied to the repository factory under its own lock.
        /// </summary>
        internal static void CloseRepoFactory()
        {
            lock (lockDmsRepo)
            {
                if (factoryDmsRepo != null)
                {
                    try
                    {
                        NHibernate.Connection.IConnectionProvider cp = ((NHibernate.Engine.ISessionFactoryImplementor)factoryDmsRepo).ConnectionProvider;
                        IDbConnection conn = cp != null ? cp.GetConnection() : null;
                        if (conn != null)
                        {
                            CloseConnection(conn);
                        }
                        factoryDmsRepo.Close();
                        factoryDmsRepo = null;
                    }
                    catch (Exception e)
                    {
                        Globals.LogError(e);
                    }
                }
            }
        }

        // http://social.msdn.microsoft.com/forums/en-US/adodotnetdataproviders/thread/7767c5a4-85c5-46d9-9583-5a1147b66e26/
        internal static void CloseConnection(IDbConnection conn)
        {
            if (conn == null)
            {
                return;
            }
            if (conn is System.Data.SqlClient.SqlConnection)
            {
                System.Data.SqlClient.SqlConnection sqlconn = (System.Data.SqlClient.SqlConnection)conn;
                System.Data.SqlClient.SqlConnection.ClearPool(sqlconn);
                sqlconn.Close();
            }
            else if (conn is FirebirdSql.Data.FirebirdClient.FbConnection)
            {
                FirebirdSql.Data.FirebirdClient.FbConnection fbconn = (FirebirdSql.Data.FirebirdClient.FbConnection)conn;
                fbconn.Close();
                FirebirdSql.Data.FirebirdClient.FbConnection.ClearPool(fbconn);
            }
            else if (conn is JetDbConnection)
            {
                JetDbConnection jetconn = (JetDbConnection)conn;
                System.Data.OleDb.OleDbConnection.ReleaseObjectPool();
                jetconn.Close();
            }
            else
            {
                throw new Exception("Unsupported cleanup for database connection type: " + conn.GetType().FullName);
            }
        }
        #endregion

        #region Initialize Databases
        /// <summary>
        /// Connects the data database first and the repository second; if either step fails, the
        /// error is shown, both factories are closed (even one already opened) and false is
        /// returned. The user host is created only after both succeed, and TermHibernate later
        /// deletes it.
        /// </summary>
        internal static bool ConnectDatabases(DatabaseInfo dbInfo)
        {
            try
            {
                SetConfigurationData(dbInfo);
                OpenDataFactory();
                Globals.LogMessage("DB Data connected");
            }
            catch (Exception e)
            {
                Globals.ShowError(LangUtils.GetResString("dbConnectionFailed") + " DMSDATA", e);
                CloseDataFactory();
                CloseRepoFactory();
                return false;
            }

            try
            {
                SetConfigurationRepo(dbInfo);
                OpenRepoFactory();
                Globals.LogMessage("DB Repo connected");
            }
            catch (Exception e)
            {
                Globals.ShowError(LangUtils.GetResString("dbConnectionFailed") + " DMSREPO", e);
                CloseDataFactory();
                CloseRepoFactory();
                return false;
            }

            Globals.userHost = NetUtils.CreateUserHost();

            return true;
        }
        #endregion

        #region Evict
        /// <summary>
        /// Detaches each object in the list from the session so NHibernate stops tracking it. Boxed
        /// value types, such as numbers from scalar queries, are skipped, and a null or empty list
        /// or a null session does nothing.
        /// </summary>
        internal static void EvictDataList(NHibernate.ISession sessionDmsData, ArrayList alData)
        {
            lock (lockDmsData)
            {
                if (alData == null || alData.Count == 0)
                {
                    return;
                }
                if (sessionDmsData == null)
                {
                    return;
                }

                for (int i = 0; i < alData.Count; i++)
                {
                    if ((alData[i] is ValueType) == false)
                    {
                        sessionDmsData.Evict(alData[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Repository counterpart of EvictDataList with the same skipping rules.
        /// </summary>
        internal static void EvictRepoList(NHibernate.ISession sessionDmsRepo, ArrayList alData)
        {
            lock (lockDmsRepo)
            {
                if (alData == null || alData.Count == 0)
                {
                    return;
                }
                if (sessionDmsRepo == null)
                {
                    return;
                }

                for (int i = 0; i < alData.Count; i++)
                {
                    if ((alData[i] is ValueType) == false)
                    {
                        sessionDmsRepo.Evict(alData[i]);
                    }
                }
            }
        }
        #endregion

        #region Get first result
        /// <summary>
        /// Returns element 0, or null for a null or empty list; for a list of three results only
        /// the first is returned and the rest are ignored.
        /// </summary>
        internal static Object GetFirstResult(IList alData)
        {
            if (alData != null && alData.Count > 0)
            {
                return alData[0];
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region Versions
        internal static string VersionData
        {
            get { return sVersionData; }
            // The cache is updated before the database write, so if the later flush fails (the
            // error is only shown) the cached value and the stored row differ. When no row exists,
            // a new VersionData is created and saved.
            set
            {
                sVersionData = value;

                NHibernate.ISession sessionDmsData = GetDataSession();
                IList l = sessionDmsData.CreateQuery(" from VersionData").List();
                VersionData vd = (VersionData)GetFirstResult(l);
                if (vd == null) { vd = new VersionData(); }
                vd.vVersion = sVersionData;
                sessionDmsData.SaveOrUpdate(vd);

                CloseDataSession(sessionDmsData);
            }
        }

        internal static string VersionRepo
        {
            get { return sVersionRepo; }
            // Same write path as the VersionData setter, against the repository database.
            set
            {
                sVersionRepo = value;

                NHibernate.ISession sessionDmsRepo = GetRepoSession();
                IList l = sessionDmsRepo.CreateQuery(" from VersionRepo").List();
                VersionRepo vr = (VersionRepo)GetFirstResult(l);
                if (vr == null) { vr = new VersionRepo(); }
                vr.vVersion = sVersionRepo;
                sessionDmsRepo.SaveOrUpdate(vr);

                CloseRepoSession(sessionDmsRepo);
            }
        }

        /// <summary>
        /// Uses the language stored in the data database when one was loaded; otherwise it returns
        /// the two-letter UI language from LangUtils.
        /// </summary>
        internal static string LangData
        {
            get 
            {
                if (sDbLanguage != null && sDbLanguage.Length > 0)
                {
                    return sDbLanguage;
                }
                else
                {
                    return LangUtils.GetTwoLetterLang();
                }
            }
        }

        /// <summary>
        /// Returns the same value as LangData, since only one database language is cached.
        /// </summary>
        internal static string LangRepo
        {
            get
            {
                if (sDbLanguage != null && sDbLanguage.Length > 0)
                {
                    return sDbLanguage;
                }
                else
                {
                    return LangUtils.GetTwoLetterLang();
                }
            }
        }
        #endregion

        #region Save/Load Specific
        internal static CompanySettings CompanySettings
        {
            // Each read opens and closes its own session, and the finally block closes it even
            // when the query throws. If no row exists, a new unsaved CompanySettings is returned.
            get
            {
                NHibernate.ISession sessionDmsData = null;
                try
                {
                    sessionDmsData = GetDataSession();
                    IList l = sessionDmsData.CreateQuery(" from CompanySettings").List();
                    CompanySettings cs = (CompanySettings)GetFirstResult(l);

                    if (cs == null)
                    {
                        cs = new CompanySettings();
                    }

                    return cs;
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    CloseDataSession(sessionDmsData);
                }
            }
        }
        #endregion

        internal static Cfg.Configuration ConfigDmsData
        {
            get { return HibernateUtil.configDmsData; }
            set { HibernateUtil.configDmsData = value; }
        }

        internal static Cfg.Configuration ConfigDmsRepo
        {
            get { return HibernateUtil.configDmsRepo; }
            set { HibernateUtil.configDmsRepo = value; }
        }

        internal static IDatabaseProvider DbProvider
        {
            get { return HibernateUtil.provider; }
        }

    }
}
