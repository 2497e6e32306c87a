/*
 * Builds an AED monitor layout: a large defibrillator placeholder panel with a small ECG waveform
 * label placed over it, hidden at start. As in the other layouts, the constructor wires each
 * MonitorLabel to OnFieldClicked, and ResetToDefaults then assigns contents, start states and
 * Space-key handling. Load runs the base parsing and then forces the defib panel back to the
 * placeholder item. The power-on flag is stored as the panel's InitialState, ON versus OFF.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SimMan
{
    public class WaveformAEDLayout : MonitorLayoutPanel
    {
        private MonitorLabel waveForm1;
        private MonitorLabel defibPanel;
        private System.ComponentModel.IContainer components;
        #region Constructor

        public WaveformAEDLayout(MonitorSelection ms)
            : base(ms)
        {
            InitializeComponent();

            foreach (Control c in this.Controls)
            {
                if (c is MonitorLabel)
                {
                    c.Click += new EventHandler(OnFieldClicked);
                }
            }

            ResetToDefaults();
        }

        #endregion

        /// <summary>
        /// Shows or hides the ECG label, which InitializeComponent leaves hidden.
        /// </summary>
        public void SetECGVisibility(bool b)
        {
            waveForm1.Visible = b;
        }

        /// <summary>
        /// True only when the defib panel's InitialState is ON; any other state reads as false.
        /// </summary>
        public bool GetIsPowerOnStart()
        {
            return (defibPanel.InitialState == InitialStates.ON);
        }

        public void SetIsPowerOnStart(bool b)
        {
            defibPanel.InitialState = (b) ? InitialStates.ON : InitialStates.OFF;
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

        #region Load

        /// <summary>
        /// After base.Load parses the saved text, the field named defibPanel gets the placeholder
        /// item, whatever was parsed for it. If no such field is found, the loaded content is left
        /// as it is.
        /// </summary>
        public override void Load(string _parseMe)
        {
            base.Load(_parseMe);

            // Format older scenarios
            MonitorItem mi = MonitorLayoutPanel.Defib_placeholder_MonitorItem;
            MonitorLabel imy = FindFieldByClassName("defibPanel");
            if (imy != null)
            {
                // Just assign it to the field.  No need to do any special assignment behind the scenes
                imy.Content = mi;
            }
        }

	
		#endregion

        #region Reset

        public override void ResetToDefaults()
        {
            waveForm1.Content = ECGPads_MonitorItem;
            defibPanel.Content = Defib_placeholder_MonitorItem;


            // These states replace the ON value that InitializeComponent set for waveForm1,
            // because the constructor calls this method after it; waveForm1 therefore starts IDLE.
            waveForm1.InitialState = InitialStates.IDLE;
            defibPanel.InitialState = InitialStates.OFF;

            defibPanel.KeyDown += new KeyEventHandler(item_KeyDown);
            waveForm1.KeyDown += new KeyEventHandler(item_KeyDown);

        }

        #endregion

        #region Windows Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            defibPanel = new MonitorLabel();
            waveForm1 = new MonitorLabel();
            SuspendLayout();
            // 
            // defibPanel
            // 
            defibPanel.AutomaticMeasurementIntervalInSeconds = 0;
            defibPanel.BackColor = System.Drawing.Color.Black;
            defibPanel.Border = true;
            defibPanel.Content = null;
            defibPanel.Description = "Defib Panel";
            defibPanel.Editable = true;
            defibPanel.FieldType = MonitorLayoutPanel.FieldTypes.DEFIB_PLACEHOLDER;
            defibPanel.InitialState = MonitorLayoutPanel.InitialStates.OFF;
            defibPanel.IsSelected = false;
            defibPanel.Location = new System.Drawing.Point(32, 25);
            defibPanel.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            defibPanel.Name = "defibPanel";
            defibPanel.Size = new System.Drawing.Size(381, 251);
            defibPanel.TabIndex = 35;
            // 
            // waveForm1
            // 
            waveForm1.AutomaticMeasurementIntervalInSeconds = 0;
            waveForm1.BackColor = System.Drawing.Color.Black;
            waveForm1.Border = true;
            waveForm1.Content = null;
            waveForm1.Description = "Waveform 1";
            waveForm1.Editable = true;
            waveForm1.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
            waveForm1.InitialState = MonitorLayoutPanel.InitialStates.ON;
            waveForm1.IsSelected = false;
            waveForm1.Location = new System.Drawing.Point(142, 119);
            waveForm1.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            waveForm1.Name = "waveForm1";
            waveForm1.Size = new System.Drawing.Size(171, 60);
            waveForm1.TabIndex = 28;
            waveForm1.Visible = false;
            // 
            // AED
            // 
            Controls.Add(waveForm1);
            Controls.Add(defibPanel);
            Name = "WaveformAEDLayout";
            Size = new System.Drawing.Size(460, 297);
            ResumeLayout(false);
        }

        #endregion

        #region Keyboard event handlers
        private void item_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                OnFieldClicked(sender, new EventArgs());
            }
        }
        #endregion
    }
}
