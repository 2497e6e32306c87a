/*
 * Draws word-wrapped text that scrolls upward inside a framed control, repainted on a timer. reset
 * splits MessageText at newlines, wraps each line into rows that fit between the scroll margins,
 * and records the tallest measured row. It also picks the starting y position and builds a texture
 * brush whose top and bottom bands fade, and the text is painted with that brush. start calls
 * reset and then runs a timer whose handler, updateScroll, renders the visible rows off-screen,
 * copies the result to the control and moves the text up. MessageText and ScrollFont must be set
 * before start, because reset reads them.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
    public class HorizontalScroller : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Non-null only between start and stop; start uses this as its already-running check.
        /// </summary>
        private System.Timers.Timer t;
        /// <summary>
        /// Created once in the constructor and used for measuring in reset and drawing in
        /// updateScroll; Dispose sets it to null, which makes later ticks return without drawing.
        /// </summary>
        private Graphics g;
        /// <summary>
        /// Timer interval in milliseconds: 20 gives about 50 frames per second.
        /// </summary>
        private double updateFrequency;
        private float scrollWidth;
        private List<string> rows;
        /// <summary>
        /// Height of the tallest wrapped row, used both as the row height and to bound the band
        /// where rows are visible.
        /// </summary>
        private float maxHeight;
        /// <summary>
        /// Top of the first row in the next frame; each tick lowers it by yScrollFactor while
        /// scrolling is enabled.
        /// </summary>
        private float currentYPos;
        private float yScrollFactor = 1;
        /// <summary>
        /// Fraction of the height faded at the top and bottom: 0.2 of a 100-pixel control gives
        /// 20-pixel bands.
        /// </summary>
        private float gradientPercent;
        private Brush scrollBrush;


        private bool _scrollingEnabled = true;
        private string _message;
        private Color _frameColor;
        private Font _font;
        private float _verticalMargin = 5;
        private float _scrollMargins;
        private Color _scrollTextColor;
        private Color _scrollBackgroundColor;
        /// <summary>
        /// Rows are placed maxHeight * _spacing apart, so with 0.6 and a row height of 20 they are
        /// 12 pixels apart.
        /// </summary>
        private float _spacing;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public HorizontalScroller()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            updateFrequency = 20;
            g = this.CreateGraphics();
            _spacing = 0.6f;
            gradientPercent = 0.2f;
            scrollBrush = null;
            rows = new List<string>();
        }

        #region Accessors
        public string MessageText
        {
            get { return _message; }
            set { _message = value; }
        }

        public bool ScrollingEnabled
        {
            get { return _scrollingEnabled; }
            set { _scrollingEnabled = value; }
        }

        public Color FrameColor
        {
            get { return _frameColor; }
            set { _frameColor = value; }
        }

        public Font ScrollFont
        {
            get { return _font; }
            set { _font = value; }
        }

        public float VerticalMargin
        {
            get { return _verticalMargin; }
            set { _verticalMargin = value; }
        }

        public float ScrollMargins
        {
            get { return _scrollMargins; }
            set
            {
                _scrollMargins = value;
                scrollWidth = this.Width - (2 * value);
            }
        }
        public Color ScrollTextColor
        {
            get { return _scrollTextColor; }
            set { _scrollTextColor = value; }
        }

        public Color ScrollBackgroundColor
        {
            get { return _scrollBackgroundColor; }
            set { _scrollBackgroundColor = value; }
        }

        public float ScrollLineSpacing
        {
            get { return _spacing; }
            set { _spacing = value; }
        }
        #endregion

        public void reset()
        {
            rows.Clear();
            // _message must be non-null here; each '\n' starts a new paragraph that is wrapped on
            // its own.
            List<string> lines = new List<string>(_message.Split('\n'));

            maxHeight = 0;
            foreach (string text in lines)
            {
                string row = string.Empty;
                string currentRow = string.Empty;
                string currentWord = string.Empty;
                // Words are split on single spaces, so consecutive spaces yield empty words.
                Queue<string> words = new Queue<string>(text.Split(' '));
                while (words.Count > 0)
                {
                    // row keeps the text before the current word, so it can be emitted if adding
                    // that word overflows.
                    row = currentRow;
                    currentWord = words.Dequeue();
                    currentRow += currentWord;
                    SizeF size = g.MeasureString(currentRow, ScrollFont);
                    // If appending the word exceeds the inner width, the previous text becomes a
                    // row and the word starts the next one. With Width 200 and margins of 10, the
                    // limit is 180 pixels.
                    if (size.Width > (this.Width - (2 * _scrollMargins)))
                    {
                        rows.Add(row);
                        currentRow = currentWord + " ";
                    }
                    else
                    {
                        currentRow += " ";
                    }

                    if (maxHeight < size.Height)
                        maxHeight = size.Height;
                }
                // The remainder of every line becomes a row, so an empty line in the message still
                // takes a row.
                rows.Add(currentRow);

            }

            // Scrolling text starts with its first row just above the bottom margin. For example,
            // Height 100, margin 5 and row height 20 give 100-5-20-1 = 74. Static text sits at the
            // top margin.
            if (_scrollingEnabled)
                currentYPos = this.Height - _verticalMargin - maxHeight - 1;
            else
                currentYPos = _verticalMargin;

            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            int gradientHeight = Convert.ToInt32(this.Height * gradientPercent);
            // The background of the brush bitmap is the text colour, so text drawn through this
            // texture normally appears in ScrollTextColor.
            graphics.FillRectangle(new SolidBrush(ScrollTextColor), new Rectangle(0, 0, this.Width, this.Height - 1));
            if (_scrollingEnabled)
            {
                // The top band fades from the background colour at the edge into the text colour
                // going down, and the bottom band does the same going up, so text fades in and out
                // near the edges.
                graphics.FillRectangle(new LinearGradientBrush(new Rectangle(0, 0, this.Width, gradientHeight), ScrollBackgroundColor, ScrollTextColor, 90), new Rectangle(0, 0, this.Width, gradientHeight));
                graphics.FillRectangle(new LinearGradientBrush(new Rectangle(0, this.Height - gradientHeight - 1, this.Width, gradientHeight + 1), ScrollBackgroundColor, ScrollTextColor, 270), new Rectangle(0, this.Height - gradientHeight, this.Width, gradientHeight));
            }

            scrollBrush = new TextureBrush(bitmap);
        }

        /// <summary>
        /// Only a call made while stopped resets the layout and creates a timer; repeated calls do
        /// nothing. The Elapsed handler runs on a thread-pool thread.
        /// </summary>
        public void start()
        {
            if (t == null)
            {
                reset();
                t = new System.Timers.Timer(updateFrequency);
                t.Elapsed += new ElapsedEventHandler(updateScroll);
                t.Enabled = true;
            }
        }

        public void stop()
        {
            if (t == null)
                return;
            // Only drops the reference; the timer object is disposed in Dispose, and a tick
            // already running may still finish.
            t.Stop();
            t = null;
        }
        private void updateScroll(object sender, ElapsedEventArgs e)
        {
            float yPos = currentYPos;
            bool somethingDrawn = false;

            // Shares the lock with Dispose, so a tick never draws while g and scrollBrush are
            // being released.
            lock (this)
            {
                if (g == null)
                    return;
                Bitmap bitmap = new Bitmap(this.Width, this.Height);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.Clear(_scrollBackgroundColor);
                foreach (string row in rows)
                {
                    // A row is drawn only if its top lies strictly between -maxHeight+margin and
                    // Height-margin-maxHeight. For Height 100, margin 5 and row height 20, that is
                    // between -15 and 75, so the start value of 74 is just visible.
                    if (yPos > -maxHeight + _verticalMargin && yPos < this.Height - _verticalMargin - maxHeight)
                    {
                        graphics.DrawString(row, _font, scrollBrush, _scrollMargins, yPos);
                        somethingDrawn = true;
                    }
                    yPos += maxHeight * _spacing;
                }
                Pen framePen = new Pen(_frameColor);
                graphics.DrawRectangle(framePen, 1, 1, this.Width - 2, this.Height - 2);
                framePen.Dispose();

                g.DrawImage(bitmap, 0, 0);
                // Once every row has left the visible band, the text restarts from the bottom.
                if (!somethingDrawn)
                    currentYPos = this.Height - _verticalMargin - maxHeight - 1;
                else if (_scrollingEnabled)
                    currentYPos -= yScrollFactor;
                graphics.Dispose();
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Keeps the timer reference because stop clears t, and the timer still has to be
                // disposed afterwards.
                System.Timers.Timer timer = t;
                stop();
                if (timer != null)
                    timer.Dispose();
                lock (this)
                {
                    if (g != null)
                        g.Dispose();
                    g = null;
                    if (scrollBrush != null)
                        scrollBrush.Dispose();
                    scrollBrush = null;
                }
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HorizontalScroller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HorizontalScroller";
            this.Size = new System.Drawing.Size(871, 731);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
