/*
 * Places five fixed-position monitor fields on a black panel and gives them their default
 * contents. The MonitorSelection constructor wires clicks on every MonitorLabel child. It then
 * calls ResetToDefaults, which assigns each field's monitor item and initial state and makes the
 * Space key act like a click. The parameterless constructor only builds the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SimMan
{
	public class BigNumLayout : MonitorLayoutPanel
	{
		private MonitorLabel numeric_waveForm1;
		private MonitorLabel numeric_waveForm2;
		private MonitorLabel numeric3;
		private MonitorLabel nbip;
		private MonitorLabel waveForm4;

        private System.ComponentModel.IContainer components;

		public BigNumLayout()
		{
			InitializeComponent();
		}

		public BigNumLayout(MonitorSelection ms) : base(ms)
		{
			InitializeComponent();
			
			// add event handles for clicking on the fields within the layout
			foreach (Control c in Controls)
				if (c is MonitorLabel)
					c.Click += new EventHandler(this.OnFieldClicked);
			
			this.ResetToDefaults();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.numeric_waveForm1 = new MonitorLabel();
			this.numeric_waveForm2 = new MonitorLabel();
			this.numeric3 = new MonitorLabel();
			this.nbip = new MonitorLabel();
			this.waveForm4 = new MonitorLabel();
			this.SuspendLayout();
			// 
			// numeric_waveForm1
			// 
			this.numeric_waveForm1.AllowDrop = true;
			this.numeric_waveForm1.BackColor = System.Drawing.Color.Black;
			this.numeric_waveForm1.Border = true;
			this.numeric_waveForm1.Content = null;
			this.numeric_waveForm1.Description = "Numeric/Waveform 1";
			this.numeric_waveForm1.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
			this.numeric_waveForm1.IsSelected = false;
			this.numeric_waveForm1.Location = new System.Drawing.Point(0, 0);
			this.numeric_waveForm1.Name = "waveForm1";
			this.numeric_waveForm1.Size = new System.Drawing.Size(224, 128);
			this.numeric_waveForm1.TabIndex = 29;
			// 
			// numeric_waveForm2
			// 
			this.numeric_waveForm2.BackColor = System.Drawing.Color.Black;
			this.numeric_waveForm2.Border = true;
			this.numeric_waveForm2.Content = null;
			this.numeric_waveForm2.Description = "Numeric/Waveform 2";
			this.numeric_waveForm2.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
			this.numeric_waveForm2.IsSelected = false;
			this.numeric_waveForm2.Location = new System.Drawing.Point(240, 0);
			this.numeric_waveForm2.Name = "waveForm2";
			this.numeric_waveForm2.Size = new System.Drawing.Size(224, 128);
			this.numeric_waveForm2.TabIndex = 30;
			// 
			// numeric3
			// 
			this.numeric3.BackColor = System.Drawing.Color.Black;
			this.numeric3.Border = true;
			this.numeric3.Content = null;
			this.numeric3.Description = "Numeric 1";
			this.numeric3.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC;
			this.numeric3.IsSelected = false;
			this.numeric3.Location = new System.Drawing.Point(240, 144);
			this.numeric3.Name = "numeric1";
			this.numeric3.Size = new System.Drawing.Size(224, 80);
			this.numeric3.TabIndex = 32;
			// 
			// nbip
			// 
			this.nbip.AllowDrop = true;
			this.nbip.BackColor = System.Drawing.Color.Black;
			this.nbip.Border = true;
			this.nbip.Content = null;
			this.nbip.Description = "NIBP";
			this.nbip.FieldType = MonitorLayoutPanel.FieldTypes.NUMERIC_WAVEFORM;
			this.nbip.IsSelected = false;
			this.nbip.Location = new System.Drawing.Point(0, 144);
			this.nbip.Name = "nbp";
			this.nbip.Size = new System.Drawing.Size(224, 136);
			this.nbip.TabIndex = 31;
			// 
			// waveForm4
			// 
			this.waveForm4.BackColor = System.Drawing.Color.Black;
			this.waveForm4.Border = true;
			this.waveForm4.Content = null;
			this.waveForm4.Description = "Waveform 3";
			this.waveForm4.FieldType = MonitorLayoutPanel.FieldTypes.WAVEFORM;
			this.waveForm4.IsSelected = false;
			this.waveForm4.Location = new System.Drawing.Point(240, 240);
			this.waveForm4.Name = "waveForm3";
			this.waveForm4.Size = new System.Drawing.Size(224, 40);
			this.waveForm4.TabIndex = 33;
			// 
			// BigNumLayout
			// 
			this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.waveForm4);
            this.Controls.Add(this.numeric3);
            this.Controls.Add(this.nbip);
            this.Controls.Add(this.numeric_waveForm2);
            this.Controls.Add(this.numeric_waveForm1);
            this.Name = "BigNumLayout";
			this.Size = new System.Drawing.Size(464, 280);
			this.ResumeLayout(false);

		}
		#endregion
		
		public override void ResetToDefaults()
		{
			this.numeric_waveForm1.Content	= MonitorLayoutPanel.ECGPrimary_MonitorItem;
			this.numeric_waveForm2.Content	= MonitorLayoutPanel.SPO2_MonitorItem;
			this.numeric3.Content			= MonitorLayoutPanel.AwRR_MonitorItem;
			this.waveForm4.Content			= MonitorLayoutPanel.CO2_MonitorItem;
			this.numeric_waveForm1.InitialState = InitialStates.IDLE;
			this.numeric_waveForm1.InitialState = InitialStates.IDLE;
			this.numeric3.InitialState = InitialStates.ON;
			this.waveForm4.InitialState = InitialStates.IDLE;
					
			this.numeric_waveForm1.KeyDown += new KeyEventHandler(item_KeyDown);
			this.numeric_waveForm2.KeyDown += new KeyEventHandler(item_KeyDown);
			this.numeric3.KeyDown +=new KeyEventHandler(item_KeyDown);
			this.nbip.KeyDown += new KeyEventHandler(item_KeyDown);	
			this.waveForm4.KeyDown +=new KeyEventHandler(item_KeyDown);
			
			// Of the five fields, only the NIBP field is made editable here. It starts IDLE and
			// shows the NBP monitor item.
			this.nbip.Editable			= true;
			this.nbip.Content			= MonitorLayoutPanel.NBP_MonitorItem;
			this.nbip.InitialState		= InitialStates.IDLE;
		}

		private void item_KeyDown(object sender, KeyEventArgs e)
		{
			// Space is forwarded with the original sender, so keyboard selection reaches the same
			// handler as a mouse click.
			if (e.KeyData == Keys.Space)
				this.OnFieldClicked(sender, new EventArgs());
		}
	}
}
