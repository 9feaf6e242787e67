/*
 * Supplies the rows of the "Marked documents" report: marked documents found through SearchDAO
 * with the date filters. The search runs once for all categories, or once for each checked
 * document category.
 */
using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.reports.providers.documents
{
	/// <summary>
	/// Report "Marked documents": the marked documents of the chosen document categories (all when none is chosen),
	/// added or modified within the dates
	/// </summary>
	internal class MarkedDocsProvider : ReportProvider
	{
		internal MarkedDocsProvider()
			: base("reportMarkedDocs", "documents", "Marked documents", ReportParams.CATEGORIES | ReportParams.DATES)
		{
		}

		internal override ArrayList GetCategories()
		{
			return CacheDAO.GetValidDocCategories();
		}

		protected override string[] GetColumns()
		{
			return new string[] { "Document", "Category", "Contact", "Added", "Modified" };
		}

		protected override ArrayList GetData()
		{
			// The date bounds become filters for the doc prefix, and either bound may be null.
			Hashtable htFilters = SearchDAO.GetObjectFilters("doc", dtFrom, dtTo);
			if (alCategories.Count == 0)
				return SearchDAO.SearchMarkedDocuments(false, false, htFilters, 0);
			ArrayList alData = new ArrayList();
			// One search runs for each checked category, with results appended in the list order
			// of the checked categories. No duplicates are removed.
			foreach (DocumentCategory dc in alCategories)
				alData.AddRange(SearchDAO.SearchMarkedDocuments(false, false, htFilters, dc.dcID));
			return alData;
		}

		protected override object[] GetRow(object data)
		{
			Document doc = (Document)data;
			// Both dates are formatted by DateUtils, and missing texts become empty strings.
			return new object[] { ToText(doc.docSubject), ToText(doc.documentCategory), ToText(doc.contact),
				DateUtils.DateTimeToString(doc.docAdded), DateUtils.DateTimeToString(doc.docModified) };
		}
	}
}
