/*
 * Holds query strings for document pages and page history, with ? placeholders that the caller
 * fills by position. Every page and history query keeps only rows whose valid flag is nonzero.
 */
namespace belvitor.db.sql
{
	internal sealed class DmsRepoSQL
	{	
		internal const string sqlGetVersionRepo     = " from VersionRepo";
					 
		internal const string sqlGetDocPagesNumber  = "select count(*) from DocPage dpg where dpg.dpgValid<>0 and dpg.dpgDocID=?";
		/// <summary>
		/// Parameters are the document ID, then the page number, in that order.
		/// </summary>
		internal const string sqlGetDocPageData     = "from DocPage where dpgValid<>0 and dpgDocID=? and dpgPageNo=?";
		internal const string sqlGetDocPages        = "from DocPage where dpgValid<>0 and dpgDocID=? order by dpgID";
		internal const string sqlGetDocPageFilename = "select dpg.dpgPageName from DocPage dpg where dpg.dpgValid<>0 and dpg.dpgDocID=?";
		
		internal const string sqlGetPagesHistory    = "from DocPageHistory where dphValid<>0 and dphDhID=? order by dphID";
		internal const string sqlHasPagesHistory    = "select count(*) from DocPageHistory dph where dph.dphValid<>0 and dph.dphDhID=?";
		internal const string sqlGetDocPageHistoryData = "from DocPageHistory where dphValid<>0 and dphDhID=? and dphPageNo=?";

		/// <summary>
		/// The caller supplies the whole like pattern, including any wildcards.
		/// </summary>
		internal const string sqlSearchDocPages     = "from DocPage where dpgValid<>0 and dpgPageText like ? ";
	}
}
