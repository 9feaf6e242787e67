/*
 * Shows the appointments for the dates picked on a month calendar, limited to the contacts checked
 * in a filter list, and lets the user edit the selected appointment in several detail panels. Load
 * fills both contact lists and moves the calendar to a target month. A month change marks busy
 * days and selects one or more dates. A day selection queries appointments for each selected range
 * and fills the list. Picking a row starts a background worker whose progress steps fill the
 * detail panels one at a time on the UI thread. The fields appointToSelect and dateRangeToSelect
 * carry a pending target between these handlers, and bOwnAction stops handlers from reacting to
 * changes the code makes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Pabo.Calendar;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.appointments.impex;
using belvitor.gui.contacts;
using belvitor.gui.customdata;
using belvitor.gui.documents;
using belvitor.gui.ds;
using belvitor.gui.ds.appointments;
using belvitor.gui.notes;
using belvitor.gui.events;
using belvitor.gui.printsend;
using belvitor.gui.security;
using belvitor.gui.tools;
using belvitor.gui.main;

namespace belvitor.gui.appointments {
	/// <summary>
	/// Child window for appointments; GetObjType reports APPOINTMENTS and GetObjID reports 0, since
	/// the window is not bound to one stored object.
	/// </summary>
	internal class AppointmentsFrame : Form, IChildForm {
		/// <summary>
		/// Appointment waiting to be selected, set by the constructor or the SelectedAppointment
		/// setter. Its start date takes priority over dateRangeToSelect in Load and MonthChanged.
		/// It is cleared once its row is found, and on closing.
		/// </summary>
		private Appointment appointToSelect;
		/// <summary>
		/// Date range waiting to be selected on the calendar; MonthChanged selects it once and then
		/// sets it to null.
		/// </summary>
		private DateRangeData dateRangeToSelect;
		/// <summary>
		/// True while the code itself changes worker checks or list rows, so that the
		/// SelectedIndexChanged and ItemCheck handlers return at once instead of reloading or
		/// writing to storage.
		/// </summary>
		private bool bOwnAction;

		public ObjTypes GetObjType() {
			return ObjTypes.APPOINTMENTS;
		}

		public long GetObjID() {
			return 0;
		}

		/// <summary>
		/// Reloads by rerunning the Load logic, which refills the contact lists and redoes the
		/// month and date selection; the cursor is reset on both the success and error paths.
		/// </summary>
		public void RefreshForm() {
			try {
				Cursor = Cursors.WaitCursor;
				
				AppointmentsFrame_Load(this, null);
				
				Cursor = Cursors.Default;
			} catch(Exception ex) {
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		public bool ProcessSysAction(SysAction action) {
			// No system actions are handled here, so the caller always gets false.
			return false;
		}

        /// <summary>
        /// Last tooltip text set by either list box's MouseMove handler; SetToolTip is called only
        /// when the text under the mouse differs from it.
        /// </summary>
        private String sCurTooltip = String.Empty;
		/// <summary>
		/// Accepts an Appointment or a DateRangeData to select after loading; null or any other
		/// type leaves both pending fields null. The fields are set before InitializeComponent so
		/// the Load handler sees them.
		/// </summary>
		internal AppointmentsFrame(Object oToSelect) {
			if(oToSelect != null) {
				if(oToSelect is Appointment) {
					appointToSelect = (Appointment)oToSelect;
				} else if(oToSelect is DateRangeData) {
					dateRangeToSelect = (DateRangeData)oToSelect;
				}
			}
			InitializeComponent();

			Icon = ResUtils.GetApplicationIcon();

			Load += new EventHandler(AppointmentsFrame_Load);
			FormClosing += new FormClosingEventHandler(AppointmentsFrame_FormClosing);

			calAppoints.Culture = LangUtils.GetSpecificCulture(Thread.CurrentThread.CurrentUICulture);
			calAppoints.DaySelected += new DaySelectedEventHandler(calAppoints_DaySelected);
			// Deselection goes to the same handler, so the list is rebuilt whether days are added
			// to or removed from the selection.
			calAppoints.DayDeselected += new DaySelectedEventHandler(calAppoints_DaySelected);
			calAppoints.MonthChanged += new MonthChangedEventHandler(calAppoints_MonthChanged);
			calAppoints.FooterClick += new ClickEventHandler(calAppoints_FooterClick);
			calAppoints.DayClick += new DayClickEventHandler(calAppoints_DayClick);
			calAppoints.DragOver += new DragEventHandler(calAppoints_DragOver);
			calAppoints.DragDrop += new DragEventHandler(calAppoints_DragDrop);
			
			lstAppoints.SelectedIndexChanged += new EventHandler(lstAppoints_SelectedIndexChanged);
			lstAppoints.ItemDrag += new ItemDragEventHandler(lstAppoints_ItemDrag);
			lstAppoints.DragOver += new DragEventHandler(lstAppoints_DragOver);
			lstAppoints.DragDrop += new DragEventHandler(lstAppoints_DragDrop);

			worker.DoWork += new DoWorkEventHandler(worker_DoWork);
			worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

			menuAppointments.Opening += new CancelEventHandler(menuAppointments_Opening);
			menuCalendar.Opening += new CancelEventHandler(menuCalendar_Opening);

			pnlBaseData.DataChanged += new DataChangedHandler(pnlBaseData_DataChanged);
			pnlBaseData.RecurrenceChanged += new RecurrenceChangedHandler(pnlBaseData_RecurrenceChanged);

			pnlContacts.ContactDocRequested += new ContactsTreePanel.ContactDocRequestedHandler(pnlContacts_ContactDocRequested);

			lstFilter.SelectedIndexChanged += new EventHandler(lstFilter_SelectedIndexChanged);
			lstFilter.DoubleClick += new EventHandler(lstFilter_DoubleClick);
            lstFilter.MouseMove += new MouseEventHandler(lstFilter_MouseMove);
			lstWorkers.ItemCheck += new ItemCheckEventHandler(lstWorkers_ItemCheck);
			lstWorkers.DoubleClick += new EventHandler(lstWorkers_DoubleClick);
            lstWorkers.MouseMove += new MouseEventHandler(lstWorkers_MouseMove);
		}

		private void AppointmentsFrame_Load(object sender, EventArgs e) {
			try {
				// The same contact list fills both boxes: lstWorkers for assigning contacts to the
				// selected appointment and lstFilter for limiting which appointments are listed.
				ArrayList filterContacts = CacheDAO.GetUserVisibleContacts(Globals.loggedUserID);

				lstWorkers.Items.Clear();
				lstWorkers.Items.AddRange(filterContacts.ToArray());

				lstFilter.Items.Clear();
				lstFilter.Items.AddRange(filterContacts.ToArray());

				DateTime date;
				// Target date: the range start if a range is pending, else today; a pending
				// appointment's start date then overrides both. Example: pending range from the
				// 3rd of March plus an appointment on the 10th of May gives the 10th of May.
				date = dateRangeToSelect != null ? dateRangeToSelect.DateFrom.Date : DateTime.Today;
				date = appointToSelect != null ? appointToSelect.apStartTime.Date : date;

				// Tracks whether the calendar's shown month had to move to reach the target date.
				bool isMonthChanged = false;
				if(calAppoints.ActiveMonth.Year != date.Year) {
					calAppoints.ActiveMonth.Year = date.Year;
					isMonthChanged = true;
				}
				if(calAppoints.ActiveMonth.Month != date.Month) {
					calAppoints.ActiveMonth.Month = date.Month;
					isMonthChanged = true;
				}

				// When the shown month already matches, the month handler is called directly so
				// that busy dates and the date selection are refreshed anyway; it does not read
				// the null event argument.
				if(!isMonthChanged) {
					calAppoints_MonthChanged(sender, null);
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void AppointmentsFrame_FormClosing(object sender, FormClosingEventArgs e) {
			try {
				// Each detail panel gets its closing call; the pending appointment is dropped so a
				// later reuse does not jump back to it.
				pnlBaseData.formClosing();
				pnlCustomData.formClosing();
				pnlNotes.formClosing();
				pnlDocuments.formClosing();
				pnlContacts.formClosing();
				appointToSelect = null;
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// With a selected row, enables the base data panel and the worker list; without one,
		/// disables them and clears the custom data, documents, notes and contacts panels by
		/// passing null.
		/// </summary>
		private void EnableDisablePanels() {
			if(lstAppoints.SelectedIndices.Count > 0) {
				FormUtils.EnableAllControls(pnlBaseData, true);
				lstWorkers.Enabled = true;
			} else {
				FormUtils.EnableAllControls(pnlBaseData, false);
				lstWorkers.Enabled = false;

				pnlCustomData.populateGrid(null);
				pnlDocuments.populateGrid(null);
				pnlNotes.populateGrid(null);
				pnlContacts.populateTree(null);
			}
		}

		private void calAppoints_FooterClick(object sender, ClickEventArgs e) {
			try {
				// The footer jumps to today; the selection is cleared first so today ends up as
				// the only selected date.
				calAppoints.ClearSelection();
				calAppoints.SelectDate(System.DateTime.Today);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void calAppoints_MonthChanged(object sender, MonthChangedEventArgs e) {
			try {
				// Busy days are marked for the shown month before the selection is rebuilt. The
				// target is then chosen in order: a pending appointment's date, else a pending
				// range (used once), else the same day number as today within the shown month.
				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints.ClearSelection();

				if(appointToSelect != null) {
					DateTime date = appointToSelect.apStartTime.Date;
					calAppoints.SelectDate(date);
				} else if(dateRangeToSelect != null) {
					calAppoints.SelectArea(dateRangeToSelect.DateFrom, dateRangeToSelect.DateTill);
					// Consumed here, so later month changes fall through to the default date
					// instead of reselecting the range.
					dateRangeToSelect = null;
				} else {
					// Day 1 is the fallback when today's day number does not exist in the shown
					// month.
					DateTime date = new DateTime(calAppoints.ActiveMonth.Year, calAppoints.ActiveMonth.Month, 1);

					try {
						// Example: on the 31st with April shown, the DateTime constructor throws,
						// the empty catch swallows it, and the 1st of April stays selected.
						date = new DateTime(calAppoints.ActiveMonth.Year, calAppoints.ActiveMonth.Month, DateTime.Today.Day);
					} catch(Exception) {
					}

					calAppoints.SelectDate(date);
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// On a right click, a date outside the current selection replaces it, so the calendar menu
		/// acts on the clicked date. A right click inside a multi-date selection keeps the whole
		/// selection. The event gives the date as text, which is parsed with the current culture.
		/// </summary>
		private void calAppoints_DayClick(object sender, DayClickEventArgs e) {
			try {
				if(e.Button == MouseButtons.Right) {
					DateTime date = DateTime.Parse(e.Date);
					if(!calAppoints.SelectedDates.Contains(date)) {
						calAppoints.ClearSelection();
						calAppoints.SelectDate(date);
					}
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Not run while the worker is busy, so the list is not cleared under a running panel load.
		/// The selected dates are merged into ranges and appointments are fetched per range. They
		/// are filtered by the checked filter contacts and added once per apID. Example: selecting
		/// the 1st to 2nd and the 5th gives two ranges; an apID returned for both ranges is listed
		/// once.
		/// </summary>
		private void calAppoints_DaySelected(object sender, DaySelectedEventArgs e) {
			if(worker.IsBusy)
				return;
			try {
				lstAppoints.Items.Clear();

				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				IList addIDs = new System.Collections.ArrayList();
				foreach(DateRangeData dateRange in dateRanges) {
					ArrayList appoints = AppointDAO.GetValidAppointsInDateRange(dateRange.DateFrom, dateRange.DateTill);
					AppointmentsDS.FilterAppointsByWorkers(appoints, lstFilter.CheckedItems, false);

					foreach(belvitor.db.model.Appointment appoint in appoints) {
						if(!addIDs.Contains(appoint.apID)) {
							addIDs.Add(appoint.apID);

							ListViewItem item = AppointUtils.AppointToListItem(appoint);
							lstAppoints.Items.Add(item);
						}
					}
				}

				// A pending appointment is selected through the setter, which may reload if it is
				// not in the list. Otherwise the first row is selected, which triggers the panel
				// load.
				if(appointToSelect != null) {
					this.SelectedAppointment = appointToSelect;
				} else if(lstAppoints.Items.Count > 0) {
					lstAppoints.Items[0].Selected = true;
				}

				EnableDisablePanels();
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// With MultiSelect off, SelectedItems[0] is the only selected row. A row change while
		/// panels are still loading cancels the worker and shows an error instead of loading the
		/// new row. Otherwise the window title gets the subject and the worker starts.
		/// </summary>
		private void lstAppoints_SelectedIndexChanged(object sender, EventArgs e) {
			if(bOwnAction)
				return;

			if(lstAppoints.SelectedItems.Count == 0) {
				EnableDisablePanels();
				return;
			}

			try {
				if(worker.IsBusy) {
					worker.CancelAsync();
					throw new Exception(LangUtils.GetResString("workerBusy"));
				}

				Appointment appoint = (Appointment)lstAppoints.SelectedItems[0].Tag;
				Text = LangUtils.GetResString("appointmentsTitle") + (appoint != null ? " - " + appoint.apSubject : "");
				EnableDisablePanels();

				worker.RunWorkerAsync(this);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Runs off the UI thread and does no data access itself. It reports five steps, 20 to 100,
		/// and the ProgressChanged handler fills one panel per step. Cancellation is checked after
		/// each report and ends the work with e.Cancel set.
		/// </summary>
		private void worker_DoWork(object sender, DoWorkEventArgs e) {
			try {
				worker.ReportProgress(20);
				if(worker.CancellationPending) throw new OperationCanceledException();

				worker.ReportProgress(40);
				if(worker.CancellationPending) throw new OperationCanceledException();

				worker.ReportProgress(60);
				if(worker.CancellationPending) throw new OperationCanceledException();

				worker.ReportProgress(80);
				if(worker.CancellationPending) throw new OperationCanceledException();

				worker.ReportProgress(100);
				if(worker.CancellationPending) throw new OperationCanceledException();
			} catch(OperationCanceledException) {
				e.Cancel = true;
			} catch(Exception) {
				throw;
			}
		}

		/// <summary>
		/// Runs on the UI thread for each reported step. It reads the selected row when the step is
		/// delivered, so a row change during loading means later steps use the new row. With no
		/// selection it returns before updating the status progress.
		/// </summary>
		private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			if(lstAppoints.SelectedItems.Count == 0)
				return;

			try {
				Cursor = Cursors.WaitCursor;

				Appointment appoint = (Appointment)lstAppoints.SelectedItems[0].Tag;
				switch(e.ProgressPercentage) {
					case 20:
						// Step 20 fills the base fields from the appointment's own start, end and
						// subject, and sets the worker checks.
						pnlBaseData.populateGrid(appoint, null, null, appoint.apStartTime, appoint.apEndTime, appoint.apSubject);
						PopulateWorkersList(appoint);
						break;
					case 40:
						// Steps 40 to 100 each wrap the appointment in its own data source for one
						// panel: custom data, notes, documents, then contacts.
						IBaseDS customData = new AppointCustomDataDS(appoint);
						pnlCustomData.populateGrid(customData);
						break;
					case 60:
						IBaseDS notes = new AppointNotesDS(appoint);
						pnlNotes.populateGrid(notes);
						break;
					case 80:
						IBaseDS documents = new AppointDocumentsDS(appoint);
						pnlDocuments.populateGrid(documents);
						break;
					case 100:
						IBaseDS contacts = new AppointContactsDS(appoint);
						pnlContacts.populateTree(contacts);
						break;
				}

				Cursor = Cursors.Default;
			} catch(Exception ex) {
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
			// The status progress is updated even when filling that step's panel failed.
			Globals.ShowStatusProgress(e.ProgressPercentage);
		}

		/// <summary>
		/// Cancellation ends silently; only a real error from the work is shown.
		/// </summary>
		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			Cursor = Cursors.Default;
			if(e.Cancelled || e.Error != null) {
				if(e.Error != null) {
					Globals.ShowError(e.Error);
				}
			}
		}

		/// <summary>
		/// Checks each listed contact whose coID is in the appointment's apWrID and unchecks the
		/// rest. bOwnAction keeps lstWorkers_ItemCheck from writing these changes back to storage.
		/// </summary>
		private void PopulateWorkersList(Appointment appoint) {
			bOwnAction = true;
			try {
				for(int i = 0; i < lstWorkers.Items.Count; i++) {
					Contact contact = (Contact)lstWorkers.Items[i];

					lstWorkers.SetItemChecked(i, appoint.apWrID.Contains(contact.coID));
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
			// Reset after the try/catch, so an error does not leave the flag stuck on.
			bOwnAction = false;
		}

		/// <summary>
		/// A changed appointment refreshes its list row. Busy dates are recomputed only for a
		/// non-recurring appointment (no recurrence or arValid false) whose start or end time is
		/// exactly midnight. Example: 00:00 to 10:00 recomputes, 09:30 to 10:00 does not.
		/// </summary>
		private void pnlBaseData_DataChanged(object source, DataChangeEventArgs e) {
			if(e.dataObj is Appointment) {
				ChangeListItemText((Appointment)e.dataObj);
                Appointment appointment = (Appointment)e.dataObj;
                if (appointment.recurrence == null || appointment.recurrence.arValid == false)
				{
					DateTime startTime = appointment.apStartTime;
					TimeSpan startTimeSpan = startTime.TimeOfDay;
					if(startTimeSpan.TotalMinutes == 0 || appointment.apEndTime.TimeOfDay.TotalMinutes == 0)
					{
						AppointUtils.SetMonthBusyDates(calAppoints);
					}
				}
			}
		}

		/// <summary>
		/// A recurrence change always recomputes busy dates, then rebuilds the selected row's text.
		/// </summary>
		private void pnlBaseData_RecurrenceChanged(object source, EventArgs e) {
			AppointUtils.SetMonthBusyDates(calAppoints);

			try {
				if(lstAppoints.SelectedIndices.Count > 0) {
					Appointment ap = (Appointment)lstAppoints.SelectedItems[0].Tag;
					ChangeListItemText(ap);
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Replaces each row whose Tag has the same apID with a new item built from the given
		/// appointment and selects it. bOwnAction stops the selection change from restarting the
		/// panel load.
		/// </summary>
		private void ChangeListItemText(Appointment appoint) {
			bOwnAction = true;
			try {
				for(int i = 0; i < lstAppoints.Items.Count; i++) {
					ListViewItem item = lstAppoints.Items[i];
					Appointment item_appoint = (Appointment)item.Tag;

					if(item_appoint.apID == appoint.apID) {
						item = AppointUtils.AppointToListItem(appoint);
						lstAppoints.Items[i] = item;
						item.Selected = true;
					}
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
			bOwnAction = false;
		}

		#region Menu "Appointments"
		/// <summary>
		/// Add, delete, copy, paste, import and export need control permission; printing, sending
		/// and exporting documents need edit permission. Delete and the document actions also need
		/// a selected row. Copy Here and Move Here also need an appointment on the clipboard.
		/// </summary>
		private void menuAppointments_Opening(object sender, CancelEventArgs e) {
			try {
				Appointment appoint = lstAppoints.SelectedItems.Count > 0 ? (Appointment)lstAppoints.SelectedItems[0].Tag : null;
				bool canControl = Permissions.IsControlContactUser();
				bool canEdit = Permissions.IsEditContactUser();

				menuAppointmentAddNew.Enabled = canControl;
				menuAppointmentDelete.Enabled = canControl && appoint != null;

				menuAppointmentPrintDocs.Enabled = canEdit && appoint != null;
				menuAppointmentSendDocs.Enabled = canEdit && appoint != null;
				menuAppointmentExportDocs.Enabled = canEdit && appoint != null;

				object data = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				menuAppointmentCopyFrom.Enabled = canControl;
				menuAppointmentCopyHere.Enabled = canControl && data != null;
				menuAppointmentMoveHere.Enabled = canControl && data != null;

				menuAppointmentImportOutlook.Enabled = canControl;
				menuAppointmentExportOutlook.Enabled = canControl;
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void menuAppointmentAddNew_Click(object sender, EventArgs e) {
			menuCalendarNewAppointment_Click(sender, e);
		}

		/// <summary>
		/// After the user confirms, deletes the selected appointment from storage, removes its row
		/// and recomputes busy dates. It then selects the first remaining row, which starts loading
		/// its panels.
		/// </summary>
		private void menuAppointmentDelete_Click(object sender, EventArgs e) {
			if(lstAppoints.SelectedItems.Count == 0 || !Globals.AskAreYouSure())
				return;

			try {
				Cursor = Cursors.WaitCursor;

				Appointment appoint = (Appointment)lstAppoints.SelectedItems[0].Tag;

				DeleteDS.DeleteAppointment(appoint);

				lstAppoints.SelectedItems[0].Remove();
				AppointUtils.SetMonthBusyDates(calAppoints);

				if(lstAppoints.Items.Count > 0) {
					lstAppoints.Items[0].Selected = true;
				}

				EnableDisablePanels();

                Cursor = Cursors.Default;
			} catch(Exception ex) {
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Looks the appointment up by apID; a null value searches for apID 0. If the appointment
		/// is not listed and none is pending, it becomes pending and Load moves the calendar to its
		/// start date. That reload's DaySelected comes back here and finds it. The pending check
		/// keeps the nested call from reloading again.
		/// </summary>
		internal Appointment SelectedAppointment {
			set {
				bool bFound = false;
				long apID = (value != null ? value.apID : 0);
				for(int i = 0; i < lstAppoints.Items.Count; i++) {
					ListViewItem item = lstAppoints.Items[i];
					Appointment item_appoint = (Appointment)item.Tag;
					if(item_appoint.apID == apID) {
						lstAppoints.Items[i].Selected = true;
						appointToSelect = null;
						bFound = true;
						break;
					}
				}

				if(!bFound && appointToSelect == null) {
					appointToSelect = value;

					AppointmentsFrame_Load(this, null);

					appointToSelect = null;
				}
			}
		}

		/// <summary>
		/// Stores the range and runs the month handler at once to select it; the calendar's shown
		/// month is not changed here.
		/// </summary>
		internal DateRangeData SelectedDateRange {
			set {
				dateRangeToSelect = value;

				calAppoints_MonthChanged(null, null);
			}
		}
		#endregion Menu "Appointments"

		/// <summary>
		/// A document request from the contacts tree creates a new document for that contact in the
		/// documents panel.
		/// </summary>
		private void pnlContacts_ContactDocRequested(object source, ContactsTreePanel.ContactDocRequestedEventArgs e) {
			pnlDocuments.CreateNewDocument(e.Contact);
		}

		private void menuAppointmentPrintDocs_Click(object sender, EventArgs e) {
			if(lstAppoints.SelectedItems.Count == 0)
				return;

			try {
				Appointment appoint = (Appointment)lstAppoints.SelectedItems[0].Tag;
				PrintDocsDialog dlg = new PrintDocsDialog(appoint);
				dlg.ShowDialog(this);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void menuAppointmentSendDocs_Click(object sender, EventArgs e) {
			if(lstAppoints.SelectedItems.Count == 0)
				return;

			try {
				Appointment appoint = (Appointment)lstAppoints.SelectedItems[0].Tag;
				SendDocsDialog dlg = new SendDocsDialog(appoint);
				dlg.ShowDialog(this);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void exportDocumentsToolStripMenuItem_Click(object sender, EventArgs e) {
			if(lstAppoints.SelectedItems.Count == 0)
				return;

			try {
				Appointment appoint = (Appointment)lstAppoints.SelectedItems[0].Tag;
				ExportDocsDialog dlg = new ExportDocsDialog(appoint);
				dlg.ShowDialog(this);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void menuCalendar_Opening(object sender, CancelEventArgs e) {
			try {
				bool canControl = Permissions.IsControlContactUser();
				Permissions.IsEditContactUser();
				// New and Delete need control permission and at least one selected date; Copy Here
				// and Move Here also need an appointment on the clipboard.
				bool isSelected = calAppoints.SelectedDates.Count > 0;
				
				object data = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);

				menuCalendarNewAppointment.Enabled = canControl && isSelected;
				menuCalendarDeleteAppointments.Enabled = canControl && isSelected;

				menuCalendarCopyHere.Enabled = canControl && isSelected && data != null;
				menuCalendarMoveHere.Enabled = canControl && isSelected && data != null;

				menuCalendarImportOutlook.Enabled = canControl;
				menuCalendarExportOutlook.Enabled = canControl;
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Opens one new-appointment dialog per selected range. A range that is only today starts
		/// at the next full hour and lasts one hour; example: at 14:37 it proposes 15:00 to 16:00.
		/// Other ranges pass their own from and till values. A saved appointment is added and
		/// selected, and busy dates are recomputed.
		/// </summary>
		private void menuCalendarNewAppointment_Click(object sender, EventArgs e) {
			try {
				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				foreach(DateRangeData dateRange in dateRanges) {
					DateTime dtStart = dateRange.DateFrom;
					DateTime dtEnd = dateRange.DateTill;

					if(dateRange.DateFrom.Date.Equals(DateTime.Today) && dateRange.DateTill.Date.Equals(DateTime.Today)) {
						dtStart = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, DateTime.Now.Hour, 0, 0);
						dtStart = dtStart.AddHours(1);
						dtEnd = dtStart.AddHours(1);
					}

					NewAppointmentDialog dlg = new NewAppointmentDialog(null, null, dtStart, dtEnd, String.Empty);
					dlg.ShowDialog(this);
					Appointment appoint = dlg.Appointment;
					if(appoint != null) {
						ListViewItem item = AppointUtils.AppointToListItem(appoint);
						lstAppoints.Items.Add(item);
						item.Selected = true;

						AppointUtils.SetMonthBusyDates(calAppoints);
					}
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// After one confirmation, deletes every appointment the list would show for the selected
		/// dates, using the same query and filter as DaySelected. It then recomputes busy dates and
		/// rebuilds the list.
		/// </summary>
		private void menuCalendarDeleteAppointments_Click(object sender, EventArgs e) {
            if (!Globals.AskAreYouSure())
                return;
			
			try {
				Cursor = Cursors.WaitCursor;

				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				foreach(DateRangeData dateRange in dateRanges) {
					ArrayList appoints = AppointDAO.GetValidAppointsInDateRange(dateRange.DateFrom, dateRange.DateTill);
					AppointmentsDS.FilterAppointsByWorkers(appoints, lstFilter.CheckedItems, false);	// only the listed ones
					foreach(Appointment appoint in appoints) {
						DeleteDS.DeleteAppointment(appoint);
					}
				}

				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);

				Cursor = Cursors.Default;
			} catch(Exception ex) {
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// The buttons are not covered by the menu Opening checks, so the permission is tested here
		/// before reusing the calendar menu handler.
		/// </summary>
		private void btnNewAppoint_Click(object sender, EventArgs e) {
			if(!Permissions.IsControlContactUser())
				return;
			menuCalendarNewAppointment_Click(sender, e);
		}

		private void btnDeleteAppoint_Click(object sender, EventArgs e) {
			if(!Permissions.IsControlContactUser())
				return;
			menuCalendarDeleteAppointments_Click(sender, e);
		}

		/// <summary>
		/// Changing the filter selection rebuilds the list for the current dates with the new set
		/// of checked contacts.
		/// </summary>
		private void lstFilter_SelectedIndexChanged(object sender, EventArgs e) {
			if(bOwnAction)
				return;

            calAppoints_DaySelected(sender, null);
		}

		/// <summary>
		/// Opens the contact edit dialog for the double-clicked filter entry; nothing happens when
		/// no entry is selected.
		/// </summary>
		private void lstFilter_DoubleClick(object sender, EventArgs e) {
			if(lstFilter.SelectedIndex < 0)
				return;
			try {
				Contact contact = (Contact)lstFilter.SelectedItem;
				EditContactDialog dlg = new EditContactDialog(contact);
				dlg.ShowDialog(this);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

        /// <summary>
        /// Tooltip shows the trimmed text of the contact under the mouse, or an empty string when
        /// the mouse is not over an entry.
        /// </summary>
        private void lstFilter_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                string sTooltip = String.Empty;
                int index = lstFilter.IndexFromPoint(e.Location);
                if (index >= 0 && index < lstFilter.Items.Count)
                {
                    Contact contact = (Contact)lstFilter.Items[index];
                    sTooltip = contact.GetTooltipText().Trim();
                }

                if (sCurTooltip != sTooltip)
                {
                    sCurTooltip = sTooltip;
                    toolTip.SetToolTip(lstFilter, sTooltip);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

		/// <summary>
		/// Writes the assignment to storage at once and mirrors it in the appointment's apWrID
		/// list, adding or removing the coID only if needed. e.NewValue is used because the check
		/// state has not changed yet when ItemCheck fires. Changes made by PopulateWorkersList and
		/// changes with no selected row are ignored.
		/// </summary>
		private void lstWorkers_ItemCheck(object sender, ItemCheckEventArgs e) {
			if(bOwnAction || lstAppoints.SelectedItems.Count == 0)
				return;

			bOwnAction = true;
			try {
				Cursor = Cursors.WaitCursor;

				Appointment appoint = (Appointment)lstAppoints.SelectedItems[0].Tag;
				Contact contact = (Contact)lstWorkers.Items[e.Index];

				if(e.NewValue == CheckState.Checked) {
					AppointmentsDS.AddAppointWorker(appoint.apID, contact.coID);
					if(!appoint.apWrID.Contains(contact.coID)) {
						appoint.apWrID.Add(contact.coID);
					}
				} else {
					AppointmentsDS.DeleteAppointWorker(appoint.apID, contact.coID);
					if(appoint.apWrID.Contains(contact.coID)) {
						appoint.apWrID.Remove(contact.coID);
					}
				}

				Cursor = Cursors.Default;
			} catch(Exception ex) {
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
            }
			bOwnAction = false;
		}

		/// <summary>
		/// Opens the contact edit dialog for the double-clicked worker entry.
		/// </summary>
		private void lstWorkers_DoubleClick(object sender, EventArgs e) {
			if(lstWorkers.SelectedIndex < 0)
				return;
			try {
				Contact contact = (Contact)lstWorkers.SelectedItem;
				EditContactDialog dlg = new EditContactDialog(contact);
				dlg.ShowDialog(this);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

        /// <summary>
        /// Same tooltip rule as the filter list, sharing sCurTooltip, so moving between the two
        /// lists updates the text.
        /// </summary>
        private void lstWorkers_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                string sTooltip = String.Empty;
                int index = lstWorkers.IndexFromPoint(e.Location);
                if (index >= 0 && index < lstWorkers.Items.Count)
                {
                    Contact contact = (Contact)lstWorkers.Items[index];
                    sTooltip = contact.GetTooltipText().Trim();
                }

                if (sCurTooltip != sTooltip)
                {
                    sCurTooltip = sTooltip;
                    toolTip.SetToolTip(lstWorkers, sTooltip);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

		/// <summary>
		/// Puts the selected row's appointment on the clipboard through CopyPasteUtils for a later
		/// Copy Here or Move Here.
		/// </summary>
		private void menuAppointmentCopyFrom_Click(object sender, EventArgs e) {
			if(lstAppoints.SelectedItems.Count == 0)
				return;
			
			try {
				object obj = lstAppoints.SelectedItems[0].Tag;
				CopyPasteUtils.CopyObject(obj);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// The list menu's paste items act on the calendar's selected dates, not on the list.
		/// </summary>
		private void menuAppointmentCopyHere_Click(object sender, EventArgs e) {
			menuCalendarCopyHere_Click(sender, e);
		}

		private void menuAppointmentMoveHere_Click(object sender, EventArgs e) {
			menuCalendarMoveHere_Click(sender, e);
		}

		/// <summary>
		/// Copies the clipboard appointment once for each day of each selected range. Example: a
		/// range from the 3rd to the 5th gives three copies, dated the 3rd, 4th and 5th.
		/// </summary>
		private void menuCalendarCopyHere_Click(object sender, EventArgs e) {
			if(calAppoints.SelectedDates.Count == 0)
				return;
			
			try {
				object data = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if(data == null)
					return;

				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				foreach(DateRangeData dateRange in dateRanges) {
					DateTime from = dateRange.DateFrom.Date;
					DateTime till = dateRange.DateTill.Date;

					// Dates are cut to midnight first, so the loop steps in whole days up to and
					// including the last day.
					for(DateTime currDate = from; currDate <= till; currDate = currDate.AddDays(1)) {
						ClipCopyDS.CopyObject(data, currDate);
					}
				}

				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Same day-by-day loop as Copy Here, but calling the move operation for every selected
		/// day.
		/// </summary>
		private void menuCalendarMoveHere_Click(object sender, EventArgs e) {
			if(calAppoints.SelectedDates.Count == 0)
				return;

			try {
				object data = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if(data == null)
					return;

				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				foreach(DateRangeData dateRange in dateRanges) {
					DateTime from = dateRange.DateFrom.Date;
					DateTime till = dateRange.DateTill.Date;

					for(DateTime currDate = from; currDate <= till; currDate = currDate.AddDays(1)) {
						ClipMoveDS.MoveObject(data, currDate);
					}
				}

				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// After the import dialog closes, the whole window is reloaded so imported appointments
		/// appear.
		/// </summary>
		private void menuCalendarImportOutlook_Click(object sender, EventArgs e) {
			try {
				OutlookAppointsImportDialog dlg = new OutlookAppointsImportDialog();
				dlg.ShowDialog(this);

				RefreshForm();
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void menuCalendarExportOutlook_Click(object sender, EventArgs e) {
			try {
                OutlookAppointsExportDialog dlg = new OutlookAppointsExportDialog();
				dlg.ShowDialog(this);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Same as the calendar menu's import: dialog, then a full reload.
		/// </summary>
		private void menuAppointmentImportOutlook_Click(object sender, EventArgs e) {
			try {
				OutlookAppointsImportDialog dlg = new OutlookAppointsImportDialog();
                dlg.ShowDialog(this);

				RefreshForm();
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void menuAppointmentExportOutlook_Click(object sender, EventArgs e) {
			try {
                OutlookAppointsExportDialog dlg = new OutlookAppointsExportDialog();
				dlg.ShowDialog(this);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}


		/// <summary>
		/// Dragging needs control permission. The row's appointment is also put on the clipboard,
		/// because both drop targets read the dragged object from CopyPasteUtils rather than from
		/// the drag data.
		/// </summary>
		private void lstAppoints_ItemDrag(object sender, ItemDragEventArgs e) {
			try {
                Object obj = ((ListViewItem)e.Item).Tag;
                bool canControl = Permissions.IsControlContactUser();

                if (obj == null || !canControl)
					return;

                CopyPasteUtils.CopyObject(obj);
                DoDragDrop(obj, DragDropEffects.Copy | DragDropEffects.Move);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// KeyState bit 8 is the Ctrl key. With Ctrl held and copy allowed the effect is Copy;
		/// otherwise Move if allowed. If neither is allowed the effect is left unchanged, and with
		/// nothing on the clipboard it is None.
		/// </summary>
		private void lstAppoints_DragOver(object sender, DragEventArgs e) {
			try {
				object oDropped = CopyPasteUtils.GetClipObjectForAppoint();
				if(oDropped != null) {
					//Pressing Ctrl means copy -- otherwise this is move...
					if((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy) {
						e.Effect = DragDropEffects.Copy;
					} else if((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) {
						e.Effect = DragDropEffects.Move;
					}
				} else {
					e.Effect = DragDropEffects.None;
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// The drop point comes in screen coordinates and is converted to list coordinates to find
		/// the row under it. A drop on empty space does nothing. A Copy effect copies onto that
		/// row's appointment and any other effect moves, then the list is rebuilt.
		/// </summary>
		private void lstAppoints_DragDrop(object sender, DragEventArgs e) {
			try {
				object dropped = CopyPasteUtils.GetClipObjectForAppoint();
				if(dropped == null)
					return;

				Point p = new Point(e.X, e.Y);
				p = lstAppoints.PointToClient(p);	
				
                ListViewItem item = lstAppoints.GetItemAt(p.X, p.Y);
                object to = (item != null ? item.Tag : null);
                if (to == null)
					return;

                if (e.Effect == DragDropEffects.Copy) {
					ClipCopyDS.CopyObject(dropped, to);
				} else {
					ClipMoveDS.MoveObject(dropped, to);
				}

                calAppoints_DaySelected(sender, null);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Same Ctrl rule as the list, but it checks the clipboard for the appointment data format.
		/// </summary>
		private void calAppoints_DragOver(object sender, DragEventArgs e) {
			try {
				object oDropped = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if(oDropped != null) {
					//Pressing Ctrl means copy -- otherwise this is move...
					if((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy) {
						e.Effect = DragDropEffects.Copy;
					} else if((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) {
						e.Effect = DragDropEffects.Move;
					}
				} else {
					e.Effect = DragDropEffects.None;
				}
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// DateHitTest gives the calendar date under the converted drop point, or null outside the
		/// day cells. The clipboard appointment is copied or moved to that date, then busy dates
		/// and the list are refreshed.
		/// </summary>
		private void calAppoints_DragDrop(object sender, DragEventArgs e) {
			try {
				object oDropped = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if(oDropped == null)
					return;

				Point p = new Point(e.X, e.Y);
				p = calAppoints.PointToClient(p);
				
				object oTo = calAppoints.DateHitTest(p);
				if(oTo == null)
					return;

				if(e.Effect == DragDropEffects.Copy) {
					ClipCopyDS.CopyObject(oDropped, oTo);
				} else {
					ClipMoveDS.MoveObject(oDropped, oTo);
				}

				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Disposes the designer's component container, which holds the context menus, image list
		/// and tooltip.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. The list allows one selected row, which the SelectedItems[0] casts
		/// depend on. The calendar allows several extended ranges of dates, which GetDateRanges
		/// splits apart. The worker is set to report progress and support cancellation, which
		/// DoWork's ReportProgress and CancellationPending calls need.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointmentsFrame));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.gboxAppointments = new System.Windows.Forms.GroupBox();
			this.lstAppoints = new System.Windows.Forms.ListView();
			this.colStart = new System.Windows.Forms.ColumnHeader();
			this.colEnd = new System.Windows.Forms.ColumnHeader();
			this.colSubject = new System.Windows.Forms.ColumnHeader();
			this.menuAppointments = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuAppointmentAddNew = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAppointmentDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuAppointmentCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAppointmentCopyFrom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuAppointmentCopyHere = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAppointmentMoveHere = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuAppointmentImport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAppointmentImportOutlook = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAppointmentExport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAppointmentExportOutlook = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuAppointmentPrintDocs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAppointmentSendDocs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAppointmentExportDocs = new System.Windows.Forms.ToolStripMenuItem();
			this.imgListApps = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlAppoints = new System.Windows.Forms.Panel();
			this.gboxFilter = new System.Windows.Forms.GroupBox();
			this.lstFilter = new System.Windows.Forms.CheckedListBox();
			this.btnDeleteAppoint = new System.Windows.Forms.Button();
			this.btnNewAppoint = new System.Windows.Forms.Button();
			this.calAppoints = new Pabo.Calendar.MonthCalendar();
			this.menuCalendar = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuCalendarNewAppointment = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCalendarDeleteAppointments = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCalendarCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarCopyHere = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarMoveHere = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCalendarImport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarImportOutlook = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarExport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarExportOutlook = new System.Windows.Forms.ToolStripMenuItem();
			this.gboxContacts = new System.Windows.Forms.GroupBox();
			this.pnlContacts = new belvitor.gui.contacts.ContactsTreePanel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.gboxWorkers = new System.Windows.Forms.GroupBox();
			this.lstWorkers = new System.Windows.Forms.CheckedListBox();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.pnlBaseData = new belvitor.gui.appointments.AppointDataPanel();
			this.xpListData = new System.Windows.Forms.Panel();
			this.xpNotes = new XPanderControl.XPander();
			this.pnlNotes = new belvitor.gui.notes.NotesListPanel();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.xpDocuments = new XPanderControl.XPander();
			this.pnlDocuments = new belvitor.gui.documents.DocumentsListPanel();
			this.splitter4 = new System.Windows.Forms.Splitter();
			this.xpCustomData = new XPanderControl.XPander();
			this.pnlCustomData = new belvitor.gui.customdata.CustomDataListPanel();
			this.worker = new System.ComponentModel.BackgroundWorker();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.gboxAppointments.SuspendLayout();
			this.menuAppointments.SuspendLayout();
			this.pnlAppoints.SuspendLayout();
			this.gboxFilter.SuspendLayout();
			this.menuCalendar.SuspendLayout();
			this.gboxContacts.SuspendLayout();
			this.gboxWorkers.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.xpListData.SuspendLayout();
			this.xpNotes.SuspendLayout();
			this.xpDocuments.SuspendLayout();
			this.xpCustomData.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.AccessibleDescription = null;
			this.splitContainer1.AccessibleName = null;
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.BackgroundImage = null;
			this.splitContainer1.Font = null;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.AccessibleDescription = null;
			this.splitContainer1.Panel1.AccessibleName = null;
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			this.splitContainer1.Panel1.BackgroundImage = null;
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
			this.splitContainer1.Panel1.Font = null;
			this.toolTip.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip"));
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.AccessibleDescription = null;
			this.splitContainer1.Panel2.AccessibleName = null;
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			this.splitContainer1.Panel2.BackgroundImage = null;
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Panel2.Font = null;
			this.toolTip.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip"));
			this.toolTip.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip"));
			// 
			// splitContainer3
			// 
			this.splitContainer3.AccessibleDescription = null;
			this.splitContainer3.AccessibleName = null;
			resources.ApplyResources(this.splitContainer3, "splitContainer3");
			this.splitContainer3.BackgroundImage = null;
			this.splitContainer3.Font = null;
			this.splitContainer3.Name = "splitContainer3";
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.AccessibleDescription = null;
			this.splitContainer3.Panel1.AccessibleName = null;
			resources.ApplyResources(this.splitContainer3.Panel1, "splitContainer3.Panel1");
			this.splitContainer3.Panel1.BackgroundImage = null;
			this.splitContainer3.Panel1.Controls.Add(this.gboxAppointments);
			this.splitContainer3.Panel1.Font = null;
			this.toolTip.SetToolTip(this.splitContainer3.Panel1, resources.GetString("splitContainer3.Panel1.ToolTip"));
			// 
			// splitContainer3.Panel2
			// 
			this.splitContainer3.Panel2.AccessibleDescription = null;
			this.splitContainer3.Panel2.AccessibleName = null;
			resources.ApplyResources(this.splitContainer3.Panel2, "splitContainer3.Panel2");
			this.splitContainer3.Panel2.BackgroundImage = null;
			this.splitContainer3.Panel2.Controls.Add(this.gboxContacts);
			this.splitContainer3.Panel2.Controls.Add(this.splitter2);
			this.splitContainer3.Panel2.Controls.Add(this.gboxWorkers);
			this.splitContainer3.Panel2.Font = null;
			this.toolTip.SetToolTip(this.splitContainer3.Panel2, resources.GetString("splitContainer3.Panel2.ToolTip"));
			this.toolTip.SetToolTip(this.splitContainer3, resources.GetString("splitContainer3.ToolTip"));
			// 
			// gboxAppointments
			// 
			this.gboxAppointments.AccessibleDescription = null;
			this.gboxAppointments.AccessibleName = null;
			resources.ApplyResources(this.gboxAppointments, "gboxAppointments");
			this.gboxAppointments.BackgroundImage = null;
			this.gboxAppointments.Controls.Add(this.lstAppoints);
			this.gboxAppointments.Controls.Add(this.splitter1);
			this.gboxAppointments.Controls.Add(this.pnlAppoints);
			this.gboxAppointments.Font = null;
			this.gboxAppointments.Name = "gboxAppointments";
			this.gboxAppointments.TabStop = false;
			this.toolTip.SetToolTip(this.gboxAppointments, resources.GetString("gboxAppointments.ToolTip"));
			// 
			// lstAppoints
			// 
			this.lstAppoints.AccessibleDescription = null;
			this.lstAppoints.AccessibleName = null;
			resources.ApplyResources(this.lstAppoints, "lstAppoints");
			this.lstAppoints.AllowDrop = true;
			this.lstAppoints.BackColor = System.Drawing.Color.AntiqueWhite;
			this.lstAppoints.BackgroundImage = null;
			this.lstAppoints.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colStart,
			this.colEnd,
			this.colSubject});
			this.lstAppoints.ContextMenuStrip = this.menuAppointments;
			this.lstAppoints.Font = null;
			this.lstAppoints.FullRowSelect = true;
			this.lstAppoints.LargeImageList = this.imgListApps;
			this.lstAppoints.MultiSelect = false;
			this.lstAppoints.Name = "lstAppoints";
			this.lstAppoints.SmallImageList = this.imgListApps;
			this.toolTip.SetToolTip(this.lstAppoints, resources.GetString("lstAppoints.ToolTip"));
			this.lstAppoints.UseCompatibleStateImageBehavior = false;
			this.lstAppoints.View = System.Windows.Forms.View.Details;
			// 
			// colStart
			// 
			resources.ApplyResources(this.colStart, "colStart");
			// 
			// colEnd
			// 
			resources.ApplyResources(this.colEnd, "colEnd");
			// 
			// colSubject
			// 
			resources.ApplyResources(this.colSubject, "colSubject");
			// 
			// menuAppointments
			// 
			this.menuAppointments.AccessibleDescription = null;
			this.menuAppointments.AccessibleName = null;
			resources.ApplyResources(this.menuAppointments, "menuAppointments");
			this.menuAppointments.BackgroundImage = null;
			this.menuAppointments.Font = null;
			this.menuAppointments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuAppointmentAddNew,
			this.menuAppointmentDelete,
			this.toolStripSeparator1,
			this.menuAppointmentCopy,
			this.toolStripSeparator7,
			this.menuAppointmentImport,
			this.menuAppointmentExport,
			this.toolStripSeparator3,
			this.menuAppointmentPrintDocs,
			this.menuAppointmentSendDocs,
			this.menuAppointmentExportDocs});
			this.menuAppointments.Name = "menuCategories";
			this.toolTip.SetToolTip(this.menuAppointments, resources.GetString("menuAppointments.ToolTip"));
			// 
			// menuAppointmentAddNew
			// 
			this.menuAppointmentAddNew.AccessibleDescription = null;
			this.menuAppointmentAddNew.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentAddNew, "menuAppointmentAddNew");
			this.menuAppointmentAddNew.BackgroundImage = null;
			this.menuAppointmentAddNew.Name = "menuAppointmentAddNew";
			this.menuAppointmentAddNew.ShortcutKeyDisplayString = null;
			this.menuAppointmentAddNew.Click += new System.EventHandler(this.menuAppointmentAddNew_Click);
			// 
			// menuAppointmentDelete
			// 
			this.menuAppointmentDelete.AccessibleDescription = null;
			this.menuAppointmentDelete.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentDelete, "menuAppointmentDelete");
			this.menuAppointmentDelete.BackgroundImage = null;
			this.menuAppointmentDelete.Name = "menuAppointmentDelete";
			this.menuAppointmentDelete.ShortcutKeyDisplayString = null;
			this.menuAppointmentDelete.Click += new System.EventHandler(this.menuAppointmentDelete_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AccessibleDescription = null;
			this.toolStripSeparator1.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// menuAppointmentCopy
			// 
			this.menuAppointmentCopy.AccessibleDescription = null;
			this.menuAppointmentCopy.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentCopy, "menuAppointmentCopy");
			this.menuAppointmentCopy.BackgroundImage = null;
			this.menuAppointmentCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuAppointmentCopyFrom,
			this.toolStripSeparator4,
			this.menuAppointmentCopyHere,
			this.menuAppointmentMoveHere});
			this.menuAppointmentCopy.Name = "menuAppointmentCopy";
			this.menuAppointmentCopy.ShortcutKeyDisplayString = null;
			// 
			// menuAppointmentCopyFrom
			// 
			this.menuAppointmentCopyFrom.AccessibleDescription = null;
			this.menuAppointmentCopyFrom.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentCopyFrom, "menuAppointmentCopyFrom");
			this.menuAppointmentCopyFrom.BackgroundImage = null;
			this.menuAppointmentCopyFrom.Name = "menuAppointmentCopyFrom";
			this.menuAppointmentCopyFrom.ShortcutKeyDisplayString = null;
			this.menuAppointmentCopyFrom.Click += new System.EventHandler(this.menuAppointmentCopyFrom_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.AccessibleDescription = null;
			this.toolStripSeparator4.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// menuAppointmentCopyHere
			// 
			this.menuAppointmentCopyHere.AccessibleDescription = null;
			this.menuAppointmentCopyHere.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentCopyHere, "menuAppointmentCopyHere");
			this.menuAppointmentCopyHere.BackgroundImage = null;
			this.menuAppointmentCopyHere.Name = "menuAppointmentCopyHere";
			this.menuAppointmentCopyHere.ShortcutKeyDisplayString = null;
			this.menuAppointmentCopyHere.Click += new System.EventHandler(this.menuAppointmentCopyHere_Click);
			// 
			// menuAppointmentMoveHere
			// 
			this.menuAppointmentMoveHere.AccessibleDescription = null;
			this.menuAppointmentMoveHere.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentMoveHere, "menuAppointmentMoveHere");
			this.menuAppointmentMoveHere.BackgroundImage = null;
			this.menuAppointmentMoveHere.Name = "menuAppointmentMoveHere";
			this.menuAppointmentMoveHere.ShortcutKeyDisplayString = null;
			this.menuAppointmentMoveHere.Click += new System.EventHandler(this.menuAppointmentMoveHere_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.AccessibleDescription = null;
			this.toolStripSeparator7.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			// 
			// menuAppointmentImport
			// 
			this.menuAppointmentImport.AccessibleDescription = null;
			this.menuAppointmentImport.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentImport, "menuAppointmentImport");
			this.menuAppointmentImport.BackgroundImage = null;
			this.menuAppointmentImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuAppointmentImportOutlook});
			this.menuAppointmentImport.Name = "menuAppointmentImport";
			this.menuAppointmentImport.ShortcutKeyDisplayString = null;
			// 
			// menuAppointmentImportOutlook
			// 
			this.menuAppointmentImportOutlook.AccessibleDescription = null;
			this.menuAppointmentImportOutlook.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentImportOutlook, "menuAppointmentImportOutlook");
			this.menuAppointmentImportOutlook.BackgroundImage = null;
			this.menuAppointmentImportOutlook.Name = "menuAppointmentImportOutlook";
			this.menuAppointmentImportOutlook.ShortcutKeyDisplayString = null;
			this.menuAppointmentImportOutlook.Click += new System.EventHandler(this.menuAppointmentImportOutlook_Click);
			// 
			// menuAppointmentExport
			// 
			this.menuAppointmentExport.AccessibleDescription = null;
			this.menuAppointmentExport.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentExport, "menuAppointmentExport");
			this.menuAppointmentExport.BackgroundImage = null;
			this.menuAppointmentExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuAppointmentExportOutlook});
			this.menuAppointmentExport.Name = "menuAppointmentExport";
			this.menuAppointmentExport.ShortcutKeyDisplayString = null;
			// 
			// menuAppointmentExportOutlook
			// 
			this.menuAppointmentExportOutlook.AccessibleDescription = null;
			this.menuAppointmentExportOutlook.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentExportOutlook, "menuAppointmentExportOutlook");
			this.menuAppointmentExportOutlook.BackgroundImage = null;
			this.menuAppointmentExportOutlook.Name = "menuAppointmentExportOutlook";
			this.menuAppointmentExportOutlook.ShortcutKeyDisplayString = null;
			this.menuAppointmentExportOutlook.Click += new System.EventHandler(this.menuAppointmentExportOutlook_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.AccessibleDescription = null;
			this.toolStripSeparator3.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			// 
			// menuAppointmentPrintDocs
			// 
			this.menuAppointmentPrintDocs.AccessibleDescription = null;
			this.menuAppointmentPrintDocs.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentPrintDocs, "menuAppointmentPrintDocs");
			this.menuAppointmentPrintDocs.BackgroundImage = null;
			this.menuAppointmentPrintDocs.Name = "menuAppointmentPrintDocs";
			this.menuAppointmentPrintDocs.ShortcutKeyDisplayString = null;
			this.menuAppointmentPrintDocs.Click += new System.EventHandler(this.menuAppointmentPrintDocs_Click);
			// 
			// menuAppointmentSendDocs
			// 
			this.menuAppointmentSendDocs.AccessibleDescription = null;
			this.menuAppointmentSendDocs.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentSendDocs, "menuAppointmentSendDocs");
			this.menuAppointmentSendDocs.BackgroundImage = null;
			this.menuAppointmentSendDocs.Name = "menuAppointmentSendDocs";
			this.menuAppointmentSendDocs.ShortcutKeyDisplayString = null;
			this.menuAppointmentSendDocs.Click += new System.EventHandler(this.menuAppointmentSendDocs_Click);
			// 
			// menuAppointmentExportDocs
			// 
			this.menuAppointmentExportDocs.AccessibleDescription = null;
			this.menuAppointmentExportDocs.AccessibleName = null;
			resources.ApplyResources(this.menuAppointmentExportDocs, "menuAppointmentExportDocs");
			this.menuAppointmentExportDocs.BackgroundImage = null;
			this.menuAppointmentExportDocs.Name = "menuAppointmentExportDocs";
			this.menuAppointmentExportDocs.ShortcutKeyDisplayString = null;
			this.menuAppointmentExportDocs.Click += new System.EventHandler(this.exportDocumentsToolStripMenuItem_Click);
			// 
			// imgListApps
			// 
			this.imgListApps.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListApps.ImageStream")));
			this.imgListApps.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListApps.Images.SetKeyName(0, "warning");
			this.imgListApps.Images.SetKeyName(1, "imphigh");
			this.imgListApps.Images.SetKeyName(2, "impnormal");
			this.imgListApps.Images.SetKeyName(3, "implow");
			this.imgListApps.Images.SetKeyName(4, "reminder");
			this.imgListApps.Images.SetKeyName(5, "recurrence");
			// 
			// splitter1
			// 
			this.splitter1.AccessibleDescription = null;
			this.splitter1.AccessibleName = null;
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.BackgroundImage = null;
			this.splitter1.Font = null;
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			this.toolTip.SetToolTip(this.splitter1, resources.GetString("splitter1.ToolTip"));
			// 
			// pnlAppoints
			// 
			this.pnlAppoints.AccessibleDescription = null;
			this.pnlAppoints.AccessibleName = null;
			resources.ApplyResources(this.pnlAppoints, "pnlAppoints");
			this.pnlAppoints.BackgroundImage = null;
			this.pnlAppoints.Controls.Add(this.gboxFilter);
			this.pnlAppoints.Controls.Add(this.btnDeleteAppoint);
			this.pnlAppoints.Controls.Add(this.btnNewAppoint);
			this.pnlAppoints.Controls.Add(this.calAppoints);
			this.pnlAppoints.Font = null;
			this.pnlAppoints.Name = "pnlAppoints";
			this.toolTip.SetToolTip(this.pnlAppoints, resources.GetString("pnlAppoints.ToolTip"));
			// 
			// gboxFilter
			// 
			this.gboxFilter.AccessibleDescription = null;
			this.gboxFilter.AccessibleName = null;
			resources.ApplyResources(this.gboxFilter, "gboxFilter");
			this.gboxFilter.BackgroundImage = null;
			this.gboxFilter.Controls.Add(this.lstFilter);
			this.gboxFilter.Font = null;
			this.gboxFilter.Name = "gboxFilter";
			this.gboxFilter.TabStop = false;
			this.toolTip.SetToolTip(this.gboxFilter, resources.GetString("gboxFilter.ToolTip"));
			// 
			// lstFilter
			// 
			this.lstFilter.AccessibleDescription = null;
			this.lstFilter.AccessibleName = null;
			resources.ApplyResources(this.lstFilter, "lstFilter");
			this.lstFilter.BackgroundImage = null;
			this.lstFilter.CheckOnClick = true;
			this.lstFilter.Font = null;
			this.lstFilter.FormattingEnabled = true;
			this.lstFilter.Name = "lstFilter";
			this.toolTip.SetToolTip(this.lstFilter, resources.GetString("lstFilter.ToolTip"));
			// 
			// btnDeleteAppoint
			// 
			this.btnDeleteAppoint.AccessibleDescription = null;
			this.btnDeleteAppoint.AccessibleName = null;
			resources.ApplyResources(this.btnDeleteAppoint, "btnDeleteAppoint");
			this.btnDeleteAppoint.BackgroundImage = null;
			this.btnDeleteAppoint.Font = null;
			this.btnDeleteAppoint.Name = "btnDeleteAppoint";
			this.toolTip.SetToolTip(this.btnDeleteAppoint, resources.GetString("btnDeleteAppoint.ToolTip"));
			this.btnDeleteAppoint.UseVisualStyleBackColor = true;
			this.btnDeleteAppoint.Click += new System.EventHandler(this.btnDeleteAppoint_Click);
			// 
			// btnNewAppoint
			// 
			this.btnNewAppoint.AccessibleDescription = null;
			this.btnNewAppoint.AccessibleName = null;
			resources.ApplyResources(this.btnNewAppoint, "btnNewAppoint");
			this.btnNewAppoint.BackgroundImage = null;
			this.btnNewAppoint.Font = null;
			this.btnNewAppoint.Name = "btnNewAppoint";
			this.toolTip.SetToolTip(this.btnNewAppoint, resources.GetString("btnNewAppoint.ToolTip"));
			this.btnNewAppoint.UseVisualStyleBackColor = true;
			this.btnNewAppoint.Click += new System.EventHandler(this.btnNewAppoint_Click);
			// 
			// calAppoints
			// 
			this.calAppoints.AccessibleDescription = null;
			this.calAppoints.AccessibleName = null;
			this.calAppoints.ActiveMonth.Month = 8;
			this.calAppoints.ActiveMonth.Year = 2008;
			this.calAppoints.AllowDrop = true;
			resources.ApplyResources(this.calAppoints, "calAppoints");
			this.calAppoints.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Outset;
			this.calAppoints.ContextMenuStrip = this.menuCalendar;
			this.calAppoints.Footer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.calAppoints.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.calAppoints.Header.TextColor = System.Drawing.Color.White;
			this.calAppoints.ImageList = null;
			this.calAppoints.MaxDate = System.DateTime.Today.AddYears(10);
			this.calAppoints.MinDate = new System.DateTime(1998, 8, 29, 16, 52, 2, 656);
			this.calAppoints.Month.BackgroundImage = null;
			this.calAppoints.Month.DateFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.calAppoints.Month.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.calAppoints.Name = "calAppoints";
			this.calAppoints.SelectionMode = Pabo.Calendar.mcSelectionMode.MultiExtended;
			this.calAppoints.ShowWeeknumbers = true;
			this.toolTip.SetToolTip(this.calAppoints, resources.GetString("calAppoints.ToolTip"));
			this.calAppoints.Weekdays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.calAppoints.Weeknumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			// 
			// menuCalendar
			// 
			this.menuCalendar.AccessibleDescription = null;
			this.menuCalendar.AccessibleName = null;
			resources.ApplyResources(this.menuCalendar, "menuCalendar");
			this.menuCalendar.BackgroundImage = null;
			this.menuCalendar.Font = null;
			this.menuCalendar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuCalendarNewAppointment,
			this.toolStripSeparator2,
			this.menuCalendarDeleteAppointments,
			this.toolStripSeparator5,
			this.menuCalendarCopy,
			this.toolStripSeparator6,
			this.menuCalendarImport,
			this.menuCalendarExport});
			this.menuCalendar.Name = "menuCalendar";
			this.toolTip.SetToolTip(this.menuCalendar, resources.GetString("menuCalendar.ToolTip"));
			// 
			// menuCalendarNewAppointment
			// 
			this.menuCalendarNewAppointment.AccessibleDescription = null;
			this.menuCalendarNewAppointment.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarNewAppointment, "menuCalendarNewAppointment");
			this.menuCalendarNewAppointment.BackgroundImage = null;
			this.menuCalendarNewAppointment.Name = "menuCalendarNewAppointment";
			this.menuCalendarNewAppointment.ShortcutKeyDisplayString = null;
			this.menuCalendarNewAppointment.Click += new System.EventHandler(this.menuCalendarNewAppointment_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.AccessibleDescription = null;
			this.toolStripSeparator2.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// menuCalendarDeleteAppointments
			// 
			this.menuCalendarDeleteAppointments.AccessibleDescription = null;
			this.menuCalendarDeleteAppointments.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarDeleteAppointments, "menuCalendarDeleteAppointments");
			this.menuCalendarDeleteAppointments.BackgroundImage = null;
			this.menuCalendarDeleteAppointments.Name = "menuCalendarDeleteAppointments";
			this.menuCalendarDeleteAppointments.ShortcutKeyDisplayString = null;
			this.menuCalendarDeleteAppointments.Click += new System.EventHandler(this.menuCalendarDeleteAppointments_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.AccessibleDescription = null;
			this.toolStripSeparator5.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			// 
			// menuCalendarCopy
			// 
			this.menuCalendarCopy.AccessibleDescription = null;
			this.menuCalendarCopy.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarCopy, "menuCalendarCopy");
			this.menuCalendarCopy.BackgroundImage = null;
			this.menuCalendarCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuCalendarCopyHere,
			this.menuCalendarMoveHere});
			this.menuCalendarCopy.Name = "menuCalendarCopy";
			this.menuCalendarCopy.ShortcutKeyDisplayString = null;
			// 
			// menuCalendarCopyHere
			// 
			this.menuCalendarCopyHere.AccessibleDescription = null;
			this.menuCalendarCopyHere.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarCopyHere, "menuCalendarCopyHere");
			this.menuCalendarCopyHere.BackgroundImage = null;
			this.menuCalendarCopyHere.Name = "menuCalendarCopyHere";
			this.menuCalendarCopyHere.ShortcutKeyDisplayString = null;
			this.menuCalendarCopyHere.Click += new System.EventHandler(this.menuCalendarCopyHere_Click);
			// 
			// menuCalendarMoveHere
			// 
			this.menuCalendarMoveHere.AccessibleDescription = null;
			this.menuCalendarMoveHere.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarMoveHere, "menuCalendarMoveHere");
			this.menuCalendarMoveHere.BackgroundImage = null;
			this.menuCalendarMoveHere.Name = "menuCalendarMoveHere";
			this.menuCalendarMoveHere.ShortcutKeyDisplayString = null;
			this.menuCalendarMoveHere.Click += new System.EventHandler(this.menuCalendarMoveHere_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.AccessibleDescription = null;
			this.toolStripSeparator6.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			// 
			// menuCalendarImport
			// 
			this.menuCalendarImport.AccessibleDescription = null;
			this.menuCalendarImport.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarImport, "menuCalendarImport");
			this.menuCalendarImport.BackgroundImage = null;
			this.menuCalendarImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuCalendarImportOutlook});
			this.menuCalendarImport.Name = "menuCalendarImport";
			this.menuCalendarImport.ShortcutKeyDisplayString = null;
			// 
			// menuCalendarImportOutlook
			// 
			this.menuCalendarImportOutlook.AccessibleDescription = null;
			this.menuCalendarImportOutlook.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarImportOutlook, "menuCalendarImportOutlook");
			this.menuCalendarImportOutlook.BackgroundImage = null;
			this.menuCalendarImportOutlook.Name = "menuCalendarImportOutlook";
			this.menuCalendarImportOutlook.ShortcutKeyDisplayString = null;
			this.menuCalendarImportOutlook.Click += new System.EventHandler(this.menuCalendarImportOutlook_Click);
			// 
			// menuCalendarExport
			// 
			this.menuCalendarExport.AccessibleDescription = null;
			this.menuCalendarExport.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarExport, "menuCalendarExport");
			this.menuCalendarExport.BackgroundImage = null;
			this.menuCalendarExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuCalendarExportOutlook});
			this.menuCalendarExport.Name = "menuCalendarExport";
			this.menuCalendarExport.ShortcutKeyDisplayString = null;
			// 
			// menuCalendarExportOutlook
			// 
			this.menuCalendarExportOutlook.AccessibleDescription = null;
			this.menuCalendarExportOutlook.AccessibleName = null;
			resources.ApplyResources(this.menuCalendarExportOutlook, "menuCalendarExportOutlook");
			this.menuCalendarExportOutlook.BackgroundImage = null;
			this.menuCalendarExportOutlook.Name = "menuCalendarExportOutlook";
			this.menuCalendarExportOutlook.ShortcutKeyDisplayString = null;
			this.menuCalendarExportOutlook.Click += new System.EventHandler(this.menuCalendarExportOutlook_Click);
			// 
			// gboxContacts
			// 
			this.gboxContacts.AccessibleDescription = null;
			this.gboxContacts.AccessibleName = null;
			resources.ApplyResources(this.gboxContacts, "gboxContacts");
			this.gboxContacts.BackgroundImage = null;
			this.gboxContacts.Controls.Add(this.pnlContacts);
			this.gboxContacts.Font = null;
			this.gboxContacts.Name = "gboxContacts";
			this.gboxContacts.TabStop = false;
			this.toolTip.SetToolTip(this.gboxContacts, resources.GetString("gboxContacts.ToolTip"));
			// 
			// pnlContacts
			// 
			this.pnlContacts.AccessibleDescription = null;
			this.pnlContacts.AccessibleName = null;
			resources.ApplyResources(this.pnlContacts, "pnlContacts");
			this.pnlContacts.BackgroundImage = null;
			this.pnlContacts.Name = "pnlContacts";
			this.toolTip.SetToolTip(this.pnlContacts, resources.GetString("pnlContacts.ToolTip"));
			// 
			// splitter2
			// 
			this.splitter2.AccessibleDescription = null;
			this.splitter2.AccessibleName = null;
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.BackgroundImage = null;
			this.splitter2.Font = null;
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			this.toolTip.SetToolTip(this.splitter2, resources.GetString("splitter2.ToolTip"));
			// 
			// gboxWorkers
			// 
			this.gboxWorkers.AccessibleDescription = null;
			this.gboxWorkers.AccessibleName = null;
			resources.ApplyResources(this.gboxWorkers, "gboxWorkers");
			this.gboxWorkers.BackgroundImage = null;
			this.gboxWorkers.Controls.Add(this.lstWorkers);
			this.gboxWorkers.Font = null;
			this.gboxWorkers.Name = "gboxWorkers";
			this.gboxWorkers.TabStop = false;
			this.toolTip.SetToolTip(this.gboxWorkers, resources.GetString("gboxWorkers.ToolTip"));
			// 
			// lstWorkers
			// 
			this.lstWorkers.AccessibleDescription = null;
			this.lstWorkers.AccessibleName = null;
			resources.ApplyResources(this.lstWorkers, "lstWorkers");
			this.lstWorkers.BackgroundImage = null;
			this.lstWorkers.CheckOnClick = true;
			this.lstWorkers.Font = null;
			this.lstWorkers.FormattingEnabled = true;
			this.lstWorkers.Name = "lstWorkers";
			this.toolTip.SetToolTip(this.lstWorkers, resources.GetString("lstWorkers.ToolTip"));
			// 
			// splitContainer2
			// 
			this.splitContainer2.AccessibleDescription = null;
			this.splitContainer2.AccessibleName = null;
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.BackgroundImage = null;
			this.splitContainer2.Font = null;
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.AccessibleDescription = null;
			this.splitContainer2.Panel1.AccessibleName = null;
			resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
			this.splitContainer2.Panel1.BackgroundImage = null;
			this.splitContainer2.Panel1.Controls.Add(this.pnlBaseData);
			this.splitContainer2.Panel1.Font = null;
			this.toolTip.SetToolTip(this.splitContainer2.Panel1, resources.GetString("splitContainer2.Panel1.ToolTip"));
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.AccessibleDescription = null;
			this.splitContainer2.Panel2.AccessibleName = null;
			resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
			this.splitContainer2.Panel2.BackgroundImage = null;
			this.splitContainer2.Panel2.Controls.Add(this.xpListData);
			this.splitContainer2.Panel2.Font = null;
			this.toolTip.SetToolTip(this.splitContainer2.Panel2, resources.GetString("splitContainer2.Panel2.ToolTip"));
			this.toolTip.SetToolTip(this.splitContainer2, resources.GetString("splitContainer2.ToolTip"));
			// 
			// pnlBaseData
			// 
			this.pnlBaseData.AccessibleDescription = null;
			this.pnlBaseData.AccessibleName = null;
			this.pnlBaseData.AllowDrop = true;
			resources.ApplyResources(this.pnlBaseData, "pnlBaseData");
			this.pnlBaseData.BackgroundImage = null;
			this.pnlBaseData.Name = "pnlBaseData";
			this.toolTip.SetToolTip(this.pnlBaseData, resources.GetString("pnlBaseData.ToolTip"));
			// 
			// xpListData
			// 
			this.xpListData.AccessibleDescription = null;
			this.xpListData.AccessibleName = null;
			resources.ApplyResources(this.xpListData, "xpListData");
			this.xpListData.BackgroundImage = null;
			this.xpListData.Controls.Add(this.xpNotes);
			this.xpListData.Controls.Add(this.splitter3);
			this.xpListData.Controls.Add(this.xpDocuments);
			this.xpListData.Controls.Add(this.splitter4);
			this.xpListData.Controls.Add(this.xpCustomData);
			this.xpListData.Font = null;
			this.xpListData.Name = "xpListData";
			this.toolTip.SetToolTip(this.xpListData, resources.GetString("xpListData.ToolTip"));
			// 
			// xpNotes
			// 
			this.xpNotes.AccessibleDescription = null;
			this.xpNotes.AccessibleName = null;
			resources.ApplyResources(this.xpNotes, "xpNotes");
			this.xpNotes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
			this.xpNotes.BackgroundImage = null;
			this.xpNotes.CaptionColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(210)))), ((int)(((byte)(248)))));
			this.xpNotes.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			this.xpNotes.CaptionTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(93)))), ((int)(((byte)(198)))));
			this.xpNotes.CaptionTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(142)))), ((int)(((byte)(255)))));
			this.xpNotes.Controls.Add(this.pnlNotes);
			this.xpNotes.Font = null;
			this.xpNotes.Name = "xpNotes";
			this.xpNotes.Tag = 0;
			this.toolTip.SetToolTip(this.xpNotes, resources.GetString("xpNotes.ToolTip"));
			// 
			// pnlNotes
			// 
			this.pnlNotes.AccessibleDescription = null;
			this.pnlNotes.AccessibleName = null;
			resources.ApplyResources(this.pnlNotes, "pnlNotes");
			this.pnlNotes.BackgroundImage = null;
			this.pnlNotes.Font = null;
			this.pnlNotes.Name = "pnlNotes";
			this.toolTip.SetToolTip(this.pnlNotes, resources.GetString("pnlNotes.ToolTip"));
			// 
			// splitter3
			// 
			this.splitter3.AccessibleDescription = null;
			this.splitter3.AccessibleName = null;
			resources.ApplyResources(this.splitter3, "splitter3");
			this.splitter3.BackgroundImage = null;
			this.splitter3.Font = null;
			this.splitter3.Name = "splitter3";
			this.splitter3.TabStop = false;
			this.toolTip.SetToolTip(this.splitter3, resources.GetString("splitter3.ToolTip"));
			// 
			// xpDocuments
			// 
			this.xpDocuments.AccessibleDescription = null;
			this.xpDocuments.AccessibleName = null;
			resources.ApplyResources(this.xpDocuments, "xpDocuments");
			this.xpDocuments.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
			this.xpDocuments.BackgroundImage = null;
			this.xpDocuments.CaptionColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(210)))), ((int)(((byte)(248)))));
			this.xpDocuments.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			this.xpDocuments.CaptionTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(93)))), ((int)(((byte)(198)))));
			this.xpDocuments.CaptionTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(142)))), ((int)(((byte)(255)))));
			this.xpDocuments.Controls.Add(this.pnlDocuments);
			this.xpDocuments.Font = null;
			this.xpDocuments.Name = "xpDocuments";
			this.xpDocuments.Tag = 1;
			this.toolTip.SetToolTip(this.xpDocuments, resources.GetString("xpDocuments.ToolTip"));
			// 
			// pnlDocuments
			// 
			this.pnlDocuments.AccessibleDescription = null;
			this.pnlDocuments.AccessibleName = null;
			resources.ApplyResources(this.pnlDocuments, "pnlDocuments");
			this.pnlDocuments.BackgroundImage = null;
			this.pnlDocuments.Font = null;
			this.pnlDocuments.Name = "pnlDocuments";
			this.toolTip.SetToolTip(this.pnlDocuments, resources.GetString("pnlDocuments.ToolTip"));
			// 
			// splitter4
			// 
			this.splitter4.AccessibleDescription = null;
			this.splitter4.AccessibleName = null;
			resources.ApplyResources(this.splitter4, "splitter4");
			this.splitter4.BackgroundImage = null;
			this.splitter4.Font = null;
			this.splitter4.Name = "splitter4";
			this.splitter4.TabStop = false;
			this.toolTip.SetToolTip(this.splitter4, resources.GetString("splitter4.ToolTip"));
			// 
			// xpCustomData
			// 
			this.xpCustomData.AccessibleDescription = null;
			this.xpCustomData.AccessibleName = null;
			resources.ApplyResources(this.xpCustomData, "xpCustomData");
			this.xpCustomData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
			this.xpCustomData.BackgroundImage = null;
			this.xpCustomData.CaptionColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(210)))), ((int)(((byte)(248)))));
			this.xpCustomData.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			this.xpCustomData.CaptionTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(93)))), ((int)(((byte)(198)))));
			this.xpCustomData.CaptionTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(142)))), ((int)(((byte)(255)))));
			this.xpCustomData.Controls.Add(this.pnlCustomData);
			this.xpCustomData.Font = null;
			this.xpCustomData.Name = "xpCustomData";
			this.xpCustomData.Tag = 2;
			this.toolTip.SetToolTip(this.xpCustomData, resources.GetString("xpCustomData.ToolTip"));
			// 
			// pnlCustomData
			// 
			this.pnlCustomData.AccessibleDescription = null;
			this.pnlCustomData.AccessibleName = null;
			resources.ApplyResources(this.pnlCustomData, "pnlCustomData");
			this.pnlCustomData.BackgroundImage = null;
			this.pnlCustomData.Font = null;
			this.pnlCustomData.Name = "pnlCustomData";
			this.toolTip.SetToolTip(this.pnlCustomData, resources.GetString("pnlCustomData.ToolTip"));
			// 
			// worker
			// 
			this.worker.WorkerReportsProgress = true;
			this.worker.WorkerSupportsCancellation = true;
			// 
			// AppointmentsFrame
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.splitContainer1);
			this.Icon = null;
			this.Name = "AppointmentsFrame";
			this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel2.ResumeLayout(false);
			this.splitContainer3.ResumeLayout(false);
			this.gboxAppointments.ResumeLayout(false);
			this.menuAppointments.ResumeLayout(false);
			this.pnlAppoints.ResumeLayout(false);
			this.gboxFilter.ResumeLayout(false);
			this.menuCalendar.ResumeLayout(false);
			this.gboxContacts.ResumeLayout(false);
			this.gboxWorkers.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.xpListData.ResumeLayout(false);
			this.xpNotes.ResumeLayout(false);
			this.xpDocuments.ResumeLayout(false);
			this.xpCustomData.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.GroupBox gboxAppointments;
		private System.Windows.Forms.SplitContainer splitContainer2;
		/// <summary>
		/// Loads the detail panels in five progress steps; at most one run at a time, checked
		/// through IsBusy.
		/// </summary>
		private System.ComponentModel.BackgroundWorker worker;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.GroupBox gboxContacts;
		private System.Windows.Forms.ContextMenuStrip menuAppointments;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentAddNew;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentDelete;
		private System.Windows.Forms.ImageList imgListApps;
		private belvitor.gui.contacts.ContactsTreePanel pnlContacts;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentPrintDocs;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentSendDocs;
		private AppointDataPanel pnlBaseData;
		private System.Windows.Forms.ContextMenuStrip menuCalendar;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarNewAppointment;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarDeleteAppointments;
		/// <summary>
		/// Each row's Tag is cast to Appointment by the selection, drag, copy and delete handlers.
		/// </summary>
		private System.Windows.Forms.ListView lstAppoints;
		private System.Windows.Forms.ColumnHeader colStart;
		private System.Windows.Forms.ColumnHeader colEnd;
		private System.Windows.Forms.ColumnHeader colSubject;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlAppoints;
		private System.Windows.Forms.Button btnDeleteAppoint;
		private System.Windows.Forms.Button btnNewAppoint;
		/// <summary>
		/// Source of the selected dates for listing, creating, deleting, copying and moving
		/// appointments.
		/// </summary>
		private Pabo.Calendar.MonthCalendar calAppoints;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.GroupBox gboxWorkers;
		/// <summary>
		/// Entries are Contact objects; their checks show the selected appointment's assigned
		/// contacts by coID.
		/// </summary>
		private System.Windows.Forms.CheckedListBox lstWorkers;
		private System.Windows.Forms.GroupBox gboxFilter;
		/// <summary>
		/// Entries are Contact objects; its checked items limit which appointments DaySelected and
		/// the calendar delete action include.
		/// </summary>
		private System.Windows.Forms.CheckedListBox lstFilter;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentCopy;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentCopyFrom;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentCopyHere;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentMoveHere;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarCopy;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarCopyHere;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarMoveHere;
		private System.Windows.Forms.Panel xpListData;
		private XPanderControl.XPander xpNotes;
		private belvitor.gui.notes.NotesListPanel pnlNotes;
		private System.Windows.Forms.Splitter splitter3;
		private XPanderControl.XPander xpDocuments;
		private belvitor.gui.documents.DocumentsListPanel pnlDocuments;
		private System.Windows.Forms.Splitter splitter4;
		private XPanderControl.XPander xpCustomData;
		private belvitor.gui.customdata.CustomDataListPanel pnlCustomData;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarImport;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarImportOutlook;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarExport;
		private System.Windows.Forms.ToolStripMenuItem menuCalendarExportOutlook;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentImport;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentImportOutlook;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentExport;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentExportOutlook;
		private System.Windows.Forms.ToolStripMenuItem menuAppointmentExportDocs;
	}
}
