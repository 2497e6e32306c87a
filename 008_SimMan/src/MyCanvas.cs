using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static SimMan.BaseFrameIconComponent;

namespace SimMan
{
    /// <summary>
    /// The component that represents input and output fields within our custom Frame-and-Icon paradigm.
    /// </summary>
    public class MyCanvas : Panel
    {
        #region Member Variables
        /// <summary>
        /// The FrameIconComponent owning this object.
        /// </summary>
        protected FrameIconComponent owner;
        /// <summary>
        /// Does this output field have a connection back to an input field?
        /// </summary>
        public bool hasConnection;
        /// <summary>
        /// The button object representing a comment field.
        /// </summary>
        public Button commentButton;
        /// <summary>
        /// The text associated with the comment button.
        /// </summary>
        private String comment;
        public String Comment { get => comment; set => comment = value; }
        /// <summary>
        /// The text to add to the printed form (as we always print our comments explicitly).
        /// </summary>
        private String commentOutputText;
        public String CommentOutputText { get => commentOutputText; set => commentOutputText = value; }
        /// <summary>
        /// Our CLICK event handler.
        /// </summary>
        EventHandler OnMeClickedListener;
        /// <summary>
        /// A tooltip store for displaying tips when the user's moused over an output area.
        /// </summary>
        private ToolTip toolTip1;
        /// <summary>
        /// Identifies the actual output once the FrameIconComponent has been prepared for printing. This is used by the printing code for collating.
        /// </summary>
        public int outputField;
        /// <summary>
        /// The text shown while the input helper temporarily replaces the output text.
        /// </summary>
        public string rememberString;
        /// <summary>
        /// Timer used to tell a single click from a double click.
        /// </summary>
        private System.Windows.Forms.Timer doubleClickTimer;
        /// <summary>
        /// The "logical name" that will be used by Comm code to communicate with the individual components on the simulator.
        /// Once you have this value, you can "reach out" and directly control the
        /// component. 
        /// This is NOT the same as the outputCode.
        /// </summary>
        private string outputText;
        /// <summary>
        /// While the input helper has put its prompt text in place, the getter returns the text
        /// saved in rememberString, so callers never see the prompt as a real output name.
        /// </summary>
        public string OutputText
        {
            get
            {
                if (outputText == owner.getSelectInputString() || outputText == owner.getAddInputString())
                {
                    return rememberString;
                }
                return outputText;
            }
            // An empty or null value clears the tooltip instead of showing an empty tip.
            set
            {
                outputText = value;
                if (outputText == null || outputText == "")
                {
                    toolTip1.SetToolTip(this, "");
                }
                else
                {
                    toolTip1.SetToolTip(this, outputText);
                }
            }
        }
        /// <summary>
        /// The raw OutputCode.
        /// </summary>
        private string outputCode;
        public string OutputCode { get => outputCode; set => outputCode = value; }
        /// <summary>
        /// Is this field a "live" output or should we treat it as an "event" output?
        /// </summary>
        private string outputType;
        public string OutputType { get => outputType; set => outputType = value; }
        /// <summary>
        /// If it is an event output, we need to have more than a single Yes or No to activate the event.
        /// This is used in conjunction with OutputCode to determine an ACTUAL output.
        /// </summary>
        private string outputAttr;
        public string OutputAttr { get => outputAttr; set => outputAttr = value; }
        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_fic">The FrameIconComponent we will belong to.</param>
        public MyCanvas(FrameIconComponent _fic) : base()
        {
            // Clicks on a field that already has an output wait one system double-click interval
            // before the input helper opens, so a double click can be told apart from a single
            // click.
            this.doubleClickTimer = new System.Windows.Forms.Timer();
            this.doubleClickTimer.Interval = SystemInformation.DoubleClickTime;
            this.doubleClickTimer.Tick += new System.EventHandler(this.doubleClickTimer_Tick);

            //  Make sure our FrameIconComponent knows what's going on and allow it to set an
            //  identifier for this output field that we will need later.
            this.owner = _fic;
            // The counter is incremented before it is read, so each field takes the owner's next
            // number and no two fields built on the same owner share an outputField.
            this.owner.incOutputCounter();
            this.outputField = this.owner.getOutputCounter();
            this.BorderStyle = BorderStyle.FixedSingle;
            this.toolTip1 = new ToolTip();
            this.toolTip1.InitialDelay = 300; // milliseconds
            //  Setup the comment button we will have when on screen, but not visible.
            commentButton = new Button();
            commentButton.Bounds = new Rectangle(0, 0, 16, 16);
            commentButton.Visible = false;
            commentButton.Font = new Font(this.Font, FontStyle.Bold);
            commentButton.Text = "!";
            commentButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // This handler is replaced in InitializeEventHandlers, which is the instance actually
            // subscribed.
            OnMeClickedListener = new EventHandler(OnMeClicked);
            this.Controls.Add(commentButton);

            this.InitializeEventHandlers();
        }
        /// <summary>
        /// Does what it says on the tin.
        /// </summary>
        private void InitializeEventHandlers()
        {
            // The same handler serves the panel and the comment button; OnMeClicked tells them
            // apart by sender.
            this.OnMeClickedListener = new EventHandler(OnMeClicked);
            base.Click += OnMeClickedListener;
            this.MouseDown += MyCanvas_MouseDown;
            this.commentButton.Click += OnMeClickedListener;
            this.MouseEnter += MyCanvas_MouseEnter;
            this.MouseLeave += MyCanvas_MouseLeave;
        }
        /// <summary>
        /// Do something when the mouse leaves this component.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyCanvas_MouseLeave(object sender, EventArgs e)
        {
            // If the mouse leaves while a single click is still waiting on the timer, the helper
            // opens now instead of being lost when the tick comes later.
            if (doubleClickTimer.Enabled && !doubleClick)
            {
                doubleClickTimer.Enabled = false;
                inputHelperOn();
            }
            // Leaving only undoes the mouse-over helper; once a click has put the helper in
            // INPUTMOUSECLICKED, this block leaves the state alone.
            if (owner.currentHelperState == helperState.INPUTMOUSEOVER || owner.currentHelperState == helperState.INPUTMOUSEOVEREXISTING)
            { 
                // The prompt placed on entry is swapped back for the saved text so the field does
                // not keep the prompt.
                if (outputText == owner.getAddInputString())
                {
                    outputText = rememberString;
                }
                Color newBackColor = Color.White;
                if (outputText != null && outputText != "")
                {
                    newBackColor = notConnectedColor;
                }
                // A connected field with text goes back to white, and a connected field with null
                // text shows as not connected. Highlight overrides both.
                if (hasConnection)
                {
                    if (outputText != null)
                    {
                        if (outputText != "")
                        {
                            newBackColor = Color.White;
                        }
                    }
                    else
                    {
                        newBackColor = notConnectedColor;
                    }
                }
                if (isHighlighted)
                {
                    newBackColor = Color.Gold;
                }
                this.BackColor = newBackColor;
                owner.currentHelperState = helperState.NONE;
                owner.goBackToINPUTMOUSEOVER = false;
            }
        }
        /// <summary>
        /// Do something when the mouse enters this component.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyCanvas_MouseEnter(object sender, EventArgs e)
        {
            // The helper only starts from NONE, so entering again while another helper state is
            // active changes nothing.
            owner.mouseOnOutput = false;
            if (owner.helperEnabled() && owner.currentHelperState == helperState.NONE)
            {
                // The current text is saved first because the getter returns rememberString while
                // the prompt is shown.
                rememberString = outputText;
                if (outputText == null || outputText == string.Empty)
                {
                    outputText = owner.getAddInputString();
                    owner.currentHelperState = helperState.INPUTMOUSEOVER;
                }
                else
                {
                    owner.currentHelperState = helperState.INPUTMOUSEOVEREXISTING;
                }
                this.BackColor = BaseFrameIconComponent.inputOutPutHelperColorMouseOver;
            }
        }
        /// <summary>
        /// When required, this method is called by the owning FrameIconComponent to actually put words
        /// down on the printer.
        /// </summary>
        /// <param name="_gfx">The Graphics object associated with the printing (i.e. printerDocument.)</param>
        public void DrawToPrint(Graphics _gfx)
        {
            // Print coordinates are the owner's position plus this field's position, because the
            // printer graphics covers the whole canvas and not this panel alone.
            Rectangle outline = new Rectangle(owner.Location.X + this.Location.X,
                                                          owner.Location.Y + this.Location.Y,
                                                          this.Width,
                                                          this.Height);
            _gfx.DrawRectangle(Pens.Black, outline);

            int w = 0;
            int x = 0;
            Rectangle me = this.Bounds;
            Rectangle cb = commentButton.Bounds;
            // When the comment marker is shown, the text starts to the right of it and loses its
            // width. For example, a 120 wide field with a 16 wide button gets a text area 104 wide
            // starting at x 16.
            if (commentButton.Visible)
            {
                w = me.Width - cb.Width;
                x = cb.Width;
            }
            else
            {
                w = me.Width;
                x = 0;
            }
            Rectangle textArea = new Rectangle(
                                                 outline.Location.X + x,
                                                 outline.Location.Y,
                                                 w,
                                                 this.Height);
            if (commentButton.Visible)
            {
                // The button rectangle is moved by the same two offsets so the marker lands where
                // it sits on screen.
                cb = new Rectangle(cb.Location.X + this.Location.X + owner.Location.X,
                                                    cb.Location.Y + this.Location.Y + owner.Location.Y,
                                                    cb.Width,
                                                    cb.Height);
                ControlPaint.DrawButton(_gfx, cb, ButtonState.Normal);
                SizeF stringSize = _gfx.MeasureString("!", commentButton.Font);
                // The "!" is centred by halving the spare space. For example, a 16 wide button and
                // a 7 wide glyph give an offset of (16 - 7) / 2 = 4.5, which is truncated to 4.
                int horiz = (int)((cb.Width - stringSize.Width) / 2);
                int vert = (int)((cb.Height - stringSize.Height) / 2);
                Rectangle textBounds2 = new Rectangle(cb.X + horiz, cb.Y + vert, (int)stringSize.Width, (int)stringSize.Height);
                _gfx.DrawString("!", commentButton.Font, Brushes.Black, textBounds2);
            }
            // The raw field is read, not OutputText, so whatever text is in place at print time is
            // what gets printed.
            String stringToDraw = this.outputText;
            if (stringToDraw != null)
            {
                _gfx.DrawString(stringToDraw, this.Parent.Font, Brushes.Black, textArea);
            }
        }
        /// <summary>
        /// When things get hairy ("hey it got hotter just now") in Script Editor, someone may not
        /// have seen the red comment button and needlessly scratched his head until someone else
        /// told him about the button. This is supposed to contribute towards avoiding that 
        /// situation.
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;

            // The marker's visibility follows Comment on every paint, so setting Comment only
            // takes effect at the next repaint.
            if (this.Comment != null)
            {
                commentButton.Visible = true;
            }
            else
            {
                commentButton.Visible = false;
            }

            // Connected-state colouring applies only when no input helper state is active and the
            // owner is not hiding connected status. Otherwise notConnectedColor is swapped for
            // connectedColor so the helper colour is not mixed with a warning colour.
            if (owner.currentHelperState != helperState.INPUTMOUSECLICKED && owner.currentHelperState != helperState.INPUTMOUSEOVER && owner.currentHelperState != helperState.INPUTMOUSEOVEREXISTING)
            {
                if (!owner.dontShowConnectedStatus)
                {
                    Color newBackColor = Color.White;
                    if (outputText != null && outputText != "")
                    {
                        newBackColor = notConnectedColor;
                    }
                    if (hasConnection)
                    {
                        // The prompt string counts as no text here, so a connected field that is
                        // only showing the prompt is still marked as not connected.
                        if (outputText != null && outputText != "" && outputText != owner.getAddInputString())
                        {
                            newBackColor = Color.White;
                        }
                        else
                        {
                            newBackColor = notConnectedColor;
                        }
                    }

                    if (isHighlighted)
                    {
                        newBackColor = Color.Gold;
                    }
                    this.BackColor = newBackColor;
                }
                else
                {
                    if (this.BackColor == notConnectedColor)
                    {
                        this.BackColor = connectedColor;
                    }
                }
            }
            else
            {
                if (this.BackColor == notConnectedColor)
                {
                    this.BackColor = connectedColor;
                }
            }

            int x = 0;
            Rectangle cb = commentButton.Bounds;
            if (commentButton.Visible)
            {
                x = cb.Width;
            }
            else
            {
                x = 0;
            }

            // An empty field draws the owner's addInputString as placeholder text, offset past the
            // comment marker when it is shown.
            if (this.outputText != null && this.outputText != String.Empty)
            {
                if (owner.currentHelperState != helperState.INPUTMOUSECLICKED && owner.currentHelperState != helperState.INPUTMOUSEOVER && owner.currentHelperState != helperState.INPUTMOUSEOVEREXISTING && !owner.dontShowConnectedStatus)
                {
                    if (owner.selectedItem == this)
                    {
                        g.DrawString(outputText, this.Parent.Font, Brushes.Blue, x, 0);
                    }
                    else
                    {
                        g.DrawString(outputText, this.Font, Brushes.Black, x, 0);
                    }
                }
                else
                {
                    // While a helper state is active, the text is drawn in white on a coloured
                    // background and in gray on white.
                    if (this.BackColor != Color.White)
                    {
                        g.DrawString(outputText, this.Font, Brushes.White, x, 0);
                    }
                    else
                    {
                        g.DrawString(outputText, this.Font, Brushes.Gray, x, 0);
                    }
                }
            }
            else
            {
                g.DrawString(owner.addInputString, this.Font, Brushes.Black, x, 0);
            }
        }
        /// <summary>
        /// Handle a KeyDown event. Yep.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            owner.callOnKeyDown(e);
        }
        bool doubleClick;
        bool isHighlighted;
        public bool IsHighlighted { get => isHighlighted; set => isHighlighted = value; }

        private void MyCanvas_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks is greater than 1 only on the second press of a double click. The timer tick
            // reads this to skip the single-click action.
            this.doubleClick = (e.Clicks > 1);
        }

        /// <summary>
        /// Handle any and all clicks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnMeClicked(object sender, EventArgs e)
        {
            // When the owner reports that the click will turn into a double click, the click is
            // ignored so the double click is handled alone.
            if (this.owner.getClickWillBeDoubleClickStatus())
            {
                return;
            }
            if (sender == this.commentButton)
            {
                owner.DoCommentAction(this);
                return;
            }
            // This flag makes the click restart the mouse-over helper instead of acting on the
            // current state. It is cleared first so that happens only once.
            if (owner.goBackToINPUTMOUSEOVER)
            {
                owner.goBackToINPUTMOUSEOVER = false;
                owner.setDrawStateToSelecting();
                MyCanvas_MouseEnter(null, null);
                return;
            }
            // An empty field opens the helper at once. A field that already has an output waits
            // for the timer, so a double click can do something else instead.
            if (owner.currentHelperState == helperState.INPUTMOUSEOVER)
            {
                inputHelperOn();
            }
            else if (owner.currentHelperState == helperState.INPUTMOUSEOVEREXISTING)
            {
                doubleClickTimer.Enabled = true;
            }
        }

        private void doubleClickTimer_Tick(object sender, EventArgs e)
        {
            // The timer is a one-shot. The doubleClick flag is reset after every tick so the next
            // click starts clean.
            doubleClickTimer.Enabled = false;
            if (!doubleClick)
            {
                inputHelperOn();
            }
            doubleClick = false;
        }

        /// <summary>
        /// The prompt replaces outputText, while the getter keeps returning rememberString until
        /// the helper ends.
        /// </summary>
        private void inputHelperOn()
        {
            this.BackColor = BaseFrameIconComponent.inputOutPutHelperColorClicked;
            outputText = owner.getSelectInputString();
            owner.currentHelperState = helperState.INPUTMOUSECLICKED;
            this.owner.eventHelper(this);
        }
    }
}
