/*
 * xUnit tests that drive the program's contact, category and custom data screens against the test
 * database and check the results by reloading the stored records. Each test builds dialogs, panels
 * and frames, fills in their named controls and calls their save or action methods. Each test then
 * asserts on what BaseDAO, CacheDAO or the data sources return. Every test is bracketed by the
 * constructor and Dispose. They record how many messages TestEnv has shown, and fail the test if
 * any message appears that was not expected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.categories;
using belvitor.gui.contacts;
using belvitor.gui.contacts.impex;
using belvitor.gui.customdata;
using belvitor.gui.ds;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.contacts;
using belvitor.gui.security;
using belvitor.gui.tools;

using belvitor.gui.ds.processes;

namespace belvitor.tests
{
	/// <summary>
	/// The shared collection name keeps these tests from running in parallel with other tests in
	/// the same xUnit collection, since they share one database, one main form and Globals.
	/// </summary>
	[Collection("BelviTor")]
	public class ContactsCategoriesTests : IDisposable
	{
		/// <summary>
		/// Message count at the start of the test; AssertRefused and expected refusals raise it so
		/// Dispose tolerates exactly those messages.
		/// </summary>
		private int iMessages;
		/// <summary>
		/// Forms and controls to dispose when the test ends, filled through Keep.
		/// </summary>
		private readonly List<IDisposable> alCreated = new List<IDisposable>();

		/// <summary>
		/// Registers the object for disposal and hands it back, so it can wrap a constructor call
		/// inline.
		/// </summary>
		private T Keep<T>(T obj) where T : IDisposable
		{
			alCreated.Add(obj);
			return obj;
		}

		/// <summary>
		/// xUnit makes a new instance for every test, so this snapshot is taken once per test.
		/// </summary>
		public ContactsCategoriesTests()
		{
			TestEnv.StartDb();
			iMessages = TestEnv.Messages.Count;
		}

		// no job here may end in a message box (an error shown to the user)
		public void Dispose()
		{
			// Kept objects are disposed first, so any message they raise while closing is still
			// counted.
			foreach (IDisposable obj in alCreated)
				obj.Dispose();
			// The lock guards the list shared with TestEnv; on failure the assert text joins only
			// the messages added since the snapshot.
			lock (TestEnv.Messages)
				Assert.True(TestEnv.Messages.Count == iMessages, string.Join("; ", TestEnv.Messages.GetRange(iMessages, TestEnv.Messages.Count - iMessages)));
		}

		/// <summary>A refused save: false, and its text shown (the one message Dispose then expects)</summary>
		private void AssertRefused(bool bSaved, string sTextKey)
		{
			// Example: with 3 messages at the start, a refused save shows a 4th; raising iMessages
			// to 4 lets Dispose pass.
			Assert.False(bSaved);
			Assert.True(TestEnv.WasShown(LangUtils.GetResString(sTextKey)));
			iMessages++;
		}

		private static T Find<T>(Control parent, string sName) where T : Control
		{
			// Searches all nested children by name and returns the first match; a missing control
			// fails the test with its name.
			Control[] found = parent.Controls.Find(sName, true);
			Assert.True(found.Length > 0, "no control " + sName);
			return (T)found[0];
		}

		private Contact NewPerson(string sFirst, string sLast)
		{
			// The dialog is built with two nulls, so the contact gets no parent company (compare
			// dlgPerson below).
			NewContactDialog dlg = Keep(new NewContactDialog(null, null));
			Find<TextBox>(dlg, "txtFirstName").Text = sFirst;
			Find<TextBox>(dlg, "txtLastName").Text = sLast;
			Assert.True(dlg.SaveContact());
			Assert.NotNull(dlg.DataObj);
			return dlg.DataObj;
		}

		private static TreeNode RootCategoryNode(CategoriesFrame frm)
		{
			// The first node of the categories tree is taken as the root category.
			TreeView tree = Find<TreeView>(frm, "treeCategories");
			Assert.True(tree.Nodes.Count > 0);
			return tree.Nodes[0];
		}

		private Category GetRootCategory()
		{
			CategoriesFrame frm = OpenCategoriesFrame();
			// The Category object taken from the node's Tag stays usable after the frame is
			// closed.
			Category root = (Category)RootCategoryNode(frm).Tag;
			frm.Close();
			return root;
		}

		private static CategoriesFrame OpenCategoriesFrame()
		{
			// The frame is shown as an MDI child of the main form, and DoEvents lets its show
			// handling finish before the tree is read.
			CategoriesFrame frm = new CategoriesFrame(null);
			frm.MdiParent = Globals.mainForm;
			frm.Show();
			Application.DoEvents();
			return frm;
		}

		private static CustomDataType GetDataType(char chGenType)
		{
			// The first valid type with the given generic type character wins; having none is an
			// error in the test setup.
			foreach (CustomDataType cdt in CacheDAO.GetValidCustomDataTypes())
				if (cdt.cdtGenType == chGenType)
					return cdt;
			throw new Exception("no custom data type " + chGenType);
		}

		[Fact]
		public void ContactIsCreatedEditedAndDeleted()
		{
			TestEnv.StartDb();
			Contact contact = NewPerson("Jana", "Novak");
			Assert.True(contact.coID > 0);
			Assert.NotNull(contact.contactCategory);

			// The contact is reloaded from the database, so the dialog edits the stored record and
			// the assert reads what was saved.
			EditContactDialog dlgEdit = Keep(new EditContactDialog((Contact)BaseDAO.GetDataByID(typeof(Contact), contact.coID)));
			Assert.Equal("Novak", Find<TextBox>(dlgEdit, "txtLastName").Text);
			Find<TextBox>(dlgEdit, "txtEmail").Text = "jana@example.org";
			Assert.True(dlgEdit.SaveContact());
			Assert.Equal("jana@example.org", ((Contact)BaseDAO.GetDataByID(typeof(Contact), contact.coID)).coEmail);

			ContactsFrame frm = new ContactsFrame(contact);
			frm.MdiParent = Globals.mainForm;
			frm.Show();
			Application.DoEvents();
			try
			{
				Assert.Equal(contact.coID, frm.SelectedContact.coID);
				frm.DeleteContact(Find<TreeView>(frm, "treeContacts").SelectedNode);
				// Deleting is a soft delete: the record stays but coValid is false, and it drops
				// out of the valid contacts list.
				Assert.False(((Contact)BaseDAO.GetDataByID(typeof(Contact), contact.coID)).coValid);
				foreach (Contact co in ContactsDAO.GetValidContacts())
					Assert.NotEqual(contact.coID, co.coID);
			}
			finally
			{
				frm.Close();
			}
		}

		[Fact]
		public void PersonOfACompanyNeedsANameAndJoinsTheCompany()
		{
			TestEnv.StartDb();
			NewContactDialog dlgCompany = Keep(new NewContactDialog(null, null));
			ComboBox cmbType = Find<ComboBox>(dlgCompany, "cmbType");
			// Choosing the company type without a company name must be refused with the
			// contactDataInvalid text.
			cmbType.SelectedItem = CacheDAO.GetCompanyContactType();
			AssertRefused(dlgCompany.SaveContact(), "contactDataInvalid");
			Find<TextBox>(dlgCompany, "txtCompanyName").Text = "Acme Ltd";
			Assert.True(dlgCompany.SaveContact());
			Contact company = dlgCompany.DataObj;
			// The lookup uses the name in different case and must still find the company.
			Assert.Equal(company.coID, ContactsDAO.GetParentContactByName("ACME LTD").coID);

			// A dialog opened with the company as first argument creates a person under it;
			// without a last name it is refused too.
			NewContactDialog dlgPerson = Keep(new NewContactDialog(company, null));
			AssertRefused(dlgPerson.SaveContact(), "contactDataInvalid");
			Find<TextBox>(dlgPerson, "txtLastName").Text = "Smith";
			Assert.True(dlgPerson.SaveContact());
			Contact person = (Contact)BaseDAO.GetDataByID(typeof(Contact), dlgPerson.DataObj.coID);
			// The saved person points to the company and carries a copy of its company name.
			Assert.Equal(company.coID, person.parentContact.coID);
			Assert.Equal("Acme Ltd", person.coCompanyName);
			Assert.Equal(1, ContactsDAO.GetValidChildContacts(company.coID).Count);
			// Base info is the last name for a person and the company name for a company.
			Assert.Equal("Smith", ContactsDAO.GetContactBaseInfo(person.coID));
			Assert.Equal("Acme Ltd", ContactsDAO.GetContactBaseInfo(company.coID));
		}

		[Fact]
		public void ContactIsLinkedToACategoryAndUnlinked()
		{
			TestEnv.StartDb();
			Contact contact = NewPerson("Petr", "Linked");
			Category root = GetRootCategory();

			ContactsTreePanel pnl = Keep(new ContactsTreePanel());
			IBaseDS ds = new CategoryContactsDS(root);
			pnl.populateTree(ds);
			pnl.AddContact(contact);
			// Adding the same contact twice must still leave one link, as the count below checks.
			pnl.AddContact(contact);
			ArrayList alLinked = new ArrayList(ds.GetDataList(false));
			Assert.Equal(1, alLinked.Cast<Contact>().Count(co => co.coID == contact.coID));
			Assert.NotNull(TreeUtils.FindTreeNode(Find<TreeView>(pnl, "treeContacts").Nodes, contact));

			pnl.RemoveContact(contact);
			// Removing only unlinks the contact from the category; the contact itself stays valid.
			Assert.DoesNotContain(new ArrayList(ds.GetDataList(false)).Cast<Contact>(), co => co.coID == contact.coID);
			Assert.True(((Contact)BaseDAO.GetDataByID(typeof(Contact), contact.coID)).coValid);
		}

		[Fact]
		public void CategoryIsCreatedRenamedAndDeleted()
		{
			TestEnv.StartDb();
			CategoriesFrame frm = OpenCategoriesFrame();
			try
			{
				TreeNode rootNode = RootCategoryNode(frm);
				NewCategoryDialog dlg = Keep(new NewCategoryDialog((Category)rootNode.Tag));
				Find<TextBox>(dlg, "txtCategory").Text = "Invoices 2026";
				CheckedListBox lstGroups = Find<CheckedListBox>(dlg, "lstGroups");
				Assert.True(lstGroups.Items.Count > 0);
				// At least one group is checked before saving, so the saved category is sure to
				// have groups.
				if (lstGroups.CheckedIndices.Count == 0)
					lstGroups.SetItemChecked(0, true);
				Category cat = dlg.SaveCategory();
				Assert.NotNull(cat);
				Assert.Equal(((Category)rootNode.Tag).catID, cat.catParentID);
				Assert.NotEmpty(CategoriesDAO.GetValidCategoryGroups(cat.catID));

				// Adding the node to the frame's tree selects the new category and puts it in the
				// valid category cache.
				TreeNode node = frm.AddNewCategory(rootNode, cat);
				Assert.Same(cat, frm.SelectedCategory);
				Assert.NotNull(CacheDAO.GetValidCategory(cat.catID));

				RenameCategoryDialog dlgRename = Keep(new RenameCategoryDialog(cat));
				// A blank name is refused with categoryNameMandatory; the rename after it is
				// checked by reloading the record.
				AssertRefused(dlgRename.RenameCategory("  "), "categoryNameMandatory");
				dlgRename.RenameCategory("Invoices 2027");
				Assert.Equal("Invoices 2027", ((Category)BaseDAO.GetDataByID(typeof(Category), cat.catID)).catCategory);

				// Deletion is soft and also clears the cache entry; the selection falls back to
				// the root, and the root itself cannot be deleted.
				frm.DeleteCategory(node);
				Assert.False(((Category)BaseDAO.GetDataByID(typeof(Category), cat.catID)).catValid);
				Assert.Null(CacheDAO.GetValidCategory(cat.catID));
				Assert.Same(rootNode.Tag, frm.SelectedCategory);
				Assert.Throws<Exception>(() => frm.DeleteCategory(rootNode));
			}
			finally
			{
				frm.Close();
			}
		}

		[Fact]
		public void CustomDataFieldsAreInheritedBySubCategoriesAndHoldValues()
		{
			TestEnv.StartDb();
			Category root = GetRootCategory();
			Category parent = CategoriesDS.CreateCategory(root, "Projects", true);

			CustomDataListPanel pnl = Keep(new CustomDataListPanel());
			pnl.populateGrid(new CategoryCustomDataDS(parent));
			// Two text fields are defined on the parent; the grid is reloaded so both appear as
			// rows.
			CustomData cdInherited = pnl.AddNewData("Project no", GetDataType('t'));
			CustomData cdOwn = pnl.AddNewData("Budget owner", GetDataType('t'));
			pnl.populateGrid(new CategoryCustomDataDS(parent));
			// Row order is not assumed, so each row is matched by ID. The first field gets a value
			// and the second stops being copied to children.
			for (int i = 0; i < 2; i++)
			{
				if (pnl.GetRowData(i).cdID == cdInherited.cdID)
					pnl.SaveCellValue(i, "cdValue", "P-17");
				else
					pnl.SaveCellValue(i, "cdCopyToChildren", false);
			}
			// A description of only white space is rejected with an exception.
			Assert.Throws<Exception>(() => pnl.AddNewData(" ", GetDataType('t')));

			// The child receives only the field still marked to copy, with its value, as a new
			// record with its own ID.
			Category child = CategoriesDS.CreateCategory(parent, "Project P-17", true);
			ArrayList alChildData = new ArrayList(new CategoryCustomDataDS(child).GetDataList(false));
			Assert.Single(alChildData);
			CustomData cdChild = (CustomData)alChildData[0];
			Assert.Equal("Project no", cdChild.cdDescr);
			Assert.Equal("P-17", cdChild.cdValue);
			Assert.NotEqual(cdInherited.cdID, cdChild.cdID);

			// a value of a date field on a contact goes through the panel's parse / format
			Contact contact = NewPerson("Eva", "Dates");
			pnl.populateGrid(new ContactCustomDataDS(contact));
			pnl.AddNewData("Birthday", GetDataType('d'));
			pnl.populateGrid(new ContactCustomDataDS(contact));
			// The panel is docked in a shown form so the grid can start an edit and create its
			// editing control.
			Form host = Keep(new Form());
			pnl.Dock = DockStyle.Fill;
			host.Controls.Add(pnl);
			host.Show();
			Application.DoEvents();
			DataGridView grid = Find<DataGridView>(pnl, "gridData");
			grid.CurrentCell = grid["cdValue", 0];
			Assert.True(grid.BeginEdit(true));
			DateTimeEditingControl dtEdit = Assert.IsType<DateTimeEditingControl>(grid.EditingControl);
			// A field with no value yet opens with a null date.
			Assert.Null(dtEdit.Value);
			dtEdit.Value = new DateTime(1990, 5, 17);
			Assert.True(grid.EndEdit());
			CustomData cdDate = (CustomData)new ArrayList(new ContactCustomDataDS(contact).GetDataList(false))[0];
			CustomDataType cdt = cdDate.customDataType;
			// The stored value is text; parsing it with the type's generic type and format must
			// give back the date entered.
			Assert.Equal(new DateTime(1990, 5, 17), CustomDataUtils.ParseObject(cdt.cdtGenType, cdt.cdtFormat, cdDate.cdValue));

			// a yes/no field is edited with a check box
			CustomData cdYesNo = pnl.AddNewData("Newsletter", GetDataType('b'));
			pnl.populateGrid(new ContactCustomDataDS(contact));
			// With two rows on the contact, the row of the yes/no field is picked by ID.
			int iRow = pnl.GetRowData(0).cdID == cdYesNo.cdID ? 0 : 1;
			grid.CurrentCell = grid["cdValue", iRow];
			Assert.True(grid.BeginEdit(true));
			CheckBoxEditingControl cbEdit = Assert.IsType<CheckBoxEditingControl>(grid.EditingControl);
			Assert.False(cbEdit.Checked);
			cbEdit.Checked = true;
			Assert.True(grid.EndEdit());
			cdYesNo = (CustomData)BaseDAO.GetDataByID(typeof(CustomData), cdYesNo.cdID);
			// The check box edit is saved as text that parses back to true.
			Assert.Equal(true, CustomDataUtils.ParseObject('b', cdYesNo.customDataType.cdtFormat, cdYesNo.cdValue));
		}

		[Fact]
		public void CategoryPanelLeavesGroupsAndPrivacyToCategoryControllers()
		{
			TestEnv.StartDb();
			Category root = GetRootCategory();
			Category sub = CategoriesDS.CreateCategory(root, "Rights test", true);
			// The logged user at the start is kept so it can be restored in the finally block.
			long lAdminID = Globals.loggedUserID;
			Assert.True(Permissions.IsControlCategoryUser());

			CategoryDataPanel pnl = Keep(new CategoryDataPanel());
			pnl.populateGrid(sub, null);
			// A controller of categories may change groups and privacy of a sub-category but not
			// of the root.
			Assert.True(Find<CheckedListBox>(pnl, "lstGroups").Enabled);
			Assert.True(Find<CheckBox>(pnl, "cbPrivate").Enabled);
			pnl.populateGrid(root, null);
			Assert.False(Find<CheckedListBox>(pnl, "lstGroups").Enabled);
			Assert.False(Find<CheckBox>(pnl, "cbPrivate").Enabled);

			User editor = new User();
			// The ticks keep the username unique each time the test runs.
			editor.usUsername = "editor" + DateTime.Now.Ticks;
			editor.usPassword = "x";
			editor.usFirstName = "Category";
			editor.usLastName = "Editor";
			editor.usPermissions = (long)(PermissionTypes.CATEGORY_VIEW | PermissionTypes.CATEGORY_EDIT_DATA);
			editor.usValid = true;
			BaseDAO.SaveData(editor);
			// The user cache is reloaded after the new user is saved, before the test switches to
			// that user.
			CacheDAO.InitCaches(CacheLoadType.USERS);
			CategoriesFrame frm = OpenCategoriesFrame();
			TreeView tree = Find<TreeView>(frm, "treeCategories");
			// The sub-category is selected while the first user is still logged in, so the frame
			// has a selected category to act on.
			tree.SelectedNode = TreeUtils.FindTreeNode(tree.Nodes, sub);
			Assert.Equal(sub.catID, frm.SelectedCategory.catID);
			// Switching Globals.loggedUserID changes the user that Permissions checks from here
			// on.
			Globals.loggedUserID = editor.usID;
			try
			{
				Assert.False(Permissions.IsControlCategoryUser());
				CategoryDataPanel pnlEditor = Keep(new CategoryDataPanel());
				pnlEditor.populateGrid(sub, null);
				// The editor may change the name but none of the group, privacy, sensitive data or
				// quick archive settings.
				Assert.True(Find<TextBox>(pnlEditor, "txtCategory").Enabled);
				Assert.False(Find<CheckedListBox>(pnlEditor, "lstGroups").Enabled);
				Assert.False(Find<CheckBox>(pnlEditor, "cbPrivate").Enabled);
				Assert.False(Find<CheckBox>(pnlEditor, "cbSensData").Enabled);
				Assert.False(Find<CheckBox>(pnlEditor, "cbQuickArch").Enabled);

				// nor may he delete the category from the Edit menu (no question is asked)
				frm.ProcessSysAction(belvitor.gui.main.SysAction.DELETE_ITEM);
				// The frame is closed before the category is reloaded to check that it is still
				// valid.
				frm.Close();
				Assert.True(((Category)BaseDAO.GetDataByID(typeof(Category), sub.catID)).catValid);
			}
			finally
			{
				// Restoring the first user keeps later tests running with its rights.
				Globals.loggedUserID = lAdminID;
			}
		}

		[Fact]
		public void OutlookContactsEndInTheProgramsErrorPath()
		{
			TestEnv.StartDb();
			// The exception text checked here is the one the call gives in the test environment.
			Exception ex = Assert.ThrowsAny<Exception>(() => OutlookContactUtils.GetAllOutlookContacts());
			Assert.Equal("MS Outlook probably not installed!", ex.Message);

			ContactImpexData company = new ContactImpexData();
			company.CompanyName = "Zeta";
			ContactImpexData person = new ContactImpexData();
			person.FirstName = "Adam";
			person.CompanyName = "Zeta";
			// Data with only a company name counts as a company, and data with a first name does
			// not.
			Assert.True(company.IsCompany);
			Assert.False(person.IsCompany);
			ContactImpexData person2 = new ContactImpexData();
			person2.FirstName = "Adam";
			person2.LastName = "Able";
			List<ContactImpexData> alData = new List<ContactImpexData>(new ContactImpexData[] { person, person2, company });
			// After sorting, the company comes first and the person with a last name comes last,
			// as the two Same asserts check.
			alData.Sort();
			Assert.Same(person2, alData[2]);
			Contact contact = NewPerson("Olga", "Outlook");
			// Contacts of the program are exported with their ID as text, and a person is not
			// marked as a company.
			Assert.Contains(OutlookContactUtils.GetAllBelviTorContacts(), d => d.ContactID == contact.coID.ToString() && !d.IsCompany);
			Assert.Same(company, alData[0]);
		}

		[Fact]
		public void CustomDataFieldAddedOnTheScreenIsShownWithoutErrors()
		{
			Category cat = CategoriesDS.CreateCategory(GetRootCategory(), "Fields " + DateTime.Now.Ticks, true);
			CustomDataListPanel pnl = new CustomDataListPanel();
			Form host = Keep(new Form());
			host.Controls.Add(pnl);
			host.Show();
			pnl.populateGrid(new CategoryCustomDataDS(cat));
			// Each field is added through the panel's own text box, type combo and Add button, and
			// DoEvents lets the click finish before the next one.
			foreach (string sDescr in new[] { "Contract no", "Signed by" })
			{
				Find<TextBox>(pnl, "txtNewDescr").Text = sDescr;
				Find<ComboBox>(pnl, "cmbNewType").SelectedItem = GetDataType('t');
				Find<Button>(pnl, "btnAdd").PerformClick();
				Application.DoEvents();
			}
			DataGridView grid = Find<DataGridView>(pnl, "gridData");
			// The grid shows the fields in the order entered, while the data source list is sorted
			// before comparing, since its order is not assumed.
			Assert.Equal(new object[] { "Contract no", "Signed by" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["cdDescr"].Value).ToArray());
			Assert.Equal(new[] { "Contract no", "Signed by" }, new CategoryCustomDataDS(cat).GetDataList(false).Cast<CustomData>().Select(cd => cd.cdDescr).OrderBy(d => d).ToArray());
		}

		[Fact]
		public void ExistingContactChosenInTheDialogIsLinked()
		{
			Contact contact = NewPerson("Olga", "Chosen");
			Category cat = CategoriesDS.CreateCategory(GetRootCategory(), "Partners " + DateTime.Now.Ticks, true);
			ContactsTreePanel pnl = new ContactsTreePanel();
			Form host = Keep(new Form());
			host.Controls.Add(pnl);
			host.Show();
			IBaseDS ds = new CategoryContactsDS(cat);
			pnl.populateTree(ds);

			// the user picks the contact in the dialog and presses OK
			Timer tmr = Keep(new Timer());
			// The timer is started before the menu click; while the dialog is open its ticks find
			// it, pick the contact and press OK.
			tmr.Interval = 100;
			tmr.Tick += delegate
			{
				SelectContactDialog dlg = Application.OpenForms.OfType<SelectContactDialog>().FirstOrDefault();
				// Ticks before the dialog appears do nothing.
				if (dlg == null)
					return;
				// The timer stops first, so it acts on one dialog only.
				tmr.Stop();
				TreeView tree = Find<TreeView>(dlg, "treeContacts");
				tree.SelectedNode = TreeUtils.FindTreeNode(tree.Nodes, contact);
				Find<Button>(dlg, "btnOK").PerformClick();
			};
			tmr.Start();
			((ToolStripMenuItem)typeof(ContactsTreePanel).GetField("menuContactAdd", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(pnl)).PerformClick();
			// Only the chosen contact is linked to the new category, and it appears in the panel's
			// tree.
			Assert.Equal(new[] { contact.coID }, ds.GetDataList(false).Cast<Contact>().Select(co => co.coID).ToArray());
			Assert.NotNull(TreeUtils.FindTreeNode(Find<TreeView>(pnl, "treeContacts").Nodes, contact));
		}

		[Fact]
		public void ContactLinkedToAProcessIsNotDeleted()
		{
			Contact contact = NewPerson("Lena", "Linked");
			TreeView tv = new TreeView();
			// The first node of the built tree supplies the category for the new process.
			TreeUtils.BuildCategoriesTree(tv, null, null);
			Process proc = ProcessesDS.CreateProcess((Category)tv.Nodes[0].Tag, "Linked contact", true);
			ContactsTreePanel pnl = Keep(new ContactsTreePanel());
			pnl.populateTree(new ProcessContactsDS(proc));
			pnl.AddContact(contact);

			ContactsFrame frm = Keep(new ContactsFrame(contact));
			frm.MdiParent = Globals.mainForm;
			frm.Show();
			Application.DoEvents();
			// A contact linked to a process must not be deleted: it stays valid and the
			// contactInUsage text is shown.
			frm.DeleteContact(Find<TreeView>(frm, "treeContacts").SelectedNode);
			Assert.True(((Contact)BaseDAO.GetDataByID(typeof(Contact), contact.coID)).coValid);
			Assert.True(TestEnv.WasShown(LangUtils.GetResString("contactInUsage")));
			iMessages++;	// the refusal is the expected message
		}
	}
}
