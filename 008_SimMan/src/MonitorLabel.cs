using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SimMan
{
    /// <summary>
    /// This Class is a panel within the MonitorLayoutPanel.
    /// The purpose is to illustrate and edit which display's is to show on the 
    /// dummy as well as the initial state, eg. Off, On or Idle.
    /// </summary>
    public class MonitorLabel : UserControl
    {
        /// <summary>
        /// Variable for the description that is to be displayed in the upper left
        /// corner of the panel
        /// </summary>
        private string _description = string.Empty;


        /// <summary>
        /// Get or set the description to be displayed in the upper left corner of
        /// the panel
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                // While the control is not editable, setting the description or the content is
                // silently ignored.
                if (_editable)
                {
                    _description = value;
                    this.Invalidate();
                }
            }
        }


        private MonitorItem _content = null;

        public MonitorItem Content
        {
            get { return _content; }
            set
            {
                if (_editable)
                {
                    _content = value;
                    this.Invalidate();
                }
            }
        }


        /// <summary>
        /// Variable for the initial state of the specific event.
        /// </summary>
        private MonitorLayoutPanel.InitialStates _initialState = MonitorLayoutPanel.InitialStates.ON;


        /// <summary>
        /// Get or set the initial state of the event in this class
        /// </summary>
        public MonitorLayoutPanel.InitialStates InitialState
        {
            get
            {
                return _initialState;
            }
            set
            {
                _initialState = value;

                this.Invalidate();
            }
        }
        
        public enum MeasurementModeType
        {
            Manual,
            Automatic
        }

        private MeasurementModeType _measurementMode = MeasurementModeType.Manual;

        public MeasurementModeType MeasurementMode
        {
            get { return _measurementMode; }
            set { _measurementMode = value; }
        }


        ////////////////////////////////////////////////////
        // Automatic Measurement Interval - Attribute Initiation
        int _automaticMeasurementIntervalInSeconds;
        public int AutomaticMeasurementIntervalInSeconds
        {
            get { return _automaticMeasurementIntervalInSeconds; }
            set 
            {
                _automaticMeasurementIntervalInSeconds = value;
                this.Invalidate();
            }
        }


        private MonitorLayoutPanel.FieldTypes _fieldType = MonitorLayoutPanel.FieldTypes.NUMERIC_WAVEFORM;

        public MonitorLayoutPanel.FieldTypes FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }



        /// <summary>
        /// Variable for whether or not this class/one of the labels is selected
        /// </summary>
        private bool _isSelected = false;


        /// <summary>
        /// Get or set whether or not this class is selected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                
                this.Invalidate();
            }
        }


        /// <summary>
        /// Variable for whether or not a border is to be drawn around this instance of
        /// the class
        /// </summary>
        private bool _border = false;


        /// <summary>
        /// Get or set whether or not a border is to be drawn around this instance of
        /// the class
        /// </summary>
        public bool Border
        {
            get
            {
                return _border;
            }
            set
            {
                _border = value;

                this.Invalidate();
            }
        }


        /// <summary>
        /// You can toggle whether or not the user (who in this case would be the 
        /// Scenario Editor) can change anything by selecting to make it editable or not
        /// </summary>
        private bool _editable = true;


        /// <summary>
        /// Get or set whether this control is editable or not
        /// </summary>
        public bool Editable
        {
            get
            {
                return _editable;
            }
            set
            {
                _editable = value;
            }
        }
        

        /// <summary>
        /// Container for all the components
        /// (Using Designer View is not recommended when editing this class, since controls are
        /// not used and have to be drawn manually)
        /// </summary>
        private System.ComponentModel.Container components;     
        
        /// <summary>
        /// The fonts and the pen are static and shared, so they are built from the first instance's
        /// font family and never disposed per control.
        /// </summary>
        private static Font contentFont = null;
        private static Font descriptionFont = null;
        private static Pen dashPen = null;

        private bool mouseIsOver = false;
      

        /// <summary>
        /// This is the constructor calling the constructor of the super class and
        /// setting the backcolor to black
        /// </summary>
        public MonitorLabel() 
        {
            this.BackColor = Color.Black;
            if (descriptionFont == null)
            {
                descriptionFont = new System.Drawing.Font(this.Font.FontFamily,8);
            }
            if (contentFont == null)
            {
                contentFont = new System.Drawing.Font(this.Font.FontFamily,14);
            }
            if (dashPen == null)
            {
                dashPen = new Pen(Brushes.White, 1);
                dashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            }

            this.Invalidate();
        }

        #region Overriding eventhandlers

        protected override void OnMouseEnter(EventArgs e)
        {
            this.BackColor = Color.WhiteSmoke;
            mouseIsOver = true;
            
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // A focused label keeps its light background after the pointer leaves. OnLostFocus
            // mirrors this for the hover case.
            if (!this.Focused)
            {
                this.BackColor = Color.Black;
            }
            mouseIsOver = false;
            
            base.OnMouseLeave(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            this.BackColor = Color.WhiteSmoke;
            
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (!mouseIsOver)
            {
                this.BackColor = Color.Black;
            }

            base.OnLostFocus(e);
        }

        protected override void OnResize(EventArgs e)
        {
            this.Invalidate();

            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.IsSelected)
            {
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, this.ClientRectangle);
            }
            else
            {
                Brush backBrush = new SolidBrush(BackColor);
                e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
                backBrush.Dispose();
            }

            Rectangle rect = this.ClientRectangle;
            rect.Size = new Size(rect.Width - 1, rect.Height - 1);
            if (this.Border)
            {
                e.Graphics.DrawRectangle(dashPen, rect);
            }
            if (DesignMode)
            {
                e.Graphics.DrawRectangle(dashPen, rect);
            }

            if (descriptionFont == null || contentFont == null)
            {
                return;
            }

            StringFormat myFormat = new StringFormat();
            myFormat.LineAlignment = StringAlignment.Center;

            // Draw the description
            if( this.IsSelected )
            {
                e.Graphics.DrawString(Params.resTranslate(_description), descriptionFont, Brushes.LightSeaGreen, 
                new PointF(0, 0));
            }
            else
            {
                e.Graphics.DrawString(Params.resTranslate(_description), descriptionFont, Brushes.Gray, 
                    new PointF(0, 0));
            }

            // Check the content and calculate the width of the string to see if the string is displayed
            // otherwise we calculate the width of the string and downsize the font size to make the string fit
            string intermediateString = null;

            Font myFont = null;

            if (_content != null)
            {
                intermediateString = _content.ToString();

                string s = intermediateString;

                // The loop wraps at spaces from the back until the text fits the control width. If
                // no space is left, it scales the font instead.
                int i = intermediateString.Length - 1;	// start at the back of the string
                
                SizeF stringSize;
                while (true)
                {
                    stringSize = e.Graphics.MeasureString(intermediateString, contentFont);	// measure the string width

                    // Width is measured with the line breaks included, so once the widest line
                    // fits the text is drawn as is.
                    if ((stringSize.Width <= this.Width) || (i <= 0))	//print it
                    {
                        break;
                    }
                    else
                    {	// find a space
                        // LastIndexOf searches backwards from i, so each pass wraps at an earlier
                        // space. The line break is inserted before the space, so the wrapped line
                        // starts with that space.
                        int	space_pos	= s.LastIndexOf(' ', i);

                        // A space at index 0, or none at all, cannot be wrapped. The font size is
                        // then scaled by width ratio, for example 14 * 140 / 200 = 9.8.
                        if (space_pos <= 0) // no more space to wrap around, so downsize the font to make it fit
                        {
                            myFont = new Font(contentFont.FontFamily, ((contentFont.Size * this.Width) / stringSize.Width), FontStyle.Regular);
                            break;
                        }

                        intermediateString	= s.Substring(0, space_pos) + "\r\n" + s.Substring(space_pos);
                        i					= space_pos - 1;
                    }
                }

                // draw the content               
                if (this.IsSelected)
                {
                    e.Graphics.DrawString(intermediateString, myFont == null ? contentFont : myFont, Brushes.LightSeaGreen, 
                        new Point(0, this.Height / 2), myFormat);
                }
                else if (mouseIsOver)
                {
                    e.Graphics.DrawString(intermediateString, myFont == null ? contentFont : myFont, Brushes.Gray, 
                        new Point(0, this.Height / 2), myFormat);
                }
                else
                {
                    e.Graphics.DrawString(intermediateString, myFont == null ? contentFont : myFont, Brushes.WhiteSmoke, 
                        new Point(0, this.Height / 2), myFormat);
                }
              }

            // Draw the initial state
            if( this.IsSelected )
            {
                e.Graphics.DrawString(Params.resTranslate(InitialStateEnumToText(_initialState)), descriptionFont, Brushes.LightSeaGreen, 
                    new PointF(0, (float)(0.7 * this.Height)));
            }
            else
            {
                e.Graphics.DrawString(Params.resTranslate(InitialStateEnumToText(_initialState)), descriptionFont, Brushes.Gray, 
                    new PointF(0, (float)(0.7 * this.Height)));
            }
        }

        #endregion

        /// <summary>
        /// Method for converting between a MonitorLayoutPanel.InitialStates enum
        /// and a corresponding string representing the enum value
        /// </summary>
        /// <param name="val">The value that is to be converted to a String</param>
        public string InitialStateEnumToText(MonitorLayoutPanel.InitialStates val)
        {
            // Without content, or with the "NONE" or "Secondary ECG Lead" entries, a single blank
            // is shown instead of a state.
            if( this._content == null || _content.name == null )
            {
                return " ";
            }
            if( _content.name.Equals("NONE") || _content.name.Equals("Secondary ECG Lead"))
            {
                return " ";
            }
            switch (val)
            {
                case (MonitorLayoutPanel.InitialStates.OFF):
                {
                    return "Off";
                }

                case (MonitorLayoutPanel.InitialStates.IDLE):
                {
                    return "Idle";
                }

                default:
                {
                    return "On";
                }
            }
        }


        /// <summary>
        /// Method for converting between a String and a corresponding MonitorLayoutPanel.
        /// InitialStates enum
        /// </summary>
        /// <param name="str">The String that is to be converted to an Enum</param>
        public MonitorLayoutPanel.InitialStates InitialStateTextToEnum(string str)
        {
            // Any text other than "Off" or "Idle", including an unknown value, maps to ON. A null
            // string throws.
            if (str.Equals("Off"))
            {
                return MonitorLayoutPanel.InitialStates.OFF;
            }
            else
            {
                if (str.Equals("Idle"))
                {
                    return MonitorLayoutPanel.InitialStates.IDLE;
                }
                else
                {
                    return MonitorLayoutPanel.InitialStates.ON;
                }
            }
        }

        #region Designer Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
