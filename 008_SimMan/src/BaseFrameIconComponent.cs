/*
 * Provides the abstract base panel for one frame box on the scenario canvas: a bordered panel
 * holding an owner-drawn list box whose rows show the frame's action list objects, with the frame
 * name object at index 0 and an empty trailing row used as a helper area. The actionList ArrayList
 * is the model. redrawActions rebuilds the list rows from it, and getActionListObjectFromIndex and
 * getIndexFromActionListObject translate between rows and objects using each object's row count.
 * Mouse and key handlers on the panel and the list work with ScenEdit (MainApp) to select, drag,
 * resize, edit and rename frames, while helperState and three timers drive the output-helper area.
 * Actions are saved as '#Name'/'#Attributes' line pairs ending in '#End' and read back through
 * ScenarioElement objects, and the getUsed methods parse attribute strings to report what a frame
 * uses.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Threading;
using System.Collections.Specialized;
using System.Collections.Generic;

using Zalrevel.ScenarioFileLib;

namespace SimMan
{
    /// <summary>
    /// Summary description for IconComponent.
    /// </summary>
    public abstract class BaseFrameIconComponent : Panel
    {
        /// <summary>
        /// States of the helper area drawn in the trailing empty list row; the base class itself
        /// only assigns NONE, OUTPUTMOUSECLICKED and OUTPUTMOUSECLICKEDEXISTING, and
        /// updateHelperGUI and OnActionsDrawItem read the state to pick colours and text.
        /// </summary>
        public enum helperState
        {
            NONE = 0					,
            OUTPUTMOUSEOVER				,
            OUTPUTMOUSEOVEREXISTING		,
            OUTPUTMOUSECLICKED			,
            OUTPUTMOUSECLICKEDEXISTING	,
            INPUTMOUSEOVER				,
            INPUTMOUSEOVEREXISTING		,
            INPUTMOUSECLICKED			,
        };

        /// <summary>
        /// Initial panel size in pixels set by InitializeBaseControls; a drag-resize never goes
        /// below 80 by 60 (see OnMouseMove).
        /// </summary>
        private const int DEFAULTWIDTH = 160;
        private const int DEFAULTHEIGHT = 100;
        /// <summary>
        /// Resize modes picked in OnMouseDown from the 10-pixel bands along the right and bottom
        /// edges, and read in OnMouseMove to decide which dimensions follow the mouse.
        /// </summary>
        private const int RESIZE_ALL_DIRECTIONS = 0;
        private const int RESIZE_UP_DOWN = 1;
        private const int RESIZE_LEFT_RIGHT = 2;

        /// <summary>
        /// Holds one of the RESIZE_ constants; meaningful only while isResizing is true.
        /// </summary>
        private int resizeType;
        /// <summary>
        /// First and last list rows of the current selection block, kept by
        /// OnActionsSelectionChanged so it can tell which row the user newly toggled in the
        /// multi-select list.
        /// </summary>
        private int firstSelected;
        private int lastSelected;
        /// <summary>
        /// Press position used as the origin for drag and resize offsets; OnActionsMouseDown stores
        /// it in list coordinates, OnMouseDown in panel coordinates.
        /// </summary>
        protected int XPosPressed;
        protected int YPosPressed;
        /// <summary>
        /// Panel size at the moment of the press; OnMouseMove adds the mouse offset to it, and
        /// OnMouseUp passes it to OnResizeDone as the previous size.
        /// </summary>
        protected int resizeStartWidth;
        protected int resizeStartHeight;
        protected int moveStartLocationX;
        protected int moveStartLocationY;
        protected int maxPref1Height;
        /// <summary>
        /// Panel location captured by WndProc when a child gets a left-button press;
        /// OnActionsMouseDown subtracts the current location, adds the difference to the press
        /// point, then zeroes both.
        /// </summary>
        protected int XPosAdjust;
        protected int YPosAdjust;
        /// <summary>
        /// Set by WndProc and consumed once by the next OnActionsMouseDown.
        /// </summary>
        protected bool listenForAdjust;
        protected bool isMoving;
        public bool isSelected;
        public bool isResizing;
        public bool initial;
        /// <summary>
        /// Whenever this class sets these two, it sets them to the actions list box itself, not to
        /// an item; unselect clears selectedItem.
        /// </summary>
        public object selectedItem;
        public object pendingModComponent;
        protected ListBox actions;
        protected ActionListObject currSelectedAction;
        /// <summary>
        /// Rename popup; its NameFinished event goes to frameNamePopupClosed through
        /// frameNameWinFocusListener, which is kept in a field so it can be detached and reattached
        /// around message boxes.
        /// </summary>
        private FrameNameWindow frameNameWin;
        private FrameNameWindow.NameChangedEventHandler frameNameWinFocusListener;
        /// <summary>
        /// The frame's model: ActionListObject entries, with index 0 the frame name object from
        /// addTitle; AddItemToActions inserts new entries at findSortedLocation.
        /// </summary>
        public ArrayList actionList;
        protected bool isInitialFrame;
        protected Font boldFont;
        public string nativeID;
        public string originalFrameName;
        public Rectangle selectionRectangle;
        protected ScenEdit MainApp;
        protected BigPanel containingPanel;
        public helperState currentHelperState;
        protected string addOutPutString;
        protected string selectOutPutString;
        protected string selectInputString;
        public string addInputString;
        /// <summary>
        /// When set, rows are painted in the connected colours even if frameConnected is false.
        /// </summary>
        public bool dontShowConnectedStatus;
        protected bool _isHighlighted;
        public bool mouseOnOutput;
        public bool doubleClick;

        protected int padding = 5;
        protected int preferredWidth = 240;
        protected int preferredHeight = -1;
        protected int pref2Height = 16;
        public int offsetY = 5;
        public int offsetX = 5;
        public int loadedPreferredHeight = -1;
        protected bool frameConnected = true;

        /// <summary>
        /// System double-click time in milliseconds, used as the interval of all three timers so a
        /// pending single click waits exactly one double-click period.
        /// </summary>
        private int holdinterval = SystemInformation.DoubleClickTime;
        protected System.Windows.Forms.Timer doubleClickTimer_input = new System.Windows.Forms.Timer();
        protected System.Windows.Forms.Timer doubleClickTimer_output = new System.Windows.Forms.Timer();
        protected System.Windows.Forms.Timer clickWillBeDoubleClickTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Digits searched with IndexOfAny to find where the frame number starts inside nativeID.
        /// </summary>
        private static char[] number = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

        /// <summary>
        /// Handler delegates are kept in fields so the same instances can be removed and added
        /// again later, as unselect and OnActionsSelectionChanged do with
        /// ActionsIndexChangedListener and EasyToSee does with drawItemListener.
        /// </summary>
        private event MouseEventHandler panelMouseMoveHandler;
        private event MouseEventHandler panelMouseDownHandler;
        private event MouseEventHandler panelMouseUpHandler;
        private event EventHandler panelMouseLeaveHandler;
        private event EventHandler panelMouseEnterHandler;
        private event EventHandler ActionsDoubleClickedListener;
        private event EventHandler ActionsIndexChangedListener;
        private event KeyEventHandler theKeyDownHandler;
        private event DrawItemEventHandler drawItemListener;
        /// <summary>
        /// Raised from OnActionsClicked only when MainApp.DrawState is 4, after pendingModComponent
        /// has been set to the list.
        /// </summary>
        public event ScenEdit.ActionsClickedHandler ActionsClicked;

        public bool AllowRenameFrame { set { allowRenameFrame = value; } get { return allowRenameFrame; } }

        /// <summary>
        /// Switches the list between owner drawing through OnActionsDrawItem and normal drawing.
        /// The DrawMode check attaches the handler only when it isn't already attached; the
        /// constructor starts in owner-draw mode with the handler attached, so setting true at
        /// first changes nothing and setting false detaches it.
        /// </summary>
        public bool EasyToSee
        {
            set
            {
                if (value)
                {
                    if (actions.DrawMode != DrawMode.OwnerDrawFixed)
                    {
                        actions.DrawMode = DrawMode.OwnerDrawFixed;
                        actions.DrawItem += drawItemListener;
                    }
                }
                else if (actions.DrawMode == DrawMode.OwnerDrawFixed)
                {
                    actions.DrawMode = DrawMode.Normal;
                    actions.DrawItem -= drawItemListener;
                }
            }
        }

        public bool IsHighlighted
        {
            get { return _isHighlighted; }
            set { _isHighlighted = value; }
        }

        /// <summary>
        /// Looks for a DebriefCommentAction whose semicolon-separated attributes have at least
        /// three tokens and whose first token equals _grade; for example 'B;text;3' matches 'B'.
        /// Entries with fewer tokens are ignored, and the other two tokens are read but not used.
        /// </summary>
        public virtual bool IsGradeInUseInFrame(string _grade)
        {
            foreach (ActionListObject one in actionList)
            {
                if (one.Name.Equals("DebriefCommentAction"))
                {                    
                    SupportClass.Tokenizer tok = new SupportClass.Tokenizer(one.Attributes, ";");
                    if (tok.Count >= 3)
                    {
                        string grade = tok.NextToken();     

                        tok.NextToken(); //don't need comment
                        tok.NextToken(); //don't need frameNumber

                        if (grade.Equals(_grade))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        
        
     
        /// <summary>
        /// Collects the first token of DebriefCommentAction attributes, leaving it out when the
        /// third token is '-2'. Because of the return inside the token check, only the first
        /// DebriefCommentAction with three or more tokens is looked at, so at most one grade comes
        /// back.
        /// </summary>
        public virtual StringCollection GetUsedGrades()
        {
            StringCollection ret = new StringCollection();

            foreach (ActionListObject one in actionList)
            {
                if (one.Name.Equals("DebriefCommentAction"))
                {
                    SupportClass.Tokenizer tok = new SupportClass.Tokenizer(one.Attributes, ";");
                    if (tok.Count >= 3)
                    {
                        string grade = tok.NextToken();
                        string frameNumber = tok.NextToken();
                        if (!(tok.NextToken().Equals("-2")))
                        {
                            ret.Add(grade);
                        }
                        return ret;
                    }
                }
            }
            return ret;
        }

        
            /// <summary>
            /// Drawing resources created in the constructor: a white brush for selected-row and
            /// helper text, Tahoma 9 for the helper label, and a centred, top-aligned format for
            /// that label.
            /// </summary>
            Brush whiteBrush;
            Font font1;
            StringFormat format1;
          
        /// <summary>
        /// To be overriden - displays the empty event string that tells the user something connected to input ports etc.  
        /// </summary>
        public virtual void SetEmptyEventLabelText() {}
        
		/// <summary>
		/// called when the frame name changes
		/// </summary>
        public virtual bool SetDisplayTitle( string _title )
        {
            // Row 0 of the model is the frame name object, so the title lives in its
            // Identification; rows are rebuilt so the visible title follows. The base always
            // returns true; frameNamePopupClosed treats false as a name already in use, which only
            // an override can return.
            ActionListObject topOfList = getActionListObjectFromIndex(0);
            if (topOfList != null)
            {
                topOfList.Identification = _title;
                redrawActions();
            }
            return true;
        }

        /// <summary>
        /// Returns null when actionList holds no objects.
        /// </summary>
        public string GetDisplayTitle()
        {
            ActionListObject topOfList = getActionListObjectFromIndex(0);
            if (topOfList != null)
            {
                return topOfList.Identification;
            }
            return null;
        }

        /// <summary>
        /// Order matters: InitializeBaseControls creates the list that InitializeBaseEventHandlers
        /// subscribes to, actionList must exist before addTitle inserts the frame name object, and
        /// addTitle must run before SetDisplayTitle writes into that object. The shown title is the
        /// free name MainApp offers for the translated default, and boldFont derives from the list
        /// font. All three timers start disabled with the system double-click interval.
        /// </summary>
        public BaseFrameIconComponent(string _title, ScenEdit _main, BigPanel _containingPanel)
        {            
            whiteBrush = new SolidBrush(Color.White);
            font1 = new Font("tahoma", 9);
            format1 = new StringFormat();

            nativeID = _title;
			this.Name = _title;
            MainApp = _main;
			containingPanel = _containingPanel;
			
			InitializeBaseControls();
            InitializeBaseEventHandlers();
			
			actionList = new ArrayList();

            frameNameWin = new FrameNameWindow();
            frameNameWinFocusListener = new FrameNameWindow.NameChangedEventHandler( frameNamePopupClosed );

            frameNameWin.NameFinished += frameNameWinFocusListener;

            addTitle();

            SetDisplayTitle(MainApp.GetFreeDisplayTitle(getTitleForActionListBox()));
			boldFont = new Font(actions.Font, FontStyle.Bold);
            format1.Alignment = StringAlignment.Center;
            format1.LineAlignment = StringAlignment.Near;
            addOutPutString = Params.resTranslate("ClickToAddPatientResponse");
            addInputString = Params.resTranslate("ClickToAddLearnerEvent");
            selectOutPutString = Params.resTranslate("SelectPatientResponse");
            selectInputString = Params.resTranslate("SelectLearnerEvent");

            doubleClickTimer_output.Interval = doubleClickTimer_input.Interval = clickWillBeDoubleClickTimer.Interval = holdinterval;
            doubleClickTimer_input.Enabled = doubleClickTimer_output.Enabled = clickWillBeDoubleClickTimer.Enabled = false;
        }

        /// <summary>
        /// Called from constructor to setup the default window event handlers
        /// </summary>
        private void InitializeBaseEventHandlers()
		{
            // Wires the panel's mouse events to the drag, resize and selection handlers, the
            // list's events to the selection, edit, key and owner-draw handlers, and each timer's
            // Tick to its handler. It must run after InitializeBaseControls because it
            // dereferences actions.
            panelMouseMoveHandler = new MouseEventHandler(this.OnMouseMove);
            panelMouseDownHandler = new MouseEventHandler(this.OnMouseDown);
			panelMouseUpHandler = new MouseEventHandler(this.OnMouseUp);
			panelMouseLeaveHandler = new EventHandler(OnMouseLeave);
            panelMouseEnterHandler = new EventHandler(OnMouseEnter);

			this.MouseDown  += panelMouseDownHandler;
			this.MouseUp    += panelMouseUpHandler;
			this.MouseMove  += panelMouseMoveHandler;
			this.MouseLeave += panelMouseLeaveHandler;
            this.MouseEnter += panelMouseEnterHandler;

			ActionsDoubleClickedListener = new EventHandler(this.OnActionsDoubleClicked);
			theKeyDownHandler = new KeyEventHandler(this.OnActionsKeyDown);
			ActionsIndexChangedListener = new EventHandler(this.OnActionsSelectionChanged);

			actions.KeyDown				+= theKeyDownHandler;
			actions.DoubleClick			+= ActionsDoubleClickedListener;
			actions.Click				+= new EventHandler(this.OnActionsClicked);
			actions.SelectedIndexChanged+= ActionsIndexChangedListener;
			actions.MouseDown			+= new MouseEventHandler(this.OnActionsMouseDown);
			actions.MouseUp				+= new MouseEventHandler(this.OnActionsMouseUp);
			actions.MouseMove			+= new MouseEventHandler(this.OnActionsMouseMove);
			actions.MouseEnter			+= new EventHandler(this.OnActionsMouseEnter);
			actions.MouseLeave			+= new EventHandler(this.OnActionsMouseLeave);
			drawItemListener			= new DrawItemEventHandler(this.OnActionsDrawItem);
			actions.DrawItem			+= drawItemListener;

            doubleClickTimer_input.Tick					+= new EventHandler(this.mouseDownTimer_Tick);
            doubleClickTimer_output.Tick				+= new EventHandler(this.doubleClickTimer_output_Tick);
            clickWillBeDoubleClickTimer.Tick			+= new EventHandler(this.clickWillBeDoubleClickTimer_Tick);
        }

        /// <summary>
        /// Returns the font's auto-scale height divided by 13, so a font whose auto-scale height is
        /// 13 leaves ItemHeight unchanged and one of 26 doubles it. standardFontHeight is not used.
        /// </summary>
        public static float FormScalingHeight(ListBox actions)
        {
            int standardFontHeight = actions.Font.Height;           
            SizeF sz = Form.GetAutoScaleSize(actions.Font);
            return sz.Height / 13;
        }

		/// <summary>
		/// Called from constructor to setup the default window layout
		/// </summary>
		private void InitializeBaseControls()
		{
            // Places the panel at the containing panel's location with the default 160 by 100 size
            // and adds a list anchored to all four sides, so it grows and shrinks with the panel
            // during a resize. ItemHeight is multiplied by FormScalingHeight to follow font
            // scaling.
            this.Location = containingPanel.Location;
            this.Size = new Size(DEFAULTWIDTH, DEFAULTHEIGHT);
			
			this.BorderStyle= BorderStyle.FixedSingle;
			this.BackColor = System.Drawing.Color.White;			
			
			actions = new ListBox();
			// MultiSimple makes each click toggle a single row; OnActionsSelectionChanged relies
			// on that when comparing the new selection with the stored block.
			actions.SelectionMode = SelectionMode.MultiSimple;
			actions.ItemHeight = (int)(actions.ItemHeight * FormScalingHeight(actions));

			actions.IntegralHeight = false;
			actions.ScrollAlwaysVisible = false;
			actions.HorizontalScrollbar = true;
			actions.Name = "actions";
			actions.TabIndex = 0;
			actions.Anchor = ( (AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right) );
			actions.DrawMode = DrawMode.OwnerDrawFixed;	
			this.Controls.Add(actions);
		}

		/// <summary>
		/// OnPaint - panel orientation handle
		/// </summary>
		/// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Only base painting runs here; the border is drawn by DrawTheBorder, called from
            // ResizeThisComponent.
            base.OnPaint( e );
        }

		/// <summary>
		/// Returns a string containing all the actionItems in this frame
		/// </summary>
		/// <returns></returns>
		protected string ActionItemSaveString()
		{
			// Writes a '#Name' line and a '#Attributes' line per action, skipping the first object
			// because it is the frame name object, and closes with '#End'; readActionItems reads
			// exactly this layout back. A frame holding only its title gives
			// '#listOfactionItems\n#End\n'.
			StringBuilder saveStringBuilder = new StringBuilder();
			saveStringBuilder.Append("#listOfactionItems\n");
			
			bool firstActionListObject = true;
			IEnumerator actionClassNamesEnumerator = actionList.GetEnumerator();
            ActionListObject currActionListObject;
               
			while( actionClassNamesEnumerator.MoveNext() )
			{
				currActionListObject = (ActionListObject) actionClassNamesEnumerator.Current;
				
                if (!firstActionListObject)
                {
                    saveStringBuilder.Append("#");
                    saveStringBuilder.Append(currActionListObject.Name);
                    saveStringBuilder.Append("\n#");
                    saveStringBuilder.Append(currActionListObject.Attributes);
                    saveStringBuilder.Append("\n");
                }
				firstActionListObject = false;
			}
			
			saveStringBuilder.Append("#End\n");
			
			return saveStringBuilder.ToString();
		}

		/// <summary>
		/// reads the actionItems from file
		/// </summary>
		/// <param name="st">the current tokenizer</param>
		protected void readActionItems(SupportClass.Tokenizer st)
		{
			// Consumes tokens in pairs, class name then attributes, each with one leading '#'
			// removed, until '#End' or the end of input. The header line is not skipped here, so
			// the tokenizer must already be past it.
			while(st.HasMoreTokens())
			{
				string sAction = st.NextToken();
				if(sAction.Equals("#End"))
				{
					return;
				}
				string compClass = StripCommentChar(sAction);
        
				sAction = st.NextToken();
				string attr = StripCommentChar(sAction);
				
                try
				{
					// Class names with no ScenarioElement are skipped; an exception while adding
					// is logged and the loop goes on with the next pair, so one bad action doesn't
					// stop the rest of the frame from loading.
					ScenarioElement se = ScenEdit.getScenarioElement(compClass);
					if(se != null)
					{
                        // In unified-format conversion the raw attribute string is stored with
                        // empty id and code instead of letting the element unpack and rebuild
                        // them.
                        if (ScenEdit.CurrentInstance.ConvertToUnifiedFormat)
                        {                            
                            AddItemToActions(se.Name, "" , "" , attr);
                        }
                        else
                        {
                            // Otherwise the element parses the attributes and supplies its own
                            // display id, code and attribute string, and those are what get
                            // stored.
                            se.UnPackAttributes(attr);

                            string id = se.getIdentification();
                            string code = se.getAssociatedCode();
                            string attributes = se.getAttributes();
                            CalculateBoxSize();
                            AddItemToActions(se.Name, id, code, attributes);
                        }
                        se.Dispose();
					}
				}
				catch(Exception ex)
				{
					Params.dbPriOut(
                        "(BaseFrameIconComponent.cs) readActionItems() "+ "\n"
                        + ex.StackTrace + "\n"
                        + "\tMessage: " + ex.Message, 1);
                    Unified.log(Unified.LogCategoryEnum.Fatal, string.Format("Exception occurred while converting '{0}'", compClass));
                }
			}
		}

		/// <summary>
		/// Removes a char indicating that the line is a comment started
		/// with " #" from the first position in a string
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		protected string StripCommentChar(string s)
		{
			// Removes only one leading '#': '#abc' gives 'abc', '##abc' gives '#abc', and 'abc' is
			// returned unchanged.
			string retVal;
			if(s.StartsWith("#"))
			{
				retVal = s.Substring(1);
			}
			else
			{
				retVal = s;
			}
			return retVal;
		}
		
		/// <summary>
		/// Recreate all strings from the actionListObjects.
		/// Some ActionListObjects may hold strings longer than
		/// one line.  This method splits all into own string
		/// after linebreaks.
		/// </summary>
        protected void redrawActions()
        {
            // Each model object becomes one row per line of getIDAsArray, and DebriefCommentAction
            // lines are further wrapped to the list's client width. Each wrap is counted in
            // ExtraLines so the row-to-object mapping stays right. linesize is one font height
            // tall, so MeasureString reports how many characters fit on a single line.
            Size linesize = new Size(actions.ClientSize.Width, actions.Font.Height);
            actions.Items.Clear();
            foreach (ActionListObject mActionListObject in actionList)
            {
                string[] mStringArray = mActionListObject.getIDAsArray();
                
                // Reset here because it is recounted on every rebuild;
                // getActionListObjectFromIndex, getIndexFromActionListObject and the
                // selection-range code all add it to an object's row count.
                mActionListObject.ExtraLines = 0;

                foreach (string mString in mStringArray)
                {
                    if (mActionListObject.Name == "DebriefCommentAction")
                    {
                        // Calculate no of lines
                        int charWidth;
                        int charNum = 0;
                        Graphics newGraphics = actions.CreateGraphics();
                        StringBuilder sb = new StringBuilder(mString);
                        string text;
                        int start = 0;

                        while (sb.Length > 0)
                        {
                            int tmp_length = sb.Length;
                            int end = tmp_length;
                            text = sb.ToString();

                            // charNum receives the number of characters that fit on one line of
                            // the list's width; the other out value (lines filled) is not used.
                            newGraphics.MeasureString(text, actions.Font, linesize, StringFormat.GenericDefault, out charNum, out charWidth);

                            if (charNum < tmp_length)
                            {
                                // Searches backwards over the fitted characters for a space so the
                                // line breaks after a word; with no space the text is cut hard at
                                // charNum. Example: if 'aaa bbb ccc' fits 9 characters, the last
                                // space found is at 7, so 'aaa bbb ' becomes the row and 'ccc' is
                                // left for the next pass.
                                int tmp_end = text.LastIndexOf(' ', charNum - 1, charNum);

                                if (tmp_end != -1)
                                {
                                    end = tmp_end + 1;
                                }
                                else
                                {
                                    end = charNum;
                                }

                                text = sb.ToString(start, end - start);

                                // Counted only when a line was cut, so a string that wraps into
                                // three rows adds 2 to ExtraLines.
                                mActionListObject.ExtraLines++;
                            }

                            actions.Items.Add(text);

                            // start is always 0, so this drops the characters just emitted; when
                            // the whole rest fit, end equals its length and the loop ends.
                            sb = sb.Remove(start, end);
                        }

                        sb = null;
                        text = null;
                    }
                    else
                    {
                        actions.Items.Add(mString);
                    }
                }
            }
            // The trailing empty row is the helper area: OnActionsDrawItem draws the helper when
            // it paints the last row, and OnActionsSelectionChanged ignores a selected empty
            // string.
            actions.Items.Add("");
        }

		/// <summary>
		/// Creates the frame name object at index 0 only when actionList is empty, so a second call
		/// keeps the existing title; either way the object is flagged as the frame name object,
		/// which OnActionsDoubleClicked checks to start renaming.
		/// </summary>
		public void addTitle()
		{
            ActionListObject frameNameObj = getActionListObjectFromIndex(0);
            if (frameNameObj == null)
            {
                frameNameObj = new ActionListObject(nativeID,
                getTitleForActionListBox(), " ", " ");
                actionList.Insert(0, frameNameObj);
            }
            frameNameObj.IsFrameNameObject = true;
			redrawActions();
		}

        /// <summary>
        /// Ret translated title, including Patient Response Action#, which depends in native ID (english)
        /// </summary>
        /// <returns></returns>
        public string getTitleTranslated()
        {
                // Appends the part of nativeID from its first digit onward to the translated
                // 'frameText' resource, so nativeID 'abc12' gives the translation followed by
                // '12'. nativeID must contain a digit; otherwise IndexOfAny returns -1 and
                // Substring throws.
                return Params.resTranslate("frameText") + nativeID.Substring(nativeID.IndexOfAny(number));
        }

        /// <summary>
        /// Same rule applied to any native id string.
        /// </summary>
        public static string getTitleTranslated(string _native )
        {
             return Params.resTranslate("frameText") + _native.Substring(_native.IndexOfAny(number));
        }

        /// <summary>
        /// Virtual so subclasses can choose the default title; the constructor passes it to
        /// MainApp.GetFreeDisplayTitle, and addTitle stores it in a new frame name object.
        /// </summary>
        public virtual string getTitleForActionListBox()
        {
            return getTitleTranslated();
        }

		/// <summary>
		/// Handle the mouseLeave which stops the boxresize
		/// and box move handling
		/// </summary>
        protected void OnMouseLeave(object sender, EventArgs me)
        {
            // Leaving the panel cancels any drag or resize in progress and forgets the selected
            // action, so OnActionsDoubleClicked does nothing until a new action is selected.
            isResizing = false;
            isMoving = false;

            currSelectedAction = null;
        }

        /// <summary>
        /// Copies the canvas cursor so the panel shows the same tool cursor as panel2.
        /// </summary>
        protected void OnMouseEnter(object sender, EventArgs me)
        {
            isResizing = false;
            isMoving = false;

            this.Cursor = MainApp.panel2.Cursor;
        }

		/// <summary>
		/// Handle the mouseUp which places the box to the new position
		/// and handles the box resize.  Calls overwritable method
		/// OnResizeDone
		/// </summary>
        protected void OnMouseUp(object sender, MouseEventArgs me)
        {
            // The offset of the release from the press point drives both the group move and the
            // resize check; a zero offset means the mouse didn't move, so neither
            // moveSelectedComponents nor OnResizeDone runs and the file isn't marked changed.
            // Focus returns to the containing panel at the end.
            MainApp.lastKeyDown = "¤";
            Point p = new Point(me.X - XPosPressed, me.Y - YPosPressed);

            if ((MainApp.DrawState == 1) && (isMoving) && (!p.IsEmpty))
            {
                MainApp.moveSelectedComponents(p);
            }

            if (isResizing)
            {
                isResizing = false;
                Size previousSize = new Size(resizeStartWidth, resizeStartHeight);
                Size newSize = new Size(this.Bounds.Width, this.Bounds.Height);

                if (p.X != 0 || p.Y != 0)
                {
                    ScenEdit.setFileChanged();
                    OnResizeDone(previousSize, newSize);
                }
                this.Invalidate(true);
                this.Update();
            }
            isMoving = false;
            containingPanel.Select();
        }
		
		/// <summary>
		/// Called when mouse is clicked, store the location in case
		/// resize/move is requested, update the XPosPressed and YPosPressed,
		/// start box resize/cursor change or ready for move.
		/// </summary>
		/// <param name="me"></param>
        protected void OnMouseDown(object sender, MouseEventArgs me)
        {
            // Records the press point and size, then selects this frame, first clearing other
            // frames unless exactly Ctrl is held. In DrawState 1 a press in the 10-pixel bands at
            // the right and bottom starts a resize instead of a move: at 160 by 100, X 155 and Y
            // 95 resize both ways, X 155 and Y 40 width only, X 40 and Y 95 height only. DrawState
            // is set to 1 afterwards, so the zone test uses the state from before this press.
            this.BringToFront();

            isMoving = true;
            XPosPressed = me.X;
            YPosPressed = me.Y;
            resizeStartWidth = this.Size.Width;
            resizeStartHeight = this.Size.Height;

            if (!isSelected)
            {
                if (Control.ModifierKeys != Keys.Control)
                {
                    MainApp.unselectFrameIcons();
                }
                select();
            }

            if (MainApp.DrawState == 1)
            {
                if (((XPosPressed < this.Bounds.Width) && (XPosPressed > (this.Bounds.Width - 10))) && ((YPosPressed < this.Bounds.Height) && (YPosPressed > (this.Bounds.Height - 10))))
                {
                    isResizing = true;
                    isMoving = false;
                    resizeType = RESIZE_ALL_DIRECTIONS;
                }
                else if ((XPosPressed < this.Bounds.Width) && (XPosPressed > (this.Bounds.Width - 10)))
                {
                    isResizing = true;
                    isMoving = false;
                    resizeType = RESIZE_LEFT_RIGHT;
                }
                else if ((YPosPressed < this.Bounds.Height) && (YPosPressed > (this.Bounds.Height - 10)))
                {
                    isResizing = true;
                    isMoving = false;
                    resizeType = RESIZE_UP_DOWN;
                }
            }

            MainApp.DrawState = 1;
            this.Invalidate(true);
            MainApp.drawAllConnections(containingPanel.CreateGraphics());
        }

		/// <summary>
		/// Handles the mouseInput. If the box is beeing move, it's paints
		/// the mouse skeleton box. If its resized, it recreates the size.
		/// If you're just hovering the cursor changes to indicate the
		/// wanted behavior.
		/// </summary>
		/// <param name="me"></param>
        protected void OnMouseMove(object sender, MouseEventArgs me)
        {
            // Acts only in DrawState 1. While moving, MainApp draws outline skeletons at the
            // offset instead of moving the controls; otherwise the cursor shows which resize band
            // the mouse is over.
            if (MainApp.DrawState == 1)
            {
                if (isMoving)
                {
                    Point p = new Point(me.X - XPosPressed, me.Y - YPosPressed);
                    MainApp.moveSelectedComponentSkeletons(p);
                }
                else
                {
                    if (((me.X < this.Bounds.Width) && (me.X > (this.Bounds.Width - 10))) && ((me.Y < this.Bounds.Height) && (me.Y > (this.Bounds.Height - 10))))
                    {
                        this.Cursor = Cursors.SizeNWSE;
                    }
                    else if ((me.X < this.Bounds.Width) && (me.X > (this.Bounds.Width - 10)))
                    {
                        this.Cursor = Cursors.SizeWE;
                    }
                    else if ((me.Y < this.Bounds.Height) && (me.Y > (this.Bounds.Height - 10)))
                    {
                        this.Cursor = Cursors.SizeNS;
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                    }

                    if (isResizing)
                    {
                        // New size is the starting size plus the mouse offset along the resized
                        // axes, clamped to at least 80 by 60. Example: start 160 by 100, resizing
                        // both ways, mouse 30 left and 50 up gives 130 by 50, clamped to 130 by
                        // 60. Rows are rebuilt because wrapping depends on the list width.
                        int xSkal = me.X - XPosPressed;
                        int ySkal = me.Y - YPosPressed;
                        int newWidth = (resizeType == RESIZE_UP_DOWN) ? (resizeStartWidth) : (resizeStartWidth + xSkal);
                        int newHeight = (resizeType == RESIZE_LEFT_RIGHT) ? (resizeStartHeight) : (resizeStartHeight + ySkal);

                        if (newWidth < 80)
                        {
                            newWidth = 80;
                        }
                        if (newHeight < 60)
                        {
                            newHeight = 60;
                        }

                        this.Size = new Size(newWidth, newHeight);
                        ResizeThisComponent();
                        redrawActions();
                    }
                }
            }
        }

		/// <summary>
		/// handle the delete key being pressed while the component has focus
		/// </summary>
		/// <param name="ke"></param>
        protected override void OnKeyDown(KeyEventArgs ke)
        {
            // Delete removes the selection through MainApp; C and V copy or paste frames only when
            // Control.ModifierKeys equals Control alone, so Ctrl+Shift+C is not handled here.
            base.OnKeyDown(ke);
            if (ke.KeyCode == Keys.Delete)
            {
                MainApp.deleteTool_actionPerformed();
                ke.Handled = true;
            }
            else if (ke.KeyCode == Keys.C)
            {
                if (Keys.Control == Control.ModifierKeys)
                {
                    MainApp.bigPanel_copyFrames();
                    ke.Handled = true;
                }
            }
            else if (ke.KeyCode == Keys.V)
            {
                if (Keys.Control == Control.ModifierKeys)
                {
                    MainApp.bigPanel_pasteFrames();
                    ke.Handled = true;
                }
            }
        }
      

		/// <summary>
		/// Draws the helper area below the last list item
		/// </summary>
        private void drawOutPutHelper(Rectangle where, Color color, string text, Brush textColorBrush)
        {
            // Fills from the top of the given row rectangle, for the list height minus that row's
            // vertical offset, with the helper colour, then draws the centred label. For frames
            // other than the initial one the label moves down a quarter of the area when more than
            // 12 pixels remain: height 80 gives r 20, and since 80 > 32 the label area starts 20
            // lower and is 60 tall.
            Graphics g = actions.CreateGraphics();
            Rectangle region = new Rectangle(where.X,
                where.Y,
                where.Width,
                actions.Height - ((where.Location.Y) - actions.Location.Y));
            Brush brush = new SolidBrush(color);
            g.FillRectangle(brush, region);

            if (!isInitialFrame)
            {
                int r = region.Height / 4;
                if (region.Height > r + 12)
                {
                    region = new Rectangle(new Point(region.X, region.Y + r), new Size(region.Width, region.Height - r));
                }
            }

            g.DrawString(text, font1, textColorBrush, region, format1);
        }

        /// <summary>
        /// Row background colours; each second variant is darker and alternates with its first per
        /// action object, so 241,73,73 pairs with 231,63,63 and white pairs with 235,235,235.
        /// </summary>
        public static Color notConnectedColor = Color.FromArgb(241, 73, 73);
        public static Color connectedColor = Color.White;
        public static Color notConnectedColor2 = Color.FromArgb(notConnectedColor.R - 10, notConnectedColor.G - 10, notConnectedColor.B - 10);
        public static Color connectedColor2 = Color.FromArgb(connectedColor.R - 20, connectedColor.G - 20, connectedColor.B - 20);
        public static Color inputOutPutHelperColorMouseOver = Color.FromArgb(130, 210, 246);
        public static Color inputOutPutHelperColorClicked = Color.FromArgb(8, 99, 165);
        public static Brush notConnectedBrush = new SolidBrush(notConnectedColor);
        public static Brush connectedBrush = new SolidBrush(connectedColor);
        public static Brush notConnectedBrush2 = new SolidBrush(notConnectedColor2);
        public static Brush connectedBrush2 = new SolidBrush(connectedColor2);
        private static Pen bluePen = Pens.Blue;
		/// <summary>
		/// paints the background of the list box items based on
		/// connected status
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        protected void OnActionsDrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 arrives when the list has no item to paint, and the last index is the
            // trailing empty row; both paint the helper area. For the last row the model lookup
            // below then returns null, so only the helper is drawn.
            if (e.Index == -1)
            {
                updateHelperGUI();
                return;
            }	
            Graphics g = e.Graphics;
            if (e.Index >= actions.Items.Count - 1)
            {
                updateHelperGUI();
            }

            ActionListObject currAction = getActionListObjectFromIndex(e.Index);
            if (currAction == null)
            {
                return;
            }

            // Alternation is per model object, not per row: evenNumber flips once for every object
            // before currAction, so all rows of one object share a colour and neighbouring objects
            // differ.
            bool evenNumber = true;
            foreach (ActionListObject aloCur in actionList)
            {
                if (aloCur == currAction)
                {
                    break;
                }
                evenNumber = !evenNumber;
            }

            //draw input helper
            SolidBrush brush;
            // A row under the mouse while a helper state is active gets the mouse-over colour;
            // otherwise the connected or not-connected pair is used, with dontShowConnectedStatus
            // forcing the connected colours.
            if ((currentHelperState != helperState.NONE) && mouseOnOutput && (mouseOverAction == getActionListObjectFromIndex(e.Index)))
            {
                brush = new SolidBrush(inputOutPutHelperColorMouseOver);
            }
            else if (evenNumber)
            {
                if (frameConnected || dontShowConnectedStatus)
                {
                    brush = new SolidBrush(connectedColor);
                }
                else
                {
                    brush = new SolidBrush(notConnectedColor);
                }
            }
            else
            {
                if (frameConnected || dontShowConnectedStatus)
                {
                    brush = new SolidBrush(connectedColor2);
                }
                else
                {
                    brush = new SolidBrush(notConnectedColor2);
                }
            }
            g.FillRectangle(brush, e.Bounds);

            //draw text
            StringFormat sf = new StringFormat();
            Point p = e.Bounds.Location;
            Font f = actions.Font;
            // Row 0 is the frame name: window background, bold font, and the draw point moved to
            // the row centre to match the centred format. The selection fill and then the gold
            // highlight are painted over the background, so a highlighted row stays gold even when
            // selected, while selected rows still get white text.
            if (e.Index == 0)
            {
                sf.Alignment = StringAlignment.Center;
                p.X = p.X + e.Bounds.Width / 2;
                f = boldFont;
                g.FillRectangle(SystemBrushes.Window, e.Bounds);
            }

            //draw selection
            if (actions.SelectedIndices.Contains(e.Index))
            {
                g.FillRectangle(new SolidBrush(inputOutPutHelperColorClicked), e.Bounds);
            }

            //draw highlight
            if (currAction.IsHighlighted)
            {
                g.FillRectangle(Brushes.Gold, e.Bounds);
            }

            if ( actions.SelectedIndices.Contains(e.Index) )
            {
                g.DrawString(actions.Items[e.Index].ToString(), f, whiteBrush, p, sf);
            }
            else
            {
                g.DrawString(actions.Items[e.Index].ToString(), f, SystemBrushes.ControlText, p, sf);
            }

        }

        /// <summary>
        /// Clears the flag on every object, the frame name object included, and repaints the panel
        /// and its children.
        /// </summary>
        public virtual void RemoveAllHighlights()
        {
            foreach (ActionListObject alo in actionList)
            {
                alo.IsHighlighted = false;
            }
            this.Invalidate(true);
        }

		/// <summary>
		/// Handle the OnSelectedIndexchanged event. It's here the went that you
		/// are in actually say that you've selected something. Protects against
		/// a few exploits as selecting an empty string, empty the actionsbox etc.
		/// Overwritable method enableHelper
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        protected void OnActionsSelectionChanged(object sender, EventArgs e)
        {
            // In MultiSimple mode a click toggles one row, so the new row is found by comparing
            // with the stored block firstSelected..lastSelected: a lowest index below the block or
            // a highest one above it is the new row, otherwise the block start is kept. The owning
            // object's whole block is then selected. Example: block 3..4, user clicks row 6,
            // selection 3,4,6 gives 6; if that object starts at row 5 with two rows, rows 5..6 are
            // selected and stored.
            selectedItem = actions;

            if (actions.SelectedItem == null)
            {
                return;
            }

            // The trailing helper row holds an empty string; selecting it changes nothing.
            if (actions.SelectedItem.ToString().Equals(""))
            {
                return;
            }

            // Detached while the code sets the selection itself, so SetSelected and ClearSelected
            // don't re-enter this method.
            actions.SelectedIndexChanged -= ActionsIndexChangedListener;
            if (actions.SelectedIndex == -1)
            {
                if (actions.Items.Count <= firstSelected)
                {
                    actions.SetSelected(0, true);
                }
                else
                {
                    actions.SetSelected(firstSelected, true);
                }

                actions.SelectedIndexChanged += ActionsIndexChangedListener;
                select();
                return;
            }

            int newSelectedIndex = 0;
            int[] indexArray = new int[actions.SelectedIndices.Count];
            int j = 0;
            foreach (int i in actions.SelectedIndices)
            {
                indexArray[j] = i;
                j++;
            }

            if (indexArray.Length != 0)
            {
                if (indexArray[0] < firstSelected)
                {
                    newSelectedIndex = indexArray[0];
                }
                else if (indexArray[indexArray.Length - 1] > lastSelected)
                {
                    newSelectedIndex = indexArray[indexArray.Length - 1];
                }
                else
                {
                    newSelectedIndex = firstSelected;
                }
            }

            if (newSelectedIndex != -1)
            {
                actions.ClearSelected();
                actions.SetSelected(newSelectedIndex, true);

                currSelectedAction = getActionListObjectFromIndex(newSelectedIndex);
                if (activateGuiButton)
                {
                    activateGuiButton = false;
                    enableOutPutHelper();
                }
            }
            // select() clears the list selection when this frame was already selected, and
            // unselect reattaches this handler; that is why the handler is detached again and the
            // block selected anew below.
            select();

            selectedItem = actions;

            actions.SelectedIndexChanged -= ActionsIndexChangedListener;
            // The block runs from the object's first row over its id lines and wrapped extra
            // lines. A null currSelectedAction gives the range 0..0.
            int newIndex = getIndexFromActionListObject(currSelectedAction);
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            int nowLastSelected = 0;
            if (currSelectedAction != null)
            {
                nowLastSelected = newIndex + currSelectedAction.getIDAsArray().Length + currSelectedAction.ExtraLines - 1;
            }
            for (int i = newIndex; i < (nowLastSelected + 1); i++)
            {
                actions.SetSelected(i, true);
            }
            firstSelected = newIndex;
            lastSelected = nowLastSelected;

            actions.SelectedIndexChanged += ActionsIndexChangedListener;
        }

		/// <summary>
		/// Handle delete key when item in actions has focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ke"></param>
        protected void OnActionsKeyDown(object sender, KeyEventArgs ke)
        {
            // Same keys as OnKeyDown for when the list has focus, but ignored while a drag is in
            // progress.
            if (!isMoving)
            {
                if (ke.KeyCode == Keys.Delete)
                {
                    MainApp.deleteTool_actionPerformed();
                    ke.Handled = true;
                }
                else if (ke.KeyCode == Keys.C)
                {
                    if (Keys.Control == Control.ModifierKeys)
                    {                       
                        MainApp.bigPanel_copyFrames();
                        ke.Handled = true;
                    }
                }
                else if (ke.KeyCode == Keys.V)
                {
                    if (Keys.Control == Control.ModifierKeys)
                    {
                        MainApp.bigPanel_pasteFrames();
                        ke.Handled = true;
                    }
                }
            }
        }

		/// <summary>
		/// Doubleclick in action list box - hey, thats cool. You've found
		/// a component that allows you to change it's state of operation
		/// Asks for new stuff and updates the list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        protected void OnActionsDoubleClicked(object sender, EventArgs e)
        {
            // Double-clicking the frame name row opens the rename popup; any other action row is
            // handed to MainApp with its type and attributes. pendingModComponent is set to the
            // list, the object onRequestFinished compares its destination with. The invalidated
            // rectangle is 2 pixels larger than the bounds so the border around the panel is
            // repainted, and currSelectedAction is cleared afterwards.
            doubleClick = true;
            selectedItem = actions;
            pendingModComponent = actions;
            string compType = "";
            string attr = "";
            
            if (currSelectedAction != null)
            {                
                compType = currSelectedAction.Name;
                attr = currSelectedAction.Attributes;
            }                                
            if (currSelectedAction != null && currSelectedAction.IsFrameNameObject)
            {
                changeFrameName();
            }
            else if (currSelectedAction != null)
            {
                MainApp.OnActionsDblClicked(compType, attr, this);                
            }
            
            Rectangle r = this.Bounds;
            r.Width = r.Width + 2;
            r.Height = r.Height + 2;
            MainApp.panel2.Invalidate(r);
            this.Invalidate();
            currSelectedAction = null;
        }

        /// <summary>
        /// Object under the mouse, used for the helper colour in OnActionsDrawItem; cleared on
        /// click and on leaving the list.
        /// </summary>
        protected ActionListObject mouseOverAction;
        protected ActionListObject mouseOverActionOld;

        /// <summary>
        /// When set, the next mouse-up in the list is handled as a double-click;
        /// clickWillBeDoubleClickTimer clears it after one double-click period.
        /// </summary>
        protected bool clickWillBeDoubleClick;
		/// <summary>
		/// Called when the actions box has been clicked. This indicates that a
		/// new itemhelper needs to be painted. There are two options here. Either
		/// this is a new component and you wanna add it or this is a component
		/// you've already added to the actionlistbox and you now would like to
		/// change it's properties. In this case pendingModComponent is set to
		/// the ativated compnent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private bool activateGuiButton = false;
        /// <summary>
        /// In DrawState 1 a click in the OUTPUTMOUSEOVER state opens the output helper when no
        /// action is selected, and in OUTPUTMOUSEOVEREXISTING it starts doubleClickTimer_output so
        /// a following double-click can cancel the helper. In DrawState 4 the click is reported
        /// through ActionsClicked instead.
        /// </summary>
        protected void OnActionsClicked(object sender, EventArgs e)
        {
            activateGuiButton = false;

            if (helperEnabled())
            {
                if (currentHelperState == helperState.OUTPUTMOUSEOVER)
                {
                    if (currSelectedAction == null)
                    {
                        enableOutPutHelper();
                    }
                }
                else if (currentHelperState == helperState.OUTPUTMOUSEOVEREXISTING)
                {
                    doubleClickTimer_output.Enabled = true;
                }
            }
            else if (MainApp.DrawState == 4)
            {
                pendingModComponent = actions;

                //event handler
                if (ActionsClicked != null)
                {
                    ActionsClicked(this, e);
                }
            }

            mouseOnOutput = false;
            mouseOverAction = null;
        }

        /// <summary>
        /// Forwards moves to the panel handler only during a drag, so dragging a frame by its list
        /// works like dragging the panel; offsets stay right because press and move positions are
        /// both in list coordinates.
        /// </summary>
        protected virtual void OnActionsMouseMove(object sender, MouseEventArgs me)
        {
            if (isMoving)
            {
                OnMouseMove(this, me);
            }
        }

        /// <summary>
        /// Ends a drag started in the list through the panel handler.
        /// </summary>
        protected virtual void OnActionsMouseUp(object sender, MouseEventArgs me)
        {
            if (isMoving)
            {
                OnMouseUp(this, me);
            }

            if (clickWillBeDoubleClick)
            {
                OnActionsDoubleClicked(sender, me);
            }
        }

        /// <summary>
        /// A Clicks count above 1 marks a double-click, which keeps doubleClickTimer_output from
        /// opening the helper. Without Ctrl or Shift, other frames are cleared and this one is
        /// selected. In DrawState 1 a left press starts a move; the press point is the list
        /// position plus any panel location change since WndProc saw the child press, and the
        /// adjustment is then reset.
        /// </summary>
        protected virtual void OnActionsMouseDown(object sender, MouseEventArgs me)
        {
            doubleClick = me.Clicks > 1;
            if ((Control.ModifierKeys != Keys.Control) && (Control.ModifierKeys != Keys.Shift))
            {
                MainApp.unselectFrameIcons();
                select();
            }
            this.Invalidate();

            if (MainApp.DrawState == 1)
            {
                isMoving = (me.Button == MouseButtons.Left);
                if (listenForAdjust)
                {
                    XPosAdjust -= this.Location.X;
                    YPosAdjust -= this.Location.Y;
                    listenForAdjust = false;
                }
                XPosPressed = me.X + XPosAdjust;
                YPosPressed = me.Y + YPosAdjust;
                XPosAdjust = 0;
                YPosAdjust = 0;
            }
            selectedItem = actions;
            if (actions.SelectedItems.Count == 0)
            {
                select();
            }
        }

		/// <summary>
		/// Copies the canvas cursor to the list, as OnMouseEnter does for the panel.
		/// </summary>
		protected void OnActionsMouseEnter(object sender, EventArgs e)
        {
            if (sender is Control)
            {
                ((Control)sender).Cursor = MainApp.panel2.Cursor;
            }
        }

		/// <summary>
		/// Ends the output helper hover state when the mouse leaves the list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void OnActionsMouseLeave(object sender, EventArgs e)
        {
            // If the single-click timer is still running and no double-click came, the helper
            // opens now instead of waiting; otherwise a mouse-over helper state drops back to
            // NONE, while clicked states are kept.
            if (doubleClickTimer_output.Enabled && !doubleClick)
            {
                doubleClickTimer_output.Enabled = false;
                enableOutPutHelper();
            }
            else if ((currentHelperState == helperState.OUTPUTMOUSEOVER) ||
                (currentHelperState == helperState.OUTPUTMOUSEOVEREXISTING))
            {
                currentHelperState = helperState.NONE;
            }
            actions.Invalidate(true);

            mouseOnOutput = false;
            mouseOverAction = null;
        }

		/// <summary>
		/// Gets all user events connected to the frame.
		/// Should be overriden by child class
		/// </summary>
		/// <returns></returns>
		public virtual ArrayList getUserEvents()
		{
			// Base frames report no user events; a new empty list is returned on each call.
			return new ArrayList();
		}

		/// <summary>
		/// Gets used trend.
		/// </summary>
		/// <returns>the used trend name, or null</returns>
		public string getUsedTrend()
		{
			// Expects attributes like 'name;d...' with one digit right after the first semicolon:
			// 'X;1;...' returns 'X' and 'X;0;...' returns null. The loop doesn't stop at a match,
			// so the last TrendAction decides; a non-digit in that place makes Int32.Parse throw.
			string retVal = null;
			
			foreach(ActionListObject curr in actionList)
			{
				if(curr.Name.Equals("TrendAction"))
				{
					retVal = curr.Attributes;
                    int firstSemiColon = retVal.IndexOf(";");
					int returnValue = Int32.Parse(retVal.Substring(firstSemiColon +1,1));
					if(returnValue != 0) 
					{
                        retVal = retVal.Substring(0,firstSemiColon);
					}
                    else retVal=null;
				}
			}
			
			return retVal;
		}
		/// <summary>
		/// Gets assigned generic handlers
		/// </summary>
		/// <returns></returns>
		public ArrayList getUsedGenericHandlers()
		{
			// Attributes are a colour token followed by device/flag pairs; a device is returned
			// when its flag is exactly '1'. For 'c;A;1;B;0;C;1' the result is A and C. A device
			// with no flag after it ends the loop.
			ArrayList retVal = new ArrayList();
			foreach(ActionListObject curr in actionList)
			{
				if(curr.Name.Equals("GenericHandlerAction"))
				{
					SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(curr.Attributes,";");
					if(tokenizer.HasMoreTokens())
					{
						tokenizer.NextToken(); //skip color
					}
					while(tokenizer.HasMoreTokens())
					{						
						string device = tokenizer.NextToken();
						if(!tokenizer.HasMoreTokens()) continue;

						if(tokenizer.NextToken() == "1")
						{
							retVal.Add(device);
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Gets the assigned abc handler
		/// </summary>
		/// <returns>the abc handler name, or null</returns>
		public string getUsedABCHandler()
		{
			// Reads the digit after the first semicolon and returns the part before it when the
			// digit is 1 or 2, otherwise null; 'X;2;...' gives 'X'. The last AirwayHandlerAction
			// decides.
			string retVal = null;
			
			foreach(ActionListObject curr in actionList)
			{
				if(curr.Name.Equals("AirwayHandlerAction"))
				{
					retVal = curr.Attributes;
					int firstSemiColon = retVal.IndexOf(";");
                    int returnValue = Int32.Parse(retVal.Substring(firstSemiColon+1,1));
                    if (returnValue == 1 || returnValue == 2)
					{
                        retVal = retVal.Substring(0, firstSemiColon);
					}
                    else
                        retVal = null;
				}
			}

			return retVal;
		}

        /// <summary>
        /// Unlike the one-argument form, returns the name part of the last AirwayHandlerAction
        /// whatever its digit, and reports through startFlag whether that digit was 1 or 2; with no
        /// such action it returns null and false.
        /// </summary>
        public string getUsedABCHandler(out bool startFlag)
        {
            startFlag = false;
            string retVal = null;

            foreach (ActionListObject curr in actionList)
            {
                if (curr.Name.Equals("AirwayHandlerAction"))
                {
                    retVal = curr.Attributes;
                    int firstSemiColon = retVal.IndexOf(";");
                    int returnValue = Int32.Parse(retVal.Substring(firstSemiColon + 1, 1));
                    startFlag = (returnValue == 1 || returnValue == 2);
                    retVal = retVal.Substring(0, firstSemiColon);
                }
            }

            return retVal;
        }

        /// returns the miscellaneous ID name (Blink eyes, etc.)
		public string getUsedMiscHandler()
		{
			// Same parsing as getUsedABCHandler, applied to VocalSoundHandlerAction entries.
			string retVal = null;
			
			foreach(ActionListObject curr in actionList)
			{
				if(curr.Name.Equals("VocalSoundHandlerAction"))
				{
					retVal = curr.Attributes;
					int firstSemiColon = retVal.IndexOf(";");
                    int returnValue = Int32.Parse(retVal.Substring(firstSemiColon+1,1));
                    if (returnValue == 1 || returnValue == 2)
					{
                        retVal = retVal.Substring(0, firstSemiColon);
					}
                    else
                        retVal = null;
				}
			}

			return retVal;
		}

        /// <summary>
        /// Name-plus-flag form for VocalSoundHandlerAction, following the same rules as
        /// getUsedABCHandler(out bool).
        /// </summary>
        public string getUsedMiscHandler(out bool startFlag)
        {
            startFlag = false;
            string retVal = null;

            foreach (ActionListObject curr in actionList)
            {
                if (curr.Name.Equals("VocalSoundHandlerAction"))
                {
                    retVal = curr.Attributes;
                    int firstSemiColon = retVal.IndexOf(";");
                    int returnValue = Int32.Parse(retVal.Substring(firstSemiColon + 1, 1));
                    startFlag = (returnValue == 1 || returnValue == 2);
                    retVal = retVal.Substring(0, firstSemiColon);
                }
            }

            return retVal;
        }

		/// <summary>
		/// Same parsing as getUsedABCHandler, applied to DrugHandlerAction entries.
		/// </summary>
		public string getUsedMedicHandler()
		{
			string retVal = null;

			foreach(ActionListObject curr in actionList)
			{
				if(curr.Name.Equals("DrugHandlerAction"))
				{
					retVal = curr.Attributes;
					int firstSemiColon = retVal.IndexOf(";");
                    int returnValue = Int32.Parse(retVal.Substring(firstSemiColon + 1, 1));
                    if (returnValue == 1 || returnValue == 2)
					{
                        retVal = retVal.Substring(0, firstSemiColon);
                    }
                    else
                        retVal = null;
				}
			}

			return retVal;
		}

        /// <summary>
        /// Name-plus-flag form for DrugHandlerAction, following the same rules as
        /// getUsedABCHandler(out bool).
        /// </summary>
        public string getUsedMedicHandler(out bool startFlag)
        {
            startFlag = false;
            string retVal = null;

            foreach (ActionListObject curr in actionList)
            {
                if (curr.Name.Equals("DrugHandlerAction"))
                {
                    retVal = curr.Attributes;
                    int firstSemiColon = retVal.IndexOf(";");
                    int returnValue = Int32.Parse(retVal.Substring(firstSemiColon + 1, 1));
                    startFlag = (returnValue == 1 || returnValue == 2);
                    retVal = retVal.Substring(0, firstSemiColon);
                }
            }

            return retVal;
        }

		/// <summary>
		/// Gets the vocal sounds assigned - if there are any
		/// There can only be one vocal sound to play per frame
		/// </summary>
		/// <returns>The Vocal Sound on it's way out the door. Null is
		/// returned if there is no vocal sounds assigned to this frame</returns>
		public string getUsedVocalSounds()
		{
			// The integer between the first and last semicolon decides: 999 gives null, anything
			// else gives the part before the first semicolon, so '7;3;x' gives '7'. In VitalSim
			// mode a non-zero numeric id is replaced by the text from
			// Unified.getVocalChoiceFromSoundId minus a trailing ' (Continous)'; a non-numeric id
			// is kept as it is. Other parse failures yield null, and the last VocalSoundsAction
			// decides.
			string retVal = null;
			
			foreach(ActionListObject curr in actionList)
			{
				if(curr.Name.Equals("VocalSoundsAction"))
				{
					retVal = curr.Attributes;
                    try
                    {
                        int firstSemiColon = retVal.IndexOf(";");
                        int lastSemiColon = retVal.LastIndexOf(";");
                        if (Int32.Parse(retVal.Substring(firstSemiColon + 1, lastSemiColon - firstSemiColon - 1)) != 999)
                        {
                            // cut of end index and show the sound description instead!!
                            retVal = retVal.Substring(0, firstSemiColon);

                            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
                            {
                                try
                                {
                                    int myOfficialId = int.Parse(retVal);
                                    if (myOfficialId != 0)
                                    {
                                        retVal = Unified.getVocalChoiceFromSoundId(myOfficialId);
                                        if (retVal.EndsWith(" (Continous)"))
                                        {
                                            retVal = retVal.Substring(0, retVal.Length - " (Continous)".Length);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    //all OK
                                }
                            }
                        }
                        else
                        {
                            retVal = null;
                        }
                    }
                    catch
                    {
                        retVal = null;
                    }
				}
			}
			return retVal;
		}
        /// <summary>
        /// Gets the assigned xray list.
        /// </summary>
        /// <returns></returns>
        public string getUsedXRays()
        {
            // Returns the raw attributes of the last XRayAction, or null when there is none.
            string retVal = null;

            foreach (ActionListObject curr in actionList)
            {
                if (curr.Name.Equals("XRayAction"))
                {
                    retVal = curr.Attributes;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the assigned Media file list.
        /// </summary>
        /// <returns></returns>
        public string getUsedMediaFiles()
        {
            // Returns the raw attributes of the last MediaAction, or null when there is none.
            string retVal = null;

            foreach (ActionListObject curr in actionList)
            {
                if (curr.Name.Equals("MediaAction"))
                {
                    retVal = curr.Attributes;
                }
            }
            return retVal;
        }

		/// <summary>
		/// Allow access from child classes to this window's components
		/// </summary>
		public void CallCalculateBoxSizeAndRedrawActions()
		{
			// Lets callers outside the class refresh the box size and the rows together.
			CalculateBoxSize();
			redrawActions();
		}

		/// <summary>
		/// Allocow child classes to call the OnKeyDown handler from parentclasses
		/// </summary>
		/// <param name="ke"></param>
		public void callOnKeyDown(KeyEventArgs ke)
		{
			OnKeyDown(ke);
		}

		/// <summary>
		/// Checks if there is a current selected item in the action list box,
		/// and deletes it. SO SIMPLE - AND STILL SO USEFUL!
		/// </summary>
		/// <returns></returns>
		public bool actions_DeleteCurrentItem()
		{
			// The undo entry records the object's position in actionList before removal, so undo
			// can restore it in place. getSelectedAction returns null when row 0 is selected, so
			// the frame name row isn't deleted here. Rows are rebuilt a second time when the first
			// rebuild changed the list's client width, since wrapping is measured against that
			// width.
			ActionListObject alo = getSelectedAction();
			if(alo != null)
			{
				int index = actionList.IndexOf(alo);
				MainApp.undoRedoManager.addActionToComposite(nativeID,index,alo);
				currSelectedAction = null;
				actionList.Remove(alo);
				CalculateBoxSize();
				int testInt = actions.ClientSize.Width;
				redrawActions();
				if(testInt != actions.ClientSize.Width)
				{
					redrawActions();
				}
				ScenEdit.setFileChanged();

				return true;
			}
			return false;
		}

        /// <summary>
        /// Removes the first action whose Name equals name, without recording an undo step; returns
        /// false when no action matches.
        /// </summary>
        public bool actions_DeleteItem(string name)
        {
            ActionListObject alo = null;
            
            foreach (ActionListObject item in actionList)
            {
                if (item.Name == name)
                {
                    alo = item;
                    break;
                }
            }

            if (alo != null)
            {
                actionList.Remove(alo);
                CalculateBoxSize();
                int testInt = actions.ClientSize.Width;
                redrawActions();
                if (testInt != actions.ClientSize.Width)
                {
                    redrawActions();
                }
                ScenEdit.setFileChanged();

                return true;
            }
            return false;
        }

		/// <summary>
		/// Gets the selected action object. Cannot select the topmost
		/// alo - it's something else than a user action
		/// </summary>
		/// <returns>The currently selected object</returns>
		public ActionListObject getSelectedAction()
		{
			// With several rows selected, the lowest selected row decides. Row 0 yields null so
			// the frame name object is never treated as a user action.
			int selectedIndex = actions.SelectedIndex;
			if(selectedIndex == -1) return null;

			if(actions.SelectedIndices.Count > 1)
			{
				selectedIndex = actions.SelectedIndices[0];
			}
			if(selectedIndex == -1) return null;
			if(selectedIndex == 0) return null;

			return getActionListObjectFromIndex(selectedIndex);
		}

		/// <summary>
		/// Gets the ActionListObject from the index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected ActionListObject getActionListObjectFromIndex(int index)
		{
			// Maps a list row to its object by summing each object's rows, id lines plus
			// ExtraLines. Example: a one-row title, then an object with 2 id lines and 1 extra
			// line: row 0 is the title, rows 1 to 3 the second object, and row 4 belongs to the
			// next object or, if there is none, gives null, as the trailing empty row does. A null
			// actionList is replaced by an empty one.
			if(actionList == null)
			{
				actionList = new ArrayList();
				return null;
			}
			if(actionList.Count == 0)
			{
				return null;
			}
			if(index == 0)
			{
				return (ActionListObject)this.actionList[0];
			}
			//the list box holds more than one row per action list object
			//we have to translate into an action list index (saaad, but true)
			int actionListIndex = 0;
			foreach(ActionListObject tmpALO in actionList)
			{
				int noOfRows = tmpALO.getIDAsArray().Length + tmpALO.ExtraLines;
				if(index < (actionListIndex + noOfRows))
				{
					return tmpALO;
				}
				actionListIndex += noOfRows;
			}
			return null;
		}

        ///<summary> Returns the index of this action list object. </summary>
        ///<param name="_compareALO"> The action list object to compare to. </param>
        protected int getIndexFromActionListObject(ActionListObject _compareALO)
        {
            // Inverse of getActionListObjectFromIndex: the first row of the given object, counting
            // the rows of all objects before it; -1 when the object isn't in actionList.
            int actionListIndex = 0;
			foreach(ActionListObject tmpALO in actionList)
			{
                int noOfRows = tmpALO.getIDAsArray().Length + tmpALO.ExtraLines;
				if(_compareALO == tmpALO)
				{
					return actionListIndex;
				}
                actionListIndex += noOfRows;
			}
			return -1;            
        }

        /// <summary>
        /// Returns the attributes of the first action with that Name, or an empty string, not null,
        /// when none matches.
        /// </summary>
        public string getActionAttributes(string _compareClassName)
        {
            foreach (ActionListObject af in actionList)
            {
                if (af.Name.Equals(_compareClassName))
                {
                    return af.Attributes;
                }
            }
            return "";
        }

        /// <summary>Highlights the action list objects of the given type</summary>
        /// <param name="_compareClassName"> Compare ActionList.Name </param>
        public void highlightActionListObject(string _compareClassName)
        {
            // Only sets the flag; the gold background shows when the rows are next painted.
            foreach (ActionListObject af in actionList)
            {
                if (af.Name.Equals(_compareClassName))
                {
                    af.IsHighlighted = true;
                }
            }
        }

        /// <summary>
        /// Starts at index 1 so the frame name object is never matched; when no action of the type
        /// exists it returns actionList.Count, the position an append would take.
        /// </summary>
        protected int findIndexInActionListOfType(string _comptype)
		{
			for(int i=1;i<actionList.Count;i++)
			{
				if(((ActionListObject)actionList[i]).Name == _comptype)
				{
					return i;
				}
			}
			return actionList.Count;
		}

		/// <summary>
		/// Check for existing component type or add a component type.  if already exists, update,
		/// else add at proper positon
		/// new for G3
		/// </summary>
		/// <returns><br/>
		/// 0 = changed component in list<br/>
		/// 1 = added component to list<br/>
		/// -1 = error - nothing done<br/>
		/// -2 = component removed from list (for ex. colorSounds with no colors)</returns>
        public int AddItemToActions(string compType, string id, string code, string attr)
		{
			// Updates the first action of compType in place, or inserts a new one at its sort
			// position. For a type in noChangeItems an empty id removes the action instead,
			// storing it and its index in undoRedoTmpAlo and undoRedoTmpInt, which
			// onRequestFinished reads right after for the undo step. A null id returns -1 with no
			// change and no redraw.
			int returnValue = -1;
			
			if(id == null)
			{
				return returnValue;
			}
			ActionListObject oldAlo = null;
			int oldIndex = 0;
			foreach(ActionListObject curr in actionList)
			{
				if(curr.Name == compType)
				{
					oldAlo = curr;
					break;
				}
				oldIndex++;
			}
			if(oldAlo != null)
			{
                bool bContinue = false;
                foreach (string noChg in noChangeItems)
                {
                    if (oldAlo.Name == noChg)
                    {
                        bContinue = true;
                    }
                }

                if (id == "" && bContinue)
				{
					undoRedoTmpAlo = oldAlo;
					undoRedoTmpInt = oldIndex;
					actionList.Remove(oldAlo);
					returnValue = -2;
				}
				else
				{
					oldAlo.AssociatedCode = code;
					oldAlo.Attributes = attr;
					oldAlo.Identification = id;
					returnValue = 0;
				}
				
			}
			else
			{
				ActionListObject alo = new ActionListObject(compType,id,code,attr);
				
				int insertAt = findSortedLocation(alo);
				actionList.Insert(insertAt, alo);
				returnValue = 1;
			}
            // Rows are rebuilt again when the first rebuild changed the list's client width,
            // because DebriefCommentAction wrapping is measured against that width; the box is
            // sized afterwards.
            int testInt = actions.ClientSize.Width;
			redrawActions();
			if(testInt != actions.ClientSize.Width)
			{
				redrawActions();
			}
			CalculateBoxSize();
			return returnValue;
		}
        /// <summary>
        /// Action types that are removed rather than updated when AddItemToActions gets an empty id
        /// for an existing entry.
        /// </summary>
        string[] noChangeItems = new string[] { "MediaAction", "GenericAction: SoundAction", "VitalSignsAction" };
        /// <summary>
        /// Win32 WM_PARENTNOTIFY and WM_LBUTTONDOWN message codes, used by WndProc to notice a
        /// left-button press in a child control.
        /// </summary>
        private int WM_PARENTNOTIFY = 0x210;
        private int WM_LBUTTONDOWN = 0x201;

        /// <summary>
        /// Finds the position where the action list object belongs by its sort key,
        /// never before the frame name object
        /// </summary>
        public int findSortedLocation(ActionListObject alo)
        {
            // Starts after the frame name object and moves past every existing action whose sort
            // key is not greater than the new one, stopping at the first greater key, so equal
            // keys go after existing ones. Example: existing keys b and d with new key c give 2
            // (title 0, b 1). An empty actionList gives 1, clamped to 0.
            int location = 1;
            bool first = true;
            foreach (ActionListObject curr in actionList)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    if (string.Compare(SortKeys.getInstance()[alo.Name], SortKeys.getInstance()[curr.Name]) < 0)
                    {
                        break;
                    }
                    location++;
                }
            }
            if (location > actionList.Count)
            {
                location = actionList.Count;
            }
            return location;
        }

        /// <summary>
        /// Draws a blue outline inset by 3 pixels when selected; otherwise draws a full-size
        /// outline in the panel's background colour.
        /// </summary>
        public void DrawTheBorder(Graphics g)
        {
            Pen borderPen = new Pen(Brushes.Blue);
            Rectangle bounds = this.Bounds;
            int inset = 0;
            if (isSelected)
            {
                borderPen.Color = Color.Blue;
                inset = 3;
            }
            else
            {
                borderPen.Color = this.BackColor;
                inset = 0;
            }
            g.DrawRectangle(borderPen, 0, 0, bounds.Width - inset, bounds.Height - inset);
            borderPen.Dispose();
        }

        /// <summary>
        /// Hook for subclasses to size the box to its content; called from AddItemToActions,
        /// readActionItems and the delete methods after the model changes.
        /// </summary>
        protected virtual void CalculateBoxSize()
        {
        }

        /// <summary>
        /// Clears the panel to white and redraws the border during a live resize, then makes the
        /// list repaint at once.
        /// </summary>
        protected virtual void ResizeThisComponent()
        {
            Graphics g = this.CreateGraphics();
            g.FillRectangle(Brushes.White, 1, 1, this.Width, this.Height);
            DrawTheBorder(g);
            actions.Update();
        }

        /// <summary>
        /// Moves by offset but not left of or above the canvas scroll origin. AutoScrollPosition is
        /// negative when scrolled: with X at -100, a target of -120 is -20 relative, so the frame
        /// stops at -100.
        /// </summary>
        public virtual void translate(Point offset)
        {
            int newX = this.Location.X + offset.X;
            int newY = this.Location.Y + offset.Y;
            if (newX - MainApp.panel2.AutoScrollPosition.X < 0)
            {
                newX = MainApp.panel2.AutoScrollPosition.X;
            }
            if (newY - MainApp.panel2.AutoScrollPosition.Y < 0)
            {
                newY = MainApp.panel2.AutoScrollPosition.Y;
            }
            this.Location = new Point(newX, newY);
        }

        /// <summary>
        /// Erases the previous skeleton, then draws a 2-pixel blue outline at the offset position
        /// and keeps it in selectionRectangle for the next erase. The rectangle uses the frame's
        /// Bounds, which are in the containing panel's coordinates.
        /// </summary>
        public void moveSkeleton(Graphics g, Point offset)
        {
            eraseSelectionRectangle(g);
            int newX = this.Bounds.X + offset.X;
            int newY = this.Bounds.Y + offset.Y;
            selectionRectangle = new Rectangle(new Point(newX, newY), new Size(this.Bounds.Width, this.Bounds.Height));
            g.DrawRectangle(new Pen(Color.Blue, 2f), newX, newY, this.Bounds.Width, this.Bounds.Height);
        }

        /// <summary>
        /// Draws over the stored rectangle in the panel's background colour with a 3-pixel pen,
        /// wider than the 2-pixel skeleton so it covers it; before the first skeleton nothing is
        /// drawn.
        /// </summary>
        public void eraseSelectionRectangle(Graphics g)
        {
            Pen erasePen = new Pen(containingPanel.BackColor, 3f);
            if (!selectionRectangle.IsEmpty)
            {
                g.DrawRectangle(erasePen, selectionRectangle.X, selectionRectangle.Y, selectionRectangle.Width, selectionRectangle.Height);
            }
        }

        /// <summary>
        /// Calls unselect first, so a frame that was already selected loses its list selection;
        /// then marks the frame selected and repaints it and the main window.
        /// </summary>
        public virtual void select()
        {
            unselect();
            isSelected = true;
            this.Invalidate(true);
            MainApp.Invalidate(false);
        }

        /// <summary>
        /// Clears the list selection with the selection handler detached so
        /// OnActionsSelectionChanged doesn't run; the handler is added back afterwards even if a
        /// caller had detached it.
        /// </summary>
        public virtual void unselect()
        {
            selectedItem = null;
            if (isSelected)
            {
                isSelected = false;
                actions.SelectedIndexChanged -= ActionsIndexChangedListener;
                actions.ClearSelected();
                actions.SelectedIndexChanged += ActionsIndexChangedListener;
            }
        }

        /// <summary>
        /// Hook called by OnMouseUp after a resize in which the mouse moved.
        /// </summary>
        protected virtual void OnResizeDone(Size previousSize, Size newSize)
        {
        }

		/// <summary>
		/// Called when a dialog has finished editing a scenario element
		/// </summary>
		/// <param name="se"></param>
		/// <param name="destination"></param>
		/// <param name="addToUndoRedo"></param>
        public virtual void onRequestFinished(ScenarioElement se, object destination, bool addToUndoRedo)
        {   
            // Only results aimed at this frame's list are applied. The AddItemToActions return
            // code picks the undo step: 0 records the last dialog's old values against the new
            // ones, 1 records an addition at the action's index, and -2 records a removal using
            // the object and index AddItemToActions just stored.
            if (se == null)
            {
                return;
            }
			
			if(destination == actions)
			{
                int testInt = AddItemToActions(se.Name, se.getIdentification(), se.getAssociatedCode(), se.getAttributes());

                if (addToUndoRedo)
                {
                    // check if code + id + attr are changed
                    if (testInt == 0)
                    {
                        MainApp.undoRedoManager.ChangedAction(se.Name, nativeID, Params.LAST_DIALOG_SHOWN_ATTRIBUTES
                                                          , Params.LAST_DIALOG_SHOWN_CODE
                                                          , Params.LAST_DIALOG_SHOWN_ID
                                                          , se.getAttributes()
                                                          , se.getAssociatedCode()
                                                          , se.getIdentification()
                                                          );
                    }
                    else if (testInt == 1)
                    {
                        // Looked up after insertion, so it gives the index the new action now has.
                        int indexLoc = findIndexInActionListOfType(se.Name);
                        MainApp.undoRedoManager.AddedAction(nativeID, se.Name, se.getAttributes(), se.getAssociatedCode(), se.getIdentification(), indexLoc);

                    }
                    else if (testInt == -2)
                    {
                        MainApp.undoRedoManager.RemovedActionPublicCall(nativeID, undoRedoTmpInt, undoRedoTmpAlo);
                    }
                }
			}
		}

        /// <summary>
        /// When false, both changeFrameName and frameNamePopupClosed return at once.
        /// </summary>
        bool allowRenameFrame = true;

        /// <summary>
        /// Removed action and its former index, set by AddItemToActions for return code -2 and read
        /// by onRequestFinished.
        /// </summary>
        private ActionListObject undoRedoTmpAlo;
		private int undoRedoTmpInt;

		/// <summary>
		/// Called when you click twice on the frame name list item.
		/// Gives the box possibillity to expand and request new text
		/// for the box name
		/// </summary>
		public virtual void changeFrameName()
		{
            // Fills the popup with the current title, selected and focused, then shows it over the
            // list in screen coordinates at the list's width.
            if (!allowRenameFrame)
            {
                return;
            }


            frameNameWin.SetText(getActionListObjectFromIndex(0).Identification);

            frameNameWin.SelectAll();
            frameNameWin.FocusTextBox();
            frameNameWin.Show();
            frameNameWin.Width = actions.Width;
            frameNameWin.Location = this.PointToScreen(actions.Location);
		}

		/// <summary>
		/// Called by event when the name changing window closes
		/// </summary>
		/// <param name="oldName"></param>
		/// <param name="newName"></param>
        protected void frameNamePopupClosed(string oldName, string newName)
        {
            // A blank name or a false result from SetDisplayTitle leaves the popup open with a
            // message; NameFinished is detached while the message box is up and focus returns to
            // the text box, so this method isn't re-entered in that span. oldName is replaced by
            // the current display title before the change is recorded for undo.
            if (!allowRenameFrame)
            {
                return;
            }

            if (newName.Trim().Equals(""))
            {
                frameNameWin.NameFinished -= this.frameNameWinFocusListener;
                MessageBox.Show(this, Params.resTranslate("Invalid name"));
                frameNameWin.FocusTextBox();
                frameNameWin.NameFinished += this.frameNameWinFocusListener;
                return;
            }
			
            oldName = GetDisplayTitle();
            if (SetDisplayTitle(newName))
            {
                MainApp.undoRedoManager.ChangedFrameDisplayName(nativeID, oldName, newName);
                frameNameWin.Hide();
            }
			else
			{
                frameNameWin.NameFinished -= this.frameNameWinFocusListener;
				MessageBox.Show(this, Params.resTranslate("Name is already in use"));
                frameNameWin.FocusTextBox();
                frameNameWin.NameFinished += this.frameNameWinFocusListener;
            }
        }

		/// <summary>
		/// Looks up the number of this frame
		/// </summary>
		/// <returns></returns>
		public int getFrameNumber()
		{
			// Parses nativeID from its first digit onward: 'abc12' gives 12. A nativeID with no
			// digit, or with non-digits after the first digit, makes this throw.
			return Int32.Parse(nativeID.Substring(nativeID.IndexOfAny(number)));
		}

		/// <summary>
		/// called for print only
		/// </summary>
		/// <param name="_gfx"></param>
        public virtual void DrawToPrint(Graphics _gfx)
        {
        }	
        
		/// <summary>
		/// WM_PARENTNOTIFY carries the child's message in the low 16 bits of WParam; on a child
		/// left-button press the current location is stored for OnActionsMouseDown. Every message
		/// is still passed on to the base.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if( m.Msg == WM_PARENTNOTIFY )
			{
				if ((m.WParam.ToInt32() & 0xFFFF) == WM_LBUTTONDOWN)
				{
					listenForAdjust = true;
					XPosAdjust = Location.X;
					YPosAdjust = Location.Y;
				}
			}

			base.WndProc(ref m);
		}

        /// <summary>
        /// Paints the trailing row as the helper area: clicked colour with the select text,
        /// mouse-over colour with the add text, or the list background with black add text in other
        /// states. In OUTPUTMOUSECLICKEDEXISTING nothing is drawn.
        /// </summary>
        protected void updateHelperGUI()
        {
            if (currentHelperState == helperState.OUTPUTMOUSECLICKED)
            {
                drawOutPutHelper(actions.GetItemRectangle(actions.Items.Count - 1), inputOutPutHelperColorClicked, selectOutPutString, whiteBrush);
            }
            else if (currentHelperState == helperState.OUTPUTMOUSEOVER)
            {
                drawOutPutHelper(actions.GetItemRectangle(actions.Items.Count - 1), inputOutPutHelperColorMouseOver, addOutPutString, whiteBrush);
            }
            else if (currentHelperState != helperState.OUTPUTMOUSECLICKEDEXISTING)
            {
                drawOutPutHelper(actions.GetItemRectangle(actions.Items.Count - 1), actions.BackColor, addOutPutString, new SolidBrush(System.Drawing.Color.Black));
            }
        }

        /// <summary>
        /// The helper reacts only while MainApp.DrawState is 1.
        /// </summary>
        public bool helperEnabled()
        {
            return (MainApp.DrawState == 1);
        }

        /// <summary>
        /// Tick handler of doubleClickTimer_input; empty here so subclasses can override it.
        /// </summary>
        protected virtual void mouseDownTimer_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fires one double-click period after a click on an existing output; opens the helper only
        /// if no double-click came in the meantime, then resets the flag for the next click.
        /// </summary>
        private void doubleClickTimer_output_Tick(Object sender, EventArgs e)
        {
            doubleClickTimer_output.Enabled = false;
            if (!doubleClick)
            {
                enableOutPutHelper();
            }
            doubleClick = false;
        }
        
        /// <summary>
        /// Ends the period in which a mouse-up in the list counts as a double-click.
        /// </summary>
        private void clickWillBeDoubleClickTimer_Tick(Object sender, EventArgs e)
        {
            clickWillBeDoubleClick = false;
            clickWillBeDoubleClickTimer.Enabled = false;
        }

		/// <summary>
		/// Enables output helper gui
		/// </summary>
        private void enableOutPutHelper()
        {
            // Registers this frame as the last clicked one and switches the editor to the output
            // state. A mouse-over helper state becomes its clicked counterpart and other states
            // stay unchanged, and the list becomes the pending component for the next edit.
            MainApp.setLastClickedFrame(this);

            MainApp.setGUIState(ScenEdit.userState.OUTPUT);

            if (currentHelperState == helperState.OUTPUTMOUSEOVER)
            {
                currentHelperState = helperState.OUTPUTMOUSECLICKED;
            }
            else if (currentHelperState == helperState.OUTPUTMOUSEOVEREXISTING)
            {
                currentHelperState = helperState.OUTPUTMOUSECLICKEDEXISTING;
            }
            pendingModComponent = actions;
        }

        /// <summary>
        /// Subclasses convert the frame to the unified execution format, given the frame and event
        /// lookups and the set of storage ids already in use.
        /// </summary>
        public abstract ExecutionElementType ToUnifiedFormat(
            Dictionary<string, uint> frameLookUp,
            Dictionary<int, MyCanvas> eventLookUp,
            HashSet<uint> storageIdInUse
        );
    }
}
