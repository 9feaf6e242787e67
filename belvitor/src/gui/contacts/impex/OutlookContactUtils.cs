/*
 * Moves contacts between the default Outlook Contacts folder, reached through Outlook COM interop,
 * and the application's database. GetAllOutlookContacts and GetAllBelviTorContacts build sorted
 * ContactImpexData summaries for a list view, and CoDataToListItem turns each summary into a row.
 * The summaries the user picks are then passed to ImportOutlookContacts or ExportOutlookContacts.
 * Each method that touches Outlook creates the application, logs on to MAPI, and in a finally
 * block logs off and quits Outlook only if no OUTLOOK process existed beforehand. Both directions
 * record the Outlook EntryID on the contact with coExtType "outlook", so later runs update the
 * same record or item instead of adding a new one.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using Outlook;

namespace belvitor.gui.contacts.impex
{
    /// <summary>
    /// Stateless helper: every member is static, and each call opens and closes its own Outlook
    /// session.
    /// </summary>
    class OutlookContactUtils
    {
        internal static List<ContactImpexData> GetAllOutlookContacts()
        {
            List<ContactImpexData> alData = new List<ContactImpexData>();
            // Checked before Outlook is started, so the finally block can tell a user's running
            // Outlook from one started here and leave the user's instance open.
            bool bWasRunning = System.Diagnostics.Process.GetProcessesByName("OUTLOOK").Length > 0;
            
            Outlook.Application oApp = null;
            try
            {
                oApp = new Outlook.Application();
            }
            catch (System.Exception e)
            {
                // Any failure creating the COM object is wrapped with a readable message and keeps
                // the original exception as the inner exception.
                throw new System.Exception("MS Outlook probably not installed!", e);
            }

            NameSpace oNS = oApp.GetNamespace("MAPI");            
            // Uses the default profile, may show the profile dialog, and requests a new session.
            oNS.Logon(null, null, true, true);
          
            try
            {
                MAPIFolder oContacts = oNS.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                // Outlook item collections are 1-based, so the loop runs from 1 through Count
                // inclusive.
                for (int i = 1; i <= oContacts.Items.Count; i++)
                {
                    // The Contacts folder can also hold items that are not ContactItem, such as
                    // distribution lists; the "as" cast gives null for these and they are skipped.
                    ContactItem itemI = oContacts.Items.Item(i) as ContactItem;
                    if (itemI == null)
                    {
                        continue;
                    }

                    ContactImpexData custData = new ContactImpexData();
                    // For Outlook rows, ContactID holds the EntryID, which ImportOutlookContacts
                    // later passes to GetItemFromID.
                    custData.ContactID = itemI.EntryID;
                    custData.CompanyName = itemI.CompanyName;
                    custData.FirstName = itemI.FirstName;
                    custData.LastName = itemI.LastName;
                    custData.Category = itemI.Categories;
                    custData.ExtType = "outlook";
                    custData.ExtID = string.Empty;
                    alData.Add(custData);
                }
                // Sorting uses ContactImpexData's own comparison, so the list shows in a stable
                // order however Outlook enumerates its items.
                alData.Sort();
            }
            catch (System.Exception)
            {
                // Rethrows with the original stack; the catch adds nothing, so the finally block
                // does all the cleanup.
                throw;
            }
            finally
            {
                oNS.Logoff();
                if (!bWasRunning)
                {
                    // Quits only an Outlook this method started, because bWasRunning was false.
                    oApp.Quit();
                }
            }
            return alData;
        }

        /// <summary>
        /// Outlook keeps several categories in one string, split by the locale list separator; this
        /// returns the first one, trimmed. Example: "Customers; VIP" with separator ";" splits into
        /// "Customers" and " VIP" and returns "Customers". It returns null when the input is blank
        /// or no separator is available. A string that starts with the separator gives "", which
        /// the caller treats as no category.
        /// </summary>
        private static string GetFirstContactItemCategory(string sCats)
        {
            if (sCats == null || sCats.Trim().Length == 0)
            {
                return null;
            }
            string sListSep = LangUtils.GetListSeparator();
            if (sListSep == null || sListSep.Length == 0)
            {
                return null;
            }
            // Each character of the separator counts as a delimiter on its own.
            string[] asCats = sCats.Trim().Split(sListSep.ToCharArray());
            if (asCats == null || asCats.Length == 0)
            {
                return null;
            }
            return asCats[0].Trim();
        }

        /// <summary>
        /// Returns the cached category with this name or creates one. Null or empty input gives
        /// null.
        /// </summary>
        private static ContactCategory AddContactCategoryIfNeeded(string sCategory)
        {
            if (sCategory == null || sCategory.Length == 0)
            {
                return null;
            }
            belvitor.db.model.ContactCategory conCat = (belvitor.db.model.ContactCategory)CacheDAO.GetContactCategoryByName(sCategory);
            if (conCat != null)
            {
                return conCat;
            }

            conCat = new belvitor.db.model.ContactCategory();
            // The category column holds at most 50 characters, so longer Outlook category names
            // are cut.
            conCat.ccCategory = GetLimitedString(sCategory, 50);
            conCat.ccValid = true;
            TableUtils.SetUserTimestamp(conCat, "ccAdded", "ccAddedBy", Globals.loggedUserID);
            BaseDAO.SaveData(conCat);
            // Reloads the category cache so the next contact with the same category in this import
            // finds the new row instead of creating another one.
            CacheDAO.InitCaches(CacheLoadType.CONTACT_CATEGORIES);
            return conCat;
        }

        /// <summary>
        /// Copies an Outlook contact into the given database contact, or into a new one when
        /// contact is null, then saves it and returns it. Each text field is cut to its column
        /// limit: 50 for names and emails, 20 for phones and title, 10 for ZIP codes.
        /// </summary>
        internal static belvitor.db.model.Contact ConvertOutlookItemToContact(
            ContactItem coItem, belvitor.db.model.Contact contact, bool bUseCategory)
        {
            if (contact == null)
            {
                contact = new belvitor.db.model.Contact();
            }
            
            contact.coExtType = "outlook";
            // The EntryID stored here is what GetValidContactByExtID matches on a later import,
            // and what ExportOutlookContacts uses to find the existing Outlook item.
            contact.coExtID = coItem.EntryID;

            contact.coCompanyName = GetLimitedString(coItem.CompanyName, 50);
            contact.coFirstName = GetLimitedString(coItem.FirstName, 50);
            contact.coLastName = GetLimitedString(coItem.LastName, 50);
            contact.coTitle = GetLimitedString(coItem.Title,20);
            contact.coMiddleNames = GetLimitedString(coItem.MiddleName, 50);
            contact.coHomePhone = GetLimitedString(coItem.HomeTelephoneNumber, 20);
            contact.coHomeFax = GetLimitedString(coItem.HomeFaxNumber, 20);
            contact.coMobile = GetLimitedString(coItem.MobileTelephoneNumber, 20);
            contact.coHomeEmail = GetLimitedString(coItem.Email2Address, 50);
            contact.coJobTitle = GetLimitedString(coItem.JobTitle, 50);
            contact.coPhone = GetLimitedString(coItem.BusinessTelephoneNumber, 20);
            contact.coFax = GetLimitedString(coItem.BusinessFaxNumber, 20);            
            contact.coEmail = GetLimitedString(coItem.Email1Address, 50);
            // Outlook keeps a multi-line street in one field; the first line goes to Address1 and
            // the rest to Address2.
            contact.coAddress1 = GetAddressPart1(coItem.BusinessAddressStreet);
            contact.coAddress2 = GetAddressPart2(coItem.BusinessAddressStreet);
            contact.coCity = GetLimitedString(coItem.BusinessAddressCity, 50);
            contact.coState = GetLimitedString(coItem.BusinessAddressState, 50);
            contact.coZIP = GetLimitedString(coItem.BusinessAddressPostalCode, 10);

            contact.coHomeAddress1 = GetAddressPart1(coItem.HomeAddressStreet);
            contact.coHomeAddress2 = GetAddressPart2(coItem.HomeAddressStreet);
            contact.coHomeCity = GetLimitedString(coItem.HomeAddressCity, 50);
            contact.coHomeState = GetLimitedString(coItem.HomeAddressState, 50);
            contact.coHomeZIP = GetLimitedString(coItem.HomeAddressPostalCode, 10);

            // An item with neither a first nor a last name, after trimming, is treated as a
            // company contact; all others are personal.
            bool bIsCompany = ((coItem.FirstName == null || coItem.FirstName.Trim().Length == 0) &&
                (coItem.LastName == null || coItem.LastName.Trim().Length == 0));

            contact.contactType = bIsCompany ? 
                CacheDAO.GetCompanyContactType() : CacheDAO.GetPersonalContactType();

            // A parent is looked up only for a person who has a company name and no parent yet, so
            // an existing link is never replaced.
            if (!bIsCompany && contact.parentContact == null && contact.coCompanyName != null && contact.coCompanyName.Length > 0)
            {
                // Try to find parent contact for company we are joining to.
                contact.parentContact = ContactsDAO.GetParentContactByName(contact.coCompanyName);
            }

            // When categories are not used, or the item has no usable first category, the default
            // category is assigned.
            if (bUseCategory)
            {
                string sCategory = GetFirstContactItemCategory(coItem.Categories);
                if (sCategory != null && sCategory.Length > 0)
                {
                    contact.contactCategory = AddContactCategoryIfNeeded(sCategory);
                }
                else
                {
                    contact.contactCategory = CacheDAO.GetDefaultContactCategory();
                }
            }
            else
            {
                contact.contactCategory = CacheDAO.GetDefaultContactCategory();
            }

            // A coID of 0 marks a contact not yet saved, which gets the added stamp and is marked
            // valid; a saved contact gets only the modified stamp.
            if (contact.coID == 0)
            {
                contact.coValid = true;
                contact.coAdded = DateTime.Now;
                contact.coAddedBy = Globals.loggedUserID;
            }
            else
            {
                contact.coModified = DateTime.Now;
                contact.coModifiedBy = Globals.loggedUserID;
            }

            BaseDAO.SaveData(contact);
            return contact;
        }

        /// <summary>
        /// Null becomes an empty string. A limit of zero or less means no cut. Example: "ABCDEFG"
        /// with limit 5 gives "ABCDE".
        /// </summary>
        private static string GetLimitedString(string sData, int iLimit)
        {
            if (sData == null)
            {
                return string.Empty;
            }
            if (iLimit > 0 && sData.Length > iLimit)
            {
                return sData.Substring(0, iLimit);
            }
            return sData;
        }

        /// <summary>
        /// Returns the text before the first line break, looking for '\r' first and then '\n'.
        /// Example: "Main St 1\r\nFloor 2" has '\r' at index 9 and gives "Main St 1". Text with no
        /// break is returned untrimmed, only cut to 50 characters.
        /// </summary>
        private static string GetAddressPart1(string sAddress)
        {
            // part before new line symbol
            sAddress = GetNonNullValue(sAddress);
            int i = sAddress.IndexOf('\r');
            if (i < 0)
            {
                i = sAddress.IndexOf('\n');
            }
            if (i >= 0)
            {
                return GetLimitedString(sAddress.Substring(0, i).Trim(), 50);
            }
            return GetLimitedString(sAddress, 50);
        }

        /// <summary>
        /// Returns everything from the first line break onward, trimmed. In the example above,
        /// Substring(9) is "\r\nFloor 2", which trims to "Floor 2". Only the first break splits the
        /// text, so "a\nb\nc" gives "b\nc". Text with no break gives "".
        /// </summary>
        private static string GetAddressPart2(string sAddress)
        {
            // part after new line symbol
            sAddress = GetNonNullValue(sAddress);
            int i = sAddress.IndexOf('\r');
            if (i < 0)
            {
                i = sAddress.IndexOf('\n');
            }
            if (i >= 0)
            {
                return GetLimitedString(sAddress.Substring(i).Trim(), 50);
            }
            return string.Empty;
        }

        /// <summary>
        /// Imports the selected Outlook contacts and returns the ones saved. An empty or null list
        /// returns before Outlook is started.
        /// </summary>
        internal static List<belvitor.db.model.Contact> ImportOutlookContacts(List<ContactImpexData> alImpexContacts, ProgressBar pBar, bool bUseCategory)
        {
            List<belvitor.db.model.Contact> alRetVal = new List<belvitor.db.model.Contact>();
            bool bWasRunning = System.Diagnostics.Process.GetProcessesByName("OUTLOOK").Length > 0;

            if (alImpexContacts == null || alImpexContacts.Count == 0)
            {
                return alRetVal;
            }

            Outlook.Application oApp = null;
            try
            {
                oApp = new Outlook.Application();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("MS Outlook probably not installed!", e);
            }

            NameSpace oNS = oApp.GetNamespace("MAPI");            
            oNS.Logon(null, null, true, true);
          
            try
            {
                MAPIFolder oContacts = oNS.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                if (pBar != null)
                {
                    // The progress bar counts one step per selected contact, failed ones included.
                    pBar.Maximum = alImpexContacts.Count;
                    pBar.Value = 0;
                }

                int iCounter = 0;
                foreach (ContactImpexData custData in alImpexContacts)
                {
                    try
                    {
                        // Looks up the item by its EntryID in the store of the default Contacts
                        // folder. If the item is not a ContactItem, the cast throws, and the
                        // per-contact catch below handles it.
                        ContactItem coItem = (ContactItem)oNS.GetItemFromID(custData.ContactID, oContacts.StoreID);
                        if (coItem == null)
                        {
                            throw new System.Exception("Contact '" + custData.ToString() + "' not found in Outlook contacts. EntryID: " + custData.ContactID);
                        }
                        // Reusing the valid contact that already has this EntryID makes a
                        // re-import update that row; a null result makes
                        // ConvertOutlookItemToContact create a new contact.
                        belvitor.db.model.Contact contact = (belvitor.db.model.Contact)ContactsDAO.GetValidContactByExtID("outlook", custData.ContactID);
                        contact = ConvertOutlookItemToContact(coItem, contact, bUseCategory);
                        alRetVal.Add(contact);
                    }
                    catch (System.Exception ex)
                    {
                        // A failing contact is reported and the loop goes on, so the returned list
                        // holds only the contacts that were saved.
                        Globals.ShowError("Error importing contact: " + custData.ToString(), ex);
                    }

                    iCounter++;
                    if (pBar != null)
                    {
                        pBar.Value = iCounter;
                        // The loop runs on the UI thread, so DoEvents lets the progress bar
                        // repaint between contacts.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                oNS.Logoff();
                if (!bWasRunning)
                {
                    oApp.Quit();
                }
            }
            return alRetVal;
        }

        /// <summary>
        /// Builds summaries of all valid database contacts. Here ContactID is the database coID as
        /// text, which ExportOutlookContacts parses back with long.Parse.
        /// </summary>
        internal static List<ContactImpexData> GetAllBelviTorContacts()
        {
            List<ContactImpexData> alData = new List<ContactImpexData>();
            ArrayList alContacts = ContactsDAO.GetValidContacts();
            foreach (belvitor.db.model.Contact contact in alContacts)
            {
                ContactImpexData custData = new ContactImpexData();
                custData.ContactID = contact.coID.ToString();
                custData.CompanyName = contact.coCompanyName;
                custData.FirstName = contact.coFirstName;
                custData.LastName = contact.coLastName;
                // A contact with no category shows an empty string.
                custData.Category = contact.contactCategory != null ? contact.contactCategory.ccCategory : string.Empty;
                custData.ExtType = contact.coExtType;
                custData.ExtID = contact.coExtID;
                alData.Add(custData);
            }
            alData.Sort();
            return alData;
        }

        /// <summary>
        /// Writes a database contact into an Outlook item and saves it; nulls are written as empty
        /// strings. bNewItem controls which fields may be overwritten.
        /// </summary>
        internal static void ConvertContactToOutlookItem(belvitor.db.model.Contact contact, ContactItem coItem, bool bNewItem)
        {
            coItem.CompanyName = GetNonNullValue(contact.coCompanyName);
            coItem.FirstName = GetNonNullValue(contact.coFirstName);
            coItem.LastName = GetNonNullValue(contact.coLastName);
            coItem.Title = GetNonNullValue(contact.coTitle);
            coItem.MiddleName = GetNonNullValue(contact.coMiddleNames);
            coItem.HomeTelephoneNumber = GetNonNullValue(contact.coHomePhone);
            coItem.HomeFaxNumber = GetNonNullValue(contact.coHomeFax);
            coItem.Email2Address = GetNonNullValue(contact.coHomeEmail);
            coItem.MobileTelephoneNumber = GetNonNullValue(contact.coMobile);
            coItem.JobTitle = GetNonNullValue(contact.coJobTitle);
            coItem.BusinessTelephoneNumber = GetNonNullValue(contact.coPhone);
            coItem.BusinessFaxNumber = GetNonNullValue(contact.coFax);
            coItem.Email1Address = GetNonNullValue(contact.coEmail);
            // For an existing item, the business address is rewritten only if the item already has
            // one, so export never adds an address block the Outlook item lacked.
            if (bNewItem || (coItem.BusinessAddress != null && coItem.BusinessAddress.Length > 0))
            {
                // Joins the two address lines with "\r\n", which undoes the split in
                // GetAddressPart1 and GetAddressPart2. Example: "Main St 1" and "Floor 2" give
                // "Main St 1\r\nFloor 2"; an empty Address2 adds no break.
                coItem.BusinessAddressStreet = GetNonNullValue(contact.coAddress1) +
                    (GetNonNullValue(contact.coAddress2).Length > 0 ? "\r\n" + contact.coAddress2 : string.Empty);
                coItem.BusinessAddressCity = GetNonNullValue(contact.coCity);
                coItem.BusinessAddressState = GetNonNullValue(contact.coState);
                coItem.BusinessAddressPostalCode = GetNonNullValue(contact.coZIP);
            }
            if (bNewItem || (coItem.HomeAddress != null && coItem.HomeAddress.Length > 0))
            {
                coItem.HomeAddressStreet = GetNonNullValue(contact.coHomeAddress1) +
                    (GetNonNullValue(contact.coHomeAddress2).Length > 0 ? "\r\n" + contact.coHomeAddress2 : string.Empty);
                coItem.HomeAddressCity = GetNonNullValue(contact.coHomeCity);
                coItem.HomeAddressState = GetNonNullValue(contact.coHomeState);
                coItem.HomeAddressPostalCode = GetNonNullValue(contact.coHomeZIP);
            }
            // Categories are set only on new items, so existing Outlook categories are kept.
            if (bNewItem)
            {
                coItem.Categories = contact.contactCategory != null ? contact.contactCategory.ccCategory : string.Empty;
            }
            // EntryID is read only after Save, which assigns it to a new item.
            coItem.Save();
            // Only new items need the link stored; an existing item was found through this same
            // EntryID.
            if (bNewItem)
            {
                contact.coExtType = "outlook";
                contact.coExtID = coItem.EntryID;
                BaseDAO.SaveData(contact);
            }
        }

        private static string GetNonNullValue(string sValue)
        {
            if (sValue == null)
            {
                return string.Empty;
            }
            return sValue;
        }

        /// <summary>
        /// Exports the selected database contacts, updating the linked Outlook item when it can be
        /// found and creating one otherwise. Returns the contacts written.
        /// </summary>
        internal static List<belvitor.db.model.Contact> ExportOutlookContacts(List<ContactImpexData> alImpexContacts, ProgressBar pBar)
        {
            List<belvitor.db.model.Contact> alRetVal = new List<belvitor.db.model.Contact>();
            bool bWasRunning = System.Diagnostics.Process.GetProcessesByName("OUTLOOK").Length > 0;

            if (alImpexContacts == null || alImpexContacts.Count == 0)
            {
                return alRetVal;
            }

            Outlook.Application oApp = null;
            try
            {
                oApp = new Outlook.Application();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("MS Outlook probably not installed!", e);
            }

            NameSpace oNS = oApp.GetNamespace("MAPI");            
            oNS.Logon(null, null, true, true);
          
            try
            {
                MAPIFolder oContacts = oNS.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                if (pBar != null)
                {
                    pBar.Maximum = alImpexContacts.Count;
                    pBar.Value = 0;
                }

                int iCounter = 0;
                foreach (ContactImpexData custData in alImpexContacts)
                {
                    try
                    {
                        belvitor.db.model.Contact contact = 
                            (belvitor.db.model.Contact)BaseDAO.GetDataByID(typeof(belvitor.db.model.Contact), long.Parse(custData.ContactID));
                        if (contact == null)
                        {
                            throw new System.Exception("Cannot find contact with ID: " + custData.ContactID);
                        }
                        
                        ContactItem coItem = null;
                        bool bNewItem = false;
                        //
                        // if contact already has been exported/imported, se we try to modify same item
                       // to avoid creating duplicates...
                        //
                        if (contact.coExtType != null && contact.coExtType == "outlook" &&
                            contact.coExtID != null && contact.coExtID.Length > 0)
                        {
                            try
                            {
                                // If the linked item cannot be opened, for example because it was
                                // deleted in Outlook, the error is only logged and coItem stays
                                // null, so a new item is created below.
                                coItem = (ContactItem)oNS.GetItemFromID(contact.coExtID, oContacts.StoreID);
                            }
                            catch (System.Exception ex)
                            {
                                Globals.LogError(ex);
                            }
                       }
                        if (coItem == null)
                        {
                            // A freshly created item is unsaved and has no EntryID until
                            // ConvertContactToOutlookItem saves it.
                            coItem = (ContactItem)oApp.CreateItem(OlItems.olContactItem);
                            bNewItem = true;
                            if (coItem == null)
                            {
                                throw new System.Exception("Couldn't create outlook item for contact: " + contact.ToString());
                            }
                        }

                        ConvertContactToOutlookItem(contact, coItem, bNewItem);
                        alRetVal.Add(contact);
                    }
                    catch (System.Exception ex)
                    {
                        // As in import, a failing contact is reported and skipped, so it is not in
                        // the returned list.
                        Globals.ShowError("Error exporting contact: " + custData.ToString(), ex);
                    }

                    iCounter++;
                    if (pBar != null)
                    {
                        pBar.Value = iCounter;
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                oNS.Logoff();
                if (!bWasRunning)
                {
                    oApp.Quit();
                }
            }
            return alRetVal;
        }

        /// <summary>
        /// Builds a list view row with columns first name, last name, company, ID and category. The
        /// icon key depends on IsCompany, and Tag keeps the summary so the selection can be read
        /// back.
        /// </summary>
        internal static ListViewItem CoDataToListItem(ContactImpexData coData)
        {
            ListViewItem lvItem = new ListViewItem(new string[]{
                coData.FirstName, coData.LastName, 
                coData.CompanyName, coData.ContactID, coData.Category});
            lvItem.ImageKey = coData.IsCompany ? "company" : "contact";
            lvItem.Tag = coData;
            return lvItem;
        }
    }
}
