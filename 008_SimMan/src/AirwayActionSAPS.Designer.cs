namespace SimMan
{
    partial class AirwayActionSAPS
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ZalrevelWidgets.SAPSslider resistanceRightSlider;
        private System.Windows.Forms.GroupBox resistanceGroupBox;
        private System.Windows.Forms.CheckBox resistanceChangeCheckBox;
        private System.Windows.Forms.GroupBox complianceGroupBox;
        private ZalrevelWidgets.SAPSslider complianceSlider;
        private System.Windows.Forms.CheckBox complianceChangeCheckBox;
        private ZalrevelWidgets.SAPSslider resistanceLeftSlider;
        private System.Windows.Forms.ComboBox presetComboBox;
        private System.Windows.Forms.Label presetLabel;
        private System.Windows.Forms.GroupBox stomachDistensionGroupBox;
        private System.Windows.Forms.RadioButton onRadioButton;
        private System.Windows.Forms.NumericUpDown secUpDown;
        private System.Windows.Forms.NumericUpDown minUpDown;
        private System.Windows.Forms.Label secLabel;
        private System.Windows.Forms.Label minLabel;
        private System.Windows.Forms.Label delayBeforeActivationLabel;
        private System.Windows.Forms.RadioButton noChangeRadioButton;
        private System.Windows.Forms.RadioButton offRadioButton;
        private midero_common_scenario_files.AirwayWPFControl manikinControl;
        private System.Windows.Forms.Label lLabel;
        private System.Windows.Forms.Label rLabel;
        private midero_common_scenario_files.Airway.AirwayRuler resistanceRuler;
        private midero_common_scenario_files.Airway.AirwayRuler complianceRuler;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.resistanceRightSlider = new ZalrevelWidgets.SAPSslider();
            this.resistanceChangeCheckBox = new System.Windows.Forms.CheckBox();
            this.resistanceGroupBox = new System.Windows.Forms.GroupBox();
            this.resistanceRuler = new SimMan.midero_common_scenario_files.Airway.AirwayRuler();
            this.lLabel = new System.Windows.Forms.Label();
            this.rLabel = new System.Windows.Forms.Label();
            this.resistanceLeftSlider = new ZalrevelWidgets.SAPSslider();
            this.complianceGroupBox = new System.Windows.Forms.GroupBox();
            this.complianceRuler = new SimMan.midero_common_scenario_files.Airway.AirwayRuler();
            this.complianceSlider = new ZalrevelWidgets.SAPSslider();
            this.complianceChangeCheckBox = new System.Windows.Forms.CheckBox();
            this.presetLabel = new System.Windows.Forms.Label();
            this.presetComboBox = new System.Windows.Forms.ComboBox();
            this.delayBeforeActivationLabel = new System.Windows.Forms.Label();
            this.minLabel = new System.Windows.Forms.Label();
            this.secLabel = new System.Windows.Forms.Label();
            this.minUpDown = new System.Windows.Forms.NumericUpDown();
            this.secUpDown = new System.Windows.Forms.NumericUpDown();
            this.stomachDistensionGroupBox = new System.Windows.Forms.GroupBox();
            this.noChangeRadioButton = new System.Windows.Forms.RadioButton();
            this.offRadioButton = new System.Windows.Forms.RadioButton();
            this.onRadioButton = new System.Windows.Forms.RadioButton();
            this.manikinControl = new SimMan.midero_common_scenario_files.AirwayWPFControl();
            this.airwayClosedGroupBox = new System.Windows.Forms.GroupBox();
            this.airwayClosedNoChange = new System.Windows.Forms.RadioButton();
            this.airwayClosedOff = new System.Windows.Forms.RadioButton();
            this.airwayClosedOn = new System.Windows.Forms.RadioButton();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.resistanceGroupBox.SuspendLayout();
            this.complianceGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secUpDown)).BeginInit();
            this.stomachDistensionGroupBox.SuspendLayout();
            this.airwayClosedGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.airwayClosedGroupBox);
            this.contentPanel.Controls.Add(this.manikinControl);
            this.contentPanel.Controls.Add(this.stomachDistensionGroupBox);
            this.contentPanel.Controls.Add(this.secUpDown);
            this.contentPanel.Controls.Add(this.minUpDown);
            this.contentPanel.Controls.Add(this.secLabel);
            this.contentPanel.Controls.Add(this.minLabel);
            this.contentPanel.Controls.Add(this.delayBeforeActivationLabel);
            this.contentPanel.Controls.Add(this.presetComboBox);
            this.contentPanel.Controls.Add(this.presetLabel);
            this.contentPanel.Controls.Add(this.complianceGroupBox);
            this.contentPanel.Controls.Add(this.resistanceGroupBox);
            this.contentPanel.Padding = new System.Windows.Forms.Padding(9);
            this.contentPanel.Size = new System.Drawing.Size(519, 444);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new System.Drawing.Point(0, 444);
            this.bottomPanel.Padding = new System.Windows.Forms.Padding(9, 0, 9, 9);
            this.bottomPanel.Size = new System.Drawing.Size(519, 112);
            // 
            // performWhenPanel
            // 
            this.performWhenPanel.Location = new System.Drawing.Point(9, 0);
            this.performWhenPanel.Size = new System.Drawing.Size(344, 103);
            // 
            // grpPerformWhen
            // 
            this.grpPerformWhen.Size = new System.Drawing.Size(344, 103);
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(12, 0);
            this.testButton.Size = new System.Drawing.Size(145, 74);
            // 
            // OKCancelPanel
            // 
            this.OKCancelPanel.Location = new System.Drawing.Point(353, 74);
            this.OKCancelPanel.Size = new System.Drawing.Size(157, 29);
            // 
            // OKButton
            // 
            this.OKButton.Size = new System.Drawing.Size(70, 25);
            // 
            // theCancelButton
            // 
            this.theCancelButton.Location = new System.Drawing.Point(87, 4);
            this.theCancelButton.Size = new System.Drawing.Size(70, 25);
            // 
            // resistanceRightSlider
            // 
            this.resistanceRightSlider.BackColor = System.Drawing.Color.Transparent;
            this.resistanceRightSlider.BarPenColor = System.Drawing.Color.Black;
            this.resistanceRightSlider.DisplayIncreaseDecrease = false;
            this.resistanceRightSlider.DisplayPlusMinusLabels = false;
            this.resistanceRightSlider.DisplayReversedThumb = false;
            this.resistanceRightSlider.LargeChange = ((uint)(1u));
            this.resistanceRightSlider.Location = new System.Drawing.Point(41, 37);
            this.resistanceRightSlider.Maximum = 3;
            this.resistanceRightSlider.MouseEffects = false;
            this.resistanceRightSlider.Name = "resistanceRightSlider";
            this.resistanceRightSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.resistanceRightSlider.Size = new System.Drawing.Size(23, 120);
            this.resistanceRightSlider.SliderBarExtension = 11;
            this.resistanceRightSlider.SmallChange = ((uint)(1u));
            this.resistanceRightSlider.TabIndex = 0;
            this.resistanceRightSlider.ThumbPenColor = System.Drawing.Color.Black;
            this.resistanceRightSlider.ThumbSize = 10;
            this.resistanceRightSlider.Value = 3;
            this.resistanceRightSlider.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.resistanceRightSlider_ValueChanged);
            // 
            // resistanceChangeCheckBox
            // 
            this.resistanceChangeCheckBox.AutoSize = true;
            this.resistanceChangeCheckBox.Location = new System.Drawing.Point(41, 170);
            this.resistanceChangeCheckBox.Name = "resistanceChangeCheckBox";
            this.resistanceChangeCheckBox.Size = new System.Drawing.Size(85, 18);
            this.resistanceChangeCheckBox.TabIndex = 1;
            this.resistanceChangeCheckBox.Text = "<Change>";
            this.resistanceChangeCheckBox.UseVisualStyleBackColor = true;
            this.resistanceChangeCheckBox.CheckedChanged += new System.EventHandler(this.resistanceChangeCheckBox_CheckedChanged);
            // 
            // resistanceGroupBox
            // 
            this.resistanceGroupBox.Controls.Add(this.resistanceRuler);
            this.resistanceGroupBox.Controls.Add(this.lLabel);
            this.resistanceGroupBox.Controls.Add(this.rLabel);
            this.resistanceGroupBox.Controls.Add(this.resistanceRightSlider);
            this.resistanceGroupBox.Controls.Add(this.resistanceLeftSlider);
            this.resistanceGroupBox.Controls.Add(this.resistanceChangeCheckBox);
            this.resistanceGroupBox.Location = new System.Drawing.Point(221, 50);
            this.resistanceGroupBox.Name = "resistanceGroupBox";
            this.resistanceGroupBox.Size = new System.Drawing.Size(167, 200);
            this.resistanceGroupBox.TabIndex = 2;
            this.resistanceGroupBox.TabStop = false;
            this.resistanceGroupBox.Text = "<Resistance>";
            // 
            // resistanceRuler
            // 
            this.resistanceRuler.DisplayLeftSideTicks = true;
            this.resistanceRuler.DisplayRightSideTicks = true;
            this.resistanceRuler.DisplayValues.Add("0");
            this.resistanceRuler.DisplayValues.Add("1");
            this.resistanceRuler.DisplayValues.Add("2");
            this.resistanceRuler.DisplayValues.Add("3");
            this.resistanceRuler.LineColor = System.Drawing.Color.Black;
            this.resistanceRuler.Location = new System.Drawing.Point(60, 21);
            this.resistanceRuler.Name = "resistanceRuler";
            this.resistanceRuler.RulerColor = System.Drawing.Color.White;
            this.resistanceRuler.Size = new System.Drawing.Size(40, 151);
            this.resistanceRuler.TabIndex = 3;
            this.resistanceRuler.TextColor = System.Drawing.Color.Black;
            // 
            // lLabel
            // 
            this.lLabel.AutoSize = true;
            this.lLabel.Location = new System.Drawing.Point(126, 44);
            this.lLabel.Name = "lLabel";
            this.lLabel.Size = new System.Drawing.Size(23, 14);
            this.lLabel.TabIndex = 2;
            this.lLabel.Text = "[L]";
            // 
            // rLabel
            // 
            this.rLabel.AutoSize = true;
            this.rLabel.Location = new System.Drawing.Point(14, 43);
            this.rLabel.Name = "rLabel";
            this.rLabel.Size = new System.Drawing.Size(24, 14);
            this.rLabel.TabIndex = 1;
            this.rLabel.Text = "[R]";
            // 
            // resistanceLeftSlider
            // 
            this.resistanceLeftSlider.BackColor = System.Drawing.Color.Transparent;
            this.resistanceLeftSlider.BarPenColor = System.Drawing.Color.Black;
            this.resistanceLeftSlider.DisplayIncreaseDecrease = false;
            this.resistanceLeftSlider.DisplayPlusMinusLabels = false;
            this.resistanceLeftSlider.DisplayReversedThumb = true;
            this.resistanceLeftSlider.LargeChange = ((uint)(1u));
            this.resistanceLeftSlider.Location = new System.Drawing.Point(105, 37);
            this.resistanceLeftSlider.Maximum = 3;
            this.resistanceLeftSlider.MouseEffects = false;
            this.resistanceLeftSlider.Name = "resistanceLeftSlider";
            this.resistanceLeftSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.resistanceLeftSlider.Size = new System.Drawing.Size(23, 120);
            this.resistanceLeftSlider.SliderBarExtension = 11;
            this.resistanceLeftSlider.SmallChange = ((uint)(1u));
            this.resistanceLeftSlider.TabIndex = 0;
            this.resistanceLeftSlider.ThumbPenColor = System.Drawing.Color.Black;
            this.resistanceLeftSlider.ThumbSize = 10;
            this.resistanceLeftSlider.Value = 3;
            this.resistanceLeftSlider.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.resistanceLeftSlider_ValueChanged);
            // 
            // complianceGroupBox
            // 
            this.complianceGroupBox.Controls.Add(this.complianceRuler);
            this.complianceGroupBox.Controls.Add(this.complianceSlider);
            this.complianceGroupBox.Controls.Add(this.complianceChangeCheckBox);
            this.complianceGroupBox.Location = new System.Drawing.Point(396, 50);
            this.complianceGroupBox.Name = "complianceGroupBox";
            this.complianceGroupBox.Size = new System.Drawing.Size(110, 200);
            this.complianceGroupBox.TabIndex = 7;
            this.complianceGroupBox.TabStop = false;
            this.complianceGroupBox.Text = "<Compliance>";
            // 
            // complianceRuler
            // 
            this.complianceRuler.DisplayLeftSideTicks = true;
            this.complianceRuler.DisplayRightSideTicks = true;
            this.complianceRuler.DisplayValues.Add("0");
            this.complianceRuler.DisplayValues.Add("-1");
            this.complianceRuler.DisplayValues.Add("-2");
            this.complianceRuler.DisplayValues.Add("-3");
            this.complianceRuler.LineColor = System.Drawing.Color.Black;
            this.complianceRuler.Location = new System.Drawing.Point(33, 21);
            this.complianceRuler.Name = "complianceRuler";
            this.complianceRuler.RulerColor = System.Drawing.Color.White;
            this.complianceRuler.Size = new System.Drawing.Size(47, 151);
            this.complianceRuler.TabIndex = 7;
            this.complianceRuler.TextColor = System.Drawing.Color.Black;
            // 
            // complianceSlider
            // 
            this.complianceSlider.BackColor = System.Drawing.Color.Transparent;
            this.complianceSlider.BarPenColor = System.Drawing.Color.Black;
            this.complianceSlider.DisplayIncreaseDecrease = false;
            this.complianceSlider.DisplayPlusMinusLabels = false;
            this.complianceSlider.DisplayReversedThumb = false;
            this.complianceSlider.LargeChange = ((uint)(1u));
            this.complianceSlider.Location = new System.Drawing.Point(15, 37);
            this.complianceSlider.Maximum = 3;
            this.complianceSlider.MouseEffects = false;
            this.complianceSlider.Name = "complianceSlider";
            this.complianceSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.complianceSlider.Size = new System.Drawing.Size(23, 120);
            this.complianceSlider.SliderBarExtension = 10;
            this.complianceSlider.SmallChange = ((uint)(1u));
            this.complianceSlider.TabIndex = 0;
            this.complianceSlider.ThumbPenColor = System.Drawing.Color.Black;
            this.complianceSlider.ThumbSize = 10;
            this.complianceSlider.Value = 0;
            // 
            // complianceChangeCheckBox
            // 
            this.complianceChangeCheckBox.AutoSize = true;
            this.complianceChangeCheckBox.Location = new System.Drawing.Point(15, 170);
            this.complianceChangeCheckBox.Name = "complianceChangeCheckBox";
            this.complianceChangeCheckBox.Size = new System.Drawing.Size(85, 18);
            this.complianceChangeCheckBox.TabIndex = 6;
            this.complianceChangeCheckBox.Text = "<Change>";
            this.complianceChangeCheckBox.UseVisualStyleBackColor = true;
            this.complianceChangeCheckBox.CheckedChanged += new System.EventHandler(this.complianceChangeCheckBox_CheckedChanged);
            // 
            // presetLabel
            // 
            this.presetLabel.AutoSize = true;
            this.presetLabel.Location = new System.Drawing.Point(227, 20);
            this.presetLabel.Name = "presetLabel";
            this.presetLabel.Size = new System.Drawing.Size(60, 14);
            this.presetLabel.TabIndex = 8;
            this.presetLabel.Text = "<Preset>";
            // 
            // presetComboBox
            // 
            this.presetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.presetComboBox.FormattingEnabled = true;
            this.presetComboBox.Location = new System.Drawing.Point(293, 17);
            this.presetComboBox.Name = "presetComboBox";
            this.presetComboBox.Size = new System.Drawing.Size(121, 22);
            this.presetComboBox.TabIndex = 9;
            this.presetComboBox.SelectedValueChanged += new System.EventHandler(this.presetComboBox_SelectedValueChanged);
            // 
            // delayBeforeActivationLabel
            // 
            this.delayBeforeActivationLabel.AutoSize = true;
            this.delayBeforeActivationLabel.Location = new System.Drawing.Point(155, 372);
            this.delayBeforeActivationLabel.Name = "delayBeforeActivationLabel";
            this.delayBeforeActivationLabel.Size = new System.Drawing.Size(150, 14);
            this.delayBeforeActivationLabel.TabIndex = 10;
            this.delayBeforeActivationLabel.Text = "<Delay before activation>";
            // 
            // minLabel
            // 
            this.minLabel.AutoSize = true;
            this.minLabel.Location = new System.Drawing.Point(201, 408);
            this.minLabel.Name = "minLabel";
            this.minLabel.Size = new System.Drawing.Size(44, 14);
            this.minLabel.TabIndex = 11;
            this.minLabel.Text = "<min>";
            // 
            // secLabel
            // 
            this.secLabel.AutoSize = true;
            this.secLabel.Location = new System.Drawing.Point(296, 408);
            this.secLabel.Name = "secLabel";
            this.secLabel.Size = new System.Drawing.Size(43, 14);
            this.secLabel.TabIndex = 12;
            this.secLabel.Text = "<sec>";
            // 
            // minUpDown
            // 
            this.minUpDown.Location = new System.Drawing.Point(158, 400);
            this.minUpDown.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.minUpDown.Name = "minUpDown";
            this.minUpDown.Size = new System.Drawing.Size(39, 22);
            this.minUpDown.TabIndex = 13;
            // 
            // secUpDown
            // 
            this.secUpDown.Location = new System.Drawing.Point(251, 400);
            this.secUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.secUpDown.Name = "secUpDown";
            this.secUpDown.Size = new System.Drawing.Size(39, 22);
            this.secUpDown.TabIndex = 14;
            // 
            // stomachDistensionGroupBox
            // 
            this.stomachDistensionGroupBox.Controls.Add(this.noChangeRadioButton);
            this.stomachDistensionGroupBox.Controls.Add(this.offRadioButton);
            this.stomachDistensionGroupBox.Controls.Add(this.onRadioButton);
            this.stomachDistensionGroupBox.Location = new System.Drawing.Point(20, 262);
            this.stomachDistensionGroupBox.Name = "stomachDistensionGroupBox";
            this.stomachDistensionGroupBox.Size = new System.Drawing.Size(186, 86);
            this.stomachDistensionGroupBox.TabIndex = 15;
            this.stomachDistensionGroupBox.TabStop = false;
            this.stomachDistensionGroupBox.Text = "<Stomach distention>";
            // 
            // noChangeRadioButton
            // 
            this.noChangeRadioButton.AutoSize = true;
            this.noChangeRadioButton.Location = new System.Drawing.Point(16, 62);
            this.noChangeRadioButton.Name = "noChangeRadioButton";
            this.noChangeRadioButton.Size = new System.Drawing.Size(102, 18);
            this.noChangeRadioButton.TabIndex = 18;
            this.noChangeRadioButton.TabStop = true;
            this.noChangeRadioButton.Text = "<No change>";
            this.noChangeRadioButton.UseVisualStyleBackColor = true;
            // 
            // offRadioButton
            // 
            this.offRadioButton.AutoSize = true;
            this.offRadioButton.Location = new System.Drawing.Point(16, 42);
            this.offRadioButton.Name = "offRadioButton";
            this.offRadioButton.Size = new System.Drawing.Size(60, 18);
            this.offRadioButton.TabIndex = 17;
            this.offRadioButton.TabStop = true;
            this.offRadioButton.Text = "<Off>";
            this.offRadioButton.UseVisualStyleBackColor = true;
            // 
            // onRadioButton
            // 
            this.onRadioButton.AutoSize = true;
            this.onRadioButton.Location = new System.Drawing.Point(16, 21);
            this.onRadioButton.Name = "onRadioButton";
            this.onRadioButton.Size = new System.Drawing.Size(59, 18);
            this.onRadioButton.TabIndex = 16;
            this.onRadioButton.TabStop = true;
            this.onRadioButton.Text = "<On>";
            this.onRadioButton.UseVisualStyleBackColor = true;
            // 
            // manikinControl
            // 
            this.manikinControl.Location = new System.Drawing.Point(20, 20);
            this.manikinControl.Name = "manikinControl";
            this.manikinControl.Size = new System.Drawing.Size(186, 230);
            this.manikinControl.TabIndex = 16;
            // 
            // airwayClosedGroupBox
            // 
            this.airwayClosedGroupBox.Controls.Add(this.airwayClosedNoChange);
            this.airwayClosedGroupBox.Controls.Add(this.airwayClosedOff);
            this.airwayClosedGroupBox.Controls.Add(this.airwayClosedOn);
            this.airwayClosedGroupBox.Location = new System.Drawing.Point(221, 262);
            this.airwayClosedGroupBox.Name = "airwayClosedGroupBox";
            this.airwayClosedGroupBox.Size = new System.Drawing.Size(285, 86);
            this.airwayClosedGroupBox.TabIndex = 17;
            this.airwayClosedGroupBox.TabStop = false;
            this.airwayClosedGroupBox.Text = "<Airway closed unless head is tilted>";
            // 
            // airwayClosedNoChange
            // 
            this.airwayClosedNoChange.AutoSize = true;
            this.airwayClosedNoChange.Location = new System.Drawing.Point(16, 62);
            this.airwayClosedNoChange.Name = "airwayClosedNoChange";
            this.airwayClosedNoChange.Size = new System.Drawing.Size(102, 18);
            this.airwayClosedNoChange.TabIndex = 18;
            this.airwayClosedNoChange.TabStop = true;
            this.airwayClosedNoChange.Text = "<No change>";
            this.airwayClosedNoChange.UseVisualStyleBackColor = true;
            // 
            // airwayClosedOff
            // 
            this.airwayClosedOff.AutoSize = true;
            this.airwayClosedOff.Location = new System.Drawing.Point(16, 42);
            this.airwayClosedOff.Name = "airwayClosedOff";
            this.airwayClosedOff.Size = new System.Drawing.Size(60, 18);
            this.airwayClosedOff.TabIndex = 17;
            this.airwayClosedOff.TabStop = true;
            this.airwayClosedOff.Text = "<Off>";
            this.airwayClosedOff.UseVisualStyleBackColor = true;
            // 
            // airwayClosedOn
            // 
            this.airwayClosedOn.AutoSize = true;
            this.airwayClosedOn.Location = new System.Drawing.Point(16, 21);
            this.airwayClosedOn.Name = "airwayClosedOn";
            this.airwayClosedOn.Size = new System.Drawing.Size(59, 18);
            this.airwayClosedOn.TabIndex = 16;
            this.airwayClosedOn.TabStop = true;
            this.airwayClosedOn.Text = "<On>";
            this.airwayClosedOn.UseVisualStyleBackColor = true;
            // 
            // AirwayActionSAPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(519, 556);
            this.Name = "AirwayActionSAPS";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.resistanceGroupBox.ResumeLayout(false);
            this.resistanceGroupBox.PerformLayout();
            this.complianceGroupBox.ResumeLayout(false);
            this.complianceGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secUpDown)).EndInit();
            this.stomachDistensionGroupBox.ResumeLayout(false);
            this.stomachDistensionGroupBox.PerformLayout();
            this.airwayClosedGroupBox.ResumeLayout(false);
            this.airwayClosedGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox airwayClosedGroupBox;
        private System.Windows.Forms.RadioButton airwayClosedNoChange;
        private System.Windows.Forms.RadioButton airwayClosedOff;
        private System.Windows.Forms.RadioButton airwayClosedOn;

    }
}
