/*
 * Provides a base WinForms panel for monitor layouts whose MonitorLabel children each show one
 * MonitorItem, plus the shared static catalogs of items that those labels may hold, grouped by
 * field type. When a label is clicked, the panel fills the MonitorSelection window with the items
 * allowed for that label and sets the OFF/ON/IDLE buttons from the label's content and initial
 * state. Load and Store turn label assignments into tab-separated text and back, matching items by
 * their internal name rather than by object identity. The static items and arrays are shared by
 * every panel, so InitUserDefinedVariables and SetAgtLabel change what all panels see.
 * InitUserDefinedVariables should run before Load or SortUsedUserDefs, because both index into
 * numericUdvListItems.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
    /// <summary>
    /// Base class for the layout panels; subclasses add MonitorLabel controls and override
    /// GetLayoutDescription, ResetToDefaults and, where needed, Load and Store.
    /// </summary>
    public class MonitorLayoutPanel : UserControl
    {
        /// <summary> 
        /// Required designer configuration variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// OnFieldClicked sets this to the label it last highlighted; it is used there to
        /// unhighlight that label on the next click. ClearSelectionList unhighlights the label but
        /// keeps the reference.
        /// </summary>
        private MonitorLabel lastClickedLabel = null;

        /// <summary>
        /// Only the MonitorSelection constructor sets this. OnFieldClicked, ClearSelectionList and
        /// Load call into it, so panels that use those methods need that constructor.
        /// </summary>
        private MonitorSelection  selectionWindow = null;

        /// <summary>
        /// Each item pairs a translated display text with an internal name. Load, Store and the
        /// Find methods match on that internal name. These instances are static, so every panel and
        /// list refers to the same objects.
        /// </summary>
        public static MonitorItem ECGPrimary_MonitorItem = new MonitorItem(Params.resTranslate("PRIMARY_ECG_LEAD"), "Primary ECG Lead", FieldTypes.WAVEFORM);
        public static MonitorItem ECGSecondary_MonitorItem = new MonitorItem(Params.resTranslate("SECONDARY_ECG_LEAD"), "Secondary ECG Lead", FieldTypes.WAVEFORM);
        public static MonitorItem ECGPads_MonitorItem = new MonitorItem(Params.resTranslate("PADS_ECG_LEAD"), "Pads ECG Lead", FieldTypes.WAVEFORM);
        public static MonitorItem ArterialBP_MonitorItem = new MonitorItem(Params.resTranslate("Arterial BP"), "Arterial BP", FieldTypes.WAVEFORM);
        public static MonitorItem SPO2_MonitorItem = new MonitorItem(Params.resTranslate("PLETH_SPO2"), "Pleth(SpO2)", FieldTypes.WAVEFORM);
        public static MonitorItem CVP_MonitorItem = new MonitorItem(Params.resTranslate("CVP"), "CVP", FieldTypes.WAVEFORM);
        public static MonitorItem PAP_MonitorItem = new MonitorItem(Params.resTranslate("PAP"), "PAP", FieldTypes.WAVEFORM);
        public static MonitorItem CO2_MonitorItem = new MonitorItem(Params.resTranslate("CO2"), "CO2", FieldTypes.WAVEFORM);
        /// <summary>
        /// The "NONE" items exist once per field type. All three share the name "NONE", so name
        /// comparisons treat them as equal.
        /// </summary>
        public static MonitorItem NOWAVE_MonitorItem = new MonitorItem(Params.resTranslate("NONE"), "NONE", FieldTypes.WAVEFORM);
        public static MonitorItem ICP_MonitorItem = new MonitorItem(Params.resTranslate("ICP"), "ICP", FieldTypes.WAVEFORM);

        public static MonitorItem AwRR_MonitorItem = new MonitorItem(Params.resTranslate("awRR"), "awRR", FieldTypes.NUMERIC);
        public static MonitorItem Tblood_MonitorItem = new MonitorItem(Params.resTranslate("Tblood"), "Tblood", FieldTypes.NUMERIC);
        public static MonitorItem Tperi_MonitorItem = new MonitorItem(Params.resTranslate("Tperi"), "Tperi", FieldTypes.NUMERIC);
        public static MonitorItem CO_MonitorItem = new MonitorItem(Params.resTranslate("C.O."), "C.O.", FieldTypes.NUMERIC);
        public static MonitorItem TOF_MonitorItem = new MonitorItem(Params.resTranslate("TOF"), "TOF", FieldTypes.NUMERIC);
        public static MonitorItem O2_MonitorItem = new MonitorItem(Params.resTranslate("O2"), "O2", FieldTypes.NUMERIC);
        public static MonitorItem N2O_MonitorItem = new MonitorItem(Params.resTranslate("N2O"), "N2O", FieldTypes.NUMERIC);
        public static MonitorItem Agent_MonitorItem = new MonitorItem(Params.resTranslate("AGT"), "Agent", FieldTypes.NUMERIC);
        public static MonitorItem Pulse_MonitorItem = new MonitorItem(Params.resTranslate("Pulse"), "Pulse", FieldTypes.NUMERIC);
        /// <summary>
        /// The display text is the same translated "ICP" as the waveform, but the internal name
        /// "ICPN" lets name lookups tell the numeric item apart from the waveform one.
        /// </summary>
        public static MonitorItem ICPN_MonitorItem = new MonitorItem(Params.resTranslate("ICP"), "ICPN", FieldTypes.NUMERIC);
        public static MonitorItem PH_MonitorItem = new MonitorItem(Params.resTranslate("pH"), "pH", FieldTypes.NUMERIC);
        public static MonitorItem PTC_MonitorItem = new MonitorItem(Params.resTranslate("PTC"), "PTC", FieldTypes.NUMERIC);
        /// <summary>
        /// This item shares the name "Pleth(SpO2)" with the waveform SPO2_MonitorItem.
        /// OnFieldClicked checks that name to decide whether a numeric field offers IDLE.
        /// </summary>
        public static MonitorItem SpO2Num_MonitorItem = new MonitorItem(Params.resTranslate("PLETH_SPO2"), "Pleth(SpO2)", FieldTypes.NUMERIC);
        public static MonitorItem NONUM_MonitorItem = new MonitorItem(Params.resTranslate("NONE"), "NONE", FieldTypes.NUMERIC);

        public static MonitorItem NBP_MonitorItem = new MonitorItem(Params.resTranslate("NBP"), "NBP", FieldTypes.NUMERIC_WAVEFORM);
        public static MonitorItem NONUMWAVE_MonitorItem = new MonitorItem(Params.resTranslate("NONE"), "NONE", FieldTypes.NUMERIC_WAVEFORM);

        /// <summary>
        /// Fields of type DEFIB_PLACEHOLDER get an empty choice list in OnFieldClicked.
        /// </summary>
        public static MonitorItem Defib_placeholder_MonitorItem = new MonitorItem(Params.resTranslate("Defib"), "Defib", FieldTypes.DEFIB_PLACEHOLDER);
        

        //In this array you define what waveforms that the user is allowed to choose from in this configuration
        internal static MonitorItem[] waveformPadsECGOnlyListItems = new MonitorItem[] 
                                                  { 
                                                      ECGPads_MonitorItem                                                                                                                      
                                                  };
        /// <summary>
        /// Offered to waveform fields on layouts that are neither AED nor defib. OnFieldClicked
        /// also puts the pads lead on the selection window's unavailable list for these layouts.
        /// </summary>
        internal static MonitorItem[] waveformListItemsWithoutPads = new MonitorItem[] 
                                                  { 
                                                      ECGPrimary_MonitorItem, 
                                                      ECGSecondary_MonitorItem, 
                                                      ArterialBP_MonitorItem, 
                                                      SPO2_MonitorItem, 
                                                      CVP_MonitorItem, 
                                                      PAP_MonitorItem, 
                                                      CO2_MonitorItem, 
                                                      NOWAVE_MonitorItem                                                                                                                       
                                                  };
        /// <summary>
        /// The full waveform set, including the pads lead. Defib layouts offer it, the fallback
        /// branch of OnFieldClicked uses it, and FindWaveformItemByName searches it.
        /// </summary>
        internal static MonitorItem[] waveformListItems = new MonitorItem[] 
                                                  { 
                                                      ECGPrimary_MonitorItem, 
                                                      ECGSecondary_MonitorItem,
                                                      ECGPads_MonitorItem,
                                                      ArterialBP_MonitorItem, 
                                                      SPO2_MonitorItem, 
                                                      CVP_MonitorItem,   
                                                      PAP_MonitorItem,
                                                      CO2_MonitorItem,                 
                                                      NOWAVE_MonitorItem                                                     
                                                  }; 
        /// <summary>
        /// The array order is the order passed to the selection window. NONUM_MonitorItem comes
        /// last as the "no value" choice.
        /// </summary>
        internal static MonitorItem[] numericListItems = new MonitorItem[] 
                                                 { 
                                                     AwRR_MonitorItem, 
                                                     Tblood_MonitorItem, 
                                                     Tperi_MonitorItem, 
                                                     SpO2Num_MonitorItem, 
                                                     CO_MonitorItem,
                                                     TOF_MonitorItem, 
                                                     O2_MonitorItem,                                                       
                                                     N2O_MonitorItem,
                                                     Agent_MonitorItem,
                                                     Pulse_MonitorItem,
                                                     ICPN_MonitorItem,
                                                     PH_MonitorItem,
                                                     PTC_MonitorItem,
                                                     NONUM_MonitorItem 
                                                 };
        /// <summary>
        /// Stays empty until InitUserDefinedVariables replaces it. Element i then holds the item
        /// named "USERDEF" + (i+1) + "_NUM".
        /// </summary>
        internal static MonitorItem[] numericUdvListItems = new MonitorItem[] {};

        /// <summary>
        /// Choices for fields that can show either a numeric or a waveform value.
        /// </summary>
        internal static MonitorItem[] numericWaveformListItems = new MonitorItem[]
                                                     {
                                                         NBP_MonitorItem, 
                                                         NONUMWAVE_MonitorItem
                                                     };

        /// <summary>
        /// The explicit values fix the numbering. MonitorLabel converts between these values and
        /// the text stored in layout files.
        /// </summary>
        public enum InitialStates
        {
            OFF = 0,
            ON = 1,
            IDLE = 2
        }

        /// <summary>
        /// Load maps the file strings "WAVE", "NUMERIC" and "NUMERICWAVE" to these values and
        /// treats any other string as NUMERIC_WAVEFORM.
        /// </summary>
        public enum FieldTypes
        {
            NUMERIC = 0,
            WAVEFORM = 1,
            NUMERIC_WAVEFORM = 2,
            DEFIB_PLACEHOLDER = 3
        }

        public MonitorLabel LastClickedLabel
        {
            get { return this.lastClickedLabel; }
        }

        /// <summary>
        /// Splits the list on '¤' and makes one numeric item per non-empty part, numbered from 1 in
        /// order. For example, "Lactate¤¤Glucose¤" yields USERDEF1_NUM "Lactate" and USERDEF2_NUM
        /// "Glucose", because empty parts use no number. The argument must not be null, since Split
        /// is called on it.
        /// </summary>
        public static void InitUserDefinedVariables(String udvs)
        {
            String[] sa = udvs.Split('¤');            
            int udvnum = 0;
            foreach (String s in sa)                
            {
                if (!String.IsNullOrEmpty(s))
                {                   
                    udvnum++;
                }
            }

            // The first pass counts the non-empty parts so the array gets its exact size before
            // the second pass fills it. The array is replaced, not resized, so code that copied
            // the old reference keeps the old items.
            numericUdvListItems = new MonitorItem[udvnum];                        
            udvnum = 0;
            foreach (String s in sa)
            {
                if (!String.IsNullOrEmpty(s))
                {
                    udvnum++;
                    // udvnum is already incremented, so the name carries the 1-based number while
                    // the item goes in slot udvnum - 1. Load and SortUsedUserDefs read that number
                    // back to find the slot.
                    MonitorItem m = new MonitorItem(s, "USERDEF" + udvnum.ToString() + "_NUM", FieldTypes.NUMERIC);
                    numericUdvListItems[udvnum - 1] = m;
                }
            }
        }

        /// <summary>
        /// A null or empty label leaves the current text in place. The change affects every panel,
        /// because the item is shared, and Load uses it to display fields named "Agent".
        /// </summary>
        public static void SetAgtLabel(String label)
        {
            if (!String.IsNullOrEmpty(label))
            {
                Agent_MonitorItem.displayName = label;                
            }           
        }

        /// <summary>
        /// Leaves selectionWindow null, so this instance cannot handle field clicks or
        /// selection-list calls.
        /// </summary>
        public MonitorLayoutPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The selection window is stored before InitializeComponent, which only sets Name and Size
        /// and so does not override the black background.
        /// </summary>
        public MonitorLayoutPanel(MonitorSelection ms) 
        {            
            this.selectionWindow = ms;            
            this.BackColor = Color.Black;           
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer container. The base class still runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                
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
            // 
            // MonitorLayoutPanel
            // 
            this.Name = "MonitorLayoutPanel";
            this.Size = new System.Drawing.Size(344, 336);
        }
        #endregion

        // This method is overridden in each layout class, returning a string description
        // of the layout
        public virtual string GetLayoutDescription()
        {
            // The base layout has no description, so it returns an empty string.
            return "";
        }

        // Called when a field is clicked. Should call something in the selection
        // window class to populate the list of items.
        public virtual void OnFieldClicked(object sender, EventArgs e)
        {
            // Clicks from any other control are ignored before any highlight or selection-window
            // state changes.
            if (!(sender is MonitorLabel))
            {
                return;
            }
            if(lastClickedLabel != null)
            {
                lastClickedLabel.IsSelected = false;
            }

            // The radio buttons are re-enabled first so that the disable applied at the end for an
            // earlier empty field does not carry over. They may be disabled again further down.
            selectionWindow.enableRadioButtons(true);

            MonitorLabel sendingLabel = (MonitorLabel)sender;
            sendingLabel.IsSelected = true;
            lastClickedLabel = sendingLabel;

            // Reset state text visibility state first
            selectionWindow.ShowInitialStateIdle(true);

            // Editable fields get a list chosen by their field type. Non-editable fields get an
            // empty list but still have their current content selected below.
            if (sendingLabel.Editable)
            {
                selectionWindow.ClearList();                
                if (sendingLabel.FieldType == FieldTypes.NUMERIC)
                {                    
                    selectionWindow.fillWithNumericItems(numericListItems, numericUdvListItems, 3);
                    selectionWindow.moveUnavailableNumericItems();                    
                }
                else if (sendingLabel.FieldType == FieldTypes.WAVEFORM)
                {
                    // AED layouts offer only the pads lead, and defib layouts offer every
                    // waveform. Other layouts get the list without pads and mark pads unavailable.
                    // The Contains check keeps repeated clicks from adding the pads item more than
                    // once.
                    if (this is WaveformAEDLayout)
                    {
                        selectionWindow.fillWithItems(waveformPadsECGOnlyListItems);    
                    }
                    else if (this is WaveformDefibLayout)
                    {
                        selectionWindow.fillWithItems(waveformListItems); 
                    }
                    else
                    {
                        selectionWindow.fillWithItems(waveformListItemsWithoutPads);
                        if (!selectionWindow.unavailableWaveformItems.Contains(ECGPads_MonitorItem))
                        {
                            selectionWindow.unavailableWaveformItems.Add(ECGPads_MonitorItem);
                        }
                    }
                    // Runs after filling for all three layout cases, so items the selection window
                    // marks unavailable are moved whatever list was used.
                    selectionWindow.moveUnavailableWaveformItems();                    
                }
                else if (sendingLabel.FieldType == FieldTypes.NUMERIC_WAVEFORM)
                {
                    selectionWindow.fillWithItems(numericWaveformListItems);
                    selectionWindow.moveUnavailableNumericWaveformItems();
                }
                else if (sendingLabel.FieldType == FieldTypes.DEFIB_PLACEHOLDER)
                {
                    // The list was already cleared above. This branch also hides the IDLE state
                    // text, undoing the ShowInitialStateIdle(true) reset.
                    selectionWindow.ClearList();
                    selectionWindow.ShowInitialStateIdle(false);
                }
                else
                {
                    // Reached only when FieldType holds a value outside the four named members.
                    // Such a field is offered numeric and waveform items together, without the
                    // "NONE" choice.
                    selectionWindow.fillWithNumericItems(numericListItems, numericUdvListItems, 3);
                    selectionWindow.fillWithItems(waveformListItems);                    
                    selectionWindow.moveUnavailableNumericAndWaveformItems();
                    selectionWindow.removeNoneItem();                   
                }
            }
            else
            {
                selectionWindow.ClearList();
            }

            if (sendingLabel.Content != null)
            {                
                // Selection is by display text. For example, a field showing Agent after
                // SetAgtLabel selects the entry with that new label.
                selectionWindow.selectItem(sendingLabel.Content.displayName);
            }

            // Reset initial state button (OFF/ON/IDLE)  
            // NOTE: This must be performed AFTER the waveform items have been filled, as for the moment, initial state is disabled unless a waveform is selected first            
            if (sendingLabel.Editable)
            {
                if (sendingLabel.FieldType == FieldTypes.NUMERIC)
                {
                    // For numeric fields, IDLE is offered only while Pleth(SpO2) is shown. A field
                    // with no content does not offer IDLE.
                    selectionWindow.enableIdleButton(sendingLabel.Content != null && sendingLabel.Content.name.Equals("Pleth(SpO2)"));
                }
                else if (sendingLabel.FieldType == FieldTypes.WAVEFORM)
                {
                    // Waveform fields always offer IDLE. The field named "waveForm3" on a
                    // BigNumLayout also cannot be set to OFF.
                    selectionWindow.enableIdleButton(true);
                    if (sendingLabel.Name == "waveForm3" && (this is BigNumLayout))
                    {
                        selectionWindow.disableOffButton();
                    }
                }
                else if (sendingLabel.FieldType == FieldTypes.NUMERIC_WAVEFORM && sendingLabel.Content != null)
                {
                    // IDLE follows the content's own type. If the content is NUMERIC_WAVEFORM or
                    // DEFIB_PLACEHOLDER, or there is no content, the idle button is left as it
                    // was.
                    if (sendingLabel.Content.fieldType == FieldTypes.NUMERIC)
                    {
                        selectionWindow.enableIdleButton(false);
                    }
                    else if (sendingLabel.Content.fieldType == FieldTypes.WAVEFORM)
                    {
                        selectionWindow.enableIdleButton(true);
                    }
                }                
            }
            else
            {
                // Non-editable fields always have IDLE enabled.
                selectionWindow.enableIdleButton(true);
            }

            // Initial state is disabled for empty fields and the secondary ECG lead
            if ((sendingLabel.Content == null) || (sendingLabel.Content.name == NONUM_MonitorItem.name) || (sendingLabel.Content.name == ECGSecondary_MonitorItem.name))
            {
                // The test compares names, so any "NONE" item disables the buttons. For example,
                // NOWAVE_MonitorItem and NONUMWAVE_MonitorItem also have the name "NONE" and match
                // NONUM_MonitorItem.name.
                selectionWindow.enableRadioButtons(false);
            }

            // Runs last so the button reflects the label's stored state after all the enabling and
            // disabling above.
            selectionWindow.setInitialButton(sendingLabel.InitialState);           

        }

        public void ClearSelectionList()
        {
            // Needs selectionWindow to be set.
            selectionWindow.ClearList();
            
            if(lastClickedLabel != null)
            {
                // Removes only the highlight. lastClickedLabel still refers to the label.
                lastClickedLabel.IsSelected = false;
            }
        }

        public virtual void ResetToDefaults()
        {
        }
            
        /// <summary>
        /// Clears every label's content, then reads one field per line: field control name, display
        /// text, internal name, field type, and optionally the initial state followed by
        /// "INTERVAL:n" and "MEASURE:mode" tokens in any order. A typical line is
        /// "waveForm1\tECG\tPrimary ECG Lead\tWAVE\tOn\tMEASURE:Manual\tINTERVAL:0". Labels not
        /// named in the text keep null content.
        /// </summary>
        public virtual void Load(string _parseMe)
        {            
            this.ClearSelectionList();
            foreach (Control c in this.Controls)
            {
                if (c is MonitorLabel)
                {
                    ((MonitorLabel)c).Content = null;
                }
            }
            // Lines are split on '\n', and each line's tokens on tab, CR or LF, so a trailing '\r'
            // never becomes part of a token.
            SupportClass.Tokenizer tok = new SupportClass.Tokenizer(_parseMe, "\n");
            while (tok.HasMoreTokens())
            {
                SupportClass.Tokenizer lineTok = new SupportClass.Tokenizer(tok.NextToken(), "\t\r\n");
                String layout = lineTok.NextToken();                               
                // A line starting with one of these section keywords ends parsing with return, so
                // nothing after it is read as a field.
                if (layout.StartsWith("UNAVAILABLE") || layout.StartsWith("LAYOUT_NAME") || layout.StartsWith("SHOW_CTG") || layout.StartsWith("CONNECT_CTG") || layout.StartsWith("POWER_AT_START"))
                {
                    return;
                }
                // Lines whose first token is a single NUL character are skipped.
                if (layout.Equals("\0"))
                {
                    continue;
                }
                String disp = lineTok.NextToken();
                String name = lineTok.NextToken();                
                String fieldTypeString = lineTok.NextToken();                               
                // These defaults apply when the line stops after the field type: state "On",
                // interval 0 and Manual mode.
                String initialState = "On";
                int interval = 0;
                MonitorLabel.MeasurementModeType mode = MonitorLabel.MeasurementModeType.Manual;
                if (lineTok.HasMoreTokens())
                {                    
                    initialState = lineTok.NextToken();
                    while (lineTok.HasMoreTokens())
                    {
                        String s = lineTok.NextToken();
                        
                        if (s.StartsWith("INTERVAL:"))
                        {
                            // If parsing fails, TryParse sets interval to 0. For "INTERVAL:30" the
                            // substring "30" gives 30. When a token repeats, the last one wins.
                            Int32.TryParse(s.Substring("INTERVAL:".Length), out interval);
                        }
                        else if (s.StartsWith("MEASURE:"))
                        {
                            // If parsing fails, TryParse sets mode to the enum's zero value, not
                            // necessarily Manual.
                            Enum.TryParse<MonitorLabel.MeasurementModeType>(s.Substring("MEASURE:".Length), out mode);
                        }
                    }
                }
                                           
                // "WAVE_NUMERIC", which Store writes for non-numeric, non-waveform fields, matches
                // none of the strings below and so stays NUMERIC_WAVEFORM.
                FieldTypes fieldType = FieldTypes.NUMERIC_WAVEFORM;
                if (fieldTypeString.Equals("WAVE"))
                {
                    fieldType = FieldTypes.WAVEFORM;
                }
                else if (fieldTypeString.Equals("NUMERIC"))
                {
                    fieldType = FieldTypes.NUMERIC;
                }
                else if (fieldTypeString.Equals("NUMERICWAVE"))
                {
                    fieldType = FieldTypes.NUMERIC_WAVEFORM;
                }

                if (name.StartsWith("USERDEF"))                
                {
                    // The single digit after "USERDEF" picks the slot. For example, "USERDEF2_NUM"
                    // gives i = 2 and uses numericUdvListItems[1]. If the slot does not exist, the
                    // display text from the file is kept.
                    int i = Int32.Parse(name.Substring(7, 1));
                    if (i - 1 < numericUdvListItems.GetLength(0))
                    {
                        disp = numericUdvListItems[i - 1].displayName;
                    }
                }
                else
                {
                    // For all other items, the file's display column is discarded and the text is
                    // translated again from the internal name.
                    disp = Params.resTranslate(name);
                    if (name == "Agent" && Agent_MonitorItem.displayName != "AGT") 
                    {
                        //in the layout file, the name of the agent state variable is still Agent. Not possible to prereplace in the cfg file, since AGT is controlled by a switch
                        disp = Agent_MonitorItem.displayName;
                    }
                }

                // A new MonitorItem is created per field rather than reusing the static instance,
                // which is why other code compares content by name.
                MonitorItem mi = new MonitorItem(disp, name, fieldType);
                // Lines naming a control that is not a direct MonitorLabel child are ignored.
                MonitorLabel fieldNumber = this.FindFieldByClassName(layout);
                if (fieldNumber != null)
                {
                    fieldNumber.Content = mi;
                    fieldNumber.InitialState = fieldNumber.InitialStateTextToEnum(initialState);
                    fieldNumber.AutomaticMeasurementIntervalInSeconds = interval;
                    fieldNumber.MeasurementMode = mode;
                }                
            }                                   
        }

        /// <summary>
        /// Writes the panel name on the first line, then one tab-separated line per MonitorLabel
        /// child that has content, in Controls order. The "defibPanel" label is skipped. The column
        /// order matches what Load reads.
        /// </summary>
        public virtual string Store()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(this.Name + "\n");
            foreach (Control c in this.Controls)
            {
                if (c is MonitorLabel)
                {
                    MonitorLabel ml = (MonitorLabel)c;
                    if ((ml.Content != null) && (ml.Name != "defibPanel"))
                    {
                        sb.Append(ml.Name + "\t");                        
                        if (ml.Content.name == "Agent")
                        {
                            //AGT is always agent, regardless of anesthetic state
                            sb.Append(Params.resTranslate("AGT")+ "\t");
                        }
                        else
                        {
                            sb.Append(ml.Content.displayName + "\t");
                        }                        
                        sb.Append(ml.Content.name + "\t");
                        // The type written is the label's own FieldType, not the content's.
                        // NUMERIC_WAVEFORM and DEFIB_PLACEHOLDER both become "WAVE_NUMERIC".
                        switch (ml.FieldType)
                        {
                            case FieldTypes.NUMERIC:
                                sb.Append("NUMERIC\t");
                                break;
                            case FieldTypes.WAVEFORM:
                                sb.Append("WAVE\t");
                                break;
                            default:
                                sb.Append("WAVE_NUMERIC\t");
                                break;
                        }
                        sb.Append(ml.InitialStateEnumToText(ml.InitialState) + "\t");
                        sb.Append("MEASURE:" + ml.MeasurementMode.ToString() + "\t");
                        sb.Append("INTERVAL:" + ml.AutomaticMeasurementIntervalInSeconds.ToString());
                        sb.Append("\n");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Matches the control's Name among direct children only and returns the first MonitorLabel
        /// found, or null if there is none.
        /// </summary>
        protected MonitorLabel FindFieldByClassName(string s)
        {
            foreach (Control c in this.Controls)
            {
                if (c.Name.Equals(s) && (c is MonitorLabel))
                {
                    return (MonitorLabel)c;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the shared full waveform list by internal name and returns the first match
        /// or null. Pads are included.
        /// </summary>
        public MonitorItem FindWaveformItemByName(string s)
        {
            foreach (MonitorItem mi in waveformListItems)
            {
                if (mi.name.Equals(s))
                {
                    return mi;
                }
            }
            return null;
        }

        public MonitorItem FindNumericItemByName(string s)
        {
            // User-defined items are not searched, so "USERDEF1_NUM" returns null here.
            foreach (MonitorItem mi in numericListItems)
            {
                if (mi.name.Equals(s))
                {
                    return mi;
                }
            }
            return null;
        }
        
        public MonitorItem FindNumericWaveformItemByName(string s)
        {
            foreach (MonitorItem mi in numericWaveformListItems)
            {
                if (mi.name.Equals(s))
                {
                    return mi;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the content of the first label whose content has the given name with the "NONE"
        /// item of that content's type. Other labels with the same content are left alone. Returns
        /// the cleared label, or null if none matched.
        /// </summary>
        public MonitorLabel FindAndClearFieldByContentName(string s)
        {
            foreach (Control c in this.Controls)
            {
                if (c is MonitorLabel)
                {
                    MonitorLabel ml = (MonitorLabel)c;
                    if (ml.Content != null && ml.Content.name == s)
                    {
                        if (ml.Content.fieldType == FieldTypes.NUMERIC)
                        {
                            ml.Content = NONUM_MonitorItem;
                        }
                        else if (ml.Content.fieldType == FieldTypes.WAVEFORM)
                        {
                            ml.Content = NOWAVE_MonitorItem;
                        }
                        else
                        {
                            // NUMERIC_WAVEFORM and DEFIB_PLACEHOLDER content both become
                            // NONUMWAVE_MonitorItem.
                            ml.Content = NONUMWAVE_MonitorItem;
                        }
                        // Repaints the label so the cleared field shows at once.
                        c.Invalidate();
                        return ml;
                    }
                }                
            }
            return null;
        }

        /// <summary>
        /// Counts the fields that show a user-defined variable. Fields without content are not
        /// counted.
        /// </summary>
        public int GetNumberUsedUserDefs()
        {
            int cnt = 0;
            foreach (Control c in this.Controls)
            {
                if (c is MonitorLabel)
                {
                    MonitorLabel ml = (MonitorLabel)c;
                    if (ml.Content != null && ml.Content.name.StartsWith("USERDEF"))
                    {
                        cnt++;
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Renumbers the user-defined variables shown in fields so the used numbers are 1..nUsed
        /// with no gaps. Each label keeps its field but is given the lower-numbered item.
        /// </summary>
        public void SortUsedUserDefs()
        {
            int nUsed = GetNumberUsedUserDefs();
            int nUdvs = numericUdvListItems.Length;
            
            if (nUsed > 0)
            {
                // ml is indexed by number - 1, so slot j holds the label showing USERDEF(j+1), or
                // null.
                MonitorLabel[] ml = new MonitorLabel[nUdvs];
                for (int i = 0; i < nUdvs; i++)
                {
                    ml[i] = null;
                }
                bool foundAny = false;
                foreach (Control c in this.Controls)
                {
                    if (c is MonitorLabel)
                    {
                        MonitorLabel mlc = (MonitorLabel)c;                        
                        if (mlc.Content != null && mlc.Content.name.StartsWith("USERDEF"))
                        {
                            int i = Int32.Parse(mlc.Content.name.Substring(7, 1));
                            // Labels showing a number beyond the current list size are left out of
                            // the sort.
                            if (i > nUdvs)
                            {
                                continue;
                            }
                            ml[i - 1] = mlc;    
                            // With distinct numbers, a used number above nUsed means a lower
                            // number is unused. If no number exceeds nUsed, nothing moves.
                            if (i > nUsed)
                            {
                                foundAny = true;
                            }
                        }
                    }
                }

                if (foundAny)
                {
                    // Each empty slot takes the next filled slot above it, and that label's
                    // content becomes the item for the empty slot. For example, with 3 variables
                    // and labels A on USERDEF1 and B on USERDEF3 (nUsed = 2), ml = [A, null, B].
                    // Slot 1 takes B, and B now shows USERDEF2_NUM.
                    for (int i = 0; i < nUdvs - 1; i++)
                    {
                        for (int j = i; j < nUdvs; j++)
                        {
                            if (ml[j] == null)
                            {
                                for (int k = j + 1; k < nUdvs; k++)
                                {
                                    if (ml[k] != null)
                                    {
                                        ml[j] = ml[k];
                                        ml[j].Content = numericUdvListItems[j];                                        
                                        ml[k] = null;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// One selectable monitor value: displayName is the text shown, name is the identifier used in
    /// layout text and lookups, and fieldType is the kind of field it belongs to. All three are
    /// public mutable fields.
    /// </summary>
    public class MonitorItem
    {
        public string displayName = string.Empty;
        public string name = string.Empty;
        public MonitorLayoutPanel.FieldTypes fieldType = MonitorLayoutPanel.FieldTypes.NUMERIC_WAVEFORM;

        public MonitorItem(String _disp, String _name, MonitorLayoutPanel.FieldTypes _type)
        {
            displayName = _disp;
            name = _name;
            fieldType = _type;
        }
        /// <summary>
        /// List controls that call ToString show the display text rather than the internal name.
        /// </summary>
        public override string ToString()
        {
            return displayName;
        }
    }
}
