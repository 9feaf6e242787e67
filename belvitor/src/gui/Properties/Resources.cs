/*
 * Draws the button glyphs in code on first use and caches each one as a static 16x16 bitmap. Each
 * property checks its field, and when it is null builds the bitmap through NewImage with a drawing
 * delegate. After that it returns the same instance every time.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace belvitor.gui.Properties
{
	/// <summary>
	/// The program's button images. No image files ship for them,
	/// so each one is drawn once as a small 16x16 glyph.
	/// </summary>
	internal class Resources
	{
		private static Bitmap bmpSearch;
		private static Bitmap bmpWorkProcesses2;
		private static Bitmap bmpBtnDelete;

		#region Images

		internal static Bitmap search
		{
			get
			{
				if (bmpSearch == null)
				{
					// A ring spanning 2 to 10 on both axes, with a handle running from its lower
					// right edge at 9,9 to the corner at 14,14.
					bmpSearch = NewImage(delegate(Graphics g) {
						using (Pen pen = new Pen(Color.DimGray, 2))
						{
							g.DrawEllipse(pen, 2, 2, 8, 8);
							g.DrawLine(pen, 9, 9, 14, 14);
						}
					});
				}
				return bmpSearch;
			}
		}

		internal static Bitmap work_processes2
		{
			get
			{
				if (bmpWorkProcesses2 == null)
				{
					bmpWorkProcesses2 = NewImage(delegate(Graphics g) {
						// Two blocks, top left and bottom right, joined by an elbow line that runs
						// down from the first at x 3 and across to the second at x 10.
						g.FillRectangle(Brushes.SteelBlue, 1, 2, 5, 4);
						g.FillRectangle(Brushes.SteelBlue, 10, 10, 5, 4);
						using (Pen pen = new Pen(Color.DimGray, 1))
						{
							g.DrawLine(pen, 3, 6, 3, 12);
							g.DrawLine(pen, 3, 12, 10, 12);
						}
					});
				}
				return bmpWorkProcesses2;
			}
		}

		internal static Bitmap btn_delete
		{
			get
			{
				if (bmpBtnDelete == null)
				{
					bmpBtnDelete = NewImage(delegate(Graphics g) {
						using (Pen pen = new Pen(Color.Firebrick, 2))
						{
							g.DrawLine(pen, 3, 3, 13, 13);
							g.DrawLine(pen, 13, 3, 3, 13);
						}
					});
				}
				return bmpBtnDelete;
			}
		}

		#endregion

		private delegate void DrawImage(Graphics g);

		/// <summary>
		/// Disposes the Graphics once drawing ends but hands back the bitmap, which each property
		/// keeps in its static field.
		/// </summary>
		private static Bitmap NewImage(DrawImage draw)
		{
			Bitmap bmp = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				// Clearing to transparent leaves every pixel outside the glyph see-through on any
				// button colour.
				g.Clear(Color.Transparent);
				draw(g);
			}
			return bmp;
		}
	}
}
