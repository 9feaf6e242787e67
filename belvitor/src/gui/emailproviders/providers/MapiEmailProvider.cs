/*
 * Sends mail through a MAPI session that lives between StartSending and FinishSending.
 * StartSending initializes MAPI, logs in and opens the message store, then reuses that session
 * while it stays open. SendMailWithAttachments builds one message per call and either sends it or
 * shows it in the mail client's form. FinishSending clears the settings, logs out and terminates
 * MAPI. Sending before StartSending does nothing.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MAPIEx;
using belvitor.db.model;

namespace belvitor.gui.emailproviders.providers
{
	/// <summary>
	/// Sends mail through the default MAPI mail client.
	/// </summary>
	internal class MapiEmailProvider : IEmailProvider
	{
		private Hashtable	hmSettings;

		private MAPIEx.NetMAPI		mapi;
		private bool				bLogged;

		public MapiEmailProvider()
		{
		}

		public string GetProviderName()
		{
			return "Default Mail";
		}

		public string GetProviderShortName()
		{
			return "mapi";
		}

		public void SetDefaultSettings(Hashtable hmSettings)
		{
		}

		public Form GetSettingsDialog(Hashtable hmSettings)
		{
			return null;
		}

		public bool StartSending(Form frmCaller, Hashtable hmSettings, bool bSendDirect)
		{
			// While a session is open, a repeated call returns true and keeps the earlier
			// settings.
			if(mapi != null) return true;

			this.hmSettings = hmSettings;

			if(NetMAPI.Init() == false) return false;

			mapi = new NetMAPI();

			// The login result is kept so that FinishSending only logs out when login succeeded;
			// the store is opened even if login failed.
			bLogged = mapi.Login();

			bool bResult = mapi.OpenMessageStore();

			return bResult;
		}

		public void FinishSending()
		{
			// This clears the caller's own Hashtable, because only a reference to it was stored.
			if(hmSettings != null) hmSettings.Clear();
			hmSettings = null;
			
			if(mapi != null && bLogged) mapi.Logout();
			if(mapi != null) NetMAPI.Term();

			mapi = null;
		}

		private void setMailAddresses(ArrayList alContacts, MAPIMessage message, MAPIMessage.RecipientType typeRecipient)
		{
			// Each contact adds at most one address: the work email, else the home email. Contacts
			// with neither are skipped.
			foreach(Contact contact in alContacts) {
				if(contact.coEmail != null && contact.coEmail.Length > 0) {
					message.AddRecipient(contact.coEmail, typeRecipient);
				} else if(contact.coHomeEmail != null && contact.coHomeEmail.Length > 0) {
					message.AddRecipient(contact.coHomeEmail, typeRecipient);
				}
			}
		}

		public void SendMailWithAttachments(EmailData emailData, ArrayList alFileNames)
		{
			if(mapi == null) return;
			
			bool bOpened = false;

			// Direct mail is built in the Outbox and sent at once; other mail is built in Drafts
			// and shown in the client form. If the folder or message can't be opened, nothing
			// happens.
			if(emailData.sendDirectly) bOpened = mapi.OpenOutbox();
			else bOpened = mapi.OpenDrafts();
						
			if(bOpened) {
				MAPIMessage message = new MAPIMessage();

				bool bCreated = message.Create(mapi, MAPIMessage.Priority.IMPORTANCE_NORMAL);
			
				if(bCreated) {
					setMailAddresses(emailData.listSendTo, message, MAPIMessage.RecipientType.TO);
					setMailAddresses(emailData.listSendCc, message, MAPIMessage.RecipientType.CC);
					setMailAddresses(emailData.listSendBcc, message, MAPIMessage.RecipientType.BCC);
				
					// Send attachments, if any
					if(alFileNames != null) {
						for(int i = 0; i < alFileNames.Count; i++) {
							string sFilePath = (string)alFileNames[i];
							message.AddAttachment(sFilePath, System.IO.Path.GetFileName(sFilePath));
						}
					}

					message.SetSubject(emailData.subject);

					if(emailData.bodyText != null && emailData.bodyText.Length > 0) {
						message.SetBody(emailData.bodyText);
					}
				
					if(!emailData.sendDirectly) {
						int nResult = message.ShowForm(mapi);
						if(nResult == 0) {
							throw new Exception("Sending mail failed!");
						}
					} else {
						message.Send();
					}

					message.Dispose();
				}
			}
		}
	}
}
