/*
 * Read-only indexed data source that exposes a count and items by index.
 */
namespace belvitor.gui.components
{
	public interface IDataSocket
	{
		int Count { get; }
		object this[int index] { get; }
	}
}
