/*
 * Handles the scenario editor's diagram panel: mouse selection and frame creation, copying and
 * pasting frames and connections through the clipboard, and opening scenario files, including
 * encrypted ones. Copy writes the selected frames and connections into one text block with
 * createCopyString and puts it on the clipboard under a format name that depends on the runtime
 * mode. Paste reads that block back, rebinds connections to the new frame names, rebuilds the text
 * and hands it to pasteFromString. Loading goes from OnLoad to OpenFile, which decrypts when
 * needed, builds the diagram from a file and resets undo history. The file also collects the
 * events, handlers, trends, sounds and grades that frames use, and walks connections to check that
 * frames are linked.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
// Add components
using SimMan.Remote_Control;
using CryptoAdapterNS;
using System.Collections.Specialized;
using ICSharpCode.SharpZipLib.Zip;
using Simbox.Client;
using System.Collections.Generic;

namespace SimMan
{
    public partial class ScenEdit : System.Windows.Forms.Form
    {
        #region Events

        private void bigPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The key marker is overwritten on every mouse press, so any key sequence being
            // tracked through lastKeyDown starts over after a click.
            lastKeyDown = "¤";
            // While the helper is active, a click on the panel returns the GUI to the NONE state
            // and turns off the context menu before the click is handled.
            if (helperActivated)
            {
                setGUIState(userState.NONE);
                enableContextMenu(false);
            }

            // Starting a rubber-band selection here is what makes BigPanel_MouseMove draw the
            // rectangle. The existing selection is cleared unless exactly Control or exactly Shift
            // is held. Because the test is an equality test, holding Control and Shift together
            // still clears the selection.
            isDoingSelect = true;
            startPoint = new Point(e.X, e.Y);
            if (Control.ModifierKeys != Keys.Control && Control.ModifierKeys != Keys.Shift)
                unselectFrameIcons();

            // Draw state 2 with the create-frame tool places a new frame at the click point. The
            // panel-relative point is stored for drawing, but the undo record gets the absolute
            // position from getAbsPosition, so undo stays correct when the panel is scrolled.
            if ((selectedTool == createFrameToolStripButton) && (DrawState == 2))
            {
                string name = findHighestFrameName();
                createFrame(name, e.X, e.Y);

                Point p_abs = new Point(e.X, e.Y);
                Point p_abs_absolute = getAbsPosition(p_abs);

                undoRedoManager.AddedFrame(name, p_abs_absolute.X, p_abs_absolute.Y);
                setFileChanged();
            }

            // Alt held with the left button is the gesture for deleting a connection line in
            // select mode.
            bool wasClicked = false;
            if (Control.ModifierKeys == Keys.Alt && Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
            {
                wasClicked = true;
            }

            // In select mode (draw state 1) the handler always returns here. A hit line is deleted
            // only when Alt+left is held: the line is erased from screen, removed from
            // theConnections, and recorded as a one-item undo composite before the delete tool
            // runs.
            if (DrawState == 1)
            {
                int x = e.X;
                int y = e.Y;
                Connection c = checkIfHitOnLine(x, y);

                if (c != null && wasClicked)
                {
                    c.EraseLine(panel2.CreateGraphics());
                    theConnections.Remove(c);
                    undoRedoManager.startComposite();
                    undoRedoManager.addConnectionToComposite(c);
                    undoRedoManager.finishComposite();
                    deleteTool_actionPerformed();
                    setFileChanged();
                }

                return;
            }

            // In any other draw state the click switches back to the select tool and sets draw
            // state 1, so the next press is handled by the select-mode branch above.
            deselectAllTools();
            DrawState = 1;
            toggleButton(selectToolStripButton);
        }

        protected void BigPanel_MouseMove(Object sender, MouseEventArgs me)
        {
            // The old rectangle is erased before the new one is drawn, so only one outline shows
            // while dragging. The corners are sorted so dragging in any direction gives a positive
            // size. For example, start (50,40) and mouse (20,70) give left 20, top 40, width 30
            // and height 30.
            if (isDoingSelect)
            {
                bigPanel_eraseSelectionRectangle();
                int left = System.Math.Min(startPoint.X, me.X);
                int right = System.Math.Max(startPoint.X, me.X);
                int top = System.Math.Min(startPoint.Y, me.Y);
                int bottom = System.Math.Max(startPoint.Y, me.Y);
                selectionRectangle = new Rectangle(left, top, right - left, bottom - top);
                // The outline is drawn straight onto the panel's Graphics and is not part of the
                // panel's own painting, so a repaint can remove it.
                System.Drawing.Graphics gf = panel2.CreateGraphics();
                System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Blue, 1);
                gf.DrawRectangle(p, selectionRectangle.X, selectionRectangle.Y, selectionRectangle.Width, selectionRectangle.Height);
            }
        }
        #endregion Events

        /// <summary>
        /// Copy currently selected frame icon components to the clipboard.
        /// </summary>
        public void bigPanel_copyFrames()
        {
            // Every control on panel2 is cast to BaseFrameIconComponent, so the panel must hold
            // only frame icons. The smallest absolute X and Y over the selected frames become
            // selectionOrigo.
            ArrayList selectedFrames = new ArrayList();
            ArrayList selectedConnections = new ArrayList();
            int minX = int.MaxValue;
            int minY = int.MaxValue;

            // Copying happens only when at least one frame is selected. Selected connections
            // without a selected frame are not put on the clipboard.
            bool visitedSelected = false;
            
            foreach (BaseFrameIconComponent fic in panel2.Controls)
            {
                if ((fic).isSelected) // copy this
                {
                    visitedSelected = true;
                    selectedFrames.Add(fic);

                    // Keep track of Origo
                    Point p = fic.Location;
                    p = getAbsPosition(p);
                    if (p.X < minX)
                        minX = p.X;
                    
                    if (p.Y < minY)
                        minY = p.Y;
                    
                }
            }

            selectionOrigo = new Point(minX, minY);

            foreach (Connection connect in theConnections)
            {
                if (connect.isSelected)
                {
                    selectedConnections.Add(connect);
                }
            }

            if (visitedSelected)
            {
                // The clipboard format name follows the current mode, and bigPanel_pasteFrames
                // uses the same format names to tell the two kinds of data apart. Passing true to
                // SetDataObject keeps the data on the clipboard after the application exits.
                string text = createCopyString(selectedFrames, selectedConnections);
                if (text != null)
                {
                    if (RuntimeModeController.IsSimManMode())
                    {
                        DataObject o = new DataObject("SimMan.Scenario", text);
                        Clipboard.SetDataObject(o, true);
                    }
                    else
                    {
                        DataObject o = new DataObject("SimBaby.Scenario", text);
                        Clipboard.SetDataObject(o, true);
                    }
                }
            }
        }

        /// <summary>
        /// Creates and returns a string which can be input to the pasteFromString method.
        /// Frame Icon Components listed in the first argument are placed first in the string.
        /// Connections listed in the second argument are added after all the components.
        /// The components and connections will be added to the current diagram
        /// when pasting.
        /// </summary>
        private string createCopyString(ArrayList _Frames, ArrayList _Connections)
        {
            // The text block is each frame's ToString output in list order, followed by an
            // optional section that starts with a "#Connections" line and ends with
            // "#EndConnections". The section is written only when there is at least one
            // connection. The result is also kept in copyString, and selectionOrigo is reset to
            // (0,0).
            StringWriter copyout = new StringWriter();

            foreach (BaseFrameIconComponent fic in _Frames)
            {
                copyout.Write(fic.ToString());
            }

            int n = _Connections.Count;
            if (n > 0)
            {
                // Write Connections header.
                copyout.Write("#Connections\n");

                for (int i = 0; i < n; i++)
                {
                    Connection c = (Connection)_Connections[i];
                    copyout.Write(c.ToString());
                }
                copyout.Write("#EndConnections\n");
            }

            copyString = copyout.ToString();
            selectionOrigo = new Point(0, 0);
            return copyString;
        }

        /// <summary>
        /// Pastes Frame Icon Components from clipboard data.
        /// </summary>
        public void bigPanel_pasteFrames()
        {
            // The format for the current mode is preferred. If only the other mode's format is on
            // the clipboard, a warning is shown and that data is pasted anyway. If neither format
            // is present, nothing happens.
            IDataObject o = Clipboard.GetDataObject();

            if (RuntimeModeController.IsSimManMode())
            {
                if (o.GetDataPresent("SimMan.Scenario"))
                {
                    copyString = (string)o.GetData("SimMan.Scenario");
                }
                else if (o.GetDataPresent("SimBaby.Scenario"))
                {
                    MessageBox.Show(this, Params.resTranslate("CantPasteDataInfoLostText"), Params.resTranslate("WarningText"), MessageBoxButtons.OK);
                    copyString = (string)o.GetData("SimBaby.Scenario");
                }
                else return;
            }
            else
            {
                if (o.GetDataPresent("SimBaby.Scenario"))
                {
                    copyString = (string)o.GetData("SimBaby.Scenario");
                }
                else if (o.GetDataPresent("SimMan.Scenario"))
                {
                    MessageBox.Show(this, Params.resTranslate("CantPasteSimmanDataInfoLostText"), Params.resTranslate("InvalidCopyOpText"), MessageBoxButtons.OK);
                    copyString = (string)o.GetData("SimMan.Scenario");
                }
                else return;
            }

            // Params.isPasting is set for the length of the paste. Each handled parse failure
            // below clears it before returning, and it is cleared again at the end.
            Params.isPasting = true;

            /* parse newly copied string and emulate streamreader to restore the state of the copied
               component and create identical new instance*/
            SupportClass.Tokenizer t = new SupportClass.Tokenizer(copyString, "\n");
            ArrayList allConnections = new ArrayList();
            ArrayList frameIconsToPaste = new ArrayList();

            // Every frame already on the panel has its originalFrameName cleared, so only frames
            // built during this paste carry an original name. The connection rebinding below
            // matches on that name.
            foreach (object componentObject in panel2.Controls)
            {
                ((FrameIconComponent)componentObject).originalFrameName = "";
            }

            while (t.HasMoreTokens())
            {
                string line = t.NextToken();

                // A frame block header is split on tab, newline and carriage return. The token
                // after the header is the frame's name in the copied diagram, and the new frame
                // gets the next free name from findHighestFrameName. The FrameIconComponent
                // constructor reads the rest of the block from the same tokenizer t, so the outer
                // loop continues after that block.
                if (line.StartsWith("#FrameIconComponent"))
                {
                    {
                        SupportClass.Tokenizer t2 = new SupportClass.Tokenizer(line, "\t\n\r");
                        t2.NextToken();
                        string originalName = t2.NextToken();
                        string newName = findHighestFrameName();

                        FrameIconComponent fic;
                        try
                        {
                            fic = new FrameIconComponent(newName, this, panel2, t);
                            // The display title of this parse-only frame is removed from
                            // displayToNativeMap. The frame is kept only in frameIconsToPaste,
                            // which is used to rebuild the paste text.
                            removeNameMapping(fic.GetDisplayTitle());
                            frameIconsToPaste.Add(fic);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("exception caught in pasteframes method: ");
                            Console.WriteLine(e.StackTrace);
                            Params.isPasting = false;
                            return;
                        }
                        fic.originalFrameName = originalName;
                    }
                }
                else if (line.Equals("#Connections"))
                {
                    // Load all connections on this level and add them keep track at higher levels also.
                    try
                    {
                        // loadConnections reads the connection section from the shared tokenizer
                        // and appends the connections to allConnections.
                        loadConnections(t, allConnections);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("exception caught in bigPanel_PasteFrames() method: ");
                        Console.WriteLine(e.StackTrace);
                        Params.isPasting = false;
                        return;
                    }
                }

                // Add all connections to the new components.
                int numConnections = allConnections.Count;
                // Each connection whose source or destination string equals a pasted frame's
                // originalFrameName is pointed at the new frame, and its string is changed to the
                // new frame's nativeID. For example, a connection copied from frame "3" to frame
                // "4", pasted as frames "7" and "8", ends up linking "7" to "8". This runs after
                // every line of the copied text.
                if (numConnections > 0)
                {
                    for (int j = 0; j < numConnections; j++)
                    {
                        Connection c = (Connection)allConnections[j];
                        string oldSourceName = c.sourceComponentString;
                        string oldDestName = c.destComponentString;
                        for (int i = 0, len2 = frameIconsToPaste.Count; i < len2; i++)
                        {
                            FrameIconComponent fic = (FrameIconComponent)frameIconsToPaste[i];
                            if (oldSourceName.Equals(fic.originalFrameName))
                            {
                                c.sourceComponent = fic;
                                c.sourceComponentString = fic.nativeID;
                            }
                            if (oldDestName.Equals(fic.originalFrameName))
                            {
                                c.destComponent = fic;
                                c.destComponentString = fic.nativeID;
                            }
                        }
                    }
                }
            }

            // Update stored copytext
            string newCopyText = createCopyString(frameIconsToPaste, allConnections);

            // update attribute
            undoRedoManager.Pasted(newCopyText, frameIconsToPaste, allConnections);
            // The pasted items are built again from the rebuilt text, which holds the new names,
            // so the undo entry and the panel use the same text.
            pasteFromString(newCopyText);
            Params.isPasting = false;
        }

        /// <summary>
        /// Pastes a set of frames and connections.
        /// </summary>
        public void pasteFromString(string s)
        {
            // Every frame and connection built from the text is marked selected after the current
            // selection is cleared, so the pasted items end up as the only selection. Each frame
            // is then moved by the negated minimum absolute position. For example, frames at
            // (120,80) and (200,50) give an offset of (-120,-50).
            int minX = 999999;
            int minY = 999999;
            Point curPoint;
            ArrayList newFrames = new ArrayList();
            SupportClass.Tokenizer t = new SupportClass.Tokenizer(s, "\n");

            unselectFrameIcons();

            while (t.HasMoreTokens())
            {
                string line = t.NextToken();
                if (line.StartsWith("#FrameIconComponent"))
                {
                    FrameIconComponent tmpFrame = loadFrameIconComponent(line, t);
                    newFrames.Add(tmpFrame);
                    curPoint = getAbsPosition(tmpFrame.Location);
                    if (curPoint.X < minX)
                        minX = curPoint.X;
                    if (curPoint.Y < minY)
                        minY = curPoint.Y;
                    tmpFrame.isSelected = true;
                }
                else if (line.StartsWith("#Connections"))
                {
                    // The list returned by loadConnections is used here only to mark its
                    // connections as selected.
                    ArrayList tmpConnections = loadConnections(t);
                    foreach (Connection c in tmpConnections)
                    {
                        c.isSelected = true;
                    }
                }
            }

            Point translatePoint = new Point(-minX, -minY);
            foreach (FrameIconComponent fic in newFrames)
            {
                fic.translate(translatePoint);
                fic.BringToFront();
            }
        }

        /// <summary>
        /// Returns a display title based on the localized native ID that is not yet in use, appending a number in parentheses when needed.
        /// </summary>
        public string GetFreeDisplayTitle(string localizedNativeID)
        {
            // Numbering starts at 2 and goes up until a title is found that is not a key in
            // displayToNativeMap. For example, if "Frame" and "Frame(2)" are both taken, the
            // result is "Frame(3)". If the plain title is free, it is returned unchanged.
            string curDisplayTitle = localizedNativeID;
            int i = 2;
            while (displayToNativeMap.ContainsKey(curDisplayTitle))
            {
                curDisplayTitle = localizedNativeID + "(" + i++ + ")";
            }
            return curDisplayTitle;
        }

        /// <summary>
        /// Build a list of user events by scanning all owned frames.
        /// </summary>
        public void updateUserEvents()
        {
            // All used-item lists are cleared first, so each call rebuilds them from the frames
            // currently on panel2. Every control is cast to FrameIconComponent.
            this.clearAllUsedItemVectors();

            int N = panel2.Controls.Count;
            for (int i = 0; i < N; i++)
            {
                FrameIconComponent curFrame = (FrameIconComponent)panel2.Controls[i];
                addUserEvents(curFrame.getUserEvents());
                addUsedTrend(curFrame.getUsedTrend());
                addUsedABCHandler(curFrame.getUsedABCHandler());
                addUsedMiscHandler(curFrame.getUsedMiscHandler());
                addUsedMedicHandler(curFrame.getUsedMedicHandler());
                addUsedGenericHandler(curFrame.getUsedGenericHandlers());
                addUsedVocalSounds(curFrame.getUsedVocalSounds());
            }

            // Each generic handler named by the frames is opened from the user's generic handlers
            // folder, either as a store scenario or as a zip file. Its "UsedEvents.txt" entry is
            // read and stored under the handler name. Any exception skips that handler.
            foreach (string handlername in usedGenericHandlers)
            {
                ZIPWrapper Wrapper = new ZIPWrapper();
                string filename = Params.UserBase + Params.GENERIC_HANDLERS_DIR + handlername;
                try
                {
                    if (SimboxManager.IsSimStoreScenario(filename))
                    {
                        object o;
                        Wrapper.OpenSimStoreScenarioForReading(filename, out o);
                    }
                    else
                    {
                        Wrapper.OpenZipFileForReading(filename);
                    }

                    ZipEntry usedEventEntry = Wrapper.findEntry("UsedEvents.txt");
                    string eventstring = Wrapper.readEntry(usedEventEntry);
                    Wrapper.CloseZipFileUsedForReading();
                    this.addUsedEventsInHandler(handlername, eventstring);
                }
                catch (Exception)
                {
                    // File not found.
                }
            }
        }

        private void OnMenuConfigureRemote(object sender, System.EventArgs e)
        {
            RemoteControlSetup s = new RemoteControlSetup();
            s.ShowDialog();
        }

        /// <summary>
        /// This method creates a new SimMan Scenario File
        /// </summary>
        /// <param name="sender">The object that threw the event</param>
        /// <param name="e">The arguments of the event</param>
        private void OnMenuNewScenario(object sender, System.EventArgs e)
        {
            // If the diagram has unsaved changes, showExitSave is called with the "newScenario"
            // tag and this handler returns without creating anything.
            if (file_changed)
            {
                showExitSave("newScenario");
                return;
            }

            // The current diagram is deleted before the dialog is shown. A new diagram is built
            // only if the dialog returns OK, and the user-convention choice from the dialog is
            // applied along with it.
            deleteCurrentDiagram();
            versionConverterDialog dialog = new versionConverterDialog();
            dialog.setState(versionConverterDialog.states.newCase);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                newDiagram();
                Params.newUserConvention = dialog.useNewUserConvetion;
                setUserConvLayOutMode(Params.newUserConvention);
                RuntimeModeController.updateScenarioName();
                ScenarioName = Params.NEWSCENARIO_NAME;
                CenterStartFrame();
            }
        }

        private void OnMenuNewWindow(object sender, System.EventArgs e)
        {
            bool forceEnglish = false;
            // The new editor process gets the same ForceEnglish setting and the current mode as
            // command-line arguments, for example "ForceEnglish=false runningMode=SimBaby". If the
            // process fails to start, the failure is only logged.
            if (CommandLineArgs.getValueOfArg("ForceEnglish") != null && CommandLineArgs.getValueOfArg("ForceEnglish").Equals("true"))
            {
                forceEnglish = true;
            }

            string forceENString = "ForceEnglish=" + (forceEnglish ? "true" : "false");

            if (RuntimeModeController.IsSimManMode())
            {
                forceENString = forceENString + " runningMode=SimMan";
            }
            else
            {
                forceENString = forceENString + " runningMode=SimBaby";
            }

            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = Params.CodeBase + "ScenarioEditor.exe";
                process.StartInfo.Arguments = forceENString;
                process.Start();
            }
            catch (System.Exception exc)
            {
                exc.ToString();
                Params.dbPriOut("Unable to start new Scenario Editor process.", 1);
            }
        }

        public bool mapFrameName(string _oldName, string _newName, string _nativeID)
        {
            // The new display name is refused if it is already mapped. Otherwise it is added
            // first, and the old name is removed only when both names are non-empty and different,
            // so renaming a frame to its own name keeps its single entry.
            if (displayToNativeMap.ContainsKey(_newName))
            {
                return false;
            }
            displayToNativeMap.Add(_newName, _nativeID);

            if (_oldName != "" && _oldName != null && _newName != null && _newName != "" && !_oldName.Equals(_newName))
            {
                displayToNativeMap.Remove(_oldName);
            }
            return true;
        }

        internal void removeNameMapping(string _key)
        {
            displayToNativeMap.Remove(_key);
        }

        internal bool existsNameMapping(string _key)
        {
            return displayToNativeMap.ContainsKey(_key);
        }

        #region Used Item Vectors
        /// <summary>
        /// Clears and resets all used item vectors.
        /// </summary>
        public void clearAllUsedItemVectors()
        {
            // This is where updateUserEvents starts, so the lists do not pile up across rebuilds.
            userEvents.Clear();
            usedHandlerEvents.Clear();
            usedTrends.Clear();
            usedABCHandlers.Clear();
            usedMiscHandlers.Clear();
            usedMedicHandlers.Clear();
            usedVocalSounds.Clear();
            usedGenericHandlers.Clear();
        }

        /// <summary>
        /// Adds a list of events to the list of used events.
        /// </summary>
        public void addUserEvents(ArrayList events)
        {
            // A null list from a frame is ignored. Duplicates are kept, because AddRange does not
            // check for them.
            if (events != null)
            {
                userEvents.AddRange(events);
            }
        }

        /// <summary>
        /// Adds a list of events used by handler to list of handlerevents.
        /// </summary>
        /// <param name="name">Handler name as key in hashtable.</param>
        /// <param name="tokens">Semicolon separated handler events to be added</param>
        public void addUsedEventsInHandler(string name, string tokens)
        {
            // Only the first list stored for a handler name is kept; later calls with the same
            // name are ignored. The events are split on semicolons, so "a;b" is stored as the two
            // entries "a" and "b".
            if (usedHandlerEvents.Contains(name))
            {
                return;
            }

            SupportClass.Tokenizer t = new SupportClass.Tokenizer(tokens, ";");
            ArrayList eventsOfHandler = new ArrayList();

            while (t.HasMoreTokens())
            {
                eventsOfHandler.Add(t.NextToken());
            }

            usedHandlerEvents.Add(name, eventsOfHandler);
        }

        /// <summary>
        /// Adds the specified trend name to a list of used trends
        /// </summary>
        /// <param name="trend">Used trend</param>
        public void addUsedTrend(string trend)
        {
            // A null name means the frame uses no item of this kind and is skipped. Repeated names
            // are added again, one entry per frame that uses them.
            if (trend != null)
            {
                usedTrends.Add(trend);
            }
        }

        /// <summary>
        /// Adds the specified ABC handler name to a list of used ABC handlers
        /// </summary>
        /// <param name="name">Used ABC handler name</param>
        public void addUsedABCHandler(string name)
        {
            if (name != null)
            {
                usedABCHandlers.Add(name);
            }
        }

        /// <summary>
        /// Adds the specified miscellaneous handler name to a list of used miscellaneous handlers
        /// </summary>
        /// <param name="name">Used miscellaneous handler name</param>
        public void addUsedMiscHandler(string name)
        {
            if (name != null)
            {
                usedMiscHandlers.Add(name);
            }
        }

        /// <summary>
        /// Adds the specified generic handler names to a list of used generic handlers
        /// </summary>
        /// <param name="handlers">Used generic handler names</param>
        public void addUsedGenericHandler(ArrayList handlers)
        {
            if (handlers != null)
            {
                usedGenericHandlers.AddRange(handlers);
            }
        }

        /// <summary>
        /// Adds the specified medic handler name to a list of used medic handlers
        /// </summary>
        /// <param name="name">Used medic handler name</param>
        public void addUsedMedicHandler(string name)
        {
            if (name != null)
            {
                usedMedicHandlers.Add(name);
            }
        }

        /// <summary>
        /// Adds the specified vocal sounds name to a list of used vocal sounds
        /// </summary>
        /// <param name="name">Used vocal sounds file name</param>
        public void addUsedVocalSounds(string name)
        {
            if (name != null)
            {
                usedVocalSounds.Add(name);
            }
        }
        #endregion Used Item Vectors

        internal void setRedoTooltip(string _redoToolTip)
        {
            redoToolStripButton.ToolTipText = _redoToolTip;
        }

        internal void setUndoTooltip(string _undoToolTip)
        {
            undoToolStripButton.ToolTipText = _undoToolTip;
        }

        /// <summary>
        /// Adds grades used in the diagram that are missing from the grade scale.
        /// </summary>
        public void updateGrades()
        {
            // A grade counts as present when it equals the First value of a StringPair in
            // DebriefCommentAction.gradeScale. Missing grades are gathered first and appended
            // afterwards with an empty second value, so the scale is not changed while it is being
            // searched.
            StringCollection usedGrades = GetUsedGrades();
            StringCollection missingGrades = new StringCollection();
            foreach (string grade in usedGrades)
            {
                bool found = false;
                foreach (object scaleEntry in DebriefCommentAction.gradeScale)
                {
                    if (((StringPair)scaleEntry).First.Equals(grade))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    missingGrades.Add(grade);
                }
            }
            foreach (string grade in missingGrades)
            {
                DebriefCommentAction.gradeScale.Add(new StringPair(grade, string.Empty));
            }
        }

        /// <summary>
        /// Checks whether any frame in the diagram uses the specified grade.
        /// </summary>
        public bool IsGradeInUseInDiagram(string grade)
        {
            // Returns at the first frame that reports the grade, and false when the panel has no
            // frames.
            foreach (object componentObject in panel2.Controls)
            {
                if (((BaseFrameIconComponent)componentObject).IsGradeInUseInFrame(grade))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the distinct grades used by all frames in the diagram.
        /// </summary>
        public StringCollection GetUsedGrades()
        {
            // Grades are deduplicated with Contains, and they keep the order in which they were
            // first met across frames.
            StringCollection usedGrades = new StringCollection();
            foreach (object componentObject in panel2.Controls)
            {
                foreach (string grade in ((BaseFrameIconComponent)componentObject).GetUsedGrades())
                {
                    if (!usedGrades.Contains(grade))
                    {
                        usedGrades.Add(grade);
                    }
                }
            }
            return usedGrades;
        }

        #region MenuItemEvents

        private void OnMenuSelectAll(object sender, System.EventArgs e)
        {
            // Every frame and every connection is marked selected. Invalidate(true) then repaints
            // the panel together with its child controls so the new selection shows.
            foreach (object componentObject in panel2.Controls)
            {
                ((FrameIconComponent)componentObject).isSelected = true;
            }
            foreach (object componentObject in theConnections)
            {
                ((Connection)componentObject).isSelected = true;
            }
            panel2.Invalidate(true);
        }

        private void OnMenuAbout(object sender, System.EventArgs e)
        {
            DateTime buildDate = new DateTime();
            string revNr1 = "";
            string revNr2 = "";
            string all;
            // The two revision strings from getBuildInfo are joined with a space to form the
            // version text in the dialog.
            getBuildInfo(ref revNr1, ref revNr2, ref buildDate);
            all = revNr1 + " " + revNr2;
            AboutDialog about = new AboutDialog("Scenario Editor", all, buildDate);
            about.ShowDialog();
        }

        private void OnMenuExit(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void OnMenuCopy(object sender, System.EventArgs e)
        {
            bigPanel_copyFrames();
        }

        private void OnMenuPaste(object sender, System.EventArgs e)
        {
            bigPanel_pasteFrames();
        }
        #endregion MenuItemEvents

        //----------------------------------------------------------------------
        // Methods: Diagram Menu triggered
        //----------------------------------------------------------------------

        private void OnMenuLoad(object sender, System.EventArgs e)
        {
            // Unsaved changes send the user to showExitSave with the "loading" tag, and this
            // handler stops there.
            if (file_changed)
            {
                showExitSave("loading");
                return;
            }

            OnLoad();
        }

        private void OnLoad()
        {
            Params.dbPriOut("Opening Load Dialog...", 2);
            OpenSaveLibrary.ScenarioOpenDialog openFileDialog = new OpenSaveLibrary.ScenarioOpenDialog(this.Handle);

            openFileDialog.Encoding = Params.ENCODING;
            openFileDialog.Filter =
                Params.resTranslate("All Scenario Files") + " (*.sce,*" + Params.SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED + ",*.scb)|*.sce;*" + Params.SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED + ";*.scb|" +
                Params.resTranslate("SimMan Scenario Files") + " (*.sce,*" + Params.SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED + ")|*.sce;*" + Params.SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED + "|" +
                Params.resTranslate("Scenario Files") + " (*.scb)|*.scb|" +
                Params.resTranslate("TCL code files") + " (*.tcl)|*.tcl";

            openFileDialog.DefaultExtension = Params.SCENARIO_FILE_EXTENSION;
            openFileDialog.InitialDirectory = FolderManager.get().getLocalScenarioDirectory();
            openFileDialog.CommentText = Params.resTranslate("Comment:");

            // Temp files, common actions, the converter-log link and the GUI state are all reset
            // as soon as the dialog returns OK, before the chosen path is checked. A rejected path
            // therefore still leaves them reset.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FolderManager.get().deleteTempFiles();
                CommonActionsHandler.get().clearCommonActions();
                this.showLatestConverterLog.Visible = false;
                setGUIState(userState.NONE);

                if (!Params.isAscii(openFileDialog.FileName))
                {
                    MessageBox.Show(Params.resTranslate("ErrorNonAscii"));
                    return;
                }

                string path;
                string filename = "";


                Params.dbPriOut("Loading file from " + openFileDialog.FileName, 2);
                // Here path holds the file name and filename holds the directory, which matches
                // OpenFile's (file name, directory) parameter order.
                path = System.IO.Path.GetFileName(openFileDialog.FileName);
                filename = System.IO.Path.GetDirectoryName(openFileDialog.FileName);

                // The file extension, compared without regard to case, sets the editor mode before
                // the file is opened. The plain and encrypted extensions of the same mode differ
                // in the flag passed to SetSimManMode. Any other extension is logged and the load
                // stops.
                if (path.EndsWith(Params.SCENARIO_EXTENSION_SIMBABY, StringComparison.InvariantCultureIgnoreCase))
                {
                    SetSimBabyMode();
                }
                else if (path.EndsWith(Params.SCENARIO_EXTENSION_SIMMAN, StringComparison.InvariantCultureIgnoreCase))
                {
                    SetSimManMode(false);
                }
                else if (path.EndsWith(Params.SCENARIO_EXTENSION_SIMMAN_ENCRYPTED, StringComparison.InvariantCultureIgnoreCase))
                {
                    SetSimManMode(true);
                }
                else
                {
                    Params.dbPriOut("Trying to load a file of wrong type. Operation aborted.", 1);
                    return;
                }

                string scenarioComment;
                // The comment and the start frame's info view are updated only when OpenFile
                // succeeds. Common actions are reloaded and the open time is recorded in either
                // case.
                if (OpenFile(path, filename, out scenarioComment))
                {
                    this.scenarioComment = scenarioComment;

                    FrameIconComponent startFrame = getFrame0();
                    if (startFrame != null)
                    {
                        startFrame.UpdateInfoView();
                    }
                }

                CommonActionsHandler.get().loadCommonActionsFromFile();
                latestOpenFileDialog = DateTime.Now;
            }
        }

        private bool IsCurrentScenarioEncrypted
        {
            get
            {
                // The value is set by OpenFile each time a scenario is opened.
                return _do_not_use_IsCurrentScenarioEncrypted;
            }
            set
            {
                _do_not_use_IsCurrentScenarioEncrypted = value;
            }
        }

        private string CurrentScenarioHeaderString
        {
            get
            {
                // The header is read from the encrypted file when it is opened, and is null for
                // unencrypted scenarios.
                return _do_not_use_CurrentScenarioHeaderString;
            }
            set
            {
                _do_not_use_CurrentScenarioHeaderString = value;
            }
        }

        private string GetCurrentScenarioPackageName()
        {
            string packageNameRegistryKey = "SOFTWARE\\Zalrevel Medical\\SimMan 3G";
            // The package name is looked up in a local-machine registry value named
            // "PACKAGE_NAME_" followed by the header string. If the key or the value is missing, a
            // translated "Scenario Package" text with the header string is used instead.
            string packageNameLanguageKey = "PACKAGE_NAME_" + CurrentScenarioHeaderString;
            string packageName = null;
            using (Microsoft.Win32.RegistryKey packageKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(packageNameRegistryKey))
            {
                if (packageKey != null)
                    packageName = packageKey.GetValue(packageNameLanguageKey, null) as string;
            }

            if (packageName == null)
            {
                return Params.resTranslate("Scenario Package " + CurrentScenarioHeaderString);
            }
            else
            {
                return packageName;
            }
        }

        private bool OpenFile(string _filename, string _path, out string comment)
        {
            comment = "";
            bool encrypted = false;
            // By default the diagram is read from the chosen file itself. For an encrypted file it
            // is read from a temporary decrypted copy instead.
            string tempOutFile = _path + System.IO.Path.DirectorySeparatorChar + _filename;

            pendingCenterFrame = false;
            System.GC.Collect();
            // For an encrypted scenario, licenses are initialised and the formatted license string
            // is checked against the file. If the check fails, isValidLicense is set to false and
            // the method returns false before the scenario name or the diagram is touched. If
            // decryption fails, it returns false with only a log entry.
            if (_filename.EndsWith(Params.SCENARIO_EXTENSION_SIMMAN_ENCRYPTED, StringComparison.InvariantCultureIgnoreCase))
            {
                CryptoAdapter crypter = new CryptoAdapter();

                NetLicenses.Licenses.init("SimSW", 3);
                isValidLicense = true;
                string licenses = NetLicenses.Licenses.get().getFormattedLicenseString();

                if (crypter.IsAllowedToExecute(_path + System.IO.Path.DirectorySeparatorChar + _filename, licenses))
                {
                    encrypted = true;
                    tempOutFile = System.IO.Path.GetTempFileName();
                    string encryptedFilename = _path + System.IO.Path.DirectorySeparatorChar + _filename;
                    if (!crypter.decrypt(encryptedFilename, tempOutFile))
                    {
                        Unified.log(Unified.LogCategoryEnum.FileAccess, "Could not decrypt scenario file");
                        return false;
                    }

                    IsCurrentScenarioEncrypted = true;
                    CurrentScenarioHeaderString = crypter.ReadHeaderString(encryptedFilename);
                }
                else
                {
                    isValidLicense = false;

                    return false;
                }
            }
            else
            {
                IsCurrentScenarioEncrypted = false;
                CurrentScenarioHeaderString = null;
            }


            // The name is switched before loading and put back if loading fails, unless conversion
            // failed.
            string prevName = ScenarioName;
            ScenarioName = _filename;

            bool ok = createDiagramFromFile(System.IO.Path.GetFileName(tempOutFile), System.IO.Path.GetDirectoryName(tempOutFile), out comment);

            // The decrypted temporary copy is deleted right after the diagram is built, whether or
            // not building succeeded.
            if (encrypted)
            {
                System.IO.File.Delete(tempOutFile);
            }

            // On success the full path is remembered in the filename field and the undo stack is
            // cleared, so undo cannot reach back into the previous diagram. The diagram may also
            // be converted to the new user convention.
            if (ok)
            {
                System.GC.Collect();
                filename = System.IO.Path.Combine(_path, _filename);
                undoRedoManager.clearStack();

                if (Params.GO_DIRECT_TO_NEW_USER_CONVENTION)
                {
                    convertFromOldToNewConvention();
                }
                return true;
            }
            else
            {
                // If conversion failed, the editor is reset to a fresh diagram and the user is
                // told. Any other load failure keeps the earlier name and shows an error, except
                // in batch mode.
                if (!ConversionOK)
                {
                    deleteCurrentDiagram();
                    newDiagram();
                    MessageBox.Show(Params.resTranslate("conversionError1Text") + _filename + Params.resTranslate("conversionError2Text"), Params.resTranslate("conversionErrorCaption"), MessageBoxButtons.OK);
                }
                else
                {
                    ScenarioName = prevName;

                    if (!BatchMode)
                    {
                        MessageBox.Show(String.Format(Params.resTranslate("ErrWhenLoadingDiagramText"), _filename), Params.resTranslate("DiagramLoadErrText"));
                    }
                }
            }

            // In conversion-only runs a failed load sets the process exit code to -1.
            if (this.OnlyDoConversion)
            {
                System.Environment.ExitCode = -1;
            }
            Unified.log(Unified.LogCategoryEnum.Fatal, "Could not create scenario");
            return false;
        }

        private void OnSaveMenusClicked(EventArgs e)
        {
            OnMenuEditEventMenus(null, e);
        }
        private bool OnSaveClicked(string path)
        {
            // Saving is refused, with a message, only when the target file already exists and has
            // the read-only attribute. A path that does not exist yet is allowed.
            if ((System.IO.File.Exists(path) && (FileAttributes.ReadOnly == (System.IO.File.GetAttributes(path) & FileAttributes.ReadOnly))))
            {
                MessageBox.Show(this, Params.resTranslate("fileReadOnlySaveNotAllowedText"), Params.resTranslate("File save error"));
                return false;
            }
            return true;
        }
        private void OnMenuSave(object sender, System.EventArgs e)
        {
            OnSave();
        }

        //++++++++++++++++++++++++++++ VERIFY ++++++++++++++++++++++++++++++++++++

        private bool CheckLinksConnected(FrameIconComponent currentFrame, out FrameIconComponent errorFrame)
        {
            // A depth-first walk from currentFrame along its outgoing connections. bRecursiveFlag
            // marks visited frames so loops end, and the walk never goes into the start frame.
            // errorFrame ends up as the frame whose links are missing.
            errorFrame = currentFrame;

            // The flag is only ever set here; ClearLinksConnected must run before a new check, or
            // frames visited by the last check are skipped.
            currentFrame.bRecursiveFlag = true;

            if (currentFrame.IsAnyLinksMissing())
            {
                return false;
            }

            // Now get all source connections and recursively call this
            // method as well.
            ArrayList allSrcConnections = this.getAllSrcConnections(currentFrame);
            // A null list from getAllSrcConnections means the frame has no outgoing connections,
            // so this branch of the walk succeeds.
            if (allSrcConnections == null)
            {
                return true;
            }

            foreach (Connection connection in allSrcConnections)
            {
                if (connection.destComponent != this.getFrame0() &&
                    !connection.destComponent.bRecursiveFlag)
                {
                    if (!CheckLinksConnected(connection.destComponent, out errorFrame))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool CheckFramesConnected(out FrameIconComponent errorFrame)
        {
            errorFrame = null;

            // Every frame except the start frame needs a non-null result from
            // getAllDstConnections, meaning something connects into it. The first frame that fails
            // is returned in errorFrame.
            foreach (FrameIconComponent currentFrame in panel2.Controls)
            {
                if ((getAllDstConnections(currentFrame) == null) &&
                    (currentFrame != this.getFrame0()))
                {
                    // Oops, destination not connected to start.
                    errorFrame = currentFrame;
                    return false;
                }
            }
            return true;
        }

        private void ClearLinksConnected()
        {
            foreach (object componentObject in panel2.Controls)
            {
                ((FrameIconComponent)componentObject).bRecursiveFlag = false;
            }
        }


        private void ShowEncryptionWarningMessage()
        {
            // The warning names the package taken from the current header string. The check-box
            // message box is given a key path and value name for remembering the "don't show
            // again" choice.
            string packageName = GetCurrentScenarioPackageName();
            string warningMessage = string.Format(Params.resTranslate("Warning: Please note that only users with a valid license for scenario package\n'{0}' will be able to open and run this file."), packageName);

            MsgBoxCheck.MessageBox msgbox = new MsgBoxCheck.MessageBox();
            msgbox.Show(@"Software\Zalrevel Medical\Scenario Editor", "DontShowEncryptionWarningAgain", DialogResult.OK, Params.resTranslate("dontShowAgain"), warningMessage, Params.resTranslate("WarningText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        //----------------------------------------------------------------
    }
}
