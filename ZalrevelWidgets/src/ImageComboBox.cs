using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageComboBox
{
	/// <summary>
	/// One entry of an ImageComboBox: the index of its picture in the box's ImageList, its text
	/// and how far it is indented (in units of the box's Indent).
	/// </summary>
	public class ImageComboBoxItem
	{
		public int ImageIndex;
		public string Text;
		public int IndentLevel;

		public ImageComboBoxItem(int imageIndex, string text, int indentLevel)
		{
			ImageIndex = imageIndex;
			Text = text;
			IndentLevel = indentLevel;
		}

		public override string ToString()
		{
			return Text;
		}
	}

	/// <summary>
	/// Combo box that draws each item's picture from ImageList before its text.
	/// </summary>
	public class ImageComboBox : ComboBox
	{
		private ImageList imageList;
		private int indent = 0;

		public ImageComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set
			{
				imageList = value;
				if (imageList != null)
				{
					ItemHeight = Math.Max(ItemHeight, imageList.ImageSize.Height);
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Pixels per indent level.
		/// </summary>
		public int Indent
		{
			get { return indent; }
			set { indent = Math.Max(0, value); }
		}

		public int ComboBoxAddItem(ImageComboBoxItem item)
		{
			return Items.Add(item);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0 && e.Index < Items.Count)
			{
				ImageComboBoxItem item = Items[e.Index] as ImageComboBoxItem;
				int x = e.Bounds.Left;
				string text = Items[e.Index].ToString();
				if (item != null)
				{
					// The indent applies inside the dropped-down list only.
					if ((e.State & DrawItemState.ComboBoxEdit) == 0)
					{
						x += item.IndentLevel * indent;
					}
					if (imageList != null && item.ImageIndex >= 0 && item.ImageIndex < imageList.Images.Count)
					{
						Image image = imageList.Images[item.ImageIndex];
						int y = e.Bounds.Top + (e.Bounds.Height - image.Height) / 2;
						if (Enabled)
							e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
						else
							ControlPaint.DrawImageDisabled(e.Graphics, image, x, y, BackColor);
						x += image.Width + 2;
					}
				}
				Rectangle textRect = new Rectangle(x, e.Bounds.Top, Math.Max(0, e.Bounds.Right - x), e.Bounds.Height);
				Color color = Enabled ? e.ForeColor : SystemColors.GrayText;
				TextRenderer.DrawText(e.Graphics, text, e.Font, textRect, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
