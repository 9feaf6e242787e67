/*
 * Two sort keys; received time is 0, so it is the enum default.
 */
namespace MAPIEx
{
	public enum SortFields
	{
		SORT_RECEIVED_TIME = 0,
		SORT_SUBJECT = 1
	}
}
