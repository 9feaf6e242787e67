using System;
using System.Collections;
using System.Windows.Forms;

namespace belvitor.gui.emailproviders
{
	/// <summary>
	/// A way of sending e-mail (SMTP server, default MAPI mail client, Microsoft Outlook).
	/// EmailProviderFactory finds the implementations in belvitor.gui.emailproviders.providers by this name.
	/// </summary>
	internal interface IEmailProvider
	{
		/// <summary>Name shown to the user and key of the factory.</summary>
		string GetProviderName();

		/// <summary>Short name used for the provider's settings.</summary>
		string GetProviderShortName();

		/// <summary>Puts the provider's default settings in hmSettings.</summary>
		void SetDefaultSettings(Hashtable hmSettings);

		/// <summary>Dialog that edits hmSettings, or null when the provider has no settings.</summary>
		Form GetSettingsDialog(Hashtable hmSettings);

		/// <summary>Prepares sending; false when the provider cannot send.</summary>
		bool StartSending(Form frmCaller, Hashtable hmSettings, bool bSendDirect);

		/// <summary>Ends sending and releases what StartSending took.</summary>
		void FinishSending();

		/// <summary>Sends (or shows) one mail with the files as attachments.</summary>
		void SendMailWithAttachments(EmailData emailData, ArrayList alFileNames);
	}
}
