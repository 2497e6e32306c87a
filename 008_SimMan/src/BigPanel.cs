/*
 * A scrollable Windows Forms panel that acts as the ScenEdit work area. It sends Delete, Ctrl+C
 * and Ctrl+V to the main window and scrolls on arrow and page keys. Page dimensions come from a
 * paper kind, an orientation and a display scale. A one-second timer switches to the UI thread,
 * draws a translated paper-size label into page-sized rectangles and then asks the main window to
 * redraw all connections. OnPaint puts a gold border around highlighted child frames and posts the
 * Painted callback.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using Microsoft.Win32;

namespace SimMan
{
	public class BigPanel : Panel
	{

		//THESE SIZES ARE IN PIXELS AT 96 DPI

		//A4 MEASURES 210mm x 297mm 
		//OR 8.26in x 11.69in
		//TIMES 96 DPI = 794.27 x 1123.43
		public static Size A4Size = new Size(800, 1131);
		/// <summary>
		/// A3 width equals the A4 height, so an A3 sheet holds two A4 pages side by side.
		/// </summary>
		public static Size A3Size = new Size(1131, 1600);
		//Letter measures 8.5in x 11in
		//TIMES 96DPI = 816 x 1056
		public static Size LetterSize = new Size(822,1064);
		//11x17 measures 11in x 17in
		//TIMES 96 DPI = 1056 x 1632
		public static Size Standard11x17Size = new Size(1064,1644);

		private ScenEdit MainApp;
		private Point scrollPoint;
		/// <summary>
		/// smallStep is the arrow-key scroll distance; bigStep is the page-key distance, kept at
		/// panel height minus 10 by the constructor and OnResize.
		/// </summary>
		private int smallStep = 10;
		private int bigStep;

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so timeEventHappened must
		/// marshal to the UI thread before drawing.
		/// </summary>
		private System.Timers.Timer breakTimer = null;
		timerDelegate drawBreaksDelegate;

		private Pen pageBreakPen;
		private Pen erasePageBreakPen;
		//#######################################################
		//added for controling painting of backlogFrame
		public delegate void PaintedDelegate();
		/// <summary>
		/// When set, this is posted with BeginInvoke on every paint, so it runs after the current
		/// paint has returned.
		/// </summary>
		public PaintedDelegate Painted = null;
		//#######################################################

		private int pageBreakWidth;

		private int pageBreakHeight;

		private bool showPageBreaks;

		private Size currentSize = A4Size;

		private PaperKind chosenPaperKind = PaperKind.A4;

        /// <summary>
        /// Writing this or PageBreakWidth directly is overwritten by the next change to paper kind,
        /// orientation or scale.
        /// </summary>
        public int PageBreakHeight
        {
            get { return pageBreakHeight; }
            set { pageBreakHeight = value; }
        }

        public int PageBreakWidth
        {
            get { return pageBreakWidth; }
            set { pageBreakWidth = value; }
        }

        public bool ShowPageBreaks
        {
            get { return showPageBreaks; }
            set
            {
                // The timer starts only on a false-to-true change, so setting true again does
                // nothing; the field is assigned last so both checks see the old value.
                if (!showPageBreaks && value != false)
                {
                    breakTimer.Start();
                }
                else
                {
                    if (showPageBreaks && value == false)
                    {
                        breakTimer.Stop();
                        // Invalidate repaints the panel once the timer stops.
                        this.Invalidate();
                    }
                }

                showPageBreaks = value;
            }
        }

        public PaperKind ChosenPaperKind
        {
            get { return chosenPaperKind; }
            set
            {
                chosenPaperKind = value;
                // Paper kinds other than these four keep the previous currentSize.
                if (chosenPaperKind.Equals(PaperKind.A4))
                {
                    currentSize = A4Size;
                }
                else if (chosenPaperKind.Equals(PaperKind.A3))
                {
                    currentSize = A3Size;
                }
                else if (chosenPaperKind.Equals(PaperKind.Letter))
                {
                    currentSize = LetterSize;
                }
                else if (chosenPaperKind.Equals(PaperKind.Standard11x17))
                {
                    currentSize = Standard11x17Size;
                }

                // Truncated after scaling: A4 at scale 0.5 gives 400 x 565, since 1131 * 0.5 =
                // 565.5.
                pageBreakWidth = (int) (currentSize.Width  * displayPageScale);
                pageBreakHeight = (int) (currentSize.Height * displayPageScale);

                Invalidate();
            }
        }

        private bool isLandscape = false;

        public bool IsLandscape
        {
            get { return isLandscape; }
            set
            {
                isLandscape = value;
                if (isLandscape)
                {
                    // Reassigning the paper kind first restores the portrait size, so setting true
                    // twice swaps only once rather than flipping back.
                    ChosenPaperKind = chosenPaperKind;
                    int temp = currentSize.Width;
                    currentSize.Width = currentSize.Height;
                    currentSize.Height = temp;
                    pageBreakWidth = (int) (currentSize.Width * displayPageScale);
                    pageBreakHeight = (int) (currentSize.Height * displayPageScale);

                    Invalidate();
                }
            }
        }

        private float displayPageScale = 1.0f;

        public float DisplayPageScale
        {
            get { return displayPageScale; }
            set
            {
                displayPageScale = value;
                // Letter at scale 1.5 gives 1233 x 1596.
                pageBreakWidth = (int) (currentSize.Width * displayPageScale);
                pageBreakHeight = (int) (currentSize.Height * displayPageScale);

                Invalidate();
            }
        }


		public BigPanel(ScenEdit parent)
		{
			this.MainApp = parent;
			this.AutoScroll = true;
			// Height here is the panel's size at construction; OnResize keeps bigStep in line
			// later.
			this.bigStep = this.Height - 10;

			// Unscaled because displayPageScale starts at 1.0.
			this.pageBreakWidth = currentSize.Width;
			this.pageBreakHeight = currentSize.Height;

			this.pageBreakPen = new Pen(Brushes.Black, 1.0f);
			this.pageBreakPen.DashStyle = DashStyle.Dash;
			this.erasePageBreakPen = new Pen(Brushes.White, 1.0f);
			this.drawBreaksDelegate = new timerDelegate(this.drawPageBreaks);

			this.breakTimer = new System.Timers.Timer(1000);
			this.breakTimer.Elapsed += new ElapsedEventHandler(this.timeEventHappened);

			this.exitHandler = new EventHandler(this.Application_ApplicationExit);
			// The handler is stored in a field so the exit handler can remove this exact delegate
			// from the static event.
			Application.ApplicationExit += exitHandler;

			// Must come after breakTimer is created, because the setter starts the timer.
			ShowPageBreaks = true;
		}

		private void Application_ApplicationExit(object sender, EventArgs e)
		{
			Application.ApplicationExit -= exitHandler;
			breakTimer.Stop();
		}

		private EventHandler exitHandler;

		protected override void OnResize(EventArgs e)
		{
			this.bigStep = this.Height - 10;

		}


		protected override void OnClick(EventArgs e)
		{
			// Selecting the panel gives it keyboard focus so OnKeyDown receives keys; mouse entry
			// does the same.
			this.Select();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			this.Select();
		}


		protected override void OnKeyDown(KeyEventArgs ke)
		{
			base.OnKeyDown(ke);

			if (ke.KeyCode == Keys.Delete)
			{
				// Delete acts only when the previous key was not Delete, so a held, auto-repeating
				// Delete deletes once.
				if (!MainApp.lastKeyDown.Equals(Keys.Delete.ToString()))
				{
					MainApp.deleteTool_actionPerformed();
					ke.Handled = true;
				}
			}

			else if (ke.KeyCode == Keys.C && Control.ModifierKeys == Keys.Control)
			{
				// ModifierKeys must equal Control exactly, so Ctrl+Shift+C does not copy.
				MainApp.bigPanel_copyFrames();
				ke.Handled = true;
			}

			else if (ke.KeyCode == Keys.V && Control.ModifierKeys == Keys.Control)
			{
				MainApp.bigPanel_pasteFrames();
				ke.Handled = true;
			}

			else if (ke.KeyCode == Keys.Up)
			{
				// AutoScrollPosition reads negative but is set with positive offsets. Scrolled 200
				// down, it reads (0,-200), and Up sets (0,190).
				this.scrollPoint = this.AutoScrollPosition;

				this.scrollPoint =
					new Point(-this.scrollPoint.X, -this.scrollPoint.Y - smallStep);


				this.AutoScrollPosition = this.scrollPoint;

				ke.Handled = true;
			}

			else if (ke.KeyCode == Keys.Down)
			{
				this.scrollPoint = this.AutoScrollPosition;

				this.scrollPoint =
					new Point(-this.scrollPoint.X, -this.scrollPoint.Y + smallStep);


				this.AutoScrollPosition = this.scrollPoint;

				ke.Handled = true;
			}

			else if (ke.KeyCode == Keys.Left)
			{
				this.scrollPoint = this.AutoScrollPosition;

				this.scrollPoint =
					new Point(-this.scrollPoint.X - smallStep, -this.scrollPoint.Y);


				this.AutoScrollPosition = this.scrollPoint;

				ke.Handled = true;
			}

			else if (ke.KeyCode == Keys.Right)
			{
				this.scrollPoint = this.AutoScrollPosition;

				this.scrollPoint =
					new Point(-this.scrollPoint.X + smallStep, -this.scrollPoint.Y);


				this.AutoScrollPosition = this.scrollPoint;

				ke.Handled = true;
			}

			else if (ke.KeyCode == Keys.PageDown)
			{
				// Moving by height minus 10 leaves 10 pixels of the previous view visible.
				this.scrollPoint = this.AutoScrollPosition;

				this.scrollPoint =
					new Point(-this.scrollPoint.X, -this.scrollPoint.Y + this.bigStep);


				this.AutoScrollPosition = this.scrollPoint;

				ke.Handled = true;
			}

			else if (ke.KeyCode == Keys.PageUp)
			{
				this.scrollPoint = this.AutoScrollPosition;

				this.scrollPoint =
					new Point(-this.scrollPoint.X, -this.scrollPoint.Y - this.bigStep);


				this.AutoScrollPosition = this.scrollPoint;

				ke.Handled = true;
			}

			// Recorded after handling so the Delete check above compares against the previous key.
			MainApp.lastKeyDown = ke.KeyCode.ToString();
		}

		delegate void timerDelegate();

		public void timeEventHappened(Object sender, ElapsedEventArgs e)
		{
		    try
		    {
                // Invoke blocks the timer thread until drawPageBreaks has finished on the UI
                // thread.
                if (this.IsHandleCreated)
                    this.Invoke(this.drawBreaksDelegate);
            }
		    catch (InvalidOperationException ioe)
		    {

                     //in case it is disposed in another thread
                     //simply exit this thread
                    
                if (breakTimer.Enabled)
                    throw ioe;
                // If the panel was disposed and the timer stopped, the exception is ignored; if
                // the timer is still running it is rethrown.
                return;
            }

		}

		public void drawPageBreaks()
		{
			// Draw paper size labels
			Graphics g = CreateGraphics();

			// Negating the negative scroll position gives the visible area in content coordinates.
			// At Y scroll -1131, height 600 and page height 1131, top is 1131, bottom 1731, and
			// both page indexes are 1.
			int displayTop = -AutoScrollPosition.Y;
			int displayBottom = Height - AutoScrollPosition.Y;
			int displayRight = Width - AutoScrollPosition.X;
			int displayLeft = -AutoScrollPosition.X;

			// A scale small enough to truncate a page dimension to 0 makes these divisions throw.
			int startPageY = displayTop / pageBreakHeight;
			int endPageY = displayBottom / pageBreakHeight;
			int startPageX = displayLeft / pageBreakWidth;
			int endPageX = displayRight / pageBreakWidth;

			string txt = "";
			switch (ChosenPaperKind)
			{
				case PaperKind.A4:
					{
						txt = SapsCommonResources.Translator.gettextTranslate("A4", false);
						break;
					}
				case PaperKind.A3:
					{
						txt = SapsCommonResources.Translator.gettextTranslate("A3", false);
						break;
					}
				case PaperKind.Letter:
					{
						txt = SapsCommonResources.Translator.gettextTranslate("Letter", false);
						break;
					}
				case PaperKind.Standard11x17:
					{
						txt = SapsCommonResources.Translator.gettextTranslate("11x17", false);
						break;
					}
				default:
					{
						txt = SapsCommonResources.Translator.gettextTranslate("Custom", false);
						break;
					}
			}
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			Font font = new Font(this.Font.FontFamily.Name, 72,
				FontStyle.Bold);
			// Near-white so the label sits faintly behind the content.
			Brush brush = new SolidBrush(Color.FromArgb(245, 245, 245));
			Rectangle pageArea = new Rectangle();

			SizeF size = g.MeasureString(txt, font);

			// The loops run from one page before the first index to the last index. Each rectangle
			// takes X from the outer index times the width and Y from the inner index times the
			// height, shifted by the scroll offset into client coordinates.
			for (int i = (startPageY - 1); i < endPageY + 1; i++)
			{
				for (int j = (startPageX - 1); j < endPageX + 1; j++)
				{
					Point p = new Point((i + 1) * pageBreakWidth + AutoScrollPosition.X,
						(j + 1) * pageBreakHeight + AutoScrollPosition.Y);

					Size s = new Size(pageBreakWidth, pageBreakHeight);

					pageArea = new Rectangle(p, s);

					g.DrawString(txt, font, brush, pageArea, format);

				}
			}


			// Font and brush are created on every tick, so they are released here. The Graphics is
			// released only after the main window has drawn on it.
			font.Dispose();
			brush.Dispose();

			// Connections are drawn after the labels so they appear on top.
			MainApp.drawAllConnections(g);
			
			g.Dispose();
		}

		private void ErasePageBreakLines(Graphics g, Point p1, Point p2)
		{
			// White pen, used to paint over a dashed page-break line drawn earlier.
			g.DrawLine(this.erasePageBreakPen, p1, p2);
		}

		private void DrawPageBreakLines(Graphics g, Point p1, Point p2)
		{
			g.DrawLine(this.pageBreakPen, p1, p2);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			//#######################################################
			//added for controling painting of backlogFrame
			if (Painted != null)
			this.BeginInvoke(this.Painted);
			//#######################################################
			Pen penborder = new Pen(Brushes.Gold, 4.0f);
			// Each child is cast to BaseFrameIconComponent, so a child of any other type throws
			// InvalidCastException.
			foreach (BaseFrameIconComponent c in Controls)
			{
				if (c.IsHighlighted)
				{
					Rectangle r = c.Bounds;
					// The 4-pixel pen on a rectangle grown by 2 pixels per side keeps the border
					// just outside the component.
					e.Graphics.DrawRectangle(penborder, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
				}
			}

			penborder.Dispose();
			// The base call comes last, so Paint event handlers draw over the borders.
			base.OnPaint(e);
		}

		protected override void WndProc(ref Message m)
		{
			// Every message goes to the base handler unchanged.
			base.WndProc(ref m);
		}


	}
}
