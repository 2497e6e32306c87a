using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.XPath;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimMan.midero_common_scenario_files;

namespace SimMan
{
    /// <summary>
    /// Dialog action for fluids and secretions: sets the urine flow. Combo index 0 means "no
    /// change" and writes nothing; indexes 1 and 2 (normal, none) are stored as index minus one.
    /// </summary>
    public class FluidsAction : GenericVariableAction
    {
        const String URINE_FLOW = "Current urine flow";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox fluidsGroupBox;
        private System.Windows.Forms.Label presetLabel;
        private System.Windows.Forms.ComboBox presetComboBox;

        public void initGenericVariableAction()
        {
            // The single element, keyed by URINE_FLOW, holds the stored urine flow value as an
            // integer string.
            elementList[URINE_FLOW] = new GenericVariableActionElement(Source.DOC, Type.INT, URINE_FLOW);
            setActionName("FluidsAction");
        }

        public FluidsAction()
            : base()
        {
            InitializeComponent();
            initGenericVariableAction();
            AdjustLayout();
            this.Text = Params.resTranslate("Fluids & secretions menu");
            presetLabel.Text = Params.resTranslate("Preset:");
            fluidsGroupBox.Text = Params.resTranslate("Fluids & Secretions");

            // Item order is the stored encoding: index 0 is no change, and indexes 1 and 2 are
            // saved as values 0 and 1.
            presetComboBox.Items.Add(Params.resTranslate("No change"));
            presetComboBox.Items.Add(Params.resTranslate("Normal"));
            presetComboBox.Items.Add(Params.resTranslate("None"));
            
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fluidsGroupBox = new System.Windows.Forms.GroupBox();
            this.presetLabel = new System.Windows.Forms.Label();
            this.presetComboBox = new System.Windows.Forms.ComboBox();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.fluidsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.fluidsGroupBox);
            this.contentPanel.Padding = new System.Windows.Forms.Padding(9);
            this.contentPanel.Size = new System.Drawing.Size(305, 265);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new System.Drawing.Point(0, 265);
            this.bottomPanel.Padding = new System.Windows.Forms.Padding(9, 0, 9, 9);
            this.bottomPanel.Size = new System.Drawing.Size(305, 112);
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
            this.testButton.Location = new System.Drawing.Point(-145, 0);
            this.testButton.Size = new System.Drawing.Size(145, 74);
            // 
            // OKCancelPanel
            // 
            this.OKCancelPanel.Location = new System.Drawing.Point(353, 74);
            this.OKCancelPanel.Size = new System.Drawing.Size(0, 29);
            // 
            // OKButton
            // 
            this.OKButton.Size = new System.Drawing.Size(70, 25);
            // 
            // theCancelButton
            // 
            this.theCancelButton.Location = new System.Drawing.Point(-70, 4);
            this.theCancelButton.Size = new System.Drawing.Size(70, 25);
            // 
            // fluidsGroupBox
            // 
            this.fluidsGroupBox.Controls.Add(this.presetLabel);
            this.fluidsGroupBox.Controls.Add(this.presetComboBox);
            this.fluidsGroupBox.Location = new System.Drawing.Point(19, 13);
            this.fluidsGroupBox.Name = "fluidsGroupBox";
            this.fluidsGroupBox.Size = new System.Drawing.Size(274, 109);
            this.fluidsGroupBox.TabIndex = 0;
            this.fluidsGroupBox.TabStop = false;
            this.fluidsGroupBox.Text = "<Fluids & Secretions>";
            // 
            // presetLabel
            // 
            this.presetLabel.AutoSize = true;
            this.presetLabel.Location = new System.Drawing.Point(37, 49);
            this.presetLabel.Name = "presetLabel";
            this.presetLabel.Size = new System.Drawing.Size(64, 14);
            this.presetLabel.TabIndex = 1;
            this.presetLabel.Text = "<Preset:>";
            // 
            // presetComboBox
            // 
            this.presetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.presetComboBox.FormattingEnabled = true;
            this.presetComboBox.Location = new System.Drawing.Point(128, 41);
            this.presetComboBox.Name = "presetComboBox";
            this.presetComboBox.Size = new System.Drawing.Size(121, 22);
            this.presetComboBox.TabIndex = 0;
            // 
            // FluidsAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 377);
            this.Name = "FluidsAction";
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.fluidsGroupBox.ResumeLayout(false);
            this.fluidsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public override bool isEventType()
        {
            return false;
        }

        public override void UnPackAttributes(String attributes)
        {
            base.UnPackAttributes(attributes);

            try
            {
                // The stored value is shifted up by one to skip the "No change" slot, so a stored
                // "1" selects index 2. Missing or non-numeric data falls through to the catch and
                // selects "No change".
                presetComboBox.SelectedIndex = Int32.Parse(elementList[URINE_FLOW].data) + 1;
            }
            catch (Exception e)
            {
                presetComboBox.SelectedIndex = 0;
            }
        }
        public override String getAttributes()
        {
            // Choosing "No change" clears inUse rather than data, so a stale value may stay in the
            // element while it is marked unused.
            if (presetComboBox.SelectedIndex == 0)
                elementList[URINE_FLOW].inUse = false;
            else
                elementList[URINE_FLOW].data = (presetComboBox.SelectedIndex - 1).ToString();

            return base.getAttributes();
        }

        public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
        {
            // Nothing is added to the response group for "No change".
            if (presetComboBox.SelectedIndex != 0)
            {
                SingleValueResponseType simulationResponse = Unified.getSingleValueResponse(responseGroup);
                simulationResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SetUrineFlow);
                simulationResponse.NewValue = Unified.toUnifiedString(presetComboBox.SelectedIndex == 1 ? UrineFlowEnum.Normal : UrineFlowEnum.None);
            }
        }

        public override String getIdentification()
        {
            String text = "";
            String now = text;

            if (presetComboBox.SelectedIndex != 0)
                text += Params.resTranslate("Urine") + ": " + presetComboBox.SelectedItem.ToString() + "§  ";

            if (text == now)
                return "";

            // The trailing separator is trimmed by two characters, leaving "§" on the end.
            if (text.EndsWith("§  "))
                text = text.Substring(0, text.Length - 2);

            return text;
        }
    }
}
