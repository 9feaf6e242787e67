/*
 * Keeps group assignments of categories and creates subcategories. Adding or removing a group
 * writes or invalidates a CategoryToGroup row. With cascading, the same change is repeated for
 * each child category and for each top-level process and workflow of the category. CreateCategory
 * builds a child category that takes its flags, groups and entry form from its parent.
 */
using System;
using System.Collections;
using NHibernate;
using belvitor.db;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;
using belvitor.gui.tools;
using belvitor.gui.search;

namespace belvitor.gui.ds.categories
{
	/// <summary>
	/// Summary description for CategoriesDS.
	/// </summary>
	internal class CategoriesDS
	{
		/// <summary>
		/// Child categories are handled by recursion. Processes and workflows are narrowed to
		/// top-level items with "data.parent is null", and the step-level work is left to
		/// AddProcessGroup and AddWorkflowGroup, which receive bCascade.
		/// </summary>
		internal static void AddCategoryGroup(long lCatID,long lGrID,bool bCascade)
		{
			CategoryToGroup cg=new CategoryToGroup();
			cg.cgCatID=lCatID;
			cg.cgGrID=lGrID;
			cg.cgValid=true;
			TableUtils.SetUserTimestamp(cg,"cgAdded","cgAddedBy",Globals.loggedUserID);
			BaseDAO.SaveData(cg);

			if(bCascade)
			{
				Category curCat=CacheDAO.GetValidCategory(lCatID);

				ArrayList alCat=CacheDAO.GetChildCategories(curCat);
				foreach(Category cat in alCat)
					AddCategoryGroup(cat.catID,lGrID,bCascade);

				IBaseDS dsProc=new ProcessesDS(curCat);
				dsProc.AddFilterClause("data.parent is null",null);
				ArrayList alProc=(ArrayList)dsProc.GetDataList(false);
				
				foreach(Process proc in alProc)
					ProcessesDS.AddProcessGroup(proc.prID,lGrID,bCascade);

				IBaseDS dsWF=new WorkflowsDS(curCat);
				dsWF.AddFilterClause("data.parent is null",null);
				ArrayList alWF=(ArrayList)dsWF.GetDataList(false);
				
				foreach(Workflow wf in alWF)
					WorkflowsDS.AddWorkflowGroup(wf.wfID,lGrID,bCascade);
			}
		}
		internal static void DeleteCategoryGroup(long lCatID,long lGrID,bool bCascade)
		{
			CategoryToGroup cg=CategoriesDAO.GetCategoryToGroup(lCatID,lGrID);
			// When the category has no link to the group, the method returns here, so its children
			// and processes are not visited either.
			if(cg==null)
				return;
			cg.cgValid=false;
			TableUtils.SetUserTimestamp(cg,"cgDeleted","cgDeletedBy",Globals.loggedUserID);
			BaseDAO.SaveData(cg);

			if(bCascade)
			{
				Category curCat=CacheDAO.GetValidCategory(lCatID);

				ArrayList alCat=CacheDAO.GetChildCategories(curCat);
				foreach(Category cat in alCat)
					DeleteCategoryGroup(cat.catID,lGrID,bCascade);

				IBaseDS dsProc=new ProcessesDS(curCat);
				dsProc.AddFilterClause("data.parent is null",null);
				ArrayList alProc=(ArrayList)dsProc.GetDataList(false);
				
				foreach(Process proc in alProc)
					ProcessesDS.DeleteProcessGroup(proc.prID,lGrID,bCascade);

				IBaseDS dsWF=new WorkflowsDS(curCat);
				dsWF.AddFilterClause("data.parent is null",null);
				ArrayList alWF=(ArrayList)dsWF.GetDataList(false);
				
				foreach(Workflow wf in alWF)
					WorkflowsDS.DeleteWorkflowGroup(wf.wfID,lGrID,bCascade);
			}
		}

		internal static void CopyParentElementsToCategory(Category parent,Category category)
		{
			ClipCopyDS.CopyCategoryCustomData(parent,category);
			ClipCopyDS.CopyCategoryContacts(parent,category);
		}

		/// <summary>
		/// catGrID is copied into a new ArrayList, so later changes to the child's list do not
		/// touch the parent's list. With bSave false, the category is returned unsaved, without
		/// group rows or inherited data.
		/// </summary>
		internal static Category CreateCategory(Category catParent,string sDescr,bool bSave)
		{
			Category category=new Category();
			category.catCategory=sDescr;
			category.catParentID=catParent.catID;
			category.catPrivate=catParent.catPrivate;
			category.catSensData=catParent.catSensData;
			category.catQuickArch=catParent.catQuickArch;
			category.catGrID=new ArrayList(catParent.catGrID);
			category.catEntryFormID=catParent.catEntryFormID;
			category.catValid=true;
			category.catAdded=DateTime.Now;
			category.catAddedBy=Globals.loggedUserID;

			if(bSave)
			{
				BaseDAO.SaveData(category);
				// When AddNewCategory returns false, "categoryNoMoreAllowed" is thrown, and by
				// then SaveData has already run for the category.
				if(!CacheDAO.AddNewCategory(category))
					throw new Exception(LangUtils.GetResString("categoryNoMoreAllowed"));

				// Writes one CategoryToGroup row for each inherited group, using the catID the
				// category has after SaveData.
				foreach(long lGrID in category.catGrID)
				{
					CategoryToGroup cg=new CategoryToGroup();
					cg.cgCatID=category.catID;
					cg.cgGrID=lGrID;
					cg.cgValid=true;
					cg.cgAdded=DateTime.Now;
					cg.cgAddedBy=Globals.loggedUserID;
					BaseDAO.SaveData(cg);
				}
			}

			//copy inheritable data to new subcategory
			if(bSave)
				CopyParentElementsToCategory(catParent,category);

			return category;
		}
	}
}
