/*
 * A form that shows appointments in a month calendar, a contact filter list and a day view, and
 * lets the user create, edit, delete, copy, move, import and export them. Selecting days in the
 * month calendar rebuilds m_Appointments from the stored appointments of the first selected range.
 * It keeps only those that match the checked contacts and expands each recurring appointment into
 * one entry per occurrence. The day view never holds data itself: it pulls the entries that fall
 * in its visible period from m_Appointments through ResolveAppointments. Most actions that change
 * stored appointments then refresh the calendar's busy-day marks and reload the day selection. On
 * load, the current week is selected by forcing the month-change path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.ds.appointments;
using belvitor.gui.tools;
using belvitor.gui.main;
using belvitor.gui.appointments.impex;
using belvitor.gui.security;
using belvitor.gui.contacts;
using Calendar;
using Pabo.Calendar;
using Pabo;

namespace belvitor.gui.appointments
{
	/// <summary>
	/// Summary description for CalendarFrame.
	/// </summary>
	internal class CalendarFrame : Form, IChildForm
	{
		private System.Windows.Forms.Panel pnlFilters;
		private System.Windows.Forms.Splitter splitter1;
		private Pabo.Calendar.MonthCalendar calAppoints;
		private System.Windows.Forms.GroupBox gboxFilter;
		private System.Windows.Forms.CheckedListBox lstFilter;
		/// <summary>
		/// When set, the month-change handler selects the day this appointment starts on, ahead of
		/// any pending range.
		/// </summary>
		private belvitor.db.model.Appointment appointToSelect = null;
		/// <summary>
		/// Week range built on load and used once by the month-change handler, which clears it
		/// after selecting the range.
		/// </summary>
		private DateRangeData dateRangeToSelect = null;

		private DayView dayView;
		/// <summary>
		/// Day-view entries for the current selection, each wrapping a model appointment in Tag. A
		/// recurring appointment adds one entry per occurrence, so several entries can share one
		/// Tag object. The list is cleared and refilled on every day-selection reload.
		/// </summary>
		private List<Calendar.Appointment> m_Appointments = new List<Calendar.Appointment>();

		/// <summary>
		/// While true, checking or unchecking contacts in the filter list does not reload the day
		/// view.
		/// </summary>
		private bool bOwnAction = false;

		private ContextMenuStrip menuCalendar;
		private ToolStripMenuItem menuCalendarNewAppointment;
		private ToolStripMenuItem menuCalendarDeleteAppointments;
		private ToolTip toolTip;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem menuCalendarCopy;
		private ToolStripMenuItem menuCalendarCopyHere;
		private ToolStripMenuItem menuCalendarMoveHere;
		private ContextMenuStrip menuDayView;
		private ToolStripMenuItem menuDayNewAppointment;
		private ToolStripMenuItem menuDayViewDetails;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem menuDayDeleteAppointment;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem menuDayCopy;
		private ToolStripMenuItem menuDayCopyFrom;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem menuDayCopyHere;
		private ToolStripMenuItem menuDayMoveHere;
		private ToolStripMenuItem menuCalendarViewDetails;
		private System.Windows.Forms.ImageList imgListView;

		/// <summary>
		/// Last tooltip text set on the filter list, so the tooltip is reset only when the hovered
		/// contact's text differs.
		/// </summary>
		private string sCurTooltip = String.Empty;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem menuCalendarImport;
		private ToolStripMenuItem menuCalenarExport;
		private ToolStripMenuItem menuCalendarImportOutlook;
		private ToolStripMenuItem menuCalendarExportOutlook;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem menuDayImport;
		private ToolStripMenuItem menuDayImportOutlook;
		private ToolStripMenuItem menuDayExport;
		private ToolStripMenuItem menuDayExportOutlook;
		private System.ComponentModel.IContainer components;

		#region IChildForm members

		public ObjTypes GetObjType()
		{
			return ObjTypes.CALENDAR;
		}

		public long GetObjID()
		{
			return 0;
		}

		/// <summary>
		/// Reruns the load routine, which reselects the current week and refills the filter list;
		/// the re-added contacts come back unchecked.
		/// </summary>
		public void RefreshForm()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				CalendarFrame_Load(this, null);
				this.Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				// The cursor is reset here too, so a failure does not leave the wait cursor
				// showing.
				this.Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Wires the calendar, day view, menus and filter list to the handlers below; the designer
		/// wires only the menu item clicks.
		/// </summary>
		internal CalendarFrame()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(CalendarFrame_Load);
			// The month calendar is given the specific culture derived from the current UI
			// culture, which affects its week layout and names.
			this.calAppoints.Culture = LangUtils.GetSpecificCulture(System.Threading.Thread.CurrentThread.CurrentUICulture);
			this.calAppoints.DaySelected += new DaySelectedEventHandler(calAppoints_DaySelected);
			// Deselecting days uses the same handler as selecting, so removing days from the
			// selection also rebuilds the day view.
			this.calAppoints.DayDeselected += new DaySelectedEventHandler(calAppoints_DaySelected);
			this.calAppoints.MonthChanged += new MonthChangedEventHandler(calAppoints_MonthChanged);
			this.calAppoints.FooterClick += new ClickEventHandler(calAppoints_FooterClick);
			this.calAppoints.DayClick += new DayClickEventHandler(calAppoints_DayClick);
			this.calAppoints.DragOver += new DragEventHandler(calAppoints_DragOver);
			this.calAppoints.DragDrop += new DragEventHandler(calAppoints_DragDrop);

			// The day view asks for its appointments through this event each time it needs them,
			// instead of owning a list.
			this.dayView.ResolveAppointments += new ResolveAppointmentsEventHandler(dayView1_ResolveAppointments);
			this.dayView.AppoinmentMove += new EventHandler<AppointmentEventArgs> (dayView_AppoinmentMove);
			this.dayView.AppoinmentTitleChanged += new EventHandler<AppointmentEventArgs> (dayView_AppoinmentTitleChanged);
			this.dayView.NewAppointment += new NewAppointmentEventHandler(dayView_NewAppointment);
			this.dayView.MouseClick += new MouseEventHandler(dayView_MouseClick);
			this.dayView.DoubleClick += new EventHandler(dayView_DoubleClick);

			this.menuCalendar.Opening += new CancelEventHandler(menuCalendar_Opening);
			this.menuDayView.Opening += new CancelEventHandler(menuDayView_Opening);

			this.lstFilter.SelectedIndexChanged += new EventHandler(lstFilter_SelectedIndexChanged);
			this.lstFilter.DoubleClick += new EventHandler(lstFilter_DoubleClick);
			this.lstFilter.MouseMove += new MouseEventHandler(lstFilter_MouseMove);
		}

		#region GUI event handlers
		/// <summary>
		/// Selects the week that contains today and reloads the filter contacts. DateFrom is the
		/// date GetPrevDayOfWeekDate gives for today and the culture's first weekday, and DateTill
		/// adds 6 days, so the range covers seven days.
		/// </summary>
		private void CalendarFrame_Load(object sender, EventArgs e)
		{
			try
			{
				dateRangeToSelect = new DateRangeData();
				DayOfWeek dWeek = DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;

				dateRangeToSelect.DateFrom = DateUtils.GetPrevDayOfWeekDate(DateTime.Today.Date, dWeek);
				dateRangeToSelect.DateTill = dateRangeToSelect.DateFrom.AddDays(6);

				ArrayList arContacts = CacheDAO.GetUserVisibleContacts(Globals.loggedUserID);
				lstFilter.Items.Clear();
				lstFilter.Items.AddRange(arContacts.ToArray());

				// A strange behaviour for calAppoints. MonthChanged event MUST occur.
				// Otherwise nothing is shown at all
				DateTime date = (dateRangeToSelect != null) ? dateRangeToSelect.DateFrom.Date : DateTime.Today;

				// Setting the active year or month changes the month. If both already match,
				// nothing is set, so the month-change handler is called directly to apply the
				// pending range.
				bool bMonthSetted = false;
				if (calAppoints.ActiveMonth.Year != date.Year)
				{
					calAppoints.ActiveMonth.Year = date.Year;
					bMonthSetted = true;
				}
				if (calAppoints.ActiveMonth.Month != date.Month)
				{
					calAppoints.ActiveMonth.Month = date.Month;
					bMonthSetted = true;
				}

				if (!bMonthSetted)
				{
					calAppoints_MonthChanged(sender, null);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Clicking the footer replaces the selection with today alone.
		/// </summary>
		private void calAppoints_FooterClick(object sender, ClickEventArgs e)
		{
			try
			{
				calAppoints.ClearSelection();
				calAppoints.SelectDate(DateTime.Today);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Refreshes the busy-day marks for the shown month, then picks a new selection. It uses
		/// the appointment to select first, then the pending range (consumed once), and otherwise
		/// the same day of the month as today in the newly shown month.
		/// </summary>
		private void calAppoints_MonthChanged(object sender, MonthChangedEventArgs e)
		{
			try
			{
				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints.ClearSelection();

				if (appointToSelect != null)
				{
					DateTime date = appointToSelect.apStartTime.Date;
					calAppoints.SelectDate(date);
				}
				else if (dateRangeToSelect != null)
				{
					calAppoints.SelectArea(dateRangeToSelect.DateFrom, dateRangeToSelect.DateTill);
					dateRangeToSelect = null;
				}
				else
				{
					DateTime date = new DateTime(calAppoints.ActiveMonth.Year, calAppoints.ActiveMonth.Month, 1);
					// If today's day number does not exist in the shown month, the DateTime
					// constructor throws and the 1st is kept. For example, when today is the 31st
					// and April is shown, April 1 is selected.
					try
					{
						date = new DateTime(calAppoints.ActiveMonth.Year, calAppoints.ActiveMonth.Month, DateTime.Today.Day);
					}
					catch (Exception) {};
					calAppoints.SelectDate(date);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// A right click on a day outside the current selection makes that day the only selection,
		/// so the context menu acts on it. A right click inside a multi-day selection keeps the
		/// whole selection.
		/// </summary>
		private void calAppoints_DayClick(object sender, DayClickEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					DateTime date = DateTime.Parse(e.Date); 
					if (!calAppoints.SelectedDates.Contains(date))
					{
						calAppoints.ClearSelection();
						calAppoints.SelectDate(date);
					}
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Rebuilds the day view from the selected dates; it is also called with null arguments
		/// after filter changes, deletes, copies and moves.
		/// </summary>
		private void calAppoints_DaySelected(object sender, DaySelectedEventArgs e)
		{
			try
			{
				m_Appointments.Clear();
				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				IList counted = new ArrayList();
				
				if (dateRanges.Count > 0)
				{
					// Simple version, we handle first range only
					DateRangeData dr = dateRanges[0];
					dayView.StartDate = dr.DateFrom;
					// The day view shows one column per day of the first range. For example, a
					// range of 3 to 9 March gives a difference of 6 days, plus 1, so 7 columns.
					dayView.DaysToShow = (int) DateUtils.DateDiff(DateInterval.Day, dr.DateFrom, dr.DateTill) + 1;
					ArrayList appoints = AppointDAO.GetValidAppointsInDateRange(dr.DateFrom, dr.DateTill);
					// Narrows the loaded appointments to those matching the checked contacts
					// before any entries are built.
					AppointmentsDS.FilterAppointsByWorkers(appoints, lstFilter.CheckedItems, false);

					foreach (belvitor.db.model.Appointment appoint in appoints)
					{
						// The same appointment ID is turned into entries only once, even if it
						// appears twice in the loaded list.
						if (counted.Contains(appoint.apID)) continue;
						counted.Add(appoint.apID);
						// For a recurring appointment, its start and end are rewritten for each
						// occurrence date in the range. AddAppointToCalendar copies those DateTime
						// values into a new entry, and the original times are restored afterwards.
						// Every occurrence entry shares the same model object as its Tag.
						if (appoint.recurrence != null)
						{
							List<DateTime> dates = AppointUtils.GetAllRecurrentDatesInRange(appoint.recurrence, dr.DateFrom, dr.DateTill);
							DateTime oldStartTime = appoint.apStartTime;
							DateTime oldEndTime = appoint.apEndTime;
							foreach (DateTime date in dates)
							{
								appoint.apStartTime = AppointUtils.GetAppointStartTimeAfterDate(appoint, date.Date);
								appoint.apEndTime = AppointUtils.GetAppointEndTimeAfterStart(appoint, appoint.apStartTime);
								AddAppointToCalendar(appoint);
							}
							appoint.apStartTime = oldStartTime;
							appoint.apEndTime = oldEndTime;
							continue;
						}

						AddAppointToCalendar(appoint);
					}
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Wraps a model appointment in a day-view entry, appends it to m_Appointments and returns
		/// it; the caller must refresh the day view to see it.
		/// </summary>
		private Calendar.Appointment AddAppointToCalendar(belvitor.db.model.Appointment appoint)
		{
			Calendar.Appointment apCalendar = new Calendar.Appointment();
			apCalendar.Tag = appoint;
			apCalendar.StartDate = appoint.apStartTime;
			apCalendar.EndDate = appoint.apEndTime;
			apCalendar.Title = appoint.apSubject;

			// appointments with recurrences aren t editable
			apCalendar.Locked = appoint.recurrence != null;

			// An appointment without a category looks up category 0. The entry background is the
			// category colour, the text uses the inverse colour, and the border matches the text.
			belvitor.db.model.AppointmentCategory ac = CacheDAO.GetAppointCategoryByID(appoint.apCatID == null ? 0 : appoint.apCatID.Value, true);
			apCalendar.Color = HexUtils.Hex2Color(ac.acColor);
			apCalendar.TextColor = HexUtils.Hex2ColorInv(ac.acColor);
			apCalendar.BorderColor = apCalendar.TextColor;

			m_Appointments.Add(apCalendar);

			return apCalendar;
		}

		/// <summary>
		/// Walks the list from the end so that RemoveAt does not shift entries still to be visited.
		/// With bSelAppOnly, it removes only the entry equal to the day view's selected one.
		/// Otherwise it removes every entry whose Tag equals the given appointment, which covers
		/// all occurrences of a recurring one.
		/// </summary>
		private void DelAppointFromCalendar(belvitor.db.model.Appointment appoint, bool bSelAppOnly)
		{
			for (int i=m_Appointments.Count-1; i >= 0; i--)
			{
				Calendar.Appointment ap = m_Appointments[i];
				if (bSelAppOnly)
				{
					if (ap.Equals(dayView.SelectedAppointment))
					{
						m_Appointments.RemoveAt(i);
					}
				}
				else
				{
					if (ap.Tag != null && ap.Tag.Equals(appoint))
					{
						m_Appointments.RemoveAt(i);
					}
				}
			}
		}

		private void lstFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			calAppoints_DaySelected(sender, null);
		}

		/// <summary>
		/// Double-clicking a contact in the filter list opens it in the contact editor.
		/// </summary>
		private void lstFilter_DoubleClick(object sender, EventArgs e)
		{
			if (lstFilter.SelectedIndex < 0) return;
			try
			{
				belvitor.db.model.Contact contact = (belvitor.db.model.Contact) lstFilter.SelectedItem;
				EditContactDialog dlg = new EditContactDialog(contact);
				dlg.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Shows the hovered contact's tooltip text. A point below the last item gives an index
		/// outside the item range, which yields an empty tooltip.
		/// </summary>
		private void lstFilter_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				string newTooltip = String.Empty;

				int index = lstFilter.IndexFromPoint(e.Location);
				if (index >= 0 && index < lstFilter.Items.Count)
				{
					belvitor.db.model.Contact contact = (belvitor.db.model.Contact) lstFilter.Items[index];
					newTooltip = contact.GetTooltipText().Trim();
				}
				if (sCurTooltip != newTooltip)
				{
					sCurTooltip = newTooltip;
					toolTip.SetToolTip(lstFilter, newTooltip);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Returns the entries that overlap the requested period, with both bounds inclusive. For
		/// example, an entry from 10:00 to 11:00 is returned for a request starting at 11:00.
		/// </summary>
		private void dayView1_ResolveAppointments(object sender, ResolveAppointmentsEventArgs args)
		{
			try
			{
				List<Calendar.Appointment> calculatedList = new List<Calendar.Appointment>();
				foreach (Calendar.Appointment ap in m_Appointments)
				{
					if (ap.EndDate >= args.StartDate && ap.StartDate <= args.EndDate)
					{
						calculatedList.Add(ap);
					}
				}
				args.Appointments = calculatedList;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Writes a dragged entry's new times back to its model appointment and saves it; recurring
		/// appointments are left unchanged. The reminder time is cleared and then recomputed from
		/// the new start, and busy marks are refreshed because the entry may have moved to another
		/// day.
		/// </summary>
		private void dayView_AppoinmentMove(object sender, AppointmentEventArgs e)
		{
			try
			{
				belvitor.db.model.Appointment appoint = (belvitor.db.model.Appointment) e.Appointment.Tag;
				if (appoint == null) return;

				if (appoint.recurrence == null)
				{
					appoint.apStartTime = e.Appointment.StartDate;
					appoint.apEndTime = e.Appointment.EndDate;
					appoint.apReminderTime = null;
					AppointUtils.SetAppointReminderTime(appoint);
					BaseDAO.SaveData(appoint);
					AppointUtils.SetMonthBusyDates(calAppoints);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}

		}

		/// <summary>
		/// Saves an in-place title edit, cut to its first 100 characters; the entry itself keeps
		/// the full text it was given.
		/// </summary>
		private void dayView_AppoinmentTitleChanged(object sender, AppointmentEventArgs e)
		{
			try
			{
				belvitor.db.model.Appointment appoint = (belvitor.db.model.Appointment) e.Appointment.Tag;
				if (appoint == null) return;

				appoint.apSubject = e.Appointment.Title;
				if (appoint.apSubject != null && appoint.apSubject.Length > 100)
				{
					appoint.apSubject = appoint.apSubject.Substring(0,100);
				}
				BaseDAO.SaveData(appoint);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Creating an appointment by typing in the day view opens the new-appointment dialog with
		/// the typed time span and title. The title is cut to 100 characters, as in the
		/// title-change handler. A null Appointment from the dialog means nothing was created.
		/// </summary>
		private void dayView_NewAppointment(object sender, NewAppointmentEventArgs args)
		{
			try
			{
				DateTime startDate = args.StartDate;
				DateTime endDate = args.EndDate;
				string title = args.Title;
				if (title != null && title.Length > 100)
				{
					title = title.Substring(0,100);
				}

				NewAppointmentDialog dlg = new NewAppointmentDialog(null, null, startDate, endDate, title);
				dlg.ShowDialog(this);

				belvitor.db.model.Appointment appoint = dlg.Appointment;
				if (appoint != null)
				{
					AddAppointToCalendar(appoint);
					AppointUtils.SetMonthBusyDates(calAppoints);
					dayView.Refresh();
					ViewAppointDetails(appoint);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void dayView_DoubleClick(object sender, EventArgs e)
		{
			menuDayViewDetails_Click(sender, e);
		}

		/// <summary>
		/// A right click outside the current time selection first selects 30 minutes starting at
		/// the clicked time. Invalidate plus DoEvents paints that selection before the menu opens,
		/// and the menu is shown here by code at the click point.
		/// </summary>
		private void dayView_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				if ((e.Button & MouseButtons.Right) != 0)
				{
					DateTime date = dayView.GetTimeAt(e.X, e.Y);
					if (date < dayView.SelectionStart || date > dayView.SelectionEnd)
					{
						dayView.SelectionStart = date;
						dayView.SelectionEnd = date.AddMinutes(30);
						dayView.Invalidate();
						Application.DoEvents();
					}
					menuDayView.Show(dayView.PointToScreen(e.Location));
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Enables calendar menu items from the user's permissions, the selection and whether the
		/// clipboard holds an appointment. Viewing details needs only a selection, while creating,
		/// deleting and pasting also need the control permission.
		/// </summary>
		private void menuCalendar_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				bool bControl = Permissions.IsControlContactUser();
				bool bEdit = Permissions.IsEditContactUser();
				bool bSelection = calAppoints.SelectedDates.Count > 0;
				object clipObj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);

				menuCalendarViewDetails.Enabled = bSelection;
				menuCalendarNewAppointment.Enabled = bControl && bSelection;
				menuCalendarDeleteAppointments.Enabled = bControl && bSelection;
				menuCalendarCopyHere.Enabled = bControl && bSelection && clipObj != null;
				menuCalendarMoveHere.Enabled = bControl && bSelection && clipObj != null;
				menuCalendarImportOutlook.Enabled = bControl;
				menuCalendarExportOutlook.Enabled = bControl;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Opens one new-appointment dialog per contiguous selected range. When a range is exactly
		/// today, the proposed time becomes the next full hour for one hour; for example, at 14:37
		/// it proposes 15:00 to 16:00. Any other range is passed with its own from and till dates.
		/// </summary>
		private void menuCalendarNewAppointment_Click(object sender, EventArgs e)
		{
			try
			{
				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				foreach (DateRangeData dateRange in dateRanges)
				{
					DateTime startDate = dateRange.DateFrom;
					DateTime endDate = dateRange.DateTill;

					if (dateRange.DateFrom.Date.Equals(DateTime.Today))
					{
						if (dateRange.DateTill.Date.Equals(DateTime.Today))
						{
							startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, DateTime.Now.Hour, 0, 0);
							startDate = startDate.AddHours(1.0);
							endDate = startDate.AddHours(1.0);
						}
					}

					NewAppointmentDialog dlg =
						new NewAppointmentDialog(null, null, startDate, endDate, string.Empty);
					dlg.ShowDialog(this);

					belvitor.db.model.Appointment appoint = dlg.Appointment;
					if (appoint != null)
					{
						AddAppointToCalendar(appoint);
						AppointUtils.SetMonthBusyDates(calAppoints);
						dayView.Refresh();
						ViewAppointDetails(appoint);
					}
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// After one confirmation, deletes the appointments of every selected range that pass the
		/// contact filter. For each recurring appointment, the user is asked whether to delete the
		/// whole series. Answering no only recomputes its reminder time and saves it, so the
		/// appointment stays.
		/// </summary>
		private void menuCalendarDeleteAppointments_Click(object sender, EventArgs e)
		{
			if (!Globals.AskAreYouSure())
				return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				foreach (DateRangeData dateRange in dateRanges)
				{
					ArrayList appoints = AppointDAO.GetValidAppointsInDateRange(dateRange.DateFrom, dateRange.DateTill);
					AppointmentsDS.FilterAppointsByWorkers(appoints, lstFilter.CheckedItems, false);	// only the shown ones
					foreach (belvitor.db.model.Appointment appoint in appoints)
					{
						string msg = String.Format(LangUtils.GetResString("appointAskDeleteSeries"), appoint.apSubject);
						if (appoint.recurrence != null && !Globals.ShowQuestion(msg))
						{
							AppointUtils.SetAppointReminderTime(appoint);
							BaseDAO.SaveData(appoint);
						}
						else
						{
							DeleteDS.DeleteAppointment(appoint);
						}
					}
				}

				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
				this.Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Pastes the clipboard appointment once for every day in every selected range. For
		/// example, a Monday to Wednesday selection creates three copies.
		/// </summary>
		private void menuCalendarCopyHere_Click(object sender, EventArgs e)
		{
			if (calAppoints.SelectedDates.Count == 0) return;

			try
			{
				object clipObj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if (clipObj == null) return;

				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				foreach (DateRangeData dateRange in dateRanges)
				{
					DateTime startDate = dateRange.DateFrom.Date;
					DateTime endDate = dateRange.DateTill.Date;
					for (DateTime date = startDate; date <= endDate; date = date.AddDays(1)) 
					{
						object dateObj = date;
						ClipCopyDS.CopyObject(clipObj, dateObj);
					}
				}
				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Calls the clipboard move once for each day in every selected range, in date order, then
		/// reloads the view.
		/// </summary>
		private void menuCalendarMoveHere_Click(object sender, EventArgs e)
		{
			if (calAppoints.SelectedDates.Count == 0) return;

			try
			{
				object clipObj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if (clipObj == null) return;

				IList<DateRangeData> dateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				foreach (DateRangeData dateRange in dateRanges)
				{
					DateTime startDate = dateRange.DateFrom.Date;
					DateTime endDate = dateRange.DateTill.Date;
					for (DateTime date = startDate; date <= endDate; date = date.AddDays(1)) 
					{
						object dateObj = date;
						ClipMoveDS.MoveObject(clipObj, dateObj);
					}
				}
				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Opens the appointments list for the span from the first to the last selected date. It
		/// reuses an already open list frame by changing its range, or creates one as a child of
		/// the main form.
		/// </summary>
		private void menuCalendarViewDetails_Click(object sender, EventArgs e)
		{
			if (calAppoints.SelectedDates.Count == 0) return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				DateRangeData dataRange = new DateRangeData();
				dataRange.DateFrom = calAppoints.SelectedDates[0];
				dataRange.DateTill = calAppoints.SelectedDates[calAppoints.SelectedDates.Count-1];

				AppointmentsFrame frame = (AppointmentsFrame) Globals.mainForm.GetChildForm(ObjTypes.APPOINTMENTS, 0);
				if (frame == null)
				{
					frame = new AppointmentsFrame(dataRange);
					frame.MdiParent = Globals.mainForm;
				}
				else
				{
					frame.SelectedDateRange = dataRange;
				}
				frame.Show();
				frame.BringToFront();
				Globals.LogMessage("Activated appoint details form: " + frame.GetType().Name +
					", date range: " + dataRange); 
				this.Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// After the import dialog closes, the whole form is reloaded so that imported appointments
		/// appear.
		/// </summary>
		private void menuCalendarImportOutlook_Click(object sender, EventArgs e)
		{
			try
			{
				OutlookAppointsImportDialog dlg = new OutlookAppointsImportDialog();
				dlg.ShowDialog(this);
				this.RefreshForm();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void menuCalendarExportOutlook_Click(object sender, EventArgs e)
		{
			try
			{
				OutlookAppointsExportDialog dlg = new OutlookAppointsExportDialog();
				dlg.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Enables day-view menu items. Details, delete and copy need a selected entry; creating
		/// and pasting need a time selection whose start differs from its end; paste also needs an
		/// appointment on the clipboard.
		/// </summary>
		private void menuDayView_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				bool bControl = Permissions.IsControlContactUser();
				bool bEdit = Permissions.IsEditContactUser();
				bool bAppoint = dayView.SelectedAppointment != null;
				bool bSelTime = dayView.SelectionStart != dayView.SelectionEnd;
				object clipObj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);

				menuDayViewDetails.Enabled = bAppoint;
				menuDayNewAppointment.Enabled = bControl && bSelTime;
				menuDayDeleteAppointment.Enabled = bControl && bAppoint;
				menuDayCopyFrom.Enabled = bControl && bAppoint;
				menuDayCopyHere.Enabled = bControl && bSelTime && clipObj != null;
				menuDayMoveHere.Enabled = bControl && bSelTime && clipObj != null;
				menuDayImportOutlook.Enabled = bControl;
				menuDayExportOutlook.Enabled = bControl;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Proposes the day view's current time selection as the new appointment's span.
		/// </summary>
		private void menuDayNewAppointment_Click(object sender, EventArgs e)
		{
			try
			{
				DateTime startDate = dayView.SelectionStart;
				DateTime endDate = dayView.SelectionEnd;

				NewAppointmentDialog dlg =
					new NewAppointmentDialog(null, null, startDate, endDate, String.Empty);

				dlg.ShowDialog(this);

				belvitor.db.model.Appointment appoint = dlg.Appointment;
				if (appoint != null)
				{
					AddAppointToCalendar(appoint);
					AppointUtils.SetMonthBusyDates(calAppoints);
					dayView.Refresh();
					ViewAppointDetails(appoint);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Opens the appointment in its own object frame; a null appointment is ignored.
		/// </summary>
		internal void ViewAppointDetails(belvitor.db.model.Appointment appoint)
		{
			if (appoint == null)
				return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				ObjectFrames.OpenObjectFrame(appoint, null);
				this.Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		private void menuDayViewDetails_Click(object sender, EventArgs e)
		{
			if (dayView.SelectedAppointment == null) return;

			try
			{
				belvitor.db.model.Appointment appoint = (belvitor.db.model.Appointment) dayView.SelectedAppointment.Tag;
				if (appoint == null) return;

				ViewAppointDetails(appoint);
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Deletes the selected entry's appointment from storage, then removes every entry sharing
		/// that model object, so all shown occurrences of a recurring appointment disappear
		/// together.
		/// </summary>
		private void menuDayDeleteAppointment_Click(object sender, EventArgs e)
		{
			if (dayView.SelectedAppointment == null ||
				!Globals.AskAreYouSure()) return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				belvitor.db.model.Appointment appoint = (belvitor.db.model.Appointment) dayView.SelectedAppointment.Tag;
				bool bSelAppOnly = false;
				DeleteDS.DeleteAppointment(appoint);

				AppointUtils.SetMonthBusyDates(calAppoints);
				DelAppointFromCalendar(appoint, bSelAppOnly);
				dayView.Refresh();
				this.Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Puts the selected entry's model appointment on the clipboard for the paste items.
		/// </summary>
		private void menuDayCopyFrom_Click(object sender, EventArgs e)
		{
			if (dayView.SelectedAppointment == null) return;

			try
			{
				object contact = dayView.SelectedAppointment.Tag;
				CopyPasteUtils.CopyObject(contact);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Pastes a copy that keeps the clipboard appointment's duration, starting at the time
		/// selection. For example, an appointment from 09:00 to 10:30 lasts 90 minutes, so a
		/// selection starting at 14:00 gives 14:00 to 15:30. The clipboard object is cast to a
		/// model appointment.
		/// </summary>
		private void menuDayCopyHere_Click(object sender, EventArgs e)
		{
			try
			{
				// Get object from clipboard
				object clipObj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if (clipObj == null) return;

				belvitor.db.model.Appointment appoint = (belvitor.db.model.Appointment) clipObj;
				long lDelta = DateUtils.DateDiff(DateInterval.Minute, appoint.apStartTime, appoint.apEndTime);

				DateRangeData dataRange = new DateRangeData();
				dataRange.DateFrom = dayView.SelectionStart;
				dataRange.DateTill = dayView.SelectionStart.AddMinutes(lDelta);
				object dataRangeObj = dataRange;

				ClipCopyDS.CopyObject(clipObj, dataRangeObj); 
				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Same span calculation as the copy case, but the clipboard appointment is moved to the
		/// new span instead of copied.
		/// </summary>
		private void menuDayMoveHere_Click(object sender, EventArgs e)
		{
			try
			{
				// Get object from clipboard
				object clipObj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if (clipObj == null) return;

				belvitor.db.model.Appointment appoint = (belvitor.db.model.Appointment) clipObj;
				long lDelta = DateUtils.DateDiff(DateInterval.Minute, appoint.apStartTime, appoint.apEndTime);

				DateRangeData dataRange = new DateRangeData();
				dataRange.DateFrom = dayView.SelectionStart;
				dataRange.DateTill = dayView.SelectionStart.AddMinutes(lDelta);
				object dataRangeObj = dataRange;

				ClipMoveDS.MoveObject(clipObj, dataRangeObj); 
				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void menuDayImportOutlook_Click(object sender, EventArgs e)
		{
			try
			{
				OutlookAppointsImportDialog dlg = new OutlookAppointsImportDialog();
				dlg.ShowDialog(this);
				this.RefreshForm();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void menuDayExportOutlook_Click(object sender, EventArgs e)
		{
			try
			{
				OutlookAppointsExportDialog dlg = new OutlookAppointsExportDialog();
				dlg.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// The drop effect depends on an appointment being on the clipboard, not on the dragged
		/// data. With bit 8 of the key state set and copy allowed, the effect is copy; otherwise it
		/// is move when move is allowed.
		/// </summary>
		private void calAppoints_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				object clipObj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if (clipObj != null)
				{
					if ((e.KeyState & 8) == 8 &&
						(e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
					{ 
						e.Effect = DragDropEffects.Copy;
					}
					else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
					{ 
						e.Effect = DragDropEffects.Move;
					}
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

		/// <summary>
		/// Drop coordinates arrive in screen space and are converted to the calendar's client space
		/// for the hit test. A drop that lands on no day does nothing. A copy effect copies the
		/// clipboard appointment to the hit date, and any other effect moves it there.
		/// </summary>
		private void calAppoints_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// Get clip object
				object clipObj = CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatAppointment.Name);
				if (clipObj == null) return;

				// Get point and convert it to client's coordinates
				Point p = new Point(e.X, e.Y);
				p = calAppoints.PointToClient(p);

				// Hit test and get DateTime object 
				object dateTimeObj = calAppoints.DateHitTest(p);
				if (dateTimeObj == null) return;

				if (e.Effect == DragDropEffects.Copy)
				{
					ClipCopyDS.CopyObject(clipObj, dateTimeObj); 
				}
				else
				{
					ClipMoveDS.MoveObject(clipObj, dateTimeObj); 
				}

				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints_DaySelected(sender, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#endregion

		#region Form code
    
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The components container owns the menus, tooltip and image list created by the
				// designer, so disposing it releases them.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Calendar.DrawTool drawTool1 = new Calendar.DrawTool();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarFrame));
			this.dayView = new Calendar.DayView();
			this.menuDayView = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuDayNewAppointment = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDayViewDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDayDeleteAppointment = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDayCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDayCopyFrom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDayCopyHere = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDayMoveHere = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDayImport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDayImportOutlook = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDayExport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDayExportOutlook = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlFilters = new System.Windows.Forms.Panel();
			this.gboxFilter = new System.Windows.Forms.GroupBox();
			this.lstFilter = new System.Windows.Forms.CheckedListBox();
			this.calAppoints = new Pabo.Calendar.MonthCalendar();
			this.menuCalendar = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuCalendarNewAppointment = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarViewDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCalendarDeleteAppointments = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCalendarCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarCopyHere = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarMoveHere = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCalendarImport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarImportOutlook = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalenarExport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCalendarExportOutlook = new System.Windows.Forms.ToolStripMenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.imgListView = new System.Windows.Forms.ImageList(this.components);
			this.menuDayView.SuspendLayout();
			this.pnlFilters.SuspendLayout();
			this.gboxFilter.SuspendLayout();
			this.menuCalendar.SuspendLayout();
			this.SuspendLayout();
			// 
			// dayView
			// 
			drawTool1.DayView = this.dayView;
			this.dayView.ActiveTool = drawTool1;
			resources.ApplyResources(this.dayView, "dayView");
			this.dayView.Name = "dayView";
			this.dayView.SelectionEnd = new System.DateTime(((long)(0)));
			this.dayView.SelectionStart = new System.DateTime(((long)(0)));
			this.dayView.StartDate = new System.DateTime(((long)(0)));
			// 
			// menuDayView
			// 
			this.menuDayView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDayNewAppointment,
            this.menuDayViewDetails,
            this.toolStripSeparator3,
            this.menuDayDeleteAppointment,
            this.toolStripSeparator4,
            this.menuDayCopy,
            this.toolStripSeparator7,
            this.menuDayImport,
            this.menuDayExport});
			this.menuDayView.Name = "menuDayView";
			resources.ApplyResources(this.menuDayView, "menuDayView");
			// 
			// menuDayNewAppointment
			// 
			this.menuDayNewAppointment.Name = "menuDayNewAppointment";
			resources.ApplyResources(this.menuDayNewAppointment, "menuDayNewAppointment");
			this.menuDayNewAppointment.Click += new System.EventHandler(this.menuDayNewAppointment_Click);
			// 
			// menuDayViewDetails
			// 
			this.menuDayViewDetails.Name = "menuDayViewDetails";
			resources.ApplyResources(this.menuDayViewDetails, "menuDayViewDetails");
			this.menuDayViewDetails.Click += new System.EventHandler(this.menuDayViewDetails_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// menuDayDeleteAppointment
			// 
			this.menuDayDeleteAppointment.Name = "menuDayDeleteAppointment";
			resources.ApplyResources(this.menuDayDeleteAppointment, "menuDayDeleteAppointment");
			this.menuDayDeleteAppointment.Click += new System.EventHandler(this.menuDayDeleteAppointment_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// menuDayCopy
			// 
			this.menuDayCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDayCopyFrom,
            this.toolStripSeparator5,
            this.menuDayCopyHere,
            this.menuDayMoveHere});
			this.menuDayCopy.Name = "menuDayCopy";
			resources.ApplyResources(this.menuDayCopy, "menuDayCopy");
			// 
			// menuDayCopyFrom
			// 
			this.menuDayCopyFrom.Name = "menuDayCopyFrom";
			resources.ApplyResources(this.menuDayCopyFrom, "menuDayCopyFrom");
			this.menuDayCopyFrom.Click += new System.EventHandler(this.menuDayCopyFrom_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// menuDayCopyHere
			// 
			this.menuDayCopyHere.Name = "menuDayCopyHere";
			resources.ApplyResources(this.menuDayCopyHere, "menuDayCopyHere");
			this.menuDayCopyHere.Click += new System.EventHandler(this.menuDayCopyHere_Click);
			// 
			// menuDayMoveHere
			// 
			this.menuDayMoveHere.Name = "menuDayMoveHere";
			resources.ApplyResources(this.menuDayMoveHere, "menuDayMoveHere");
			this.menuDayMoveHere.Click += new System.EventHandler(this.menuDayMoveHere_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			// 
			// menuDayImport
			// 
			this.menuDayImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDayImportOutlook});
			this.menuDayImport.Name = "menuDayImport";
			resources.ApplyResources(this.menuDayImport, "menuDayImport");
			// 
			// menuDayImportOutlook
			// 
			this.menuDayImportOutlook.Name = "menuDayImportOutlook";
			resources.ApplyResources(this.menuDayImportOutlook, "menuDayImportOutlook");
			this.menuDayImportOutlook.Click += new System.EventHandler(this.menuDayImportOutlook_Click);
			// 
			// menuDayExport
			// 
			this.menuDayExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDayExportOutlook});
			this.menuDayExport.Name = "menuDayExport";
			resources.ApplyResources(this.menuDayExport, "menuDayExport");
			// 
			// menuDayExportOutlook
			// 
			this.menuDayExportOutlook.Name = "menuDayExportOutlook";
			resources.ApplyResources(this.menuDayExportOutlook, "menuDayExportOutlook");
			this.menuDayExportOutlook.Click += new System.EventHandler(this.menuDayExportOutlook_Click);
			// 
			// pnlFilters
			// 
			this.pnlFilters.Controls.Add(this.gboxFilter);
			this.pnlFilters.Controls.Add(this.calAppoints);
			resources.ApplyResources(this.pnlFilters, "pnlFilters");
			this.pnlFilters.Name = "pnlFilters";
			// 
			// gboxFilter
			// 
			this.gboxFilter.Controls.Add(this.lstFilter);
			resources.ApplyResources(this.gboxFilter, "gboxFilter");
			this.gboxFilter.Name = "gboxFilter";
			this.gboxFilter.TabStop = false;
			// 
			// lstFilter
			// 
			this.lstFilter.CheckOnClick = true;
			resources.ApplyResources(this.lstFilter, "lstFilter");
			this.lstFilter.FormattingEnabled = true;
			this.lstFilter.Name = "lstFilter";
			// 
			// calAppoints
			// 
			this.calAppoints.AllowDrop = true;
			this.calAppoints.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Outset;
			this.calAppoints.ContextMenuStrip = this.menuCalendar;
			resources.ApplyResources(this.calAppoints, "calAppoints");
			this.calAppoints.Footer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.calAppoints.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.calAppoints.Header.TextColor = System.Drawing.Color.White;
			this.calAppoints.ImageList = null;
			this.calAppoints.Month.BackgroundImage = null;
			this.calAppoints.Month.DateFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.calAppoints.Month.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.calAppoints.Name = "calAppoints";
			this.calAppoints.ShowWeeknumbers = true;
			this.calAppoints.Weekdays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.calAppoints.Weeknumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			// 
			// menuCalendar
			// 
			this.menuCalendar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCalendarNewAppointment,
            this.menuCalendarViewDetails,
            this.toolStripSeparator1,
            this.menuCalendarDeleteAppointments,
            this.toolStripSeparator2,
            this.menuCalendarCopy,
            this.toolStripSeparator6,
            this.menuCalendarImport,
            this.menuCalenarExport});
			this.menuCalendar.Name = "menuCalendar";
			resources.ApplyResources(this.menuCalendar, "menuCalendar");
			// 
			// menuCalendarNewAppointment
			// 
			this.menuCalendarNewAppointment.Name = "menuCalendarNewAppointment";
			resources.ApplyResources(this.menuCalendarNewAppointment, "menuCalendarNewAppointment");
			this.menuCalendarNewAppointment.Click += new System.EventHandler(this.menuCalendarNewAppointment_Click);
			// 
			// menuCalendarViewDetails
			// 
			this.menuCalendarViewDetails.Name = "menuCalendarViewDetails";
			resources.ApplyResources(this.menuCalendarViewDetails, "menuCalendarViewDetails");
			this.menuCalendarViewDetails.Click += new System.EventHandler(this.menuCalendarViewDetails_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// menuCalendarDeleteAppointments
			// 
			this.menuCalendarDeleteAppointments.Name = "menuCalendarDeleteAppointments";
			resources.ApplyResources(this.menuCalendarDeleteAppointments, "menuCalendarDeleteAppointments");
			this.menuCalendarDeleteAppointments.Click += new System.EventHandler(this.menuCalendarDeleteAppointments_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// menuCalendarCopy
			// 
			this.menuCalendarCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCalendarCopyHere,
            this.menuCalendarMoveHere});
			this.menuCalendarCopy.Name = "menuCalendarCopy";
			resources.ApplyResources(this.menuCalendarCopy, "menuCalendarCopy");
			// 
			// menuCalendarCopyHere
			// 
			this.menuCalendarCopyHere.Name = "menuCalendarCopyHere";
			resources.ApplyResources(this.menuCalendarCopyHere, "menuCalendarCopyHere");
			this.menuCalendarCopyHere.Click += new System.EventHandler(this.menuCalendarCopyHere_Click);
			// 
			// menuCalendarMoveHere
			// 
			this.menuCalendarMoveHere.Name = "menuCalendarMoveHere";
			resources.ApplyResources(this.menuCalendarMoveHere, "menuCalendarMoveHere");
			this.menuCalendarMoveHere.Click += new System.EventHandler(this.menuCalendarMoveHere_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// menuCalendarImport
			// 
			this.menuCalendarImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCalendarImportOutlook});
			this.menuCalendarImport.Name = "menuCalendarImport";
			resources.ApplyResources(this.menuCalendarImport, "menuCalendarImport");
			// 
			// menuCalendarImportOutlook
			// 
			this.menuCalendarImportOutlook.Name = "menuCalendarImportOutlook";
			resources.ApplyResources(this.menuCalendarImportOutlook, "menuCalendarImportOutlook");
			this.menuCalendarImportOutlook.Click += new System.EventHandler(this.menuCalendarImportOutlook_Click);
			// 
			// menuCalenarExport
			// 
			this.menuCalenarExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCalendarExportOutlook});
			this.menuCalenarExport.Name = "menuCalenarExport";
			resources.ApplyResources(this.menuCalenarExport, "menuCalenarExport");
			// 
			// menuCalendarExportOutlook
			// 
			this.menuCalendarExportOutlook.Name = "menuCalendarExportOutlook";
			resources.ApplyResources(this.menuCalendarExportOutlook, "menuCalendarExportOutlook");
			this.menuCalendarExportOutlook.Click += new System.EventHandler(this.menuCalendarExportOutlook_Click);
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// imgListView
			// 
			this.imgListView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListView.ImageStream")));
			this.imgListView.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListView.Images.SetKeyName(0, "reminder");
			this.imgListView.Images.SetKeyName(1, "recurrence");
			this.imgListView.Images.SetKeyName(2, "selected1");
			this.imgListView.Images.SetKeyName(3, "selected2");
			this.imgListView.Images.SetKeyName(4, "selected3");
			// 
			// CalendarFrame
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dayView);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlFilters);
			this.Name = "CalendarFrame";
			this.ShowInTaskbar = false;
			this.menuDayView.ResumeLayout(false);
			this.pnlFilters.ResumeLayout(false);
			this.gboxFilter.ResumeLayout(false);
			this.menuCalendar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
