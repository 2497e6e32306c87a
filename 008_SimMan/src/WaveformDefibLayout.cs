/*
 * Builds a defibrillator monitor layout: four stacked waveform rows on the left, an NIBP field and
 * two numeric fields along the bottom, and a tall defib placeholder column on the right. The
 * constructor creates the labels, hooks every MonitorLabel to OnFieldClicked and calls
 * ResetToDefaults, which sets contents and start states and routes Space through item_KeyDown.
 * Load keeps the base parsing but resets the defib panel to the placeholder item. The power-on
 * flag maps to the panel's InitialState.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Summary description for Monitor_WaveformDefibLayout.
	/// </summary>
	public class WaveformDefibLayout : MonitorLayoutPanel
    {
        private MonitorLabel nbp;
		private MonitorLabel waveForm4;
        private MonitorLabel waveForm3;
        private MonitorLabel waveForm2;
        private MonitorLabel waveForm1;
        private MonitorLabel numeric1;
        private MonitorLabel numeric2;
        private MonitorLabel defibPanel;
		private System.ComponentModel.IContainer components;
		#region Constructor

        public WaveformDefibLayout(MonitorSelection ms)
            : base(ms)
		{
			InitializeComponent();

			foreach (Control c in this.Controls)
			{
				if(c is MonitorLabel)
				{
					c.Click += new EventHandler(OnFieldClicked);
				}
			}

			// Runs last so its states override the ON values that InitializeComponent gave the
			// waveforms and the NIBP field; for example, waveForm1 ends IDLE, not ON.
			ResetToDefaults();
		}
	
		#endregion

		public bool GetIsPowerOnStart()
		{
			// Any state other than ON, including IDLE, reports false.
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

        public override void Load(string _parseMe)
        {
            base.Load(_parseMe);

            // Format older scenarios
            MonitorItem mi = MonitorLayoutPanel.Defib_placeholder_MonitorItem;
            // If no field carries that class name, Load leaves whatever the base parse assigned.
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
			// waveForm1 shows the pads ECG item here, whereas the three-waveform layout uses the
			// primary ECG item.
			waveForm1.Content = ECGPads_MonitorItem;
			waveForm2.Content = SPO2_MonitorItem;
			waveForm3.Content = ArterialBP_MonitorItem;
			waveForm4.Content = CO2_MonitorItem;

            numeric1.Content = Pulse_MonitorItem;
            numeric2.Content = AwRR_MonitorItem;

			defibPanel.Content = Defib_placeholder_MonitorItem;


			waveForm1.InitialState = InitialStates.IDLE;
			waveForm2.InitialState = InitialStates.IDLE;
			waveForm3.InitialState = InitialStates.IDLE;
			waveForm4.InitialState = InitialStates.IDLE;

			numeric1.InitialState = InitialStates.ON;
			numeric2.InitialState = InitialStates.ON;

			defibPanel.InitialState = InitialStates.OFF;

			numeric1.KeyDown += new KeyEventHandler(item_KeyDown);
			numeric2.KeyDown += new KeyEventHandler(item_KeyDown);

			defibPanel.KeyDown += new KeyEventHandler(item_KeyDown);

			waveForm1.KeyDown += new KeyEventHandler(item_KeyDown);
			waveForm2.KeyDown += new KeyEventHandler(item_KeyDown);
			waveForm3.KeyDown += new KeyEventHandler(item_KeyDown);
			waveForm4.KeyDown += new KeyEventHandler(item_KeyDown);

			nbp.KeyDown += new KeyEventHandler(item_KeyDown);
            nbp.Editable = true;
            nbp.Content = NBP_MonitorItem;
            nbp.InitialState = InitialStates.IDLE;

        }

        #endregion

		#region Windows Generated Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            numeric1 = new MonitorLabel();
            numeric2 = new MonitorLabel();
            defibPanel = new MonitorLabel();
            nbp = new MonitorLabel();
            waveForm3 = new MonitorLabel();
            waveForm2 = new MonitorLabel();
            waveForm1 = new MonitorLabel();
            waveForm4 = new MonitorLabel();
            SuspendLayout();
            // 
            // numeric1
            // 
            numeric1.AutomaticMeasurementIntervalInSeconds = 0;
            numeric1.BackColor = System.Drawing.Color.Black;
            numeric1.Border = true;
            numeric1.Content = null;
            numeric1.Description = "Numeric 1";
            numeric1.Editable = true;
            numeric1.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC;
            numeric1.InitialState = MonitorLayoutPanel.InitialStates.ON;
            numeric1.IsSelected = false;
            numeric1.Location = new System.Drawing.Point(208, 240);
            numeric1.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            numeric1.Name = "numeric1";
            numeric1.Size = new System.Drawing.Size(84, 60);
            numeric1.TabIndex = 37;
            // 
            // numeric2
            // 
            numeric2.AutomaticMeasurementIntervalInSeconds = 0;
            numeric2.BackColor = System.Drawing.Color.Black;
            numeric2.Border = true;
            numeric2.Content = null;
            numeric2.Description = "Numeric 2";
            numeric2.Editable = true;
            numeric2.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC;
            numeric2.InitialState = MonitorLayoutPanel.InitialStates.ON;
            numeric2.IsSelected = false;
            numeric2.Location = new System.Drawing.Point(292, 240);
            numeric2.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            numeric2.Name = "numeric2";
            numeric2.Size = new System.Drawing.Size(84, 60);
            numeric2.TabIndex = 36;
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
            defibPanel.Location = new System.Drawing.Point(376, 0);
            defibPanel.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            defibPanel.Name = "defibPanel";
            defibPanel.Size = new System.Drawing.Size(84, 297);
            defibPanel.TabIndex = 35;
            // 
            // nbp
            // 
            nbp.AutomaticMeasurementIntervalInSeconds = 0;
            nbp.BackColor = System.Drawing.Color.Black;
            nbp.Border = true;
            nbp.Content = null;
            nbp.Description = "NIBP";
            nbp.Editable = true;
            nbp.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC_WAVEFORM;
            nbp.InitialState = MonitorLayoutPanel.InitialStates.ON;
            nbp.IsSelected = false;
            nbp.Location = new System.Drawing.Point(0, 240);
            nbp.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            nbp.Name = "nbp";
            nbp.Size = new System.Drawing.Size(208, 60);
            nbp.TabIndex = 31;
            // 
            // waveForm4
            // 
            waveForm4.AutomaticMeasurementIntervalInSeconds = 0;
            waveForm4.BackColor = System.Drawing.Color.Black;
            waveForm4.Border = true;
            waveForm4.Content = null;
            waveForm4.Description = "Waveform 4";
            waveForm4.Editable = true;
            waveForm4.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
            waveForm4.InitialState = MonitorLayoutPanel.InitialStates.ON;
            waveForm4.IsSelected = false;
            waveForm4.Location = new System.Drawing.Point(0, 180);
            waveForm4.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            waveForm4.Name = "waveForm4";
            waveForm4.Size = new System.Drawing.Size(376, 60);
            waveForm4.TabIndex = 38;
            // 
            // waveForm3
            // 
            waveForm3.AutomaticMeasurementIntervalInSeconds = 0;
            waveForm3.BackColor = System.Drawing.Color.Black;
            waveForm3.Border = true;
            waveForm3.Content = null;
            waveForm3.Description = "Waveform 3";
            waveForm3.Editable = true;
            waveForm3.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
            waveForm3.InitialState = MonitorLayoutPanel.InitialStates.ON;
            waveForm3.IsSelected = false;
            waveForm3.Location = new System.Drawing.Point(0, 120);
            waveForm3.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            waveForm3.Name = "waveForm3";
            waveForm3.Size = new System.Drawing.Size(376, 60);
            waveForm3.TabIndex = 30;
            // 
            // waveForm2
            // 
            waveForm2.AutomaticMeasurementIntervalInSeconds = 0;
            waveForm2.BackColor = System.Drawing.Color.Black;
            waveForm2.Border = true;
            waveForm2.Content = null;
            waveForm2.Description = "WaveForm 2";
            waveForm2.Editable = true;
            waveForm2.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
            waveForm2.InitialState = MonitorLayoutPanel.InitialStates.ON;
            waveForm2.IsSelected = false;
            waveForm2.Location = new System.Drawing.Point(0, 60);
            waveForm2.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            waveForm2.Name = "waveForm2";
            waveForm2.Size = new System.Drawing.Size(376, 60);
            waveForm2.TabIndex = 29;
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
            waveForm1.Location = new System.Drawing.Point(0, 0);
            waveForm1.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
            waveForm1.Name = "waveForm1";
            waveForm1.Size = new System.Drawing.Size(376, 60);
            waveForm1.TabIndex = 28;
            // 
            // DefibLayout
            // 
            Controls.Add(numeric1);
            Controls.Add(numeric2);
            Controls.Add(defibPanel);
            Controls.Add(nbp);
            Controls.Add(waveForm4);
            Controls.Add(waveForm3);
            Controls.Add(waveForm2);
            Controls.Add(waveForm1);
            Name = "WaveformDefibLayout";
            Size = new System.Drawing.Size(460, 297);
            ResumeLayout(false);

        }

		#endregion

		#region Keyboard event handlers
		/// <summary>
		/// Only a bare Space press counts, since KeyData includes modifier flags, so Shift+Space
		/// does not trigger OnFieldClicked.
		/// </summary>
		private void item_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == Keys.Space)
			{
				OnFieldClicked(sender, new EventArgs());
			}
		}
		#endregion
	}
}
