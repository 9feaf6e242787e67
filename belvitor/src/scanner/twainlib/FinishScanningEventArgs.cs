using System;

namespace belvitor.scanner.twainlib {
	/// <summary>
	/// Summary description for FinishScanningEventArgs.
	/// </summary>
	internal class FinishScanningEventArgs : EventArgs {
		/// <summary>
		/// Stays false unless set after construction.
		/// </summary>
		internal bool   scanned;

		public FinishScanningEventArgs() : base() {
		}
	}
}
