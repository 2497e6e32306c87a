/*
 * Provides a scenario action that sets the defibrillator energy threshold on the model from a
 * fixed list of joule steps. A slider holds an index into that list, and the text box shows the
 * joules. Each control's handler moves the other to a list value. The value is stored in the base
 * class's element list under one key for serialisation, and a unified single-value response is
 * written only after attributes have been unpacked successfully.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalrevelWidgets;
using Zalrevel.ScenarioFileLib;
using SapsCommonResources;

namespace SimMan
{
    public class EnergyThresholdAction : midero_common_scenario_files.GenericVariableAction
    {
        private const string ENERGY_THRESHOLD = "overrideDefibEnergyThreshold";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox energyThresholdGroupBox;
        private ZalrevelWidgets.SAPSslider energyThresholdSlider;
        private System.Windows.Forms.Label jouleLabel;
        private System.Windows.Forms.TextBox energyThresholdTextBox;
        /// <summary>
        /// Eight allowed joule values in ascending order. Slider index 0 to 7 maps straight to
        /// them.
        /// </summary>
        private int[] energyThresholdValues = new int[] { 25, 50, 100, 150, 200, 250, 300, 360 };

        public EnergyThresholdAction()
        {
            InitializeComponent();

            initGenericVariableAction();
            AdjustLayout();

            this.Text = Params.resTranslate("Energy threshold");
            energyThresholdGroupBox.Text = Params.resTranslate("Energy threshold: ");
            setupEnergySlider();
            //Default energy threshold
            setEnergySliderValue(200);
        }

        public void initGenericVariableAction()
        {
            // Registers a model double variable under the override key. getAttributes and
            // UnPackAttributes rely on this entry existing.
            elementList[ENERGY_THRESHOLD] = new midero_common_scenario_files.GenericVariableAction.GenericVariableActionElement(midero_common_scenario_files.GenericVariableAction.Source.MODEL, midero_common_scenario_files.GenericVariableAction.Type.DOUBLE, ENERGY_THRESHOLD);
            setActionName("EnergyThresholdAction");
        }

        private void setupEnergySlider()
        {
            energyThresholdSlider.Minimum = 0;
            energyThresholdSlider.Maximum = energyThresholdValues.Length - 1;
        }
        /// <summary>
        /// Converts joule value to closest value on the slider
        /// </summary>
        /// <param name="jouleValue"></param>
        /// <returns></returns>
        private int energyToSliderPosition(int jouleValue)
        {
            int counter = 0;
            foreach (int value in energyThresholdValues)
            {
                if (value >= jouleValue)
                {
                    return counter;
                }
                counter++;
            }
            return 0;
        }
        /// <summary>
        /// Converts the value of the slider to joule value.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private int sliderPostionToEnergy(int position)
        {
            return energyThresholdValues[position];
        }

        /// <summary>
        /// Set energy threshold in joule. If the value does not correspond to a valid threshold it is set to closest value.
        /// </summary>
        /// <param name="joule"></param>
        private void setEnergySliderValue(int joule)
        {
            int sliderPosition = energyToSliderPosition(joule);
            energyThresholdSlider.Value = sliderPosition;
            energyThresholdTextBox.Text = sliderPostionToEnergy(sliderPosition).ToString();
        }

        public override bool isEventType()
        {
            return false;
        }

        private void energyThresholdSlider_ValueChanged(object sender, ScrollEventArgs e)
        {
            // Passes the slider's joules back through setEnergySliderValue, which sets the text
            // box to match the slider.
            setEnergySliderValue(sliderPostionToEnergy(energyThresholdSlider.Value));
        }

        private void energyThresholdTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Moves the slider while typing. Text that does not parse as an integer is
                // ignored, so the slider keeps its position.
                energyThresholdSlider.Value = energyToSliderPosition(int.Parse(energyThresholdTextBox.Text));
            }
            catch (Exception) { }
        }

        private void energyThresholdTextBox_Leave(object sender, EventArgs e)
        {
            // On leaving the box, the text snaps to the slider's step. Example: typing 120 leaves
            // 150.
            energyThresholdTextBox.Text = sliderPostionToEnergy(energyThresholdSlider.Value).ToString();
        }

        //********* New scenario file generator ********************//


        private bool thresholdChanged = false;


        public override void UnPackAttributes(string attributes)
        {
            base.UnPackAttributes(attributes);

            try
            {
                // The stored data must be an integer string. Otherwise the exception is swallowed,
                // and both the slider and the flag stay unchanged.
                energyThresholdSlider.Value = energyToSliderPosition(int.Parse(elementList[ENERGY_THRESHOLD].data.ToString()));
                energyThresholdTextBox.Text = sliderPostionToEnergy(energyThresholdSlider.Value).ToString();
                thresholdChanged = true;
            }
            catch (Exception) { }
        }

        public override String getAttributes()
        {
            // Throw data into element list before calling super method
            elementList[ENERGY_THRESHOLD].data = sliderPostionToEnergy(energyThresholdSlider.Value).ToString();
            return base.getAttributes();
        }

        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            if (thresholdChanged)
            {
                // Single value response
                var singleValueResponse = Unified.getSingleValueResponse(responseGroup);

                // Writes the current step in joules as the new value, not the raw slider index.
                singleValueResponse.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.OverrideDefibEnergyThreshold);
                singleValueResponse.NewValue = Unified.toUnifiedString(sliderPostionToEnergy(energyThresholdSlider.Value));
            }
        }

        public override string getIdentification()
        {
            string result = Params.resTranslate("Energy threshold: ");
            string temp = result;
            // Appends the joules and unit. Example: at the default index 4 this gives the label
            // followed by "200 J".
            result = result + sliderPostionToEnergy(energyThresholdSlider.Value).ToString() + " J";
            if (result == temp)
            {
                return "";
            }
            else
            {
                if (result.EndsWith("§  "))
                {
                    result = result.Substring(0, result.Length - 2);
                }
                return result;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.energyThresholdGroupBox = new System.Windows.Forms.GroupBox();
            this.jouleLabel = new System.Windows.Forms.Label();
            this.energyThresholdTextBox = new System.Windows.Forms.TextBox();
            this.energyThresholdSlider = new ZalrevelWidgets.SAPSslider();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.energyThresholdGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.energyThresholdGroupBox);
            this.contentPanel.Size = new System.Drawing.Size(494, 155);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new System.Drawing.Point(0, 155);
            this.bottomPanel.Size = new System.Drawing.Size(494, 104);
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(10, 0);
            // 
            // OKCancelPanel
            // 
            this.OKCancelPanel.Size = new System.Drawing.Size(134, 29);
            // 
            // theCancelButton
            // 
            this.theCancelButton.Location = new System.Drawing.Point(66, 4);
            this.theCancelButton.Size = new System.Drawing.Size(68, 25);
            // 
            // energyThresholdGroupBox
            // 
            this.energyThresholdGroupBox.Controls.Add(this.jouleLabel);
            this.energyThresholdGroupBox.Controls.Add(this.energyThresholdTextBox);
            this.energyThresholdGroupBox.Controls.Add(this.energyThresholdSlider);
            this.energyThresholdGroupBox.Location = new System.Drawing.Point(96, 26);
            this.energyThresholdGroupBox.Name = "energyThresholdGroupBox";
            this.energyThresholdGroupBox.Size = new System.Drawing.Size(301, 91);
            this.energyThresholdGroupBox.TabIndex = 0;
            this.energyThresholdGroupBox.TabStop = false;
            this.energyThresholdGroupBox.Text = "<Energy threshold:>";
            // 
            // jouleLabel
            // 
            this.jouleLabel.AutoSize = true;
            this.jouleLabel.Location = new System.Drawing.Point(263, 47);
            this.jouleLabel.Name = "jouleLabel";
            this.jouleLabel.Size = new System.Drawing.Size(12, 14);
            this.jouleLabel.TabIndex = 2;
            this.jouleLabel.Text = "J";
            // 
            // energyThresholdTextBox
            // 
            this.energyThresholdTextBox.Location = new System.Drawing.Point(209, 40);
            this.energyThresholdTextBox.Name = "energyThresholdTextBox";
            this.energyThresholdTextBox.Size = new System.Drawing.Size(50, 22);
            this.energyThresholdTextBox.TabIndex = 1;
            this.energyThresholdTextBox.TextChanged += new System.EventHandler(this.energyThresholdTextBox_TextChanged);
            this.energyThresholdTextBox.Leave += new System.EventHandler(this.energyThresholdTextBox_Leave);
            // 
            // energyThresholdSlider
            // 
            this.energyThresholdSlider.BackColor = System.Drawing.Color.Transparent;
            this.energyThresholdSlider.BarPenColor = System.Drawing.Color.Black;
            this.energyThresholdSlider.DisplayIncreaseDecrease = false;
            this.energyThresholdSlider.DisplayPlusMinusLabels = false;
            this.energyThresholdSlider.DisplayReversedThumb = false;
            this.energyThresholdSlider.LargeChange = 1u;
            this.energyThresholdSlider.Location = new System.Drawing.Point(18, 37);
            this.energyThresholdSlider.MouseEffects = false;
            this.energyThresholdSlider.Name = "energyThresholdSlider";
            this.energyThresholdSlider.Size = new System.Drawing.Size(182, 30);
            this.energyThresholdSlider.SliderBarExtension = 0;
            this.energyThresholdSlider.SmallChange = 1u;
            this.energyThresholdSlider.TabIndex = 0;
            this.energyThresholdSlider.ThumbPenColor = System.Drawing.Color.Black;
            this.energyThresholdSlider.ThumbSize = 10;
            this.energyThresholdSlider.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.energyThresholdSlider_ValueChanged);
            // 
            // EnergyThresholdAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 259);
            this.Name = "EnergyThresholdAction";
            this.Text = "<energyThresholdAction>";
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.energyThresholdGroupBox.ResumeLayout(false);
            this.energyThresholdGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
