/*
 * A modal dialog for picking one appointment: the user selects days on a month calendar, checks
 * contacts in a filter list, and picks a row in a list view of matching appointments. On load, the
 * filter is filled with the logged user's visible contacts, and a seven-day range starting on the
 * culture's first day of the week is stored as a pending selection. The month-change handler
 * applies that pending range once, then falls back to selecting one day in the newly shown month.
 * Every day selection, deselection or filter change rebuilds the appointment list. OK stores the
 * chosen row's appointment for SelectedAppointment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using Pabo.Calendar;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.ds.appointments;

namespace belvitor.gui.appointments
{
	/// <summary>
	/// Summary description for SelectAppointmentDialog.
	/// </summary>
	internal partial class SelectAppointmentDialog : Form
	{

		internal SelectAppointmentDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            Icon = ResUtils.GetApplicationIcon();
			Load += new EventHandler(SelectAppointmentDialog_Load);

			calAppoints.Culture = LangUtils.GetSpecificCulture(Thread.CurrentThread.CurrentUICulture);
			calAppoints.DaySelected += new DaySelectedEventHandler(calAppoints_DaySelected);
			// Deselecting a day runs the same handler as selecting one, so the list always matches
			// the calendar's current selection.
			calAppoints.DayDeselected += new DaySelectedEventHandler(calAppoints_DaySelected);
			calAppoints.MonthChanged += new MonthChangedEventHandler(calAppoints_MonthChanged);
			calAppoints.FooterClick += new ClickEventHandler(calAppoints_FooterClick);
			calAppoints.DayClick += new DayClickEventHandler(calAppoints_DayClick);

			lstFilter.SelectedIndexChanged += new EventHandler(lstFilter_SelectedIndexChanged);
		}

		//==================================================
		//  controller methods
		//==================================================
		#region controller methods
		//==================================================
		
		private DateRangeData dateRangeToSelect;

		//==================================================
		#region Events
		//==================================================

		//--------------------------------------------------
		private void SelectAppointmentDialog_Load(object sender, EventArgs e)
		{
			try
			{
                ArrayList alContacts = CacheDAO.GetUserVisibleContacts(Globals.loggedUserID);
				lstFilter.Items.AddRange(alContacts.ToArray());


				dateRangeToSelect = new DateRangeData();
				DayOfWeek iFirstDay = DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
				dateRangeToSelect.DateFrom = DateUtils.GetPrevDayOfWeekDate(DateTime.Today.Date, iFirstDay);
				// Adding 6 days to DateFrom gives an inclusive seven-day span; for example, a
				// DateFrom on a Monday makes DateTill the following Sunday.
				dateRangeToSelect.DateTill = dateRangeToSelect.DateFrom.AddDays(6);

				DateTime dtShowDate = (dateRangeToSelect != null)? dateRangeToSelect.DateFrom.Date : DateTime.Today;
				bool MonthSelected = false;
				if (calAppoints.ActiveMonth.Year != dtShowDate.Year)
				{
					calAppoints.ActiveMonth.Year = dtShowDate.Year;
					MonthSelected = true;
				}
				if (calAppoints.ActiveMonth.Month != dtShowDate.Month)
				{
					calAppoints.ActiveMonth.Month = dtShowDate.Month;
					MonthSelected = true;
				}
				// If neither the year nor the month was reassigned, the handler is called directly
				// so the busy dates and the pending week are still applied; otherwise the
				// assignments above are left to raise MonthChanged.
				if (!MonthSelected) 
				{
					calAppoints_MonthChanged(sender, null);
				}
			} 
			catch 	(Exception Err) 
			{
				Globals.ShowError(Err); 
			}
		}

		//--------------------------------------------------
		private void calAppoints_FooterClick(object sender, ClickEventArgs e)
		{
			try
			{
				calAppoints.ClearSelection();
				calAppoints.SelectDate(DateTime.Today);
			}
			catch (Exception Ex)
			{
				Globals.ShowError(Ex);
			}
		}

		//--------------------------------------------------
		private void calAppoints_MonthChanged(object sender, MonthChangedEventArgs e)
		{
			try
			{
				AppointUtils.SetMonthBusyDates(calAppoints);
				calAppoints.ClearSelection();
				if (dateRangeToSelect != null)
				{
					// The pending range is consumed once and then cleared, so later month changes
					// take the else branch instead.
					calAppoints.SelectArea(dateRangeToSelect.DateFrom, dateRangeToSelect.DateTill);
					dateRangeToSelect = null;
				}
				else
				{
					// The day is clamped to the month's length: if today is the 31st and the user
					// moves to February 2009, which has 28 days, the 28th is selected.
					int iDay = Math.Min(DateTime.Today.Day,
						DateTime.DaysInMonth(calAppoints.ActiveMonth.Year, calAppoints.ActiveMonth.Month));
					DateTime dtSelectDate = new DateTime(calAppoints.ActiveMonth.Year, 
						calAppoints.ActiveMonth.Month, iDay);
					calAppoints.SelectDate(dtSelectDate);
				}
			}
			catch (Exception Ex)
			{
				Globals.ShowError(Ex);
			}
		}

		//--------------------------------------------------
		private void calAppoints_DayClick(object sender, DayClickEventArgs e)
		{
			try
			{
				// A right-click on a day outside the current selection replaces the selection with
				// that day, while a right-click inside the selection keeps it.
				if (e.Button == MouseButtons.Right)
				{
					DateTime dtDay = DateTime.Parse(e.Date);
					if(!calAppoints.SelectedDates.Contains(dtDay))
					{
						calAppoints.ClearSelection();
						calAppoints.SelectDate(dtDay);
					}
				}
			}
			catch (Exception Ex)
			{
				Globals.ShowError(Ex);
			}
		}

		//--------------------------------------------------
		private void calAppoints_DaySelected(object sender, DaySelectedEventArgs e)
		{
			try
			{	
				lstAppoints.Items.Clear();
				
				// The selected dates are turned into ranges, and each range is queried on its own.
				// Appointment IDs are tracked across ranges so an appointment returned by more
				// than one query appears only once.
				IList<DateRangeData> iDateRanges = DateUtils.GetDateRanges(calAppoints.SelectedDates);
				IList iListIDs = new ArrayList();
				foreach (DateRangeData iRange in iDateRanges)
				{
					ArrayList alAppoints = AppointDAO.GetValidAppointsInDateRange(iRange.DateFrom, iRange.DateTill);
					AppointmentsDS.FilterAppointsByWorkers(alAppoints, lstFilter.CheckedItems, false);
					foreach (Appointment iApp in alAppoints)
					{
						if(!iListIDs.Contains(iApp.apID))
						{
							iListIDs.Add(iApp.apID);

							ListViewItem iListItem = AppointUtils.AppointToListItem(iApp);
							lstAppoints.Items.Add(iListItem);
						}
					}
				}

                // select first item
                if (lstAppoints.Items.Count > 0)
                    lstAppoints.Items[0].Selected = true;
			} 
			catch (Exception Ex)
			{
				Globals.ShowError(Ex);
			}
		}
		
		//--------------------------------------------------
		private bool bOwnAction;
		private void lstFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;

			// Checking or unchecking a contact reruns the day-selection handler, which rebuilds
			// the list with the new filter.
			calAppoints_DaySelected(sender, null);
		}

		//--------------------------------------------------
		private Appointment appSelected;
		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				// Pressing OK with no row selected leaves the dialog open; otherwise the row's Tag
				// is cast to Appointment and kept.
				if (lstAppoints.SelectedItems.Count == 0) return;
				appSelected = (Appointment)lstAppoints.SelectedItems[0].Tag;
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception Ex)
			{
				Globals.ShowError(Ex);
			}
		}

		//--------------------------------------------------
		private void btnCancel_Click(object sender, EventArgs e)
		{
			try
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
			catch (Exception Ex)
			{
				Globals.ShowError(Ex);
			}
		}

		#endregion
		//==================================================
		#endregion
		//==================================================

		//--------------------------------------------------
		internal Appointment SelectedAppointment
		{
			// This stays null unless the dialog was closed through OK with a row selected.
			get { return appSelected; }
		}
		private string sCurTooltip = string.Empty;

		//--------------------------------------------------
	}
}
