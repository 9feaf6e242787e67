using System.Collections;

namespace belvitor.gui.ds
{
	/// <summary>
	/// Data source of a list screen: the data of one type (of one parent).
	/// </summary>
	public interface IBaseDS
	{
		IList GetDataList(bool bAsView);
		IList GetDataList(ArrayList alParIDs, bool bAsView);
		IList GetFullDataList();
		/// <summary>
		/// oParam may be null when the clause has no parameter, as in PrivacyDS.
		/// </summary>
		void AddFilterClause(string sClause, object oParam);
		void ClearAllFilters();
		object GetParent();
		bool IsDataEditable();
		void SaveData(object data);
		void DeleteData(object data);
	}
}
