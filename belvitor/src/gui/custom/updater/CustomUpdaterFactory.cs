/*
 * Loads an updater assembly from a file path, caches it by that path, and creates the first type
 * in it that implements ICustomUpdater. ExecuteUpdates applies a list of single updates in order,
 * giving each one new data and repository sessions. For each update, SQL scripts embedded in the
 * cached assembly run first, each in its own transaction, and then the update's code runs inside
 * new transactions on both sessions. RunUpdateScript only reads the cache, so GetCustomUpdater
 * must already have loaded the same path. A failing update stops the loop, and updates that
 * finished earlier stay committed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

using NHibernate;
using System.Data;
using System.Reflection;

using belvitor.db;
using belvitor.gui.tools;

namespace belvitor.gui.custom.updater
{
	/// <summary>
	/// Loads custom updater assemblies and runs their updates.
	/// </summary>
	internal class CustomUpdaterFactory
	{
		//
		// Fields
		//
		private static Dictionary<String, Assembly> hmUpdaterAssemblies = new Dictionary<String, Assembly>();

		//
		// Methods
		//
		internal static ICustomUpdater GetCustomUpdater(String sUpdaterFile)
		{
			if (sUpdaterFile == null || sUpdaterFile.Length == 0)
			{
				return null;
			}
			if (!File.Exists(sUpdaterFile))
			{
				throw new Exception("File not found: " + sUpdaterFile);
			}
			Assembly result = null;
			// Paths must match exactly as strings, so the same file given by a differently written
			// path is loaded again.
			foreach (String sFile in hmUpdaterAssemblies.Keys)
			{
				if (sFile == sUpdaterFile)
				{
					result = (Assembly) hmUpdaterAssemblies[sFile];
					break;
				}
			}
			if (result == null)
			{
				result = Assembly.LoadFrom(sUpdaterFile);
				hmUpdaterAssemblies[sUpdaterFile] = result;
			}
			foreach (Type type in result.GetTypes())
			{
				// Only the first matching type, in GetTypes order, is created; it needs a
				// parameterless constructor, or the constructor lookup returns null and the call
				// fails.
				if (type.GetInterface(typeof(ICustomUpdater).FullName) != null)
				{
					return (ICustomUpdater) type.GetConstructor(Type.EmptyTypes).Invoke(null);
				}
			}
			return null;
		}

		internal static void ExecuteUpdates(String sUpdaterFile, List<ISingleUpdate> alUpdates, BackgroundWorker worker)
		{
			if (alUpdates == null || alUpdates.Count == 0)
			{
				return;
			}
			
			if(worker != null)
			{
				worker.ReportProgress(0);
			}

			for(int i = 0; i < alUpdates.Count; i++)
			{
				ISingleUpdate updater = alUpdates[i];

				ISession dataSession = null;
				ISession repoSession = null;
				ITransaction dataTx = null;
				ITransaction repoTx = null;
				try
				{
					dataSession = HibernateUtil.GetDataSession();
					IDbConnection dataConn = (dataSession != null) ? dataSession.Connection : null;
					repoSession = HibernateUtil.GetRepoSession();
					IDbConnection repoConn = (repoSession != null) ? repoSession.Connection : null;

					String sUpdateDataScriptName = updater.GetUpdateDataScriptName();
					if (sUpdateDataScriptName != null && sUpdateDataScriptName.Length > 0)
					{
						// These scripts commit before the session transactions open, so a later
						// failure in RunSingleUpdate does not undo them.
						RunUpdateScript(dataConn, sUpdateDataScriptName, sUpdaterFile);
					}
					String sUpdateRepoScriptName = updater.GetUpdateRepoScriptName();
					if(sUpdateRepoScriptName != null && sUpdateRepoScriptName.Length > 0)
					{
						RunUpdateScript(repoConn, sUpdateRepoScriptName, sUpdaterFile);
					}

					dataTx = (dataSession != null) ? dataSession.BeginTransaction() : null;
					repoTx = (repoSession != null) ? repoSession.BeginTransaction() : null;

					updater.RunSingleUpdate(dataSession, repoSession);

					if (dataTx != null)
					{
						dataTx.Commit();
					}
					if (repoTx != null)
					{
						repoTx.Commit();
					}

					// 100 * ((i + 1) / cnt) cannot be used - due to integer rounding i/(i+1) = 0
					int progress = (int) Math.Round((i + 1) * 100F / alUpdates.Count);
					// With 3 updates, finishing the second gives 2 * 100 / 3 = 66.67, which rounds
					// to 67.
					if(worker != null)
					{
						worker.ReportProgress(progress);
					}

				}
				catch (Exception)
				{
					if (dataTx != null)
					{
						dataTx.Rollback();
					}
					if (repoTx != null)
					{
						repoTx.Rollback();
					}
					// Rethrowing skips the remaining updates, while the finally block still closes
					// both sessions.
					throw;
				}
				finally
				{
					HibernateUtil.CloseDataSession(dataSession);
					HibernateUtil.CloseRepoSession(repoSession);
				}
			}
		}

		private static void RunUpdateScript(IDbConnection conn, String sScriptName, String sUpdaterFile)
		{
			IDbTransaction tx = null;
			try
			{
				Assembly assembly = null;
				hmUpdaterAssemblies.TryGetValue(sUpdaterFile, out assembly);
				if (assembly == null)
				{
					throw new Exception("Updater assembly not loaded: " + sUpdaterFile);
				}

				// Requires a non-null connection, and the script commits only if every statement
				// in it succeeds.
				tx = conn.BeginTransaction();

				Console.Out.WriteLine("Running script " + sScriptName);

				Stream stream = ResUtils.GetResourceStream(assembly, sScriptName);
				DbAdminUtils.RunSqlScript(conn, stream, null, tx);

				Console.Out.WriteLine("Script " + sScriptName + " completed successfully.");
				if(tx != null)
				{
					tx.Commit();
				}

			}
			catch (Exception)
			{
				if (tx != null)
				{
					tx.Rollback();
				}
				throw;
			}
		}
	}
}
