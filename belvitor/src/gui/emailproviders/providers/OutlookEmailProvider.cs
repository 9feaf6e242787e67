/*
 * Sends email through Outlook automation. StartSending opens a MAPI session and remembers the
 * Outbox folder. SendMailWithAttachments needs that session, so it must run between StartSending
 * and FinishSending. FinishSending clears the settings and drops the references, and it closes
 * Outlook only if this provider started it.
 */
using System.Windows.Forms;
using System.Collections;

using Microsoft.Win32;
using Outlook;

namespace belvitor.gui.emailproviders.providers
{
	internal class OutlookEmailProvider : IEmailProvider
	{
		/// <summary>
		/// Stored by StartSending and cleared by FinishSending; nothing else here reads it.
		/// </summary>
		private Hashtable hmSettings = null;
		
		private Outlook.Application oApp = null;
		private Outlook.NameSpace oNameSpace = null;
		private Outlook.MAPIFolder oOutboxFolder = null;
		/// <summary>
		/// True only when no Outlook process was running at start, so FinishSending does not close
		/// an Outlook the user already had open.
		/// </summary>
		private bool bStartedApp = false;
		
		public OutlookEmailProvider()
		{
		}
		
		
		public string GetProviderName()
		{
			return "Microsoft Outlook";
		}
		
		public string GetProviderShortName()
		{
			return "outlook";
		}

		public void SetDefaultSettings( Hashtable hmSettings )
		{
			
		}

		public Form GetSettingsDialog( Hashtable hmSettings )
		{
			return null;
		}

		public bool StartSending( Form frmCaller, Hashtable hmSettings, bool bSendDirect )
		{
			
			// A session that is already open is reused, and the new settings are ignored.
			if( oApp != null )
				return true;

			this.hmSettings = hmSettings;
			
			bStartedApp = System.Diagnostics.Process.GetProcessesByName( "OUTLOOK" ).Length == 0;
			oApp = new Outlook.ApplicationClass();
			oNameSpace = oApp.GetNamespace( "MAPI" );
			// With no profile name or password, the Logon dialog may be shown, and a new session
			// is requested.
			oNameSpace.Logon( null, null, true, true );

			oOutboxFolder = oNameSpace.GetDefaultFolder( Outlook.OlDefaultFolders.olFolderOutbox );

			
			
			return true;
		}

		public void FinishSending()
		{
			if( hmSettings != null )
				hmSettings.Clear();
			hmSettings = null;
			
			if( oApp != null && bStartedApp )
				oApp.Quit();
			bStartedApp = false;

			oOutboxFolder = null;
			oNameSpace = null;
			oApp = null;
		}
		
		public string getMailAddresses( ArrayList alContacts )
		{
			System.Text.StringBuilder ret = new System.Text.StringBuilder();
			foreach( belvitor.db.model.Contact curContact in alContacts )
			{
				// Addresses are joined with "; ", taking coEmail when it is set and otherwise
				// coHomeEmail: two contacts give "a@x; b@y".
				if( ret.Length > 0 )
					ret.Append( "; " );
				
				if( curContact.coEmail != null && curContact.coEmail.Length > 0 )
					ret.Append( curContact.coEmail );
				else  if( curContact.coHomeEmail != null && curContact.coHomeEmail.Length > 0 )
					ret.Append( curContact.coHomeEmail );
				
			}
			
			return ret.ToString();
		}
		
		public void SendMailWithAttachments( EmailData emailData, ArrayList alFileNames )
		{

        	// oApp is null until StartSending has run, so calling this first fails here.
        	Outlook.MailItem mailItem = (Outlook.MailItem)oApp.CreateItem(Outlook.OlItems.olMailItem);
        	
        	mailItem.To = getMailAddresses( emailData.listSendTo );
        	mailItem.CC = getMailAddresses( emailData.listSendCc );
        	mailItem.BCC = getMailAddresses( emailData.listSendBcc );

			mailItem.Subject = emailData.subject;
			if( emailData.bodyText != null && emailData.bodyText.Length > 0 )
				mailItem.Body = emailData.bodyText;
			
			// Sent copies are filed in the Outbox folder found by StartSending.
			mailItem.SaveSentMessageFolder = oOutboxFolder;
			
			// now add attachments
			if( alFileNames != null )
			{
				for( int i = 0; i < alFileNames.Count; i++  )
				{
				    string curFile = (string)alFileNames[i];
				    // Missing.Value fills the optional attachment arguments, so Outlook uses its
				    // defaults.
				    object missingobj = System.Reflection.Missing.Value;
				    mailItem.Attachments.Add( curFile, missingobj, missingobj, missingobj );
				}
			}
	
			// Save the message and display it.
			if( !emailData.sendDirectly )
			{
				// The item is saved and then shown in a modal window for the user to finish;
				// otherwise it is sent at once.
				mailItem.Save();
		    	mailItem.Display( true );
			}
			else
			{
				mailItem.Send();
			}
	        
		}
		
	}
}
