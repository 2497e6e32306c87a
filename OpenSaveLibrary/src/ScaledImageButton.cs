/*
 * Paints an image button in two steps. First Button draws its frame and background with the text
 * blanked. Then the image is drawn scaled and centred above a text strip, and the text is drawn in
 * that strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OpenSaveLibrary
{
	/// <summary>
	/// Button that draws ButtonImage scaled to fit inside its border (keeping the aspect ratio),
	/// with the text under it when there is room, or alone when there is no image.
	/// </summary>
	public class ScaledImageButton : Button
	{
		private Image buttonImage;

		public Image ButtonImage
		{
			get { return buttonImage; }
			set
			{
				buttonImage = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (buttonImage == null)
			{
				base.OnPaint(e);
				return;
			}
			string text = Text;
			// Blanking Text for the base paint stops Button from drawing its own text under the
			// image; the text is restored straight after.
			Text = "";
			base.OnPaint(e);
			Text = text;

			Rectangle inner = Rectangle.Inflate(ClientRectangle, -4, -4);
			int textHeight = string.IsNullOrEmpty(text) ? 0 : TextRenderer.MeasureText(text, Font).Height;
			// The text strip is dropped when it would leave the image less than half of the inner
			// height. For example, an inner height of 24 with text 15 high leaves 9, which is
			// under 12.
			if (inner.Height - textHeight < inner.Height / 2)
			{
				textHeight = 0;
			}
			Rectangle imageArea = new Rectangle(inner.X, inner.Y, inner.Width, inner.Height - textHeight);
			if (imageArea.Width > 0 && imageArea.Height > 0)
			{
				// The smaller ratio fits both sides and keeps the aspect ratio: an 80x40 area and
				// a 100x100 image give min(0.8, 0.4) = 0.4, a 40x40 image placed 20 pixels in from
				// the left.
				float scale = Math.Min((float)imageArea.Width / buttonImage.Width, (float)imageArea.Height / buttonImage.Height);
				int w = (int)(buttonImage.Width * scale);
				int h = (int)(buttonImage.Height * scale);
				e.Graphics.DrawImage(buttonImage, imageArea.X + (imageArea.Width - w) / 2, imageArea.Y + (imageArea.Height - h) / 2, w, h);
			}
			if (textHeight > 0)
			{
				Rectangle textArea = new Rectangle(inner.X, inner.Bottom - textHeight, inner.Width, textHeight);
				TextRenderer.DrawText(e.Graphics, text, Font, textArea, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
		}
	}
}
