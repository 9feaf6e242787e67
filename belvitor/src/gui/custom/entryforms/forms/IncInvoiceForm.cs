/*
 * Edits an incoming invoice and its supplier as a set of named custom data records. InitEntryForm
 * loads the records from the data source into a hashtable keyed by description. It shows each
 * record formatted in its bound control and stores the record in that control's Tag. While the
 * user edits, Enter swaps a field's text to its raw parsed value and Leave reformats it, and
 * leaving the sum or VAT field recomputes the total. TermEntryForm writes every field back through
 * the data source, then clears both the hashtable and the data source reference, so InitEntryForm
 * has to run before it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

namespace belvitor.gui.custom.entryforms.forms
{
    public class IncInvoiceForm : System.Windows.Forms.UserControl, IEntryForm
    {
        #region Components, vars etc.
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.GroupBox gboxInvData;
        private System.Windows.Forms.TextBox txtInvNotes;
        private System.Windows.Forms.TextBox txtInvTotal;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtInvVat;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtInvSum;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox gboxSuppInfo;
        private System.Windows.Forms.TextBox txtSuppStatID;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtSuppTaxID;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtSuppFax;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtSuppPhone;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtSuppContact;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtSuppZip;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtSuppState;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSuppCity;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSuppAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSuppCompany;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbSupplier;
        private System.Windows.Forms.Label lblChooseSupp;
        private System.Windows.Forms.GroupBox gboxInvInfo;
        private belvitor.gui.components.NullableDateTimePicker dtpInvDate;
        private System.Windows.Forms.Label lblInvDate;
        private System.Windows.Forms.TextBox txtInvNo;
        private System.Windows.Forms.Label lblNo;

        /// <summary>
        /// Set by InitEntryForm and used by saveDataValue to persist each record; set to null at
        /// the end of TermEntryForm.
        /// </summary>
        belvitor.gui.ds.IBaseDS dataSrc;

        /// <summary>
        /// Maps each record's cdDescr, such as invoice_no, to its CustomData; built by
        /// InitEntryForm, read when filling and saving fields, emptied and nulled by TermEntryForm.
        /// </summary>
        System.Collections.Hashtable htData;

        #endregion
        #region Construction & desctructors

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IncInvoiceForm));
            this.gboxInvData = new System.Windows.Forms.GroupBox();
            this.txtInvNotes = new System.Windows.Forms.TextBox();
            this.txtInvTotal = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtInvVat = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtInvSum = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.gboxSuppInfo = new System.Windows.Forms.GroupBox();
            this.txtSuppStatID = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSuppTaxID = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtSuppFax = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtSuppPhone = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtSuppContact = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtSuppZip = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtSuppState = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSuppCity = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSuppAddress = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSuppCompany = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbSupplier = new System.Windows.Forms.ComboBox();
            this.lblChooseSupp = new System.Windows.Forms.Label();
            this.gboxInvInfo = new System.Windows.Forms.GroupBox();
            this.dtpInvDate = new belvitor.gui.components.NullableDateTimePicker();
            this.lblInvDate = new System.Windows.Forms.Label();
            this.txtInvNo = new System.Windows.Forms.TextBox();
            this.lblNo = new System.Windows.Forms.Label();
            this.gboxInvData.SuspendLayout();
            this.gboxSuppInfo.SuspendLayout();
            this.gboxInvInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // gboxInvData
            // 
            this.gboxInvData.AccessibleDescription = null;
            this.gboxInvData.AccessibleName = null;
            resources.ApplyResources(this.gboxInvData, "gboxInvData");
            this.gboxInvData.BackgroundImage = null;
            this.gboxInvData.Controls.Add(this.txtInvNotes);
            this.gboxInvData.Controls.Add(this.txtInvTotal);
            this.gboxInvData.Controls.Add(this.label11);
            this.gboxInvData.Controls.Add(this.txtInvVat);
            this.gboxInvData.Controls.Add(this.label10);
            this.gboxInvData.Controls.Add(this.txtInvSum);
            this.gboxInvData.Controls.Add(this.label9);
            this.gboxInvData.Font = null;
            this.gboxInvData.Name = "gboxInvData";
            this.gboxInvData.TabStop = false;
            // 
            // txtInvNotes
            // 
            this.txtInvNotes.AccessibleDescription = null;
            this.txtInvNotes.AccessibleName = null;
            resources.ApplyResources(this.txtInvNotes, "txtInvNotes");
            this.txtInvNotes.BackgroundImage = null;
            this.txtInvNotes.Font = null;
            this.txtInvNotes.Name = "txtInvNotes";
            this.txtInvNotes.Tag = "invoice_descr";
            // 
            // txtInvTotal
            // 
            this.txtInvTotal.AccessibleDescription = null;
            this.txtInvTotal.AccessibleName = null;
            resources.ApplyResources(this.txtInvTotal, "txtInvTotal");
            this.txtInvTotal.BackgroundImage = null;
            this.txtInvTotal.Font = null;
            this.txtInvTotal.Name = "txtInvTotal";
            this.txtInvTotal.Tag = "invoice_total";
            // 
            // label11
            // 
            this.label11.AccessibleDescription = null;
            this.label11.AccessibleName = null;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Font = null;
            this.label11.Name = "label11";
            // 
            // txtInvVat
            // 
            this.txtInvVat.AccessibleDescription = null;
            this.txtInvVat.AccessibleName = null;
            resources.ApplyResources(this.txtInvVat, "txtInvVat");
            this.txtInvVat.BackgroundImage = null;
            this.txtInvVat.Font = null;
            this.txtInvVat.Name = "txtInvVat";
            this.txtInvVat.Tag = "invoice_vat";
            // 
            // label10
            // 
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Font = null;
            this.label10.Name = "label10";
            // 
            // txtInvSum
            // 
            this.txtInvSum.AccessibleDescription = null;
            this.txtInvSum.AccessibleName = null;
            resources.ApplyResources(this.txtInvSum, "txtInvSum");
            this.txtInvSum.BackgroundImage = null;
            this.txtInvSum.Font = null;
            this.txtInvSum.Name = "txtInvSum";
            this.txtInvSum.Tag = "invoice_sum";
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.Name = "label9";
            // 
            // gboxSuppInfo
            // 
            this.gboxSuppInfo.AccessibleDescription = null;
            this.gboxSuppInfo.AccessibleName = null;
            resources.ApplyResources(this.gboxSuppInfo, "gboxSuppInfo");
            this.gboxSuppInfo.BackgroundImage = null;
            this.gboxSuppInfo.Controls.Add(this.txtSuppStatID);
            this.gboxSuppInfo.Controls.Add(this.label13);
            this.gboxSuppInfo.Controls.Add(this.txtSuppTaxID);
            this.gboxSuppInfo.Controls.Add(this.label12);
            this.gboxSuppInfo.Controls.Add(this.txtSuppFax);
            this.gboxSuppInfo.Controls.Add(this.label8);
            this.gboxSuppInfo.Controls.Add(this.txtSuppPhone);
            this.gboxSuppInfo.Controls.Add(this.label7);
            this.gboxSuppInfo.Controls.Add(this.txtSuppContact);
            this.gboxSuppInfo.Controls.Add(this.label6);
            this.gboxSuppInfo.Controls.Add(this.txtSuppZip);
            this.gboxSuppInfo.Controls.Add(this.label5);
            this.gboxSuppInfo.Controls.Add(this.txtSuppState);
            this.gboxSuppInfo.Controls.Add(this.label4);
            this.gboxSuppInfo.Controls.Add(this.txtSuppCity);
            this.gboxSuppInfo.Controls.Add(this.label3);
            this.gboxSuppInfo.Controls.Add(this.txtSuppAddress);
            this.gboxSuppInfo.Controls.Add(this.label2);
            this.gboxSuppInfo.Controls.Add(this.txtSuppCompany);
            this.gboxSuppInfo.Controls.Add(this.label1);
            this.gboxSuppInfo.Controls.Add(this.cmbSupplier);
            this.gboxSuppInfo.Controls.Add(this.lblChooseSupp);
            this.gboxSuppInfo.Font = null;
            this.gboxSuppInfo.Name = "gboxSuppInfo";
            this.gboxSuppInfo.TabStop = false;
            // 
            // txtSuppStatID
            // 
            this.txtSuppStatID.AccessibleDescription = null;
            this.txtSuppStatID.AccessibleName = null;
            resources.ApplyResources(this.txtSuppStatID, "txtSuppStatID");
            this.txtSuppStatID.BackgroundImage = null;
            this.txtSuppStatID.Font = null;
            this.txtSuppStatID.Name = "txtSuppStatID";
            this.txtSuppStatID.Tag = "supplier_statid";
            // 
            // label13
            // 
            this.label13.AccessibleDescription = null;
            this.label13.AccessibleName = null;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Font = null;
            this.label13.Name = "label13";
            // 
            // txtSuppTaxID
            // 
            this.txtSuppTaxID.AccessibleDescription = null;
            this.txtSuppTaxID.AccessibleName = null;
            resources.ApplyResources(this.txtSuppTaxID, "txtSuppTaxID");
            this.txtSuppTaxID.BackgroundImage = null;
            this.txtSuppTaxID.Font = null;
            this.txtSuppTaxID.Name = "txtSuppTaxID";
            this.txtSuppTaxID.Tag = "supplier_taxid";
            // 
            // label12
            // 
            this.label12.AccessibleDescription = null;
            this.label12.AccessibleName = null;
            resources.ApplyResources(this.label12, "label12");
            this.label12.Font = null;
            this.label12.Name = "label12";
            // 
            // txtSuppFax
            // 
            this.txtSuppFax.AccessibleDescription = null;
            this.txtSuppFax.AccessibleName = null;
            resources.ApplyResources(this.txtSuppFax, "txtSuppFax");
            this.txtSuppFax.BackgroundImage = null;
            this.txtSuppFax.Font = null;
            this.txtSuppFax.Name = "txtSuppFax";
            this.txtSuppFax.Tag = "supplier_fax";
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            // 
            // txtSuppPhone
            // 
            this.txtSuppPhone.AccessibleDescription = null;
            this.txtSuppPhone.AccessibleName = null;
            resources.ApplyResources(this.txtSuppPhone, "txtSuppPhone");
            this.txtSuppPhone.BackgroundImage = null;
            this.txtSuppPhone.Font = null;
            this.txtSuppPhone.Name = "txtSuppPhone";
            this.txtSuppPhone.Tag = "supplier_phone";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // txtSuppContact
            // 
            this.txtSuppContact.AccessibleDescription = null;
            this.txtSuppContact.AccessibleName = null;
            resources.ApplyResources(this.txtSuppContact, "txtSuppContact");
            this.txtSuppContact.BackgroundImage = null;
            this.txtSuppContact.Font = null;
            this.txtSuppContact.Name = "txtSuppContact";
            this.txtSuppContact.Tag = "supplier_contact";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // txtSuppZip
            // 
            this.txtSuppZip.AccessibleDescription = null;
            this.txtSuppZip.AccessibleName = null;
            resources.ApplyResources(this.txtSuppZip, "txtSuppZip");
            this.txtSuppZip.BackgroundImage = null;
            this.txtSuppZip.Font = null;
            this.txtSuppZip.Name = "txtSuppZip";
            this.txtSuppZip.Tag = "supplier_zip";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // txtSuppState
            // 
            this.txtSuppState.AccessibleDescription = null;
            this.txtSuppState.AccessibleName = null;
            resources.ApplyResources(this.txtSuppState, "txtSuppState");
            this.txtSuppState.BackgroundImage = null;
            this.txtSuppState.Font = null;
            this.txtSuppState.Name = "txtSuppState";
            this.txtSuppState.Tag = "supplier_state";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // txtSuppCity
            // 
            this.txtSuppCity.AccessibleDescription = null;
            this.txtSuppCity.AccessibleName = null;
            resources.ApplyResources(this.txtSuppCity, "txtSuppCity");
            this.txtSuppCity.BackgroundImage = null;
            this.txtSuppCity.Font = null;
            this.txtSuppCity.Name = "txtSuppCity";
            this.txtSuppCity.Tag = "supplier_city";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // txtSuppAddress
            // 
            this.txtSuppAddress.AccessibleDescription = null;
            this.txtSuppAddress.AccessibleName = null;
            resources.ApplyResources(this.txtSuppAddress, "txtSuppAddress");
            this.txtSuppAddress.BackgroundImage = null;
            this.txtSuppAddress.Font = null;
            this.txtSuppAddress.Name = "txtSuppAddress";
            this.txtSuppAddress.Tag = "supplier_address";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // txtSuppCompany
            // 
            this.txtSuppCompany.AccessibleDescription = null;
            this.txtSuppCompany.AccessibleName = null;
            resources.ApplyResources(this.txtSuppCompany, "txtSuppCompany");
            this.txtSuppCompany.BackgroundImage = null;
            this.txtSuppCompany.Font = null;
            this.txtSuppCompany.Name = "txtSuppCompany";
            this.txtSuppCompany.Tag = "supplier_company";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // cmbSupplier
            // 
            this.cmbSupplier.AccessibleDescription = null;
            this.cmbSupplier.AccessibleName = null;
            resources.ApplyResources(this.cmbSupplier, "cmbSupplier");
            this.cmbSupplier.BackgroundImage = null;
            this.cmbSupplier.Font = null;
            this.cmbSupplier.FormattingEnabled = true;
            this.cmbSupplier.Name = "cmbSupplier";
            // 
            // lblChooseSupp
            // 
            this.lblChooseSupp.AccessibleDescription = null;
            this.lblChooseSupp.AccessibleName = null;
            resources.ApplyResources(this.lblChooseSupp, "lblChooseSupp");
            this.lblChooseSupp.Font = null;
            this.lblChooseSupp.Name = "lblChooseSupp";
            // 
            // gboxInvInfo
            // 
            this.gboxInvInfo.AccessibleDescription = null;
            this.gboxInvInfo.AccessibleName = null;
            resources.ApplyResources(this.gboxInvInfo, "gboxInvInfo");
            this.gboxInvInfo.BackgroundImage = null;
            this.gboxInvInfo.Controls.Add(this.dtpInvDate);
            this.gboxInvInfo.Controls.Add(this.lblInvDate);
            this.gboxInvInfo.Controls.Add(this.txtInvNo);
            this.gboxInvInfo.Controls.Add(this.lblNo);
            this.gboxInvInfo.Font = null;
            this.gboxInvInfo.Name = "gboxInvInfo";
            this.gboxInvInfo.TabStop = false;
            // 
            // dtpInvDate
            // 
            this.dtpInvDate.AccessibleDescription = null;
            this.dtpInvDate.AccessibleName = null;
            resources.ApplyResources(this.dtpInvDate, "dtpInvDate");
            this.dtpInvDate.BackgroundImage = null;
            this.dtpInvDate.CalendarFont = null;
            this.dtpInvDate.CustomFormat = null;
            this.dtpInvDate.Font = null;
            this.dtpInvDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpInvDate.Name = "dtpInvDate";
            this.dtpInvDate.Tag = "invoice_date";
            this.dtpInvDate.Value = new System.DateTime(2006, 10, 6, 16, 54, 7, 625);
            // 
            // lblInvDate
            // 
            this.lblInvDate.AccessibleDescription = null;
            this.lblInvDate.AccessibleName = null;
            resources.ApplyResources(this.lblInvDate, "lblInvDate");
            this.lblInvDate.Font = null;
            this.lblInvDate.Name = "lblInvDate";
            // 
            // txtInvNo
            // 
            this.txtInvNo.AccessibleDescription = null;
            this.txtInvNo.AccessibleName = null;
            resources.ApplyResources(this.txtInvNo, "txtInvNo");
            this.txtInvNo.BackgroundImage = null;
            this.txtInvNo.Font = null;
            this.txtInvNo.Name = "txtInvNo";
            this.txtInvNo.Tag = "invoice_no";
            // 
            // lblNo
            // 
            this.lblNo.AccessibleDescription = null;
            this.lblNo.AccessibleName = null;
            resources.ApplyResources(this.lblNo, "lblNo");
            this.lblNo.Font = null;
            this.lblNo.Name = "lblNo";
            // 
            // IncInvoiceForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.gboxInvData);
            this.Controls.Add(this.gboxSuppInfo);
            this.Controls.Add(this.gboxInvInfo);
            this.Font = null;
            this.Name = "IncInvoiceForm";
            this.gboxInvData.ResumeLayout(false);
            this.gboxInvData.PerformLayout();
            this.gboxSuppInfo.ResumeLayout(false);
            this.gboxSuppInfo.PerformLayout();
            this.gboxInvInfo.ResumeLayout(false);
            this.gboxInvInfo.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public IncInvoiceForm()
        {
            InitializeComponent();

            // Subscribed before InitEntryForm adds its own Leave handler, so on leaving the sum or
            // VAT field the total is computed from the text as typed and the field is reformatted
            // afterwards.
            txtInvSum.Leave += new EventHandler(txtInvSum_Leave);
            txtInvVat.Leave += new EventHandler(txtInvVat_Leave);
        }
        #endregion
        #region IEntryForm Members

        public String GetEntryFormName() {
            return "Incoming Invoice Form";

        }

        public String GetEntryFormShortName() {
            return "IncInvoiceForm";
        }

        public void SetDefaultSettings(Hashtable hmSettings) {
        }

        public Form GetSettingsDialog(belvitor.db.model.EntryFormToCategory data) {
            return null;
        }

        /// <summary>
        /// Any exception while loading is shown through Globals.ShowError rather than thrown, and
        /// the fields after the one that failed keep the values InitializeComponent gave them.
        /// </summary>
        public bool InitEntryForm(belvitor.gui.ds.IBaseDS dataSrc, Hashtable hmSettings)
        {
            this.dataSrc = dataSrc;

            try
            {
                // The cast requires GetDataList to return an ArrayList whose items are all
                // CustomData; anything else throws into the catch below.
                System.Collections.ArrayList dataList = (System.Collections.ArrayList)dataSrc.GetDataList(false);
                
                htData = new System.Collections.Hashtable();
                foreach (belvitor.db.model.CustomData data in dataList) {
                    // Hashtable.Add throws on a second record with the same description, which
                    // stops loading at that point.
                    htData.Add(data.cdDescr, data);
                }

                // Each call looks up a record by name; a name with no record leaves its control
                // untouched and without Enter/Leave handlers, so that field is never reformatted
                // while editing.
                putFormattedValue(txtInvNo, "Text", "invoice_no", true);
                putFormattedValue(dtpInvDate, "Text", "invoice_date", true);
                putFormattedValue(txtInvSum, "Text", "invoice_sum", true);
                putFormattedValue(txtInvVat, "Text", "invoice_vat", true);
                putFormattedValue(txtInvTotal, "Text", "invoice_total", true);
                putFormattedValue(txtInvNotes, "Text", "invoice_notes", true);

                putFormattedValue(txtSuppCompany, "Text", "supplier_company", true);
                putFormattedValue(txtSuppTaxID, "Text", "supplier_tax_id", true);
                putFormattedValue(txtSuppStatID, "Text", "supplier_stat_id", true);
                putFormattedValue(txtSuppAddress, "Text", "supplier_address", true);
                putFormattedValue(txtSuppCity, "Text", "supplier_city", true);
                putFormattedValue(txtSuppState, "Text", "supplier_state", true);
                putFormattedValue(txtSuppZip, "Text", "supplier_zip", true);
                putFormattedValue(txtSuppContact, "Text", "supplier_contact", true);
                putFormattedValue(txtSuppPhone, "Text", "supplier_phone", true);
                putFormattedValue(txtSuppFax, "Text", "supplier_fax", true);
            } 
            catch (Exception ex)
            {
                belvitor.gui.tools.Globals.ShowError(ex);
            }
            
            return true;
        }

        /// <summary>
        /// Saves the sixteen fields in the order listed; if one save throws, the later fields are
        /// not saved, the cursor is reset and the error is shown. The hashtable and data source are
        /// released whether saving succeeded or not.
        /// </summary>
        public void TermEntryForm()
        {
            try {
                Cursor = Cursors.WaitCursor;

                // The three types are resolved once up front: text with a null format, dates with
                // format d and numbers with format C. If any is missing, getCustomDataType throws
                // and no field is saved.
                belvitor.db.model.CustomDataType 
                    textDataType = getCustomDataType('t', null), 
                    dateDataType = getCustomDataType('d', "d"),
                    nDataType = getCustomDataType('n', "C");
                
                saveDataValue("invoice_no", textDataType, txtInvNo.Text);
                // The date is taken from the picker's displayed text, which saveDataValue parses
                // back with the d format.
                saveDataValue("invoice_date", dateDataType, dtpInvDate.Text);
                saveDataValue("invoice_sum", nDataType, txtInvSum.Text);
                saveDataValue("invoice_vat", nDataType, txtInvVat.Text);
                saveDataValue("invoice_total", nDataType, txtInvTotal.Text);
                saveDataValue("invoice_notes", textDataType, txtInvNotes.Text);
                
                saveDataValue("supplier_company", textDataType, txtSuppCompany.Text);
                saveDataValue("supplier_tax_id", textDataType, txtSuppTaxID.Text);
                saveDataValue("supplier_stat_id", textDataType, txtSuppStatID.Text);
                saveDataValue("supplier_address", textDataType, txtSuppAddress.Text);
                saveDataValue("supplier_city", textDataType, txtSuppCity.Text);
                saveDataValue("supplier_state", textDataType, txtSuppState.Text);
                saveDataValue("supplier_zip", textDataType, txtSuppZip.Text);
                saveDataValue("supplier_contact", textDataType, txtSuppContact.Text);
                saveDataValue("supplier_phone", textDataType, txtSuppPhone.Text);
                saveDataValue("supplier_fax", textDataType, txtSuppFax.Text);
                Cursor = Cursors.Default;
            }
            catch (Exception ex) {
                Cursor = Cursors.Default;
                belvitor.gui.tools.Globals.ShowError(ex);
            }

            if (htData != null) {
                htData.Clear();
            }
            htData = null;

            dataSrc = null;
        }
        #endregion

        /// <summary>
        /// Returns the first cached valid type whose generic type and format both match; string ==
        /// compares by value, so a null sFormat matches only a type whose format is null. Throws
        /// when nothing matches.
        /// </summary>
        private belvitor.db.model.CustomDataType getCustomDataType(char chGenType, string sFormat) {
            System.Collections.ArrayList alCustomDataTypes = belvitor.db.dao.CacheDAO.GetValidCustomDataTypes();
            foreach (belvitor.db.model.CustomDataType dataType in alCustomDataTypes) {
                if (
                    dataType.cdtGenType == chGenType 
                    && dataType.cdtFormat == sFormat
                ) {
                    return dataType;
                }
            }
            throw new Exception("No data type found for generic type '" + chGenType + "' and format '" + sFormat + "'");
        }
        /// <summary>
        /// Round-trips the stored string through ParseObject and FormatObject so the control shows
        /// the display form for the record's type rather than the stored form.
        /// </summary>
        private void putFormattedValue(Control control, string sPropName, string sDataName, bool bSetEvents) {
            belvitor.db.model.CustomData supp = 
                (belvitor.db.model.CustomData) htData[sDataName];

            if (supp == null) {
                return;
            }

            belvitor.db.model.CustomDataType dataType = supp.customDataType;

            object value = belvitor.gui.tools.CustomDataUtils.ParseObject(dataType.cdtGenType, dataType.cdtFormat, supp.cdValue);
            string formattedValue = belvitor.gui.tools.CustomDataUtils.FormatObject(dataType.cdtGenType, dataType.cdtFormat, value);

            belvitor.gui.tools.TableUtils.SetPropValue(control, sPropName, formattedValue);
            // The record replaces the designer string in Tag; the two-argument overload and
            // putEditableValue read it back from there.
            control.Tag = supp;

            // Handlers are added on every call, so each InitEntryForm on the same instance adds
            // another Enter/Leave pair per field.
            if (bSetEvents) {
                control.Enter += new EventHandler(control_Enter);
                control.Leave += new EventHandler(control_Leave);
            }
        }

        /// <summary>
        /// Runs on Leave: parses the text the user typed with the record's type and writes back its
        /// formatted form. A parse error is shown, not thrown, and leaves the text as typed.
        /// </summary>
        private void putFormattedValue(Control control, string sPropName)
        {
            try
            {
                belvitor.db.model.CustomData data =
                    (belvitor.db.model.CustomData) control.Tag;

                if (data == null) {
                    return;
                }

                belvitor.db.model.CustomDataType dataType = data.customDataType;

                object value = belvitor.gui.tools.CustomDataUtils.ParseObject(dataType.cdtGenType, dataType.cdtFormat, (string)
                    belvitor.gui.tools.TableUtils.GetPropValue(control, sPropName));
                string formattedValue = belvitor.gui.tools.CustomDataUtils.FormatObject(dataType.cdtGenType, dataType.cdtFormat, value);

                belvitor.gui.tools.TableUtils.SetPropValue(control, sPropName, formattedValue);
            } 
            catch (Exception ex)
            {
                belvitor.gui.tools.Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Runs on Enter: replaces the formatted text with the parsed value's ToString so the user
        /// edits the raw value; a null parse result empties the field.
        /// </summary>
        private void putEditableValue(Control control, string sPropName) {
            try 
            {
                belvitor.db.model.CustomData data = 
                    (belvitor.db.model.CustomData) control.Tag;

                if (data == null) {
                    return;
                }

                belvitor.db.model.CustomDataType dataType = data.customDataType;

                object value = belvitor.gui.tools.CustomDataUtils.ParseObject(dataType.cdtGenType, dataType.cdtFormat, (string)
                    belvitor.gui.tools.TableUtils.GetPropValue(control, sPropName));

                belvitor.gui.tools.TableUtils.SetPropValue(control, sPropName, 
                    (value != null ? value.ToString() : string.Empty));

            }
            catch (Exception ex)
            {
                belvitor.gui.tools.Globals.ShowError(ex);
            }
        }

        private void control_Enter(object sender, EventArgs e)
        {
            putEditableValue((Control)sender, "Text");
        }

        private void control_Leave(object sender, EventArgs e)
        {
            putFormattedValue((Control)sender, "Text");
        }

        private string getDataValue(string sDataName) {
            
            belvitor.db.model.CustomData data = 
                (belvitor.db.model.CustomData) htData[sDataName];

            if (data == null) {
                return "";
            }

            belvitor.db.model.CustomDataType dataType = data.customDataType;

            object value = belvitor.gui.tools.CustomDataUtils.ParseObject(dataType.cdtGenType, dataType.cdtFormat, data.cdValue);

            string formattedValue = belvitor.gui.tools.CustomDataUtils.FormatObject(dataType.cdtGenType, dataType.cdtFormat, value);

            return formattedValue;
        }

        /// <summary>
        /// Updates the existing record's modification stamp, or creates a new valid record stamped
        /// as added by the logged user. Either way its type and description are set again and the
        /// value is stored before SaveData writes it.
        /// </summary>
        private void saveDataValue(string sDataName, belvitor.db.model.CustomDataType dataType, string sFormattedValue)
        {
            belvitor.db.model.CustomData data =
                (belvitor.db.model.CustomData)htData[sDataName];

            if (data != null) {
                data.cdModified = DateTime.Now;
                data.cdModifiedBy = belvitor.gui.tools.Globals.loggedUserID;
            }
            else {
                data = new belvitor.db.model.CustomData();
                data.cdValid = true;
                data.cdAdded = DateTime.Now;
                data.cdAddedBy = belvitor.gui.tools.Globals.loggedUserID;
            }

            data.customDataType = dataType;

            // Parsing here turns the displayed form back into the stored form; text that fails to
            // parse throws out to TermEntryForm and stops the remaining saves.
            object value = belvitor.gui.tools.CustomDataUtils.ParseObject(dataType.cdtGenType, dataType.cdtFormat, sFormattedValue);
            // A null parse result is stored as an empty string.
            string stringValue = (value != null ? value.ToString() : "");

            data.cdDescr = sDataName;
            data.cdValue = stringValue;

            dataSrc.SaveData(data);
        }

        /// <summary>
        /// Sum and VAT are parsed as C-format numbers, an empty field counting as 0.0; for example
        /// 100 and 20 give 120, which is written formatted into the total field. The casts require
        /// ParseObject to return a boxed double, and any failure is shown with the total left as it
        /// was.
        /// </summary>
        private void txtInvSum_Leave(object sender, EventArgs e)
        {
            try {
                double dInvSum =
                    (txtInvSum.Text.Length > 0
                    ? (double)
                        belvitor.gui.tools.CustomDataUtils.ParseObject(belvitor.gui.tools.CDGenTypes.DG_NUMBER, "C", txtInvSum.Text)
                    : 0.0);
                double dInvVat =
                    (txtInvVat.Text.Length > 0
                    ? (double)
                        belvitor.gui.tools.CustomDataUtils.ParseObject(belvitor.gui.tools.CDGenTypes.DG_NUMBER, "C", txtInvVat.Text)
                    : 0.0);

                double dInvTotal = dInvSum + dInvVat;

                // Setting Text directly does not raise the total field's Enter or Leave, so the
                // value here is already in display form.
                txtInvTotal.Text =
                    belvitor.gui.tools.CustomDataUtils.FormatObject(belvitor.gui.tools.CDGenTypes.DG_NUMBER, "C", dInvTotal);
            }
            catch (Exception ex) {
                belvitor.gui.tools.Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Leaving the VAT field recomputes the total exactly as leaving the sum field does.
        /// </summary>
        private void txtInvVat_Leave(object sender, EventArgs e)
        {
            txtInvSum_Leave(sender, e);
        }
    }
}
