/*
 * Models one frame box on the scenario editing canvas: an action list (part 1, the input side)
 * sits above a row of output canvases (MyCanvas). Each output canvas holds one event, with an
 * optional debrief comment. The box loads itself from a tokenized text stream and writes the same
 * tag format back in ToString. ToUnifiedFormat converts it to an ExecutionElementType, where
 * outputs that lead to the same target frame are folded into OR trees. Mouse handlers draw
 * connections: in DrawState 3 a mouse-down records lineStartPart and lineStartPoint, mouse moves
 * redraw a rubber-band line, and mouse-up finds the frame under the cursor and passes it to
 * checkConnectionRules. Output part numbers start at 2, and every insert or removal renumbers both
 * the canvases' outputField and the StartArea of the source connections.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using OpenSaveLibrary;
using Zalrevel.ScenarioFileLib;
using DecimalPair = OpenSaveLibrary.DecimalPair;
using DateTime = System.DateTime;

#endregion Using Directives

namespace SimMan
{
	/// <summary>
	/// The action list (actions), selection, helper state and sizing fields are not declared here,
	/// so they come from BaseFrameIconComponent; this class adds the output canvases and the
	/// connection handling.
	/// </summary>
	public class FrameIconComponent: BaseFrameIconComponent
	{
        /// <summary>
        /// Sentinel meaning "no part", "no drag in progress" or "no stored height"; getPartFromXY
        /// also returns it when the point is over neither the action list nor an output canvas.
        /// </summary>
        private const int UNDEFINED = -1;
        /// <summary>
        /// Part number of the action list; output canvases use part numbers 2 and up, so part n
        /// belongs to outputEvents[n - 2].
        /// </summary>
        private const int inputField = 1;

        /// <summary>
        /// ToString saves outputCounter - 1 as #numOfEventOutputs; in this class only
        /// removeSelectedOutput changes it, through decOutputCounter.
        /// </summary>
        private int outputCounter = 1;
        private bool bInternalRecursiveFlag;
        public bool bRecursiveFlag 
        {
            get { return this.bInternalRecursiveFlag; }
            set {this.bInternalRecursiveFlag = value;}
        }

        /// <summary>
        /// lineStartPoint is in frame-local coordinates; lineEndPoint keeps the last drawn end so
        /// the previous rubber-band line can be erased before a new one is drawn.
        /// </summary>
        private System.Drawing.Point   lineStartPoint, lineEndPoint;
        /// <summary>
        /// Part where the current connection drag began, or UNDEFINED when no drag is in progress;
        /// mouse-up handlers reset it.
        /// </summary>
        private int lineStartPart = UNDEFINED;
        /// <summary>
        /// Canvas that popup, comment and undo actions work on; it is set on right mouse-down,
        /// click, double click, DoCommentAction and eventHelper, and cleared after removal.
        /// </summary>
        private MyCanvas selectedOutput;
        /// <summary>
        /// Created only for the start frame in CommonInitialization, so it is null on every other
        /// frame.
        /// </summary>
        private InfoListBox additionalInfo = null;

		/// <summary>
		/// MyCanvas objects in left-to-right display order; alignOutputEvents lays them out in this
		/// order.
		/// </summary>
		public System.Collections.ArrayList outputEvents;
		public Boolean removeOutput;

		/// <summary>
		/// One context menu is shared by all output canvases; OnPopup swaps its third item between
		/// addCommentItem and deleteCommentItem.
		/// </summary>
		ContextMenu popup;
		MenuItem addOutputItem, deleteOutputItem, addCommentItem, deleteCommentItem;
		EventHandler DeleteOutputListener, AddOutputListener, AddCommentListener, DeleteCommentListener;
		private event PaintEventHandler MyPaintEventListener;

        public event ScenEdit.EventsClickedHandler EventsClicked;

		private bool displayAdditionalInfo = false;

        /// <summary>
        /// Auto-connect state: a left mouse-down in edit mode sets doConnectAnyWay and starts
        /// autoConnectTimer, and a mouse-up or double click clears it. If it is still set when the
        /// timer fires, the stored sender and args (memory1, memory2) are replayed in connection
        /// mode.
        /// </summary>
        private bool doConnectAnyWay;
        public bool goBackToINPUTMOUSEOVER;
        private System.Windows.Forms.Timer autoConnectTimer;
        private object memory1;
        private System.Windows.Forms.MouseEventArgs memory2;
        private bool autoConnectActive;

		#region Constructors

		/// <summary>
		/// Builds a new frame with the three default output canvases, then lays them out and sizes
		/// the box.
		/// </summary>
		public FrameIconComponent( string _title, ScenEdit _main, BigPanel _containingPanel )
            : base( _title, _main, _containingPanel )
        {
            CommonInitialization();

            alignOutputEvents();
            CalculateBoxSize();
        }

        /// <summary>
        /// Reads tags until #EndFrameIconComponent. ToString writes each value on its own line with
        /// a leading '#', and the value goes through StripCommentChar before it is parsed.
        /// </summary>
        public FrameIconComponent( string _title, ScenEdit _main, BigPanel _containingPanel, SupportClass.Tokenizer st )
            : base( _title, _main, _containingPanel )
        {
            CommonInitialization();

            while(st.HasMoreTokens())
            {
                String s = st.NextToken();
                if(s.Equals("#EndFrameIconComponent"))
                {
                    CalculateBoxSize();
                    return;
                }
                // x and y are reset for every token, so Location is set only when the #relativeY
                // tag directly follows the #relativeX value.
                int x=0, y=0;
                if(s.Equals("#relativeX"))
                {
                    if(st.HasMoreTokens())
                    {
                        String sx = st.NextToken();
                        sx = StripCommentChar(sx);
                        x = Int32.Parse(sx);
                    }
                    if(st.HasMoreTokens())
                    {
                        // s is reassigned here; if the token is not #relativeY, it falls through
                        // to the tag checks below and is handled there.
                        s = st.NextToken();
                        if(s.Equals("#relativeY"))
                        {
                            if(st.HasMoreTokens())
                            {
                                String sy = st.NextToken();
                                sy = StripCommentChar(sy);
                                y = Int32.Parse(sy);
                                this.Location = new Point(x,y);
                            }
                        }
                    }
                }
                int counter = 0;
                if(s.Equals("#numOfEventOutputs"))
                {
                    if(st.HasMoreTokens())
                    {
                        String si = st.NextToken();
                        si = StripCommentChar(si);
                        // CommonInitialization already made three canvases, so only the extra ones
                        // are added; a saved 5 gives 5 - 3 = 2 addOutput calls. Each of those
                        // calls also marks the file changed.
                        counter = Int32.Parse(si) - 3;
                        for(int i=0; i<counter; i++)
						{
							addOutput();
						}
                    }
                }
                if(s.Equals("#displayName"))
                {
                    if(st.HasMoreTokens())
                    {
                        String name = st.NextToken();
                        // A blank name keeps the default title; otherwise the old name mapping is
                        // dropped and MainApp supplies a free variant of the loaded name.
                        if (!name.Trim().Equals(""))
                        {
                            MainApp.removeNameMapping(GetDisplayTitle());
                            SetDisplayTitle(MainApp.GetFreeDisplayTitle(StripCommentChar(name)));
                        }
                    }
                }
                if(s.Equals("#preferredWidth"))
                {
                    if(st.HasMoreTokens())
                    {
                        String sx = st.NextToken();
                        sx = StripCommentChar(sx);
                        this.preferredWidth = Int32.Parse(sx);
                    }

                }
                if(s.Equals("#preferredHeight"))
                {
                    if(st.HasMoreTokens())
                    {
                        String sy = st.NextToken();
                        sy = StripCommentChar(sy);
                        this.preferredHeight = Int32.Parse(sy);
                        // Recording the loaded height makes CalculateBoxSize keep it instead of
                        // computing a height from the action count.
                        this.loadedPreferredHeight = this.preferredHeight;
                    }

                }
                if(s.Equals("#listOfactionItems"))
                {
                    readActionItems(st);
                }
				// This must be tested before "#Output" because "#OutputWithComment" also starts
				// with that prefix. Substring(18) and Substring(7) strip the 18 and 7 tag
				// characters and leave the index, so "#Output1" loads into outputEvents[0].
				if(s.StartsWith("#OutputWithComment"))
				{
					int num = Int32.Parse(s.Substring(18));
					this.LoadEventWithComment(st, num);
				}
                else if(s.StartsWith("#Output"))
                {
                    int num = Int32.Parse(s.Substring(7));
                    this.LoadEvent(st, num);
                }
            }//End While
            // Reached when the stream ends without the end tag; the box is still sized.
            CalculateBoxSize();
        }

		/// <summary>
		/// Shared by both constructors. It sets the default width, creates the three fixed output
		/// canvases and the auto-connect timer, wires the handlers, and builds the patient and
		/// monitor info box only for the start frame.
		/// </summary>
		protected void CommonInitialization()
		{
			preferredWidth = 300;
			outputEvents = new System.Collections.ArrayList();

            autoConnectTimer = new System.Windows.Forms.Timer();
            autoConnectTimer.Interval = 500;
            autoConnectTimer.Enabled = false;
            autoConnectTimer.Tick += new EventHandler(autoConnectTimer_Tick);

			for(int i=0; i<3; i++) //Default number of event output canvases
			{
				MyCanvas mc = new MyCanvas( this );
				mc.Name = "nr. " + i;
				mc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				// These placeholder bounds are replaced by alignOutputEvents once the box size is
				// known.
				mc.Bounds = new Rectangle(0,100,20,20);
				mc.Anchor = AnchorStyles.Bottom;

				outputEvents.Add( mc );
				this.Controls.Add( mc );

			}
			InitializeEventHandlers();

			// The start frame is recognized by its nativeID matching the untranslated resource
			// name; it gets the info box, is marked initial, and is the one frame that cannot be
			// renamed (see below).
			if(nativeID.Equals( Params.resNoTranslate( "INTERNALNAME_STARTFRAME" ) ))
			{
				displayAdditionalInfo = true;
				this.isInitialFrame = true;
			}

			if(displayAdditionalInfo)
			{
				additionalInfo = new InfoListBox();
				additionalInfo.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				additionalInfo.Height = 40;
				additionalInfo.BorderStyle = BorderStyle.None;
				// Font size 10 in the action list's family; ItemHeight follows that font so each
				// info row fits.
				additionalInfo.Font = new Font( actions.Font.FontFamily.Name, (float)10 );
				additionalInfo.ItemHeight = additionalInfo.Font.Height;

				// Info box mouse events go to the same handlers as the action list, so dragging
				// and connecting work over it too.
				additionalInfo.MouseEnter += new EventHandler(this.OnActionsMouseEnter);
				additionalInfo.MouseDown += new MouseEventHandler(this.OnActionsMouseDown);
				additionalInfo.MouseUp += new MouseEventHandler(this.OnActionsMouseUp);
				additionalInfo.MouseMove += new MouseEventHandler(this.OnActionsMouseMove);

				Controls.Add( additionalInfo );

				String patientInfoString = Params.resTranslate("Patient")+": ";

				additionalInfo.AddInfoItem( new PatientInfoItem( this.MainApp, patientInfoString ) );

				String monitorInfoString = Params.resTranslate("Monitor")+": ";

				if(MainApp.monitorLayoutDescription != null)
				{
					monitorInfoString += MainApp.monitorLayoutDescription;
				}
				additionalInfo.AddInfoItem( new MonitorInfoItem( this.MainApp, monitorInfoString ) );

				MenuItem deletePatientBtn = new MenuItem( Params.resTranslate("menuItemEditPatientDelete") );
				deletePatientBtn.Click += new EventHandler( delPatientDesc_Click );
				additionalInfo.PatientContextMenu.GetContextMenu().MenuItems.Add( deletePatientBtn );

				MenuItem deleteMonitorBtn = new MenuItem( Params.resTranslate("menuItemEditMonitorDelete") );
				deleteMonitorBtn.Click += new EventHandler( delMonitorLayout_Click );
				additionalInfo.MonitorContextMenu.GetContextMenu().MenuItems.Add( deleteMonitorBtn );
			}

            if(!nativeID.Equals(Params.resNoTranslate("INTERNALNAME_STARTFRAME") ))
            {
                this.AllowRenameFrame = true;
            }

            // MainApp raises this event to disable or re-enable every frame during helper
            // interactions.
            MainApp.InputOutPutHelperEvent += new InputOutPutHelper(MainApp_InputOutPutHelperEvent);
		}

        /// <summary>
        /// DISABLE greys the frame and hides the connected/unconnected colouring. ENABLE resets the
        /// helper state, moves the action selection back to item 0 and reassigns each OutputText to
        /// itself so its setter runs again. It also arms clickWillBeDoubleClick, so
        /// localEventsClicked treats the next click as a double click.
        /// </summary>
        private void MainApp_InputOutPutHelperEvent(ScenEdit.helperAction _action)
        {
            switch (_action)
            {
                case ScenEdit.helperAction.DISABLE:
                    this.dontShowConnectedStatus = true;
                    this.Enabled = false;
                    break;
                case ScenEdit.helperAction.ENABLE:
                    this.currentHelperState = helperState.NONE;
                    this.dontShowConnectedStatus = false;
                    if (actions.SelectedIndex > 0)
                        actions.SelectedIndex = 0;
                    this.updateHelperGUI();
                    this.Enabled = true;
                    foreach (MyCanvas mc in outputEvents)
                    {
                        mc.OutputText = mc.OutputText;
                    }
                    this.clickWillBeDoubleClick = true;
                    this.clickWillBeDoubleClickTimer.Enabled = true;
                    break;
                default:
                    break;
            }
            this.Invalidate(true);
        }

        private void delMonitorLayout_Click( object sender, EventArgs e )
		{
			MainApp.OnMenuMonitorDelete( sender, e );
		}

		private void delPatientDesc_Click( object sender, EventArgs e )
		{
			MainApp.OnMenuPatientDelete( sender, e );
		}

		/// <summary>
		/// Attaches the paint handler and builds the shared popup. The popup starts with add
		/// output, delete output and add comment; OnPopup later replaces item 2.
		/// </summary>
		private void InitializeEventHandlers()
		{
			MyPaintEventListener = new System.Windows.Forms.PaintEventHandler( this.OnFrameIconComponentRedrawn );
			this.Paint += MyPaintEventListener;

		#region Popup

			popup = new ContextMenu();
			AddOutputListener = new System.EventHandler(this.OnPopupAdd);
			DeleteOutputListener = new System.EventHandler(this.OnPopupDelete);
			AddCommentListener = new System.EventHandler(this.OnPopupComment);
			DeleteCommentListener = new System.EventHandler(this.OnPopupCommentDelete);

			addOutputItem = new MenuItem(Params.resTranslate("popupAddEventOutputText"), AddOutputListener);
			deleteOutputItem = new MenuItem(Params.resTranslate("popupDeleteEventOutputText"), DeleteOutputListener);
			addCommentItem = new MenuItem(Params.resTranslate("AddCommentText"), AddCommentListener);
			deleteCommentItem = new MenuItem(Params.resTranslate("DeleteCommentText"), DeleteCommentListener);
			popup.MenuItems.Add(addOutputItem);
			popup.MenuItems.Add(deleteOutputItem);
			popup.MenuItems.Add(addCommentItem);

			popup.Popup += new System.EventHandler(this.OnPopup);

		#endregion Popup

			// Only the three canvases from CommonInitialization are wired here; addOutput and
			// insertOutputField wire the canvases they create.
			for(int i=0; i<3; i++)
			{
				InitOutputEventHandlers( (MyCanvas)outputEvents[i] );
			}
		}

		/// <summary>
		/// Routes every mouse event of an output canvas to this frame and gives it the shared
		/// popup.
		/// </summary>
		private void InitOutputEventHandlers(MyCanvas mc)
		{
			mc.DoubleClick += new EventHandler( this.localEventsDoubleClicked );
			mc.Click += new EventHandler( this.localEventsClicked );
			mc.MouseDown += new MouseEventHandler( this.localEventsMouseDown );
			mc.MouseMove += new MouseEventHandler( this.localEventsMouseMove );
			mc.MouseUp += new MouseEventHandler( this.localEventsMouseUp );
			mc.MouseEnter += new EventHandler( this.localEventsMouseEnter );
			mc.MouseLeave += new EventHandler( this.localEventsMouseLeave );

			mc.ContextMenu = popup;
		}

		#endregion Constructors

        //The event handlers.
		#region Scenario and DocV3 Save and load
		public override string ToString()
		{
			// The absolute position from MainApp is written both in the header line and as
			// #relativeX/#relativeY. Each tag is followed by a '#'-prefixed value line, the format
			// the tokenizing constructor expects.
			Point absPt = MainApp.getAbsPosition(this.Location);

			String s = "#FrameIconComponent\t" + nativeID + "\t" + absPt.X.ToString() + "\t" + absPt.Y.ToString()+"\n"+
							"#displayName\n"+"#"+this.GetDisplayTitle()+"\n"+
							"#relativeX\n"+"#"+absPt.X.ToString()+"\n"+"#relativeY\n"+"#"+absPt.Y.ToString()+"\n" +
							"#numOfEventOutputs\n"+"#"+(this.outputCounter-1).ToString()+"\n"+ "#preferredWidth\n"+"#"+this.preferredWidth.ToString()+"\n"+
							"#preferredHeight\n"+"#"+this.preferredHeight.ToString()+"\n"+
							ActionItemSaveString()+EventSaveString()+"#End\n"+"#EndFrameIconComponent\n";

			return s;

		}

        /// <summary>
        /// StorageId is the frame's lookup index + 1, so lookup 0 becomes id 1; a
        /// NextExecutionElementStorageId of 0 is treated as unconnected in
        /// EventSaveToUnifiedFormat. Action items are written before events because the timer
        /// handling reads ee.EntryResponse.
        /// </summary>
        public override Zalrevel.ScenarioFileLib.ExecutionElementType ToUnifiedFormat(Dictionary<String, uint> frameLookUp, 
                                                                                     Dictionary<int, MyCanvas> eventLookUp,
                                                                                     HashSet<uint> storageIdInUse)
        {
            ExecutionElementType ee = new ExecutionElementType();

            ee.StorageId = frameLookUp[nativeID] + 1;

            ee.DisplayName = Unified.getTranslatableString(GetDisplayTitle());

            ActionItemSaveToUnifiedFormat(ee);
            EventSaveToUnifiedFormat(ee, frameLookUp, storageIdInUse);
            Unified.addFrameLocation(ee.StorageId, Location);

            return ee;
        }

        /// <summary>
        /// The first entry of actionList is skipped; SetDisplayTitle shows that index 0 holds the
        /// frame title item. Each remaining item becomes a temporary ScenarioElement: it is
        /// unpacked from its attributes, written into the response group and disposed. An empty
        /// list leaves EntryResponse untouched.
        /// </summary>
        private void ActionItemSaveToUnifiedFormat(ExecutionElementType ee)
        {
            if (this.actionList.Count == 0)
            {
                return;
            }

		    ResponseGroupType rg = new ResponseGroupType();
            bool firstTimeCounter = true;

		    foreach(ActionListObject alo in this.actionList)
		    {
                if(!firstTimeCounter)
		        {
                    ScenarioElement se = ScenEdit.getScenarioElement(alo.Name);
                    se.UnPackAttributes(alo.Attributes);

                    se.writeToUnifiedFormat(rg);

                    se.Dispose();
                }
                firstTimeCounter = false;
		    }

		    ee.EntryResponse = rg;
        }

        /// <summary>
        /// First pass: every output with text becomes a condition in cl, with its comment as a
        /// response, Transition set to Timeout and its target id taken from the connection. Second
        /// pass: connected conditions move into ee.Conditions, and uncommented ones that share a
        /// target are merged into an OR chain.
        /// </summary>
        private void EventSaveToUnifiedFormat(ExecutionElementType ee, 
                                              Dictionary<String, uint> frameLookUp,
                                              HashSet<uint> storageIdInUse)
        {
            if (this.outputEvents.Count == 0)
            {
                return;
            }

            ConditionsType cl = new ConditionsType();

            foreach (MyCanvas output in this.outputEvents)
            {
                if (output.OutputText != null)
                {
                    ScenarioElement se = ScenEdit.getScenarioElement(output.OutputType);                    
                    se.UnPackAttributes(output.OutputAttr);

                    IConditionType ict = se.writeToUnifiedFormat(cl);

	                // A timeout on the CPR, compressions, ventilations or pacing timer also writes
	                // a timer response on frame entry that sets the timer to 0 and starts it.
	                var timeoutCondition = ict as TimeoutConditionType;
	                if (timeoutCondition != null)
	                {
	                    if (timeoutCondition.IsValidTimerId)
	                    {
	                        if (timeoutCondition.TimerId == Unified.CPR_TIMER ||
	                            timeoutCondition.TimerId == Unified.COMPRESSIONS_TIMER ||
	                            timeoutCondition.TimerId == Unified.VENTILATIONS_TIMER ||
	                            timeoutCondition.TimerId == Unified.PACING_TIMER)
	                        {
                                TimerVariableResponseType timerResp = Unified.getTimerVariableResponse(ee.EntryResponse);
	                            timerResp.Id = timeoutCondition.TimerId;
	                            timerResp.NewSecondsValue = 0;
                                timerResp.RunningStatus = Enumerations.TimerStatusEnum.START;
	                        }
	                    }
	                }

                    if (ict != null)
                    {
                        if (output.Comment != null && output.Comment != string.Empty)
                        {
                            ScenarioElement cmnt = ScenEdit.getScenarioElement("DebriefCommentAction");
                            cmnt.UnPackAttributes(output.Comment);
                            ResponseGroupType rg = new ResponseGroupType();
                            cmnt.writeToUnifiedFormat(rg);
                            ict.Response = rg;
                            cmnt.Dispose();
                        }
                        ict.Transition = Enumerations.TransitionEnum.Timeout;

                        // An output has at most one outgoing connection (checkConnectionRules
                        // refuses a second one), so the first match with this frame as source and
                        // this canvas's field as StartArea is the target. Without a match the id
                        // stays 0.
                        foreach (Connection c in MainApp.theConnections)
                        {
                            if (c.sourceComponent.nativeID == this.nativeID && c.StartArea == output.outputField)
                            {
                                ict.NextExecutionElementStorageId = frameLookUp[c.destComponent.nativeID] + 1;
                                break;
                            }
                        }

                        Unified.addRelevantViewItem(ict);
                    }
                    se.Dispose();
                }
            }

            if (cl.ConditionCol.Count > 0)
            {
                ee.Conditions = new ConditionsType();

                Dictionary<uint, List<AnyConditionType>> orDict = new Dictionary<uint, List<AnyConditionType>>();

                foreach (AnyConditionType act in cl.ConditionCol)
                {
                    IConditionType ict = Unified.ConditionType(act);
                    bool hasComment = ict.Response != null && ict.Response.Responses != null &&
                                      ict.Response.Responses.CommentResponses != null &&
                                      ict.Response.Responses.CommentResponses.CommentResponseCol.Count > 0;

                    // Conditions without a target are left out of ee.Conditions, though they stay
                    // in cl; only connected ids are reported in storageIdInUse.
                    if (ict.NextExecutionElementStorageId != 0)
                    {
                        storageIdInUse.Add(ict.NextExecutionElementStorageId);

                        // Conditions that carry a comment response are added on their own so each
                        // keeps its response; the rest are grouped by target id.
                        if (!hasComment)
                        {
                            uint nextExeId = Unified.ConditionType(act).NextExecutionElementStorageId;
                            if (!orDict.ContainsKey(nextExeId))
                            {
                                orDict.Add(nextExeId, new List<AnyConditionType>());
                            }

                            orDict[nextExeId].Add(act);
                        }
                        else if (ict.NextExecutionElementStorageId != 0)
                        {
                            ee.Conditions.ConditionCol.Add(act);
                        }
                    }
                }

                // Builds a right-leaning OR tree per target. For [A, B, C]: A becomes last; B
                // creates root Or(Left A) and becomes last; C adds Or(Left B) as the right term
                // and becomes last; the final RightTerm is C. That gives Or(A, Or(B, C)), and
                // every Or node carries the target id. A lone condition is added as it is.
                foreach (uint id in orDict.Keys)
                {
                    List<AnyConditionType> conList = orDict[id];
                    AnyConditionType rootOr = null;
                    AnyConditionType last = null;
                    foreach (AnyConditionType test in conList)
                    {
                        if (last == null)
                        {
                            last = test;
                            continue;
                        }

                        if (rootOr == null)
                        {
                            rootOr = new AnyConditionType();
                            rootOr.OrCondition = new OrConditionType();
                            ee.Conditions.ConditionCol.Add(rootOr);
                        }
                        else
                        {
                            rootOr.OrCondition.RightTerm = new AnyConditionType();
                            rootOr.OrCondition.RightTerm.OrCondition = new OrConditionType();
                            rootOr = rootOr.OrCondition.RightTerm;
                        }

                        rootOr.OrCondition.NextExecutionElementStorageId = id;
                        rootOr.OrCondition.LeftTerm = last;
                        last = test;
                    }

                    if (rootOr == null)
                    {
                        ee.Conditions.ConditionCol.Add(last);
                    }
                    else
                    {
                        rootOr.OrCondition.RightTerm = last;
                    }
                }

                // Conditions stays null when no output was connected.
                if (ee.Conditions.ConditionCol.Count == 0)
                {
                    ee.Conditions = null;
                }
            }
        }

        /// <summary>
        /// Writes one block for each output with text. The tag number is outputField - 1, so field
        /// 3 gives "#Output2", which loads back into outputEvents[1]. A non-blank comment selects
        /// the longer tag with a third value line.
        /// </summary>
        private string EventSaveString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (MyCanvas output in this.outputEvents) 
			{
                if (output.OutputText != null) 
				{
					if (output.Comment == null || output.Comment.Trim() == "") 
					{
						sb.Append("#Output");
						sb.Append(output.outputField-1);
						sb.Append("\n#");
						sb.Append(output.OutputType);
						sb.Append("\n#");
						sb.Append(output.OutputAttr);
						sb.Append("\n");
					} 
					else 
					{
						sb.Append("#OutputWithComment");
						sb.Append(output.outputField-1);
						sb.Append("\n#");
						sb.Append(output.OutputType);
						sb.Append("\n#");
						sb.Append(output.OutputAttr);
						sb.Append("\n#");
						sb.Append(output.Comment);
						sb.Append("\n");			
					}
				}
			}
            return sb.ToString();
		}

        /// <summary>
        /// Consumes exactly two tokens, type then attributes, even when the type is unknown or n is
        /// beyond the current canvas count; in those cases nothing is stored. n is 1-based into
        /// outputEvents.
        /// </summary>
        private void LoadEvent(SupportClass.Tokenizer st, int n)
        {
            ScenarioElement se;
            String s = st.NextToken();
            String type = StripCommentChar(s);
            s = st.NextToken();
            String attr = StripCommentChar(s);

            se = ScenEdit.getScenarioElement(type);

            if(se != null)
            {
                se.UnPackAttributes(attr);
				
                if (outputEvents.Count >= n)
				{
					MyCanvas mc = (MyCanvas)outputEvents.ToArray()[n - 1];
					mc.OutputAttr = attr;
					mc.OutputType = type;
					mc.OutputText = se.getIdentification();
					mc.OutputCode = se.getAssociatedCode();
					se.Dispose();
				}
            }
        }

		/// <summary>
		/// Consumes three tokens (type, attributes, comment). The raw comment attributes are stored
		/// on the canvas, and a DebriefCommentAction element unpacked from them supplies
		/// CommentOutputText.
		/// </summary>
		private void LoadEventWithComment(SupportClass.Tokenizer st, int n)
		{
			String comment = null;

			ScenarioElement se;
			ScenarioElement cmnt = null;
            String s = st.NextToken();
            String type = StripCommentChar(s);
			s = st.NextToken();
			String attr = StripCommentChar(s);
			s = st.NextToken();
			comment = StripCommentChar(s);


				cmnt = ScenEdit.getScenarioElement("DebriefCommentAction");
				
				if(cmnt != null)
				{
					cmnt.UnPackAttributes(comment);
				}
			

            se = ScenEdit.getScenarioElement(type);

            if(se != null)
            {
                se.UnPackAttributes(attr);
				
				if (outputEvents.Count >= n)
				{
                    MyCanvas mc = (MyCanvas)outputEvents.ToArray()[n - 1];

                    mc.OutputAttr=attr;
					mc.OutputType=type;
					mc.OutputText = se.getIdentification();
					mc.OutputCode = se.getAssociatedCode();
					mc.Comment = comment;

					if(comment!=null && cmnt!=null)
						mc.CommentOutputText = cmnt.getAssociatedCode();

					se.Dispose();
				}
            }
        }
		
		/// <summary>
		/// Only meaningful on the start frame, because additionalInfo is null on all other frames.
		/// </summary>
		internal void UpdateInfoView()
		{
			this.additionalInfo.RefreshView();
			this.additionalInfo.Invalidate();
		}

		#endregion Scenario and DocV3 Save and load

		#region Request communication

		/// <summary>
		/// Applies the result of an element dialog. A DebriefCommentAction becomes the comment of
		/// the destination canvas; any other element replaces its event. Undo entries take the
		/// previous values from the Params.LAST_DIALOG_SHOWN_* fields, and the comment entries use
		/// selectedOutput's field, so selectedOutput has to be the destination canvas. The base
		/// handler runs in every non-null case.
		/// </summary>
		public override void onRequestFinished(ScenarioElement se, Object destination, bool addToUndoRedo)
		{
			if(se == null)
				return;

			if (destination is MyCanvas)
				{
					if (se.Name.Equals("DebriefCommentAction"))
					{
						if (addToUndoRedo)
						{
							if(((MyCanvas)destination).Comment == null)
							{
								MainApp.undoRedoManager.AddedComment(nativeID,
									selectedOutput.outputField, se.getAttributes(), se.getAssociatedCode());
							}
							else
							{
								MainApp.undoRedoManager.ChangedComment(nativeID,
									selectedOutput.outputField, Params.LAST_DIALOG_SHOWN_ATTRIBUTES,
									Params.LAST_DIALOG_SHOWN_CODE, se.getAttributes(), se.getAssociatedCode());
							}
						}

						((MyCanvas)destination).Comment = se.getAttributes();
						((MyCanvas)destination).CommentOutputText = se.getAssociatedCode();
					}
					else
					{
						if (addToUndoRedo)
						{
							MainApp.undoRedoManager.ChangedEvent(se.Name, Params.LAST_DIALOG_SHOWN_TYPE,
								nativeID, ((MyCanvas)destination).outputField,
								 Params.LAST_DIALOG_SHOWN_ATTRIBUTES, Params.LAST_DIALOG_SHOWN_CODE,
								  Params.LAST_DIALOG_SHOWN_ID, se.getAttributes(), se.getAssociatedCode(), se.getIdentification());
						}
						
						SetEventData((MyCanvas)destination, se.Name, se.getIdentification(), se.getAssociatedCode(), se.getAttributes());
					}
				}
            

            base.onRequestFinished(se, destination, addToUndoRedo);
		}
		/// <summary>
		/// Stores the four event fields on the canvas and repaints it.
		/// </summary>
		private void SetEventData(MyCanvas eventOutput, String compType, String id, String code, String attr)
		{
			eventOutput.OutputType = compType;
			eventOutput.OutputText = id;
			eventOutput.OutputCode = code;
			eventOutput.OutputAttr = attr;

			this.RestoreText(eventOutput);
		}

		/// <summary>
		/// Returns "" unless the selected output already holds an event of compType, so an editor
		/// opened for a different type starts empty.
		/// </summary>
		public String GetAttributesOfSelectedEvent(String compType)
		{
			String attrs = "";
			if((selectedOutput != null) && (selectedOutput.OutputType != null) && (selectedOutput.OutputType.Equals(compType)))
			{
				attrs = selectedOutput.OutputAttr;
			}
			return attrs;
		}

		#endregion Request communication

		#region General GUI

		/// <summary>
		/// Output canvases are realigned to the new width before the base class resizes the rest.
		/// </summary>
		protected override void ResizeThisComponent()
        {
			this.alignOutputEvents();
            
            base.ResizeThisComponent();
        }
		
		/// <summary>
		/// Stores the width in preferredWidth, so a later CalculateBoxSize keeps it;
		/// preferredHeight is not changed here.
		/// </summary>
		public void setSize( Size newSize )
		{
			this.Width = newSize.Width;
			this.Height = newSize.Height;
			this.preferredWidth = newSize.Width;
			this.alignOutputEvents();
			this.Invalidate(true);
		}

		#region Drawing
		/// <summary>
		/// Splits the inner width evenly with integer division and makes each box one pixel wider,
		/// so neighbouring borders overlap. With an inner width of 280 and 3 outputs, outEW is 93:
		/// boxes start at offsetX + 0, 93 and 186, each 94 wide, and 1 pixel at the right stays
		/// unused. removeSelectedOutput keeps at least three canvases, so the divisor is nonzero.
		/// </summary>
		protected void alignOutputEvents()
		{
			int nrOfOutputEvents = outputEvents.Count;
			int actualWidth = this.Size.Width-2*offsetX;
			int secondBoxHeight = (int)(pref2Height*FormScalingHeight( actions ));
			int outEW, posX;
			
			outEW = actualWidth / nrOfOutputEvents;

			// Each box's top edge sits one offsetY plus the box height above the client bottom.
			int posY = this.ClientRectangle.Bottom - offsetY - secondBoxHeight;

			//... from this position begin drawing the boxes from left to write...
			int stepCount = 0;
			
			for(int i=0; i<nrOfOutputEvents; i++)
			{
				posX = stepCount*outEW;
				((MyCanvas)outputEvents[i]).Bounds = new Rectangle(offsetX+posX, posY, outEW+1, secondBoxHeight);
				stepCount++;
			}

			this.Update();
		}

		/// <summary>
		/// The action area needs one line per item plus 37 px of title, with at least one line; 4
		/// items of 13 px give 89. The height is recomputed only while no loaded or resized height
		/// exists (loadedPreferredHeight UNDEFINED) and either preferredHeight is unset or the list
		/// outgrew maxPref1Height. Otherwise the stored height is kept and the action list gets
		/// whatever height remains.
		/// </summary>
		protected override void CalculateBoxSize()
		{						
			int titleHeight = 37; //Pixels
			int itemsHeight = actions.Font.Height;//Pixels
			int nrItems = actions.Items.Count;
			
			if(nrItems == 0)
				nrItems = 1;

			int requestedBoxHeight = nrItems*itemsHeight+titleHeight;

			int pref1BoxHeight,pref2BoxHeight;
			pref2BoxHeight = (int)(pref2Height*FormScalingHeight( actions ));
			pref1BoxHeight = requestedBoxHeight;

			int infoWindowsHeight = 0;

			if(displayAdditionalInfo)
				infoWindowsHeight = additionalInfo.Height;
				
			if( (requestedBoxHeight > maxPref1Height || preferredHeight == UNDEFINED) && loadedPreferredHeight == UNDEFINED )
			{
				this.maxPref1Height = requestedBoxHeight;
                // Three offsetY gaps separate the action area, the output row and the edges; the
                // info box height is added for the start frame.
                this.preferredHeight = 3*offsetY + requestedBoxHeight+pref2BoxHeight;
                this.preferredHeight = this.preferredHeight + infoWindowsHeight;
			}
			else
			{
				if( requestedBoxHeight > maxPref1Height )
				{
					this.maxPref1Height = requestedBoxHeight;
				}
			}

			this.Size = new Size(preferredWidth, preferredHeight);
			
			int actualWidth = preferredWidth - 2 * offsetX;
			int actualHeight = preferredHeight - 3 * offsetY - pref2BoxHeight-infoWindowsHeight;
			
			// There are now two panels that must be redrawn,
			// one with the name,
			// and one with the list of actions

			if(displayAdditionalInfo)
			{
				additionalInfo.Bounds = new Rectangle( offsetX, offsetY, actualWidth, additionalInfo.Height );
			}
			actions.Bounds = new Rectangle( offsetX, infoWindowsHeight+offsetY, actualWidth, actualHeight );
			alignOutputEvents();

			this.Invalidate(true);

			this.Update();
		}
		/// <summary>
		/// Draws in containing-panel coordinates by adding this frame's Location. The arrowhead is
		/// two 10 px strokes at ±25° to the line, placed one third of the line's length back from
		/// the end. For a line straight to the right, phiPos is about π/2, so the tip moves left by
		/// length/3 and the strokes end about 9 px left of it and 4 px above and below.
		/// </summary>
		public void drawLineInParentPanel(
			Pen thePen,
			Graphics g,
			Point start,
			Point end)
		{
			// Control location on the containing panel, not the local one.
			int LocationLeft = this.Location.X;
			int LocationTop  = this.Location.Y;
			int x1 = start.X + LocationLeft, y1 = start.Y + LocationTop,
				x2 = end.X   + LocationLeft, y2 = end.Y   + LocationTop;

			// The end segments should be ten pixels long.
			// The should make an angle of 25-degrees away from the main line.
			double ten = 10.0, angle = 25.0, phiPos;

			// Calculate the angle that the main line makes with the x-axis,
			// but beware the zero-divisor.
			if ((y2-y1) == 0)
			{
				// With dy = 0, Atan(dx/dy) cannot be evaluated; ±1.5707 (about π/2) stands in for
				// a horizontal line.
				if (x2<x1)
					phiPos = -1.5707;
				else
					phiPos = 1.5707;
			}
			else
				phiPos = Math.Atan(((double)x2-(double)x1)/((double)y2-y1));

			// Calculate the angles for the two new lines.
			double theta1 = phiPos+(((double)angle*Math.PI)/180.0);
			double theta2 = phiPos-(((double)angle*Math.PI)/180.0);

			// Calculate the number of pixels that they should span.
			// (the x in the sinus and cosines)
			int x1p = (int)((double)ten*Math.Sin(theta1));
			int x2p = (int)((double)ten*Math.Cos(theta1));
			int y1p = (int)((double)ten*Math.Sin(theta2));
			int y2p = (int)((double)ten*Math.Cos(theta2));
	
			// Calculate the lenght of the main line.
			double myRoot = Math.Sqrt( Math.Pow( ((double)x2-(double)x1) , 2 )
				 + Math.Pow( ((double)y2-(double)y1) , 2 ) );
			// Calculate the lenght of the lower segments, they will be a third
			// of the main line,
			int thirdLength1 = (int)((double)(myRoot/3.0)*Math.Sin(phiPos))	;
			int thirdLength2 = (int)((double)(myRoot/3.0)*Math.Cos(phiPos))	;
			// and check for the direction the line has (the arrow end should be omitted
			// so that it extends into the box).
			// If directed down and to the right.
			if (x2>x1 && y2>y1)
			{
				x2 = x2-thirdLength1;
				y2 = y2-thirdLength2;
				g.DrawLine(thePen, x2-x1p, y2-x2p, x2, y2);
				g.DrawLine(thePen, x2-y1p, y2-y2p, x2, y2);
			}
			else if (x2==x1 && y2<y1)
			{
				x2 = x2+thirdLength1;
				y2 = y2+thirdLength2;
				g.DrawLine(thePen, x2+x1p, y2+x2p, x2, y2);
				g.DrawLine(thePen, x2+y1p, y2+y2p, x2, y2);
			}
			else if ((x2<x1 && y2>y1)
					|| (x2==x1 || y2==y1))
			{
				x2 = x2-thirdLength1;
				y2 = y2-thirdLength2;
				g.DrawLine(thePen, x2-x1p, y2-x2p, x2, y2);
				g.DrawLine(thePen, x2-y1p, y2-y2p, x2, y2);
			}
			else
			{
				x2 = x2+thirdLength1;
				y2 = y2+thirdLength2;
				g.DrawLine(thePen, x2+x1p, y2+x2p, x2, y2);
				g.DrawLine(thePen, x2+y1p, y2+y2p, x2, y2);
			}
			// Everything done, so draw the main line.
			g.DrawLine(thePen, start.X+LocationLeft, start.Y+LocationTop, end.X+LocationLeft, end.Y+LocationTop);
		}

		#endregion Drawing

        /// <summary>
        /// Records the resize for undo and stores the new height as both preferred and loaded
        /// height, so CalculateBoxSize stops auto-sizing this frame.
        /// </summary>
        protected override void OnResizeDone(Size previousSize, Size newSize)
        {
            MainApp.undoRedoManager.ChangedFrameSize(nativeID, previousSize, newSize);
            preferredHeight = this.Height;
            loadedPreferredHeight = this.Height;
            preferredWidth = this.Width;

            base.OnResizeDone(previousSize, newSize);
        }

		#region Frame stuff calls
			/// <summary>
			/// Returns 2 when an action item was deleted, 4 when the selected output event was
			/// cleared, 1 when the frame itself was removed, and 0 when nothing was done. The frame
			/// is removed only if nothing inside it matched and it is selected.
			/// </summary>
			public int deleteTheSelectedFrameItem()
			{
				int deleteResult = 0;

				bool foundItemInFrame = false;
				bool foundItemInCanvases = false;

				if(this.selectedItem == this.actions)
				{
					
                    if(actions_DeleteCurrentItem()) //Even if the first item was deleted nothing to save...
                    {
                        foundItemInFrame = true;
                        this.MainApp.setGUIState( ScenEdit.userState.NONE );
                        this.doubleClickTimer_output.Enabled = false;
						deleteResult = 2;
                    } 
				}

				foreach(object o in this.outputEvents)
				{
					bool canvasIsEmpty = false;
					if(this.selectedItem == o)
					{
						// canvasIsEmpty is set true only when the selected canvas holds non-blank
						// text; only then is its event recorded into the open undo composite and
						// cleared.
						if((o is MyCanvas) && (((MyCanvas)o).OutputText != null && !((MyCanvas)o).OutputText.Equals("")))
						{
							canvasIsEmpty = true;
						}
						if(canvasIsEmpty == true)
						{
							this.MainApp.undoRedoManager.addEventToComposite(this.nativeID, ((MyCanvas)o));
							((MyCanvas)o).OutputAttr = null;
							((MyCanvas)o).OutputText = null;
							((MyCanvas)o).OutputCode = null;
							((MyCanvas)o).OutputType = null;
							RestoreText((MyCanvas)o);
							foundItemInCanvases = true;	// Deletion of information is handled by the return code.
                            this.doubleClickTimer_input.Enabled = false;
                            // If the helper was showing a click on an input, it goes back to the
                            // mouse-over state; otherwise it goes back to NONE.
                            if (this.currentHelperState == helperState.INPUTMOUSECLICKED)
                                this.currentHelperState = helperState.INPUTMOUSEOVER;
                            else
                                this.currentHelperState = helperState.NONE;
                            MainApp.setGUIState( ScenEdit.userState.NONE );
							deleteResult = 4;
						}
					}
				}
			
        if(foundItemInFrame == false && foundItemInCanvases == false)
                if (this.isSelected == true)
				{
					if(this.FrameIconComponent_DeleteCurrentItem() == true)
					{
						deleteResult = 1;
					}
				}
				return deleteResult;
			}
			public void RestoreText(MyCanvas mc)
			{
				mc.Invalidate(true);
			}
			public void incOutputCounter()
			{
				outputCounter++;
			}
			public void decOutputCounter()
			{
				outputCounter--;
			}
			public int getOutputCounter()
			{
				return outputCounter;
			}
			/// <summary>
			/// MainApp has to accept the new name mapping first; then the first action item, which
			/// shows the frame title, takes the new title. If the mapping is refused, false is
			/// returned and nothing changes.
			/// </summary>
			public override Boolean SetDisplayTitle( String _title )
			{
                if (MainApp.mapFrameName(GetDisplayTitle(), _title, nativeID))
                {

                    ActionListObject alo = this.getActionListObjectFromIndex(0);
                    if (alo != null)
                        alo.Identification = _title;
                    return true;
                }
                return false;
			}

			/// <summary>
			/// Appends a canvas at the right, wires its handlers, marks the file changed and
			/// resizes. Undo recording is left to the caller (OnPopupAdd).
			/// </summary>
			public void addOutput()
			{
				MyCanvas mc = new MyCanvas( this );
				outputEvents.Add(mc);

				this.Controls.Add( mc );

				this.InitOutputEventHandlers( mc );

				ScenEdit.setFileChanged();

				CalculateBoxSize();
				MainApp.Invalidate(true);
			}

			/// <summary>
			/// Part numbers start at 2, so part n goes to index n - 2. Existing canvases and source
			/// connections numbered at or above the slot move up first. Inserting part 3 turns 3
			/// and 4 into 4 and 5, then puts the new canvas at index 1.
			/// </summary>
			public void insertOutputField( int _outputField )
			{
				int _outputFieldIndex = _outputField - 2;
				MyCanvas mc = new MyCanvas( this );
				this.InitOutputEventHandlers( mc );
				updateOutputFieldsInserted(_outputField);
				updateConnectionsOutputInserted(_outputField);
				mc.outputField = _outputField;
				outputEvents.Insert(_outputFieldIndex, mc);
				this.Controls.Add( mc );
				CalculateBoxSize();
				MainApp.Invalidate(true);
			}

			/// <summary>
			/// Refuses below four outputs so the three default ones always stay. It removes the
			/// selected canvas, or the last one if none is selected. Its output, event and
			/// connection are recorded in one undo composite. The connection is deleted before
			/// higher StartArea and outputField numbers are shifted down.
			/// </summary>
			public Boolean removeSelectedOutput()
			{
				if(outputEvents.Count < 4)
					return false;

				MainApp.undoRedoManager.startComposite();

				MyCanvas _tmp;
				if(selectedOutput != null)
					_tmp = selectedOutput;
				else
					_tmp = (MyCanvas)outputEvents[outputEvents.Count-1];

				MainApp.undoRedoManager.addOutputToComposite(this.nativeID, _tmp);
				if(_tmp.OutputType != null && _tmp.OutputType != "")
					MainApp.undoRedoManager.addEventToComposite(this.nativeID, _tmp);
				Connection c = this.getConnectionFromOutput(_tmp);
				if(c != null)
				{
					c.select();
					MainApp.removeSelectedConnection();
				}
				this.Controls.Remove(_tmp);
				outputEvents.Remove(_tmp);
				decOutputCounter();
				CalculateBoxSize();
				updateConnectionsOutputRemoved(_tmp.outputField);
				updateOutputFieldsRemoved(_tmp.outputField);
				selectedOutput = null;
				removeOutput = true;
				ScenEdit.setFileChanged();
                MainApp.Invalidate(true);

				MainApp.undoRedoManager.finishComposite();

				return true;
			}
			/// <summary>
			/// Closes the gap after removing part removedField; part 5 becomes 4 when part 3 is
			/// removed.
			/// </summary>
			public void updateOutputFieldsRemoved(int removedField)
			{
				foreach(MyCanvas tmpMC in outputEvents)
				{
					if(tmpMC.outputField > removedField)
						tmpMC.outputField--;
				}
			}
			/// <summary>
			/// Uses &gt;= so the canvas that held insertedField also moves up and frees the slot.
			/// </summary>
			private void updateOutputFieldsInserted(int insertedField)
			{
				foreach(MyCanvas tmpMC in outputEvents)
				{
					if(tmpMC.outputField >= insertedField)
						tmpMC.outputField++;
				}
			}
			private  void setOutputComment(MyCanvas output)
			{
				MainApp.OnCommentAdd(output, this);
			}

			public void unselectOutput()
			{
				selectedItem = null;
			}

			/// <summary>
			/// Bottom-centre of the canvas in frame-local coordinates; connection drags from an
			/// output start here.
			/// </summary>
			private System.Drawing.Point getCanvasPosition(MyCanvas output)
			{
				int x=-1;
				int y=-1;

				Rectangle r = output.Bounds;
				x = r.X + r.Width/2;
				y = r.Y + r.Height;

				return new System.Drawing.Point(x,y);
			}
			
			/// <summary>
			/// Parts 1 and below never match, since the action list is not a canvas.
			/// </summary>
			public MyCanvas getCanvasFromPartNum(int fieldNum)
			{
				if( fieldNum > 1)
				{
					foreach(MyCanvas tmpMC in outputEvents)
					{
						if(tmpMC.outputField == fieldNum)
						{
							return tmpMC;
						}
					}
				}
				return null;
			}

			// Identify the connections.

			public Connection getConnectionFromOutput( MyCanvas _mc )
			{
				ArrayList al = MainApp.getAllSrcConnections(this);
				if(al != null)
				{
					foreach(Connection c in al)
					{
						if(c.StartArea == _mc.outputField || c.EndArea == _mc.outputField)
							return(c);
					}
				}
				return(null);
			}

			#region Check grades used

			/// <summary>
			/// Comment attributes are ';'-separated; the first three tokens are element text,
			/// attributes and grade type. Entries with grade type "-2" do not count. The action
			/// list is checked by the base class.
			/// </summary>
			public override Boolean IsGradeInUseInFrame( String _grade )
			{
				foreach(MyCanvas mc in this.outputEvents)
				{
					if(mc.Comment != null && mc.Comment.Equals(String.Empty) == false)
					{
						SupportClass.Tokenizer t = new SupportClass.Tokenizer(mc.Comment, ";");
						if(t.Count>=3)
						{
							String elementTxt = t.NextToken();
							String attribs = t.NextToken();
							String gradeType = t.NextToken();
							
							if(gradeType.Equals("-2") == false)
								if(elementTxt.Equals(_grade))
									return true;
						}
					}
				}
				return base.IsGradeInUseInFrame( _grade );
			}

			/// <summary>
			/// Grades from the output comments come first; base grades are appended without
			/// duplicates.
			/// </summary>
			public override StringCollection GetUsedGrades()
			{
				StringCollection usedGrades = new StringCollection();

				foreach(MyCanvas mc in this.outputEvents)
				{
					if(mc.Comment != null && mc.Comment.Equals(String.Empty) == false)
					{
						SupportClass.Tokenizer t = new SupportClass.Tokenizer(mc.Comment, ";");
						if(t.Count>=3)
						{
							String elementTxt = t.NextToken();
							String attribs = t.NextToken();
							String gradeType = t.NextToken();

							if(gradeType.Equals("-2") == false)
								usedGrades.Add(elementTxt);
						}
					}
				}

				StringCollection baseUsedGrades = base.GetUsedGrades();

				foreach(string s in baseUsedGrades)
				{
					if(!usedGrades.Contains(s))
						usedGrades.Add(s);
				}

				return usedGrades;
			}
			#endregion Check grades used
			
			#region Check if scenario export is possible
			/// <summary>
			/// Any frame except the start frame is detached from all connections and removed from
			/// the panel; the start frame only beeps.
			/// </summary>
			private Boolean FrameIconComponent_DeleteCurrentItem()
			{
				if( !nativeID.Equals( Params.resNoTranslate( "INTERNALNAME_STARTFRAME" ) ) )
				{
					this.MainApp.removeAllConnections(this);
					this.Controls.Clear();
                    this.containingPanel.Controls.Remove(this);
					return true;
				}
				System.Console.WriteLine("Attempt to delete start frame!");
                this.MainApp.sendTheBeep();
				return false;
			}

			/// <summary>
			/// Uppercased first three letters of the type plus the attributes for the three listed
			/// event types, so "MiscActionEvent" gives "MIS" + attributes. Any other type gives
			/// "OTH" + OutputText. Outputs without a type or with blank text are skipped.
			/// </summary>
			public override System.Collections.ArrayList getUserEvents()
			{
				System.Collections.ArrayList allOutputs = new System.Collections.ArrayList();

                //"COM" - comment inputs - creates a scroll list.
                //"MED" - Medication inputs - drug , same - median that gives the scroll list.
                //"ABC" - ABC inputs- ABC chart(airway, breathing, circulation).
                //"OTH" - misc inputs , frame skip for example.

				foreach(MyCanvas mc in outputEvents)
				{
                    if (mc.OutputType != null)
                    {
                        if (mc.OutputText != null)
                        {
                            if (!mc.OutputText.Trim().Equals(""))
                            {
                                string _t = mc.OutputType.Substring(0, 3);

                                if (mc.OutputType.Equals("ABCActionEvent")
                                    || mc.OutputType.Equals("MiscActionEvent")
                                    || mc.OutputType.Equals("MedicationEvent"))
                                {
                                    allOutputs.Add(_t.ToUpper() + mc.OutputAttr);
                                }
                                else
                                {
                                    allOutputs.Add("OTH" + mc.OutputText);
                                }
                            }
                        }
                    }
				}
				return allOutputs;
			}
            //returns true if one or more of the defined event outputs has no connection.
            public bool IsAnyLinksMissing()
            {
                foreach (MyCanvas mc in this.outputEvents)
                {
                    if (mc.OutputType != null)
                    {
                        if (mc.OutputText != null)
                        {
                            if (!mc.OutputText.Trim().Equals(""))
                            {
                                if (mc.hasConnection == false)
                                    return true;
                            }
                        }
                    }
                }
                return false;
            }
			#endregion Check if scenario export is possible
		#endregion Frame stuff calls
		#endregion General GUI
            
            #region Local handling of input / output fields
            #region Finding and drawing connections
		    /// <summary>
		    /// Takes a frame-local point and returns 1 for the action list, the canvas's
		    /// outputField for an output, and UNDEFINED for anything else, including the info box.
		    /// </summary>
		    public int getPartFromXY(int x, int y)
		    {
                Control c = this.GetChildAtPoint(new System.Drawing.Point(x, y));

                if (c == this.actions)
                {
                    return 1;
                }
                else if (c is MyCanvas)
                {
                    return ((MyCanvas)c).outputField;
                }
                else
                    return UNDEFINED;
		    }

		/// <summary>
		/// Top-centre of the action list for the input part, bottom-centre for an output part, and
		/// (-1, -1) when the part does not exist.
		/// </summary>
		public System.Drawing.Point getPartPosition(int what)
		{
			int x=UNDEFINED;
			int y=UNDEFINED;

			if(what == 1)//Input Field
			{
				Rectangle r = this.actions.Bounds;
				x = r.X + r.Width/2;
				y = r.Y; 
			}
			if(what > 1)
			{
				foreach(MyCanvas tmpMC in outputEvents)
				{
					if(tmpMC.outputField == what)
					{
						Rectangle r = tmpMC.Bounds;
						x = r.X + r.Width/2;
						y = r.Y + r.Height;
						break;
					}
				}
			}

			return new Point(x,y);

		}

		/// <summary>
		/// Moves the mouse point from the sender's coordinates into panel coordinates by adding the
		/// frame location and the sender's bounds, then asks the panel which child lies there;
		/// anything but a frame gives null.
		/// </summary>
		private FrameIconComponent getDestinationComponent(object sender, System.Windows.Forms.MouseEventArgs me)
		{
			Control c = (System.Windows.Forms.Control) sender;
			Rectangle Bounds = c.Bounds;

			c = null;
			System.Drawing.Point pt = new Point(this.Location.X + Bounds.X + me.X,
											     this.Location.Y + Bounds.Y + me.Y);

			//Find the builtin component ...
            c = this.containingPanel.GetChildAtPoint(pt);

			if(c is FrameIconComponent )
			{
				return (FrameIconComponent) c;
			}
			else
				return null;
		}

		public MyCanvas getFrame0OutputConnectedToMe()
		{
			return(null);
		}

        public void updateConnectionsOutputRemoved(int removedField)
		{
			ArrayList al = MainApp.getAllSrcConnections(this);
			if(al != null)
			{
				foreach(Connection c in al)
				{
					if(c.StartArea > removedField)
						c.StartArea--;
				}
			}
		}
		private void updateConnectionsOutputInserted( int insertedField )
		{
			ArrayList al = MainApp.getAllSrcConnections(this);
			if(al != null)
			{
				foreach(Connection c in al)
				{
					if(c.StartArea >= insertedField)
						c.StartArea++;
				}
			}
		}

		/// <summary>
		/// Returns null rather than an empty list when owner has no connection starting at srcArea;
		/// callers test for null.
		/// </summary>
		public System.Collections.ArrayList GetConnectionsToFrameFromOutput(FrameIconComponent owner, int srcArea)
		{
			ArrayList all = MainApp.getAllSrcConnections(owner);
			System.Collections.ArrayList found = null;
			int temp = 0;
			if( all != null)
			{
				temp=all.Count;
				for (int i=0; i<temp; i++)
				{
					Connection dummy = (Connection)all[i];
					if (dummy.StartArea == srcArea)
					{
						if (found == null)
						{
							found = new System.Collections.ArrayList();
						}
						found.Add(dummy);
					}
				}
			}
			return (found);
		}

		/// <summary>
		/// Exactly one end must be the input field (the "visible" side) and the other an output.
		/// The output end must not have an outgoing connection yet. When connect is true the
		/// Connection runs from the output frame to the input frame, is recorded for undo and is
		/// drawn at once; when it is false this is only a hover test.
		/// </summary>
		private bool checkConnectionRules(FrameIconComponent targetFrame, int originArea, int targetArea, bool connect)
        //Visible Side (Input/Output), TrueIfInput
		{
			bool originVisible = false;
			bool targetVisible = false;

            if(originArea == inputField)
                originVisible = true;
            
            if(targetArea == inputField)
				targetVisible = true;

			//Connection on the same side is not allowed.
			if(originVisible == targetVisible)
			{
				if(connect==true)
				{
					MainApp.sendTheBeep();
				}
				return false;
			}

			FrameIconComponent VisibleSideFrame;
			FrameIconComponent INVVisibleSideFrame;

			//This is actually pretty simple.
			//Select the visible side and the opposite(the invisible) side
			int VisibleSideArea, INVVisibleSideArea;
			if(originVisible==true)
			{
				VisibleSideFrame = this;
				INVVisibleSideFrame = targetFrame;
				VisibleSideArea = originArea;
				INVVisibleSideArea = targetArea;
			}
			else
			{
				VisibleSideFrame = targetFrame;
				INVVisibleSideFrame = this;
				VisibleSideArea = targetArea;
				INVVisibleSideArea = originArea;
			}

			ArrayList outputVisibleSide = VisibleSideFrame.GetConnectionsToFrameFromOutput(VisibleSideFrame, VisibleSideArea);
						
			if(INVVisibleSideFrame.GetConnectionsToFrameFromOutput(INVVisibleSideFrame, INVVisibleSideArea)!=null)
			{
				// Only allowed to have ONE connection FROM each output.
				MainApp.sendTheBeep();
				return false;
			}

			if( connect == true )
			{
				Connection toAdd = new Connection(INVVisibleSideFrame, VisibleSideFrame, INVVisibleSideArea, VisibleSideArea, false);
				MainApp.addConnection(toAdd);
				MainApp.updateAllCanvasConnectionFlags();
				this.MainApp.undoRedoManager.AddedConnection(toAdd);
                // Add redo and undo events.
                toAdd.DrawTheLine(this.containingPanel.CreateGraphics());
            }
			return true;

		}

		/// <summary>
		/// Moves the mouse point into fi's local coordinates (this frame's location + sender bounds
		/// + mouse, minus fi's position) before asking which part lies under it. Dropping outside
		/// any part beeps.
		/// </summary>
		private bool ConnectFrames(FrameIconComponent fi, object sender, System.Windows.Forms.MouseEventArgs me)
		{
			Rectangle r = ((Control)sender).Bounds;

			int myPt = fi.getPartFromXY(this.Location.X + me.X - fi.Bounds.X + r.X, this.Location.Y + me.Y - fi.Bounds.Y + r.Y);

			if(myPt == UNDEFINED)
			{
				MainApp.sendTheBeep();
				return false;
			}

			return checkConnectionRules(fi, lineStartPart, myPt, true);

		}

		/// <summary>
		/// Same lookup as ConnectFrames but without beeping or connecting; used to highlight valid
		/// targets while dragging.
		/// </summary>
		private bool ConnectFramesTest(object sender, FrameIconComponent fi, System.Windows.Forms.MouseEventArgs me)
		{
			Rectangle r = ((Control)sender).Bounds;
			int myPt = fi.getPartFromXY(this.Location.X + me.X - fi.Bounds.X + r.X, this.Location.Y + me.Y - fi.Bounds.Y + r.Y);
			
			if(myPt == UNDEFINED)
			{
				return false;
			}

			return checkConnectionRules(fi, lineStartPart, myPt, false);
		}
		/// <summary>
		/// Rubber band: erases the previous line and draws a new one ending at the mouse in
		/// frame-local coordinates. Nothing happens when no drag started.
		/// </summary>
		private void connectThisComponent(
			System.Windows.Forms.Control sender,
			System.Windows.Forms.MouseEventArgs me)
		{
			if(lineStartPart != UNDEFINED)
			{
				// Start dragging.
				if (!lineEndPoint.IsEmpty)
					EraseTheLine(lineStartPoint, lineEndPoint);
				Rectangle Bounds = sender.Bounds;
				lineEndPoint = new Point(me.X + Bounds.X, me.Y + Bounds.Y);
				DrawTheLine(lineStartPoint, lineEndPoint);
			}
		}
		/// <summary>
		/// Erases by drawing the same geometry in the panel's background colour, so it also paints
		/// over whatever lay under the line until the next repaint.
		/// </summary>
		public void EraseTheLine(System.Drawing.Point startPt, System.Drawing.Point endPt)
		{

			Graphics gfx=this.containingPanel.CreateGraphics();
			System.Drawing.Pen aPen = new System.Drawing.Pen(this.containingPanel.BackColor,(float)1);
			this.drawLineInParentPanel(aPen, gfx, startPt, endPt);

			gfx.Dispose();
			aPen.Dispose();
		}
		
		public void DrawTheLine(System.Drawing.Point startPt, System.Drawing.Point endPt)
		{
			System.Drawing.Pen blueP = new System.Drawing.Pen(System.Drawing.Color.Blue,(float)1);
			Graphics gfx=this.containingPanel.CreateGraphics();
			this.drawLineInParentPanel(blueP, gfx, startPt, endPt);
			gfx.Dispose();
			blueP.Dispose();
		}

		#region Check if scenario export is possible
		/// <summary>
		/// Clears every output's flag; MainApp sets the flags again for the outputs that are
		/// connected.
		/// </summary>
		public void resetCanvasConnectionFlags()
		{
			foreach(Object o in outputEvents)
				((MyCanvas)o).hasConnection = false;
		}
		#endregion Check if scenario export is possible
            #endregion Finding and drawing connections
            #region Handling the events.
		    
		    /*
		     * The act of clicking on a canvas...
		     */
		protected void localEventsDoubleClicked( object sender, System.EventArgs e )
		{
			this.doConnectAnyWay = false;

			if( ((MyCanvas)sender).OutputType != null &&
				((MyCanvas)sender).OutputType != "" &&
				((MyCanvas)sender).OutputType != " ")
			{
				
				this.unselect();
				
				selectedOutput = (MyCanvas)sender;
				this.selectedItem = (MyCanvas)sender;
				this.pendingModComponent = ((MyCanvas)sender);

				this.Invalidate();
                
                this.MainApp.OnEventsDblClicked(sender, this);
            }
        }

		/// <summary>
		/// While the helper has armed clickWillBeDoubleClick, a single click is handled as a double
		/// click. In DrawState 4 a click also raises EventsClicked.
		/// </summary>
		protected void localEventsClicked( object sender, System.EventArgs e )
		{
			if(this.clickWillBeDoubleClick)
			{
				this.localEventsDoubleClicked( sender, e );
				return;
			}
			try
			{
				this.unselect();
				this.MainApp.unselectFrameIcons();
				this.selectedOutput = (MyCanvas)sender;
				this.selectedItem = (MyCanvas)sender;
				this.pendingModComponent = ((MyCanvas)sender);
				this.Invalidate();
				if( this.MainApp.DrawState == 4 )
				{
					if(this.EventsClicked != null)
					EventsClicked( this, new EventArgs(), ""  );
				}
			}
			catch(Exception ex)
			{
				ex.ToString();
			}
		}
		/// <summary>
		/// During a connection drag, the frame under the cursor is highlighted only if
		/// checkConnectionRules would accept it; otherwise all highlights are cleared.
		/// </summary>
		protected void localEventsMouseMove( object sender, System.Windows.Forms.MouseEventArgs me )
		{
            if (this.MainApp.DrawState == 3) //If in outsignalmode
            {
                if (this.lineStartPart != UNDEFINED)
                {
                    FrameIconComponent dest = this.getDestinationComponent(sender, me);

                    if (dest != null)
                    {
                        if (this.ConnectFramesTest(sender, dest, me) == true)
                        {
                            dest.select();
                            dest.DrawTheBorder(dest.CreateGraphics());
                        }
                        else
                            this.MainApp.unselectFrameIcons();
                    }
                    else
                        this.MainApp.unselectFrameIcons();
                }
            }

            this.connectThisComponent((System.Windows.Forms.Control)sender, me);
        }
		/// <summary>
		/// Ends a drag from an output. Dropping on a frame tries to connect. Dropping on empty
		/// panel from an unconnected output opens StateTransition to pick a target frame by title;
		/// an output that already has a connection beeps instead. A drag started by the
		/// auto-connect timer returns MainApp to DrawState 1.
		/// </summary>
		protected void localEventsMouseUp( object sender, System.Windows.Forms.MouseEventArgs me )
		{
			this.doConnectAnyWay = false;

			if( this.MainApp.DrawState == 3 ) //If in outsignalmode
			{
				if( this.lineStartPart != UNDEFINED)
				{
					// Erase the last dragged line.
					this.EraseTheLine(this.lineStartPoint, this.lineEndPoint);
					FrameIconComponent dest = this.getDestinationComponent(sender, me);

					if(dest != null)
					{
						ConnectFrames( dest, sender, me);
						dest.unselect();
						ScenEdit.setFileChanged();
					}
					else
					{
                        //Dont pop up the question box if the event is already connected to something...
                        if (lineStartPart != inputField)
                        {
                            if (((MyCanvas)sender).hasConnection == false)
                            {
                                StateTransition stSelector = new StateTransition(this, this.containingPanel);
                                stSelector.ShowDialog();

                                if (stSelector.DialogResult == DialogResult.OK)
                                {
                                    int idx = stSelector.selectFrameBox.SelectedIndex;
                                    FrameIconComponent newFrame = null;
                                    if (idx != -1)
                                        newFrame = stSelector.getFrameFromTitle(stSelector.selectFrameBox.Items[idx].ToString());

                                    if ((idx != -1) && (newFrame != null))
                                    {
                                        Connection conn = new Connection(this, newFrame, lineStartPart, inputField, true);
                                        this.MainApp.addConnection(conn);
                                        MainApp.updateAllCanvasConnectionFlags();
                                        this.MainApp.undoRedoManager.AddedConnection(conn);
                                        ScenEdit.setFileChanged();
                                    }
                                }
                                else if (stSelector.DialogResult == DialogResult.Cancel)
                                {
                                    MainApp.updateAllCanvasConnectionFlags();
                                }
                                stSelector.Dispose();
                            }
                            else
                            {
                                this.MainApp.sendTheBeep();
                            }
                        }//no new frame
					}

					this.lineStartPart = UNDEFINED;
				}
				if(this.autoConnectActive)
				{
					this.MainApp.DrawState = 1;
					this.autoConnectActive = false;
				}
			}
		}

        /// <summary>
        /// Fires once, 500 ms after a left mouse-down in edit mode. If the button is still down,
        /// helper placeholder text (getAddInputString) on the canvases is replaced by
        /// rememberString, connection mode is entered and the stored mouse-down is replayed so the
        /// drag starts from that canvas. Otherwise edit mode is restored.
        /// </summary>
        private void autoConnectTimer_Tick(object sender, EventArgs e)
        {
            if (this.doConnectAnyWay)
            {
                this.goBackToINPUTMOUSEOVER = true;
                if (this.currentHelperState == helperState.INPUTMOUSEOVER || this.currentHelperState == helperState.INPUTMOUSEOVEREXISTING)
                {
                    this.currentHelperState = helperState.NONE;
                    foreach (MyCanvas mc in this.outputEvents)
                    {
                        if (mc.OutputText == this.getAddInputString())
                        {
                            mc.OutputText = mc.rememberString;
                            mc.Invalidate(true);
                        }
                    }
                }
                this.autoConnectActive = true;
                this.MainApp.DrawState = 3;
                this.localEventsMouseDown(this.memory1, this.memory2);
            }
            else
            {
                this.MainApp.DrawState = 1;
            }

            autoConnectTimer.Enabled = false;
        }

		/// <summary>
		/// A right button selects the canvas for the popup. A left press in edit mode starts the
		/// auto-connect countdown, and in connection mode the drag origin is set to this canvas's
		/// bottom-centre.
		/// </summary>
		protected void localEventsMouseDown( object sender, MouseEventArgs me)
		{
			if(me.Button == System.Windows.Forms.MouseButtons.Right)
			{
				this.selectedOutput = (MyCanvas)sender;
			}

			if(this.MainApp.DrawState == 1) //edit mode
			{
                if (me.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    memory1 = sender;
                    memory2 = me;
                    this.autoConnectTimer.Enabled = true;
                    this.doConnectAnyWay = true;
                    this.autoConnectActive = false;
                }
			}
			if(this.MainApp.DrawState == 3) //connection mode
			{
				lineStartPart = ((MyCanvas)sender).outputField;
				lineStartPoint = getCanvasPosition((MyCanvas)sender);
			}
		}

		/// <summary>
		/// Canvases take the cursor of MainApp.panel2.
		/// </summary>
		protected void localEventsMouseEnter(object sender, EventArgs e)
		{
            if (this.autoConnectActive)
                this.goBackToINPUTMOUSEOVER = true;

			if(sender is MyCanvas)
				((MyCanvas)sender).Cursor = this.MainApp.panel2.Cursor;
		}

        protected void localEventsMouseLeave(object sender, System.EventArgs e)
		{
            this.goBackToINPUTMOUSEOVER = false;
		}
		#endregion Handling the events.
		#endregion Local handling of input / output fields

		#region Handling the events for the internal actionlist.
		/// <summary>
		/// Does nothing while the pointer is over the info box. The last list item and any point
		/// past the items count as not over an action; with 4 items, index 3 gives 4 - 1 &lt;= 3.
		/// The helper state switches between OUTPUTMOUSEOVER and OUTPUTMOUSEOVEREXISTING and
		/// repaints only on a change or when leaving NONE. While the frame is being moved the base
		/// class handles the event alone.
		/// </summary>
		protected override void OnActionsMouseMove( object sender, System.Windows.Forms.MouseEventArgs me )
		{
            if (this.additionalInfo != null)
            {
                if (this.additionalInfo.mouseOver == true)
                {
                    return;
                }
            }
            Point p = new Point(me.X, me.Y);
            int nr = ((ListBox)sender).IndexFromPoint(p);
            if ((this.actions.Items.Count - 1 <= nr) || (nr == UNDEFINED))
            {
                this.mouseOnOutput = false;
                this.currSelectedAction = null;
            }
            else
            {
                this.mouseOverActionOld = this.mouseOverAction;
                this.mouseOverAction = this.getActionListObjectFromIndex(nr);
                this.mouseOnOutput = true;
                if (this.mouseOverAction != this.mouseOverActionOld)
                    this.actions.Invalidate(true);
            }

            if (this.helperEnabled())
            {
                bool doInvalidate = false;
                if (this.currentHelperState == helperState.NONE)
                {
                    doInvalidate = true;
                }
                if (this.mouseOnOutput)
                {
                    
                    if (this.currentHelperState == helperState.OUTPUTMOUSEOVER)
                        doInvalidate = true;
                    this.currentHelperState = helperState.OUTPUTMOUSEOVEREXISTING;
                }
                else
                {
                    if (this.currentHelperState == helperState.OUTPUTMOUSEOVEREXISTING)
                        doInvalidate = true;
                    this.currentHelperState = helperState.OUTPUTMOUSEOVER;
                }
                if (doInvalidate)
                    this.actions.Invalidate(true);
            }
            else if (this.currentHelperState == helperState.OUTPUTMOUSEOVER || this.currentHelperState == helperState.OUTPUTMOUSEOVEREXISTING)
            {
                this.currentHelperState = helperState.NONE;
                this.actions.Invalidate(true);
            }

            if (this.isMoving)
            {
            
				base.OnActionsMouseMove( sender, me );

				return;
			}
            if (this.MainApp.DrawState == 3 ) //If in outsignalmode
			{
				if( lineStartPart != UNDEFINED)
				{
					FrameIconComponent dest = this.getDestinationComponent(sender, me);

					if(dest != null)
					{
						if(this.ConnectFramesTest(sender, dest, me) == true)
						{
							dest.select();
							dest.DrawTheBorder(dest.CreateGraphics());
						}
						else
							this.MainApp.unselectFrameIcons();
					}
					else
						this.MainApp.unselectFrameIcons();
				}
			}

			
			this.connectThisComponent((System.Windows.Forms.Control)sender, me);

		}

		/// <summary>
		/// In connection mode a drag from the action list starts at its top-centre as the input
		/// part.
		/// </summary>
		protected override void OnActionsMouseDown( object sender, System.Windows.Forms.MouseEventArgs me )
		{
			if(this.MainApp.DrawState == 3) //connection mode
			{
				lineStartPart = inputField;
				lineStartPoint = getPartPosition(inputField);
				this.connectThisComponent((System.Windows.Forms.Control)sender, me);

			}
            base.OnActionsMouseDown( sender, me );
		}

		/// <summary>
		/// Like the canvas mouse-up, but dropping on empty panel only beeps; the frame-picking
		/// dialog is offered only for drags that start from an output.
		/// </summary>
		protected override void OnActionsMouseUp( object sender, System.Windows.Forms.MouseEventArgs me )
		{
			if(this.isMoving)
			{
				base.OnActionsMouseUp( sender, me );

				return;
			}
			if( this.MainApp.DrawState == 3 ) //If in outsignalmode
			{
				if( this.lineStartPart != UNDEFINED )
				{
					// Erase the last dragged line.
					this.EraseTheLine(this.lineStartPoint, this.lineEndPoint);
					FrameIconComponent dest = this.getDestinationComponent(sender, me);

					if(dest != null)
					{
						this.ConnectFrames( dest, sender, me);
						dest.unselect();
						ScenEdit.setFileChanged();
					}
					else
					{
                        this.MainApp.sendTheBeep();
					}

					this.lineStartPart = UNDEFINED;
				}
			}
		}
		#endregion Handling the events for the internal actionlist.

		#region Component handling
		/// <summary>
		/// Shows the action list in the connected colour when the frame has any incoming
		/// connection, is the start frame, or the helper hides the status. It also repaints the
		/// outputs, redraws an active rubber band, and redraws this frame's connection lines on the
		/// panel.
		/// </summary>
		protected void OnFrameIconComponentRedrawn(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				Graphics gfx = e.Graphics;
				DrawTheBorder(gfx);

                this.frameConnected = (MainApp.getAllDstConnections(this) != null) || (this.nativeID.Equals(Params.resNoTranslate("INTERNALNAME_STARTFRAME")));

                if (this.frameConnected || this.dontShowConnectedStatus)
					this.actions.BackColor = connectedColor;
				else
					this.actions.BackColor = notConnectedColor;

				foreach(MyCanvas tmpMC in outputEvents)
					this.RestoreText(tmpMC);

				if( lineStartPart != UNDEFINED)
				{
					if (this.lineEndPoint.IsEmpty == false)
						EraseTheLine(lineStartPoint, lineEndPoint);
					DrawTheLine(lineStartPoint, lineEndPoint);
				}

				Graphics myGraphics = this.containingPanel.CreateGraphics();
				this.UpdateConnections(myGraphics);
				myGraphics.Dispose();
			}
			catch(Exception ex)
			{
				ex.ToString();
			}
		}

        /// <summary>
        /// Lines are erased before they are redrawn, for both outgoing and incoming connections, so
        /// old lines are cleared before the new ones are drawn.
        /// </summary>
        public void UpdateConnections(Graphics g)
		{
			ArrayList al = MainApp.getAllSrcConnections(this);

			if( al != null )
			{
				EraseLinesFromVector(g, al);
				DrawLinesFromVector(g, al);			
			}

			ArrayList al2 = MainApp.getAllDstConnections(this);

			if( al2 != null )
			{
				EraseLinesFromVector(g, al2);
				DrawLinesFromVector(g, al2);
			}
		}

		private void DrawLinesFromVector(
			Graphics g,
			ArrayList v
			)
		{
			foreach(Object o in v)
			{
				((Connection)o).DrawTheLine(g);
			}
		}

		private void EraseLinesFromVector(
			Graphics g,
			ArrayList v
			)
		{
			foreach(Object o in v)
			{
				((Connection)o).EraseLine(g);
			}
		}

		#endregion Component handling

		#region Printing and clearing of controls
		/// <summary>
		/// Draws in panel coordinates on the print surface. Colouring uses only incoming
		/// connections or the start-frame check. Action items stop at the first item that would
		/// overflow the list's height.
		/// </summary>
		public override void DrawToPrint(Graphics _gfx)
		{
			Boolean isStartComp = false;

			if( nativeID.Equals(Params.resNoTranslate("INTERNALNAME_STARTFRAME")) )
				isStartComp = true;

			Rectangle Bounds = this.Bounds;
			Rectangle MyBounds = new Rectangle( Bounds.X + this.actions.Location.X, Bounds.Y + this.actions.Location.Y, this.actions.Width, this.actions.Height);

			_gfx.FillRectangle(Brushes.White, Bounds);
			_gfx.DrawRectangle(Pens.Black, Bounds);

			SolidBrush colorFill = null;

			frameConnected = (this.MainApp.getAllDstConnections(this) != null);
			if( frameConnected | isStartComp )
				colorFill = new SolidBrush(connectedColor);
			else
				colorFill = new SolidBrush(notConnectedColor);
			
			_gfx.FillRectangle(colorFill, MyBounds);
			colorFill.Dispose();

            if (isStartComp)
            {
                if (this.additionalInfo != null)
                {
                    Rectangle patientBounds = new Rectangle(Bounds.X + offsetX, Bounds.Y + offsetY, additionalInfo.Width, additionalInfo.Height);
                    additionalInfo.DrawToPrint(_gfx, patientBounds);
                }
            }
            //List box colours.
			_gfx.DrawRectangle( Pens.Black, MyBounds );

			int i=0;
			int itemHeight = actions.ItemHeight;

			foreach(string s in actions.Items)
			{
				if((i+1)*itemHeight > MyBounds.Height)
					break;

				Rectangle tstb = new Rectangle( this.Location.X + this.actions.Location.X, this.Location.Y + this.actions.Location.Y + itemHeight*i, actions.Width, itemHeight);
					
				_gfx.DrawString(s, this.actions.Font, System.Drawing.Brushes.Black, tstb);
				i++;
			}
			foreach(Object o in this.outputEvents)
			{
				((MyCanvas)o).DrawToPrint(_gfx);
			}
		}

		public override void RemoveAllHighlights()
		{
			foreach( object o in this.outputEvents )
				((MyCanvas)o).IsHighlighted = false;
			base.RemoveAllHighlights();
		}


		#endregion Printing and clearing of controls
		#region PopupMenu
		/// <summary>
		/// Relies on selectedOutput being set by the right mouse-down that opened the menu. Delete
		/// output is disabled under four outputs, matching removeSelectedOutput. Item 2 is replaced
		/// so it always reads add or delete comment, depending on whether a comment exists.
		/// </summary>
		protected void OnPopup(object sender, EventArgs e)
		{
			// Can't have a removeItem menu for committed input fields right now.
			if (outputEvents.Count < 4)
				popup.MenuItems[1].Enabled=false;
			else
				popup.MenuItems[1].Enabled=true;

			if (selectedOutput.Comment != null && selectedOutput.Comment != "")
			{
				popup.MenuItems.RemoveAt(2);
				popup.MenuItems.Add(2, deleteCommentItem);
			}
			else
			{
				popup.MenuItems.RemoveAt(2);
				popup.MenuItems.Add(2, addCommentItem);
			}
		}

		/// <summary>
		/// The new canvas is the last one, so its part number is count + 1; adding a fourth canvas
		/// records part 5.
		/// </summary>
		protected void OnPopupAdd( object sender, System.EventArgs e )
		{
			addOutput();
            this.MainApp.undoRedoManager.AddedOutput(this.nativeID, this.outputEvents.Count + 1);
        }

		protected void OnPopupDelete( object sender, System.EventArgs e )
		{
			removeOutput = true;
			removeSelectedOutput();
		}

		/// <summary>
		/// MainApp opens the comment editor, and the result comes back through onRequestFinished.
		/// </summary>
		public void OnPopupComment(object sender, System.EventArgs e)
		{
			if( selectedOutput != null )
			{
				setOutputComment(selectedOutput);
			}

			if( selectedOutput != null )
				selectedOutput.Invalidate(true);
		}

		/// <summary>
		/// The comment is recorded into its own undo composite before it is cleared.
		/// </summary>
		protected void OnPopupCommentDelete(object sender, System.EventArgs e)
		{
			if( selectedOutput != null )
			{
				this.MainApp.undoRedoManager.startComposite();

				this.MainApp.undoRedoManager.addCommentToComposite(this.nativeID, selectedOutput);

				this.MainApp.undoRedoManager.finishComposite();

				selectedOutput.Comment = null;
				ScenEdit.setFileChanged();
			}
		}
		
		public void DoCommentAction( MyCanvas mc )
		{
			selectedOutput = mc;
			this.OnPopupComment( mc, new EventArgs() );
		}
		#endregion PopupMenu PopupMenu

		#region Get drugs value range
		/// <summary>
		/// Collects (value, addValue) pairs from the other MedicationEvent outputs for drugname,
		/// leaving out the output being edited. Attributes read "name;value;add". '.' is replaced
		/// by the current culture's separator before conversion, so "1.5" becomes "1,5" under a
		/// comma culture. A pair is added only when the third token exists.
		/// </summary>
		internal DecimalPair[] GetUsedRangesForDrug( String drugname )
		{
			ArrayList al = new ArrayList();
			foreach(MyCanvas mc in this.outputEvents)
			{
				if(mc != this.selectedItem)
				{
					if(mc.OutputType != null && mc.OutputType.Equals( "MedicationEvent" ))
					{
						SupportClass.Tokenizer t = new SupportClass.Tokenizer(mc.OutputAttr, ";");
						decimal value = 0;
						decimal addValue = 0;
						
						if((t.HasMoreTokens()==false) || (t.NextToken().Equals(drugname)))
						{
							if(t.HasMoreTokens())
							{
                                //Bad doing ToString phase.. Doesnt work on dot decimal number separators in userdefined regional settings.
								value = Convert.ToDecimal(t.NextToken().Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator));
							}
							if(t.HasMoreTokens())
							{
								addValue = Convert.ToDecimal(t.NextToken().Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator));
								al.Add( new DecimalPair(value, addValue ));
							}
						}
					}
				}
			}
			return (DecimalPair[])al.ToArray(typeof(DecimalPair));
		}
		#endregion
		#region Scenario helper stuff

        public string getAddInputString()
        {
            return this.addInputString;
        }

        public string getSelectInputString()
        {
            return this.selectInputString;
        }

        /// <summary>
        /// Selects the canvas as pending for editing and puts MainApp into the INPUT user state.
        /// </summary>
        public void eventHelper(MyCanvas _mc)
        {
            this.MainApp.setLastClickedFrame(this);
            this.selectedOutput = _mc;
            this.selectedItem = _mc;
            this.pendingModComponent = _mc;
            this.Invalidate();

            this.MainApp.setGUIState(ScenEdit.userState.INPUT);

        }
        /// <summary>
        /// DrawState 1 is the edit/select mode used by the mouse handlers above.
        /// </summary>
        public void setDrawStateToSelecting()
        {
            this.MainApp.DrawState = 1;
        }
        public bool getClickWillBeDoubleClickStatus()
        {
            return this.clickWillBeDoubleClick;
        }
		#endregion 
	}
}
