/*
 * Handles the scenario editor's tool palette and the connections drawn between frame icons on the
 * drawing panel. Tool clicks flow through onToggleDown, then toggleButton, then toolClicked, which
 * sets DrawState (1 select, 2 create frame, 3 connect, 4 any other tool) and the GUI state.
 * Keyboard and toolbar delete both go through deleteTool_actionPerformed. It groups frame and
 * connection removals into one undo composite. Connections live in theConnections; each change to
 * that list is followed by updateAllCanvasConnectionFlags, which re-marks the frame areas that
 * start a line. The panel's Controls collection is cast to frame icon types throughout, so it must
 * hold only frame icons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Resources;

using Microsoft.Win32;

using ElteNo;


using ObsaVex;

namespace SimMan
{
    public partial class ScenEdit : System.Windows.Forms.Form
    {

        /// <summary>
        /// Wires the form's mouse and keyboard handlers. standardHandler is kept in a field so the
        /// same delegate can be detached and reattached when a toggle button's Active state is
        /// changed in code, which keeps onToggleDown from running again.
        /// </summary>
        private void InitializeEventHandling()
        {
            this.standardHandler = new System.EventHandler(onToggleDown);
            stomachDistentionEventTool.Toggled += this.standardHandler;

            this.panel2MouseDownHandler = new System.Windows.Forms.MouseEventHandler(this.bigPanel_MouseDown);
            this.panel2.MouseDown += this.panel2MouseDownHandler;
            this.panel2.MouseUp += new MouseEventHandler(bigPanel_MouseUp);
            this.panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BigPanel_MouseMove);
            this.panel2.MouseLeave += new System.EventHandler(this.bigPanel_MouseLeave);
            // KeyDown records the last key in lastKeyDown and KeyUp clears it. Together they stop
            // a held key from repeating its action on autorepeat.
            this.KeyDown += new KeyEventHandler(OnPanelKeyPressed);
            this.KeyUp += (s, ke) => this.lastKeyDown = string.Empty;
            // KeyPreview lets the form see key presses before the focused child control, so F1,
            // Delete and Ctrl+C/V work wherever focus is.
            this.KeyPreview = true;
        }

        /// <summary>
        /// Raises InputOutPutHelperEvent only when it has subscribers, since invoking a null
        /// delegate would throw.
        /// </summary>
        protected virtual void OnInputOutPutHelperEvent(helperAction _type)
        {
            if (InputOutPutHelperEvent != null)
                InputOutPutHelperEvent(_type);
        }

        /// <summary>
        /// Sets the 200 ms show and reshow delays, then assigns localized tool tips through
        /// Params.resTranslate. Palette controls use the shared ToolTip component; tool strip
        /// buttons use their own ToolTipText property.
        /// </summary>
        private void InitializeToolTip()
        {
            this.toolTip.InitialDelay = 200;
            this.toolTip.ReshowDelay = 200;

            this.toolTip.SetToolTip(this.mediaFilesOutputTool, Params.resTranslate("mediaActionToolText"));
            this.toolTip.SetToolTip(this.xrayActionTool, Params.resTranslate("xrayActionToolText"));
            this.toolTip.SetToolTip(this.pacingOutputTool, Params.resTranslate("pacingActionToolText"));
            this.toolTip.SetToolTip(this.auscultationOutputTool, Params.resTranslate("auscultationActionToolText"));
            this.toolTip.SetToolTip(this.airwayOutputTool, Params.resTranslate("airwayActionToolText"));
            this.toolTip.SetToolTip(this.patientTimeOutputTool, Params.resTranslate("timeoutActionToolText"));
            this.toolTip.SetToolTip(this.resetShockCountOutputTool, Params.resTranslate("shockActionToolText"));
            this.toolTip.SetToolTip(this.breathingOutputTool, Params.resTranslate("breathingActionToolText"));
            this.toolTip.SetToolTip(this.pulseStrengthOutputTool, Params.resTranslate("pulseStrengthActionToolText"));
            this.toolTip.SetToolTip(this.vocalSoundOutputTool, Params.resTranslate("vocalActionToolText"));
            this.toolTip.SetToolTip(this.handlerOutputTool, Params.resTranslate("genericHandlerActionToolText"));
            this.toolTip.SetToolTip(this.bpOutputTool, Params.resTranslate("bpActionToolText"));
            this.toolTip.SetToolTip(this.trendOutputTool, Params.resTranslate("trendActionToolText"));
            this.toolTip.SetToolTip(this.eyesOutputTool, Params.resTranslate("eyesActionToolText"));
            this.toolTip.SetToolTip(this.trendMaxMinOutputTool, Params.resTranslate("trendMaxMinActionToolText"));
            this.toolTip.SetToolTip(this.commentOutputTool,Params.resTranslate("commentActionToolText"));
            this.toolTip.SetToolTip(this.fontanelleActionTool, Params.resTranslate("fontanelleActionToolText"));
            this.toolTip.SetToolTip(this.torsoMotionActionTool, Params.resTranslate("torsoMotionActionToolText"));

            this.toolTip.SetToolTip(this.precordInputTool, Params.resTranslate("precordEventToolText"));
            this.toolTip.SetToolTip(this.parameterLimitsInputTool, Params.resTranslate("parameterLimitsToolText"));
            this.toolTip.SetToolTip(this.pulseInputTool, Params.resTranslate("pulseEventToolText"));
            this.toolTip.SetToolTip(this.defibInputTool, Params.resTranslate("defibEventToolText"));
            this.toolTip.SetToolTip(this.pacingInputTool, Params.resTranslate("pacingDetEventToolText"));
            this.toolTip.SetToolTip(this.stomachDistentionEventTool, Params.resTranslate("stomachDistEventToolText"));
            this.toolTip.SetToolTip(this.abcInputTool, Params.resTranslate("abcEventToolText"));
            this.toolTip.SetToolTip(this.cprInputTool, Params.resTranslate("cprEventToolText"));
            this.toolTip.SetToolTip(this.miscInputTool, Params.resTranslate("miscEventToolText"));
            this.toolTip.SetToolTip(this.medicInputTool, Params.resTranslate("medicationEventToolText"));
            this.toolTip.SetToolTip(this.eventTimeInputTool, Params.resTranslate("timeEventToolText"));
            this.toolTip.SetToolTip(this.headTiltInputTool, Params.resTranslate("headTiltChinLiftEventToolText"));
            this.toolTip.SetToolTip(this.commentInputTool, Params.resTranslate("eventCommentToolText"));
            this.toolTip.SetToolTip(this.energyThresholdOutputTool, Params.resTranslate("energyThresholdToolText"));
            this.toolTip.SetToolTip(this.rfidDevicesInputTool, Params.resTranslate("rfidDevices"));
            this.toolTip.SetToolTip(this.customActionsInputTool, Params.resTranslate("customActionsToolText"));

            this.newToolStripButton.ToolTipText = Params.resTranslate("newToolText");
            this.loadToolStripButton.ToolTipText = Params.resTranslate("openScenarioToolText");
            this.saveToolStripButton.ToolTipText = Params.resTranslate("saveToolText");
            this.createFrameToolStripButton.ToolTipText = Params.resTranslate("createFramesToolText");
            this.connectToolStripButton.ToolTipText = Params.resTranslate("linkFramesToolText");
            this.selectToolStripButton.ToolTipText = Params.resTranslate("selectToolText");
            this.deleteToolStripButton.ToolTipText = Params.resTranslate("deleteToolText");
            this.undoToolStripButton.ToolTipText = Params.resTranslate("undoToolText");
            this.printToolStripButton.ToolTipText = Params.resTranslate("printToolText");
            this.helpToolStripButton.ToolTipText = Params.resTranslate("helpToolText");
            this.editCommonActionToolStripButton.ToolTipText = Params.resTranslate("editCommonActionToolText");


            this.toolTip.SetToolTip(this.ecgOutputTool, Params.resTranslate("ecgActionToolText"));
            this.toolTip.SetToolTip(this.monitorControlsOutputTool, Params.resTranslate("vitalSignsActionToolText"));
            this.toolTip.SetToolTip(this.eyesOutputTool, Params.resTranslate("eyesOutputToolText"));
            this.toolTip.SetToolTip(this.bleedingOutputTool, Params.resTranslate("bleedingOutputToolText"));
            this.toolTip.SetToolTip(this.convulsionsOutputTool, Params.resTranslate("convulsionsOutputToolText"));
            this.toolTip.SetToolTip(this.secretionsOutputTool, Params.resTranslate("secretionsOutputToolText"));

            this.toolTip.SetToolTip(this.drugInputTool, Params.resTranslate("rfidInputToolText"));
            this.toolTip.SetToolTip(this.autoInputTool, Params.resTranslate("autoInputToolText"));
            this.toolTip.SetToolTip(this.generalInputTool, Params.resTranslate("generalInputToolText"));
            this.toolTip.SetToolTip(this.commentInputTool, Params.resTranslate("commentInputToolText"));
        }

        /// <summary>
        /// Clears the highlight flag and every inner highlight on each frame icon. Only the panel
        /// itself is invalidated, not its children.
        /// </summary>
        public void clearAllFrameHighlight()
        {
            foreach (BaseFrameIconComponent item in panel2.Controls)
            {
                item.IsHighlighted = false;
                item.RemoveAllHighlights();
            }
            panel2.Invalidate(false);
        }

        /// <summary>
        /// Stores the converter log window and shows the link that reopens it.
        /// </summary>
        public void setLastLogWindow(ConverterLog _instance)
        {
            this.showLatestConverterLog.Visible = true;
            this.latestConverterLog = _instance;
        }

        /// <summary>
        /// Does nothing when no log has been stored. Otherwise it shows the window and hides the
        /// link until setLastLogWindow shows it again.
        /// </summary>
        private void showLatestConverterLog_Click(object sender, EventArgs e)
        {
            if(this.latestConverterLog != null)
            {
                this.latestConverterLog.Show();
                this.showLatestConverterLog.Visible = false;
            }
        }

        /// <summary>
        /// Scrolls to the first highlighted frame in the panel's control order. Any later
        /// highlighted frames are not considered.
        /// </summary>
        public void scrollHighlightedFrameIntoView()
        {
            foreach (BaseFrameIconComponent fiC in this.panel2.Controls)
            {
                if (fiC.IsHighlighted)
                {
                    this.panel2.ScrollControlIntoView(fiC);
                    break;
                }
            }
        }

        /// <summary>
        /// Maps a class name to its localized tool tip by exact, case-sensitive comparison. Names
        /// with the "Generic: " prefix must include it. CommentAction and DebriefCommentAction
        /// share one text. An unknown name returns an empty string, and a null name throws on the
        /// first Equals call.
        /// </summary>
        public string getActionToolTip(string theClass)
        {
            if (theClass.Equals("SetPaceCaptureLevel"))
                return Params.resTranslate("pacingActionToolText");
            else if (theClass.Equals("SoundAction"))
                return Params.resTranslate("auscultationActionToolText");
            else if (theClass.Equals("AirwayAction"))
                return Params.resTranslate("airwayActionToolText");
            else if (theClass.Equals("TimeoutAction"))
                return Params.resTranslate("timeoutActionToolText");
            else if (theClass.Equals("SetECG"))
                return Params.resTranslate("ecgActionToolText");
            else if (theClass.Equals("DefibEnabled"))
                return Params.resTranslate("shockActionToolText");
            else if (theClass.Equals("VitalSignsAction"))
                return Params.resTranslate("vitalSignsActionToolText");
            else if (theClass.Equals("BreathingAction"))
                return Params.resTranslate("breathingActionToolText");
            else if (theClass.Equals("VocalSoundsAction"))
                return Params.resTranslate("vocalActionToolText");
            else if (theClass.Equals("BPAction"))
                return Params.resTranslate("bpActionToolText");
            else if (theClass.Equals("TrendAction"))
                return Params.resTranslate("trendActionToolText");
            else if (theClass.Equals("GenericHandlerAction"))
                return Params.resTranslate("genericHandlerActionToolText");
            else if (theClass.Equals("TrendMaxMinAction"))
                return Params.resTranslate("trendMaxMinActionToolText");
            else if (theClass.Equals("CommentAction"))
                return Params.resTranslate("commentActionToolText");
            else if (theClass.Equals("DebriefCommentAction"))
                return Params.resTranslate("commentActionToolText");
            else if (theClass.Equals("FontanelleAction"))
                return Params.resTranslate("fontanelleActionToolText");
            else if (theClass.Equals("TorsoMotionAction"))
                return Params.resTranslate("torsoMotionActionToolText");
            else if (theClass.Equals("Generic: EyesAction"))
                return Params.resTranslate("eyesActionToolText");
            else if (theClass.Equals("Generic: BleedingAction"))
                return Params.resTranslate("bleedingActionToolText");
            else if (theClass.Equals("Generic: FluidsAction"))
                return Params.resTranslate("fluidsActionToolText");
            else if (theClass.Equals("Generic: ConvulsionsAction"))
                return Params.resTranslate("convulsionsActionToolText");
            else if (theClass.Equals("Generic: EnergyThresholdAction"))
                return Params.resTranslate("energyThresholdActionToolText");
            else if (theClass.Equals("ParameterLimitsEvent"))
                return Params.resTranslate("parameterLimitsToolText");
            else if (theClass.Equals("PrecordialThumpEvent"))
                return Params.resTranslate("precordEventToolText");
            else if (theClass.Equals("PulseCheckEvent"))
                return Params.resTranslate("pulseEventToolText");
            else if (theClass.Equals("DefibEvent"))
                return Params.resTranslate("defibEventToolText");
            else if (theClass.Equals("PacingEvent"))
                return Params.resTranslate("pacingDetEventToolText");
            else if (theClass.Equals("StomachDistentionEvent"))
                return Params.resTranslate("stomachDistEventToolText");
            else if (theClass.Equals("ABCActionEvent"))
                return Params.resTranslate("abcEventToolText");
            else if (theClass.Equals("CPREvent"))
                return Params.resTranslate("cprEventToolText");
            else if (theClass.Equals("MiscActionEvent"))
                return Params.resTranslate("miscEventToolText");
            else if (theClass.Equals("MedicationEvent"))
                return Params.resTranslate("medicationEventToolText");
            else if (theClass.Equals("TimeEvent"))
                return Params.resTranslate("timeEventToolText");
            else if (theClass.Equals("HeadTilt_ChinLift_Event"))
                return Params.resTranslate("headTiltChinLiftEventToolText");


            return "";
        }

        /// <summary>
        /// Forwards a menu item click to toolClicked, so the clicked item becomes the selected tool
        /// just like a palette button.
        /// </summary>
        private void manikinEventMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.toolClicked(e.ClickedItem, new System.EventArgs());
        }

        /// <summary>
        /// called when a tool button have been pressed down,
        /// all toggle buttons must be pressed up when one is pressed down
        /// except for the pressed tool button
        /// </summary>
        private void onToggleDown(object sender, System.EventArgs e)
        {

            /* If it is an event button. It should only be able to be toggled one at a time */
            if (sender.GetType() == typeof(GraphicControls.GraphicToggleButton))
            {
                // The checks below use exact type equality, so a subclass of GraphicToggleButton
                // skips this block and goes straight to toggleButton and toolClicked.
                GraphicControls.GraphicToggleButton graphicToggleButton = (GraphicControls.GraphicToggleButton)sender;

               
                /* latestOpenFileDialog is set when popping up the OpenFileDialog */
                if(DateTime.Now - latestOpenFileDialog < TimeSpan.FromMilliseconds(500))
                {
                    // A toggle that arrives within 500 ms of the file dialog opening is treated as
                    // spurious. All tools are unchecked and the method returns before toggleButton
                    // and toolClicked run.
                    this.deselectAllTools();
                    return;
                }

                else if (this.toolPressedDown != null && this.toolPressedDown == graphicToggleButton)
                {
                    // Clicking the already pressed button has just turned it off. It is switched
                    // back on with the handler detached, so the change does not re-enter this
                    // method and the button stays pressed.
                    graphicToggleButton.Toggled -= this.standardHandler;
                    graphicToggleButton.Active = true;
                    graphicToggleButton.Toggled += this.standardHandler;
                }
                else if (graphicToggleButton.Active)
                {
                    // A different button was turned on. The previous button is released first,
                    // then this one is confirmed active without re-entering the handler and
                    // recorded as toolPressedDown.
                    this.deselectToolPressedDown();
                    graphicToggleButton.Toggled -= this.standardHandler;
                    graphicToggleButton.Active = true;
                    graphicToggleButton.Toggled += this.standardHandler;
                    this.toolPressedDown = graphicToggleButton;
                }
            }
            // Every sender reaches these two calls, including toggle buttons that matched none of
            // the branches above.
            this.toggleButton(sender);
            this.toolClicked(sender, e);
        }

        /// <summary>
        /// Keeps the given tool button in its pressed down state.
        /// Releases the button that is currently pressed down
        /// and then marks the given button as pressed down.
        /// </summary>
        /// <param name="button">The tool button to press down.</param>
        private void toggleButton(object button)
        {
            // Re-selecting the current toggle button forces it back to Checked. Otherwise a second
            // click would leave no tool visibly selected.
            if (this.toggleButtonPressedDown != null && this.toggleButtonPressedDown == button)
            {
                if (button.GetType() == typeof(ToolStripButton))
                {
                    ((ToolStripButton)button).Checked = true;
                }
                if (button.GetType() == typeof(SAPSButton))
                {
                    ((SAPSButton)button).Checked = true;
                }
            }
            else
            {
                // A newly checked ToolStripButton or SAPSButton first releases the previous
                // pressed tool and then becomes toggleButtonPressedDown. Buttons that are already
                // checked and other types are left unchanged.
                if (button.GetType() == typeof(ToolStripButton))
                {
                    if (!((ToolStripButton)button).Checked)
                    {
                        this.deselectToolPressedDown();
                        ((ToolStripButton)button).Checked = true;
                        this.toggleButtonPressedDown = button;
                    }
                }
                else if ((button.GetType() == typeof(SAPSButton)) && (!((SAPSButton)button).Checked))
                {
                    this.deselectToolPressedDown();
                    ((SAPSButton)button).Checked = true;
                    this.toggleButtonPressedDown = button;
                }
            }
        }

        /// <summary>
        /// Records the sender as selectedTool and picks DrawState. The three drawing buttons map to
        /// 2, 3 and 1; anything else gets 4.
        /// </summary>
        protected void toolClicked(object sender, System.EventArgs e)
        {
            this.selectedTool = sender;
            this.DrawState = 4;

            if (this.selectedTool == this.createFrameToolStripButton)
                this.DrawState = 2;
            else if (this.selectedTool == this.connectToolStripButton)
                this.DrawState = 3;
            else if (this.selectedTool == this.selectToolStripButton)
                this.DrawState = 1;
            else if (sender == this.generalInputTool)
            {
                // The general and auto tools open a popup at the button's bottom-right corner,
                // converted to screen coordinates. They return early, so the GUI state is not
                // reset for them.
                System.Drawing.Point drawPoint = new System.Drawing.Point(this.generalInputTool.Bounds.Right, this.generalInputTool.Bounds.Bottom);
                drawPoint = generalInputTool.Parent.PointToScreen(drawPoint);
                this.manikinEventMenu.showGeneralActionsMenu(drawPoint);
                return;
            }
            else if (sender == this.autoInputTool)
            {
                System.Drawing.Point drawPoint = new System.Drawing.Point(this.autoInputTool.Bounds.Right, this.autoInputTool.Bounds.Bottom);
                drawPoint = autoInputTool.Parent.PointToScreen(drawPoint);
                this.manikinEventMenu.showAutoMenu(drawPoint);
                return;
            }
            else if(this.helperActivated)
            {
                // With the helper active, an input tool opens the event editor and an output tool
                // opens the action editor for lastClickedFrame.
                buttonType theType = this.getButtonType(sender);
                if (theType == buttonType.INPUT)
                {
                    this.OnEventsClicked(this.lastClickedFrame, null, string.Empty);
                }
                else if (theType == buttonType.OUTPUT)
                {
                    this.OnActionsClicked(this.lastClickedFrame, null);
                }
            }

            /* If new tool has been selected, we are no longere adding or removing new frames from the specific frame. */
            setGUIState(userState.NONE);
        }

        private void onPrint(object sender, System.EventArgs e)
        {
            this.OnMenuPrint(sender, e);
        }

        private void onHelp(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Reads the documentation viewer folder from a registry key under LocalMachine and starts
        /// DocumentationViewer.exe with "doc=" plus the help name. A missing key or value makes the
        /// path lookup throw. That exception, like any launch failure, is swallowed, so help simply
        /// does not open.
        /// </summary>
        public static void ShowHelp()
        {
            try
            {
                const string helpFile = "simdesignerHelp";
                var progIdRegistryKey = Registry.LocalMachine.OpenSubKey(@"Software\Zalrevel Medical\Zalrevel Documentation Viewer");
                var docViewerPath = progIdRegistryKey?.GetValue("Path").ToString();
                var documentationViewer = Path.Combine(docViewerPath, "DocumentationViewer.exe");
                var arguments = "doc=" + helpFile;
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = documentationViewer,
                    Arguments = arguments
                };

                System.Diagnostics.Process.Start(startInfo);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private static void HelpDisposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Undo failures are caught and discarded, so a failed undo leaves the editor open with no
        /// message.
        /// </summary>
        private void OnUndoClicked(object sender, System.EventArgs e)
        {
            try
			{
				this.undoRedoManager.undo();
			}
			catch (System.Exception exc)
			{
				exc.ToString();
			}
        }

        /// <summary>
        /// Redo failures are caught and discarded in the same way as undo.
        /// </summary>
        private void OnRedoClicked(object sender, System.EventArgs e)
        {
				try
				{
					this.undoRedoManager.redo();
				}
				catch (System.Exception exc)
				{
					exc.ToString();
				}
        }

        /// <summary>
        /// lastKeyDown suppresses a second delete when the Delete key is already held. The guard
        /// is cleared when the key is released.
        /// </summary>
        private void onDelete(object sender, System.EventArgs e)
        {
            if (!Keys.Delete.ToString().Equals(this.lastKeyDown))
                this.deleteTool_actionPerformed();
        }

        /// <summary>
        /// Deletion only runs in select mode (DrawState 1). In any other mode the call just
        /// switches back to the select tool. All removals in one call are gathered into a single
        /// undo composite.
        /// </summary>
        public void deleteTool_actionPerformed()
        {
            bool didDelete = false;

            if (DrawState != 1)
            {
                this.unselectAll();
                return;
            }

            this.undoRedoManager.startComposite();

            // i caches the control count. When a frame deletes itself (result 1) it leaves
            // panel2.Controls, so both cnt and i step back. For example, with three frames,
            // removing index 1 makes the next pass check the frame that moved into index 1, and
            // the loop stops at the new count of 2.
            for (int i = panel2.Controls.Count, cnt = 0; cnt < i; cnt++)
            {
                FrameIconComponent frame = (FrameIconComponent)panel2.Controls[cnt];

                int result = frame.deleteTheSelectedFrameItem();

                // A result of 1 means the frame itself was deleted: its name mapping is dropped,
                // the file lists are refreshed, and the frame joins the undo composite. A result
                // of 2 only refreshes the file lists.
                if (result > 0)
                {
                    didDelete = true;

                    if (result == 1)
                    {
                        removeNameMapping(frame.GetDisplayTitle());
                        ExternalFileManager.get().updateFileLists();

                        this.undoRedoManager.addFrameToComposite(frame);

                        cnt--;
                        i--;

                    }
                    else if (result == 2)
                    {
                        ExternalFileManager.get().updateFileLists();
                    }
                }

            }

            // Selected connections are removed only when no frame item was deleted. Either way the
            // loop below clears every connection's selection flag.
            if (!didDelete)
            {
                removeSelectedConnection();
            }

            // since the scenEdit not remove anything it must be done
            // manualy
            for (int i = 0; i < this.theConnections.Count; i++)
            {
                ((Connection)this.theConnections[i]).isSelected = false;
            }


            // An empty composite means nothing was removed, so the user hears a beep and the
            // composite is discarded. Otherwise it is committed and the file is marked changed.
            if (this.undoRedoManager.CompositeCount != 0)
            {
                this.undoRedoManager.finishComposite();
                setFileChanged();
            }
            else
            {
                sendTheBeep();
                this.undoRedoManager.resetComposite();
            }
        }

        /// <summary>
        /// F1 opens help and marks the key handled. Delete uses the lastKeyDown guard, so holding
        /// the key deletes once until KeyUp clears it.
        /// </summary>
        private void OnPanelKeyPressed(object sender, System.Windows.Forms.KeyEventArgs ke)
        {
            //F1
            if (ke.KeyCode == System.Windows.Forms.Keys.F1)
            {
                ShowHelp();
                ke.Handled = true;
                return;
            }
            else if (ke.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                if (!Keys.Delete.ToString().Equals(this.lastKeyDown))
                    this.deleteTool_actionPerformed();
            }
            else if (ke.KeyCode == System.Windows.Forms.Keys.C)
            {
                // The modifier check is an exact match, so Ctrl+C copies but Ctrl+Shift+C does
                // not.
                if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                    this.bigPanel_copyFrames();
            }
            else if (ke.KeyCode == System.Windows.Forms.Keys.V)
            {
                if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                    this.bigPanel_pasteFrames();
            }

            // Recorded after handling, so the guard only blocks the next repeat of the same key.
            this.lastKeyDown = ke.KeyCode.ToString();
        }

        /// <summary>
        /// Sets the runtime mode before layoutTools, because layoutTools queries that mode. The
        /// window title is also saved in windowTitle.
        /// </summary>
        private void SetSimManMode(bool encrypted)
        {
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMMAN, encrypted);

            if (!ScenEdit.applicationStartedInLayoutDialogMode)
            {
                Params.dbPriOut("Reading profile data...", 1);
            }

            scenarioNameLabel.Text = "<SimMan>";
            this.Text = Params.resTranslate("Zalrevel Scenario Editor for SimMan 3G");
            windowTitle = this.Text;

            this.layoutTools();
        }

        /// <summary>
        /// Same sequence as SetSimManMode, but for the other mode and always with encryption off.
        /// </summary>
        private void SetSimBabyMode()
        {
            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMBABY, false);

            if (!ScenEdit.applicationStartedInLayoutDialogMode)
            {
                Params.dbPriOut("Reading profile data...", 1);
            }

            scenarioNameLabel.Text = "<SimBaby>";
            this.Text = Params.resTranslate("Zalrevel Scenario Editor for SimBaby");
            windowTitle = this.Text;

            this.layoutTools();
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public static bool IsHandlerMode()
        {
            return false;
        }

        /// <summary>
        /// Outside the SIMMAN mode, the torso motion tool is moved to the top-left of its
        /// container.
        /// </summary>
        private void layoutTools()
        {
            if (!RuntimeModeController.IsSimManMode())
            {
                torsoMotionActionTool.Location = new System.Drawing.Point(4, 4);
            }
        }

        /// <summary>
        /// Hiding shrinks the tool box to 5 pixels and makes it invisible. Showing restores
        /// rememberToolBoxWidth, so that field must hold a real width first. The drawing panel is
        /// then laid out from the tool box's right edge to fill the rest of panel1, minus 5 pixels
        /// of height.
        /// </summary>
        private void minimizeToolBox(bool show)
        {
            if (show)
            {
                this.inputOutputPanel.Width = this.rememberToolBoxWidth;
                this.inputOutputPanel.Visible = true;
            }
            else
            {
                this.inputOutputPanel.Width = 5;
                this.inputOutputPanel.Visible = false;
            }

            this.panel2.Location = new Point(this.inputOutputPanel.Right, 0);
            this.panel2.Size = new Size(this.panel1.Width - this.panel2.Left, this.panel1.Height - 5);
        }

        /// <summary>
        /// Silently ignores anything that is not a ToolStripButton. It uses the same DrawState
        /// mapping as toolClicked but does not change any Checked state, open menus or reset the
        /// GUI state.
        /// </summary>
        public void selectTheObject(object tool)
        {
            if (!(tool is System.Windows.Forms.ToolStripButton))
                return;

            this.selectedTool = tool;
            this.DrawState = 4;

            if (this.selectedTool == this.createFrameToolStripButton)
                this.DrawState = 2;
            else if (this.selectedTool == this.connectToolStripButton)
                this.DrawState = 3;
            else if (this.selectedTool == this.selectToolStripButton)
                this.DrawState = 1;
        }

        /* Select this tool, so that last selected tool will be unselect */
        public void unselectAll()
        {
            // Makes the select tool current, which puts DrawState back to 1.
            this.selectTheObject(this.selectToolStripButton);
        }

        /// <summary>
        /// Releases the pressed toggle button without re-entering onToggleDown and unchecks the
        /// pressed tool button. Both fields keep their references afterwards.
        /// </summary>
        private void deselectToolPressedDown()
        {
            if (this.toolPressedDown != null)
            {
                this.toolPressedDown.Toggled -= this.standardHandler;
                this.toolPressedDown.Active = false;
                this.toolPressedDown.Toggled += this.standardHandler;
            }

            if (this.toggleButtonPressedDown != null)
            {
                if (this.toggleButtonPressedDown.GetType() == typeof(ToolStripButton))
                {
                    ((ToolStripButton)this.toggleButtonPressedDown).Checked = false;
                }
                else if (this.toggleButtonPressedDown.GetType() == typeof(SAPSButton))
                {
                    ((SAPSButton)this.toggleButtonPressedDown).Checked = false;
                }
            }
        }

        /// <summary>
        /// Deselect all tool buttons, meaning it's not selected to be pressed down
        /// </summary>
        private void deselectAllTools()
        {
            // Unchecks every tool strip button and SAPS button. toolPressedDown and
            // toggleButtonPressedDown are not changed.
            foreach (ToolStripButton item in this.toolStripTools)
            {
                item.Checked = false;
            }

            foreach (SAPSButton item in this.mySAPSButtons)
            {
                item.Checked = false;
            }
        }

        public void addConnection(Connection c)
        {
            this.theConnections.Add(c);
        }


        /// <summary>
        /// Reads one connection per token until the "#EndConnections" marker, adding each to both
        /// the returned list and theConnections. Flags are recomputed after each connection. If the
        /// tokens run out first, the connections read so far are returned.
        /// </summary>
        private ArrayList loadConnections(SupportClass.Tokenizer st)
        {
            ArrayList connections = new ArrayList();
            while (st.HasMoreTokens())
            { //Da Loop!
                string csvline = st.NextToken();
                if (csvline.Equals("#EndConnections"))
                    return connections;
                Connection newCdata = new Connection(this, csvline);
                connections.Add(newCdata);
                this.theConnections.Add(newCdata);
                this.updateAllCanvasConnectionFlags();
            }

            return connections;
        }

        /// <summary>
        /// Fills the caller's list without adding to theConnections. Because
        /// updateAllCanvasConnectionFlags only looks at theConnections, these connections do not
        /// mark any frame areas.
        /// </summary>
        private void loadConnections(SupportClass.Tokenizer st, ArrayList connections)
        {
            while (st.HasMoreTokens())
            {
                //Da Loop!
                string csvline = st.NextToken();
                if (csvline.Equals("#EndConnections"))
                {
                    return;
                }
                else
                {
                    Connection newCdata = new Connection(this, csvline);
                    connections.Add(newCdata);
                    this.updateAllCanvasConnectionFlags();
                }
            }
        }

        /// <summary>
        /// Clears the connection flags on every frame, then flags the source area of each
        /// connection in theConnections. A frame with outgoing lines from two areas gets both areas
        /// flagged.
        /// </summary>
        public void updateAllCanvasConnectionFlags()
        {
            /* Reset all connection flags */
            foreach (object i in panel2.Controls)
            {
                ((FrameIconComponent)i).resetCanvasConnectionFlags();
            }

            /* Set connection flags where there is a line */
            if (this.theConnections != null && this.theConnections.Count > 0)
            {
                foreach (Connection c in this.theConnections)
                {
                    FrameIconComponent src = c.sourceComponent;
                    int area_num = c.StartArea;
                    src.getCanvasFromPartNum(area_num).hasConnection = true;
                }
            }

            /* Refresh panel (incase no changes where made, Windows XP usually doesn't refresh the controls without this) */
            panel2.Invalidate(true);
        }

        /// <summary>
        /// Draws connections in list order on the caller's Graphics, so later lines paint over
        /// earlier ones.
        /// </summary>
        public void drawAllConnections(Graphics g)
        {
            int i = this.theConnections.Count;

            for (int cnt = 0; cnt < i; cnt++)
            {
                ((Connection)this.theConnections[cnt]).DrawTheLine(g);
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when s is the source of no connection, so callers
        /// must check for null. An exception stops the scan and returns what was found so far.
        /// </summary>
        public System.Collections.ArrayList getAllSrcConnections(FrameIconComponent s)
        {
            int i = this.theConnections.Count;
            System.Collections.ArrayList connections = null;
            for (int cnt = 0; cnt < i; cnt++)
            {
                try
                {
                    Connection c = (Connection)this.theConnections[cnt];
                    if (c.sourceComponent == s)
                    {
                        if (connections == null)
                        {
                            connections = new System.Collections.ArrayList();
                        }
                        connections.Add(c);
                    }
                }
                catch (System.Exception e)
                {
                    e.ToString();
                    break;
                }
            }

            return connections;
        }

        /// <summary>
        /// Same contract as getAllSrcConnections but matches the destination frame: null when there
        /// are none, partial on exception.
        /// </summary>
        public System.Collections.ArrayList getAllDstConnections(FrameIconComponent s)
        {
            int i = this.theConnections.Count;
            System.Collections.ArrayList connections = null;
            for (int cnt = 0; cnt < i; cnt++)
            {
                try
                {
                    Connection c = (Connection)this.theConnections[cnt];
                    if (c.destComponent == s)
                    {
                        if (connections == null)
                        {
                            connections = new System.Collections.ArrayList();
                        }
                        connections.Add(c);
                    }
                }
                catch (System.Exception e)
                {
                    e.ToString();
                    break;
                }
            }

            return connections;
        }

        /// <summary>
        /// Removes every connection that starts or ends at s. Each removal shrinks the list, so cnt
        /// and i step back to recheck the shifted index. For example, with connections [A, B] both
        /// on s, A is removed at index 0, the loop rechecks index 0 and finds B. Every removal is
        /// added to the current undo composite.
        /// </summary>
        public void removeAllConnections(FrameIconComponent s)
        {
            int i = this.theConnections.Count;
            Graphics gfx = this.panel2.CreateGraphics();

            for (int cnt = 0; cnt < i; cnt++)
            {
                Connection c = (Connection)this.theConnections[cnt];
                if (c.sourceComponent == s || c.destComponent == s)
                {
                    removeConnection(c, gfx); // method call to remove a connection

                    i--;
                    cnt--;
                }
            }

            updateAllCanvasConnectionFlags();
        }

        /// <summary>
        /// Removes all selected connections, adding each to the undo composite and marking the file
        /// changed for each one. Flags are recomputed once at the end.
        /// </summary>
        public void removeSelectedConnection()
        {
            int i = this.theConnections.Count;
            Graphics gfx = this.panel2.CreateGraphics();

            for (int cnt = 0; cnt < i; cnt++)
            {
                Connection c = (Connection)this.theConnections[cnt];
                if (c.isSelected)
                {
                    removeConnection(c, gfx); // method call to remove a connection

                    i--;
                    cnt--;
                    setFileChanged();
                }
            }

            updateAllCanvasConnectionFlags();
        }

        /// <summary>
        /// Helper method to commit the removal of a connection from 
        /// the collection as well as removing the visual representation
        /// of it.
        /// </summary>
        /// <param name="_c">The connection that is about to be removed.</param>
        /// <param name="g">Graphics context used to clear up the visual element of the connection.</param>
        private void removeConnection(Connection _c, Graphics g)
        {
            // Removing the visual representation of the connection from the graphics context.
            _c.EraseLine(g);

            // Physically removing the connection from the collection.
            this.theConnections.Remove(_c);

            // Adding the newly removed connection to the composite undo action
            this.undoRedoManager.addConnectionToComposite(_c);
        }

        /// <summary>
        /// Draws all connections on the frame panel.
        /// </summary>
        public void drawAllConnections()
        {
            // Any drawing failure is swallowed, so the lines may simply not appear.
            try
            {
                Graphics g = this.panel2.CreateGraphics();

                foreach (Connection c in this.theConnections)
                {
                    c.DrawTheLine(g);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the first connection in list order that contains the point. It marks that
        /// connection selected and repaints its source frame. Selections on other connections are
        /// left as they are, and null means nothing was hit.
        /// </summary>
        public Connection checkIfHitOnLine(int x, int y)
        {
            int i = this.theConnections.Count;

            for (int cnt = 0; cnt < i; cnt++)
            {
                Connection c = (Connection)this.theConnections[cnt];
                if (c.inside(x, y))
                {
                    c.isSelected = true;
                    c.sourceComponent.Invalidate(true);
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Plain wrapper around _conversionOK with no extra logic.
        /// </summary>
        private bool ConversionOK
        {
            get { return this._conversionOK; }
            set { this._conversionOK = value; }
        }
    }
}
