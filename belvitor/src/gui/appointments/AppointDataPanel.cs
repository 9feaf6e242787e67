/*
 * Edits one appointment inside a user control and writes most edits straight to the database.
 * populateGrid loads an existing appointment, or builds a new one from defaults and the calling
 * contact or process, into the controls while bOwnAction is set, so the change handlers stay
 * silent. After that, each combo box, check box and date picker handler calls SaveData, which
 * copies the controls back into the appointment, stamps it, saves the recurrence and then the
 * appointment, and raises DataChanged. Subject and location typing only marks bDataChanged and
 * saves on Leave, and an unsaved appointment is stored only through formClosing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.security;
using belvitor.gui.ds;
using belvitor.gui.main;
using belvitor.gui.processes;
using belvitor.gui.events;

namespace belvitor.gui.appointments
{
	/// <summary>
	/// Keeps the appointment in the appoint field between calls, so every handler works on that
	/// shared object.
	/// </summary>
	public class AppointDataPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox gboxSubject;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.TextBox txtSubject;
		private System.Windows.Forms.Label lblSubject;
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.TextBox txtLocation;
		private System.Windows.Forms.ComboBox cmbBusyStatus;
		private System.Windows.Forms.Label lblBusyStatus;
		private System.Windows.Forms.ComboBox cmbCategory;
		private System.Windows.Forms.GroupBox gboxStartEnd;
		private System.Windows.Forms.Label lblStartTime;
		private System.Windows.Forms.DateTimePicker dtpStartDate;
		private System.Windows.Forms.DateTimePicker dtpStartTime;
		private System.Windows.Forms.Label lblEndTime;
		private System.Windows.Forms.DateTimePicker dtpEndDate;
		private System.Windows.Forms.DateTimePicker dtpEndTime;
		private System.Windows.Forms.ComboBox cmbReminder;
		private System.Windows.Forms.Label lblReminder;
		private System.Windows.Forms.Button btnRecurrence;
		private System.Windows.Forms.CheckBox cbRecurrence;
		private System.Windows.Forms.ComboBox cmbImportance;
		private System.Windows.Forms.Label lblImportance;
		private System.Windows.Forms.GroupBox gboxChecks;
		private System.Windows.Forms.CheckBox cbSensData;
		private System.Windows.Forms.CheckBox cbQuickArch;
		private System.Windows.Forms.CheckBox cbPrivate;
		/// <summary>
		/// Null before populateGrid and after formClosing or formCancelling, in which case SaveData
		/// returns null without saving anything.
		/// </summary>
		private Appointment appoint;
		/// <summary>
		/// True while code fills the controls, so value-change handlers return instead of saving
		/// values that are only half loaded.
		/// </summary>
		private bool bOwnAction;
		/// <summary>
		/// Set by subject or location typing and cleared after a successful save; Leave and
		/// formClosing only save when it is set.
		/// </summary>
		private bool bDataChanged;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gboxRecurrenceDesc;
		private System.Windows.Forms.Label lblRecurrenceDesc;
		private System.Windows.Forms.LinkLabel txtProcess;
		private System.Windows.Forms.Label lblProcess;
		private System.Windows.Forms.Button btnSelectProcess;
		private System.Windows.Forms.Button btnRemoveProcess;
		private System.Windows.Forms.TextBox txtNextRemind;
		/// <summary>
		/// Raised by SaveData after each successful save, with the saved appointment in the event
		/// arguments.
		/// </summary>
		private event DataChangedHandler dataChanged;
		/// <summary>
		/// Occurs when this component changes its data
		/// </summary>
		internal event DataChangedHandler DataChanged
		{
			add { dataChanged += value; }
			remove { dataChanged -= value; }
		}

		/// <summary>
		/// Raised with null arguments after the recurrence is removed or changed through the
		/// dialog.
		/// </summary>
		private event RecurrenceChangedHandler recurrenceChanged;
		/// <summary>
		/// Occurs when this component changes its recurrence
		/// </summary>
		internal event RecurrenceChangedHandler RecurrenceChanged
		{
			add { recurrenceChanged += value; }
			remove { recurrenceChanged -= value; }
		}

		public AppointDataPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Draw functions
			this.cmbImportance.DrawItem += new DrawItemEventHandler(this.cmbImportance_DrawItem);
			// These handlers only paint once Load sets the matching combo box to an owner-drawn
			// mode.
			this.cmbCategory.DrawItem += new DrawItemEventHandler(this.cmbCategory_DrawItem);

			// Member Events
			this.Load += new EventHandler(this.AppointDataPanel_Load);

			// Text boxes save on Leave rather than on every keystroke; their TextChanged handlers
			// are wired in InitializeComponent.
			this.txtSubject.Leave += new EventHandler(this.txtSubject_Leave);
			this.txtLocation.Leave += new EventHandler(this.txtLocation_Leave);

			// DragDrop event to move objects from a folder
			this.DragOver += new DragEventHandler(this.AppointDataPanel_DragOver);
			this.DragDrop +=new DragEventHandler(this.AppointDataPanel_DragDrop);
			// The process link label gets the same drag handlers, so a drop works on it as well as
			// on the panel.
			this.txtProcess.DragOver += new DragEventHandler(this.AppointDataPanel_DragOver);
			this.txtProcess.DragDrop +=new DragEventHandler(this.AppointDataPanel_DragDrop);
			
			// Two permission levels: edit rights unlock the content and time fields, control
			// rights unlock the privacy check boxes.
			bool bControlContacts = Permissions.IsControlContactUser();
			bool bEditContacts = Permissions.IsEditContactUser();

			// Only not project users can edit contacts
			this.txtSubject.Enabled = bEditContacts;
			this.txtLocation.Enabled = bEditContacts;
			this.cmbCategory.Enabled = bEditContacts;
			this.cmbImportance.Enabled = bEditContacts;
			this.cmbBusyStatus.Enabled = bEditContacts;
			
			this.cbPrivate.Enabled = bControlContacts;
			this.cbSensData.Enabled = bControlContacts;
			this.cbQuickArch.Enabled = bControlContacts;

			this.dtpStartDate.Enabled = bEditContacts;
			this.dtpStartTime.Enabled = bEditContacts;
			this.dtpEndDate.Enabled =  bEditContacts;
			this.dtpEndTime.Enabled = bEditContacts;
			this.cmbReminder.Enabled = bEditContacts;
			// SetRecurrenceValues later sets the enabled state of the four date pickers again,
			// taking the recurrence into account.
			this.cbRecurrence.Enabled = bEditContacts;
			this.btnRecurrence.Enabled = bEditContacts;
		}

		private void AppointDataPanel_Load(object sender, System.EventArgs e)
		{
			try
			{
				// When importance data is not ready, the importance combo stays unbound and
				// SaveData falls back to importance 2.
				if (ImportanceUtils.IsInited())
				{
					this.cmbImportance.DataSource = ImportanceUtils.GetImpDataList();
					this.cmbImportance.DisplayMember = "impText";
					this.cmbImportance.ValueMember = "impID";
					this.cmbImportance.DrawMode = DrawMode.OwnerDrawVariable;
				}

				this.cmbCategory.DataSource = CacheDAO.GetValidAppointCategories();
				this.cmbCategory.DisplayMember = "acCategory";
				this.cmbCategory.ValueMember = "acID";
				this.cmbCategory.DrawMode = DrawMode.OwnerDrawVariable;
				
				// Reminder values are minutes, and SaveData reads -1 as no reminder.
				this.cmbReminder.DataSource = AppointUtils.GetAllRemindersList(true);
				this.cmbReminder.DisplayMember = "DisplayText";
				this.cmbReminder.ValueMember = "RemindMinutes";

				this.ActiveControl = this.txtSubject;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Reloads the controls only when the given appointment is the one shown; populateGrid then
		/// keeps that non-null appointment, so the contact, process, date and subject arguments are
		/// not read.
		/// </summary>
		internal void refreshForm(Appointment appoint)
		{
			// If this appointment is shown, try to refresh it
			if (this.appoint.Equals(appoint))
			{
				this.populateGrid(appoint, null, null, DateTime.Now, DateTime.Now, string.Empty);
			}
		}

		/// <summary>
		/// A null appointment creates a new unsaved one (apID 0) from the given start, end and
		/// subject; otherwise the given object itself is edited in place.
		/// </summary>
		internal void populateGrid(Appointment appoint, Contact contact, Process process, DateTime dtStart, DateTime dtEnd, string sSubject)
		{
			this.appoint = appoint;
			bOwnAction = true;
			
			try
			{
				if (appoint == null)
				{
					// New appointment
					this.appoint = new Appointment();
					// Importance 2 is also the value SaveData uses when no importance is selected.
					this.appoint.apImportance = 2;
					this.appoint.apBusyStatus = 2;
					this.appoint.apMeetingStatus = 1;
					this.appoint.apReminderMinutes = 15;

					// Privacy from creation place
					if (contact != null)
					{
						// A contact takes precedence; the process is linked only when no contact
						// is given.
						this.appoint.apPrivate = contact.coPrivate;
						this.appoint.apSensData = contact.coSensData;
						this.appoint.apQuickArch = contact.coQuickArch;
					}
					else if (process != null)
					{
						this.appoint.process = process;
						this.appoint.apPrivate = process.prPrivate;
						this.appoint.apSensData = process.prSensData;
						this.appoint.apQuickArch = process.prQuickArch;
					}

					this.appoint.apStartTime = dtStart;
					this.appoint.apEndTime = dtEnd;
					this.appoint.apSubject = sSubject;
				}

				if (this.appoint == null)
				{
					// No objects
					return;
				}

				this.txtSubject.Text = this.appoint.apSubject;
				this.txtLocation.Text = this.appoint.apLocation;

				// Some dropdowns
				this.cmbImportance.SelectedValue = this.appoint.apImportance;
				// A missing category selects value 0, which SaveData turns back into null.
				this.cmbCategory.SelectedValue = (this.appoint.apCatID != null ? (long)this.appoint.apCatID : 0L);
                // Busy status is stored as the combo box index, and SaveData writes SelectedIndex
                // back the same way.
                this.cmbBusyStatus.SelectedIndex = (int)this.appoint.apBusyStatus;
                // -1 selects the no-reminder entry when no reminder minutes are stored.
                this.cmbReminder.SelectedValue = (this.appoint.apReminderMinutes != null ? (int)this.appoint.apReminderMinutes : -1); 
				this.txtNextRemind.Text = (this.appoint.apReminderTime != null) ? DateUtils.DateTimeToString(this.appoint.apReminderTime) : string.Empty;

				// A linked process that is no longer valid shows as empty text, but it stays on
				// the appointment.
				this.txtProcess.Text = (this.appoint.process != null && this.appoint.process.prValid ? this.appoint.process.FullName() : string.Empty);

				this.cbPrivate.Checked = this.appoint.apPrivate;
				this.cbSensData.Checked = this.appoint.apSensData;
				this.cbQuickArch.Checked = this.appoint.apQuickArch;

				// SetRecurrenceValues saves and restores bOwnAction, so it stays true while the
				// date pickers are filled here.
				SetRecurrenceValues();
			}
			catch (Exception e)
			{
				Globals.ShowError(e);
			}
			// Runs after the catch too, so the handlers become active again even when loading
			// fails.
			bOwnAction = false;
		}

		/// <summary>
		/// Returns the saved appointment, or null when loading is in progress, nothing is shown, a
		/// new appointment is saved without bSaveNew, or the save fails; bReminderChanged picks
		/// whether the reminder time is recomputed or reread.
		/// </summary>
		private Appointment SaveData(bool bSaveNew, bool bReminderChanged)
		{
			if (bOwnAction || appoint == null)
			{
				return null;
			}

			// Handlers pass bSaveNew false, so edits to an unsaved appointment stay in the
			// controls until formClosing saves them.
			if (!bSaveNew && appoint.apID == 0)
			{
				// The appointment is a new one, so it has to be explicitly saved
				return null;
			}

			try
			{
				if (this.txtSubject.Text.Trim().Length == 0)
				{
					// The exception goes to the catch below, which shows the message and returns
					// null, so nothing is written.
					throw (new Exception(LangUtils.GetResString("appointSubjectMandatory")));
				}

				appoint.apSubject = this.txtSubject.Text.Trim();
				appoint.apLocation = this.txtLocation.Text.Trim();

				if (this.cmbImportance.SelectedValue != null)
				{
					appoint.apImportance = (int)this.cmbImportance.SelectedValue;
				}
				else
				{
					appoint.apImportance = 2;
				}

				// Value 0 stands for no category and is stored as null.
				if (this.cmbCategory.SelectedValue == null || (long)this.cmbCategory.SelectedValue == 0)
				{
                   appoint.apCatID = null;
				}
				else
				{
					appoint.apCatID = (long)this.cmbCategory.SelectedValue;
				}
				appoint.apBusyStatus = this.cmbBusyStatus.SelectedIndex;

				// With a recurrence, the series holds the times and the hidden pickers are not
				// read.
				if (appoint.recurrence == null)
				{
					// Times
					appoint.apStartTime = this.dtpStartDate.Value.Date;
					// An unchecked time picker leaves the time at midnight; a checked one at 09:30
					// gives 09:30 on the picked day.
					if (this.dtpStartTime.Checked)
					{
						appoint.apStartTime = appoint.apStartTime.Add(this.dtpStartTime.Value.TimeOfDay);
					}

                    appoint.apEndTime = this.dtpEndDate.Value.Date;
					if (this.dtpEndTime.Checked)
					{
                        appoint.apEndTime = appoint.apEndTime.Add(this.dtpEndTime.Value.TimeOfDay);
					}
				}

				// Reminder
				if (this.cmbReminder.SelectedValue == null || (int)this.cmbReminder.SelectedValue == -1)
				{
					appoint.apReminderMinutes = null;
				}
				else
				{
					appoint.apReminderMinutes = (int)this.cmbReminder.SelectedValue;
				}
				if (bReminderChanged)
				{
					appoint.apReminderTime = null;
					AppointUtils.SetAppointReminderTime(appoint);
				}
				else
				{
					// Without a reminder change, the stored reminder time is reread from the
					// database so that an ordinary save does not move it.
					DateTime? dtPrevReminder = AppointDAO.GetAppointReminderTime(appoint.apID);
					appoint.apReminderTime = dtPrevReminder;
				}
				this.txtNextRemind.Text = (appoint.apReminderTime != null) ? DateUtils.DateTimeToString(appoint.apReminderTime) : string.Empty;

				appoint.apPrivate = this.cbPrivate.Checked;
				appoint.apSensData = this.cbSensData.Checked;
				appoint.apQuickArch = this.cbQuickArch.Checked;

				if (appoint.apID == 0)
				{
					appoint.apValid = true;
					// A first save marks the appointment valid and stamps the added fields; later
					// saves stamp the modified fields.
					TableUtils.SetUserTimestamp(appoint, "apAdded", "apAddedBy", Globals.loggedUserID);
				}
				else
				{
					TableUtils.SetUserTimestamp(appoint, "apModified", "apModifiedBy", Globals.loggedUserID);
				}

				if (appoint.recurrence != null)
				{
					// The recurrence is written before the appointment.
					BaseDAO.SaveData(appoint.recurrence);
				}
				BaseDAO.SaveData(appoint);

				// Cleared only on success, so a failed save keeps the text-box edits pending for
				// the next Leave or formClosing.
				bDataChanged = false;

				if (dataChanged != null)
				{
					DataChangeEventArgs arg_Event = new DataChangeEventArgs(appoint);
					this.dataChanged(this, arg_Event);
				}
			
				return appoint;
			}
			catch (Exception e)
			{
				Globals.ShowError(e);
			}
			return null;
		}

		/// <summary>
		/// Called when the host form closes; returns the appointment to hand back to the caller, or
		/// null when there is nothing to return or the save failed.
		/// </summary>
		internal Appointment formClosing()
		{
			if (this.appoint == null)
			{
				return null;
			}

			try
			{
				// An empty subject blocks closing: the error is shown and null is returned.
				if (this.txtSubject.Text.Trim().Length == 0)
				{
					throw (new Exception(LangUtils.GetResString("appointSubjectMandatory")));
				}
			
				// If a new appointment, save it now
				bool bNewAppointment = (this.appoint != null && this.appoint.apID == 0);
				// A new appointment is saved with its reminder time computed fresh; an unchanged
				// existing one is returned without another save.
				Appointment ret = (bNewAppointment || bDataChanged)
					? this.SaveData(true, bNewAppointment)
					: this.appoint;
				if (ret == null)
				{
					// Unable to save
					return null;
				}

				// Releasing the appointment makes any handler that fires later during teardown
				// skip its save.
				this.appoint = null;
				return ret;
			}
			catch (Exception e)
			{
				Globals.ShowError(e);
			}
			return null;

		}

		/// <summary>
		/// Drops the appointment without saving; edits already written by the handlers stay in the
		/// database.
		/// </summary>
		internal void formCancelling()
		{
			this.appoint = null;
		}

		private void cmbImportance_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			e.DrawFocusRectangle();

			// Image and text are looked up by row index, so the list must keep the order of the
			// bound data source.
			Image img = ImportanceUtils.GetImpImageByIndex(e.Index);
			string strText = ImportanceUtils.GetImpTextByIndex(e.Index);

			if (img != null && strText != null)
			{
				e.Graphics.DrawImage(img, new Point(e.Bounds.X, e.Bounds.Y));
				// Text starts img.Width + 4 pixels from the left edge of the drawing area, not
				// from e.Bounds.X.
				e.Graphics.DrawString(strText, e.Font, new SolidBrush(e.ForeColor), img.Width + 4, (float)(e.Bounds.Top + 1));
			}
		
		}

		private void cmbCategory_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			e.DrawFocusRectangle();

			// The category is looked up by row index in the cache, which must match the order of
			// the bound category list.
			AppointmentCategory category = CacheDAO.GetAppointCategoryByIndex(e.Index);

			if (category != null)
			{
				Color color = HexUtils.Hex2Color(category.acColor);
				Brush brush = new SolidBrush(color);
				Brush brushFore = new SolidBrush(e.ForeColor);
				Pen pen = new Pen(brushFore);

				// A square colour swatch of side Height - 4 is drawn inset by 2 pixels; with a
				// 16-pixel row it is 12 pixels wide and the name starts at x = 20.
				e.Graphics.FillRectangle(brush, e.Bounds.Left + 2, e.Bounds.Top + 2, e.Bounds.Height - 4, e.Bounds.Height - 4);
				e.Graphics.DrawRectangle(pen, e.Bounds.Left + 2, e.Bounds.Top + 2, e.Bounds.Height - 4, e.Bounds.Height - 4);
				e.Graphics.DrawString(category.acCategory, e.Font, brushFore, e.Bounds.Height + 4, (float)(e.Bounds.Top + 1));
			}
		}

		private void txtSubject_TextChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			// Only marks the change; the save happens on Leave.
			bDataChanged = true;
		}

		private void txtSubject_Leave(object sender, EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			if (this.bDataChanged)
			{
				// Passes bSaveNew false, so a new appointment is not saved here.
				this.SaveData(false, false);
			}
		}

		private void txtLocation_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			bDataChanged = true;
		}

		private void txtLocation_Leave(object sender, EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			if (this.bDataChanged)
			{
				this.SaveData(false, false);
			}
		}

		private void cmbCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			// Selection changes save at once.
			this.SaveData(false, false);
		}

		private void cmbImportance_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			this.SaveData(false, false);
		}

		private void cmbBusyStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			this.SaveData(false, false);
		}

		private void cbPrivate_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (bOwnAction)
				{
					return;
				}

				// Turning private on while quick archive is off only checks quick archive; that
				// box's handler then saves and applies the privacy with FLAG_QUICK_ARCH.
				if (this.cbPrivate.Checked && !this.cbQuickArch.Checked)
				{
					// No private, no access
					this.cbQuickArch.Checked = true;
				}
				else
				{
					this.SaveData(false, false);
					// For a saved appointment, SaveData has copied the check boxes into appoint
					// just before, so the privacy call gets the new flags.
					PrivacyDS.SetPrivacyForAppointment(appoint, PrivacyOp.FLAG_PRIVATE_AND_ARCH, appoint.apPrivate, appoint.apSensData, appoint.apQuickArch);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void cbSensData_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (bOwnAction)
				{
					return;
				}

				// Same rule as the private box: sensitive data forces quick archive on, and the
				// save then runs in the quick archive handler.
				if (this.cbSensData.Checked && !this.cbQuickArch.Checked)
				{
					// No private, no access
					this.cbQuickArch.Checked = true;
				}
				else
				{
					this.SaveData(false, false);
					PrivacyDS.SetPrivacyForAppointment(appoint, PrivacyOp.FLAG_SENS_DATA_AND_ARCH, appoint.apPrivate, appoint.apSensData, appoint.apQuickArch);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void cbQuickArch_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (bOwnAction)
				{
					return;
				}

				this.SaveData(false, false);
				// Also reached when the private or sensitive data handlers check this box in code.
				PrivacyDS.SetPrivacyForAppointment(appoint, PrivacyOp.FLAG_QUICK_ARCH, appoint.apPrivate, appoint.apSensData, appoint.apQuickArch);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Moves the end to the start plus 30 minutes when a start time is checked and not
		/// midnight; otherwise the end becomes the start day with no time.
		/// </summary>
		private void dtpStartDate_ValueChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			try
			{
				// Set so the end picker changes below do not start their own saves; it is cleared
				// before the save that follows.
				bOwnAction = true;

				DateTime _startTime = this.dtpStartDate.Value.Date;
				if (this.dtpStartTime.Checked)
				{
					if (this.dtpStartTime.Value.TimeOfDay.Ticks > 0)
					{
						_startTime = _startTime.Add(this.dtpStartTime.Value.TimeOfDay).AddMinutes(30);
					}
				}
				this.dtpEndDate.Value = _startTime.Date;
				this.dtpEndTime.Value = _startTime;
				// Example: a start of 09:00 gives an end of 09:30 with the end time checked, while
				// a start with no time gives an unchecked end time.
				this.dtpEndTime.Checked = (this.dtpEndTime.Value.TimeOfDay.Ticks != 0);

				bOwnAction = false;
				// True recomputes the reminder time, since it depends on the start.
				this.SaveData(false, true);
			}
			catch (Exception ex)
			{
				bOwnAction = false;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Same as the start date handler, but the end is placed one hour after the start.
		/// </summary>
		private void dtpStartTime_ValueChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}

			try
			{
				bOwnAction = true;

				DateTime _startTime = this.dtpStartDate.Value.Date;
				if (this.dtpStartTime.Checked)
				{
					if (this.dtpStartTime.Value.TimeOfDay.Ticks > 0)
					{
						_startTime = _startTime.Add(this.dtpStartTime.Value.TimeOfDay).AddHours(1);
					}
				}
				// Example: a start of 23:00 gives an end of 00:00 on the next day, and its end
				// time checkbox is cleared because the time of day is zero.
				this.dtpEndDate.Value = _startTime.Date;
				this.dtpEndTime.Value = _startTime;
				this.dtpEndTime.Checked = (this.dtpEndTime.Value.TimeOfDay.Ticks != 0);

				bOwnAction = false;
				this.SaveData(false, true);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void dtpEndDate_ValueChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}

			// End changes do not move the reminder, so the stored reminder time is reread.
			this.SaveData(false, false);
		}

		private void dtpEndTime_ValueChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}

			this.SaveData(false, false);
		}

		private void cmbReminder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			
			// A new reminder choice recomputes the reminder time.
			this.SaveData(false, true);
		}

		private void SetRecurrenceValues()
		{
			// Restores the earlier value at the end, so calling this from populateGrid does not
			// end that method's silent mode early.
			bool prevAction = bOwnAction;
			bOwnAction = true;

			try
			{
				bool bEditContacts = Permissions.IsEditContactUser();

				// Users without edit rights always see this box unchecked.
				this.cbRecurrence.Checked = bEditContacts && appoint.recurrence != null;
			
				// Recurrence values
				this.dtpStartDate.Visible = (appoint.recurrence == null);
				this.dtpEndDate.Visible = (appoint.recurrence == null);
				this.dtpStartTime.Visible = (appoint.recurrence == null);
				this.dtpEndTime.Visible = (appoint.recurrence == null);
				this.lblStartTime.Visible = (appoint.recurrence == null);
				this.lblEndTime.Visible = (appoint.recurrence == null);
				this.lblRecurrenceDesc.Visible = (appoint.recurrence != null);

				this.dtpStartDate.Enabled = (bEditContacts && appoint.recurrence == null);
				this.dtpEndDate.Enabled = (bEditContacts && appoint.recurrence == null);
				this.dtpStartTime.Enabled = (bEditContacts && appoint.recurrence == null);
				this.dtpEndTime.Enabled = (bEditContacts && appoint.recurrence == null);
			
				// A series without end date, start time or end time falls back to its start date,
				// the start day at midnight, or the end day at midnight.
				if (appoint.recurrence != null)
				{
					this.dtpStartDate.Value = appoint.recurrence.arStartDate;
					this.dtpEndDate.Value = (appoint.recurrence.arEndDate != null ? (DateTime)appoint.recurrence.arEndDate : appoint.recurrence.arStartDate);
					this.dtpStartTime.Value = (appoint.recurrence.arStartTime != null ? (DateTime)appoint.recurrence.arStartTime : appoint.recurrence.arStartDate.Date);
					this.dtpEndTime.Value = (appoint.recurrence.arEndTime != null ? (DateTime)appoint.recurrence.arEndTime : this.dtpEndDate.Value.Date);
					this.lblRecurrenceDesc.Text = AppointUtils.GetRecurrenceDescription(appoint.recurrence);
				}
				else
				{
					this.dtpStartDate.Value = appoint.apStartTime.Date;
					this.dtpEndDate.Value = appoint.apEndTime.Date;
					this.dtpStartTime.Value = appoint.apStartTime;
					this.dtpEndTime.Value = appoint.apEndTime;
					// A time at exactly midnight is shown as an unchecked time, matching how
					// SaveData stores an unchecked time.
					this.dtpStartTime.Checked = (this.dtpStartTime.Value.TimeOfDay.Ticks != 0);
					this.dtpEndTime.Checked = (this.dtpEndTime.Value.TimeOfDay.Ticks != 0);
					this.lblRecurrenceDesc.Text = string.Empty;
				}
			}
			catch (Exception e)
			{
				Globals.ShowError(e);
			}
			bOwnAction = prevAction;
		}

		private void cbRecurrence_CheckedChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}

			// Checking the box opens the same dialog as the button; the dialog result decides
			// whether a recurrence is kept.
			if (this.cbRecurrence.Checked)
			{
				// Launch recurrence dialog
				this.btnRecurrence_Click(sender, e);
			}
			else
			{
				// Uncheck and delete recurrence object
				if (appoint.recurrence != null && appoint.recurrence.arID != 0)
				{
					// Only a recurrence already stored (arID not 0) is marked deleted in the
					// database; an unsaved one is simply dropped.
					appoint.recurrence.arValid = false;
					appoint.recurrence.arDeleted = DateTime.Now;
					appoint.recurrence.arDeletedBy = Globals.loggedUserID;
					BaseDAO.SaveData(appoint.recurrence);
				}
				appoint.recurrence = null;
				// Runs before SaveData, so the pickers show the appointment's own times again and
				// SaveData, now without a recurrence, reads them.
				SetRecurrenceValues();
				this.SaveData(false, false);

				// Recurrence event handler
				if (this.recurrenceChanged != null)
				{
					this.recurrenceChanged(this, null);
				}
			}
		}

		private void btnRecurrence_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (appoint.recurrence == null)
				{
					// A new series takes the typed times
					appoint.apStartTime = this.dtpStartDate.Value.Date.Add(this.dtpStartTime.Checked ? this.dtpStartTime.Value.TimeOfDay : TimeSpan.Zero);
					appoint.apEndTime = this.dtpEndDate.Value.Date.Add(this.dtpEndTime.Checked ? this.dtpEndTime.Value.TimeOfDay : TimeSpan.Zero);
				}
				// Gets the current recurrence, null when there is none yet, together with the
				// appointment.
				AppointRecurrenceDialog arDialog = new AppointRecurrenceDialog(appoint.recurrence, appoint);

				arDialog.ShowDialog(this);

				if (arDialog.ClosedWithOk)
				{
					// Recurrence has change
					SetRecurrenceValues();
					this.SaveData(false, false);

					// Recurrence event handler
					if (this.recurrenceChanged != null)
					{
						this.recurrenceChanged(this, null);
					}
				}
				else
				{
					SetRecurrenceValues();	// cancelled: the check box follows the recurrence again
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnSelectProcess_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Nothing changes if the dialog closes without a selected process.
				SelectActiveProcessDialog dialog = new SelectActiveProcessDialog();
				dialog.ShowDialog(this);

				if (dialog.SelectedProcess != null)
				{
					this.appoint.process = dialog.SelectedProcess;
					this.txtProcess.Text = this.appoint.process.FullName();
					this.SaveData(false, false);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnRemoveProcess_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Unlinks the process in memory; SaveData writes it for saved appointments only.
				appoint.process = null;
				this.txtProcess.Text = string.Empty;
				this.SaveData(false, false);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void txtProcess_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Clicking the link with no linked process does nothing.
			if (appoint.process == null)
			{
				return;
			}

			try
			{
                ObjectFrames.OpenObjectFrame(appoint.process);
            }
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void AppointDataPanel_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{			
				// No contacts
				Object obj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatProcess.Name);
				if (obj != null)
				{
					// A process object
					e.Effect = DragDropEffects.Copy;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		
		private void AppointDataPanel_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				Object obj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatProcess.Name);
				if (obj == null)
				{
					return;
				}
				if (appoint == null)
				{
					return;
				}
				// Copy and Link both copy the process onto the appointment; any other effect moves
				// it.
				if (e.Effect == DragDropEffects.Copy || e.Effect == DragDropEffects.Link)
				{
					ClipCopyDS.CopyObject(obj, appoint);
				}
				else // Move
				{
					ClipMoveDS.MoveObject(obj, appoint);
				}
				// The label is refreshed from the appointment; this handler does not call SaveData
				// itself.
				this.txtProcess.Text = (appoint.process != null ? appoint.process.FullName() : string.Empty);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointDataPanel));
            this.gboxSubject = new System.Windows.Forms.GroupBox();
            this.cmbImportance = new System.Windows.Forms.ComboBox();
            this.lblImportance = new System.Windows.Forms.Label();
            this.cmbBusyStatus = new System.Windows.Forms.ComboBox();
            this.lblBusyStatus = new System.Windows.Forms.Label();
            this.cmbCategory = new System.Windows.Forms.ComboBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.gboxStartEnd = new System.Windows.Forms.GroupBox();
            this.txtNextRemind = new System.Windows.Forms.TextBox();
            this.cmbReminder = new System.Windows.Forms.ComboBox();
            this.lblReminder = new System.Windows.Forms.Label();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.lblEndTime = new System.Windows.Forms.Label();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblRecurrenceDesc = new System.Windows.Forms.Label();
            this.cbRecurrence = new System.Windows.Forms.CheckBox();
            this.btnRecurrence = new System.Windows.Forms.Button();
            this.gboxChecks = new System.Windows.Forms.GroupBox();
            this.cbSensData = new System.Windows.Forms.CheckBox();
            this.cbQuickArch = new System.Windows.Forms.CheckBox();
            this.cbPrivate = new System.Windows.Forms.CheckBox();
            this.gboxRecurrenceDesc = new System.Windows.Forms.GroupBox();
            this.txtProcess = new System.Windows.Forms.LinkLabel();
            this.lblProcess = new System.Windows.Forms.Label();
            this.btnSelectProcess = new System.Windows.Forms.Button();
            this.btnRemoveProcess = new System.Windows.Forms.Button();
            this.gboxSubject.SuspendLayout();
            this.gboxStartEnd.SuspendLayout();
            this.gboxChecks.SuspendLayout();
            this.gboxRecurrenceDesc.SuspendLayout();
            this.SuspendLayout();
            // 
            // gboxSubject
            // 
            this.gboxSubject.AccessibleDescription = null;
            this.gboxSubject.AccessibleName = null;
            resources.ApplyResources(this.gboxSubject, "gboxSubject");
            this.gboxSubject.BackgroundImage = null;
            this.gboxSubject.Controls.Add(this.cmbImportance);
            this.gboxSubject.Controls.Add(this.lblImportance);
            this.gboxSubject.Controls.Add(this.cmbBusyStatus);
            this.gboxSubject.Controls.Add(this.lblBusyStatus);
            this.gboxSubject.Controls.Add(this.cmbCategory);
            this.gboxSubject.Controls.Add(this.lblCategory);
            this.gboxSubject.Controls.Add(this.txtLocation);
            this.gboxSubject.Controls.Add(this.lblLocation);
            this.gboxSubject.Controls.Add(this.txtSubject);
            this.gboxSubject.Controls.Add(this.lblSubject);
            this.gboxSubject.Font = null;
            this.gboxSubject.Name = "gboxSubject";
            this.gboxSubject.TabStop = false;
            // 
            // cmbImportance
            // 
            this.cmbImportance.AccessibleDescription = null;
            this.cmbImportance.AccessibleName = null;
            resources.ApplyResources(this.cmbImportance, "cmbImportance");
            this.cmbImportance.BackgroundImage = null;
            this.cmbImportance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImportance.Font = null;
            this.cmbImportance.FormattingEnabled = true;
            this.cmbImportance.Name = "cmbImportance";
            this.cmbImportance.SelectedIndexChanged += new System.EventHandler(this.cmbImportance_SelectedIndexChanged);
            // 
            // lblImportance
            // 
            this.lblImportance.AccessibleDescription = null;
            this.lblImportance.AccessibleName = null;
            resources.ApplyResources(this.lblImportance, "lblImportance");
            this.lblImportance.Font = null;
            this.lblImportance.Name = "lblImportance";
            // 
            // cmbBusyStatus
            // 
            this.cmbBusyStatus.AccessibleDescription = null;
            this.cmbBusyStatus.AccessibleName = null;
            resources.ApplyResources(this.cmbBusyStatus, "cmbBusyStatus");
            this.cmbBusyStatus.BackgroundImage = null;
            this.cmbBusyStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBusyStatus.Font = null;
            this.cmbBusyStatus.FormattingEnabled = true;
            this.cmbBusyStatus.Items.AddRange(new object[] {
            resources.GetString("cmbBusyStatus.Items"),
            resources.GetString("cmbBusyStatus.Items1"),
            resources.GetString("cmbBusyStatus.Items2"),
            resources.GetString("cmbBusyStatus.Items3")});
            this.cmbBusyStatus.Name = "cmbBusyStatus";
            this.cmbBusyStatus.SelectedIndexChanged += new System.EventHandler(this.cmbBusyStatus_SelectedIndexChanged);
            // 
            // lblBusyStatus
            // 
            this.lblBusyStatus.AccessibleDescription = null;
            this.lblBusyStatus.AccessibleName = null;
            resources.ApplyResources(this.lblBusyStatus, "lblBusyStatus");
            this.lblBusyStatus.Font = null;
            this.lblBusyStatus.Name = "lblBusyStatus";
            // 
            // cmbCategory
            // 
            this.cmbCategory.AccessibleDescription = null;
            this.cmbCategory.AccessibleName = null;
            resources.ApplyResources(this.cmbCategory, "cmbCategory");
            this.cmbCategory.BackgroundImage = null;
            this.cmbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCategory.Font = null;
            this.cmbCategory.FormattingEnabled = true;
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.SelectedIndexChanged += new System.EventHandler(this.cmbCategory_SelectedIndexChanged);
            // 
            // lblCategory
            // 
            this.lblCategory.AccessibleDescription = null;
            this.lblCategory.AccessibleName = null;
            resources.ApplyResources(this.lblCategory, "lblCategory");
            this.lblCategory.Font = null;
            this.lblCategory.Name = "lblCategory";
            // 
            // txtLocation
            // 
            this.txtLocation.AccessibleDescription = null;
            this.txtLocation.AccessibleName = null;
            resources.ApplyResources(this.txtLocation, "txtLocation");
            this.txtLocation.BackgroundImage = null;
            this.txtLocation.Font = null;
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.TextChanged += new System.EventHandler(this.txtLocation_TextChanged);
            // 
            // lblLocation
            // 
            this.lblLocation.AccessibleDescription = null;
            this.lblLocation.AccessibleName = null;
            resources.ApplyResources(this.lblLocation, "lblLocation");
            this.lblLocation.Font = null;
            this.lblLocation.Name = "lblLocation";
            // 
            // txtSubject
            // 
            this.txtSubject.AccessibleDescription = null;
            this.txtSubject.AccessibleName = null;
            resources.ApplyResources(this.txtSubject, "txtSubject");
            this.txtSubject.BackgroundImage = null;
            this.txtSubject.Font = null;
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.TextChanged += new System.EventHandler(this.txtSubject_TextChanged);
            // 
            // lblSubject
            // 
            this.lblSubject.AccessibleDescription = null;
            this.lblSubject.AccessibleName = null;
            resources.ApplyResources(this.lblSubject, "lblSubject");
            this.lblSubject.Font = null;
            this.lblSubject.Name = "lblSubject";
            // 
            // gboxStartEnd
            // 
            this.gboxStartEnd.AccessibleDescription = null;
            this.gboxStartEnd.AccessibleName = null;
            resources.ApplyResources(this.gboxStartEnd, "gboxStartEnd");
            this.gboxStartEnd.BackgroundImage = null;
            this.gboxStartEnd.Controls.Add(this.txtNextRemind);
            this.gboxStartEnd.Controls.Add(this.cmbReminder);
            this.gboxStartEnd.Controls.Add(this.lblReminder);
            this.gboxStartEnd.Controls.Add(this.dtpEndTime);
            this.gboxStartEnd.Controls.Add(this.lblEndTime);
            this.gboxStartEnd.Controls.Add(this.dtpEndDate);
            this.gboxStartEnd.Controls.Add(this.dtpStartTime);
            this.gboxStartEnd.Controls.Add(this.lblStartTime);
            this.gboxStartEnd.Controls.Add(this.dtpStartDate);
            this.gboxStartEnd.Controls.Add(this.lblRecurrenceDesc);
            this.gboxStartEnd.Font = null;
            this.gboxStartEnd.Name = "gboxStartEnd";
            this.gboxStartEnd.TabStop = false;
            // 
            // txtNextRemind
            // 
            this.txtNextRemind.AccessibleDescription = null;
            this.txtNextRemind.AccessibleName = null;
            resources.ApplyResources(this.txtNextRemind, "txtNextRemind");
            this.txtNextRemind.BackgroundImage = null;
            this.txtNextRemind.Font = null;
            this.txtNextRemind.Name = "txtNextRemind";
            this.txtNextRemind.ReadOnly = true;
            // 
            // cmbReminder
            // 
            this.cmbReminder.AccessibleDescription = null;
            this.cmbReminder.AccessibleName = null;
            resources.ApplyResources(this.cmbReminder, "cmbReminder");
            this.cmbReminder.BackgroundImage = null;
            this.cmbReminder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReminder.Font = null;
            this.cmbReminder.FormattingEnabled = true;
            this.cmbReminder.Name = "cmbReminder";
            this.cmbReminder.SelectedIndexChanged += new System.EventHandler(this.cmbReminder_SelectedIndexChanged);
            // 
            // lblReminder
            // 
            this.lblReminder.AccessibleDescription = null;
            this.lblReminder.AccessibleName = null;
            resources.ApplyResources(this.lblReminder, "lblReminder");
            this.lblReminder.Font = null;
            this.lblReminder.Name = "lblReminder";
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.AccessibleDescription = null;
            this.dtpEndTime.AccessibleName = null;
            resources.ApplyResources(this.dtpEndTime, "dtpEndTime");
            this.dtpEndTime.BackgroundImage = null;
            this.dtpEndTime.CalendarFont = null;
            this.dtpEndTime.Checked = false;
            this.dtpEndTime.Font = null;
            this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndTime.Name = "dtpEndTime";
            this.dtpEndTime.ShowCheckBox = true;
            this.dtpEndTime.ShowUpDown = true;
            this.dtpEndTime.ValueChanged += new System.EventHandler(this.dtpEndTime_ValueChanged);
            // 
            // lblEndTime
            // 
            this.lblEndTime.AccessibleDescription = null;
            this.lblEndTime.AccessibleName = null;
            resources.ApplyResources(this.lblEndTime, "lblEndTime");
            this.lblEndTime.Font = null;
            this.lblEndTime.Name = "lblEndTime";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.AccessibleDescription = null;
            this.dtpEndDate.AccessibleName = null;
            resources.ApplyResources(this.dtpEndDate, "dtpEndDate");
            this.dtpEndDate.BackgroundImage = null;
            this.dtpEndDate.CalendarFont = null;
            this.dtpEndDate.CustomFormat = null;
            this.dtpEndDate.Font = null;
            this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.ValueChanged += new System.EventHandler(this.dtpEndDate_ValueChanged);
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.AccessibleDescription = null;
            this.dtpStartTime.AccessibleName = null;
            resources.ApplyResources(this.dtpStartTime, "dtpStartTime");
            this.dtpStartTime.BackgroundImage = null;
            this.dtpStartTime.CalendarFont = null;
            this.dtpStartTime.Checked = false;
            this.dtpStartTime.Font = null;
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.ShowCheckBox = true;
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpStartTime_ValueChanged);
            // 
            // lblStartTime
            // 
            this.lblStartTime.AccessibleDescription = null;
            this.lblStartTime.AccessibleName = null;
            resources.ApplyResources(this.lblStartTime, "lblStartTime");
            this.lblStartTime.Font = null;
            this.lblStartTime.Name = "lblStartTime";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.AccessibleDescription = null;
            this.dtpStartDate.AccessibleName = null;
            resources.ApplyResources(this.dtpStartDate, "dtpStartDate");
            this.dtpStartDate.BackgroundImage = null;
            this.dtpStartDate.CalendarFont = null;
            this.dtpStartDate.CustomFormat = null;
            this.dtpStartDate.Font = null;
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // lblRecurrenceDesc
            // 
            this.lblRecurrenceDesc.AccessibleDescription = null;
            this.lblRecurrenceDesc.AccessibleName = null;
            resources.ApplyResources(this.lblRecurrenceDesc, "lblRecurrenceDesc");
            this.lblRecurrenceDesc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRecurrenceDesc.Font = null;
            this.lblRecurrenceDesc.Name = "lblRecurrenceDesc";
            // 
            // cbRecurrence
            // 
            this.cbRecurrence.AccessibleDescription = null;
            this.cbRecurrence.AccessibleName = null;
            resources.ApplyResources(this.cbRecurrence, "cbRecurrence");
            this.cbRecurrence.BackgroundImage = null;
            this.cbRecurrence.Font = null;
            this.cbRecurrence.Name = "cbRecurrence";
            this.cbRecurrence.UseVisualStyleBackColor = true;
            this.cbRecurrence.CheckedChanged += new System.EventHandler(this.cbRecurrence_CheckedChanged);
            // 
            // btnRecurrence
            // 
            this.btnRecurrence.AccessibleDescription = null;
            this.btnRecurrence.AccessibleName = null;
            resources.ApplyResources(this.btnRecurrence, "btnRecurrence");
            this.btnRecurrence.BackgroundImage = null;
            this.btnRecurrence.Font = null;
            this.btnRecurrence.Name = "btnRecurrence";
            this.btnRecurrence.UseVisualStyleBackColor = true;
            this.btnRecurrence.Click += new System.EventHandler(this.btnRecurrence_Click);
            // 
            // gboxChecks
            // 
            this.gboxChecks.AccessibleDescription = null;
            this.gboxChecks.AccessibleName = null;
            resources.ApplyResources(this.gboxChecks, "gboxChecks");
            this.gboxChecks.BackgroundImage = null;
            this.gboxChecks.Controls.Add(this.cbSensData);
            this.gboxChecks.Controls.Add(this.cbQuickArch);
            this.gboxChecks.Controls.Add(this.cbPrivate);
            this.gboxChecks.Font = null;
            this.gboxChecks.Name = "gboxChecks";
            this.gboxChecks.TabStop = false;
            // 
            // cbSensData
            // 
            this.cbSensData.AccessibleDescription = null;
            this.cbSensData.AccessibleName = null;
            resources.ApplyResources(this.cbSensData, "cbSensData");
            this.cbSensData.BackgroundImage = null;
            this.cbSensData.Font = null;
            this.cbSensData.Name = "cbSensData";
            this.cbSensData.UseVisualStyleBackColor = true;
            this.cbSensData.CheckedChanged += new System.EventHandler(this.cbSensData_CheckedChanged);
            // 
            // cbQuickArch
            // 
            this.cbQuickArch.AccessibleDescription = null;
            this.cbQuickArch.AccessibleName = null;
            resources.ApplyResources(this.cbQuickArch, "cbQuickArch");
            this.cbQuickArch.BackgroundImage = null;
            this.cbQuickArch.Font = null;
            this.cbQuickArch.Name = "cbQuickArch";
            this.cbQuickArch.UseVisualStyleBackColor = true;
            this.cbQuickArch.CheckedChanged += new System.EventHandler(this.cbQuickArch_CheckedChanged);
            // 
            // cbPrivate
            // 
            this.cbPrivate.AccessibleDescription = null;
            this.cbPrivate.AccessibleName = null;
            resources.ApplyResources(this.cbPrivate, "cbPrivate");
            this.cbPrivate.BackgroundImage = null;
            this.cbPrivate.Font = null;
            this.cbPrivate.Name = "cbPrivate";
            this.cbPrivate.UseVisualStyleBackColor = true;
            this.cbPrivate.CheckedChanged += new System.EventHandler(this.cbPrivate_CheckedChanged);
            // 
            // gboxRecurrenceDesc
            // 
            this.gboxRecurrenceDesc.AccessibleDescription = null;
            this.gboxRecurrenceDesc.AccessibleName = null;
            resources.ApplyResources(this.gboxRecurrenceDesc, "gboxRecurrenceDesc");
            this.gboxRecurrenceDesc.BackgroundImage = null;
            this.gboxRecurrenceDesc.Controls.Add(this.cbRecurrence);
            this.gboxRecurrenceDesc.Controls.Add(this.btnRecurrence);
            this.gboxRecurrenceDesc.Font = null;
            this.gboxRecurrenceDesc.Name = "gboxRecurrenceDesc";
            this.gboxRecurrenceDesc.TabStop = false;
            // 
            // txtProcess
            // 
            this.txtProcess.AccessibleDescription = null;
            this.txtProcess.AccessibleName = null;
            resources.ApplyResources(this.txtProcess, "txtProcess");
            this.txtProcess.AllowDrop = true;
            this.txtProcess.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtProcess.Font = null;
            this.txtProcess.Name = "txtProcess";
            this.txtProcess.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.txtProcess_LinkClicked);
            // 
            // lblProcess
            // 
            this.lblProcess.AccessibleDescription = null;
            this.lblProcess.AccessibleName = null;
            resources.ApplyResources(this.lblProcess, "lblProcess");
            this.lblProcess.Font = null;
            this.lblProcess.Name = "lblProcess";
            // 
            // btnSelectProcess
            // 
            this.btnSelectProcess.AccessibleDescription = null;
            this.btnSelectProcess.AccessibleName = null;
            resources.ApplyResources(this.btnSelectProcess, "btnSelectProcess");
            this.btnSelectProcess.BackgroundImage = null;
            this.btnSelectProcess.Font = null;
            this.btnSelectProcess.Image = global::belvitor.gui.Properties.Resources.work_processes2;
            this.btnSelectProcess.Name = "btnSelectProcess";
            this.btnSelectProcess.UseVisualStyleBackColor = true;
            this.btnSelectProcess.Click += new System.EventHandler(this.btnSelectProcess_Click);
            // 
            // btnRemoveProcess
            // 
            this.btnRemoveProcess.AccessibleDescription = null;
            this.btnRemoveProcess.AccessibleName = null;
            resources.ApplyResources(this.btnRemoveProcess, "btnRemoveProcess");
            this.btnRemoveProcess.BackgroundImage = null;
            this.btnRemoveProcess.Font = null;
            this.btnRemoveProcess.Image = global::belvitor.gui.Properties.Resources.btn_delete;
            this.btnRemoveProcess.Name = "btnRemoveProcess";
            this.btnRemoveProcess.UseVisualStyleBackColor = true;
            this.btnRemoveProcess.Click += new System.EventHandler(this.btnRemoveProcess_Click);
            // 
            // AppointDataPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnRemoveProcess);
            this.Controls.Add(this.btnSelectProcess);
            this.Controls.Add(this.txtProcess);
            this.Controls.Add(this.lblProcess);
            this.Controls.Add(this.gboxRecurrenceDesc);
            this.Controls.Add(this.gboxChecks);
            this.Controls.Add(this.gboxStartEnd);
            this.Controls.Add(this.gboxSubject);
            this.Name = "AppointDataPanel";
            this.gboxSubject.ResumeLayout(false);
            this.gboxSubject.PerformLayout();
            this.gboxStartEnd.ResumeLayout(false);
            this.gboxStartEnd.PerformLayout();
            this.gboxChecks.ResumeLayout(false);
            this.gboxChecks.PerformLayout();
            this.gboxRecurrenceDesc.ResumeLayout(false);
            this.gboxRecurrenceDesc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
