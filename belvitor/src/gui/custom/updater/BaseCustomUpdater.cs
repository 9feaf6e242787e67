using System;
using System.Collections.Generic;

using belvitor.db.model;

namespace belvitor.gui.custom.updater {
	
	/// <summary>
	/// Base class that should be extended by all customer-specific updaters.
	/// </summary>
	public class BaseCustomUpdater : ICustomUpdater {
		
		/// <summary>
		/// Subclasses must override this: ToString calls it, so both throw otherwise.
		/// </summary>
		public virtual String GetUpdaterName() {
			throw new Exception("GetUpdaterName() is not implemented.");
		}
		
		public virtual String GetUpdaterDescription() {
			return String.Empty;
		}
		
		/// <summary>
		/// Returns null rather than an empty list, so callers must check for null.
		/// </summary>
		public virtual List<ISingleUpdate> GetUpdatesList() {
			return null;
		}
		
		public override String ToString() {
			return this.GetUpdaterName();
		}
		
	}

}
