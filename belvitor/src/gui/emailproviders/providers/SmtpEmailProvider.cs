/*
 * Sends email through an SMTP server, using settings kept as strings in a Hashtable. StartSending
 * keeps a reference to that table, SendMailWithAttachments reads host, port, SSL, sender and
 * credentials from it for each message, and FinishSending empties it. Every send must therefore
 * happen between StartSending and FinishSending. Yes/no flags go through StringUtils.StringToBool,
 * and the stored user name and password are decrypted with CryptoUtils before use.
 */
using System;
using System.Collections;
using System.Net.Mail;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.tools;
using ClientSettings = belvitor.gui.settings.ClientSettings;

namespace belvitor.gui.emailproviders.providers
{
	class SmtpEmailProvider : IEmailProvider
	{
		/// <summary>
		/// Settings table shared by the sending methods; it is null before StartSending and after
		/// FinishSending.
		/// </summary>
		Hashtable hmSettings = null;


		public SmtpEmailProvider()
		{
		}

		public string GetProviderName()
		{
			return "SMTP Server";
		}

		public string GetProviderShortName()
		{
			return "smtpserver";
		}

		/// <summary>
		/// Writes into the caller's table rather than into the field. All values are strings, flags
		/// use "t"/"f", and the credential entries start empty.
		/// </summary>
		public void SetDefaultSettings( Hashtable hmSettings )
		{
            hmSettings[ "mailFrom" ] = "yourname@company.com";
            hmSettings[ "smtpHost" ] = "mail.yourcompany.com";
            hmSettings[ "smtpPort" ] = "25";
            hmSettings[ "useSSL" ] = "t";
            hmSettings[ "authRequired" ] = "f";
            hmSettings[ "authUser" ] = "";
			hmSettings[ "authPass" ] = "";
		}

		public Form GetSettingsDialog( Hashtable hmSettings )
		{
			return new SmtpSettingsDialog( GetProviderShortName(), hmSettings );
		}

		/// <summary>
		/// Keeps a reference to the caller's table, not a copy, and always reports success.
		/// </summary>
		public bool StartSending( Form frmCaller, Hashtable hmSettings, bool bSendDirect )
		{
			this.hmSettings = hmSettings;
			return true;
		}

		/// <summary>
		/// Clears the same table object that StartSending received, so the caller's table is
		/// emptied too.
		/// </summary>
		public void FinishSending()
		{
			if( hmSettings != null )
			{
				hmSettings.Clear();
			}
			hmSettings = null;
		}

        /// <summary>
        /// Each contact gives at most one address: coEmail if it is non-empty, otherwise
        /// coHomeEmail. A contact with neither is skipped, and any list entry that is not a Contact
        /// throws InvalidCastException.
        /// </summary>
        private void setMailAddresses(MailAddressCollection mailAdresses, ArrayList alContacts)
        {
            foreach (Contact contact in alContacts)
            {
                if (contact.coEmail != null && contact.coEmail.Length > 0)
                {
                    mailAdresses.Add(contact.coEmail);
                }
                else if (contact.coHomeEmail != null && contact.coHomeEmail.Length > 0)
                {
                    mailAdresses.Add(contact.coHomeEmail);
                }
            }
        }

        public void SendMailWithAttachments(EmailData emailData, ArrayList alFileNames)
		{
            using (MailMessage mail = new MailMessage())
            {
                setMailAddresses(mail.To, emailData.listSendTo);
                setMailAddresses(mail.CC, emailData.listSendCc);
                setMailAddresses(mail.Bcc, emailData.listSendBcc);

                mail.Subject = emailData.subject;

                // Needs hmSettings from StartSending; if it is still null, this throws
                // NullReferenceException.
                mail.From = new MailAddress( (string) hmSettings[ "mailFrom" ] );

                mail.Body = (emailData.bodyText != null ? emailData.bodyText : string.Empty);

				// attach the files
				if( alFileNames != null )
				{
                    for (int i = 0; i < alFileNames.Count; i++)
                    {
						String attachment = (String) alFileNames[i];

                        Attachment attFile = new Attachment(attachment);

                        mail.Attachments.Add(attFile);
					}
                }
                string smtpHost = (string)hmSettings["smtpHost"];
                string sPort = (string)hmSettings["smtpPort"];
                // A missing or empty port falls back to 25. Any other value goes through
                // int.Parse, which throws FormatException on text such as "abc".
                int port = sPort != null && sPort.Length > 0 ? int.Parse(sPort) : 25;

                bool authRequired = StringUtils.StringToBool( (string) hmSettings[ "authRequired" ] );
                string authUser = "";
                string authPass = "";

                if (authRequired)
                {
                    // The directory passed to Decrypt depends on whether settings were loaded from
                    // the common or the personal directory.
                    String appDir = ClientSettings.IsLoadedFromCommonDir ? Globals.GetCommonUserDir() : Globals.GetPersonalUserDir();

                    authUser = hmSettings["authUser"] != null ? (string)hmSettings["authUser"] : string.Empty;
                    authUser = authUser.Length > 0 ? CryptoUtils.Decrypt(authUser, appDir) : "";
                    authPass = hmSettings["authPass"] != null ? (string)hmSettings["authPass"] : string.Empty;
                    authPass = authPass.Length > 0 ? CryptoUtils.Decrypt(authPass, appDir) : "";
                }

                using (SmtpClient smtp = new SmtpClient(smtpHost, port))
                {
                    smtp.EnableSsl = StringUtils.StringToBool((string)hmSettings["useSSL"]);

                    // Credentials are attached only when a non-empty user name was decrypted; an
                    // empty password is still sent.
                    if (authRequired && authUser.Length > 0)
                    {
                        smtp.Credentials = new System.Net.NetworkCredential(authUser, authPass);
                    }

                    // Sends synchronously, and failures propagate to the caller. Disposing the
                    // MailMessage also disposes its attachments and releases the attached files.
                    smtp.Send(mail);
                }
            }
		}
	}
}
