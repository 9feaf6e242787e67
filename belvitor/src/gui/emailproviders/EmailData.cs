using System;
using System.Collections;

namespace belvitor.gui.emailproviders
{
	/// <summary>
	/// One mail to send: recipients (belvitor.db.model.Contact; coEmail, else coHomeEmail), subject and body.
	/// </summary>
	internal class EmailData
	{
		#region fields
		/// <summary>
		/// These lists hold Contact objects; providers skip contacts with neither coEmail nor
		/// coHomeEmail.
		/// </summary>
		internal ArrayList listSendTo = new ArrayList();
		internal ArrayList listSendCc = new ArrayList();
		internal ArrayList listSendBcc = new ArrayList();
		internal string subject = string.Empty;
		internal string bodyText = string.Empty;
		/// <summary>Send at once (true) or show the mail client's draft first (MAPI, Outlook).</summary>
		internal bool sendDirectly = true;
		#endregion
	}
}
