// Stand-in for Pabo.Calendar.MonthCalendar (Patrik Bohman's month calendar control, outside code that is not
// available as a package): a small working month control with only the members BelviTor calls
// (AppointmentsFrame, CalendarFrame, SelectAppointmentDialog, AppointUtils.SetMonthBusyDates).
// MinDate/MaxDate are kept but not enforced: the designers set MaxDate to dates in 2018, which would shut out every later day.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Pabo.Calendar
{
	public enum mcSelectionMode { None, One, MultiSimple, MultiExtended }

	/// <summary>Extra information for one day (only bold is drawn).</summary>
	public class DateItem
	{
		public DateTime Date { get; set; }
		public bool BoldedDate { get; set; }
	}

	public class DaySelectedEventArgs : EventArgs { }
	public delegate void DaySelectedEventHandler(object sender, DaySelectedEventArgs e);
	public class MonthChangedEventArgs : EventArgs { }
	public delegate void MonthChangedEventHandler(object sender, MonthChangedEventArgs e);
	public class ClickEventArgs : EventArgs { }
	public delegate void ClickEventHandler(object sender, ClickEventArgs e);

	public class DayClickEventArgs : EventArgs
	{
		public DayClickEventArgs(string date, MouseButtons button)
		{
			Date = date;
			Button = button;
		}
		/// <summary>The day, as DateTime.ToShortDateString() of the current culture.</summary>
		public string Date { get; private set; }
		public MouseButtons Button { get; private set; }
	}
	public delegate void DayClickEventHandler(object sender, DayClickEventArgs e);

	public class MonthCalendar : Control
	{
		#region parts
		/// <summary>Month and year shown; setting either raises MonthChanged.</summary>
		public class ActiveMonthPart
		{
			private readonly MonthCalendar owner;
			private int iMonth = DateTime.Today.Month, iYear = DateTime.Today.Year;
			internal ActiveMonthPart(MonthCalendar owner) { this.owner = owner; }
			public int Month
			{
				get { return iMonth; }
				set
				{
					iMonth = Math.Max(1, Math.Min(12, value));
					owner.OnActiveMonthChanged();
				}
			}
			public int Year
			{
				get { return iYear; }
				set
				{
					iYear = Math.Max(1, Math.Min(9998, value));
					owner.OnActiveMonthChanged();
				}
			}
			internal void Set(int year, int month)
			{
				iYear = year;
				iMonth = month;
				owner.OnActiveMonthChanged();
			}
		}

		/// <summary>Fonts and colours of one part (header, footer, days, weekdays, week numbers).</summary>
		public class CalendarPart
		{
			private readonly Control owner;
			private Font font, dateFont, textFont;
			private Color textColor = Color.Empty;
			internal CalendarPart(Control owner) { this.owner = owner; }
			public Font Font
			{
				get { return font ?? owner.Font; }
				set
				{
					font = value;
					owner.Invalidate();
				}
			}
			public Font DateFont
			{
				get { return dateFont ?? owner.Font; }
				set
				{
					dateFont = value;
					owner.Invalidate();
				}
			}
			public Font TextFont
			{
				get { return textFont ?? owner.Font; }
				set
				{
					textFont = value;
					owner.Invalidate();
				}
			}
			public Color TextColor
			{
				get { return textColor; }
				set
				{
					textColor = value;
					owner.Invalidate();
				}
			}
			public Image BackgroundImage { get; set; }
		}
		#endregion

		#region fields
		private readonly ActiveMonthPart activeMonth;
		private readonly List<DateTime> lstSelected = new List<DateTime>();
		private readonly ReadOnlyCollection<DateTime> selectedDates;
		private readonly Dictionary<DateTime, DateItem> htDateInfo = new Dictionary<DateTime, DateItem>();
		private CultureInfo culture = CultureInfo.CurrentCulture;
		private DateTime dtAnchor = DateTime.MinValue;
		private bool bDragging;
		private bool bSuspendEvents;
		#endregion

		public MonthCalendar()
		{
			activeMonth = new ActiveMonthPart(this);
			selectedDates = new ReadOnlyCollection<DateTime>(lstSelected);
			Header = new CalendarPart(this);
			Footer = new CalendarPart(this);
			Month = new CalendarPart(this);
			Weekdays = new CalendarPart(this);
			Weeknumbers = new CalendarPart(this);
			SelectionMode = mcSelectionMode.MultiExtended;
			BorderStyle = ButtonBorderStyle.Solid;
			MinDate = new DateTime(1900, 1, 1);
			MaxDate = new DateTime(9998, 12, 31);
			BackColor = SystemColors.Window;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			Size = new Size(220, 180);
		}

		#region properties
		public event DaySelectedEventHandler DaySelected;
		public event DaySelectedEventHandler DayDeselected;
		public event MonthChangedEventHandler MonthChanged;
		public event ClickEventHandler FooterClick;
		public event DayClickEventHandler DayClick;

		public ActiveMonthPart ActiveMonth { get { return activeMonth; } }
		public CalendarPart Header { get; private set; }
		public CalendarPart Footer { get; private set; }
		public CalendarPart Month { get; private set; }
		public CalendarPart Weekdays { get; private set; }
		public CalendarPart Weeknumbers { get; private set; }
		public ButtonBorderStyle BorderStyle { get; set; }
		public ImageList ImageList { get; set; }
		public DateTime MinDate { get; set; }
		public DateTime MaxDate { get; set; }
		public mcSelectionMode SelectionMode { get; set; }
		public bool ShowWeeknumbers { get; set; }
		public CultureInfo Culture
		{
			get { return culture; }
			set
			{
				culture = value ?? CultureInfo.CurrentCulture;
				Invalidate();
			}
		}
		/// <summary>Selected days, ascending.</summary>
		public ReadOnlyCollection<DateTime> SelectedDates { get { return selectedDates; } }
		#endregion

		#region selection and date info
		public void SelectDate(DateTime date)
		{
			date = date.Date;
			if (lstSelected.Contains(date)) return;
			lstSelected.Add(date);
			lstSelected.Sort();
			dtAnchor = date;
			Invalidate();
			RaiseSelected(true);
		}

		public void SelectArea(DateTime from, DateTime till)
		{
			if (till < from)
			{
				DateTime t = from;
				from = till;
				till = t;
			}
			for (DateTime dt = from.Date; dt <= till.Date; dt = dt.AddDays(1))
				if (!lstSelected.Contains(dt)) lstSelected.Add(dt);
			lstSelected.Sort();
			Invalidate();
			RaiseSelected(true);
		}

		public void ClearSelection()
		{
			if (lstSelected.Count == 0) return;
			lstSelected.Clear();
			Invalidate();
			RaiseSelected(false);
		}

		public void ResetDateInfo()
		{
			htDateInfo.Clear();
			Invalidate();
		}

		public void AddDateInfo(DateItem item)
		{
			if (item == null) return;
			htDateInfo[item.Date.Date] = item;
			Invalidate();
		}

		/// <summary>Day under a client point (boxed DateTime) or null.</summary>
		public object DateHitTest(Point p)
		{
			DateTime? dt = DayAt(p);
			if (dt.HasValue) return dt.Value;
			return null;
		}

		private void RaiseSelected(bool bSelected)
		{
			if (bSuspendEvents) return;
			if (bSelected) { if (DaySelected != null) DaySelected(this, new DaySelectedEventArgs()); }
			else if (DayDeselected != null) DayDeselected(this, new DaySelectedEventArgs());
		}

		internal void OnActiveMonthChanged()
		{
			Invalidate();
			if (MonthChanged != null) MonthChanged(this, new MonthChangedEventArgs());
		}
		#endregion

		#region layout
		private int HeaderHeight { get { return Header.Font.Height + 8; } }
		private int WeekdaysHeight { get { return Weekdays.Font.Height + 4; } }
		private int FooterHeight { get { return Footer.Font.Height + 6; } }
		private int WeekColWidth { get { return ShowWeeknumbers ? Math.Max(20, ClientSize.Width / 9) : 0; } }
		private Rectangle GridRect
		{
			get
			{
				int top = HeaderHeight + WeekdaysHeight;
				return new Rectangle(WeekColWidth, top, Math.Max(7, ClientSize.Width - WeekColWidth), Math.Max(6, ClientSize.Height - top - FooterHeight));
			}
		}

		private DateTime FirstShownDay
		{
			get
			{
				DateTime first = new DateTime(activeMonth.Year, activeMonth.Month, 1);
				int iOffset = ((int)first.DayOfWeek - (int)culture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
				return first.AddDays(-iOffset);
			}
		}

		private DateTime? DayAt(Point p)
		{
			Rectangle r = GridRect;
			if (!r.Contains(p)) return null;
			int col = Math.Min(6, (p.X - r.X) * 7 / r.Width);
			int row = Math.Min(5, (p.Y - r.Y) * 6 / r.Height);
			return FirstShownDay.AddDays(row * 7 + col);
		}

		private Rectangle CellRect(int row, int col)
		{
			Rectangle r = GridRect;
			int x0 = r.X + col * r.Width / 7, x1 = r.X + (col + 1) * r.Width / 7;
			int y0 = r.Y + row * r.Height / 6, y1 = r.Y + (row + 1) * r.Height / 6;
			return new Rectangle(x0, y0, x1 - x0, y1 - y0);
		}
		#endregion

		#region painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			// header: < Month Year >
			Rectangle rHead = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
			using (Brush b = new SolidBrush(SystemColors.ActiveCaption)) g.FillRectangle(b, rHead);
			Color cHead = Header.TextColor.IsEmpty ? SystemColors.ActiveCaptionText : Header.TextColor;
			string sTitle = culture.DateTimeFormat.GetMonthName(activeMonth.Month) + " " + activeMonth.Year;
			using (Brush b = new SolidBrush(cHead))
			{
				g.DrawString(sTitle, Header.Font, b, rHead, sf);
				g.DrawString("<", Header.Font, b, new Rectangle(0, 0, HeaderHeight, HeaderHeight), sf);
				g.DrawString(">", Header.Font, b, new Rectangle(ClientSize.Width - HeaderHeight, 0, HeaderHeight, HeaderHeight), sf);
			}
			// weekday names
			Rectangle r = GridRect;
			int iFirst = (int)culture.DateTimeFormat.FirstDayOfWeek;
			for (int c = 0; c < 7; c++)
			{
				Rectangle cell = CellRect(0, c);
				Rectangle rDay = new Rectangle(cell.X, HeaderHeight, cell.Width, WeekdaysHeight);
				g.DrawString(culture.DateTimeFormat.GetShortestDayName((DayOfWeek)((iFirst + c) % 7)), Weekdays.Font, SystemBrushes.GrayText, rDay, sf);
			}
			// days
			DateTime dtFirst = FirstShownDay;
			using (Font fBold = new Font(Month.DateFont, FontStyle.Bold))
			{
				for (int row = 0; row < 6; row++)
				{
					if (ShowWeeknumbers)
					{
						int iWeek = culture.Calendar.GetWeekOfYear(dtFirst.AddDays(row * 7 + 3), culture.DateTimeFormat.CalendarWeekRule, culture.DateTimeFormat.FirstDayOfWeek);
						Rectangle cell = CellRect(row, 0);
						g.DrawString(iWeek.ToString(), Weeknumbers.Font, SystemBrushes.GrayText, new Rectangle(0, cell.Y, WeekColWidth, cell.Height), sf);
					}
					for (int c = 0; c < 7; c++)
					{
						DateTime dt = dtFirst.AddDays(row * 7 + c);
						Rectangle cell = CellRect(row, c);
						bool bSel = lstSelected.Contains(dt);
						if (bSel) g.FillRectangle(SystemBrushes.Highlight, cell);
						if (dt == DateTime.Today) g.DrawRectangle(Pens.Red, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
						DateItem item;
						bool bBold = htDateInfo.TryGetValue(dt, out item) && item.BoldedDate;
						Brush br = bSel ? SystemBrushes.HighlightText : (dt.Month == activeMonth.Month ? SystemBrushes.ControlText : SystemBrushes.GrayText);
						g.DrawString(dt.Day.ToString(), bBold ? fBold : Month.DateFont, br, cell, sf);
					}
				}
			}
			// footer: today
			Rectangle rFoot = new Rectangle(0, ClientSize.Height - FooterHeight, ClientSize.Width, FooterHeight);
			g.DrawString(DateTime.Today.ToString("d", culture), Footer.Font, SystemBrushes.ControlText, rFoot, sf);
			if (BorderStyle != ButtonBorderStyle.None)
				ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, BorderStyle);
		}
		#endregion

		#region mouse
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Y < HeaderHeight)
			{
				if (e.X < HeaderHeight) ShowMonth(-1);
				else if (e.X > ClientSize.Width - HeaderHeight) ShowMonth(1);
				return;
			}
			if (e.Y >= ClientSize.Height - FooterHeight)
			{
				if (FooterClick != null) FooterClick(this, new ClickEventArgs());
				return;
			}
			DateTime? day = DayAt(e.Location);
			if (!day.HasValue) return;
			DateTime dt = day.Value;
			if (e.Button == MouseButtons.Left && SelectionMode != mcSelectionMode.None)
			{
				Keys mods = ModifierKeys;
				bool bMulti = SelectionMode == mcSelectionMode.MultiExtended || SelectionMode == mcSelectionMode.MultiSimple;
				if (bMulti && (mods & Keys.Control) == Keys.Control)
				{
					if (lstSelected.Remove(dt))
					{
						Invalidate();
						RaiseSelected(false);
					}
					else SelectDate(dt);
				}
				else if (bMulti && (mods & Keys.Shift) == Keys.Shift && dtAnchor != DateTime.MinValue)
				{
					DateTime anchor = dtAnchor;
					bSuspendEvents = true;
					ClearSelection();
					bSuspendEvents = false;
					SelectArea(anchor, dt);
					dtAnchor = anchor;
				}
				else
				{
					bSuspendEvents = true;
					ClearSelection();
					bSuspendEvents = false;
					SelectDate(dt);
					bDragging = SelectionMode == mcSelectionMode.MultiExtended;
				}
			}
			if (DayClick != null) DayClick(this, new DayClickEventArgs(dt.ToShortDateString(), e.Button));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!bDragging) return;
			bDragging = false;
			DateTime? day = DayAt(e.Location);
			if (day.HasValue && day.Value != dtAnchor)
			{
				DateTime anchor = dtAnchor;
				bSuspendEvents = true;
				ClearSelection();
				bSuspendEvents = false;
				SelectArea(anchor, day.Value);
				dtAnchor = anchor;
			}
		}

		private void ShowMonth(int iDelta)
		{
			DateTime dt = new DateTime(activeMonth.Year, activeMonth.Month, 1).AddMonths(iDelta);
			activeMonth.Set(dt.Year, dt.Month);
		}
		#endregion
	}
}
