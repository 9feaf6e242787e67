/*
 * Checks the database layer against Firebird. It creates both databases from the embedded
 * DMSDATA_RES and DMSREPO_RES scripts and checks the connection state and versions. Every HQL
 * constant must parse against the NHibernate mappings. The DAO tests cover a document and its
 * page, soft delete with children, caches and a date-range query. Rows go through BaseDAO to the
 * data database and page bytes through RepoBaseDAO to the repository database. Most tests call
 * TestEnv.StartDb and add rows with unique values instead of cleaning up, so they can share one
 * database in any order.
 */
using System;
using System.Collections;
using System.Reflection;
using Xunit;

using FirebirdSql.Data.FirebirdClient;

using belvitor.db;
using belvitor.db.config;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.providers;
using belvitor.db.repo;
using belvitor.db.sql;
using belvitor.gui.db.config;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.tests
{
	/// <summary>
	/// Data layer: database creation from the embedded scripts, connection, mappings against the HQL, DAOs
	/// </summary>
	[Collection("BelviTor")]
	public class DataTests
	{
		/// <summary>
		/// Runs one statement on an open connection and returns the first column of the first row,
		/// which ADO.NET gives as null when there are no rows.
		/// </summary>
		private static object Scalar(FbConnection conn, string sSql)
		{
			using (FbCommand cmd = new FbCommand(sSql, conn))
				return cmd.ExecuteScalar();
		}

		[Fact]
		public void CreateDatabaseMakesBothDatabasesWithSchemaAndBaseData()
		{
			TestEnv.StartDb();
			DatabaseInfo dbInfo = new DatabaseInfo();
			// A random six-character suffix gives both databases new names, so creating them never
			// meets databases left by another run.
			string sSfx = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
			dbInfo.dbDmsData = "TDATA" + sSfx;
			dbInfo.dbDmsRepo = "TREPO" + sSfx;
			DbAdminInfo dbaInfo = new DbAdminInfo();
			dbaInfo.dbaUserName = "SYSDBA";
			dbaInfo.dbaPassword = "masterkey";
			dbaInfo.dbaLanguage = "bg";
			IDatabaseProvider provider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);

			// Each database is created from its own embedded script; the databases are deleted in
			// the finally block whatever the checks report.
			DbAdminUtils.CreateDatabase(dbInfo, dbaInfo, dbInfo.dbDmsData, MainForm.DMSDATA_RES, null);
			DbAdminUtils.CreateDatabase(dbInfo, dbaInfo, dbInfo.dbDmsRepo, MainForm.DMSREPO_RES, null);
			try
			{
				// The provider only builds the connection strings; the checks use plain
				// FbConnection commands.
				using (FbConnection conn = new FbConnection(provider.GetDbConnectionString(dbInfo, dbInfo.dbDmsData, false)))
				{
					conn.Open();
					Assert.Equal("1.8.3", Scalar(conn, "select vVersion from Version where vID=1"));
					Assert.Equal("bg", Scalar(conn, "select ssValue from SHAREDSETTINGS where ssSetting='dbLanguage'"));
					Assert.Equal("Администратори", Scalar(conn, "select grGroup from GROUPS where grID=1"));
					// the administrator holds every PermissionTypes bit
					long lAll = 0;
					foreach (long l in Enum.GetValues(typeof(belvitor.gui.security.PermissionTypes)))
						lAll |= l;
					Assert.Equal(lAll, Convert.ToInt64(Scalar(conn, "select usPermissions from USERS where usUsername='admin'")));
					Assert.Equal(4, Convert.ToInt32(Scalar(conn, "select count(distinct psState) from PROCESSSTATUSES")));
					// The script must write one CUSTOMDATATYPES row for each BaseDataType value.
					Assert.Equal(Enum.GetValues(typeof(BaseDataType)).Length, Convert.ToInt32(Scalar(conn, "select count(*) from CUSTOMDATATYPES")));
					// new ids start above the base data
					Assert.True(Convert.ToInt64(Scalar(conn, "select gen_id(HIBERNATE_SEQUENCE, 1) from RDB$DATABASE")) > 10000);
				}
				using (FbConnection conn = new FbConnection(provider.GetDbConnectionString(dbInfo, dbInfo.dbDmsRepo, false)))
				{
					conn.Open();
					Assert.Equal(0, Convert.ToInt32(Scalar(conn, "select count(*) from DOCPAGES")));
					// SHAREDSETTINGS exists only in the data database; the repository database
					// must not have it, and its DOCPAGES table starts empty.
					Assert.Equal(0, Convert.ToInt32(Scalar(conn, "select count(*) from RDB$RELATIONS where RDB$RELATION_NAME='SHAREDSETTINGS'")));
				}
			}
			finally
			{
				// Pooled connections would keep the database files open, so the pools are cleared
				// before the databases are dropped.
				FbConnection.ClearAllPools();
				DbAdminUtils.DeleteDatabase(dbInfo, dbaInfo, dbInfo.dbDmsData);
				DbAdminUtils.DeleteDatabase(dbInfo, dbaInfo, dbInfo.dbDmsRepo);
			}
			Assert.False(DbAdminUtils.IsDatabaseExists(dbInfo, dbaInfo, dbInfo.dbDmsData));
		}

		[Fact]
		public void ConnectDatabasesReadsVersionsAndLanguage()
		{
			TestEnv.StartDb();
			// Both sessions must be initialized, both databases must report the same schema
			// version, and UpdaterUtils must see no pending update.
			Assert.True(HibernateUtil.IsDataInited() && HibernateUtil.IsRepoInited());
			Assert.Equal("1.8.3", HibernateUtil.VersionData);
			Assert.Equal("1.8.3", HibernateUtil.VersionRepo);
			Assert.False(belvitor.db.updater.UpdaterUtils.IsUpdateNeeded());
			Assert.NotEqual(String.Empty, HibernateUtil.LangData);
			// The server time must be within five minutes of local time, which also proves that a
			// query reaches the server.
			Assert.True(Math.Abs((BaseDAO.GetServerTime() - DateTime.Now).TotalMinutes) < 5);
		}

		[Fact]
		public void EveryQueryConstantTranslatesAgainstTheMappings()
		{
			TestEnv.StartDb();
			ArrayList alFailed = new ArrayList();
			// Each static field of DmsDataSQL and DmsRepoSQL is parsed with CreateQuery on the
			// session of its own database. Failures are collected rather than thrown, so one run
			// lists every query that fails.
			foreach (Type t in new Type[] { typeof(DmsDataSQL), typeof(DmsRepoSQL) })
			{
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				{
					// Placeholders that are filled in at run time are replaced by 1, so the text
					// becomes parsable HQL.
					string sQuery = ((string)fi.GetValue(null)).Replace("%1", "1").Replace("%2", "1").Replace("%list", "1")
						.Replace("@alUsID", "1").Replace("@loggedUsID", "1").Replace("@alMsgTypes", "1").Replace("@usID", "1");
					// A query that ends in " in" gets a list appended, plus a closing ) when it
					// has more ( than ). For "where (a in" there are 2 pieces split at ( and 1 at
					// ), so "(0))" is appended.
					if (sQuery.TrimEnd().EndsWith(" in"))
						sQuery += sQuery.Split('(').Length > sQuery.Split(')').Length ? "(0))" : "(0)";
					// A fresh session is opened for each query and closed in finally, so a failed
					// parse does not leave it open.
					NHibernate.ISession session = t == typeof(DmsRepoSQL) ? HibernateUtil.GetRepoSession() : HibernateUtil.GetDataSession();
					try
					{
						session.CreateQuery(sQuery);
					}
					catch (Exception e)
					{
						alFailed.Add(fi.Name + ": " + e.Message);
					}
					finally
					{
						session.Close();
					}
				}
			}
			Assert.Empty(alFailed);
		}

		[Fact]
		public void DocumentWithPageReadsBackWithItsFileBytes()
		{
			TestEnv.StartDb();
			Document doc = new Document();
			doc.docSubject = "Data test " + Guid.NewGuid();
			doc.docValid = true;
			doc.documentCategory = CacheDAO.GetValidDocCategories()[0] as DocumentCategory;
			BaseDAO.SaveData(doc);
			// New ids are expected above 10000, past the ids of the base data.
			Assert.True(doc.docID > 10000);

			// 70000 bytes from a fixed seed give repeatable page data larger than 65536 bytes.
			byte[] btData = new byte[70000];
			new Random(3).NextBytes(btData);
			DocPage page = new DocPage();
			page.dpgDocID = doc.docID;
			page.dpgValid = true;
			page.dpgPageNo = 1;
			page.dpgPageName = "letter.odt";
			page.dpgPageData = btData;
			// Non-Latin page text checks that Unicode text is stored and read back unchanged.
			page.dpgPageText = "Здравейте";
			RepoBaseDAO.SaveData(page);

			Document docRead = (Document)BaseDAO.GetDataByID(typeof(Document), doc.docID);
			Assert.Equal(doc.docSubject, docRead.docSubject);
			Assert.Equal(doc.documentCategory.dcID, docRead.documentCategory.dcID);
			// The document row is in the data database and its page is in the repository;
			// DocumentDAO finds the page by docID and page number 1.
			Assert.Equal(1, DocumentDAO.GetDocPagesNumber(doc.docID));
			DocPage pageRead = DocumentDAO.GetDocPageData(doc.docID, 1);
			Assert.Equal(btData, pageRead.dpgPageData);
			Assert.Equal("Здравейте", pageRead.dpgPageText);
			Assert.Equal("letter.odt", DocumentDAO.GetDocFilename(doc.docID));
			// A query by docDcID must list this document exactly once.
			Assert.Single(BaseDAO.GetDataListByField(typeof(Document), "doc", "docDcID", doc.documentCategory.dcID, true, false)
				.ToArray(), o => ((Document)o).docID == doc.docID);
		}

		[Fact]
		public void DeleteMarksInvalidWithChildrenAndUndeleteRestores()
		{
			TestEnv.StartDb();
			Note ntParent = new Note();
			ntParent.ntValid = true;
			ntParent.ntText = "parent";
			BaseDAO.SaveData(ntParent);
			Note ntChild = new Note();
			ntChild.ntValid = true;
			ntChild.ntText = "child";
			ntChild.ntParentID = ntParent.ntID;
			BaseDAO.SaveData(ntChild);

			// Deleting the parent also marks its child invalid and records the logged user as the
			// one who deleted it.
			BaseDAO.DeleteData(ntParent);
			Note ntChildRead = (Note)BaseDAO.GetDataByID(typeof(Note), ntChild.ntID);
			Assert.False(ntChildRead.ntValid);
			Assert.Equal(Globals.loggedUserID, ntChildRead.ntDeletedBy);
			// The three flag pairs select different rows: (true,false) and (false,false) find no
			// child of the parent, and (false,true) finds the one deleted child.
			Assert.Empty(BaseDAO.GetDataListByField(typeof(Note), "nt", "ntParentID", ntParent.ntID, true, false));
			Assert.Single(BaseDAO.GetDataListByField(typeof(Note), "nt", "ntParentID", ntParent.ntID, false, true));
			Assert.Empty(BaseDAO.GetDataListByField(typeof(Note), "nt", "ntParentID", ntParent.ntID, false, false));

			// Undeleting the parent restores the child and clears its ntDeleted stamp.
			BaseDAO.UndeleteData(BaseDAO.GetDataByID(typeof(Note), ntParent.ntID));
			ntChildRead = (Note)BaseDAO.GetDataByID(typeof(Note), ntChild.ntID);
			Assert.True(ntChildRead.ntValid);
			Assert.Null(ntChildRead.ntDeleted);

			// PurgeData removes the rows, so the child can no longer be read at all.
			BaseDAO.PurgeData(BaseDAO.GetDataByID(typeof(Note), ntParent.ntID));
			Assert.Null(BaseDAO.GetDataByID(typeof(Note), ntChild.ntID));
		}

		[Fact]
		public void CachesHoldTheBaseDataAndFolderTree()
		{
			TestEnv.StartDb();
			CacheDAO.InitCaches(CacheLoadType.ALL);
			// The base data of the creation script must be in the caches: states 1 and 2, currency
			// with gen type 'n' and format C, the company contact type, and user group 1 for the
			// logged user.
			Assert.Equal(1, CacheDAO.GetProcStatusNew().psState);
			Assert.Equal(2, CacheDAO.GetProcStatusStarted().psState);
			Assert.Equal('n', CacheDAO.GetCustomDataType(BaseDataType.TYPE_CURRENCY).cdtGenType);
			Assert.Equal("C", CacheDAO.GetCustomDataType(BaseDataType.TYPE_CURRENCY).cdtFormat);
			Assert.True(CacheDAO.GetCompanyContactType().ctParent);
			Assert.Contains(1L, CacheDAO.GetUserByID(Globals.loggedUserID).usGrID.ToArray());
			Assert.NotEmpty(CacheDAO.GetUserGroups(Globals.loggedUserID));
			Assert.NotNull(CacheDAO.GetAppointCategoryByID(0, true));
			Assert.Equal(0L, CacheDAO.GetAppointCategoryByID(0, false).acID);	// the "None" entry

			// A child of category 1 and a grandchild under it are saved and then added to the
			// cache by hand; AddNewCategory must return true for both.
			Category catChild = new Category();
			catChild.catValid = true;
			catChild.catCategory = "Child";
			catChild.catParentID = 1;
			BaseDAO.SaveData(catChild);
			Category catGrandChild = new Category();
			catGrandChild.catValid = true;
			catGrandChild.catCategory = "Grandchild";
			catGrandChild.catParentID = catChild.catID;
			BaseDAO.SaveData(catGrandChild);
			Assert.True(CacheDAO.AddNewCategory(catChild));
			Assert.True(CacheDAO.AddNewCategory(catGrandChild));

			// With true, GetChildCatIDs includes the starting id and reaches the grandchild, while
			// GetChildCategories of category 1 lists only direct children.
			ArrayList alIDs = CacheDAO.GetChildCatIDs(1, true);
			Assert.Contains(1L, alIDs.ToArray());
			Assert.Contains(catGrandChild.catID, alIDs.ToArray());
			Assert.DoesNotContain(catGrandChild, CacheDAO.GetChildCategories(CacheDAO.GetValidCategory(1)).ToArray());

			// RemoveCategory removes the category from the valid lookup only; GetCategoryByID
			// still finds it by id with its name.
			CacheDAO.RemoveCategory(catGrandChild);
			Assert.Null(CacheDAO.GetValidCategory(catGrandChild.catID));
			Assert.Equal("Grandchild", CacheDAO.GetCategoryByID(catGrandChild.catID).catCategory);
		}

		[Fact]
		public void DateRangeQueryReturnsOnlyAppointmentsInRange()
		{
			TestEnv.StartDb();
			// One appointment falls on the chosen day, one two days before and one a day after, so
			// a one-day range must return only the first; the tag keeps the subjects distinct
			// between runs.
			DateTime dtDay = new DateTime(2031, 3, 12);
			string sTag = Guid.NewGuid().ToString("N");
			long[] alIDs = new long[3];
			DateTime[] adtStart = { dtDay.AddHours(10), dtDay.AddDays(-2).AddHours(10), dtDay.AddDays(1).AddHours(10) };
			for (int i = 0; i < 3; i++)
			{
				Appointment ap = new Appointment();
				ap.apValid = true;
				ap.apSubject = sTag + i;
				ap.apStartTime = adtStart[i];
				ap.apEndTime = adtStart[i].AddHours(1);
				BaseDAO.SaveData(ap);
				alIDs[i] = ap.apID;
			}

			ArrayList alFound = new ArrayList();
			foreach (Appointment ap in AppointDAO.GetValidAppointsInDateRange(dtDay, dtDay))
				alFound.Add(ap.apID);
			Assert.Contains(alIDs[0], alFound.ToArray());
			Assert.DoesNotContain(alIDs[1], alFound.ToArray());
			Assert.DoesNotContain(alIDs[2], alFound.ToArray());
		}
	}
}
