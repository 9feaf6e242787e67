using System;
using System.Collections.Generic;

namespace belvitor.gui.custom.updater
{
	/// <summary>
	/// A customer-specific database updater (implemented by updater assemblies, see BaseCustomUpdater).
	/// </summary>
	public interface ICustomUpdater
	{
		String GetUpdaterName();
		String GetUpdaterDescription();
		/// <summary>
		/// ExecuteUpdates runs such a list in order and stops at the first failure.
		/// </summary>
		List<ISingleUpdate> GetUpdatesList();
	}
}
