/*
 * Lets the user define, change or remove how an appointment repeats, working on an
 * `AppointmentRecurrence` object that is either passed in or built from the appointment's own
 * start and end. On load, every tab's controls are filled: first with values derived from the
 * start date, then with the stored values of the saved pattern type, which also picks the visible
 * tab. While the dialog is open, editing a field selects the radio option that field belongs to.
 * OK runs `SaveData`, which turns the selected tab and the range controls back into the recurrence
 * and attaches it to the appointment. Remove soft-deletes a stored recurrence and detaches it. Two
 * flags, exposed as properties, tell the caller whether anything changed and how the dialog
 * closed.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.appointments {
	internal class AppointRecurrenceDialog : Form {
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gboxAppointTime;
		private System.Windows.Forms.Label lblStartTime;
		private System.Windows.Forms.DateTimePicker dtpEndTime;
		private System.Windows.Forms.Label lblEndTime;
		private System.Windows.Forms.DateTimePicker dtpStartTime;
		private System.Windows.Forms.TabControl tabRecurrence;
		private System.Windows.Forms.TabPage tabDaily;
		private System.Windows.Forms.TabPage tabWeekly;
		private System.Windows.Forms.GroupBox gboxRecurrence;
		private System.Windows.Forms.TabPage tabMonthly;
		private System.Windows.Forms.TabPage tabYearly;
		private System.Windows.Forms.GroupBox gboxRange;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.DateTimePicker dtpEndDate;
		private System.Windows.Forms.TextBox txtOcurrences;
		private System.Windows.Forms.RadioButton rbEndDate;
		private System.Windows.Forms.RadioButton rbEndCount;
		private System.Windows.Forms.RadioButton rbEndNone;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dtpStartDate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton rbEveryWeekday;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtDayNum;
		private System.Windows.Forms.RadioButton rbEveryDay;
		private System.Windows.Forms.CheckBox cbMonday;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtWeekNum;
		private System.Windows.Forms.CheckBox cbSunday;
		private System.Windows.Forms.CheckBox cbSaturday;
		private System.Windows.Forms.CheckBox cbFriday;
		private System.Windows.Forms.CheckBox cbThursday;
		private System.Windows.Forms.CheckBox cbWednesday;
		private System.Windows.Forms.CheckBox cbTuesday;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtMonthDay;
		private System.Windows.Forms.RadioButton rbEveryMonthDay;
		private System.Windows.Forms.RadioButton rbEveryYearMonth;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtMonthNum2;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox cmbMonthWeekday;
		private System.Windows.Forms.ComboBox cmbMonthWeekNth;
		private System.Windows.Forms.RadioButton rbEveryMonthWeekday;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtMonthNum1;
		private System.Windows.Forms.ComboBox cmbYearMonth2;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cmbYearWeekday;
		private System.Windows.Forms.ComboBox cmbYearWeekNth;
		private System.Windows.Forms.RadioButton rbEveryYearWeekDay;
		private System.Windows.Forms.ComboBox cmbYearMonth1;
		private System.Windows.Forms.TextBox txtYearMonthDay;
		private System.Windows.Forms.Label label11;

		/// <summary>
		/// Set by `SaveData` and by Remove, so the caller knows the appointment's recurrence was
		/// replaced or cleared.
		/// </summary>
		private bool bRecurrenceChanged = false;
		/// <summary>
		/// True after a successful OK or Remove; Cancel resets it to false, and a failed OK leaves
		/// it unchanged.
		/// </summary>
		private bool bClosedWithOk = false;
		private Appointment appoint = null;
		/// <summary>
		/// Re-entrancy guard: while true, every change handler returns at once, so values set from
		/// code (in Load and in the start-time handler) do not flip radio buttons or move the end
		/// time.
		/// </summary>
		private bool bOwnAction = false;
		/// <summary>
		/// The object being edited; when the caller passes one in, that same instance is changed in
		/// place by `SaveData` and Remove.
		/// </summary>
		private AppointmentRecurrence recurrence;

		/// <summary>
		/// With no recurrence given, builds a default: weekly, interval 1, on the weekday of the
		/// appointment's start, with start date and times split from the appointment. So an
		/// appointment starting on a Wednesday at 14:30 becomes "every week on Wednesday" starting
		/// at 14:30. `appoint` is read here and written in `SaveData` and Remove, so it must not be
		/// null.
		/// </summary>
		internal AppointRecurrenceDialog(AppointmentRecurrence recurrence, Appointment appoint) {
			this.recurrence = recurrence;
			this.appoint = appoint;

			if (recurrence == null) {
				this.recurrence = new AppointmentRecurrence();
				this.recurrence.arType = (int)RecurrenceType.Weekly;
				this.recurrence.arInterval = 1;
				this.recurrence.arDayOfWeekMask = (int)AppointUtils.GetRecurDayOfWeekFromDate(appoint.apStartTime);
				this.recurrence.arStartDate = DateUtils.GetDatePart(appoint.apStartTime);
				this.recurrence.arStartTime = DateUtils.GetTimePart(appoint.apStartTime);
				this.recurrence.arEndTime = DateUtils.GetTimePart(appoint.apEndTime);
			}

			InitializeComponent();

			// Must come after `InitializeComponent`, which sets `Icon` to null as its last form
			// property; in the other order the icon would be lost.
			this.Icon = ResUtils.GetApplicationIcon();
			// The controls are filled in the Load handler, when the form is first shown, not in
			// the constructor.
			this.Load += new EventHandler(AppointRecurrenceDialog_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppointRecurrenceDialog_FormClosing);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout, with texts and positions taken from the form's resources. The weekday
		/// combos hold ten entries, mapped to day masks through `AppointUtils`; the nth combos hold
		/// five; the month combos hold twelve, where index plus one is the month number. Each
		/// pattern field's change event is wired to a handler that selects its radio option. The
		/// two time pickers show a check box, and "unchecked" is read as "no time of day".
		/// `btnCancel` has `DialogResult.Cancel` and is the form's `CancelButton`, so Escape closes
		/// the dialog.
		/// </summary>
		private void InitializeComponent() { 
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointRecurrenceDialog));
			this.gboxAppointTime = new System.Windows.Forms.GroupBox();
			this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
			this.lblEndTime = new System.Windows.Forms.Label();
			this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
			this.lblStartTime = new System.Windows.Forms.Label();
			this.tabRecurrence = new System.Windows.Forms.TabControl();
			this.tabDaily = new System.Windows.Forms.TabPage();
			this.rbEveryWeekday = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.txtDayNum = new System.Windows.Forms.TextBox();
			this.rbEveryDay = new System.Windows.Forms.RadioButton();
			this.tabWeekly = new System.Windows.Forms.TabPage();
			this.cbSunday = new System.Windows.Forms.CheckBox();
			this.cbSaturday = new System.Windows.Forms.CheckBox();
			this.cbFriday = new System.Windows.Forms.CheckBox();
			this.cbThursday = new System.Windows.Forms.CheckBox();
			this.cbWednesday = new System.Windows.Forms.CheckBox();
			this.cbTuesday = new System.Windows.Forms.CheckBox();
			this.cbMonday = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtWeekNum = new System.Windows.Forms.TextBox();
			this.tabMonthly = new System.Windows.Forms.TabPage();
			this.label8 = new System.Windows.Forms.Label();
			this.txtMonthNum2 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cmbMonthWeekday = new System.Windows.Forms.ComboBox();
			this.cmbMonthWeekNth = new System.Windows.Forms.ComboBox();
			this.rbEveryMonthWeekday = new System.Windows.Forms.RadioButton();
			this.label7 = new System.Windows.Forms.Label();
			this.txtMonthNum1 = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtMonthDay = new System.Windows.Forms.TextBox();
			this.rbEveryMonthDay = new System.Windows.Forms.RadioButton();
			this.tabYearly = new System.Windows.Forms.TabPage();
			this.label11 = new System.Windows.Forms.Label();
			this.cmbYearMonth2 = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.cmbYearWeekday = new System.Windows.Forms.ComboBox();
			this.cmbYearWeekNth = new System.Windows.Forms.ComboBox();
			this.rbEveryYearWeekDay = new System.Windows.Forms.RadioButton();
			this.cmbYearMonth1 = new System.Windows.Forms.ComboBox();
			this.txtYearMonthDay = new System.Windows.Forms.TextBox();
			this.rbEveryYearMonth = new System.Windows.Forms.RadioButton();
			this.gboxRecurrence = new System.Windows.Forms.GroupBox();
			this.gboxRange = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
			this.txtOcurrences = new System.Windows.Forms.TextBox();
			this.rbEndDate = new System.Windows.Forms.RadioButton();
			this.rbEndCount = new System.Windows.Forms.RadioButton();
			this.rbEndNone = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.gboxAppointTime.SuspendLayout();
			this.tabRecurrence.SuspendLayout();
			this.tabDaily.SuspendLayout();
			this.tabWeekly.SuspendLayout();
			this.tabMonthly.SuspendLayout();
			this.tabYearly.SuspendLayout();
			this.gboxRecurrence.SuspendLayout();
			this.gboxRange.SuspendLayout();
			this.SuspendLayout();
			// 
			// gboxAppointTime
			// 
			resources.ApplyResources(this.gboxAppointTime, "gboxAppointTime");
			this.gboxAppointTime.Controls.Add(this.dtpEndTime);
			this.gboxAppointTime.Controls.Add(this.lblEndTime);
			this.gboxAppointTime.Controls.Add(this.dtpStartTime);
			this.gboxAppointTime.Controls.Add(this.lblStartTime);
			this.gboxAppointTime.Name = "gboxAppointTime";
			this.gboxAppointTime.TabStop = false;
			// 
			// dtpEndTime
			// 
			resources.ApplyResources(this.dtpEndTime, "dtpEndTime");
			this.dtpEndTime.Checked = false;
			this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEndTime.Name = "dtpEndTime";
			this.dtpEndTime.ShowCheckBox = true;
			this.dtpEndTime.ShowUpDown = true;
			// 
			// lblEndTime
			// 
			resources.ApplyResources(this.lblEndTime, "lblEndTime");
			this.lblEndTime.Name = "lblEndTime";
			// 
			// dtpStartTime
			// 
			resources.ApplyResources(this.dtpStartTime, "dtpStartTime");
			this.dtpStartTime.Checked = false;
			this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpStartTime.Name = "dtpStartTime";
			this.dtpStartTime.ShowCheckBox = true;
			this.dtpStartTime.ShowUpDown = true;
			this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpStartTime_ValueChanged);
			// 
			// lblStartTime
			// 
			resources.ApplyResources(this.lblStartTime, "lblStartTime");
			this.lblStartTime.Name = "lblStartTime";
			// 
			// tabRecurrence
			// 
			resources.ApplyResources(this.tabRecurrence, "tabRecurrence");
			this.tabRecurrence.Controls.Add(this.tabDaily);
			this.tabRecurrence.Controls.Add(this.tabWeekly);
			this.tabRecurrence.Controls.Add(this.tabMonthly);
			this.tabRecurrence.Controls.Add(this.tabYearly);
			this.tabRecurrence.Multiline = true;
			this.tabRecurrence.Name = "tabRecurrence";
			this.tabRecurrence.SelectedIndex = 0;
			// 
			// tabDaily
			// 
			resources.ApplyResources(this.tabDaily, "tabDaily");
			this.tabDaily.Controls.Add(this.rbEveryWeekday);
			this.tabDaily.Controls.Add(this.label3);
			this.tabDaily.Controls.Add(this.txtDayNum);
			this.tabDaily.Controls.Add(this.rbEveryDay);
			this.tabDaily.Name = "tabDaily";
			this.tabDaily.UseVisualStyleBackColor = true;
			// 
			// rbEveryWeekday
			// 
			resources.ApplyResources(this.rbEveryWeekday, "rbEveryWeekday");
			this.rbEveryWeekday.Name = "rbEveryWeekday";
			this.rbEveryWeekday.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// txtDayNum
			// 
			resources.ApplyResources(this.txtDayNum, "txtDayNum");
			this.txtDayNum.Name = "txtDayNum";
			this.txtDayNum.TextChanged += new System.EventHandler(this.txtDayNum_TextChanged);
			// 
			// rbEveryDay
			// 
			resources.ApplyResources(this.rbEveryDay, "rbEveryDay");
			this.rbEveryDay.Checked = true;
			this.rbEveryDay.Name = "rbEveryDay";
			this.rbEveryDay.TabStop = true;
			this.rbEveryDay.UseVisualStyleBackColor = true;
			// 
			// tabWeekly
			// 
			resources.ApplyResources(this.tabWeekly, "tabWeekly");
			this.tabWeekly.Controls.Add(this.cbSunday);
			this.tabWeekly.Controls.Add(this.cbSaturday);
			this.tabWeekly.Controls.Add(this.cbFriday);
			this.tabWeekly.Controls.Add(this.cbThursday);
			this.tabWeekly.Controls.Add(this.cbWednesday);
			this.tabWeekly.Controls.Add(this.cbTuesday);
			this.tabWeekly.Controls.Add(this.cbMonday);
			this.tabWeekly.Controls.Add(this.label5);
			this.tabWeekly.Controls.Add(this.label4);
			this.tabWeekly.Controls.Add(this.txtWeekNum);
			this.tabWeekly.Name = "tabWeekly";
			this.tabWeekly.UseVisualStyleBackColor = true;
			// 
			// cbSunday
			// 
			resources.ApplyResources(this.cbSunday, "cbSunday");
			this.cbSunday.Name = "cbSunday";
			this.cbSunday.UseVisualStyleBackColor = true;
			// 
			// cbSaturday
			// 
			resources.ApplyResources(this.cbSaturday, "cbSaturday");
			this.cbSaturday.Name = "cbSaturday";
			this.cbSaturday.UseVisualStyleBackColor = true;
			// 
			// cbFriday
			// 
			resources.ApplyResources(this.cbFriday, "cbFriday");
			this.cbFriday.Name = "cbFriday";
			this.cbFriday.UseVisualStyleBackColor = true;
			// 
			// cbThursday
			// 
			resources.ApplyResources(this.cbThursday, "cbThursday");
			this.cbThursday.Name = "cbThursday";
			this.cbThursday.UseVisualStyleBackColor = true;
			// 
			// cbWednesday
			// 
			resources.ApplyResources(this.cbWednesday, "cbWednesday");
			this.cbWednesday.Name = "cbWednesday";
			this.cbWednesday.UseVisualStyleBackColor = true;
			// 
			// cbTuesday
			// 
			resources.ApplyResources(this.cbTuesday, "cbTuesday");
			this.cbTuesday.Name = "cbTuesday";
			this.cbTuesday.UseVisualStyleBackColor = true;
			// 
			// cbMonday
			// 
			resources.ApplyResources(this.cbMonday, "cbMonday");
			this.cbMonday.Name = "cbMonday";
			this.cbMonday.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// txtWeekNum
			// 
			resources.ApplyResources(this.txtWeekNum, "txtWeekNum");
			this.txtWeekNum.Name = "txtWeekNum";
			// 
			// tabMonthly
			// 
			resources.ApplyResources(this.tabMonthly, "tabMonthly");
			this.tabMonthly.Controls.Add(this.label8);
			this.tabMonthly.Controls.Add(this.txtMonthNum2);
			this.tabMonthly.Controls.Add(this.label9);
			this.tabMonthly.Controls.Add(this.cmbMonthWeekday);
			this.tabMonthly.Controls.Add(this.cmbMonthWeekNth);
			this.tabMonthly.Controls.Add(this.rbEveryMonthWeekday);
			this.tabMonthly.Controls.Add(this.label7);
			this.tabMonthly.Controls.Add(this.txtMonthNum1);
			this.tabMonthly.Controls.Add(this.label6);
			this.tabMonthly.Controls.Add(this.txtMonthDay);
			this.tabMonthly.Controls.Add(this.rbEveryMonthDay);
			this.tabMonthly.Name = "tabMonthly";
			this.tabMonthly.UseVisualStyleBackColor = true;
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// txtMonthNum2
			// 
			resources.ApplyResources(this.txtMonthNum2, "txtMonthNum2");
			this.txtMonthNum2.Name = "txtMonthNum2";
			this.txtMonthNum2.TextChanged += new System.EventHandler(this.txtMonthNum2_TextChanged);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// cmbMonthWeekday
			// 
			resources.ApplyResources(this.cmbMonthWeekday, "cmbMonthWeekday");
			this.cmbMonthWeekday.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMonthWeekday.FormattingEnabled = true;
            this.cmbMonthWeekday.Items.AddRange(new object[] {
            resources.GetString("cmbMonthWeekday.Items"),
            resources.GetString("cmbMonthWeekday.Items1"),
            resources.GetString("cmbMonthWeekday.Items2"),
            resources.GetString("cmbMonthWeekday.Items3"),
            resources.GetString("cmbMonthWeekday.Items4"),
            resources.GetString("cmbMonthWeekday.Items5"),
            resources.GetString("cmbMonthWeekday.Items6"),
            resources.GetString("cmbMonthWeekday.Items7"),
            resources.GetString("cmbMonthWeekday.Items8"),
            resources.GetString("cmbMonthWeekday.Items9")});
			this.cmbMonthWeekday.Name = "cmbMonthWeekday";
			this.cmbMonthWeekday.SelectedIndexChanged += new System.EventHandler(this.cmbMonthWeekday_SelectedIndexChanged);
			// 
			// cmbMonthWeekNth
			// 
			resources.ApplyResources(this.cmbMonthWeekNth, "cmbMonthWeekNth");
			this.cmbMonthWeekNth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMonthWeekNth.FormattingEnabled = true;
            this.cmbMonthWeekNth.Items.AddRange(new object[] {
            resources.GetString("cmbMonthWeekNth.Items"),
            resources.GetString("cmbMonthWeekNth.Items1"),
            resources.GetString("cmbMonthWeekNth.Items2"),
            resources.GetString("cmbMonthWeekNth.Items3"),
            resources.GetString("cmbMonthWeekNth.Items4")});
			this.cmbMonthWeekNth.Name = "cmbMonthWeekNth";
			this.cmbMonthWeekNth.SelectedIndexChanged += new System.EventHandler(this.cmbMonthWeekNth_SelectedIndexChanged);
			// 
			// rbEveryMonthWeekday
			// 
			resources.ApplyResources(this.rbEveryMonthWeekday, "rbEveryMonthWeekday");
			this.rbEveryMonthWeekday.Name = "rbEveryMonthWeekday";
			this.rbEveryMonthWeekday.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// txtMonthNum1
			// 
			resources.ApplyResources(this.txtMonthNum1, "txtMonthNum1");
			this.txtMonthNum1.Name = "txtMonthNum1";
			this.txtMonthNum1.TextChanged += new System.EventHandler(this.txtMonthNum1_TextChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// txtMonthDay
			// 
			resources.ApplyResources(this.txtMonthDay, "txtMonthDay");
			this.txtMonthDay.Name = "txtMonthDay";
			this.txtMonthDay.TextChanged += new System.EventHandler(this.txtMonthDay_TextChanged);
			// 
			// rbEveryMonthDay
			// 
			resources.ApplyResources(this.rbEveryMonthDay, "rbEveryMonthDay");
			this.rbEveryMonthDay.Checked = true;
			this.rbEveryMonthDay.Name = "rbEveryMonthDay";
			this.rbEveryMonthDay.TabStop = true;
			this.rbEveryMonthDay.UseVisualStyleBackColor = true;
			// 
			// tabYearly
			// 
			resources.ApplyResources(this.tabYearly, "tabYearly");
			this.tabYearly.Controls.Add(this.label11);
			this.tabYearly.Controls.Add(this.cmbYearMonth2);
			this.tabYearly.Controls.Add(this.label10);
			this.tabYearly.Controls.Add(this.cmbYearWeekday);
			this.tabYearly.Controls.Add(this.cmbYearWeekNth);
			this.tabYearly.Controls.Add(this.rbEveryYearWeekDay);
			this.tabYearly.Controls.Add(this.cmbYearMonth1);
			this.tabYearly.Controls.Add(this.txtYearMonthDay);
			this.tabYearly.Controls.Add(this.rbEveryYearMonth);
			this.tabYearly.Name = "tabYearly";
			this.tabYearly.UseVisualStyleBackColor = true;
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// cmbYearMonth2
			// 
			resources.ApplyResources(this.cmbYearMonth2, "cmbYearMonth2");
			this.cmbYearMonth2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbYearMonth2.FormattingEnabled = true;
            this.cmbYearMonth2.Items.AddRange(new object[] {
            resources.GetString("cmbYearMonth2.Items"),
            resources.GetString("cmbYearMonth2.Items1"),
            resources.GetString("cmbYearMonth2.Items2"),
            resources.GetString("cmbYearMonth2.Items3"),
            resources.GetString("cmbYearMonth2.Items4"),
            resources.GetString("cmbYearMonth2.Items5"),
            resources.GetString("cmbYearMonth2.Items6"),
            resources.GetString("cmbYearMonth2.Items7"),
            resources.GetString("cmbYearMonth2.Items8"),
            resources.GetString("cmbYearMonth2.Items9"),
            resources.GetString("cmbYearMonth2.Items10"),
            resources.GetString("cmbYearMonth2.Items11")});
			this.cmbYearMonth2.Name = "cmbYearMonth2";
			this.cmbYearMonth2.SelectedIndexChanged += new System.EventHandler(this.cmbYearMonth2_SelectedIndexChanged);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// cmbYearWeekday
			// 
			resources.ApplyResources(this.cmbYearWeekday, "cmbYearWeekday");
			this.cmbYearWeekday.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbYearWeekday.FormattingEnabled = true;
            this.cmbYearWeekday.Items.AddRange(new object[] {
            resources.GetString("cmbYearWeekday.Items"),
            resources.GetString("cmbYearWeekday.Items1"),
            resources.GetString("cmbYearWeekday.Items2"),
            resources.GetString("cmbYearWeekday.Items3"),
            resources.GetString("cmbYearWeekday.Items4"),
            resources.GetString("cmbYearWeekday.Items5"),
            resources.GetString("cmbYearWeekday.Items6"),
            resources.GetString("cmbYearWeekday.Items7"),
            resources.GetString("cmbYearWeekday.Items8"),
            resources.GetString("cmbYearWeekday.Items9")});
			this.cmbYearWeekday.Name = "cmbYearWeekday";
			this.cmbYearWeekday.SelectedIndexChanged += new System.EventHandler(this.cmbYearWeekday_SelectedIndexChanged);
			// 
			// cmbYearWeekNth
			// 
			resources.ApplyResources(this.cmbYearWeekNth, "cmbYearWeekNth");
			this.cmbYearWeekNth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbYearWeekNth.FormattingEnabled = true;
            this.cmbYearWeekNth.Items.AddRange(new object[] {
            resources.GetString("cmbYearWeekNth.Items"),
            resources.GetString("cmbYearWeekNth.Items1"),
            resources.GetString("cmbYearWeekNth.Items2"),
            resources.GetString("cmbYearWeekNth.Items3"),
            resources.GetString("cmbYearWeekNth.Items4")});
			this.cmbYearWeekNth.Name = "cmbYearWeekNth";
			this.cmbYearWeekNth.SelectedIndexChanged += new System.EventHandler(this.cmbYearWeekNth_SelectedIndexChanged);
			// 
			// rbEveryYearWeekDay
			// 
			resources.ApplyResources(this.rbEveryYearWeekDay, "rbEveryYearWeekDay");
			this.rbEveryYearWeekDay.Name = "rbEveryYearWeekDay";
			this.rbEveryYearWeekDay.UseVisualStyleBackColor = true;
			// 
			// cmbYearMonth1
			// 
			resources.ApplyResources(this.cmbYearMonth1, "cmbYearMonth1");
			this.cmbYearMonth1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbYearMonth1.FormattingEnabled = true;
            this.cmbYearMonth1.Items.AddRange(new object[] {
            resources.GetString("cmbYearMonth1.Items"),
            resources.GetString("cmbYearMonth1.Items1"),
            resources.GetString("cmbYearMonth1.Items2"),
            resources.GetString("cmbYearMonth1.Items3"),
            resources.GetString("cmbYearMonth1.Items4"),
            resources.GetString("cmbYearMonth1.Items5"),
            resources.GetString("cmbYearMonth1.Items6"),
            resources.GetString("cmbYearMonth1.Items7"),
            resources.GetString("cmbYearMonth1.Items8"),
            resources.GetString("cmbYearMonth1.Items9"),
            resources.GetString("cmbYearMonth1.Items10"),
            resources.GetString("cmbYearMonth1.Items11")});
			this.cmbYearMonth1.Name = "cmbYearMonth1";
			this.cmbYearMonth1.SelectedIndexChanged += new System.EventHandler(this.cmbYearMonth1_SelectedIndexChanged);
			// 
			// txtYearMonthDay
			// 
			resources.ApplyResources(this.txtYearMonthDay, "txtYearMonthDay");
			this.txtYearMonthDay.Name = "txtYearMonthDay";
			this.txtYearMonthDay.TextChanged += new System.EventHandler(this.txtYearMonthDay_TextChanged);
			// 
			// rbEveryYearMonth
			// 
			resources.ApplyResources(this.rbEveryYearMonth, "rbEveryYearMonth");
			this.rbEveryYearMonth.Checked = true;
			this.rbEveryYearMonth.Name = "rbEveryYearMonth";
			this.rbEveryYearMonth.TabStop = true;
			this.rbEveryYearMonth.UseVisualStyleBackColor = true;
			// 
			// gboxRecurrence
			// 
			resources.ApplyResources(this.gboxRecurrence, "gboxRecurrence");
			this.gboxRecurrence.Controls.Add(this.tabRecurrence);
			this.gboxRecurrence.Name = "gboxRecurrence";
			this.gboxRecurrence.TabStop = false;
			// 
			// gboxRange
			// 
			resources.ApplyResources(this.gboxRange, "gboxRange");
			this.gboxRange.Controls.Add(this.label2);
			this.gboxRange.Controls.Add(this.dtpEndDate);
			this.gboxRange.Controls.Add(this.txtOcurrences);
			this.gboxRange.Controls.Add(this.rbEndDate);
			this.gboxRange.Controls.Add(this.rbEndCount);
			this.gboxRange.Controls.Add(this.rbEndNone);
			this.gboxRange.Controls.Add(this.label1);
			this.gboxRange.Controls.Add(this.dtpStartDate);
			this.gboxRange.Name = "gboxRange";
			this.gboxRange.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// dtpEndDate
			// 
			resources.ApplyResources(this.dtpEndDate, "dtpEndDate");
			this.dtpEndDate.CustomFormat = null;
			this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpEndDate.Name = "dtpEndDate";
			this.dtpEndDate.ValueChanged += new System.EventHandler(this.dtpEndDate_ValueChanged);
			// 
			// txtOcurrences
			// 
			resources.ApplyResources(this.txtOcurrences, "txtOcurrences");
			this.txtOcurrences.Name = "txtOcurrences";
			this.txtOcurrences.TextChanged += new System.EventHandler(this.txtOcurrences_TextChanged);
			// 
			// rbEndDate
			// 
			resources.ApplyResources(this.rbEndDate, "rbEndDate");
			this.rbEndDate.Name = "rbEndDate";
			this.rbEndDate.UseVisualStyleBackColor = true;
			// 
			// rbEndCount
			// 
			resources.ApplyResources(this.rbEndCount, "rbEndCount");
			this.rbEndCount.Name = "rbEndCount";
			this.rbEndCount.UseVisualStyleBackColor = true;
			// 
			// rbEndNone
			// 
			resources.ApplyResources(this.rbEndNone, "rbEndNone");
			this.rbEndNone.Checked = true;
			this.rbEndNone.Name = "rbEndNone";
			this.rbEndNone.TabStop = true;
			this.rbEndNone.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// dtpStartDate
			// 
			resources.ApplyResources(this.dtpStartDate, "dtpStartDate");
			this.dtpStartDate.CustomFormat = null;
			this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpStartDate.Name = "dtpStartDate";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// AppointRecurrenceDialog
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.gboxRange);
			this.Controls.Add(this.gboxRecurrence);
			this.Controls.Add(this.gboxAppointTime);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = null;
			this.MaximizeBox = false;
			this.Name = "AppointRecurrenceDialog";
			this.ShowInTaskbar = false;
			this.gboxAppointTime.ResumeLayout(false);
			this.gboxAppointTime.PerformLayout();
			this.tabRecurrence.ResumeLayout(false);
			this.tabDaily.ResumeLayout(false);
			this.tabDaily.PerformLayout();
			this.tabWeekly.ResumeLayout(false);
			this.tabWeekly.PerformLayout();
			this.tabMonthly.ResumeLayout(false);
			this.tabMonthly.PerformLayout();
			this.tabYearly.ResumeLayout(false);
			this.tabYearly.PerformLayout();
			this.gboxRecurrence.ResumeLayout(false);
			this.gboxRange.ResumeLayout(false);
			this.gboxRange.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Fills all four tabs, not just the active one, so switching to another tab shows sensible
		/// values taken from the start date. Errors are shown and leave the dialog partly filled.
		/// The guard is cleared after the catch, so it is reset even when filling fails.
		/// </summary>
		private void AppointRecurrenceDialog_Load(object sender, EventArgs e) {
			bOwnAction = true;

			try {
				// A missing time becomes midnight of the start date, and a picker is checked only
				// when its time of day is non-zero. So a stored 09:00 shows checked, while a
				// missing or midnight time shows unchecked; `SaveData` applies the same rule in
				// reverse.
				this.dtpStartTime.Value = recurrence.arStartTime.HasValue ? recurrence.arStartTime.Value : recurrence.arStartDate.Date;
				this.dtpEndTime.Value = recurrence.arEndTime.HasValue ? recurrence.arEndTime.Value : recurrence.arStartDate.Date;
				this.dtpStartTime.Checked = (dtpStartTime.Value.TimeOfDay.Ticks != 0);
				this.dtpEndTime.Checked = (dtpEndTime.Value.TimeOfDay.Ticks != 0);
				this.dtpStartDate.Value = DateUtils.GetDatePart(recurrence.arStartDate);

				// With no end date stored, the end picker shows the start date. The occurrence box
				// shows "10" unless a positive count is stored.
				this.dtpEndDate.Value = recurrence.arEndDate.HasValue ? DateUtils.GetDatePart(recurrence.arEndDate.Value) : DateUtils.GetDatePart(recurrence.arStartDate);
				this.txtOcurrences.Text = recurrence.arOccurrences > 0 ? recurrence.arOccurrences.ToString() : "10";
				// The count option is never chosen here: `SaveData` turns a count into an end
				// date, so such a range reopens as "end by date". Filling `txtOcurrences` and
				// `dtpEndDate` under the guard keeps their handlers from selecting other options.
				if (recurrence.arEndDate.HasValue) {
					this.rbEndDate.Checked = true;
				} else {
					this.rbEndNone.Checked = true;
				}

				// Each bit set in the day mask checks its weekday box. The boxes are only ever set
				// to true here; they start unchecked.
				if ((recurrence.arDayOfWeekMask & (int)RecurrenceDayOfWeek.Monday) > 0) {
					this.cbMonday.Checked = true;
				}
				if ((recurrence.arDayOfWeekMask & (int)RecurrenceDayOfWeek.Tuesday) > 0) {
					this.cbTuesday.Checked = true;
				}
				if ((recurrence.arDayOfWeekMask & (int)RecurrenceDayOfWeek.Wednesday) > 0) {
					this.cbWednesday.Checked = true;
				}
				if ((recurrence.arDayOfWeekMask & (int)RecurrenceDayOfWeek.Thursday) > 0) {
					this.cbThursday.Checked = true;
				}
				if ((recurrence.arDayOfWeekMask & (int)RecurrenceDayOfWeek.Friday) > 0) {
					this.cbFriday.Checked = true;
				}
				if ((recurrence.arDayOfWeekMask & (int)RecurrenceDayOfWeek.Saturday) > 0) {
					this.cbSaturday.Checked = true;
				}
				if ((recurrence.arDayOfWeekMask & (int)RecurrenceDayOfWeek.Sunday) > 0) {
					this.cbSunday.Checked = true;
				}

				this.txtMonthDay.Text = recurrence.arStartDate.Day.ToString();
				// `GetWeekNumberInMonth` is 1-based and the combo index is 0-based. For example, a
				// start date that is the third Tuesday of its month gives index 2. `monthdow` is
				// reused for the yearly weekday combo.
				this.cmbMonthWeekNth.SelectedIndex = DateUtils.GetWeekNumberInMonth(recurrence.arStartDate) - 1;
				int monthdow = AppointUtils.DayOfWeekMaskToComboIndex(AppointUtils.GetRecurDayOfWeekFromDate(recurrence.arStartDate));
				this.cmbMonthWeekday.SelectedIndex = monthdow;

				this.txtYearMonthDay.Text = recurrence.arStartDate.Day.ToString();
				this.cmbYearMonth1.SelectedIndex = recurrence.arStartDate.Month - 1;
				this.cmbYearWeekNth.SelectedIndex = DateUtils.GetWeekNumberInMonth(recurrence.arStartDate) - 1;
				this.cmbYearWeekday.SelectedIndex = monthdow;
				this.cmbYearMonth2.SelectedIndex = recurrence.arStartDate.Month - 1;

				// Overrides the date-derived defaults with the stored fields of the saved type and
				// selects that type's tab.
				switch ((RecurrenceType)recurrence.arType) {
					case RecurrenceType.Daily:
						this.tabRecurrence.SelectedTab = this.tabRecurrence.TabPages["tabDaily"];
						this.rbEveryDay.Checked = true;
						this.txtDayNum.Text = recurrence.arInterval.ToString();
						break;
					case RecurrenceType.Weekly:
						// A weekly pattern whose mask is exactly `Workdays` is shown as "every
						// weekday" on the Daily tab. This mirrors `SaveData`, which stores that
						// Daily choice as Weekly with the `Workdays` mask.
						if (recurrence.arDayOfWeekMask == (int)RecurrenceDayOfWeek.Workdays) {
							this.tabRecurrence.SelectedTab = this.tabRecurrence.TabPages["tabDaily"];
							this.rbEveryWeekday.Checked = true;
						} else {
							this.tabRecurrence.SelectedTab = this.tabRecurrence.TabPages["tabWeekly"];
							this.txtWeekNum.Text = recurrence.arInterval.ToString();
						}
						break;
					case RecurrenceType.Monthly:
						this.tabRecurrence.SelectedTab = this.tabRecurrence.TabPages["tabMonthly"];
						this.rbEveryMonthDay.Checked = true;
						this.txtMonthDay.Text = recurrence.arDayOfMonth.ToString();
						this.txtMonthNum1.Text = recurrence.arInterval.ToString();
						break;
					case RecurrenceType.MonthlyNth:
						this.tabRecurrence.SelectedTab = this.tabRecurrence.TabPages["tabMonthly"];
						this.rbEveryMonthWeekday.Checked = true;
						// `arInstance` is 1-based, so instance 1 selects combo index 0.
						this.cmbMonthWeekNth.SelectedIndex = recurrence.arInstance - 1;
						this.cmbMonthWeekday.SelectedIndex = AppointUtils.DayOfWeekMaskToComboIndex((RecurrenceDayOfWeek)recurrence.arDayOfWeekMask);
						this.txtMonthNum2.Text = recurrence.arInterval.ToString();
						break;
					case RecurrenceType.Yearly:
						this.tabRecurrence.SelectedTab = this.tabRecurrence.TabPages["tabYearly"];
						this.rbEveryYearMonth.Checked = true;
						this.txtYearMonthDay.Text = recurrence.arDayOfMonth.ToString();
						this.cmbYearMonth1.SelectedIndex = recurrence.arMonthOfYear - 1;
						break;
					case RecurrenceType.YearlyNth:
						this.tabRecurrence.SelectedTab = this.tabRecurrence.TabPages["tabYearly"];
						this.rbEveryYearWeekDay.Checked = true;
						this.cmbYearWeekNth.SelectedIndex = recurrence.arInstance - 1;
						this.cmbYearWeekday.SelectedIndex = AppointUtils.DayOfWeekMaskToComboIndex((RecurrenceDayOfWeek)recurrence.arDayOfWeekMask);
						this.cmbYearMonth2.SelectedIndex = recurrence.arMonthOfYear - 1;
						break;
					default:
						// An unknown type is caught below and shown as an error. The controls keep
						// the defaults set above.
						throw new Exception("Invalid recurrence type: " + recurrence.arType);
				}
			} catch (Exception ex) {
				Globals.ShowError(ex);
			}

			bOwnAction = false;
		}

		/// <summary>
		/// Runs on every close, including after OK, so `SaveData` has to finish before `Close`.
		/// Afterwards the edited recurrence is reached only through the appointment's `recurrence`
		/// property.
		/// </summary>
		private void AppointRecurrenceDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			try {
				recurrence = null;
				appoint = null;
			} catch (Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Reads the tab currently selected, by its name, into `recurrence`, then the times and
		/// range, then the audit stamps. Missing or out-of-range input throws an exception with a
		/// localized message; non-numeric text makes `int.Parse` throw. `btnOk_Click` catches both
		/// and the dialog stays open. Fields assigned before the throw stay changed in the object.
		/// Nothing is written to the database here.
		/// </summary>
		private void SaveData() {
			switch (tabRecurrence.SelectedTab.Name) {
				case "tabDaily":
					// "Every N days" becomes Daily with interval N. "Every weekday" becomes Weekly
					// with interval 1 and the `Workdays` mask, as Load expects.
					if (rbEveryDay.Checked) {
						this.recurrence.arType = (int)RecurrenceType.Daily;

						if (txtDayNum.Text.Trim().Length == 0) {
							throw new Exception(LangUtils.GetResString("recurrenceIntervalMissing"));
						};

						this.recurrence.arInterval = int.Parse(txtDayNum.Text.Trim());
						if (this.recurrence.arInterval <= 0) {
							throw new Exception(LangUtils.GetResString("recurrenceIntervalMissing"));
						}
					} else if (rbEveryWeekday.Checked) {
						this.recurrence.arType = (int)RecurrenceType.Weekly;
						this.recurrence.arInterval = 1;
						this.recurrence.arDayOfWeekMask = (int)RecurrenceDayOfWeek.Workdays;
					}
					break;
				case "tabWeekly":
					this.recurrence.arType = (int)RecurrenceType.Weekly;
					if (txtWeekNum.Text.Trim().Length == 0) {
						throw new Exception(LangUtils.GetResString("recurrenceIntervalMissing"));
					};

					this.recurrence.arInterval = int.Parse(txtWeekNum.Text.Trim());
					if (this.recurrence.arInterval <= 0) {
						throw new Exception(LangUtils.GetResString("recurrenceIntervalMissing"));
					}

					// The mask is rebuilt from zero so that days unchecked since loading are
					// dropped. For example, checking Monday and Friday yields the Monday and
					// Friday bits ORed together; checking none throws.
					this.recurrence.arDayOfWeekMask = 0;
					if (cbMonday.Checked) {
						this.recurrence.arDayOfWeekMask |= (int)RecurrenceDayOfWeek.Monday;
					}
					if (cbTuesday.Checked) {
						this.recurrence.arDayOfWeekMask |= (int)RecurrenceDayOfWeek.Tuesday;
					}
					if (cbWednesday.Checked) {
						this.recurrence.arDayOfWeekMask |= (int)RecurrenceDayOfWeek.Wednesday;
					}
					if (cbThursday.Checked) {
						this.recurrence.arDayOfWeekMask |= (int)RecurrenceDayOfWeek.Thursday;
					}
					if (cbFriday.Checked) {
						this.recurrence.arDayOfWeekMask |= (int)RecurrenceDayOfWeek.Friday;
					}
					if (cbSaturday.Checked) {
						this.recurrence.arDayOfWeekMask |= (int)RecurrenceDayOfWeek.Saturday;
					}
					if (cbSunday.Checked) {
						this.recurrence.arDayOfWeekMask |= (int)RecurrenceDayOfWeek.Sunday;
					}
					if (this.recurrence.arDayOfWeekMask == (int) RecurrenceDayOfWeek.None) {
						throw new Exception(LangUtils.GetResString("recurrenceDayOfWeekMissing"));
					}
					break;
				case "tabMonthly":
					if (rbEveryMonthDay.Checked) {
						this.recurrence.arType = (int)RecurrenceType.Monthly;
						if (txtMonthDay.Text.Trim().Length == 0) {
							throw new Exception(LangUtils.GetResString("recurrenceMonthDayMissing"));
						};

						this.recurrence.arDayOfMonth = int.Parse(txtMonthDay.Text.Trim());
						// The day is accepted from 1 to 31 without checking the length of any
						// particular month.
						if ((this.recurrence.arDayOfMonth <= 0) || (this.recurrence.arDayOfMonth > 31)) {
							throw new Exception(LangUtils.GetResString("recurrenceMonthDayMissing"));
						}

						if (txtMonthNum1.Text.Trim().Length == 0) {
							throw new Exception(LangUtils.GetResString("recurrenceIntervalMissing"));
						};

						this.recurrence.arInterval = int.Parse(txtMonthNum1.Text.Trim());
						if (this.recurrence.arInterval <= 0) {
							throw new Exception(LangUtils.GetResString("recurrenceIntervalMissing"));
						}
					} else if (rbEveryMonthWeekday.Checked) {
						this.recurrence.arType = (int)RecurrenceType.MonthlyNth;
						// Combo index plus one gives the 1-based instance, the reverse of Load.
						this.recurrence.arInstance = this.cmbMonthWeekNth.SelectedIndex + 1;
						this.recurrence.arDayOfWeekMask = (int)AppointUtils.ComboIndexToDayOfWeekMask(cmbMonthWeekday.SelectedIndex);

						if (txtMonthNum2.Text.Trim().Length == 0) {
							throw new Exception(LangUtils.GetResString("recurrenceIntervalMissing"));
						};

						this.recurrence.arInterval = int.Parse(txtMonthNum2.Text.Trim());
						if (this.recurrence.arInterval <= 0) {
							throw new Exception(LangUtils.GetResString("recurrenceIntervalMissing"));
						}
					}
					break;
				case "tabYearly":
					if (rbEveryYearMonth.Checked) {
						this.recurrence.arType = (int) RecurrenceType.Yearly;
						if (txtYearMonthDay.Text.Trim().Length == 0) {
							throw new Exception(LangUtils.GetResString("recurrenceMonthDayMissing"));
						};

						this.recurrence.arDayOfMonth = int.Parse(txtYearMonthDay.Text.Trim());
						if ((this.recurrence.arDayOfMonth <= 0) || (this.recurrence.arDayOfMonth > 31)) {
							throw new Exception(LangUtils.GetResString("recurrenceMonthDayMissing"));
						}

						// Index 0 is stored as month 1.
						this.recurrence.arMonthOfYear = cmbYearMonth1.SelectedIndex + 1;
					} else if (rbEveryYearWeekDay.Checked) {
						this.recurrence.arType = (int)RecurrenceType.YearlyNth;
						this.recurrence.arInstance = this.cmbYearWeekNth.SelectedIndex + 1;
						this.recurrence.arDayOfWeekMask = (int)AppointUtils.ComboIndexToDayOfWeekMask(cmbYearWeekday.SelectedIndex);
						this.recurrence.arMonthOfYear = cmbYearMonth2.SelectedIndex + 1;
					}
					break;
			}

			// A checked picker stores its time of day. An unchecked one stores midnight of the
			// start date, which Load reads back as "no time".
			this.recurrence.arStartTime = this.dtpStartTime.Checked ? DateUtils.GetTimePart(this.dtpStartTime.Value) : this.dtpStartDate.Value.Date;
			this.recurrence.arEndTime = this.dtpEndTime.Checked ? DateUtils.GetTimePart(this.dtpEndTime.Value) : this.dtpStartDate.Value.Date;
			this.recurrence.arStartDate = this.dtpStartDate.Value.Date;

			// The range comes after the pattern and start date because the count option computes
			// its end date from the recurrence's already updated type, interval and start.
			// `arOccurrences` is written only on the count path and keeps its old value otherwise.
			if (this.rbEndNone.Checked) {
				this.recurrence.arEndDate = null;
			} else if (this.rbEndDate.Checked) {
				this.recurrence.arEndDate = this.dtpEndDate.Value.Date;
			} else if (this.rbEndCount.Checked) {
				if (txtOcurrences.Text.Trim().Length == 0) {
					throw new Exception(LangUtils.GetResString("recurrenceOcurrencesMissing"));
				}
				this.recurrence.arOccurrences = int.Parse(txtOcurrences.Text.Trim());
				this.recurrence.arEndDate = AppointUtils.GetEndDateAfterOccurences(recurrence, recurrence.arOccurrences, false);
			}

			// Ensure that recurrence end date is not less then recurrence start date
			if (recurrence.arEndDate != null && recurrence.arEndDate < recurrence.arStartDate) {
				recurrence.arEndDate = recurrence.arStartDate;
			}

			// An `arID` of 0 marks a recurrence not stored yet, which gets the added stamp and
			// `arValid`. A stored one gets the modified stamp.
			if (recurrence.arID == 0) {
				recurrence.arAdded = DateTime.Now;
				recurrence.arAddedBy = Globals.loggedUserID;
				recurrence.arValid = true;
			} else {
				recurrence.arModified = DateTime.Now;
				recurrence.arModifiedBy = Globals.loggedUserID;
			}

			// Assign recurrence to appoint object
			appoint.recurrence = this.recurrence;

			// Reaching this point means every check above passed.
			bRecurrenceChanged = true;
		}

		/// <summary>
		/// On any exception from `SaveData`, the error is shown, the dialog stays open and
		/// `bClosedWithOk` keeps its value.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e) {
			try {
				SaveData();

				bClosedWithOk = true;
				Close();
			} catch (Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Closes without touching the recurrence or the appointment.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e) {
			try {
				bClosedWithOk = false;
				Close();
			} catch (Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// A stored recurrence (non-zero `arID`) is soft-deleted: marked invalid, stamped and saved
		/// at once through `BaseDAO`. An unsaved one is simply dropped. The removal counts as an OK
		/// close, so the caller picks up the cleared `appoint.recurrence`.
		/// </summary>
		private void btnRemove_Click(object sender, EventArgs e) {
			try {
				if (recurrence.arID != 0) {
					recurrence.arValid = false;
					recurrence.arDeleted = DateTime.Now;
					recurrence.arDeletedBy = Globals.loggedUserID;
					BaseDAO.SaveData(recurrence);
				}

				appoint.recurrence = null;
				bRecurrenceChanged = true;

				bClosedWithOk = true;
				Close();
			} catch (Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Moves the end time to one hour after the new start time, on the start date; 09:30 gives
		/// 10:30. An unchecked or midnight start sets the end to midnight, and the end picker
		/// becomes unchecked. A 23:30 start gives 00:30 of the next day, and only that time part is
		/// used later by `SaveData`.
		/// </summary>
		private void dtpStartTime_ValueChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			try {
				bOwnAction = true;
				DateTime newTime = this.dtpStartDate.Value.Date;
				if (this.dtpStartTime.Checked) {
					if (this.dtpStartTime.Value.TimeOfDay.Ticks != 0) {
						newTime = newTime.Add(this.dtpStartTime.Value.TimeOfDay).AddHours(1);
					}
				}
				this.dtpEndTime.Value = newTime;
				this.dtpEndTime.Checked = (dtpEndTime.Value.TimeOfDay.Ticks != 0);
				bOwnAction = false;
			} catch (Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Typing a day interval selects "every N days". Like all the handlers below, it does
		/// nothing while the guard is set during Load.
		/// </summary>
		private void txtDayNum_TextChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryDay.Checked = true;
		}

		/// <summary>
		/// The day-of-month box belongs to the first monthly option.
		/// </summary>
		private void txtMonthDay_TextChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryMonthDay.Checked = true;

		}

		/// <summary>
		/// The first month interval also belongs to the day-of-month option.
		/// </summary>
		private void txtMonthNum1_TextChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryMonthDay.Checked = true;
		}

		/// <summary>
		/// Both monthly weekday combos and the second month interval belong to the "nth weekday"
		/// option.
		/// </summary>
		private void cmbMonthWeekNth_SelectedIndexChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryMonthWeekday.Checked = true;
		}

		private void cmbMonthWeekday_SelectedIndexChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryMonthWeekday.Checked = true;
		}

		private void txtMonthNum2_TextChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryMonthWeekday.Checked = true;
		}

		/// <summary>
		/// The day box and the first month combo belong to the "day of month each year" option.
		/// </summary>
		private void txtYearMonthDay_TextChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryYearMonth.Checked = true;
		}

		private void cmbYearMonth1_SelectedIndexChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryYearMonth.Checked = true;
		}

		/// <summary>
		/// The yearly nth, weekday and second month combos all select the "nth weekday of a month"
		/// option.
		/// </summary>
		private void cmbYearWeekNth_SelectedIndexChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryYearWeekDay.Checked = true;
		}

		private void cmbYearWeekday_SelectedIndexChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			rbEveryYearWeekDay.Checked = true;
		}

		private void cmbYearMonth2_SelectedIndexChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return ;
			}

			rbEveryYearWeekDay.Checked = true;
		}

		/// <summary>
		/// Typing a count selects the count-based end.
		/// </summary>
		private void txtOcurrences_TextChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}

			this.rbEndCount.Checked = true;
		}

		/// <summary>
		/// Changing the end date selects the date-based end.
		/// </summary>
		private void dtpEndDate_ValueChanged(object sender, EventArgs e) {
			if (bOwnAction) {
				return;
			}
			this.rbEndDate.Checked = true;
		}

		/// <summary>
		/// True after `SaveData` completed or Remove ran; the appointment's `recurrence` then holds
		/// the edited object or null.
		/// </summary>
		internal bool IsRecurrenceChanged {
			get { return bRecurrenceChanged; }
		}

		/// <summary>
		/// Distinguishes a close via OK or Remove from Cancel, Escape or the window's close box.
		/// </summary>
		internal bool ClosedWithOk {
			get { return bClosedWithOk; }
		}
	}
}
