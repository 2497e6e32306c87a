/*
 * A dialog that edits one debrief comment action: free comment text, a correct, wrong or
 * not-applicable qualifier, and an optional grade taken from a grade scale that every instance
 * shares through static fields. UnPackAttributes fills the controls from a semicolon-separated
 * string, and getAttributes writes the same layout back. writeToUnifiedFormat fills an XML
 * response object, getAssociatedCode emits a command with hex-encoded text, and getIdentification
 * builds a display label. The scale is loaded once from the current profile, or from a default
 * list of ten grades, and is edited in the advanced part of the dialog. After each edit the list
 * box and the grade combo box are rebuilt from the scale; the combo box has an extra N/A entry at
 * index 0.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using GraphicControls;
using Setup;
using UnifiedTools.Debrief;

namespace SimMan
{
    /// <summary>
    /// Action that adds a debrief comment with an optional grade.
    /// </summary>
    public class DebriefCommentAction : ScenarioElement
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared by all instances. Each entry is a StringPair of grade name (First) and log text
        /// (Second). Combo index i maps to gradeScale[i - 1], and list box index i maps to
        /// gradeScale[i].
        /// </summary>
        internal static ArrayList gradeScale = new ArrayList();
        private RadioButton notapplButton;
        private RadioButton wrongButton;
        private RadioButton correctButton;
        private TextBox commentBox;
        private Label commentLabel;
        private GroupBox gradeGroupBox;
        private Button advancedButton;
        private Label gradeLabel;
        private GraphicButton graphicButton1;
        private GraphicButton graphicButton2;
        private ComboBox scaleComboBox;
        private ListBox scaleListBox;
        private Label dummyLabel;
        private Button setDefaultButton;
        /// <summary>
        /// Started on Load. Its first tick moves focus to the comment box and then stops the timer.
        /// </summary>
        private Timer focusTimer = new Timer();

        /// <summary>
        /// Holds the bytes of the comment text from the most recent getAssociatedCode call.
        /// </summary>
        private byte[] encodedChars;
        /// <summary>
        /// Static, so once any instance has filled the scale, later dialogs reuse it and do not
        /// reload it from the profile.
        /// </summary>
        private static bool gradesLoaded = false;
        private Label label1;
        private Label label2;
        private Button newGradeButton;
        private Button editGradeButton;
        private Button removeGradeButton;
        /// <summary>
        /// Starts true because the constructor calls OnAdvancedClicked once. That flips it to
        /// false, so the dialog opens in the collapsed view.
        /// </summary>
        private bool advancedView = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public DebriefCommentAction() : base()
        {

            ScenEdit.Get().updateGrades();

            InitializeComponent();

            AdjustLayout();

            TranslateGUIstrings();

            // loadGrades must run before OnAdvancedClicked, because updateListViews inside that
            // handler rebuilds the list box from the scale this loads.
            loadGrades();
            OnAdvancedClicked(null, null);
            // 200 ms, so focus reaches the comment box shortly after the form loads.
            focusTimer.Interval = 200;
            focusTimer.Tick += new EventHandler(obtainFocus);

        }

        /// <summary>
        /// Turns every tab back into CRLF, which reverses the tab encoding getAttributes uses for
        /// line breaks. Example: "a\tb" becomes "a\r\nb".
        /// </summary>
        private string convertToCommentFormat(string s)
        {
            char[] charstr;
            StringWriter sw;
            charstr = s.ToCharArray();
            sw = new StringWriter();
            for (int i = 0; i <= charstr.Length - 1; i++)
            {
                if (charstr[i] != '\t')
                {
                    sw.Write(charstr[i]);
                }
                else
                {
                    sw.Write("\r\n");
                }

            }
            // string.Concat(object) returns the StringWriter's ToString(), which is the collected
            // text.
            s = string.Concat(sw);
            return s;
        }




        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebriefCommentAction));
            gradeGroupBox = new GroupBox();
            label2 = new Label();
            label1 = new Label();
            editGradeButton = new Button();
            setDefaultButton = new Button();
            dummyLabel = new Label();
            graphicButton2 = new GraphicControls.GraphicButton();
            graphicButton1 = new GraphicControls.GraphicButton();
            removeGradeButton = new Button();
            newGradeButton = new Button();
            scaleListBox = new ListBox();
            gradeLabel = new Label();
            scaleComboBox = new ComboBox();
            advancedButton = new Button();
            notapplButton = new RadioButton();
            wrongButton = new RadioButton();
            correctButton = new RadioButton();
            commentBox = new TextBox();
            commentLabel = new Label();
            contentPanel.SuspendLayout();
            bottomPanel.SuspendLayout();
            performWhenPanel.SuspendLayout();
            grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)secondUpDown).BeginInit();
            ((System.ComponentModel.ISupportInitialize)minuteUpDown).BeginInit();
            OKCancelPanel.SuspendLayout();
            gradeGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(gradeGroupBox);
            contentPanel.Controls.Add(commentBox);
            contentPanel.Controls.Add(commentLabel);
            resources.ApplyResources(contentPanel, "contentPanel");
            // 
            // bottomPanel
            // 
            resources.ApplyResources(bottomPanel, "bottomPanel");
            // 
            // secondUpDown
            // 
            resources.ApplyResources(secondUpDown, "secondUpDown");
            // 
            // minuteUpDown
            // 
            resources.ApplyResources(minuteUpDown, "minuteUpDown");
            // 
            // testButton
            // 
            resources.ApplyResources(testButton, "testButton");
            // 
            // OKCancelPanel
            // 
            resources.ApplyResources(OKCancelPanel, "OKCancelPanel");
            // 
            // OKButton
            // 
            resources.ApplyResources(OKButton, "OKButton");
            // 
            // theCancelButton
            // 
            resources.ApplyResources(theCancelButton, "theCancelButton");
            // 
            // gradeGroupBox
            // 
            gradeGroupBox.Controls.Add(label2);
            gradeGroupBox.Controls.Add(label1);
            gradeGroupBox.Controls.Add(editGradeButton);
            gradeGroupBox.Controls.Add(setDefaultButton);
            gradeGroupBox.Controls.Add(dummyLabel);
            gradeGroupBox.Controls.Add(graphicButton2);
            gradeGroupBox.Controls.Add(graphicButton1);
            gradeGroupBox.Controls.Add(removeGradeButton);
            gradeGroupBox.Controls.Add(newGradeButton);
            gradeGroupBox.Controls.Add(scaleListBox);
            gradeGroupBox.Controls.Add(gradeLabel);
            gradeGroupBox.Controls.Add(scaleComboBox);
            gradeGroupBox.Controls.Add(advancedButton);
            gradeGroupBox.Controls.Add(notapplButton);
            gradeGroupBox.Controls.Add(wrongButton);
            gradeGroupBox.Controls.Add(correctButton);
            resources.ApplyResources(gradeGroupBox, "gradeGroupBox");
            gradeGroupBox.Name = "gradeGroupBox";
            gradeGroupBox.TabStop = false;
            // 
            // label2
            // 
            label2.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // editGradeButton
            // 
            editGradeButton.BackColor = SystemColors.Control;
            resources.ApplyResources(editGradeButton, "editGradeButton");
            editGradeButton.Name = "editGradeButton";
            editGradeButton.UseVisualStyleBackColor = false;
            editGradeButton.Click += OnEditClicked;
            // 
            // setDefaultButton
            // 
            setDefaultButton.BackColor = SystemColors.Control;
            resources.ApplyResources(setDefaultButton, "setDefaultButton");
            setDefaultButton.Name = "setDefaultButton";
            setDefaultButton.UseVisualStyleBackColor = false;
            setDefaultButton.Click += OnSetDefaultClicked;
            // 
            // dummyLabel
            // 
            resources.ApplyResources(dummyLabel, "dummyLabel");
            dummyLabel.Name = "dummyLabel";
            // 
            // graphicButton2
            // 
            resources.ApplyResources(graphicButton2, "graphicButton2");
            graphicButton2.Name = "graphicButton2";
            graphicButton2.NormalImage = ((System.Drawing.Image)(resources.GetObject("graphicButton2.NormalImage")));
            graphicButton2.PressedImage = ((System.Drawing.Image)(resources.GetObject("graphicButton2.PressedImage")));
            graphicButton2.Click += new System.EventHandler(OnMoveGradeDown);
            // 
            // graphicButton1
            // 
            resources.ApplyResources(graphicButton1, "graphicButton1");
            graphicButton1.Name = "graphicButton1";
            graphicButton1.NormalImage = ((System.Drawing.Image)(resources.GetObject("graphicButton1.NormalImage")));
            graphicButton1.PressedImage = ((System.Drawing.Image)(resources.GetObject("graphicButton1.PressedImage")));
            graphicButton1.Click += new System.EventHandler(OnMoveGradeUp);
            // 
            // removeGradeButton
            // 
            removeGradeButton.BackColor = SystemColors.Control;
            resources.ApplyResources(removeGradeButton, "removeGradeButton");
            removeGradeButton.Name = "removeGradeButton";
            removeGradeButton.UseVisualStyleBackColor = false;
            removeGradeButton.Click += OnRemoveScaleStep;
            // 
            // newGradeButton
            // 
            newGradeButton.BackColor = SystemColors.Control;
            resources.ApplyResources(newGradeButton, "newGradeButton");
            newGradeButton.Name = "newGradeButton";
            newGradeButton.UseVisualStyleBackColor = false;
            newGradeButton.Click += OnInsertScaleStep;
            // 
            // scaleListBox
            // 
            resources.ApplyResources(scaleListBox, "scaleListBox");
            scaleListBox.Name = "scaleListBox";
            scaleListBox.SelectedIndexChanged += new System.EventHandler(OnScaleListBoxSelectedIndexChanged);
            scaleListBox.DoubleClick += OnEditClicked;
            scaleListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnScaleListKeyDown);
            // 
            // gradeLabel
            // 
            resources.ApplyResources(gradeLabel, "gradeLabel");
            gradeLabel.Name = "gradeLabel";
            // 
            // scaleComboBox
            // 
            scaleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(scaleComboBox, "scaleComboBox");
            scaleComboBox.Name = "scaleComboBox";
            // 
            // advancedButton
            // 
            advancedButton.BackColor = SystemColors.Control;
            resources.ApplyResources(advancedButton, "advancedButton");
            advancedButton.Name = "advancedButton";
            advancedButton.UseVisualStyleBackColor = false;
            advancedButton.Click += OnAdvancedClicked;
            // 
            // notapplButton
            // 
            resources.ApplyResources(notapplButton, "notapplButton");
            notapplButton.Name = "notapplButton";
            notapplButton.Click += OnQualifierClicked;
            notapplButton.CheckedChanged += OnQualifierClicked;
            // 
            // wrongButton
            // 
            resources.ApplyResources(wrongButton, "wrongButton");
            wrongButton.Name = "wrongButton";
            wrongButton.Click += OnQualifierClicked;
            wrongButton.CheckedChanged += OnQualifierClicked;
            // 
            // correctButton
            // 
            correctButton.Checked = true;
            resources.ApplyResources(correctButton, "correctButton");
            correctButton.Name = "correctButton";
            correctButton.TabStop = true;
            correctButton.Click += OnQualifierClicked;
            correctButton.CheckedChanged += OnQualifierClicked;
            // 
            // commentBox
            // 
            resources.ApplyResources(commentBox, "commentBox");
            commentBox.Name = "commentBox";
            commentBox.Leave += new System.EventHandler(this.commentBox_Leave);
            // 
            // commentLabel
            // 
            resources.ApplyResources(commentLabel, "commentLabel");
            commentLabel.Name = "commentLabel";
            // 
            // DebriefCommentAction
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "DebriefCommentAction";
            this.Load += new System.EventHandler(this.CommentAction_Load);
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            bottomPanel.ResumeLayout(false);
            performWhenPanel.ResumeLayout(false);
            grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            OKCancelPanel.ResumeLayout(false);
            gradeGroupBox.ResumeLayout(false);
            ResumeLayout(false);

        }
        #region Comment Action Methods

        public override bool isEventType()
        {
            return false;
        }

        /// <summary>
        /// Parses the layout getAttributes writes: an optional "grade;log;" pair, then "-N;" with N
        /// being 0 (wrong), 1 (correct) or 2 (neither), then the comment text. Example: "B;
        /// ;-1;ok\tfine" gives 4 tokens, selects grade B and checks Correct. A null string is
        /// treated as empty.
        /// </summary>
        public override void UnPackAttributes(string attributes)
        {
            if (attributes == null)
            {
                attributes = "";
            }


            SupportClass.Tokenizer tok = new SupportClass.Tokenizer(attributes, ";");
            // Defaults to 2, which means not applicable, if no qualifier token can be read.
            int correctness = 2;
            int tokens = tok.Count;
            if (tokens == 1)
            { // unchanged comments from the code editor are not
                // prefixed with 0;;-1
                commentBox.Text = convertToCommentFormat(attributes);
            }
            else if (tokens == 2)
            { // streamlined comment action contains only the correctness value
                try
                {
                    // The token looks like "-1". Substring(1, 1) takes the digit after the dash.
                    correctness = int.Parse(tok.NextToken().Substring(1, 1));
                }
                catch (FormatException)
                {
                    // ignore
                }
            }
            else if (tokens >= 3)
            {
                string gradeString = tok.NextToken();
                string commentString = convertToCommentFormat(tok.NextToken());
                // Matches the stored grade against the text of the combo entries. If nothing
                // matches, the combo keeps its current selection, which is N/A right after
                // loadGrades.
                int index = scaleComboBox.FindStringExact(gradeString, -1);
                if (index >= 0)
                {
                    scaleComboBox.SelectedIndex = index;
                }
                try
                {
                    // If this token is missing or malformed, the error is logged and correctness
                    // stays 2.
                    correctness = int.Parse(tok.NextToken().Substring(1, 1));
                }
                catch (Exception e)
                {
                    Params.log(DateTime.Now + " (DebriefCommentAction.cs) UnpackAtributes(string): " + "Error unpacking attribute string. Message is: ");
                    Params.log("    " + e.Message);

                }
            }
            // Get the rest of the string
            string rest = String.Empty;
            rest = tok.getUnparsedSource();
            // The text the tokenizer reports as unparsed becomes the comment, with tabs turned
            // back into line breaks.
            commentBox.Text = convertToCommentFormat(rest);
            // Not applicable is checked first. Checking another radio button in the same group
            // then unchecks it, so any value other than 0 or 1 leaves not applicable selected.
            notapplButton.Checked = true;
            if (correctness == 0)
            {
                wrongButton.Checked = true;
            }
            if (correctness == 1)
            {
                correctButton.Checked = true;
            }
        }

        /// <summary>
        /// Saves the current state so that onCancel can restore it through UnPackAttributes.
        /// </summary>
        public override void setAttributes()
        {
            theCancelAttributes = getAttributes();
        }

        /// <summary>
        /// Builds the string UnPackAttributes reads. Example: grade "B" with an empty log, text
        /// "ok\r\nfine" and Correct checked gives "B; ;-1;ok\tfine".
        /// </summary>
        public override string getAttributes()
        {
            string result = string.Empty;

            // Index 0 is the N/A entry, so a grade pair is written only for a real grade.
            if (scaleComboBox.SelectedIndex > 0)
            {
                string grade = ((StringPair)gradeScale[scaleComboBox.SelectedIndex - 1]).First;
                string gradeLog = ((StringPair)gradeScale[scaleComboBox.SelectedIndex - 1]).Second;
                // CRLF inside a grade or log becomes a tab, so the stored value stays on one line.
                grade = grade.Replace("\r\n", "\t");
                gradeLog = gradeLog.Replace("\r\n", "\t");
                if (gradeLog.Equals(string.Empty))
                {
                    // An empty log is written as a single space, in the same way getScaleString
                    // writes it.
                    gradeLog = " ";
                }
                result = result + grade + ";" + gradeLog + ";";

            }


            string txtResult = commentBox.Text;
            if (txtResult == null)
            {
                txtResult = string.Empty;
            }
            // Each LF becomes a tab and each CR is dropped, so CRLF turns into one tab. A real tab
            // becomes four spaces, so it is not read back as a line break.
            char[] charstr = txtResult.ToCharArray();
            StringWriter sw = new StringWriter();
            for (int i = 0; i <= charstr.Length - 1; i++)
            {
                if ((charstr[i] == '\n') || (charstr[i] == '\n'))
                {
                    sw.Write('\t');
                }
                else if ((charstr[i] == '\r') || (charstr[i] == '\r'))
                {
                }
                else if (charstr[i] == '\t')
                {
                    sw.Write("    ");
                }
                else
                {
                    sw.Write(charstr[i]);
                }

            }

            // A semicolon is replaced with a colon so the text cannot add fields to the attribute
            // string.
            txtResult = sw.ToString().Replace(";", ":");
            if (txtResult.Equals(string.Empty))
            {
                // An empty comment is written as a single space.
                txtResult = " ";
            }

            if (correctButton.Checked)
            {
                result += "-1;";
            }
            else if (wrongButton.Checked)
            {
                result += "-0;";
            }
            else
            {
                result += "-2;";
            }
            result += txtResult;
            return result;
        }

        /// <summary>
        /// Write out this action in the new xml format
        /// </summary>
        /// <param name="responseGroup">The response group to use</param>
        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            string txtResult = string.Empty;

            // Creates the containers only when they are missing. Each call appends one more
            // CommentResponseType.
            if ((responseGroup.Responses == null))
            {
                responseGroup.Responses = new ResponsesType();
            }
            if ((responseGroup.Responses.CommentResponses == null))
            {
                responseGroup.Responses.CommentResponses = new CommentResponsesType();
            }
            CommentResponseType commentAct = new CommentResponseType();
            responseGroup.Responses.CommentResponses.CommentResponseCol.Add(commentAct);

            if (scaleComboBox.SelectedIndex > 0)
            {
                string grade = ((StringPair)gradeScale[scaleComboBox.SelectedIndex - 1]).First;
                string gradeLog = ((StringPair)gradeScale[scaleComboBox.SelectedIndex - 1]).Second;
                grade = grade.Replace("\r\n", "\t");
                gradeLog = gradeLog.Replace("\r\n", "\t");
                commentAct.Grade = Unified.getTranslatableString(grade);

                // The log message is set only when it is non-empty. The grade is set whenever a
                // real grade is selected.
                if (string.IsNullOrEmpty(gradeLog) == false)
                {
                    commentAct.GradeLogMessage = Unified.getTranslatableString(gradeLog);
                }
            }

            txtResult = commentBox.Text;
            if (txtResult == null)
            {
                txtResult = string.Empty;
            }
            else
            {
                // NUL characters become spaces. Unlike getAttributes, this keeps line breaks and
                // semicolons as they are.
                txtResult = txtResult.Replace('\0', ' ');
            }


            commentAct.Comment = Unified.getTranslatableString(txtResult);

            // Neutral is the result when neither Correct nor Wrong is checked.
            commentAct.CommentType = CorrectnessEnum.Neutral;
            if (correctButton.Checked)
            {
                commentAct.CommentType = CorrectnessEnum.Correct;
            }
            else if (wrongButton.Checked)
            {
                commentAct.CommentType = CorrectnessEnum.Incorrect;
            }
            else
            {
                commentAct.CommentType = CorrectnessEnum.Neutral;
            }
        }


        /// <summary>
        /// Returns "SendDebriefCommentAction {hex} {type}". A null comment returns an empty string
        /// instead of the command.
        /// </summary>
        public override string getAssociatedCode()
        {
            string s = commentBox.Text;
            if (s == null)
            {
                return s = "";
            }
            // A semicolon becomes a colon. Each CR and each LF becomes a tab, so CRLF turns into
            // two tabs. A tab becomes four spaces.
            s = s.Replace(";", ":");
            char[] charstr = s.ToCharArray();
            StringWriter sw = new StringWriter();
            for (int i = 0; i <= charstr.Length - 1; i++)
            {
                if ((charstr[i] == '\n') || (charstr[i] == '\r') || (charstr[i] == '\n') || (charstr[i] == '\r'))
                {
                    sw.Write('\t');
                }
                else if (charstr[i] == '\t')
                {
                    sw.Write("    ");
                }
                else
                {
                    sw.Write(charstr[i]);
                }
            }
            s = sw.ToString();
            if (s.Equals(string.Empty))
            {
                s = " ";
            }
            try
            {
                System.Text.Encoding enc = Params.ENCODING;
                // The text is turned into bytes with the configured encoding before it is written
                // as hex.
                encodedChars = enc.GetBytes(s);
            }
            catch (System.NotSupportedException notSupportedException)
            {
                System.Console.WriteLine(notSupportedException.StackTrace);
            }
            StringWriter sb = new StringWriter();
            for (int i = 0; i < encodedChars.Length; i++)
            {
                // Each byte is written as \x plus two uppercase hex digits. Example: for an
                // encoding that maps "Hi" to bytes 0x48 0x69, the output is \x48\x69.
                sb.Write("\\x");
                string xstr = null;
                if (encodedChars[i] < 0)
                {
                    xstr = string.Format("{0:X}", encodedChars[i] + 256);
                }
                else
                {
                    xstr = string.Format("{0:X}", (int)encodedChars[i]);
                }
                if (xstr.Length < 2)
                {
                    // Pads a single hex digit, so byte 10 gives "0A" rather than "A".
                    xstr = "0" + xstr;
                }
                sb.Write(xstr);
            }
            s = sb.ToString();

            // The type is 1 for correct, 0 for wrong and 2 for not applicable.
            string instype = "2";
            if (correctButton.Checked)
            {
                instype = "1";
            }
            if (wrongButton.Checked)
            {
                instype = "0";
            }
            return "SendDebriefCommentAction {" + s + "} {" + instype + "}";
        }

        /// <summary>
        /// Builds the display label: the translated header, an optional qualifier in parentheses,
        /// then "§" and the comment. Each line starts with two spaces, and each LF adds "§  "
        /// before the next line.
        /// </summary>
        public override string getIdentification()
        {
            string t = commentBox.Text;
            if (t == null)
            {
                t = "";
            }
            t = t.Replace(";", ":");
            char[] tchar = t.ToCharArray();
            StringWriter ws = new StringWriter();
            ws.Write(' ');
            ws.Write(' ');
            for (int i = 0; i <= tchar.Length - 1; i++)
            {
                // Each LF writes "§" plus two spaces, and each CR is dropped, so "a\r\nb" becomes
                // "  a§  b".
                if ((tchar[i] == '\n') || (tchar[i] == '\n'))
                {
                    ws.Write('§');
                    ws.Write(' ');
                    ws.Write(' ');
                }
                else if ((tchar[i] == '\r') || (tchar[i] == '\r'))
                {
                }
                else if (tchar[i] == '\t')
                {
                    ws.Write("    ");
                }
                else
                {
                    ws.Write(tchar[i]);
                }

            }
            t = ws.ToString();

            string gradeStr = string.Empty;
            if (scaleComboBox.SelectedIndex > 0)
            {
                // The grade name is taken from the selected combo entry. It stays empty when N/A
                // is selected.
                gradeStr = ((StringPair)scaleComboBox.SelectedItem).First;
            }
            string qString = "";
            if (correctButton.Checked)
            {
                if (gradeStr != "")
                {
                    gradeStr = ", " + gradeStr;
                }
                qString = "  (" + Params.resTranslate("correctStepActionText") + gradeStr + ")";
            }
            if (wrongButton.Checked)
            {
                if (gradeStr != "")
                {
                    gradeStr = ", " + gradeStr;
                }
                qString = "  (" + Params.resTranslate("wrongStepActionText") + gradeStr + ")";
            }
            // With not applicable checked and a real grade selected, only the grade appears, as "
            // (B)". With no grade, no parentheses are added.
            if (notapplButton.Checked && scaleComboBox.SelectedIndex > 0)
            {
                qString = "  (" + gradeStr + ")";
            }
            string ss = Params.resTranslate("commentActionHeaderText") + qString + "§";
            ss += t;
            // A blank comment drops the trailing "§" and the text, leaving only the header and the
            // qualifier.
            if (t.Trim().Length == 0)
            {
                ss = Params.resTranslate("commentActionHeaderText") + qString;
            }
            return ss;
        }

        protected override void onCancel()
        {
            UnPackAttributes(this.theCancelAttributes);
        }

        public override void onExit()
        {
            // Exit is refused while the comment is longer than 2500 characters.
            if (commentBox.Text.Length > 2500)
            {
                InvalidExit(Params.resTranslate("CommentNoMoreThan2500Text"));
            }
            else
            {
                base.onExit();
            }
        }

        private void CommentAction_Load(object sender, EventArgs e)
        {
            focusTimer.Enabled = true;
            focusTimer.Start();
        }

        /// <summary>
        /// Stopping the timer first means focus is moved only once per load.
        /// </summary>
        private void obtainFocus(object sender, EventArgs e)
        {
            focusTimer.Stop();
            commentBox.Focus();
        }

        /// <summary>
        /// Assumes _scaleSaveString is formatted with even # of elements separated by ";"
        /// </summary>
        /// <param name="_scaleSaveString"></param>
        public static void SetScaleFromLoadedString(string _scaleSaveString)
        {

            if (_scaleSaveString == "")
            {
                return;
            }
            gradeScale.Clear();
            // Set here so a scale loaded from a scenario is not overwritten later by the profile
            // default in loadGrades.
            gradesLoaded = true;
            SupportClass.Tokenizer tk = new SupportClass.Tokenizer(_scaleSaveString, ";");
            while (tk.HasMoreTokens())
            {
                string grade = String.Empty;
                string gradeLog = tk.NextToken();
                if (tk.HasMoreTokens())
                {
                    grade = tk.NextToken().Trim();
                }
                gradeScale.Add(new StringPair(gradeLog, grade));
            }
        }

        /// <summary>
        /// Create a string representing all the grades, for saving
        /// </summary>
        public static string getScaleString()
        {
            string s = string.Empty;
            foreach (StringPair grade in DebriefCommentAction.gradeScale)
            {
                s += grade.First + ";";
                if (grade.Second.Equals(string.Empty))
                {
                    s += " ;";
                }
                else
                {
                    s += grade.Second + ";";
                }
            }
            return s;
        }

        /// <summary>
        /// Rebuilds the combo box: N/A at index 0, then every scale entry in order. Because it
        /// resets the selection to 0, callers that want to keep a grade must save it beforehand.
        /// </summary>
        private void loadGrades()
        {
            if (!DebriefCommentAction.gradesLoaded)
            {
                loadDefaultGradesFromRegistry();
                gradesLoaded = true;
            }

            scaleComboBox.Items.Clear();
            scaleComboBox.Items.Add(new StringPair(Params.resTranslate("N/A"), Params.resTranslate("N/A"))); // empty entry
            foreach (StringPair g in gradeScale)
            {
                scaleComboBox.Items.Add(g);
            }

            if (scaleComboBox.Items.Count > 0)
                scaleComboBox.SelectedIndex = 0;
        }

        private void loadDefaultGradesFromRegistry()
        {

            // The scale stored for the current profile is used when present. Otherwise the default
            // scale has grades 1 to 10 with empty logs.
            string gslString = SimManSetup.getCommentScaleForCurrentProfile();
            if (gslString != null)
            {
                SetScaleFromLoadedString(gslString);
            }
            else
            {
                SetScaleFromLoadedString("1; ;2; ;3; ;4; ;5; ;6; ;7; ;8; ;9; ;10; ;");
            }
        }

        private void OnAdvancedClicked(object sender, EventArgs e)
        {
            // The button text names the view it switches to. The group box is cut off below
            // setDefaultButton in the advanced view, or below advancedButton in the normal view,
            // which hides the scale editor.
            advancedView = !advancedView;
            if (advancedView)
            {
                advancedButton.Text = Params.resTranslate("NormalViewText");
                gradeGroupBox.Height = setDefaultButton.Location.Y + setDefaultButton.Height + 8;
            }
            else
            {
                advancedButton.Text = Params.resTranslate("AdvancedText");
                gradeGroupBox.Height = advancedButton.Location.Y + advancedButton.Height + 8;
            }

            // The form height becomes the bottom of the group box plus the bottom panel.
            ClientSize = new Size(ClientSize.Width, gradeGroupBox.Location.Y + gradeGroupBox.Height + bottomPanel.Height);

            updateListViews();
        }

        private void OnInsertScaleStep(object sender, EventArgs e)
        {
            NewGradeScaleStepDialog dialog = new NewGradeScaleStepDialog();
            // The dialog opens at the screen position of dummyLabel. If its bottom edge would fall
            // past the working-area height, it is disposed and nothing is added.
            dialog.Location = gradeGroupBox.PointToScreen(dummyLabel.Location);
            int y = dialog.Bottom;
            int screenHeight = System.Windows.Forms.Screen.GetWorkingArea(dialog).Height;
            if (y > screenHeight)
            {
                dialog.Dispose();
                return;
            }

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (dialog.GradeName != String.Empty)
                {
                    string newStep = dialog.GradeName.Replace(";", ":");
                    bool drugAlreadyExists = false;
                    // The duplicate check compares the name, after semicolons are replaced,
                    // against the names in the list box.
                    foreach (object o in scaleListBox.Items)
                    {
                        if (((StringPair)o).First.Equals(newStep))
                        {
                            drugAlreadyExists = true;
                            break;
                        }
                    }
                    if (drugAlreadyExists == true)
                    {
                        System.Windows.Forms.MessageBox.Show(Params.resTranslate("Grade already exists!"));
                    }
                    else
                    {
                        // The new grade is inserted at the selected position, ahead of the
                        // selected item, or at the top when nothing is selected.
                        int index = scaleListBox.SelectedIndex;
                        if (index < 0)
                        {
                            index = 0;
                        }
                        else if (index > scaleListBox.Items.Count)
                        {
                            index = scaleListBox.Items.Count;
                        }
                        // Semicolons in the name and log become colons so they cannot break the
                        // saved scale string.
                        DebriefCommentAction.gradeScale.Insert(index, new StringPair(dialog.GradeName.Replace(";", ":"), dialog.LogText.Replace(";", ":")));
                        updateListViews();
                    }
                }
            }
            dialog.Dispose();

        }

        private void updateListViews()
        {
            // Both selections are saved because the lists are rebuilt. The chosen grade is found
            // again by name; restoring a list index that no longer exists throws, and that is ignored.
            int listIndex = scaleListBox.SelectedIndex;
            // The old item count is kept so that an edit (same count) can be told apart from an
            // insert or a removal.
            int comboIndex = scaleComboBox.SelectedIndex;
            int comboCount = scaleComboBox.Items.Count;
            string comboGrade = comboIndex > 0 ? ((StringPair)scaleComboBox.SelectedItem).First : null;
            scaleListBox.Items.Clear();
            foreach (StringPair g in DebriefCommentAction.gradeScale)
            {
                // The list box gets its own StringPair copies of the scale entries.
                scaleListBox.Items.Add(new StringPair(g.First, g.Second));
            }
            loadGrades();
            if (comboGrade != null)
            {
                int newComboIndex = findComboIndex(comboGrade);
                // A grade edited in place keeps its position.
                if (newComboIndex < 0 && scaleComboBox.Items.Count == comboCount)
                {
                    newComboIndex = comboIndex;
                }
                if (newComboIndex >= 0)
                {
                    scaleComboBox.SelectedIndex = newComboIndex;
                }
            }
            try
            {
                scaleListBox.SelectedIndex = listIndex;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds only the combo box, keeping the chosen grade by name. It is used after a move,
        /// when the list box is already in the new order.
        /// </summary>
        private void updateComboView()
        {
            string comboGrade = scaleComboBox.SelectedIndex > 0 ? ((StringPair)scaleComboBox.SelectedItem).First : null;
            scaleComboBox.Items.Clear();
            loadGrades();
            if (comboGrade != null)
            {
                int newComboIndex = findComboIndex(comboGrade);
                if (newComboIndex >= 0)
                {
                    scaleComboBox.SelectedIndex = newComboIndex;
                }
            }
        }

        private int findComboIndex(string grade)
        {
            // Starts at 1 to skip N/A. Returns -1 when no entry has that exact name.
            for (int i = 1; i < scaleComboBox.Items.Count; i++)
            {
                if (((StringPair)scaleComboBox.Items[i]).First.Equals(grade))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Copies the list box order back into the shared scale. After this, the scale holds the
        /// list box's own StringPair objects.
        /// </summary>
        private void sortListAfterListBox()
        {
            DebriefCommentAction.gradeScale.Clear();
            foreach (StringPair s in scaleListBox.Items)
            {
                DebriefCommentAction.gradeScale.Add(s);
            }
        }

        private void OnRemoveScaleStep(object sender, EventArgs e)
        {
            int index = scaleListBox.SelectedIndex;
            if (index >= 0)
            {
                string grade = ((StringPair)scaleListBox.Items[index]).First;
                // A grade still used in the scenario diagram is not removed. A warning is shown
                // instead.
                if (ScenEdit.Get().IsGradeInUseInDiagram(grade))
                {
                    MessageBox.Show(this, Params.resTranslate("YouAreCurrentlyUsingGradeText"), Params.resTranslate("TryingToDeleteGradeText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    DebriefCommentAction.gradeScale.RemoveAt(index);
                    if (scaleListBox.Items.Count > index)
                        scaleListBox.SelectedIndex = index;
                    // The rebuild tries to restore the same position. If the last entry was
                    // removed, that position no longer exists, the list is left with no selection,
                    // and the check below disables the buttons.
                    updateListViews();
                }
            }

            if (scaleListBox.SelectedIndex < 0)
            {
                // disable buttons deleteGrade and editGrade
                editGradeButton.Enabled = false;
                removeGradeButton.Enabled = false;
            }
        }

        private void OnMoveGradeUp(object sender, EventArgs e)
        {
            int index = scaleListBox.SelectedIndex;
            // Nothing happens with no selection or when the top item is selected. Example: the
            // item at index 2 moves to 1 and stays selected.
            if (index < 1)
            {
                return;
            }
            StringPair s = (StringPair)scaleListBox.SelectedItem;
            scaleListBox.Items.RemoveAt(index);
            scaleListBox.Items.Insert(index - 1, s);
            scaleListBox.SelectedIndex = index - 1;
            sortListAfterListBox();
            updateComboView();

        }

        private void OnMoveGradeDown(object sender, EventArgs e)
        {

            int index = scaleListBox.SelectedIndex;
            // Nothing happens with no selection or when the last item is selected.
            if (index < 0 || index >= scaleListBox.Items.Count - 1)
            {
                return;
            }
            StringPair s = (StringPair)scaleListBox.SelectedItem;
            scaleListBox.Items.RemoveAt(index);
            scaleListBox.Items.Insert(index + 1, s);
            scaleListBox.SelectedIndex = index + 1;
            sortListAfterListBox();
            updateComboView();

        }

        private void OnQualifierClicked(object sender, EventArgs e)
        {
        }

        private void OnScaleListKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The Delete key goes through the same in-use check as the Remove button.
                OnRemoveScaleStep(sender, EventArgs.Empty);
            }
        }

        private void OnScaleListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Remove are enabled only while a list item is selected.
            if (this.scaleListBox.SelectedIndex == -1)
            {
                Console.WriteLine("Disable! Selected index is {0}", scaleListBox.SelectedIndex);
                removeGradeButton.Enabled = false;
                editGradeButton.Enabled = false;
            }
            else
            {
                Console.WriteLine("Enable! Selected index is {0}", scaleListBox.SelectedIndex);
                removeGradeButton.Enabled = true;
                editGradeButton.Enabled = true;
            }

        }

        private void OnSetDefaultClicked(object sender, EventArgs e)
        {
            // Stores the current scale as the profile default, which loadDefaultGradesFromRegistry
            // reads when the scale has not been loaded yet.
            SimManSetup.setCommentScaleForCurrentProfile(getScaleString());
        }

        private void OnEditClicked(object sender, EventArgs e)
        {
            NewGradeScaleStepDialog dialog = new NewGradeScaleStepDialog();
            dialog.Location = gradeGroupBox.PointToScreen(dummyLabel.Location);

            if (scaleListBox.SelectedItem != null)
            {
                int index = scaleListBox.SelectedIndex;
                dialog.GradeName = ((StringPair)scaleListBox.SelectedItem).First;
                dialog.LogText = ((StringPair)scaleListBox.SelectedItem).Second;
                // A grade in use in the diagram cannot be edited. The warning is shown before the
                // dialog opens.
                if (ScenEdit.Get().IsGradeInUseInDiagram(dialog.GradeName))
                {
                    MessageBox.Show(this, Params.resTranslate("YouAreCurrentlyUsingGradeText"), Params.resTranslate("TryingToEditGradeText"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                int y = dialog.Bottom;
                int screenHeight = System.Windows.Forms.Screen.GetWorkingArea(dialog).Height;
                if (y > screenHeight)
                {
                    dialog.Dispose();
                    return;
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (dialog.GradeName != string.Empty)
                    {
                        // Replaces the entry in place. The rebuild cannot find the old name, but
                        // the count is unchanged, so the combo keeps its position.
                        DebriefCommentAction.gradeScale[index] = new StringPair(dialog.GradeName.Replace(";", ":"), dialog.LogText.Replace(";", ":"));
                        updateListViews();
                    }
                }
            }
            dialog.Dispose();
        }

        #endregion


        private void TranslateGUIstrings()
        {
            Text = Params.resTranslate("titleCommentActionText");
            OKButton.Text = Params.resTranslate("labelOkText");
            theCancelButton.Text = Params.resTranslate("labelCancelText");

            commentLabel.Text = Params.resTranslate("commentLabelText");
            gradeLabel.Text = Params.resTranslate("gradeLabelText");
            correctButton.Text = Params.resTranslate("correctStepActionText");
            wrongButton.Text = Params.resTranslate("wrongStepActionText");
            notapplButton.Text = Params.resTranslate("notApplicableText");
            // The constructor's OnAdvancedClicked call sets this button text again for the
            // collapsed view.
            advancedButton.Text = Params.resTranslate("AdvancedText");
            label1.Text = Params.resTranslate("gradeScaleSetupTitleText");
            newGradeButton.Text = Params.resTranslate("NewGradeDotsText");
            editGradeButton.Text = Params.resTranslate("EditGradeDotsText");
            removeGradeButton.Text = Params.resTranslate("RemoveGradeText");
            setDefaultButton.Text = Params.resTranslate("SetScaleDefaultText");
        }

        private void commentBox_Leave(object sender, EventArgs e)
        {
        }

    }

}
