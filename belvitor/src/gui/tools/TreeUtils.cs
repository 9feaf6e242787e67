using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.security;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Helpers for the category and contact trees. Each node holds its object in Tag.
	/// </summary>
	internal class TreeUtils
	{
		#region Categories

		/// <summary>Fills the tree with the categories the user may see and selects sel (when given).</summary>
		internal static void BuildCategoriesTree(TreeView tree, ContextMenuStrip menu, Category sel)
		{
			// EndUpdate sits in finally so the tree paints again even if building throws.
			tree.BeginUpdate();
			try
			{
				tree.Nodes.Clear();
				AddCategoryNodes(tree.Nodes, null, menu);
				// Only the top level is expanded; deeper nodes stay collapsed.
				foreach (TreeNode node in tree.Nodes)
				{
					node.Expand();
				}
				if (sel != null)
				{
					TreeNode nodeSel = FindTreeNode(tree.Nodes, sel);
					if (nodeSel != null)
						tree.SelectedNode = nodeSel;
				}
			}
			finally
			{
				tree.EndUpdate();
			}
		}

		private static void AddCategoryNodes(TreeNodeCollection nodes, Category parent, ContextMenuStrip menu)
		{
			// The roots come from the database and the children from the cache. The children are
			// copied so Sort does not reorder the cache's collection.
			ArrayList alCats = parent != null ? new ArrayList(CacheDAO.GetChildCategories(parent)) : GetRootCategories();
			alCats.Sort(new CategoryNameComparer());
			foreach (Category cat in alCats)
			{
				// A hidden category is skipped together with its whole subtree, even children the
				// user could see.
				if (!Permissions.IsAccessibleData(cat, ObjTypes.CATEGORY))
					continue;
				TreeNode node = new TreeNode(cat.ToString());
				node.Tag = cat;
				node.ToolTipText = cat.GetTooltipText();
				if (menu != null)
					node.ContextMenuStrip = menu;
				nodes.Add(node);
				// This assumes the category hierarchy has no cycles.
				AddCategoryNodes(node.Nodes, cat, menu);
			}
		}

		/// <summary>The valid top categories (the cached objects, which carry their groups).</summary>
		private static ArrayList GetRootCategories()
		{
			ArrayList alRet = new ArrayList();
			foreach (Category root in BaseDAO.GetDataList("from Category where catValid<>0 and catParentID is null order by catID", null, (Hashtable)null))
			{
				// The cached object is preferred, with the queried row as fallback when the cache
				// has none.
				Category cat = CacheDAO.GetValidCategory(root.catID);
				alRet.Add(cat != null ? cat : root);
			}
			return alRet;
		}

		private class CategoryNameComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				// Sorted by display text, ignoring case, in the current culture.
				return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
			}
		}

		#endregion

		#region Search

		/// <summary>Finds the node (in the whole subtree) whose Tag equals obj.</summary>
		internal static TreeNode FindTreeNode(TreeNodeCollection nodes, object obj)
		{
			// The search is depth-first and the first match wins, so a duplicated object gives its
			// topmost node. Matching uses Equals on Tag.
			if (obj == null)
				return null;
			foreach (TreeNode node in nodes)
			{
				if (node.Tag != null && node.Tag.Equals(obj))
					return node;
				TreeNode child = FindTreeNode(node.Nodes, obj);
				if (child != null)
					return child;
			}
			return null;
		}

		/// <summary>The node under the screen point (as DragEventArgs gives it).</summary>
		internal static TreeNode GetNodeAtPosition(TreeView tree, int iScreenX, int iScreenY)
		{
			// GetNodeAt takes client coordinates, while drag events give screen coordinates.
			Point pt = tree.PointToClient(new Point(iScreenX, iScreenY));
			return tree.GetNodeAt(pt);
		}

		#endregion

		#region Contacts

		/// <summary>
		/// Fills the tree with contacts: companies at the top (under their contact category when
		/// bShowCats), persons under their company. Keeps the selection when bSaveSel, else selects oSelect.
		/// </summary>
		internal static void BuildContactsTree(ArrayList alContacts, TreeView tree, ContextMenuStrip menu, bool bShowCats, bool bSaveSel, object oSelect)
		{
			object oSel = oSelect;
			// The selection is kept by Tag, not by node, because every node is rebuilt.
			if (bSaveSel && tree.SelectedNode != null)
				oSel = tree.SelectedNode.Tag;

			tree.BeginUpdate();
			try
			{
				tree.Nodes.Clear();
				// parents first, so that persons find their company
				foreach (Contact contact in alContacts)
				{
					if (contact.parentContact == null)
						AddContactToTree(tree, contact, menu, bShowCats);
				}
				foreach (Contact contact in alContacts)
				{
					// A company that is missing from alContacts is still added by
					// AddContactToTree.
					if (contact.parentContact != null)
						AddContactToTree(tree, contact, menu, bShowCats);
				}
				// Sort runs after all adds and orders every level by node text.
				tree.Sort();
				if (oSel != null)
				{
					TreeNode node = FindTreeNode(tree.Nodes, oSel);
					if (node != null)
						tree.SelectedNode = node;
				}
			}
			finally
			{
				tree.EndUpdate();
			}
		}

		/// <summary>Adds one contact where it belongs in the tree and returns its node.</summary>
		internal static TreeNode AddContactToTree(TreeView tree, Contact contact, ContextMenuStrip menu, bool bShowCats)
		{
			TreeNodeCollection nodes = tree.Nodes;
			if (contact.parentContact != null)
			{
				// The whole tree is searched, since the company may sit under a category node.
				TreeNode parentNode = FindTreeNode(tree.Nodes, contact.parentContact);
				if (parentNode == null)
					parentNode = AddContactToTree(tree, contact.parentContact, menu, bShowCats);
				nodes = parentNode.Nodes;
			}
			else if (bShowCats && contact.contactCategory != null)
			{
				TreeNode catNode = null;
				foreach (TreeNode node in tree.Nodes)
				{
					// Only top-level nodes are checked, and categories are matched by ccID, not by
					// reference.
					if (node.Tag is ContactCategory && ((ContactCategory)node.Tag).ccID == contact.contactCategory.ccID)
					{
						catNode = node;
						break;
					}
				}
				if (catNode == null)
				{
					catNode = new TreeNode(contact.contactCategory.ToString());
					catNode.Tag = contact.contactCategory;
					if (menu != null)
						catNode.ContextMenuStrip = menu;
					tree.Nodes.Add(catNode);
				}
				nodes = catNode.Nodes;
			}

			// An existing node is returned, so adding a contact twice makes no duplicate.
			TreeNode contactNode = FindTreeNode(nodes, contact);
			if (contactNode == null)
			{
				contactNode = new TreeNode(contact.ToString());
				contactNode.Tag = contact;
				if (menu != null)
					contactNode.ContextMenuStrip = menu;
				nodes.Add(contactNode);
			}
			return contactNode;
		}

		#endregion
	}
}
