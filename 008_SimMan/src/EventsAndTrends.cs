/*
 * Non-modal window listing the events and trends used by the scenario open in the owning ScenEdit.
 * update titles the window with the scenario name minus its extension, then refreshes. A 2000 ms
 * timer also refreshes on every tick. Each refresh asks MainApp to updateUserEvents, then fills
 * the trend list without duplicates in first-seen order. It fills the event list after sorting and
 * deduplicating, labelling each event by its category prefix. Closing hides and disposes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace SimMan
{
    public class EventsAndTrends : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label eventsLabel;
        private System.Windows.Forms.Label trendsLabel;
        private System.Windows.Forms.Button OKButton;
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.ListBox eventList;
        private System.Windows.Forms.ListBox trendList;
        private System.Windows.Forms.Timer updateTimer;
        /// <summary>
        /// Null when the parameterless constructor is used; refreshes then throw inside
        /// updateData's try and are swallowed.
        /// </summary>
        private ScenEdit MainApp;
       

        public EventsAndTrends()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Owner keeps this window in front of the editor; the icon is loaded from
        /// ScenEdit's resources.
        /// </summary>
        public EventsAndTrends(ScenEdit _ref)
        {
            MainApp = _ref;
            InitializeComponent();
            TranslateGUIstrings();
            base.Owner = _ref;
            ResourceManager rm = new ResourceManager(typeof(ScenEdit));
            this.Icon = (Icon)rm.GetObject("$this.Icon");
        }

        public void update()
        {
            // Drops the text from the last dot onward: "ward.scn" gives "ward", "a.b.c" gives
            // "a.b", and a name without a dot is kept whole.
            String temp = MainApp.ScenarioName;
            temp = temp.Trim();
            System.Int32 index = temp.LastIndexOf(".");
            if (index != -1)
            {
                temp = temp.Substring(0, index);
            }
            this.Text = Params.resTranslate("eventsAndTrendsTitle") + " [" + temp + "]";
            updateData();
        }

        /// <summary>
        /// Any exception is swallowed, so a failed refresh leaves the lists either unchanged or
        /// cleared, depending on where it failed. This also runs on every timer tick.
        /// </summary>
        private void updateData()
        {
            try
            {
                MainApp.updateUserEvents();

                eventList.Items.Clear();
                trendList.Items.Clear();
                
                listUsedTrends(MainApp.UsedTrends);
                listUsedEvents(MainApp.UserEvents);
            }catch(Exception)
            {
            }
        }

        public void displayMe()
        {
            this.update();
            this.Visible = true;
        }

        private void TranslateGUIstrings()
        {
            this.Text = Params.resTranslate("eventsAndTrendsTitle");
            this.eventsLabel.Text = Params.resTranslate("labelEvents");
            this.trendsLabel.Text = Params.resTranslate("labelTrends");
            this.OKButton.Text = Params.resTranslate("labelOkText");
        }

        /// <summary>
        /// Deduplicates by tokenizing the ";"-joined names added so far, keeping first-occurrence
        /// order: [HR, BP, HR] shows HR, BP.
        /// </summary>
        private void listUsedTrends(ArrayList al)
        {
            string curlist = "";
            foreach (string trend in al)
            {
                SupportClass.Tokenizer tok = new SupportClass.Tokenizer(curlist, ";");
                bool exists = false;
                while (tok.HasMoreTokens() && !exists)
                {
                    string ttrend = tok.NextToken();
                    if (trend.Equals(ttrend))
                        exists = true;
                }
                if (!exists)
                {
                    trendList.Items.Add(trend);
                    curlist += trend + ";";
                }
            }
        }

        private void listUsedEvents(ArrayList al)
        {
            // Sorts the caller's list in place, which is MainApp.UserEvents itself. Equal
            // neighbours are then removed from the end backwards, so removals don't shift
            // unvisited indices: [a, b, b, c] removes index 2.
            al.Sort();
            for (int i = al.Count - 1; i > 0; i--)
            {
                if (((string)al[i]) == ((string)al[i - 1]))
                    al.RemoveAt(i);
            }

            string curlist = "";
            string tmp = "";
            SupportClass.Tokenizer tok = null;
            foreach (Object item in al)
            {
                string evt = string.Copy((string)item);
                // For each category, the first three characters are stripped as the prefix. A name
                // equal to one of the defaults' ";"-separated names is replaced by its
                // translation, and only the text after the last "\" is shown; with no "\",
                // LastIndexOf gives -1 and the whole name is kept.
                if (evt.StartsWith(TreeViewUtils.ABCMenuType))
                {
                    evt = evt.Substring(3);
                    tmp = Params.DefaultABC.ToString();
                    tok = new SupportClass.Tokenizer(tmp, ";");
                    while (tok.HasMoreTokens())
                    {
                        tmp = tok.NextToken();
                        if (evt.Equals(tmp))
                            evt = Params.DefaultABC.translate(tmp);
                    }
                    // The number of tabs differs per category label.
                    evt = Params.resTranslate("titleABCEventText") + ":\t\t" + evt.Substring(evt.LastIndexOf("\\") + 1);
                }
                else if (evt.StartsWith(TreeViewUtils.MiscMenuType))
                {
                    evt = evt.Substring(3);
                    tmp = Params.DefaultMisc.ToString();
                    tok = new SupportClass.Tokenizer(tmp, ";");
                    while (tok.HasMoreTokens())
                    {
                        tmp = tok.NextToken();
                        if (evt.Equals(tmp))
                            evt = Params.DefaultMisc.translate(tmp);
                    }
                    evt = Params.resTranslate("titleMiscellaneousEventText") + ":\t" + evt.Substring(evt.LastIndexOf("\\") + 1);
                }
                else if (evt.StartsWith(TreeViewUtils.MedicMenuType))
                {
                    evt = evt.Substring(3);
                    tmp = Params.DefaultMedication.ToString();
                    tok = new SupportClass.Tokenizer(tmp, ";");
                    while (tok.HasMoreTokens())
                    {
                        tmp = tok.NextToken();
                        if (evt.Equals(tmp))
                            evt = Params.DefaultMedication.translate(tmp);
                    }
                    evt = Params.resTranslate("titleMedicationEventText") + ":\t" + evt.Substring(evt.LastIndexOf("\\") + 1);
                }
                else if (evt.StartsWith("OTH"))
                    evt = evt.Substring(3);
                // Skips entries that are empty after the prefix is removed, such as a bare "OTH".
                if (evt.Trim().Equals(String.Empty))
                {
                    continue;
                }
                eventList.Items.Add(evt);
                curlist += evt + ";";
            }
        }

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.eventsLabel = new System.Windows.Forms.Label();
            this.trendsLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.eventList = new System.Windows.Forms.ListBox();
            this.trendList = new System.Windows.Forms.ListBox();
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // eventsLabel
            // 
            this.eventsLabel.Location = new System.Drawing.Point(8, 0);
            this.eventsLabel.Name = "eventsLabel";
            this.eventsLabel.Size = new System.Drawing.Size(248, 24);
            this.eventsLabel.TabIndex = 0;
            this.eventsLabel.Text = "<Events>";
            this.eventsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // trendsLabel
            // 
            this.trendsLabel.Location = new System.Drawing.Point(280, 0);
            this.trendsLabel.Name = "trendsLabel";
            this.trendsLabel.Size = new System.Drawing.Size(248, 24);
            this.trendsLabel.TabIndex = 1;
            this.trendsLabel.Text = "<Trends>";
            this.trendsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.BackColor = System.Drawing.SystemColors.Control;
            this.OKButton.Location = new System.Drawing.Point(448, 240);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(80, 24);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "<OK>";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OnOK);
            // 
            // eventList
            // 
            this.eventList.HorizontalScrollbar = true;
            this.eventList.Location = new System.Drawing.Point(8, 24);
            this.eventList.Name = "eventList";
            this.eventList.Size = new System.Drawing.Size(256, 199);
            this.eventList.TabIndex = 5;
            // 
            // trendList
            // 
            this.trendList.HorizontalScrollbar = true;
            this.trendList.Location = new System.Drawing.Point(280, 24);
            this.trendList.Name = "trendList";
            this.trendList.Size = new System.Drawing.Size(248, 199);
            this.trendList.TabIndex = 6;
            // 
            // updateTimer
            // 
            this.updateTimer.Enabled = true;
            this.updateTimer.Interval = 2000;
            this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
            // 
            // EventsAndTrends
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
            this.ClientSize = new System.Drawing.Size(536, 272);
            this.Controls.Add(this.trendList);
            this.Controls.Add(this.eventList);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.trendsLabel);
            this.Controls.Add(this.eventsLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EventsAndTrends";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "<Used Events and Trends>";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EventsAndTrends_Paint);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClose);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The form is disposed rather than just hidden, so this instance can't be shown again once
        /// closed.
        /// </summary>
        private void OnClose(object sender, CancelEventArgs e)
        {
            this.Visible = false;
            Dispose(true);
        }

        private void OnOK(object sender, System.EventArgs e)
        {
            // OnClose never reads its CancelEventArgs, so passing null is harmless.
            OnClose(sender, null);
        }

        private void EventsAndTrends_Paint(object sender, PaintEventArgs e)
        {
        }


        /// <summary>
        /// The timer is enabled in InitializeComponent, so refreshes run from construction, before
        /// displayMe is ever called.
        /// </summary>
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            updateData();
        }
    }
}// end of namespace Simman
