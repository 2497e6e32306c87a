using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Tab control drawn by hand: a row of gradient-filled tab headers (CustomTab) over one page
	/// area. Each added panel is one page; clicking a header shows its page. The active header is
	/// drawn in ActiveColor, the others in PassiveColor.
	/// </summary>
	public class BaseTabControl : UserControl
	{
		private const int headerHeight = 28;
		private readonly List<CustomTab> tabs = new List<CustomTab>();
		private readonly Panel pageArea = new Panel();
		private int activeIndex = -1;

		public Color ActiveColor { get; set; } = Color.LightGray;
		public Color PassiveColor { get; set; } = Color.Gray;
		public Color StartGradientColor { get; set; } = Color.LightGray;
		public Color EndGradientColor { get; set; } = Color.Gray;
		public LinearGradientMode GradientMode { get; set; } = LinearGradientMode.Vertical;

		public BaseTabControl()
		{
			pageArea.Location = new Point(0, headerHeight);
			pageArea.Size = new Size(Width, Math.Max(0, Height - headerHeight));
			pageArea.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			pageArea.BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(pageArea);
		}

		/// <summary>
		/// Adds the panel as a new page with a header wide enough for tabLength characters; the
		/// first tab added becomes active.
		/// </summary>
		public CustomTab addTab(Panel page, float fontSize, int tabLength)
		{
			int left = 0;
			foreach (CustomTab t in tabs)
			{
				left += t.Width;
			}
			CustomTab tab = new CustomTab(this, page, tabs.Count);
			tab.Font = new Font(Font.FontFamily, fontSize, Font.Style);
			tab.Location = new Point(left, 0);
			tab.Size = new Size(TextRenderer.MeasureText(new string('x', tabLength), tab.Font).Width + 8, headerHeight);
			tab.Text = page.Text;
			tabs.Add(tab);
			Controls.Add(tab);

			page.Dock = DockStyle.Fill;
			page.Visible = false;
			pageArea.Controls.Add(page);

			if (activeIndex < 0)
			{
				setActiveTabIndex(0);
			}
			return tab;
		}

		public int getActiveTabIndex()
		{
			return activeIndex;
		}

		/// <summary>
		/// Shows the page at index; an index outside the tabs is ignored.
		/// </summary>
		public void setActiveTabIndex(int index)
		{
			if (index < 0 || index >= tabs.Count)
			{
				return;
			}
			activeIndex = index;
			for (int i = 0; i < tabs.Count; i++)
			{
				tabs[i].Page.Visible = i == index;
				tabs[i].Invalidate();
			}
		}

		/// <summary>
		/// The width that shows every tab header.
		/// </summary>
		public int GetPreferredWidth()
		{
			int width = 0;
			foreach (CustomTab t in tabs)
			{
				width += t.Width;
			}
			return width;
		}

		internal bool isActive(CustomTab tab)
		{
			return tab.Index == activeIndex;
		}
	}

	/// <summary>
	/// One header of a BaseTabControl.
	/// </summary>
	public class CustomTab : Control
	{
		private readonly BaseTabControl owner;

		public Panel Page { get; private set; }
		public int Index { get; private set; }

		public CustomTab(BaseTabControl owner_, Panel page, int index)
		{
			owner = owner_;
			Page = page;
			Index = index;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Keeps the header caption equal to a property of another control (for instance the
		/// preset name label), also when that property changes.
		/// </summary>
		public void setDataBindingToName(Control source, string propertyName)
		{
			DataBindings.Clear();
			DataBindings.Add("Text", source, propertyName);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			owner.setActiveTabIndex(Index);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			if (r.Width <= 0 || r.Height <= 0)
			{
				return;
			}
			bool active = owner.isActive(this);
			Color start = active ? owner.StartGradientColor : owner.PassiveColor;
			Color end = active ? owner.ActiveColor : owner.EndGradientColor;
			using (LinearGradientBrush brush = new LinearGradientBrush(r, start, end, owner.GradientMode))
			{
				e.Graphics.FillRectangle(brush, r);
			}
			e.Graphics.DrawRectangle(Pens.Black, r.X, r.Y, r.Width - 1, r.Height - (active ? 0 : 1));
			TextRenderer.DrawText(e.Graphics, Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}
}
