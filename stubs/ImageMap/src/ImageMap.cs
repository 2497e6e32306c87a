// Stand-in for the DotNetOpenSource ImageMap control: shows an image with clickable regions
// (polygons) given in image coordinates. A click inside a region raises
// RegionClick with the region's index and key; the first region added wins where regions
// overlap. The pointer turns into a hand over a region.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DotNetOpenSource.Controls
{
	public class ImageMap : UserControl, ISupportInitialize
	{
		public delegate void RegionClickDelegate(int index, string key);
		public event RegionClickDelegate RegionClick;

		private readonly List<GraphicsPath> regions = new List<GraphicsPath>();
		private readonly List<string> keys = new List<string>();
		private Image image;

		public ImageMap()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				Invalidate();
			}
		}

		public int AddPolygon(string key, Point[] points)
		{
			GraphicsPath path = new GraphicsPath();
			if (points.Length > 2)
			{
				path.AddPolygon(points);
			}
			return add(key, path);
		}

		private int add(string key, GraphicsPath path)
		{
			regions.Add(path);
			keys.Add(key);
			return regions.Count - 1;
		}

		/// <summary>
		/// Index of the first region containing the point, or -1.
		/// </summary>
		public int RegionAt(Point p)
		{
			for (int i = 0; i < regions.Count; i++)
			{
				if (regions[i].IsVisible(p))
				{
					return i;
				}
			}
			return -1;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (image != null)
			{
				if (Enabled)
					e.Graphics.DrawImage(image, 0, 0, image.Width, image.Height);
				else
					ControlPaint.DrawImageDisabled(e.Graphics, image, 0, 0, BackColor);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Cursor = Enabled && RegionAt(e.Location) >= 0 ? Cursors.Hand : Cursors.Default;
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (!Enabled)
			{
				return;
			}
			int index = RegionAt(e.Location);
			if (index >= 0 && RegionClick != null)
			{
				RegionClick(index, keys[index]);
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			return image == null ? base.GetPreferredSize(proposedSize) : image.Size;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (GraphicsPath p in regions)
				{
					p.Dispose();
				}
				regions.Clear();
			}
			base.Dispose(disposing);
		}
	}
}
