/*
 * Exercises the client-side helpers of the application. Per-user settings are saved to a file
 * under a redirected USERPROFILE, and provider settings are packed as XML into a Hashtable.
 * Localized strings are checked against every GetResString call in the source tree. The other
 * tests cover path, link and hex/colour parsing, a modal input box driven by a WinForms timer,
 * object links, the categories tree and permission resolution. Tests that use the database call
 * TestEnv.StartDb and add rows with random suffixes, so reruns do not clash. Process-wide state
 * such as USERPROFILE and Globals.loggedUserID is put back in finally blocks, and the shared
 * BelviTor collection keeps xUnit from running these tests in parallel with the other classes in
 * it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.components;
using belvitor.gui.main;
using belvitor.gui.security;
using belvitor.gui.settings;
using belvitor.gui.tools;
using Group = belvitor.db.model.Group;

namespace belvitor.tests
{
	/// <summary>
	/// Core: client settings, string resources, file/hex helpers, object links, permissions.
	/// </summary>
	[Collection("BelviTor")]
	public class CoreTests
	{
		[Fact]
		public void ClientSettingsSavedAndLoadedAgainKeepTheirValues()
		{
			// USERPROFILE is pointed at a fresh temp directory so the settings file is read and
			// written there; the old value is kept for the finally block.
			string sOldProfile = Environment.GetEnvironmentVariable("USERPROFILE");
			Environment.SetEnvironmentVariable("USERPROFILE", TestEnv.NewTempDir("settings"));
			try
			{
				// The new profile holds no saved file yet, so the getter returns the supplied
				// default "def".
				ClientSettings.LoadSettings();
				Assert.False(ClientSettings.IsLoadedFromCommonDir);
				Assert.Equal("def", ClientSettings.GetClientSetting("docSubject", "def"));

				DateTime dtExp = new DateTime(2027, 3, 4, 5, 6, 7);
				// The subject contains <, & and quotes and the delimiter is a tab, so the round
				// trip also proves that the saved file escapes markup and keeps whitespace-only
				// values.
				ClientSettings.SetClientSetting("docSubject", "Offer <A&B> \"x\"");
				ClientSettings.SetClientSetting("sDelimiter", "\t");
				ClientSettings.SetClientSettingInt("startupScreen", 3);
				// 9876543210 is beyond the int range, so the long setter and getter must carry it
				// without narrowing.
				ClientSettings.SetClientSettingLong("selectedCategory", 9876543210L);
				ClientSettings.SetClientSettingDate("proExpDate", dtExp);
				ClientSettings.SaveSettings();

				// A value changed after saving is overwritten by the reload, which shows that
				// LoadSettings replaces the in-memory values with the file's values.
				ClientSettings.SetClientSetting("docSubject", "changed");
				ClientSettings.LoadSettings();
				Assert.Equal("Offer <A&B> \"x\"", ClientSettings.GetClientSetting("docSubject", ""));
				Assert.Equal("\t", ClientSettings.GetClientSetting("sDelimiter", ""));
				Assert.Equal(3, ClientSettings.GetClientSettingInt("startupScreen", 1));
				Assert.Equal(9876543210L, ClientSettings.GetClientSettingLong("selectedCategory", 0));
				Assert.Equal(dtExp, ClientSettings.GetClientSettingDate("proExpDate", DateTime.Today).Value);
				// AppSettings.StartupScreen is derived from the stored 3, which must map to
				// STUP_APPOINTMENTS.
				Assert.Equal(StartupType.STUP_APPOINTMENTS, AppSettings.StartupScreen);

				// a value that is no number falls back to the default
				ClientSettings.SetClientSetting("startupScreen", "x");
				Assert.Equal(1, ClientSettings.GetClientSettingInt("startupScreen", 1));

				// a settings file that fails to load is not written over at exit
				string sFile = ClientSettings.GetSettingsFile(false);
				// Truncated XML makes the next LoadSettings throw; the SaveSettings call after it
				// must leave the file exactly as written.
				File.WriteAllText(sFile, "<settings><broken");
				Assert.ThrowsAny<Exception>(() => ClientSettings.LoadSettings());
				ClientSettings.SaveSettings();
				Assert.Equal("<settings><broken", File.ReadAllText(sFile));
			}
			finally
			{
				// Restoring the profile and reloading brings the real profile's settings back into
				// memory for the tests that follow.
				Environment.SetEnvironmentVariable("USERPROFILE", sOldProfile);
				ClientSettings.LoadSettings();
			}
		}

		[Fact]
		public void ProviderSettingsXmlRoundTrip()
		{
			// A table is filled through each typed setter and one key is then removed, so the XML
			// round trip must yield exactly five entries.
			Hashtable ht = new Hashtable();
			ClientSettings.SetHashSetting(ht, "sFieldDelimiter", " ");
			ClientSettings.SetHashSettingInt(ht, "iFieldsNumber", 2);
			ClientSettings.SetHashSettingBool(ht, "bFirstRowContainsNames", true);
			ClientSettings.SetHashSettingLong(ht, "col0Type", 11);
			ClientSettings.SetHashSetting(ht, "sFieldName0", "Name & <Surname>");
			ClientSettings.SetHashSetting(ht, "gone", "x");
			ClientSettings.RemoveHashSetting(ht, "gone");

			// GetProviderSettingsAsXml and GetProviderSettingsAsHashtable must be inverses: the
			// lone-space delimiter, the name with & and angle brackets, and the int, bool and long
			// values all survive the text form.
			Hashtable htBack = ClientSettings.GetProviderSettingsAsHashtable(ClientSettings.GetProviderSettingsAsXml(ht));
			Assert.Equal(5, htBack.Count);
			Assert.Equal(" ", ClientSettings.GetHashSetting(htBack, "sFieldDelimiter", null));
			Assert.Equal(2, ClientSettings.GetHashSettingInt(htBack, "iFieldsNumber", 0));
			Assert.True(ClientSettings.GetHashSettingBool(htBack, "bFirstRowContainsNames", false));
			Assert.Equal(11L, ClientSettings.GetHashSettingLong(htBack, "col0Type", 0));
			Assert.Equal("Name & <Surname>", ClientSettings.GetHashSetting(htBack, "sFieldName0", null));
			// The removed key is absent after the round trip, so the bool getter falls back to its
			// false default.
			Assert.False(ClientSettings.GetHashSettingBool(htBack, "gone", false));
			// A null or empty XML string gives an empty table rather than an exception.
			Assert.Empty(ClientSettings.GetProviderSettingsAsHashtable(null));
			Assert.Empty(ClientSettings.GetProviderSettingsAsHashtable(""));
		}

		[Fact]
		public void EveryResourceKeyOfTheCodeAndEveryLocalizePropertyResolves()
		{
			// Localize is found by name through reflection, and each of its static string
			// properties, public or not, must return non-empty text; properties of other types are
			// skipped and not counted.
			int iProps = 0;
			foreach (PropertyInfo pi in typeof(Globals).Assembly.GetType("belvitor.gui.Localize")
				.GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (pi.PropertyType != typeof(string))
					continue;
				iProps++;
				Assert.False(string.IsNullOrEmpty((string)pi.GetValue(null)), pi.Name);
			}
			// The count is pinned, so adding or removing a string property on Localize means
			// updating this number.
			Assert.Equal(347, iProps);

			// Every .cs file under belvitor/src is scanned for GetResString calls, and each key is
			// resolved through LangUtils; a key that is built at run time does not match the
			// pattern and is not checked.
			string sSrc = FindSourceDir();
			int iKeys = 0;
			foreach (string sFile in Directory.GetFiles(sSrc, "*.cs", SearchOption.AllDirectories))
			{
				// The pattern accepts only one double-quoted literal argument, with optional
				// whitespace inside the parentheses; group 1 captures the key.
				foreach (Match m in Regex.Matches(File.ReadAllText(sFile), "GetResString\\(\\s*\"([^\"]+)\"\\s*\\)"))
				{
					iKeys++;
					string sText = LangUtils.GetResString(m.Groups[1].Value);
					Assert.False(string.IsNullOrEmpty(sText), m.Groups[1].Value + " in " + Path.GetFileName(sFile));
				}
			}
			// The lower bound makes the test fail if the scan finds no sources or too few calls,
			// instead of passing with nothing checked.
			Assert.True(iKeys > 190);
			// texts that callers String.Format carry their placeholders
			Assert.Equal("Logged in as: admin", string.Format(LangUtils.GetResString("loggedInAs"), "admin"));
			Assert.Contains("DMSDATA", string.Format(LangUtils.GetResString("dbAskCreateDatabase"), "DMSDATA"));
		}

		/// <summary>
		/// Walks up from the base directory, then from the current directory, to the first ancestor
		/// that holds belvitor/src, so the test works at any build output depth; throws when
		/// neither walk finds it.
		/// </summary>
		private static string FindSourceDir()
		{
			foreach (string sStart in new string[] { AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory })
			{
				for (DirectoryInfo di = new DirectoryInfo(sStart); di != null; di = di.Parent)
				{
					if (Directory.Exists(Path.Combine(di.FullName, "belvitor", "src")))
						return Path.Combine(di.FullName, "belvitor", "src");
				}
			}
			throw new DirectoryNotFoundException("belvitor/src");
		}

		[Fact]
		public void FileUtilsSplitWindowsAndUnixPaths()
		{
			// Both backslash and slash count as separators, and only the last dot of the name
			// splits off the extension: report.final.pdf gives pdf and report.final.
			Assert.Equal("report.final.pdf", FileUtils.GetFileName("C:\\Docs\\report.final.pdf"));
			Assert.Equal("report.final.pdf", FileUtils.GetFileName("/home/u/report.final.pdf"));
			Assert.Equal("pdf", FileUtils.GetFileExt("C:\\Docs\\report.final.pdf"));
			Assert.Equal("report.final", FileUtils.GetFileNameNoExt("/home/u/report.final.pdf"));
			// A dot in a directory name is not an extension, and a name that starts with a dot,
			// such as .profile, has no extension and keeps its whole text.
			Assert.Equal("", FileUtils.GetFileExt("C:\\dir.with.dot\\README"));
			Assert.Equal("README", FileUtils.GetFileNameNoExt("C:\\dir.with.dot\\README"));
			Assert.Equal("", FileUtils.GetFileExt("/home/u/.profile"));
			Assert.Equal(".profile", FileUtils.GetFileNameNoExt("/home/u/.profile"));
			// Without any directory part, the name is still split at its last dot.
			Assert.Equal("sub.Report", FileUtils.GetFileNameNoExt("sub.Report.rpt"));
			Assert.Equal("Offer_2026", FileUtils.GetFileNameForDocs("/tmp/Offer_2026.odt"));
			// Each of the characters \ / : * ? " < > becomes an underscore, and null becomes an
			// empty string.
			Assert.Equal("a_b_c_d_e_f_g_h_i", FileUtils.GetProperFileName("a\\b/c:d*e?f\"g<h>i"));
			Assert.Equal("", FileUtils.GetProperFileName(null));

			// Drive paths, UNC shares, absolute Unix paths and file URLs count as local; http
			// URLs, bare host names, blank text and null do not.
			Assert.True(FileUtils.IsLocalLink("C:\\Docs\\a.doc"));
			Assert.True(FileUtils.IsLocalLink("\\\\server\\share\\a.doc"));
			Assert.True(FileUtils.IsLocalLink("/home/u/a.doc"));
			Assert.True(FileUtils.IsLocalLink("file:///home/u/a.doc"));
			Assert.False(FileUtils.IsLocalLink("http://www.melremex.com/a.doc"));
			Assert.False(FileUtils.IsLocalLink("www.melremex.com"));
			Assert.False(FileUtils.IsLocalLink("  "));
			Assert.False(FileUtils.IsLocalLink(null));
		}

		[Fact]
		public void HexUtilsConvertBytesAndColours()
		{
			// Reads count bytes from the offset as upper-case hex pairs: offset 1 and count 3 of
			// {01,0A,FF,10,02} give 0AFF10. A count past the end stops at the last byte, and a
			// null array gives an empty string.
			Assert.Equal("0AFF10", HexUtils.ByteArray2hex(new byte[] { 1, 0x0A, 0xFF, 0x10, 2 }, 1, 3));
			Assert.Equal("02", HexUtils.ByteArray2hex(new byte[] { 1, 2 }, 1, 6));
			Assert.Equal("", HexUtils.ByteArray2hex(null, 0, 6));

			// Accepts an optional leading #, six digits as opaque RGB and eight digits with alpha
			// first; unparsable text and null give white. Colours are compared by ToArgb because
			// Color equality also compares names.
			Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), HexUtils.Hex2Color("#FF0000").ToArgb());
			Assert.Equal(Color.FromArgb(255, 0, 128, 255).ToArgb(), HexUtils.Hex2Color("0080ff").ToArgb());
			Assert.Equal(Color.FromArgb(0x80, 1, 2, 3).ToArgb(), HexUtils.Hex2Color("80010203").ToArgb());
			Assert.Equal(Color.White.ToArgb(), HexUtils.Hex2Color("not a colour").ToArgb());
			Assert.Equal(Color.White.ToArgb(), HexUtils.Hex2Color(null).ToArgb());
			// Gives a contrasting colour for the background: black for the light FFFF80 and white
			// for the dark 000080, returned as the named colours, so direct equality holds.
			Assert.Equal(Color.Black, HexUtils.Hex2ColorInv("FFFF80"));
			Assert.Equal(Color.White, HexUtils.Hex2ColorInv("000080"));
		}

		[Fact]
		public void InputBoxStaysOpenWhileTheValidatorRefusesTheText()
		{
			// InputBox.Show is modal, so the dialog is driven by a WinForms timer whose ticks run
			// inside its message loop. The first tick submits blank text, which the validator must
			// refuse with the dialog kept open; the second tick submits valid text and stops the
			// timer.
			int iTicks = 0;
			string sShownError = null;
			System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
			tmr.Interval = 100;
			tmr.Tick += delegate
			{
				foreach (System.Windows.Forms.Form frm in System.Windows.Forms.Application.OpenForms)
				{
					if (!(frm is InputBox))
						continue;
					System.Windows.Forms.Control[] txt = frm.Controls.Find("txtInput", false);
					System.Windows.Forms.Button btnOK = (System.Windows.Forms.Button)frm.Controls.Find("btnOK", false)[0];
					// iTicks only counts ticks that found the dialog, so it ends at 2 only if the
					// first OK left the box open.
					if (iTicks++ == 0)
					{
						txt[0].Text = "  ";
						btnOK.PerformClick();
						// The error label must show the validator's message right after the
						// refused click.
						sShownError = frm.Controls.Find("lblError", false)[0].Text;
					}
					else
					{
						txt[0].Text = "Order 7";
						btnOK.PerformClick();
						tmr.Stop();
					}
					break;
				}
			};
			tmr.Start();
			// The validator cancels when the trimmed text is empty, sets its message only in that
			// case and clears the message otherwise.
			InputBoxResult res = InputBox.Show("Name:", "Title", "", delegate(object sender, InputBoxValidatingArgs e)
			{
				e.Cancel = e.Text.Trim().Length == 0;
				e.Message = e.Cancel ? "mandatory" : null;
			});
			tmr.Dispose();
			Assert.True(res.OK);
			Assert.Equal("Order 7", res.Text);
			Assert.Equal("mandatory", sShownError);
			Assert.Equal(2, iTicks);
		}

		[Fact]
		public void ObjectLinkRoundTrip()
		{
			// The link is the object's type number and its id joined by |, and ConvertLinkToObj
			// reads the row back from the database.
			TestEnv.StartDb();
			Category cat = NewCategory("Link test", null, false, Globals.loggedUserID);

			string sLink = ParentUtils.ConvertObjToLink(cat);
			Assert.Equal("7|" + cat.catID, sLink);
			Category catBack = (Category)ParentUtils.ConvertLinkToObj(sLink);
			Assert.Equal(cat.catID, catBack.catID);
			Assert.Equal(cat.catCategory, catBack.catCategory);

			// A null object gives an empty link. Text without the separator gives null, and so do
			// a calendar link and a category id that has no row.
			Assert.Equal(string.Empty, ParentUtils.ConvertObjToLink(null));
			Assert.Null(ParentUtils.ConvertLinkToObj("no link"));
			Assert.Null(ParentUtils.ConvertLinkToObj((int)ObjTypes.CALENDAR + "|1"));
			Assert.Null(ParentUtils.ConvertLinkToObj((int)ObjTypes.CATEGORY + "|" + long.MaxValue));
		}

		[Fact]
		public void CategoriesTreeNestsChildrenAndHidesOthersPrivateCategories()
		{
			TestEnv.StartDb();
			// Adds a root, a visible child, and a private child added by a user id that is not the
			// logged user; the category cache is then reloaded so the tree can see all three.
			Category root = NewCategory("Tree root", null, false, Globals.loggedUserID);
			Category child = NewCategory("Tree child", root.catID, false, Globals.loggedUserID);
			Category hidden = NewCategory("Tree private", root.catID, true, Globals.loggedUserID + 1000);
			CacheDAO.InitCaches(CacheLoadType.CATEGORIES);

			using (System.Windows.Forms.Form frm = new System.Windows.Forms.Form())
			{
				System.Windows.Forms.TreeView tree = new System.Windows.Forms.TreeView();
				frm.Controls.Add(tree);
				frm.Show();
				// The child is passed as the node to select, so the selection must be the child
				// node under the root node, and the other user's private category must be missing
				// from the tree.
				TreeUtils.BuildCategoriesTree(tree, null, child);
				System.Windows.Forms.TreeNode nodeRoot = TreeUtils.FindTreeNode(tree.Nodes, root);
				Assert.NotNull(nodeRoot);
				Assert.Null(nodeRoot.Parent);
				Assert.Equal(child, tree.SelectedNode.Tag);
				Assert.Same(nodeRoot, tree.SelectedNode.Parent);
				Assert.Null(TreeUtils.FindTreeNode(tree.Nodes, hidden));
			}
		}

		private static Category NewCategory(string sName, long? lParentID, bool bPrivate, long lAddedBy)
		{
			// Saves a valid category whose name ends in a random six-character suffix, so the
			// names differ on each run; callers read catID, which SaveData fills in.
			Category cat = new Category();
			cat.catCategory = sName + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
			cat.catParentID = lParentID;
			cat.catValid = true;
			cat.catPrivate = bPrivate;
			cat.catAdded = DateTime.Now;
			cat.catAddedBy = lAddedBy;
			BaseDAO.SaveData(cat);
			return cat;
		}

		[Fact]
		public void PermissionsJoinTheRightsOfTheUserAndItsValidGroups()
		{
			TestEnv.StartDb();
			// The user holds CATEGORY_VIEW itself and belongs to one valid group with two contact
			// rights and one invalid group with PROCESS_VIEW. The expected rights are the OR of
			// the user's bits and the valid group's bits: 3 flags, with no PROCESS_VIEW.
			long lAdminID = Globals.loggedUserID;
			string sSuffix = Guid.NewGuid().ToString("N").Substring(0, 6);

			Group grValid = NewGroup("Contacts " + sSuffix, true, PermissionTypes.CONTACT_VIEW | PermissionTypes.CONTACT_EDIT_DATA);
			Group grInvalid = NewGroup("Old " + sSuffix, false, PermissionTypes.PROCESS_VIEW);
			User user = new User();
			user.usUsername = "perm" + sSuffix;
			user.usValid = true;
			user.usPermissions = (long)PermissionTypes.CATEGORY_VIEW;
			BaseDAO.SaveData(user);
			foreach (Group gr in new Group[] { grValid, grInvalid })
			{
				UserToGroup ug = new UserToGroup();
				ug.ugUsID = user.usID;
				ug.ugGrID = gr.grID;
				ug.ugValid = true;
				BaseDAO.SaveData(ug);
			}
			CacheDAO.InitCaches();
			try
			{
				// Switching Globals.loggedUserID makes the permission calls answer for the new
				// user; the finally block restores the admin id.
				Globals.loggedUserID = user.usID;
				Assert.Equal((long)(PermissionTypes.CATEGORY_VIEW | PermissionTypes.CONTACT_VIEW | PermissionTypes.CONTACT_EDIT_DATA),
					Permissions.GetLoggedUserRights());
				Assert.True(Permissions.HasPermission(PermissionTypes.CATEGORY_VIEW));
				Assert.True(Permissions.HasPermission(PermissionTypes.CONTACT_EDIT_DATA));
				// A combined mask needs every bit in it: CATEGORY_CONTROL comes from neither the
				// user nor a valid group, so the combination with CATEGORY_VIEW fails.
				Assert.True(Permissions.HasPermission(PermissionTypes.CATEGORY_VIEW | PermissionTypes.CONTACT_VIEW));
				Assert.False(Permissions.HasPermission(PermissionTypes.CATEGORY_VIEW | PermissionTypes.CATEGORY_CONTROL));
				Assert.False(Permissions.HasPermission(PermissionTypes.PROCESS_VIEW));
				Assert.False(Permissions.IsControlPermissionsUser());
				// CheckPermission throws exactly Exception, not a subtype, for a right the user
				// lacks.
				Assert.Throws<Exception>(() => Permissions.CheckPermission(PermissionTypes.ARCHIVATION_CONTROL));

				// the administrator of the base data holds every right
				Globals.loggedUserID = lAdminID;
				foreach (PermissionTypes perm in Enum.GetValues(typeof(PermissionTypes)))
					Assert.True(Permissions.HasPermission(perm), perm.ToString());
			}
			finally
			{
				Globals.loggedUserID = lAdminID;
			}
		}

		private static Group NewGroup(string sName, bool bValid, PermissionTypes perms)
		{
			// Saves a group with the given validity and the flags cast to long, the form in which
			// grPermissions stores them.
			Group gr = new Group();
			gr.grGroup = sName;
			gr.grValid = bValid;
			gr.grPermissions = (long)perms;
			BaseDAO.SaveData(gr);
			return gr;
		}
	}
}
