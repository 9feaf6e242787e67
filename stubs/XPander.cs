// Stand-in for XPanderControl.XPander (the collapsible "XP explorer bar" panel of the XPanderControl library,
// outside code that is not available as a package): a panel with a caption strip drawn from Text that
// collapses and expands when the caption is clicked. Only the members AppointmentsFrame uses.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XPanderControl
{
	public class XPander : Panel
	{
		private Color captionColor = SystemColors.ActiveCaption;
		private Color captionTextColor = SystemColors.ActiveCaptionText;
		private Color captionTextHighlightColor = SystemColors.HotTrack;
		private Font captionFont;
		private bool bHot, bCollapsed;
		private int iExpandedHeight;

		public XPander()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Padding = new Padding(0, CaptionHeight, 0, 0);
		}

		public Color CaptionColor
		{
			get { return captionColor; }
			set
			{
				captionColor = value;
				Invalidate();
			}
		}
		public Color CaptionTextColor
		{
			get { return captionTextColor; }
			set
			{
				captionTextColor = value;
				Invalidate();
			}
		}
		public Color CaptionTextHighlightColor
		{
			get { return captionTextHighlightColor; }
			set
			{
				captionTextHighlightColor = value;
				Invalidate();
			}
		}
		public Font CaptionFont
		{
			get { return captionFont ?? Font; }
			set
			{
				captionFont = value;
				Padding = new Padding(0, CaptionHeight, 0, 0);
				Invalidate();
			}
		}

		private int CaptionHeight { get { return (captionFont ?? Font).Height + 8; } }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = new Rectangle(0, 0, Width, CaptionHeight);
			using (Brush b = new SolidBrush(captionColor)) e.Graphics.FillRectangle(b, r);
			using (Brush b = new SolidBrush(bHot ? captionTextHighlightColor : captionTextColor))
			{
				StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
				e.Graphics.DrawString(Text, CaptionFont, b, new Rectangle(6, 0, Math.Max(1, Width - 30), r.Height), sf);
				e.Graphics.DrawString(bCollapsed ? "\u25BC" : "\u25B2", CaptionFont, b, new Rectangle(Width - 22, 0, 20, r.Height), sf);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool bNow = e.Y < CaptionHeight;
			if (bNow != bHot)
			{
				bHot = bNow;
				Invalidate(new Rectangle(0, 0, Width, CaptionHeight));
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (bHot)
			{
				bHot = false;
				Invalidate();
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Y >= CaptionHeight || e.Button != MouseButtons.Left) return;
			if (bCollapsed)
			{
				Height = iExpandedHeight;
				bCollapsed = false;
			}
			else
			{
				iExpandedHeight = Height;
				bCollapsed = true;
				Height = CaptionHeight;
			}
			foreach (Control c in Controls) c.Visible = !bCollapsed;
			Invalidate();
		}
	}
}
