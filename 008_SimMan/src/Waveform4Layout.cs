using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Monitor layout with 4 waveform rows over NIBP and three numerics.
	/// </summary>
	/// 
	public class Waveform4Layout : MonitorLayoutPanel
    {
        private MonitorLabel nbp;
        private MonitorLabel waveForm4;
        private MonitorLabel waveForm3;
        private MonitorLabel waveForm2;
        private MonitorLabel waveForm1;
        private MonitorLabel numeric1;
        private MonitorLabel numeric2;
        private MonitorLabel numeric3;
		private System.ComponentModel.IContainer components;
		#region Constructor

        /// <summary>
        /// 8 fields with no defibrillator, so this layout has no power-on start setting.
        /// </summary>
        public Waveform4Layout(MonitorSelection ms)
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

			ResetToDefaults();
		}
	
		#endregion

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

		#region Reset

		public override void ResetToDefaults()
		{	
			// Uses the primary ECG item, unlike the defibrillator layouts, which put the pads ECG
			// here.
			waveForm1.Content = ECGPrimary_MonitorItem;
			waveForm2.Content = SPO2_MonitorItem;
			waveForm3.Content = CO2_MonitorItem;
			waveForm4.Content = ArterialBP_MonitorItem;

			numeric1.Content = Pulse_MonitorItem;
			numeric2.Content = AwRR_MonitorItem;
			numeric3.Content = Tperi_MonitorItem;


			waveForm1.InitialState = InitialStates.IDLE;
			waveForm2.InitialState = InitialStates.IDLE;
			waveForm3.InitialState = InitialStates.IDLE;
			waveForm4.InitialState = InitialStates.IDLE;

			numeric1.InitialState = InitialStates.ON;
			numeric2.InitialState = InitialStates.ON;
			// The third numeric, temperature, starts off while the other two start on.
			numeric3.InitialState = InitialStates.OFF;

			// Adds handlers on each call, so resetting twice makes Space fire OnFieldClicked
			// twice.
			numeric1.KeyDown += new KeyEventHandler(item_KeyDown);
			numeric2.KeyDown += new KeyEventHandler(item_KeyDown);
			numeric3.KeyDown += new KeyEventHandler(item_KeyDown);

			waveForm1.KeyDown += new KeyEventHandler(item_KeyDown);
			waveForm2.KeyDown += new KeyEventHandler(item_KeyDown);
			waveForm3.KeyDown += new KeyEventHandler(item_KeyDown);
			waveForm4.KeyDown += new KeyEventHandler(item_KeyDown);

			nbp.KeyDown += new KeyEventHandler(item_KeyDown);
            // NIBP stays editable and starts idle with the blood-pressure item.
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
            numeric3 = new MonitorLabel();
            nbp = new MonitorLabel();
            waveForm4 = new MonitorLabel();
            waveForm3 = new MonitorLabel();
            waveForm2 = new MonitorLabel();
            waveForm1 = new MonitorLabel();
            SuspendLayout();
            // 
            // numeric1
            // 
            numeric1.BackColor = System.Drawing.Color.Black;
            numeric1.Border = true;
            numeric1.Content = null;
            numeric1.Description = "Numeric 1";
            numeric1.Editable = true;
            numeric1.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC;
            numeric1.IsSelected = false;
            numeric1.Location = new System.Drawing.Point(208, 222);
            numeric1.Name = "numeric1";
            numeric1.Size = new System.Drawing.Size(84, 75);
            numeric1.TabIndex = 37;
            // 
            // numeric2
            // 
            numeric2.BackColor = System.Drawing.Color.Black;
            numeric2.Border = true;
            numeric2.Content = null;
            numeric2.Description = "Numeric 2";
            numeric2.Editable = true;
            numeric2.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC;
            numeric2.IsSelected = false;
            numeric2.Location = new System.Drawing.Point(292, 222);
            numeric2.Name = "numeric2";
            numeric2.Size = new System.Drawing.Size(84, 75);
            numeric2.TabIndex = 36;
            // 
            // numeric3
            // 
            numeric3.BackColor = System.Drawing.Color.Black;
            numeric3.Border = true;
            numeric3.Content = null;
            numeric3.Description = "Numeric 3";
            numeric3.Editable = true;
            numeric3.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC;
            numeric3.IsSelected = false;
            numeric3.Location = new System.Drawing.Point(376, 222);
            numeric3.Name = "numeric3";
            numeric3.Size = new System.Drawing.Size(84, 75);
            numeric3.TabIndex = 35;
            // 
            // nbp
            // 
            nbp.BackColor = System.Drawing.Color.Black;
            nbp.Border = true;
            nbp.Content = null;
            nbp.Description = "NIBP";
            nbp.Editable = true;
            nbp.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC_WAVEFORM;
            nbp.IsSelected = false;
            nbp.Location = new System.Drawing.Point(0, 222);
            nbp.Name = "nbp";
            nbp.Size = new System.Drawing.Size(208, 75);
            nbp.TabIndex = 31;
            // 
            // waveForm4
            // 
            waveForm4.BackColor = System.Drawing.Color.Black;
            waveForm4.Border = true;
            waveForm4.Content = null;
            waveForm4.Description = "Waveform 4";
            waveForm4.Editable = true;
            waveForm4.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
            waveForm4.IsSelected = false;
            waveForm4.Location = new System.Drawing.Point(0, 165);
            waveForm4.Name = "waveForm4";
            waveForm4.Size = new System.Drawing.Size(460, 57);
            waveForm4.TabIndex = 31;
            // 
            // waveForm3
            // 
            waveForm3.BackColor = System.Drawing.Color.Black;
            waveForm3.Border = true;
            waveForm3.Content = null;
            waveForm3.Description = "Waveform 3";
            waveForm3.Editable = true;
            waveForm3.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
            waveForm3.IsSelected = false;
            waveForm3.Location = new System.Drawing.Point(0, 110);
            waveForm3.Name = "waveForm3";
            waveForm3.Size = new System.Drawing.Size(460, 56);
            waveForm3.TabIndex = 30;
            // 
            // waveForm2
            // 
            waveForm2.BackColor = System.Drawing.Color.Black;
            waveForm2.Border = true;
            waveForm2.Content = null;
            waveForm2.Description = "Waveform 2";
            waveForm2.Editable = true;
            waveForm2.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
            waveForm2.IsSelected = false;
            waveForm2.Location = new System.Drawing.Point(0, 55);
            waveForm2.Name = "waveForm2";
            waveForm2.Size = new System.Drawing.Size(460, 56);
            waveForm2.TabIndex = 29;
            // 
            // waveForm1
            // 
            waveForm1.BackColor = System.Drawing.Color.Black;
            waveForm1.Border = true;
            waveForm1.Content = null;
            waveForm1.Description = "Waveform 1";
            waveForm1.Editable = true;
            waveForm1.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
            waveForm1.IsSelected = false;
            waveForm1.Location = new System.Drawing.Point(0, 0);
            waveForm1.Name = "waveForm1";
            waveForm1.Size = new System.Drawing.Size(460, 56);
            waveForm1.TabIndex = 28;
            // 
            // Waveform4Layout
            // 
            Controls.Add(numeric1);
            Controls.Add(numeric2);
            Controls.Add(numeric3);
            Controls.Add(nbp);
            Controls.Add(waveForm4);
            Controls.Add(waveForm3);
            Controls.Add(waveForm2);
            Controls.Add(waveForm1);
            Name = "Waveform4Layout";
            Size = new System.Drawing.Size(460, 297);
            ResumeLayout(false);

        }

		#endregion

		/// <summary>
		/// Space on a focused field triggers the same selection as a click.
		/// </summary>
		private void item_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == Keys.Space)
			{
				OnFieldClicked(sender, new EventArgs());
			}
		}
	}
}
