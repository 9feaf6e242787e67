// Stand-in for Calendar.DayView (Ertan Tike's day-view calendar control, outside code that is not available as a
// package): a small working day/week view with only the members CalendarFrame calls, plus the DateInterval enum
// that the program's DateUtils/AppointUtils/CalendarFrame take from that library (kept once, in belvitor.gui.tools).
// AppoinmentMove and AppoinmentTitleChanged keep the spelling the program uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace belvitor.gui.tools
{
	/// <summary>
	/// A self-drawn calendar control that shows one or more days in 48 half-hour rows, with the
	/// argument and handler types its events use, plus the DateInterval enum in the program's tools
	/// namespace. On every paint, DayView asks its ResolveAppointments handler for the appointments
	/// of the shown days, sets overlapping ones side by side in lanes and keeps their drawn
	/// rectangles for hit tests. A left drag either selects a time range or moves an unlocked
	/// appointment, which is reported through AppoinmentMove when the button is released. Typing a
	/// character starts an in-place title edit that ends in NewAppointment or
	/// AppoinmentTitleChanged.
	/// </summary>
	public enum DateInterval { Second, Minute, Hour, Day, Week, Month, Quarter, Year }
}

namespace Calendar
{
	public class Appointment
	{
		public Appointment()
		{
			Color = Color.White;
			TextColor = Color.Black;
			BorderColor = Color.Blue;
		}
		public object Tag { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public string Title { get; set; }
		public bool Locked { get; set; }
		public Color Color { get; set; }
		public Color TextColor { get; set; }
		public Color BorderColor { get; set; }
	}

	public interface ITool { DayView DayView { get; set; } }

	/// <summary>The selection tool of the day view (time selection, move of appointments).</summary>
	public class DrawTool : ITool { public DayView DayView { get; set; } }

	public class AppointmentEventArgs : EventArgs
	{
		public AppointmentEventArgs(Appointment appointment) { Appointment = appointment; }
		public Appointment Appointment { get; private set; }
	}

	public class ResolveAppointmentsEventArgs : EventArgs
	{
		public ResolveAppointmentsEventArgs(DateTime start, DateTime end)
		{
			StartDate = start;
			EndDate = end;
			Appointments = new List<Appointment>();
		}
		public DateTime StartDate { get; private set; }
		public DateTime EndDate { get; private set; }
		public List<Appointment> Appointments { get; set; }
	}
	public delegate void ResolveAppointmentsEventHandler(object sender, ResolveAppointmentsEventArgs args);

	public class NewAppointmentEventArgs : EventArgs
	{
		public NewAppointmentEventArgs(string title, DateTime start, DateTime end)
		{
			Title = title;
			StartDate = start;
			EndDate = end;
		}
		public string Title { get; private set; }
		public DateTime StartDate { get; private set; }
		public DateTime EndDate { get; private set; }
	}
	public delegate void NewAppointmentEventHandler(object sender, NewAppointmentEventArgs args);

	public class DayView : Control
	{
		#region fields
		private const int HourWidth = 50, HeaderHeight = 20, SlotHeight = 18, Slots = 48;
		private readonly VScrollBar vScroll = new VScrollBar();
		private readonly TextBox txtEdit = new TextBox();
		private DateTime dtStart = DateTime.Today;
		private int iDays = 1;
		private readonly List<KeyValuePair<Appointment, Rectangle>> lstDrawn = new List<KeyValuePair<Appointment, Rectangle>>();
		private Appointment apDrag, apEdit;
		private Point ptDrag;
		private bool bSelecting, bMoved, bNewEdit;
		private DateTime dtSelAnchor;
		#endregion

		public DayView()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
			BackColor = Color.White;
			vScroll.Dock = DockStyle.Right;
			vScroll.Minimum = 0;
			vScroll.Maximum = Slots - 1;
			vScroll.Value = 16; // 08:00
			vScroll.Scroll += delegate { Invalidate(); };
			Controls.Add(vScroll);
			txtEdit.Visible = false;
			txtEdit.KeyDown += txtEdit_KeyDown;
			txtEdit.LostFocus += delegate { if (txtEdit.Visible) FinishEdit(true); };
			Controls.Add(txtEdit);
			Size = new Size(400, 300);
		}

		#region properties and events
		public event ResolveAppointmentsEventHandler ResolveAppointments;
		public event NewAppointmentEventHandler NewAppointment;
		public event EventHandler<AppointmentEventArgs> AppoinmentMove;
		public event EventHandler<AppointmentEventArgs> AppoinmentTitleChanged;

		public ITool ActiveTool { get; set; }
		public DateTime SelectionStart { get; set; }
		public DateTime SelectionEnd { get; set; }
		public Appointment SelectedAppointment { get; private set; }

		public DateTime StartDate
		{
			get { return dtStart; }
			set
			{
				dtStart = value.Date;
				Invalidate();
			}
		}

		public int DaysToShow
		{
			get { return iDays; }
			set
			{
				iDays = Math.Max(1, value);
				Invalidate();
			}
		}
		#endregion

		#region geometry
		private int VisibleSlots { get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / SlotHeight); } }
		private int DayWidth { get { return Math.Max(10, (ClientSize.Width - HourWidth - vScroll.Width) / iDays); } }

		/// <summary>Time under a client point: the column gives the day, the row the half hour.</summary>
		public DateTime GetTimeAt(int x, int y)
		{
			int iDay = Math.Max(0, Math.Min(iDays - 1, (x - HourWidth) / DayWidth));
			int iSlot = Math.Max(0, Math.Min(Slots - 1, (y - HeaderHeight) / SlotHeight + vScroll.Value));
			return dtStart.AddDays(iDay).AddMinutes(iSlot * 30);
		}

		private int TimeToY(DateTime dt, DateTime day)
		{
			double dMin = (dt - day).TotalMinutes;
			dMin = Math.Max(0, Math.Min(24 * 60, dMin));
			return HeaderHeight + (int)(dMin / 30 * SlotHeight) - vScroll.Value * SlotHeight;
		}
		#endregion

		#region painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			lstDrawn.Clear();
			int iDayW = DayWidth;
			StringFormat sfc = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
			// hours and grid
			for (int i = 0; i <= VisibleSlots; i++)
			{
				int iSlot = i + vScroll.Value;
				if (iSlot >= Slots) break;
				int y = HeaderHeight + i * SlotHeight;
				bool bWork = iSlot >= 16 && iSlot < 36;
				using (Brush b = new SolidBrush(bWork ? Color.FromArgb(255, 255, 213) : Color.FromArgb(255, 244, 188)))
					g.FillRectangle(b, HourWidth, y, iDayW * iDays, SlotHeight);
				if (iSlot % 2 == 0) g.DrawString((iSlot / 2).ToString("00") + ":00", Font, SystemBrushes.ControlText, 2, y + 2);
				g.DrawLine(iSlot % 2 == 0 ? Pens.Silver : Pens.Gainsboro, HourWidth, y, HourWidth + iDayW * iDays, y);
			}
			// selection
			if (SelectionEnd > SelectionStart)
			{
				for (int d = 0; d < iDays; d++)
				{
					DateTime day = dtStart.AddDays(d);
					if (SelectionEnd <= day || SelectionStart >= day.AddDays(1)) continue;
					int y0 = TimeToY(SelectionStart < day ? day : SelectionStart, day), y1 = TimeToY(SelectionEnd, day);
					using (Brush b = new SolidBrush(Color.FromArgb(120, SystemColors.Highlight)))
						g.FillRectangle(b, HourWidth + d * iDayW, Math.Max(HeaderHeight, y0), iDayW, Math.Max(0, y1 - Math.Max(HeaderHeight, y0)));
				}
			}
			// appointments
			List<Appointment> lstApps = new List<Appointment>();
			if (ResolveAppointments != null)
			{
				ResolveAppointmentsEventArgs args = new ResolveAppointmentsEventArgs(dtStart, dtStart.AddDays(iDays));
				ResolveAppointments(this, args);
				if (args.Appointments != null) lstApps = args.Appointments;
			}
			for (int d = 0; d < iDays; d++)
			{
				DateTime day = dtStart.AddDays(d);
				List<Appointment> lstDay = lstApps.FindAll(a => a.StartDate < day.AddDays(1) && a.EndDate > day || a.StartDate == day);
				lstDay.Sort((a, b) => a.StartDate.CompareTo(b.StartDate));
				// side by side: each appointment takes the first lane free at its start
				List<DateTime> lstLaneEnd = new List<DateTime>();
				int[] aiLane = new int[lstDay.Count];
				for (int i = 0; i < lstDay.Count; i++)
				{
					int iLane = lstLaneEnd.FindIndex(t => t <= lstDay[i].StartDate);
					if (iLane < 0)
					{
						iLane = lstLaneEnd.Count;
						lstLaneEnd.Add(lstDay[i].EndDate);
					}
					else lstLaneEnd[iLane] = lstDay[i].EndDate;
					aiLane[i] = iLane;
				}
				int iLanes = Math.Max(1, lstLaneEnd.Count);
				for (int i = 0; i < lstDay.Count; i++)
				{
					Appointment ap = lstDay[i];
					int w = (iDayW - 8) / iLanes;
					int y0 = TimeToY(ap.StartDate < day ? day : ap.StartDate, day);
					int y1 = Math.Max(y0 + SlotHeight / 2, TimeToY(ap.EndDate, day));
					Rectangle r = new Rectangle(HourWidth + d * iDayW + 6 + aiLane[i] * w, y0, Math.Max(4, w - 2), y1 - y0);
					lstDrawn.Add(new KeyValuePair<Appointment, Rectangle>(ap, r));
					using (Brush b = new SolidBrush(ap.Color)) g.FillRectangle(b, r);
					using (Pen p = new Pen(ap.BorderColor, ap == SelectedAppointment ? 3 : 1)) g.DrawRectangle(p, r);
					using (Brush b = new SolidBrush(ap.TextColor)) g.DrawString(ap.Title ?? string.Empty, Font, b, r, new StringFormat { Trimming = StringTrimming.EllipsisWord });
				}
			}
			// day headers
			g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, HeaderHeight);
			for (int d = 0; d < iDays; d++)
			{
				DateTime day = dtStart.AddDays(d);
				Rectangle r = new Rectangle(HourWidth + d * iDayW, 0, iDayW, HeaderHeight);
				g.DrawString(iDayW > 90 ? day.ToString("ddd d.M.yyyy") : day.ToString("d.M."), Font, SystemBrushes.ControlText, r, sfc);
				g.DrawLine(Pens.Gray, r.X, 0, r.X, ClientSize.Height);
			}
		}
		#endregion

		#region mouse and keys
		private Appointment AppointmentAt(Point p)
		{
			for (int i = lstDrawn.Count - 1; i >= 0; i--)
				if (lstDrawn[i].Value.Contains(p)) return lstDrawn[i].Key;
			return null;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			if (txtEdit.Visible) FinishEdit(true);
			if (e.Y > HeaderHeight && e.X > HourWidth)
			{
				Appointment ap = AppointmentAt(e.Location);
				SelectedAppointment = ap;
				if (ap != null)
				{
					if (e.Button == MouseButtons.Left && !ap.Locked)
					{
						apDrag = ap;
						ptDrag = e.Location;
						bMoved = false;
					}
				}
				else if (e.Button == MouseButtons.Left)
				{
					dtSelAnchor = GetTimeAt(e.X, e.Y);
					SelectionStart = dtSelAnchor;
					SelectionEnd = dtSelAnchor.AddMinutes(30);
					bSelecting = true;
				}
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (bSelecting)
			{
				DateTime dt = GetTimeAt(e.X, e.Y);
				SelectionStart = dt < dtSelAnchor ? dt : dtSelAnchor;
				SelectionEnd = (dt < dtSelAnchor ? dtSelAnchor : dt).AddMinutes(30);
				Invalidate();
			}
			else if (apDrag != null && (Math.Abs(e.Y - ptDrag.Y) >= SlotHeight || Math.Abs(e.X - ptDrag.X) >= DayWidth))
			{
				DateTime from = GetTimeAt(ptDrag.X, ptDrag.Y), to = GetTimeAt(e.X, e.Y);
				TimeSpan ts = to - from;
				apDrag.StartDate += ts;
				apDrag.EndDate += ts;
				ptDrag = e.Location;
				bMoved = true;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			bSelecting = false;
			if (apDrag != null && bMoved && AppoinmentMove != null) AppoinmentMove(this, new AppointmentEventArgs(apDrag));
			apDrag = null;
			bMoved = false;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			vScroll.Value = Math.Max(0, Math.Min(Slots - VisibleSlots, vScroll.Value - Math.Sign(e.Delta) * 2));
			Invalidate();
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (char.IsControl(e.KeyChar) || txtEdit.Visible) return;
			if (SelectedAppointment != null && !SelectedAppointment.Locked) StartEdit(SelectedAppointment, false);
			else if (SelectedAppointment == null && SelectionEnd > SelectionStart) StartEdit(null, true);
			else return;
			txtEdit.Text = e.KeyChar.ToString();
			txtEdit.SelectionStart = 1;
			e.Handled = true;
		}

		private void StartEdit(Appointment ap, bool bNew)
		{
			apEdit = ap;
			bNewEdit = bNew;
			Rectangle r = Rectangle.Empty;
			foreach (KeyValuePair<Appointment, Rectangle> kv in lstDrawn) if (kv.Key == ap) r = kv.Value;
			if (bNew)
			{
				int d = Math.Max(0, (int)(SelectionStart.Date - dtStart).TotalDays);
				r = new Rectangle(HourWidth + d * DayWidth + 6, Math.Max(HeaderHeight, TimeToY(SelectionStart, SelectionStart.Date)), DayWidth - 8, SlotHeight);
			}
			txtEdit.Bounds = new Rectangle(r.X, r.Y, Math.Max(40, r.Width), Math.Max(SlotHeight, txtEdit.PreferredHeight));
			txtEdit.Text = ap != null ? ap.Title : string.Empty;
			txtEdit.Visible = true;
			txtEdit.Focus();
		}

		private void txtEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				FinishEdit(true);
				e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				FinishEdit(false);
				e.SuppressKeyPress = true;
			}
		}

		private void FinishEdit(bool bAccept)
		{
			txtEdit.Visible = false;
			string sTitle = txtEdit.Text;
			Appointment ap = apEdit;
			apEdit = null;
			if (!bAccept) return;
			if (bNewEdit)
			{
				bNewEdit = false;
				if (sTitle.Length > 0 && NewAppointment != null) NewAppointment(this, new NewAppointmentEventArgs(sTitle, SelectionStart, SelectionEnd));
			}
			else if (ap != null && ap.Title != sTitle)
			{
				ap.Title = sTitle;
				if (AppoinmentTitleChanged != null) AppoinmentTitleChanged(this, new AppointmentEventArgs(ap));
			}
			Invalidate();
		}
		#endregion
	}
}
