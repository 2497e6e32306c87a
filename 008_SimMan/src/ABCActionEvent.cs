/*
 * Provides a scenario dialog for picking one ABC event from a file tree and turning that choice
 * into attributes, an identification, a unified-format condition and a condition expression. The
 * constructor first builds the designer controls, then builds the tree below the text box and
 * fills it from an XML menu plus the current editor's handler events. A tree selection and
 * UnPackAttributes both set the same three selection fields. The getters read those fields, except
 * writeToUnifiedFormat, which prefers the live tree selection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SapsCommonResources;

namespace SimMan
{
    public class ABCActionEvent : ScenarioElement
    {
        /// <summary>
        /// Last segment of selectedPath. The getters and onExit read this value.
        /// </summary>
        private string selectedString = "";
        /// <summary>
        /// Path as stored in attributes or reported by the tree. getAttributes may return it
        /// shortened.
        /// </summary>
        private string selectedPath = "";
        /// <summary>
        /// Parent segment of selectedPath. writeToUnifiedFormat falls back to it when the tree has
        /// no usable selection.
        /// </summary>
        private string selectedCategory = "";
        private MyFileTreeView theTree;
        private MyFileTreeView.FileSelectedEventHandler theTreeHandler;
        private System.Windows.Forms.Label ABCLabel;
        private System.Windows.Forms.TextBox ABCTextBox;
        private System.ComponentModel.IContainer components = null;


        public ABCActionEvent()
        {
            // This must run before InitializeCustomComponents, which places the tree using the
            // text box's location and size.
            InitializeComponent();
            InitializeCustomComponents();

            this.Text = Params.resTranslate("titleABCEventText");
            ABCLabel.Text = Params.resTranslate("titleABCEventText");
            OKButton.Text = Params.resTranslate("labelOkText");
            theCancelButton.Text = Params.resTranslate("labelCancelText");

            AdjustLayout();
        }
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        #endregion

        private void InitializeCustomComponents()
        {
            // The tree is built only at run time. In the designer the field stays null.
            if (!this.DesignMode)
            {
                theTree = new MyFileTreeView();
                theTree.Font = new Font("tahoma", 9f, FontStyle.Regular);
                // The tree sits 8 pixels below the text box, is as wide as it, and stretches to 8
                // pixels above the panel bottom.
                theTree.Location = new Point(this.ABCTextBox.Location.X, this.ABCTextBox.Location.Y + this.ABCTextBox.Height + 8);
                theTree.Size = new Size(ABCTextBox.Width, this.contentPanel.Height - theTree.Location.Y - 8);
                theTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right))))));
                this.contentPanel.Controls.Add(theTree);
                // The selection handler is wired before loading, so the tree is ready to report
                // selections as soon as it has nodes.
                InitializeEventHandling();
                ImageList il = new ImageList();
                il.ImageStream = ((System.Windows.Forms.ImageListStreamer)(Params.resImages("folderFileImageListStream")));
                theTree.ImageList = il;
                try
                {
                    loadMenuNew();
                    theTree.Font = new Font("tahoma", 9f, FontStyle.Bold);
                    TreeViewUtils tvu = new TreeViewUtils();
                    // Refreshes the editor's user events first, so the handler-event list appended
                    // below is current.
                    SimMan.ScenEdit.CurrentInstance.updateUserEvents();
                    System.Collections.SortedList shList = SimMan.ScenEdit.CurrentInstance.UsedHandlerEvents;
                    tvu.addHandlerEventsToTree(theTree, shList, TreeViewUtils.ABCMenuType);

                    // The message shows only when neither the menu file nor the handler events
                    // added any node.
                    if (theTree.Nodes.Count == 0)
                    {
                        theTree.displayBgText(true, Params.resTranslate("NoABCEventsAvailText"));
                    }
                }
                catch (Exception e)
                {
                    // Any failure while loading replaces the tree content with an error message
                    // instead of letting the exception escape the constructor.
                    theTree.displayBgText(true, Params.resTranslate("ErrLoadingABCEventsText"));
                    e.ToString();
                }
            }
        }

        /// <summary>
        /// Chooses one menu source in order of precedence: a loaded menu file in the temp directory
        /// if one is named, else the full-path menu file if it exists, else the default file.
        /// </summary>
        private void loadMenuNew()
        {
            TreeViewUtils tvu = new TreeViewUtils();
            if (!Params.loadedABCMenuFile.Equals(""))
            {
                tvu.loadFromXMLFile(theTree, Params.GetTempURL() + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType);
            }
            else
            {
                if (System.IO.File.Exists(Params.MENU_FILE_ABC_FULLPATH))
                {
                    tvu.loadFromXMLFile(theTree, Params.MENU_FILE_ABC_FULLPATH, TreeViewUtils.ABCMenuType);
                }
                else
                {
                    tvu.loadFromXMLFile(theTree, Params.MENU_FILE_ABC_DEFAULT_FULLPATH, TreeViewUtils.ABCMenuType);
                }
            }
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimMan.ABCActionEvent));
            this.ABCLabel = new System.Windows.Forms.Label();
            this.ABCTextBox = new System.Windows.Forms.TextBox();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.Controls.Add(this.ABCTextBox);
            this.contentPanel.Controls.Add(this.ABCLabel);
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            // 
            // secondUpDown
            // 
            resources.ApplyResources(this.secondUpDown, "secondUpDown");
            // 
            // minuteUpDown
            // 
            resources.ApplyResources(this.minuteUpDown, "minuteUpDown");
            // 
            // testButton
            // 
            resources.ApplyResources(this.testButton, "testButton");
            // 
            // OKCancelPanel
            // 
            resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // theCancelButton
            // 
            resources.ApplyResources(this.theCancelButton, "theCancelButton");
            // 
            // ABCLabel
            // 
            resources.ApplyResources(this.ABCLabel, "ABCLabel");
            this.ABCLabel.Name = "ABCLabel";
            // 
            // ABCTextBox
            // 
            resources.ApplyResources(this.ABCTextBox, "ABCTextBox");
            this.ABCTextBox.Name = "ABCTextBox";
            // 
            // ABCActionEvent
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ABCActionEvent";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void InitializeEventHandling()
        {
            // The delegate is kept in a field, so the same instance stays available after
            // subscription.
            theTreeHandler = new MyFileTreeView.FileSelectedEventHandler(this.OnSelectedFromTree);
            theTree.FileSelected += this.theTreeHandler;
        }
        #region abstract members of ScenarioElement

        public override bool isEventType()
        {
            return true;
        }

        /// <summary>
        /// Reads only the first ';'-separated token as the path. Example: for "A\B\C;x" the path is
        /// "A\B\C", the string is "C" and the category is "B". For "B\C" the category is "B".
        /// </summary>
        public override void UnPackAttributes(string attributes)
        {
            // Null becomes empty, so the tokenizer and the string calls below always get a string.
            if (attributes == null)
            {
                attributes = "";
            }
            SupportClass.Tokenizer tok = new SupportClass.Tokenizer(attributes, ";");
            if (tok.HasMoreTokens())
            {
                selectedPath = tok.NextToken();
            }

            int dummy = selectedPath.LastIndexOf('\\');
            if (dummy > -1)
            {
                selectedString = selectedPath.Substring(dummy + 1);
                String tempcat = selectedPath.Substring(0, dummy);
                dummy = tempcat.LastIndexOf('\\');
                if (dummy > -1)
                {
                    selectedCategory = tempcat.Substring(dummy + 1);
                }
                else
                {
                    selectedCategory = tempcat;
                }
            }
            else
            {

                // With no backslash, the whole path is the event name, and the category is the
                // translated generic ABC label.
                selectedString = selectedPath.ToString();
                selectedCategory = Params.resTranslate("abcText");
            }
            try
            {
                // Tries to reselect the matching node. Failures are ignored, so unpacking still
                // succeeds when the tree lacks that path.
                theTree.setSelectedNodeFromPath(selectedPath);
            }
            catch (Exception) { }
        }

        public override string getAttributes()
        {
            string returnValue = selectedPath;
            if (returnValue == null)
            {
                returnValue = "";
            }
            else if (returnValue.StartsWith(TreeViewUtils.HandlerEventsPrefix))
            {
                // For handler-event paths, skips the first double quote after the prefix and the
                // one character after it. Only the remainder is returned.
                returnValue = returnValue.Substring(returnValue.IndexOf("\"", TreeViewUtils.HandlerEventsPrefix.Length) + 2);
            }
            return returnValue;
        }

        /// <summary>
        /// The live tree selection wins over the stored fields. The node text and its parent text
        /// are used as name and category, and the stored values are used only when no node or no
        /// parent exists.
        /// </summary>
        public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
        {
            String selectedText;
            String selectedCategory2;
            if (theTree.SelectedNode != null)
            {
                selectedText = theTree.SelectedNode.Text;
            }
            else
            {
                selectedText = selectedString;
            }

            if (theTree.SelectedNode != null && theTree.SelectedNode.Parent != null)
            {
                selectedCategory2 = theTree.SelectedNode.Parent.Text;
            }
            else
            {
                selectedCategory2 = selectedCategory;
            }

            return Unified.getConditionFromCustomId(conditions, selectedText, selectedCategory2);
        }

        public void AddAllRelevantItems()
        {
            AddAllRelevantItems(Params.resTranslate("abcText"), theTree.Nodes);
        }

        /// <summary>
        /// Walks the tree recursively and skips handler and hidden nodes. A node with children is
        /// descended into, and its text becomes the category of its leaves. A childless folder is
        /// added as a category. A childless event is added as a classic event under the current
        /// category.
        /// </summary>
        private void AddAllRelevantItems(string category, System.Windows.Forms.TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                MyTreeNode2 myNode = (MyTreeNode2)node;
                if (myNode.IsHandler == false)
                {
                    if (node.Nodes.Count > 0)
                    {
                        if (myNode.IsHidden == false)
                        {
                            AddAllRelevantItems(node.Text, node.Nodes);
                        }
                    }
                    else if (myNode.IsHidden == false)
                    {
                        if (myNode.IsFolder)
                        {
                            Unified.AddCategory(node.Text);
                        }
                        else
                        {
                            // Selecting each leaf overwrites the selection fields and the text
                            // box. After the walk, the last leaf visited is the selection.
                            OnSelectedFromTree(this, theTree.GetFullPath(node));
                            Unified.AddClassicEvent(node.Text, category);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Five retranslated names map to fixed expressions. Any other name is encoded with
        /// Params.ENCODING and compared against the GUI action as a string of \xHH escapes.
        /// </summary>
        public override string getAssociatedCode()
        {
            String code = selectedString;

            code = Params.DefaultABC.retranslate(code);
            if (code.Equals("$INTUBATION"))
                return "$__IntubationCtr != 0";

            if (code.Equals("IVLine"))
                return "$__IVLineCtr != 0";

            if (code.Equals("Suction"))
                return "$SigNo == $S_SUCTION";

            if (code.Equals("Oxygen"))
                return "$SigNo == $S_OXYGEN";

            if (code.Equals("PneumoDecomp"))
                return "$SigNo == $S_PNEUMO_DECOMP";

            byte[] data = null;
            System.Text.Encoding encoder = Params.ENCODING;
            try
            {
                data = encoder.GetBytes(code);
            }
            catch (System.NotSupportedException error)
            {
                System.Console.WriteLine(error);
            }

            System.IO.StringWriter sw = new System.IO.StringWriter();
            for (int i = 0; i < data.Length; i++)
            {
                sw.Write(@"\x");
                string s = null;
                if (data[i] < 0)
                {
                    s = string.Format("{0:X}", data[i] + 256);
                }
                else
                {
                    s = string.Format("{0:X}", (int)data[i]);
                }
                // Pads single hex digits. Example: byte 0x0A formats as "A" and is written as
                // "\x0A", and byte 0x41 is written as "\x41".
                if (s.Length < 2)
                {
                    s = "0" + s;
                }
                sw.Write(s);
            }
            code = sw.ToString();

            return "($SigNo == $S_GUI_ACTION) && (${GuiAction.Action}==\"" + code + "\")";
        }

        public override string getIdentification()
        {
            String returnValue = selectedString;
            // Null gives a translated error text. Otherwise the stored name itself is used as the
            // translation key.
            if (returnValue == null)
            {
                returnValue = Params.resTranslate("ErrNoABCText");
            }
            else
            {
                returnValue = Params.resTranslate(selectedString);
            }
            return returnValue;
        }

        /// <summary>
        /// onExit deletes itself if no attributes was set.
        /// </summary>
        public override void onExit()
        {
            String testString = selectedString;
            // An empty or single-space selection cancels the element instead of keeping it.
            if (testString == null || testString.Equals("") || testString.Equals(" "))
            {
                fireCancel();
            }
            else
            {
                base.onExit();
            }
        }


        #endregion

        #region onSelection methods
        /// <summary>
        /// Splits at the last directory separator to get the name shown in the text box. Example:
        /// "X\Y" gives "Y". Without a separator the whole path is used.
        /// </summary>
        protected void OnSelectedFromTree(Object sender, String filenamefullpath)
        {
            String filename = filenamefullpath;
            selectedPath = filenamefullpath;
            int dummy = filenamefullpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            if (dummy != -1)
            {
                filename = filenamefullpath.Substring(dummy + 1);
            }
            selectedString = filename;
            ABCTextBox.Text = TranslatePath(filename);
        }
        #endregion
        private void OKButton_Click(object sender, EventArgs e)
        {

        }
    }
}
