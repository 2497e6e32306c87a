/*
 * Holds two layers of scenario conversion between SimMan and SimBaby. The static layer converts a
 * whole scenario script as text: convert walks it line by line, CreateFrameActionMapping rewrites
 * each frame's commented action list and records its actions in frameActionsMap, and
 * WriteConvertedCode regenerates each frame procedure's #Action: lines from that map, so a frame's
 * declaration must come before its procedure. read_convert_writeback applies this to the
 * scenario.tcl inside an archive and copies the other entries. The instance layer is the base for
 * per-frame converters: subclasses use table and removeTable, implement
 * convert(FrameIconComponent), and report through the progress and log windows. Static state such
 * as LINENUM and the error buffer is shared by all calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Simbox.Client;
using System.Resources;


namespace SimMan
{
    public abstract class TypeConverter
    {
        /// <summary>
        /// One recorded action of a frame: its class name and converted attribute string; in this
        /// file the event name is always empty.
        /// </summary>
        internal struct ActionAttributePair
        {
            private string _classname;
            private string _attributes;
            private string _eventname;
            public string ClassName
            {
                get
                {
                    return _classname;
                }
            }
            public string Attributes
            {
                get
                {
                    return _attributes;
                }
            }
            public string EventName
            {
                get
                {
                    return _eventname;
                }
            }
            public ActionAttributePair(string _c, string _a, string _e)
            {
                _classname = _c;
                _attributes = _a;
                _eventname = _e;
            }
        }

        /// <summary>
        /// Error text gathered across conversions; nothing in this file empties it.
        /// </summary>
        private static StringBuilder CONVERT_ERROR_MESSAGE = new StringBuilder();
        private static StringBuilder CONVERT_MESSAGE = new StringBuilder();


        /// <summary>
        /// Set by ADD_CONVERT_ERROR and reset only by CLEAR_CONVERT_ERROR; convert(string, bool)
        /// does not reset it.
        /// </summary>
        private static bool CONVERT_ERROR = false;

        /// <summary>
        /// Count of script lines consumed so far, advanced by convert and both helpers as they pull
        /// lines from the same tokenizer, and used only in error messages.
        /// </summary>
        private static int LINENUM = 0;
        /// <summary>
        /// Static converters keyed by action class name, rebuilt on each convert(string, bool) call
        /// and separate from the instance tables below.
        /// </summary>
        private static Hashtable table_static = new Hashtable();
        private static Hashtable removeTable_static = new Hashtable();
        /// <summary>
        /// Maps a frame name to an ArrayList of ActionAttributePair; written by
        /// CreateFrameActionMapping and read by WriteConvertedCode.
        /// </summary>
        private static Hashtable frameActionsMap = new Hashtable();

        /// <summary>
        /// Instance lookups used by subclass convert methods; keys are the values of
        /// ItemConverter.getClassName.
        /// </summary>
        protected Hashtable removeTable;
        protected Hashtable table;

        protected ConverterLog logWindow;

        protected ProgressWindow prog;
        protected ScenEdit MainApp;

        /// <summary>
        /// Runs the actual conversion.
        /// </summary>
        /// <param name="fic"></param>
        public abstract void convert(FrameIconComponent fic);

        internal static void ADD_CONVERT_ERROR(string msg)
        {
            CONVERT_ERROR = true;
            CONVERT_ERROR_MESSAGE.Append(msg + "\n");
        }
        /// <summary>
        /// Only the flag is reset; text already in CONVERT_ERROR_MESSAGE stays, and later errors
        /// are appended after it.
        /// </summary>
        internal static void CLEAR_CONVERT_ERROR()
        {
            CONVERT_ERROR = false;
        }
        internal static bool IS_CONVERT_ERROR()
        {
            return CONVERT_ERROR;
        }
        internal static string GET_CONVERT_ERROR()
        {
            return CONVERT_ERROR_MESSAGE.ToString();
        }
        /// <summary>
        /// Converts the scenario
        /// </summary>
        /// <param name="_scenario"></param>		
        public static string convert(string _scenario, bool SimManToSimBaby)
        {
            // LINENUM and the three static tables are reset on every call, so the Add calls below
            // do not fail on keys left from an earlier run.
            LINENUM = 0;
            SupportClass.Tokenizer st = new SupportClass.Tokenizer(_scenario, "\n"); //$NON-NLS-1$
            StringBuilder buf = new StringBuilder();
            string line;
            string lineTrimmed;
            string frameName;
            bool databaseFound = false;

            table_static.Clear();
            removeTable_static.Clear();
            frameActionsMap.Clear();

            table_static.Add("AirwayAction", new SimMan.AirwayItemConverter());
            table_static.Add("SoundAction", new SimMan.SoundActionItemConverter());
            table_static.Add("VitalSignsAction", new SimMan.VitalSignsActionConverter());
            table_static.Add("BreathingAction", new SimMan.BreathingItemConverter());
            table_static.Add("VocalSoundsAction", new SimMan.VocalSoundsActionConverter());
            table_static.Add("TrendAction", new SimMan.TrendConverter());
            table_static.Add("TrendMaxMinAction", new SimMan.TrendMaxMinConverter());
            table_static.Add("PulseStrengthAction", new SimMan.PulseStrengthItemConverter());

            // The set of items dropped from the script depends on the conversion direction.
            if (SimManToSimBaby)
            {
                removeTable_static.Add("PrecordialThumpEvent", new SimMan.PrecordialThumpItemConverter());
            }
            else
            {
                removeTable_static.Add("FontanelleAction", new SimMan.FontanelleItemConverter());
                removeTable_static.Add("TorsoMotionAction", new SimMan.TorsoMotionItemConverter());
                removeTable_static.Add("HeadTilt_ChinLift_Event", new SimMan.ChinLiftItemConverter());
                removeTable_static.Add("StomachDistentionEvent", new SimMan.StomachDistentionItemConverter()); 
            }

            while (st.HasMoreTokens())
            {

                // Each token is one line of the script; LINENUM is advanced before any parse error
                // can report it.
                line = st.NextToken();
                LINENUM++;
                lineTrimmed = line.Trim();
                // The plural header #FrameIconComponents shares this prefix and is excluded so it
                // is copied unchanged.
                if (lineTrimmed.StartsWith("#FrameIconComponent") && (!lineTrimmed.StartsWith("#FrameIconComponents")))
                {
                    buf.Append(line + "\n");
                    lineTrimmed = removeCommentChar(lineTrimmed);
                    // e.g. "#FrameIconComponent Frame_7" loses its leading # and splits into
                    // "FrameIconComponent" and "Frame_7".
                    string[] tokenArray = lineTrimmed.Split(new char[] { ' ', '\t' });
                    if (tokenArray.Length < 2)
                    {
                        throw new FileParseException("Corrupt file. Missing Frame Name in declaration of FrameIconComponent on line " + LINENUM);
                    }
                    frameName = tokenArray[1];  //the FrameIconComponent is named e.g. "Frame_1"
                    // The helper reads on from the same tokenizer up to #EndFrameIconComponent, so
                    // this loop resumes after the frame block.
                    buf.Append(CreateFrameActionMapping(frameName, ref st, SimManToSimBaby));
                }
                else if (lineTrimmed.StartsWith("#EndFrameIconComponents"))
                {
                    buf.Append(line + "\n");
                    // Frame procedures are rewritten only after this marker, once frameActionsMap
                    // holds the frames declared before it.
                    databaseFound = true;
                }
                else if (lineTrimmed.StartsWith("proc Frame") & databaseFound)
                {
                    buf.Append(line + "\n");
                    lineTrimmed = removeCommentChar(lineTrimmed);
                    SupportClass.Tokenizer stInner = new SupportClass.Tokenizer(lineTrimmed, " \t");
                    if (stInner.Count < 2)
                    {
                        throw new FileParseException(Params.resTranslate("CorruptFileMissingFrameNameText") + LINENUM);
                    }
                    stInner.NextToken();  //we don't need to know that this line startes with 'proc'	
                    frameName = stInner.NextToken();
                    // Consumes the procedure up to its #### line and returns the rewritten text.
                    buf.Append(WriteConvertedCode(frameName, ref st, SimManToSimBaby));
                }
                else if (lineTrimmed.StartsWith("# Code generator:"))
                {
                    // The original generator line is replaced by the target version string and
                    // followed by an added encoding line.
                    if (SimManToSimBaby)
                    {
                        buf.Append("# Code generator:\t"+Params.SCENARIO_VERSION_STRING_SIMBABY + "\n");
                    }
                    else
                    {
                        buf.Append("# Code generator:\t"+Params.SCENARIO_VERSION_STRING_SIMMAN + "\n");
                    }
					buf.Append("# Encoding: utf-8\n");
                }
                else
                {
                    buf.Append(line + "\n");
                }
                
            }
            return buf.ToString();
        }
        /// <summary>
        /// Parses the item for a specific frame
        /// </summary>
        /// <param name="tokenizer"></param>
        private static string CreateFrameActionMapping(string framename, ref SupportClass.Tokenizer tokenizer, bool SimManToSimBaby)
        {
            // Lines before #listOfactionItems are copied; inside the list each item is two comment
            // lines, a class name and its attribute string, until a line starting with #End closes
            // the list.
            string line, lineTrimmed, itemName, itemAttr, itemlink = "";
            StringBuilder buf = new StringBuilder();
            bool frameActionsFound = false;
            ArrayList frameActions = new ArrayList();
            while (tokenizer.HasMoreTokens())
            {
                line = tokenizer.NextToken();
                lineTrimmed = line.Trim();
                LINENUM++;
                if (lineTrimmed.StartsWith("#EndFrameIconComponent"))
                {
                    // An end of frame while the action list is still open means the list's own
                    // #End line is missing.
                    if (frameActionsFound)
                    {
                        throw new FileParseException(Params.resTranslate("CorruptFileMissingEndTagText") + LINENUM);
                    }
                    buf.Append(line + "\n");
                    AccountForTrendCommand(ref frameActions);
                    // Hashtable.Add throws if two frames share a name.
                    frameActionsMap.Add(framename, frameActions);
                    return buf.ToString();
                }
                else if (!frameActionsFound)
                {
                    buf.Append(line + "\n");
                    if (lineTrimmed.StartsWith("#listOfactionItems"))
                    {
                        frameActionsFound = true;
                    }
                }
                else if (lineTrimmed.StartsWith("#End"))
                {
                    // The trimmed line is written, so this closing tag loses its indentation.
                    buf.Append(lineTrimmed + "\n");
                    frameActionsFound = false;
                }
                else
                {
                    itemName = removeCommentChar(lineTrimmed).Trim();
                    // Every item name must be followed by an attribute line.
                    if (!tokenizer.HasMoreTokens())
                    {
                        throw new FileParseException(Params.resTranslate("CorruptFileMissingAttributeText") + itemName +Params.resTranslate( "SPOnLineText") + LINENUM);
                    }
                    // The attribute line is consumed here, so the loop never treats it as an item
                    // name.
                    itemAttr = tokenizer.NextToken();
                    LINENUM++;
                    itemAttr = removeCommentChar(itemAttr);
                    // Items with no static converter keep their attributes as read.
                    if (table_static.ContainsKey(itemName))    //create a new object of this type 
                    {
                        ItemConverter itemConverter = (ItemConverter)table_static[itemName];
                        //do the conversion						
                        if (SimManToSimBaby)
                        {
                            itemAttr = itemConverter.SimMan_to_SimBaby(itemAttr, "");
                        }
                        else
                        {
                            itemAttr = itemConverter.SimBaby_to_SimMan(itemAttr, "");
                        }
                        if (itemConverter.Notification != ConverterNotificationObject.NotificationTypes.NONE)
                        {
                            // Any notification becomes a global convert error, followed by a blank
                            // line.
                            ADD_CONVERT_ERROR(itemConverter.ConversionDescription + "\r\n\r\n");
                        }
                    }
                    //figure out what the class is not going to convert to
                    //this should be done after conversion, so that the conversion can specify a backup
                    if (!removeTable_static.Contains(itemName))
                    {
                        // Kept items are written back as two # lines and recorded for
                        // WriteConvertedCode; items in removeTable_static disappear from both.
                        buf.Append("#" + itemName + "\n#" + itemAttr + "\n");
                        frameActions.Add(new ActionAttributePair(itemName, itemAttr, itemlink));
                    }
                }
            }
            throw new FileParseException(Params.resTranslate("CorruptFileMismatchingEndTagText"));
        }


        /// <summary>
        /// Takes an ArrayList filled with ActionAttributePairs and makes sure that the trends arrive in SetMax-SetMin-F-O-SetMax
        /// or F-O-SetMax-, so that those events that define the frame vital signs comes first.
        /// </summary>
        /// <param name="_list"></param>
        private static void AccountForTrendCommand(ref System.Collections.ArrayList _list)
        {
            string mintrend = string.Empty;			//the first action used to set minimized Vital Signs; 9
            ActionAttributePair pair = new ActionAttributePair("", "", "");
            bool foundTrend = false;
            // Only the first TrendAction is moved; any later one keeps its place.
            for (int i = 0; i < _list.Count; i++)
            {
                if (((ActionAttributePair)_list[i]).ClassName.Equals("TrendAction"))
                {
                    pair = (ActionAttributePair)_list[i];
                    _list.RemoveAt(i);
                    foundTrend = true;
                    break;
                }
            }
            if (foundTrend)
            {
                //parse the attribute string for the trends flag
                SupportClass.Tokenizer st = new SupportClass.Tokenizer(pair.Attributes, ";");
                // e.g. attributes "a;9;b": the first token is skipped, mintrend becomes "9" and
                // the trend goes first; any other second field puts it last.
                if (st.HasMoreTokens())
                {
                    //Remove first token
                    st.NextToken();
                }
                if (st.HasMoreTokens())
                {
                    //Assign second token
                    mintrend = st.NextToken();
                }
                else
                {
                    // A trend attribute string with fewer than two fields is rejected.
                    throw new FileParseException(Params.resTranslate("CorruptFileInvalidTrendText"));
                }
                if (mintrend.Equals("9"))
                {
                    _list.Insert(0, pair);
                }
                else
                {
                    _list.Add(pair);
                }
            }
        }

        /// <summary>
        /// Writes the converted code, reading the original code from the scenario file
        /// </summary>
        /// <param name="tokenizer"></param>
        private static string WriteConvertedCode(string framename, ref SupportClass.Tokenizer tokenizer, bool SimManToSimBaby)
        {
            string line, lineTrimmed, action;
            StringBuilder buf = new StringBuilder();
            // A procedure for a frame not declared in the component section is an error.
            if (!frameActionsMap.ContainsKey(framename))
            {
                throw new FileParseException(Params.resTranslate("CorruptFileCodeForNoFrameText") + LINENUM);
            }
            ArrayList frameActions = (ArrayList)frameActionsMap[framename];
            while (tokenizer.HasMoreTokens())
            {
                line = tokenizer.NextToken();
                LINENUM++;
                lineTrimmed = line.Trim();
                if (lineTrimmed.StartsWith("#Action:"))
                {
                    //#Action is written two times in each frame code generation
					//In some cases the second action can be SendDebriefComment action. That action should remain
					string debriefComment = string.Empty;
					// Reads two lines per turn, the code line after the marker and the line after
					// that, and repeats while that second line is another #Action: marker; this
					// skips the old action block, and the last line read is written after the new
					// block. A SendDebriefComment code line is remembered for reuse.
					do
					{
						line = tokenizer.NextToken().TrimStart(new char[0]);
						
						if (line.StartsWith("SendDebriefComment"))
						{
							debriefComment = line;
						}

                    	line = tokenizer.NextToken().TrimStart(new char[0]);
						
	                    //Hence, line number has to be incremented by two
    	                LINENUM += 2;
					}
					while (line.StartsWith("#Action:"));

                    action = "";
                    int frameActionNumber = 1;
					
					foreach (ActionAttributePair actpair in frameActions)
                    {
                        // A class name with no known element aborts the whole conversion.
                        ScenarioElement s = ScenEdit.getScenarioElement(actpair.ClassName);
                        if (s == null)
                        {
                            throw new FileParseException(Params.resTranslate("CorruptFileText"));
                        }
                        s.UnPackAttributes(actpair.Attributes);
                        action += "#Action: " + frameActionNumber + "\n";
						// Debrief comment actions reuse the saved SendDebriefComment line instead
						// of generated code; if none was found, the line holds only the two tabs.
						if (actpair.ClassName.Equals("DebriefCommentAction") || actpair.ClassName.Equals("DebriefCommentAction"))
						{
							action += "\t\t" + debriefComment + "\n";
						}
						else
						{
                        	action += "\t\t" + s.getAssociatedCode() + "\n";
						}
                        // A throwaway ActionListObject is built only to split the identification
                        // into its ID array.
                        ActionListObject ao = new ActionListObject("", s.getIdentification(), "", "");//just to get the ID
                        // Numbering advances by the count of IDs plus extra lines, e.g. 2 IDs and
                        // 0 extra lines after "#Action: 1" make the next marker "#Action: 3".
                        frameActionNumber += ao.getIDAsArray().Length + ao.ExtraLines;
                        if (!s.IsDisposed)
                        {
                            s.Dispose();
                        }
                    }
                    buf.Append(action);
                    buf.Append(line + "\n");
                }
                else
                {
                    // A line starting with #### closes the procedure; it is tested untrimmed, so
                    // an indented one does not count.
                    if (line.StartsWith("####"))
                    {//the frame is over
                        buf.Append(line + "\n");
                        return buf.ToString();
                    }
                    buf.Append(line + "\n");
                }
            }
            // Running out of input before #### is an error.
            throw new FileParseException(Params.resTranslate("CorruptFileText"));
        }
    
        public static bool read_convert_writeback(String frompath, String topath, bool SimManToSimBaby)
        {
            // An existing target is never overwritten; false means nothing was written.
            if (File.Exists(topath))
            {
                return false;
            }
            if (!Directory.Exists(Path.GetDirectoryName(topath)))
                Directory.CreateDirectory(Path.GetDirectoryName(topath));
            
            bool written = false;
            try
            {
            using (ZIPWrapper r = new ZIPWrapper())
            {
                using (ZIPWrapper w = new ZIPWrapper())
                {
                    try
                    {
                        IEnumerator entries;
						string data;
                        string scenarioCode;
						
                        // SimStore scenarios get their script written by makeSimStoreScenario, so
                        // their scenario.tcl entry is neither copied nor converted in the loop
                        // below.
                        bool isStorable = false;
                        //Read

                        object objRef;
                        if (SimboxManager.IsSimStoreScenario(frompath))
                        {
                            isStorable = true;
                            entries = r.OpenSimStoreScenarioForReading(frompath, out objRef);
                            data = r.readScript();
                            scenarioCode = convert(data.ToString(), SimManToSimBaby);
                            // Lines are joined with CRLF, as on the plain archive path.
                            scenarioCode = scenarioCode.Replace("\n", "\r\n");
                            w.makeSimStoreScenario(topath, objRef, scenarioCode);
                        }
                        else
                        {
                            entries = r.OpenZipFileForReading(frompath);
                            w.makeZip(topath);
							
                        }
                        while (entries.MoveNext())
                        {
                            ZipEntry z = (ZipEntry)entries.Current;

                            // Every entry other than scenario.tcl is copied byte for byte.
                            if (!z.Name.Equals("scenario.tcl"))
                            {
                                byte[] b = r.ReadEntry(z);
                                w.addBytesToZipEntry(z.Name, b);
                            }
                            else if (!isStorable)
                            {
                                data = r.readEntry(z);
                                scenarioCode = convert(data.ToString(), SimManToSimBaby);
                                //we need to join each line with Windows-style crlf's for SAPSs to get the linenumbers correct  
                                scenarioCode = scenarioCode.Replace("\n", "\r\n");
                                // The converted script is encoded with Params.ENCODING.
                                w.addBytesToZipEntry("scenario.tcl", Params.ENCODING.GetBytes(scenarioCode));
                            }
                        }
                        // Set just before returning, so the finally block keeps the file only on
                        // full success.
                        written = true;
                        return true;

                    }
                    catch (ZipException e)
                    {
                        Params.log(DateTime.Now.ToString() + " (TypeConverter.cs) TypeConverter.read_convert_writeback(string, string, bool) : " + e.ToString());
                        // ZIP failures are logged and rethrown as IOException; other exceptions,
                        // such as FileParseException from convert, pass through unchanged, and
                        // both leave written false.
                        throw new IOException(e.Message);
                    }
                }
            }

            }
            finally
            {
                // Deletes a partly written target after any failure.
                if (!written && File.Exists(topath))
                {
                    File.Delete(topath);
                }
            }
        }

        /// <summary>
        /// Constructor for typeConverter
        /// </summary>
        public TypeConverter(ScenEdit _MainApp)
        {
            logWindow = new ConverterLog(_MainApp);

            prog = new ProgressWindow();
            table = new Hashtable();
            removeTable = new Hashtable();
            // Clears TrendConverter.trendsNotToCopy, a static collection, so entries from an
            // earlier converter do not carry into this one.
            TrendConverter.trendsNotToCopy.Clear();
            MainApp = _MainApp;

        }
        /// <summary>
        /// Adds a ItemConverter to the converter to take care of the coversion
        /// </summary>
        /// <param name="_converter"></param>
        public virtual void installConverterItem(ItemConverter _converter)
        {
            // Hashtable.Add throws when two converters report the same class name.
            table.Add(_converter.getClassName(), _converter);
        }
        /// <summary>
        /// Adds a ItemConverter to the converter to take care of the removal
        /// </summary>
        /// <param name="_converter"></param>
        public virtual void installRemoveItem(ItemConverter _converter)
        {
            removeTable.Add(_converter.getClassName(), _converter);
        }
        /// <summary>
        /// FOR DEBUGGING ONLY
        /// </summary>
        public virtual void testTranslations()
        {
            // Each message is passed through resTranslate, formatted with sample arguments where
            // it has placeholders, and printed in one block.
            System.Console.WriteLine(
                Params.resTranslate("Fontanelle settings are not available in SimMan.") + "\r\n" +
                Params.resTranslate("Item was removed.") + "\r\n" +
                string.Format(Params.resTranslate("Sound '{0}' doesn't exist. Sound for {1} set to '{2}'."), "non_mappable_sound", "_bodypart", "replace_description") + "\r\n" +
                Params.resTranslate("Available sounds differ between SimBaby and SimMan. Not all sounds could be converted.") + "\r\n" +
                Params.resTranslate("Head Tilt / Chin Lift Event is not available in SimMan.") + "\r\n" +
                Params.resTranslate("Precordial Thump Event is not available in SimMan.") + "\r\n" +
                //DRUGS:
                string.Format(Params.resTranslate("The Drug Handler '{0}' could not be converted to SimMan version. Open it with the Drug Handler Editor, convert it manually and then return to this scenario and save it."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The Drug Handler '{0}' could not be converted to SimBaby version. Open it with the Drug Handler Editor, convert it manually and then return to this scenario and save it."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The Drug Handler '{0}' used by this frame was successfully converted to SimMan (.dhn) version."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The Drug Handler '{0}' used by this frame was successfully converted to SimBaby (.dhb) version."), "handlerName") + "\r\n" +
                //AIRWAYS:
                string.Format(Params.resTranslate("The Airway Handler '{0}' could not be converted to SimMan version. Open it with the Airway Handler Editor, convert it manually and then return to this scenario and save it."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The Airway Handler '{0}' could not be converted to SimBaby version. Open it with the Airway Handler Editor, convert it manually and then return to this scenario and save it."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The Airway Handler '{0}' used by this frame was successfully converted to SimMan (.ahn) version."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The Airway Handler '{0}' used by this frame was successfully converted to SimBaby (.ahb) version."), "handlerName") + "\r\n" +
                //Vocal:
                string.Format(Params.resTranslate("The VocalSound Handler '{0}' could not be converted to SimMan version. Open it with the VocalSound Handler Editor, convert it manually and then return to this scenario and save it."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The VocalSound Handler '{0}' could not be converted to SimBaby version. Open it with the VocalSound Handler Editor, convert it manually and then return to this scenario and save it."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The VocalSound Handler '{0}' used by this frame was successfully converted to SimMan (.vhn) version."), "handlerName") + "\r\n" +
                string.Format(Params.resTranslate("The VocalSound Handler '{0}' used by this frame was successfully converted to SimBaby (.vhb) version."), "handlerName") + "\r\n");

            System.Console.WriteLine("Success");
        }
        /// <summary>
        /// Updates progress bar to the supplied value
        /// </summary>
        public virtual void SetProgress(int percent)
        {
            System.Console.WriteLine("progress set to " + percent);
            // Also written to the console before the progress window is updated.
            prog.Progress = percent;
        }
        public virtual void SetProgressText(string text)
        {
            prog.Text = text;
        }
        public virtual void displayProgress()
        {
        }
        /// <summary>
        /// Displays a log of all the conversions, removals and manual changes done
        /// </summary>
        public virtual void DisplayLog(bool showFrameNames)
        {
            // The progress window is hidden first; the log is shown only if it holds at least one
            // entry.
            prog.Hide();
            if (!showFrameNames)
            {
                // Frame names can only be switched off here, never back on.
                logWindow.DisplayFrameNames = false;
            }

            if (logWindow.Count != 0)
            {
                logWindow.Show();
            }
        }

        internal static string removeCommentChar(string _line)
        {
            // Drops leading spaces or tabs and the first #, e.g. "\t#SoundAction" gives
            // "SoundAction"; a line not starting with # is returned unchanged, leading white space
            // included.
            if (_line.TrimStart(new char[] {' ', '\t'}).StartsWith("#"))
            {
                _line = _line.Substring(_line.IndexOf("#") +1);
            }
            return _line;
        }
    }
}
