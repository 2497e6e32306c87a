/*
 * Loads the starting diagram from a zipped template, with a single locked "Initial State" frame as
 * the fallback, and manages selection and movement of frame icons and connections on the diagram
 * canvas panel2. It also turns saved class names or the currently selected toolbar tool into
 * ScenarioElement dialogs. The click and double-click handlers store the target frame in
 * selectedFrameIcon and the edited row in savedComponent, record undo state, and show the dialog.
 * They then pass the element to OnScenarioElementClosed, which either commits it through
 * onScenarioElementOk or restores the selection, and disposes it. Icon moves are grouped into one
 * composite undo step, and a rubber-band drag on the panel selects the icons it encloses.
 */
using ElteNo;
using SAPSMenuItemsLib;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using ToolStripItem = System.Windows.Forms.ToolStripItem;

namespace SimMan
{
	public partial class ScenEdit : Form
	{
		/// <summary>
		/// Reads the default frame template line by line. Marker lines hand the shared tokenizer to
		/// section loaders, which consume their own lines, so the loop carries on after each
		/// section. Reaching "#EndSavedDiagram" finishes the start frame and returns early. An
		/// empty file, a missing end marker or any exception all fall through to the setNindex call
		/// at the bottom.
		/// </summary>
		public void loadFrame0()
		{
			try
			{
				// Reset first, so a template without a "# Code generator:" line leaves NoVersion
				// rather than the previous scenario's value.
				this.setLoadedScenarioCodeGenVersionString(NoVersion);
				TCLCodeLoader tclloader = TCLCodeLoader.Get(this);
				string sourcefiledir = Params.CodeBase + "template\\";
				string sourcefilecode = tclloader.loadFileFromZip(Params.DEFAULTFRAME_FILENAME, sourcefiledir);
				// Empty content counts as a failed load: beep and build the blank start frame
				// instead of parsing.
				if (sourcefilecode.Length == 0)
				{
					Console.WriteLine("Code loader error: unable to load " + Params.DEFAULTFRAME_FILENAME + " from " + sourcefiledir);
					this.sendTheBeep();
					this.loadEmptyFrame0();
				}
				else
				{
					SupportClass.Tokenizer sourceSt = new SupportClass.Tokenizer(sourcefilecode, "\n");
					while (sourceSt.HasMoreTokens())
					{
						string tok = sourceSt.NextToken();
						if (tok.StartsWith("# Code generator:"))
						{
							this.setLoadedScenarioCodeGenVersionString(tok);
						}
						else if (tok.Equals("#FrameIconComponents"))
						{
							// The section loaders read from the same tokenizer, so the lines they
							// consume are not seen again by this loop.
							this.loadFrameIconComponents(sourceSt);
						}
						else if (tok.Equals("#Connections"))
						{
							this.loadConnections(sourceSt);
						}
						else if (tok.Equals("#EndSavedDiagram"))
						{
							// Called here because the return below skips the call at the end of
							// the method.
							this.setNindex();

							// Every panel2 control is cast to BaseFrameIconComponent, so the
							// canvas must hold only frame icons. The first icon whose nativeID
							// matches the start-frame internal name gets the translated title and
							// loses renaming.
							foreach (BaseFrameIconComponent cpnt in this.panel2.Controls)
							{
								if (cpnt.nativeID.Equals(Params.resNoTranslate("INTERNALNAME_STARTFRAME")))
								{
									cpnt.SetDisplayTitle(Params.resTranslate("Initial State"));
									cpnt.AllowRenameFrame = false;
									break;
								}
							}
							return;
						}
					}
				}
			}
			catch (Exception e)
			{
				// The diagram is deleted before the fallback frame is added, so partly loaded
				// frames do not stay next to the new start frame.
				Console.WriteLine("Code loader error: " + e);
				this.sendTheBeep();
				this.deleteCurrentDiagram();
				this.loadEmptyFrame0();
			}
			// Reached after an empty file, a caught exception, or a template that ends without
			// "#EndSavedDiagram".
			this.setNindex();
		}

		/// <summary>
		/// Builds the single start frame used when no template can be loaded. It is flagged
		/// initial, has a fixed translated title and cannot be renamed.
		/// </summary>
		public void loadEmptyFrame0()
		{
			FrameIconComponent fic = new FrameIconComponent(Params.resNoTranslate("INTERNALNAME_STARTFRAME"), this, this.panel2);
			fic.SetDisplayTitle(Params.resTranslate("Initial State"));
			fic.initial = true;
			// add to diagram canvas
			this.panel2.Controls.Add(fic);
			// The event and action click handlers route clicks on this frame to the dialog logic
			// below; MouseEnter moves focus to the editor.
			fic.EventsClicked += OnEventsClicked;
			fic.ActionsClicked += OnActionsClicked;
			fic.MouseEnter += this.setFocusHandler;
			fic.SetDisplayTitle(Params.resTranslate("Initial State"));
			fic.AllowRenameFrame = false;
		}

		public string getLoadedScenarioCodeGenVersionString()
		{
			return this.loadedScenarioCodeGenVersion;
		}

		/// <summary>
		/// Returns the first three characters of the stored version string. Substring throws if
		/// that string is shorter than three characters.
		/// </summary>
		public string getLoadedScenarioCodeGenVersionNumber()
		{
			return this.loadedScenarioCodeGenVersion.Substring(0, 3);
		}

		/// <summary>
		/// Clears the whole selection. Each icon is told to unselect, while connections only have
		/// their flag cleared. lastKeyDown is reset to a single space.
		/// </summary>
		public void unselectFrameIcons()
		{
			this.lastKeyDown = " ";
			int N = this.panel2.Controls.Count;
			foreach (object cpnt in this.panel2.Controls)
			{
				((BaseFrameIconComponent)cpnt).unselect();
			}
			foreach (object conn in this.theConnections)
			{
				((Connection)conn).isSelected = false;
			}
		}

		/// <summary>
		/// Erases the rubber-band outline by drawing it again in the panel's background colour.
		/// Connections are then redrawn because the erase can paint over lines that cross the
		/// outline.
		/// </summary>
		protected void bigPanel_eraseSelectionRectangle()
		{
			Graphics g = this.panel2.CreateGraphics();
			Pen pen = new Pen(this.panel2.BackColor);
			g.DrawRectangle(pen, this.selectionRectangle.X, this.selectionRectangle.Y, this.selectionRectangle.Width, this.selectionRectangle.Height);
			g.Dispose();
			pen.Dispose();
			this.drawAllConnections();
		}

		/// <summary>
		/// Invalidate(false) repaints each icon without forcing its child controls to repaint.
		/// </summary>
		private void drawAllBorders()
		{
			foreach (object obj in this.panel2.Controls)
			{
				BaseFrameIconComponent frameIconComponent = (BaseFrameIconComponent)obj;
				frameIconComponent.Invalidate(false);
			}
		}

		/// <summary>
		/// Moves every selected icon by offset inside one composite undo step. Each entry records
		/// the distance the icon's Location actually changed, so undo follows the icon even if
		/// translate places it differently from the raw offset. Example: an icon at (100,50) moved
		/// by (20,-10) to (120,40) records (20,-10).
		/// </summary>
		public void moveSelectedComponents(Point offset)
		{
			bool anythingIsMoved = false;
			int N = this.panel2.Controls.Count;
			Graphics g = this.panel2.CreateGraphics();
			this.undoRedoManager.startComposite();
			for (int i = 0; i < N; i++)
			{
				BaseFrameIconComponent fic = (BaseFrameIconComponent)this.panel2.Controls[i];
				Rectangle bounds = new Rectangle(fic.Bounds.X, fic.Bounds.Y, fic.Width, fic.Height);
				bool isSelected = fic.isSelected;
				if (isSelected)
				{
					// The selection outline is erased at the old position before moving, so no
					// stale outline stays behind.
					fic.eraseSelectionRectangle(g);
					Point preMovePoint = fic.Location;
					fic.translate(offset);
					Point postMovePoint = fic.Location;
					Point movedDistance = new Point(postMovePoint.X - preMovePoint.X, postMovePoint.Y - preMovePoint.Y);
					this.undoRedoManager.addChangeFrameLocationToComposite(fic.nativeID, movedDistance);
					anythingIsMoved = true;
				}
			}
			// Only a real move repaints, commits the composite and marks the file changed. With
			// nothing selected, resetComposite drops the empty composite so no no-op undo step is
			// created.
			if (anythingIsMoved)
			{
				this.panel2.Invalidate();
				this.panel2.Update();
				Graphics gr = this.panel2.CreateGraphics();
				this.drawAllConnections(gr);
				gr.Dispose();
				this.undoRedoManager.finishComposite();
				setFileChanged();
			}
			else
			{
				this.undoRedoManager.resetComposite();
			}
		}

		/// <summary>
		/// Drag preview: draws the selected icons' skeleton outlines shifted by offset without
		/// moving the controls, then redraws connections on the same Graphics. It creates no undo
		/// entry and does not mark the file changed; moveSelectedComponents does the real move.
		/// </summary>
		public void moveSelectedComponentSkeletons(Point offset)
		{
			int N = this.panel2.Controls.Count;
			Graphics g = this.panel2.CreateGraphics();
			for (int i = 0; i < N; i++)
			{
				BaseFrameIconComponent fic = (BaseFrameIconComponent)this.panel2.Controls[i];
				Rectangle bounds = new Rectangle(fic.Bounds.X, fic.Bounds.Y, fic.Width, fic.Height);
				if (fic.isSelected)
				{
					fic.moveSkeleton(g, offset);
				}
			}
			this.drawAllConnections(g);
		}

		/// <summary>
		/// Convenience overload that passes false for the dialog flag.
		/// </summary>
		public static ScenarioElement getScenarioElement(string className)
		{
			return ScenEdit.getScenarioElement(className, false);
		}

		/// <summary>
		/// Factory that maps a saved element name to a new, empty ScenarioElement. Any namespace
		/// prefix up to the last '.' is stripped, so "SimMan.SetECG" becomes "SetECG". An unknown
		/// name returns null, and each caller checks for that.
		/// </summary>
		public static ScenarioElement getScenarioElement(String theClass, bool showDialog)
		{
			ScenarioElement ret = null;
			int pos = theClass.LastIndexOf(".");
			if (pos != -1)
			{
				theClass = theClass.Substring(pos + 1);
			}
			// Some names share a class: "CommentAction" and "DebriefCommentAction" both build
			// DebriefCommentAction, "XRayAction" and "MediaAction" both build MediaAction, and
			// "AirwayOpenEvent" builds HeadTilt_ChinLift_Event.
			if (theClass.Equals("SetPaceCaptureLevel"))
			{
				ret = new SetPaceCaptureLevel();
			}
			else if (theClass.Equals("SoundAction"))
			{
				ret = new SoundAction();
			}
			else if (theClass.Equals("AirwayAction"))
			{
				ret = new AirwayActionSAPS();
			}
			else if (theClass.Equals("TimeoutAction"))
			{
				ret = new TimeoutAction();
			}
			else if (theClass.Equals("SetECG"))
			{
				ret = new SetECG(Params.ECGLoader);
			}
			else if (theClass.Equals("DefibEnabled"))
			{
				ret = new DefibEnabled();
			}
			else if (theClass.Equals("VitalSignsAction"))
			{
				ret = new VitalSignsAction();
			}
			else if (theClass.Equals("BreathingAction"))
			{
				ret = new BreathingAction();
			}
			else if (theClass.Equals("VocalSoundsAction"))
			{
				ret = new VocalSoundsAction();
			}
			else if (theClass.Equals("BPAction"))
			{
				ret = new BPAction();
			}
			else if (theClass.Equals("TrendAction"))
			{
				ret = new TrendAction();
			}
			else if (theClass.Equals("TrendMaxMinAction"))
			{
				ret = new TrendMaxMinAction();
			}
			else if (theClass.Equals("CommentAction"))
			{
				ret = new DebriefCommentAction();
			}
			else if (theClass.Equals("DebriefCommentAction"))
			{
				ret = new DebriefCommentAction();
			}
			else if (theClass.Equals("FontanelleAction"))
			{
				ret = new FontanelleAction();
			}
			else if (theClass.Equals("TorsoMotionAction"))
			{
				ret = new TorsoMotionAction();
			}
			else if (theClass.Equals("MuscleToneAction"))
			{
				ret = new TorsoMotionAction();
			}
			else if (theClass.Equals("XRayAction"))
			{
				ret = new MediaAction();
			}
			else if (theClass.Equals("MediaAction"))
			{
				ret = new MediaAction();
			}
			else if (theClass.Equals("PulseStrengthAction"))
			{
				ret = new PulseStrengthAction();
			}
			else if (theClass.Equals("GenericHandlerAction"))
			{
				ret = new GenericHandlerAction();
			}
			else if (theClass.Equals("DrugHandlerAction"))
			{
				ret = new DrugHandlerAction();
			}
			else if (theClass.Equals("AirwayHandlerAction"))
			{
				ret = new AirwayHandlerAction();
			}
			else if (theClass.Equals("VocalSoundHandlerAction"))
			{
				ret = new VocalSoundHandlerAction();
			}
			else if (theClass.Equals("GenericAction: EyesAction"))
			{
				ret = new EyesAction();
			}
			else if (theClass.Equals("GenericAction: BleedingAction"))
			{
				ret = new BleedingAction();
			}
			else if (theClass.Equals("GenericAction: FluidsAction"))
			{
				ret = new FluidsAction();
			}
			else if (theClass.Equals("GenericAction: ConvulsionsAction"))
			{
				ret = new ConvulsionsAction();
			}
			else if (theClass.Equals("GenericAction: SoundAction"))
			{
				ret = new SoundActionSAPS();
			}
			else if (theClass.Equals("GenericAction: EnergyThresholdAction"))
			{
				ret = new EnergyThresholdAction();
			}
			else if (theClass.Equals("Seizure"))
			{
				ret = new SeizureAction();
			}
			else if (theClass.Equals("ChestriseAction"))
			{
				ret = new ChestRiseAction();
			}
			else if (theClass.Equals("ObstructionModeAction"))
			{
				ret = new ObstructionModeAction();
			}
			else if (theClass.Equals("BoggyUt"))
			{
				ret = new BoggyUterusAction();
			}
			else if (theClass.Equals("UrinePress"))
			{
				ret = new UrinePressureAction();
			}
			else if (theClass.Equals("UtBleed"))
			{
				ret = new UterusBleedAction();
			}
			else if (theClass.Equals("CardioTocoGraphAction"))
			{
				ret = new CardioTocoGraphAction();
			}
			else if (theClass.Equals("ParameterLimitsEvent"))
			{
				ret = new ParameterLimitsEvent();
			}
			else if (theClass.Equals("PrecordialThumpEvent"))
			{
				ret = new PrecordialThumpEvent();
			}
			else if (theClass.Equals("PulseCheckEvent"))
			{
				ret = new PulseCheckEvent();
			}
			else if (theClass.Equals("DefibEvent"))
			{
				ret = new DefibEvent();
			}
			else if (theClass.Equals("PacingEvent"))
			{
				ret = new PacingEvent();
			}
			else if (theClass.Equals("StomachDistentionEvent"))
			{
				ret = new StomachDistentionEvent();
			}
			else if (theClass.Equals("ABCActionEvent"))
			{
				ret = new ABCActionEvent();
			}
			else if (theClass.Equals("CPREvent"))
			{
				ret = new CPREvent();
			}
			else if (theClass.Equals("MiscActionEvent"))
			{
				ret = new MiscActionEvent();
			}
			else if (theClass.Equals("MedicationEvent"))
			{
				ret = new MedicationEvent();
			}
			else if (theClass.Equals("TextEvent"))
			{
				ret = new TextEvent();
			}
			else if (theClass.Equals("TimeEvent"))
			{
				ret = new TimeEvent();
			}
			else if (theClass.Equals("HeadTilt_ChinLift_Event"))
			{
				ret = new HeadTilt_ChinLift_Event();
			}
			else if (theClass.Equals("HeadTilt_ChinLift_Event_Seperate"))
			{
				ret = new HeadTilt_ChinLift_Event_Seperate();
			}
			else if (theClass.Equals("AirwayOpenEvent"))
			{
				ret = new HeadTilt_ChinLift_Event();
			}
			else if (theClass.Equals("CustomActionsInput"))
			{
				ret = new CustomActionsInput();
			}
			else if (theClass.Equals("ManikinShakeEvent"))
			{
				ret = new ManikinShakeEvent();
			}
			else if (theClass.Equals("DrugInputs"))
			{
				// Building DrugInputs loads the drug list, so the wait cursor is shown around the
				// constructor.
				Cursor.Current = Cursors.WaitCursor;
				ret = new DrugInputs(DrugList.get());
				Cursor.Current = Cursors.Default;
			}
			else if (theClass.Equals("GenericEvent: MenuItemEvent"))
			{
				// The method is static, so the menu comes from the instance returned by Get().
				MenuItemEvent mie = new MenuItemEvent();
				mie.initialize(Get().manikinEventMenu);
				ret = mie;
			}
			else if (theClass.Equals("GenericEvent: StopLowerBleedingEvent"))
			{
				ret = new StopBleedingEvent(StopBleedingEvent.BleedingLocation.LOWER);
			}
			else if (theClass.Equals("GenericEvent: StopUpperBleedingEvent"))
			{
				ret = new StopBleedingEvent(StopBleedingEvent.BleedingLocation.UPPER);
			}
			else if (theClass.Equals("GenericEvent: IntubationEvent"))
			{
				ret = new IntubationEvent();
			}
			else if (theClass.Equals("GenericEvent: OxygenTherapyEvent"))
			{
				ret = new VentilationAndOxygenTherapyEvent();
			}
			else if (theClass.Equals("GenericEvent: Jaw thrust"))
			{
				ret = new headTiltJawThrustInput(headTiltJawThrustInput.headTiltMode.JAW_THRUST);
			}
			else if (theClass.Equals("GenericEvent: Head tilt/chin lift"))
			{
				ret = new headTiltJawThrustInput(headTiltJawThrustInput.headTiltMode.HEAD_TILT);
			}
			return ret;
		}

		/// <summary>
		/// Commits an accepted dialog, and only when a target frame is set. onRequestFinished gets
		/// the element, the row saved when the dialog opened, and whether the attributes changed.
		/// Both branches clear selectedFrameIcon and lastClickedFrame, and only a change marks the
		/// file dirty.
		/// </summary>
		public void onScenarioElementOk(ScenarioElement se)
		{
			if (this.selectedFrameIcon != null)
			{
				if (se.Name.Equals("SetECG"))
				{
					// Records the accepted ECG settings in Params.
					Params.LAST_ECG_ATTRIBUTES = se.getAttributes();
				}
				if (this.somethingChanged(se))
				{
					Console.WriteLine("Something has changed");
					this.selectedFrameIcon.onRequestFinished(se, this.savedComponent, true);
					setFileChanged();
					this.selectedFrameIcon = null;
					this.lastClickedFrame = null;
				}
				else
				{
					this.selectedFrameIcon.onRequestFinished(se, this.savedComponent, false);
					this.lastClickedFrame = null;
					this.selectedFrameIcon = null;
				}
				// Media elements can reference external files, so the file lists are refreshed
				// after one is accepted.
				if (se.Name.Equals("MediaAction") || se.Name.Equals("XRayAction"))
				{
					ExternalFileManager.get().updateFileLists();
				}
				// For these three event types a MedicationDialog is built and saveAndClose is
				// called on it; it is never shown.
				if (se.Name.Equals("ABCActionEvent") || se.Name.Equals("MiscActionEvent") || se.Name.Equals("MedicationEvent"))
				{
					MedicationDialog mdlg = new MedicationDialog(this);
					mdlg.saveAndClose();
				}
				if (se is GenericHandlerAction)
				{
					extraUtil.isAscii(se.getAttributes(), this, true);
				}
			}
		}

		/// <summary>
		/// Null last-shown attributes count as a change, so a newly created element is always
		/// committed as changed. Otherwise the attributes must differ exactly from those recorded
		/// when the dialog was shown.
		/// </summary>
		private bool somethingChanged(ScenarioElement _se)
		{
			if (Params.LAST_DIALOG_SHOWN_ATTRIBUTES == null)
			{
				return true;
			}
			return !Params.LAST_DIALOG_SHOWN_ATTRIBUTES.Equals(_se.getAttributes());
		}

		/// <summary>
		/// Reopens an existing action from its stored class name and attribute string. The target
		/// frame and row are set before the lookup, so an unknown class name leaves them set but
		/// shows nothing. The result is read as soon as showThis returns.
		/// </summary>
		public void OnActionsDblClicked(string className, string attr, BaseFrameIconComponent fic)
		{
			this.selectedFrameIcon = fic;
			this.savedComponent = fic.pendingModComponent;
			ScenarioElement se = ScenEdit.getScenarioElement(className);
			if (se != null)
			{
				se.UnPackAttributes(attr);
				se.StartPosition = FormStartPosition.CenterParent;
				Params.saveStateForUndo(se);
				se.setAttributes();
				se.showThis(this);
				this.OnScenarioElementClosed(se);
				this.panel2.Invalidate(true);
				this.setGUIState(ScenEdit.userState.NONE);
			}
		}

		/// <summary>
		/// Only in DrawState 4 does a click on a frame's action area build a new action from the
		/// selected output tool, matched by reference against each tool field. Here xrayActionTool
		/// builds XRayAction and the media tool builds MediaAction(this), unlike the name factory
		/// above.
		/// </summary>
		protected void OnActionsClicked(object sender, EventArgs e)
		{
			if (this.DrawState == 4)
			{
				BaseFrameIconComponent cpnt = (BaseFrameIconComponent)sender;
				this.savedComponent = cpnt.pendingModComponent;
				if (cpnt == null)
				{
					return;
				}
				ScenarioElement scenarioElem = null;
				if (this.selectedTool == this.pacingOutputTool)
				{
					scenarioElem = new SetPaceCaptureLevel();
				}
				else if (this.selectedTool == this.auscultationOutputTool)
				{
					scenarioElem = new SoundActionSAPS();
				}
				else if (this.selectedTool == this.airwayOutputTool)
				{
					scenarioElem = new AirwayActionSAPS();
				}
				else if (this.selectedTool == this.patientTimeOutputTool)
				{
					scenarioElem = new TimeoutAction();
				}
				else if (this.selectedTool == this.ecgOutputTool)
				{
					scenarioElem = new SetECG(Params.ECGLoader);
				}
				else if (this.selectedTool == this.resetShockCountOutputTool)
				{
					scenarioElem = new DefibEnabled();
				}
				else if (this.selectedTool == this.breathingOutputTool)
				{
					scenarioElem = new BreathingAction();
				}
				else if (this.selectedTool == this.vocalSoundOutputTool)
				{
					scenarioElem = new VocalSoundsAction();
				}
				else if (this.selectedTool == this.handlerOutputTool)
				{
					scenarioElem = new GenericHandlerAction();
				}
				else if (this.selectedTool == this.bpOutputTool)
				{
					scenarioElem = new BPAction();
				}
				else if (this.selectedTool == this.trendOutputTool)
				{
					scenarioElem = new TrendAction();
				}
				else if (this.selectedTool == this.trendMaxMinOutputTool)
				{
					scenarioElem = new TrendMaxMinAction();
				}
				else if (this.selectedTool == this.commentOutputTool)
				{
					scenarioElem = new DebriefCommentAction();
				}
				else if (this.selectedTool == this.fontanelleActionTool)
				{
					scenarioElem = new FontanelleAction();
				}
				else if (this.selectedTool == this.torsoMotionActionTool)
				{
					scenarioElem = new TorsoMotionAction();
				}
				else if (this.selectedTool == this.xrayActionTool)
				{
					scenarioElem = new XRayAction();
				}
				else if (this.selectedTool == this.mediaFilesOutputTool)
				{
					scenarioElem = new MediaAction(this);
				}
				else if (this.selectedTool == this.pulseStrengthOutputTool)
				{
					scenarioElem = new PulseStrengthAction();
				}
				else if (this.selectedTool == this.eyesOutputTool)
				{
					scenarioElem = new EyesAction();
				}
				else if (this.selectedTool == this.bleedingOutputTool)
				{
					scenarioElem = new BleedingAction();
				}
				else if (this.selectedTool == this.secretionsOutputTool)
				{
					scenarioElem = new FluidsAction();
				}
				else if (this.selectedTool == this.convulsionsOutputTool)
				{
					scenarioElem = new ConvulsionsAction();
				}
				else if (this.selectedTool == this.monitorControlsOutputTool)
				{
					scenarioElem = new VitalSignsAction();
				}
				else if (this.selectedTool == this.energyThresholdOutputTool)
				{
					scenarioElem = new EnergyThresholdAction();
				}
				if (scenarioElem != null)
				{
					this.selectedFrameIcon = cpnt;
					string attr = cpnt.getActionAttributes(scenarioElem.Name);
					// The tool is cleared before the dialog opens, so each tool selection adds one
					// action.
					this.selectedTool = null;
					scenarioElem.StartPosition = FormStartPosition.CenterParent;
					scenarioElem.UnPackAttributes(attr);
					Params.saveStateForUndo(scenarioElem);
					// An empty attribute string means the frame has no such action yet. Setting
					// null after saveStateForUndo, whatever that call stored, makes
					// somethingChanged report a change, so the new action is committed.
					if (attr == "")
					{
						Params.LAST_DIALOG_SHOWN_ATTRIBUTES = null;
					}
					scenarioElem.setAttributes();
					scenarioElem.showThis(this);
					this.OnScenarioElementClosed(scenarioElem);
				}
				else
				{
					// A selected tool that is not an output tool only beeps and keeps the tool
					// selected.
					this.sendTheBeep();
				}
			}
		}

		/// <summary>
		/// The sender is the event row canvas, and its OutputType and OutputAttr rebuild the saved
		/// event. Undo state is taken from that canvas rather than from the element.
		/// </summary>
		public void OnEventsDblClicked(object sender, FrameIconComponent fic)
		{
			MyCanvas canvas = (MyCanvas)sender;
			this.selectedFrameIcon = fic;
			this.savedComponent = canvas;
			ScenarioElement se = ScenEdit.getScenarioElement(canvas.OutputType);
			if (se != null)
			{
				se.UnPackAttributes(canvas.OutputAttr);
				Params.saveStateForUndo(canvas);
				se.StartPosition = FormStartPosition.CenterParent;
				se.setAttributes();
				if (se is HeadTilt_ChinLift_Event)
				{
					((HeadTilt_ChinLift_Event)se).show3Ginfo();
				}
				se.showThis(this);
				// An accepted edit that clashes with another event in the frame is turned into
				// Retry, so OnScenarioElementClosed takes the cancel path. addEvent is still
				// called whatever the result.
				if (DialogResult.OK == se.DialogResult && !this.eventIsUnique(se, fic, canvas))
				{
					se.DialogResult = DialogResult.Retry;
				}
				CommonActionsHandler.get().addEvent(se);
				this.OnScenarioElementClosed(se);
			}
		}

		/// <summary>
		/// Only in DrawState 4 does a click on the event area build a new event. The tool can be a
		/// SAPS menu item keyed by its Tag, a dedicated input tool, one of two pop-up mini menus,
		/// or the comment tool. A null element at the end means no match and gives a beep.
		/// </summary>
		protected void OnEventsClicked(object sender, EventArgs e, string className)
		{
			FrameIconComponent cpnt = (FrameIconComponent)sender;
			this.savedComponent = cpnt.pendingModComponent;
			if (this.DrawState == 4)
			{
				ScenarioElement scenarioElem = null;
				if (this.selectedTool is SAPSToolStripMenuItemBase)
				{
					SAPSToolStripMenuItemBase selectedMenu = (SAPSToolStripMenuItemBase)this.selectedTool;
					string toolTipText = "";
					if (selectedMenu.Tag is string)
					{
						toolTipText = (string)selectedMenu.Tag;
					}
					else if (selectedMenu.Tag is XmlNode[])
					{
						// The key is the Tag string itself, or the Value of the first XmlNode when
						// the Tag is a node array; any other Tag leaves the key empty.
						toolTipText = ((XmlNode[])selectedMenu.Tag)[0].Value.ToString();
					}
					if (toolTipText == "OpenIntubationDialog")
					{
						scenarioElem = new IntubationEvent();
					}
					else if (toolTipText == "OpenOxygenDialog")
					{
						scenarioElem = new VentilationAndOxygenTherapyEvent();
					}
					else if (toolTipText == "OpenDrugsDialog")
					{
						this.Cursor = Cursors.WaitCursor;
						scenarioElem = new DrugInputs(DrugList.get());
						this.Cursor = Cursors.Default;
					}
					else if (toolTipText == "StopUpperBleeding")
					{
						scenarioElem = new StopBleedingEvent(StopBleedingEvent.BleedingLocation.UPPER);
					}
					else if (toolTipText == "StopLowerBleeding")
					{
						scenarioElem = new StopBleedingEvent(StopBleedingEvent.BleedingLocation.LOWER);
					}
					else if (toolTipText == "Pacing")
					{
						scenarioElem = new PacingEvent(PacingEvent.initialState.pacing);
					}
					else if (toolTipText == "PacingCapture")
					{
						scenarioElem = new PacingEvent(PacingEvent.initialState.pacing_Capture);
					}
					else if (toolTipText == "Ventilations")
					{
						scenarioElem = new CPREvent();
					}
					else if (toolTipText == "Compressions")
					{
						scenarioElem = new CPREvent();
					}
					else if (toolTipText == "Precordial thump")
					{
						scenarioElem = new PrecordialThumpEvent();
					}
					else if (toolTipText == "Use defibrillator")
					{
						scenarioElem = new DefibEvent();
					}
					else if (toolTipText == "Head tilt/chin lift")
					{
						scenarioElem = new headTiltJawThrustInput(headTiltJawThrustInput.headTiltMode.HEAD_TILT);
					}
					else if (toolTipText == "Jaw thrust")
					{
						scenarioElem = new headTiltJawThrustInput(headTiltJawThrustInput.headTiltMode.JAW_THRUST);
					}
					else if (toolTipText == "Check pulse")
					{
						scenarioElem = new PulseCheckEvent();
					}
					else if (scenarioElem == null)
					{
						MenuItemEvent menuItemEvent = new MenuItemEvent();
						menuItemEvent.initialize(selectedMenu);
						scenarioElem = menuItemEvent;
					}
				}
				else if (this.selectedTool == this.rfidDevicesInputTool)
				{
					miniMenu miniM = new miniMenu(Params.resTranslate("Intubate..."), Params.resTranslate("Oxygen therapy..."), null, Params.resTranslate("Ventilation & Oxygen therapy"));
					Point p = this.rfidDevicesInputTool.PointToScreen(new Point(0, 0));
					// The mini menu opens just right of and above the tool button. Example: a
					// 40-wide tool at screen (200,300) gives (230,270).
					miniM.Location = new Point(p.X + this.rfidDevicesInputTool.Width - 10, p.Y - 30);
					miniM.ShowDialog();
					// Closing the mini menu without choosing either entry leaves scenarioElem
					// null, which ends in the beep below.
					if (miniM.startTitle1)
					{
						scenarioElem = new IntubationEvent();
					}
					else if (miniM.startTitle2)
					{
						scenarioElem = new VentilationAndOxygenTherapyEvent();
					}
					miniM.Dispose();
				}
				else if (this.selectedTool == this.precordInputTool)
				{
					scenarioElem = new PrecordialThumpEvent();
				}
				else if (this.selectedTool == this.parameterLimitsInputTool)
				{
					scenarioElem = new ParameterLimitsEvent();
				}
				else if (this.selectedTool == this.pulseInputTool)
				{
					scenarioElem = new PulseCheckEvent();
				}
				else if (this.selectedTool == this.cprInputTool)
				{
					scenarioElem = new CPREvent();
				}
				else if (this.selectedTool == this.defibInputTool)
				{
					scenarioElem = new DefibEvent();
				}
				else if (this.selectedTool == this.pacingInputTool)
				{
					scenarioElem = new PacingEvent();
				}
				else if (this.selectedTool == this.stomachDistentionEventTool)
				{
					scenarioElem = new StomachDistentionEvent();
				}
				else if (this.selectedTool == this.abcInputTool)
				{
					scenarioElem = new ABCActionEvent();
				}
				else if (this.selectedTool == this.miscInputTool)
				{
					scenarioElem = new MiscActionEvent();
				}
				else if (this.selectedTool == this.medicInputTool)
				{
					scenarioElem = new MedicationEvent();
				}
				else if (this.selectedTool == this.eventTimeInputTool)
				{
					scenarioElem = new TimeEvent();
				}
				else if (this.selectedTool == this.headTiltInputTool)
				{
					miniMenu miniM2 = new miniMenu(Params.resTranslate("Head tilt/chin lift"), Params.resTranslate("Jaw thrust"));
					Point p2 = this.headTiltInputTool.PointToScreen(new Point(0, 0));
					miniM2.Location = new Point(p2.X + this.headTiltInputTool.Width - 10, p2.Y - 30);
					miniM2.ShowDialog();
					if (miniM2.startTitle1)
					{
						scenarioElem = new headTiltJawThrustInput(headTiltJawThrustInput.headTiltMode.HEAD_TILT);
					}
					else if (miniM2.startTitle2)
					{
						scenarioElem = new headTiltJawThrustInput(headTiltJawThrustInput.headTiltMode.JAW_THRUST);
					}
					miniM2.Dispose();
				}
				else if (this.selectedTool == this.customActionsInputTool)
				{
					scenarioElem = new CustomActionsInput();
				}
				else if (this.selectedTool == this.drugInputTool)
				{
					this.Cursor = Cursors.WaitCursor;
					scenarioElem = new DrugInputs(DrugList.get());
					this.Cursor = Cursors.Default;
				}
				else if (this.selectedTool == this.commentInputTool)
				{
					// The comment tool edits the comment of the frame's currently selected row
					// instead of creating an event.
					this.OnCommentAdd((MyCanvas)cpnt.selectedItem, cpnt);
					return;
				}
				if (scenarioElem != null)
				{
					this.selectedFrameIcon = cpnt;
					string attr;
					// A MenuItemEvent already has its attributes from initialize; the other events
					// reuse the attributes of the frame's selected event with the same name.
					if (scenarioElem is MenuItemEvent)
					{
						attr = scenarioElem.getAttributes();
					}
					else
					{
						attr = cpnt.GetAttributesOfSelectedEvent(scenarioElem.Name);
					}
					this.selectedTool = null;
					scenarioElem.UnPackAttributes(attr);
					Params.saveStateForUndo((MyCanvas)this.selectedFrameIcon.selectedItem);
					scenarioElem.StartPosition = FormStartPosition.CenterParent;
					scenarioElem.setAttributes();
					scenarioElem.showThis(this);
					// Only accepted events are checked for uniqueness. A clash shows a message in
					// eventIsUnique, becomes Retry and returns before addEvent.
					if (scenarioElem.DialogResult == DialogResult.OK)
					{
						if (!this.eventIsUnique(scenarioElem, cpnt, (MyCanvas)cpnt.selectedItem))
						{
							scenarioElem.DialogResult = DialogResult.Retry;
							this.OnScenarioElementClosed(scenarioElem);
							return;
						}
						CommonActionsHandler.get().addEvent(scenarioElem);
					}
					this.OnScenarioElementClosed(scenarioElem);
					return;
				}
				this.sendTheBeep();
			}
		}

		/// <summary>
		/// Scans the frame's output event rows, skipping the row being edited (currCanvas), and
		/// stops at the first clash with a message box. A non-drug event clashes when it has the
		/// same type and identical attributes, or when eventConflict matches, except on a frame
		/// titled with the translated "eventPanelText". Drug events are compared separately through
		/// checkForDrugConflict.
		/// </summary>
		private bool eventIsUnique(ScenarioElement se, FrameIconComponent current, MyCanvas currCanvas)
		{
			FrameIconComponent curr = current;
			ArrayList currEventOutputs = curr.outputEvents;
			int currOutputSize = currEventOutputs.Count;
			for (int i = 0; i < currOutputSize; i++)
			{
				MyCanvas t = (MyCanvas)currEventOutputs[i];
				if (!(se is DrugInputs) && t != null && curr.GetDisplayTitle() != Params.resTranslate("eventPanelText") && ((t.OutputAttr == se.getAttributes() && se.Name == t.OutputType) || this.eventConflict(se, t)) && currCanvas != t)
				{
					MessageBox.Show(this, string.Format(Params.resTranslate("EventNotUniqueInScenarioFrame"), t.OutputText), Params.resTranslate("EventNotUniqueHeader"));
					return false;
				}
				if (currCanvas != t && this.checkForDrugConflict(se, t))
				{
					MessageBox.Show(this, Params.resTranslate("ErrorDrugConflictInfo"), Params.resTranslate("ErrorDrugConflict"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Both attribute strings must be non-null. Pacing clashes are "C" against a value starting
		/// with "A", in either order. CPR clashes are "VS" or "CS" against "S"; a value containing
		/// "VA" or "CA" or equal to "VB" or "CB" against one starting with "A" or equal to "B", in
		/// either order; and two values both starting with "A". Example: new CPR "S" against an
		/// existing "VS" clashes. ParameterLimitsEvent uses its own check.
		/// </summary>
		private bool eventConflict(ScenarioElement se, MyCanvas eventObject)
		{
			return se.getAttributes() != null && eventObject.OutputAttr != null && ((se is PacingEvent && se.Name == eventObject.OutputType && ((se.getAttributes() == "C" && eventObject.OutputAttr.IndexOf("A") == 0) || (eventObject.OutputAttr == "C" && se.getAttributes().IndexOf("A") == 0))) || (se is CPREvent && se.Name == eventObject.OutputType && (((se.getAttributes() == "VS" && eventObject.OutputAttr == "S") || (se.getAttributes() == "CS" && eventObject.OutputAttr == "S") || (se.getAttributes() == "S" && eventObject.OutputAttr == "VS") || (se.getAttributes() == "S" && eventObject.OutputAttr == "CS") || ((se.getAttributes().IndexOf("VA") >= 0 || se.getAttributes() == "VB") && (eventObject.OutputAttr.IndexOf("A") == 0 || eventObject.OutputAttr == "B")) || ((se.getAttributes().IndexOf("A") == 0 || se.getAttributes() == "B") && (eventObject.OutputAttr.IndexOf("VA") >= 0 || eventObject.OutputAttr == "VB")) || ((se.getAttributes().IndexOf("CA") >= 0 || se.getAttributes() == "CB") && (eventObject.OutputAttr.IndexOf("A") == 0 || eventObject.OutputAttr == "B")) || ((se.getAttributes().IndexOf("A") == 0 || se.getAttributes() == "B") && (eventObject.OutputAttr.IndexOf("CA") >= 0 || eventObject.OutputAttr == "CB")) || (se.getAttributes().IndexOf("A") == 0 && eventObject.OutputAttr.IndexOf("A") == 0)))) || (se is ParameterLimitsEvent && ParameterLimitsEvent.checkForConflict(se, eventObject)));
		}

		/// <summary>
		/// Only a DrugInputs compared with a row of the same type can clash. The row's attributes
		/// are unpacked into a fresh DrugInputs, reloading the drug list each time, and
		/// drugIsUnique decides.
		/// </summary>
		private bool checkForDrugConflict(ScenarioElement se, MyCanvas eventObject)
		{
			if (se == null || eventObject == null)
			{
				return false;
			}
			if (se is DrugInputs && se.Name == eventObject.OutputType)
			{
				DrugInputs di = (DrugInputs)se;
				DrugInputs foundSi = new DrugInputs(DrugList.get());
				foundSi.UnPackAttributes(eventObject.OutputAttr);
				if (!di.drugIsUnique(foundSi))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Edits the comment attached to an event row through a DebriefCommentAction dialog, using
		/// the row's Comment as the attribute string. The tool is cleared so the comment tool works
		/// once per selection.
		/// </summary>
		public void OnCommentAdd(object sender, FrameIconComponent fic)
		{
			MyCanvas canvas = (MyCanvas)sender;
			this.selectedFrameIcon = fic;
			this.selectedTool = null;
			this.savedComponent = canvas;
			ScenarioElement se = ScenEdit.getScenarioElement("DebriefCommentAction");
			if (se != null)
			{
				se.UnPackAttributes(canvas.Comment);
				Params.saveStateForUndo(se);
				se.StartPosition = FormStartPosition.CenterParent;
				se.setAttributes();
				se.showThis(this);
				this.OnScenarioElementClosed(se);
			}
		}

		/// <summary>
		/// Common exit for every dialog. OK commits through onScenarioElementOk. Cancel or Retry
		/// clears the selection but reselects the target frame if it was selected, which needs
		/// selectedFrameIcon to be set, as every caller does before showing. The element is
		/// disposed at the end, so callers must not use it afterwards.
		/// </summary>
		public void OnScenarioElementClosed(ScenarioElement _se)
		{
			if (_se.DialogResult == DialogResult.OK)
			{
				this.onScenarioElementOk(_se);
			}
			else
			{
				bool wasSelected = false;
				if (this.selectedFrameIcon.isSelected)
				{
					wasSelected = true;
				}
				this.unselectFrameIcons();
				if (wasSelected)
				{
					this.selectedFrameIcon.select();
				}
				this.selectedFrameIcon = null;
			}
			this.unselectAll();
			_se.Dispose();
		}

		/// <summary>
		/// Ends a rubber-band drag. The corners are normalised so dragging in any direction works,
		/// and an icon is selected only when it lies strictly inside. Example: from (10,10) to
		/// (200,150), an icon at (20,20) sized 100x80 ends at (120,100) and is selected. Existing
		/// selections are kept, and connections are selected when both of their ends are.
		/// </summary>
		private void bigPanel_MouseUp(object sender, MouseEventArgs e)
		{
			this.isDoingSelect = false;
			this.bigPanel_eraseSelectionRectangle();
			Point p = new Point(e.X, e.Y);
			bool atLeastOneSelected = false;
			int minX = Math.Min(this.startPoint.X, p.X);
			int maxX = Math.Max(this.startPoint.X, p.X);
			int minY = Math.Min(this.startPoint.Y, p.Y);
			int maxY = Math.Max(this.startPoint.Y, p.Y);
			int N = this.panel2.Controls.Count;
			for (int i = 0; i < N; i++)
			{
				BaseFrameIconComponent fic = (BaseFrameIconComponent)this.panel2.Controls[i];
				Rectangle r = fic.Bounds;
				if (r.X > minX && r.Y > minY && r.X + r.Width < maxX && r.Y + r.Height < maxY)
				{
					fic.select();
					atLeastOneSelected = true;
				}
			}
			N = this.theConnections.Count;
			for (int j = 0; j < N; j++)
			{
				Connection conn = (Connection)this.theConnections[j];
				if (conn.destComponent.isSelected && conn.sourceComponent.isSelected)
				{
					conn.select();
				}
			}
			if (atLeastOneSelected)
			{
				this.groupSelected = true;
				this.panel2.Invalidate(true);
			}
			else
			{
				this.groupSelected = false;
			}
			this.enableContextMenu(true);
		}

		/// <summary>
		/// Leaving the panel only ends the drag state; the rectangle on screen is not erased here.
		/// </summary>
		private void bigPanel_MouseLeave(object sender, EventArgs e)
		{
			this.isDoingSelect = false;
		}
	}
}
