/*
 * A dialog action that sets the simulator's convulsion type from a four-entry preset list. The
 * choice is held in one integer element of the inherited elementList and stored as the combo index
 * minus one, so index 0, "No change", has no stored value. UnPackAttributes and getAttributes
 * convert between that element and the combo index around the base class's handling of the
 * attribute string. writeToUnifiedFormat writes one single-value response for every preset except
 * No change, and getIdentification builds the matching caption.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.XPath;
using DrugLib;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimMan.midero_common_scenario_files;

namespace SimMan
{
    public class ConvulsionsAction : GenericVariableAction
    {
        /// <summary>
        /// Serves both as the elementList key and as the element's name, so it must stay the same
        /// for saved data to be read back.
        /// </summary>
        const String CONVULSION_TYPE = "Current convulsion type";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox convulsionsGroupBox;
        private System.Windows.Forms.Label presetLabel;
        private System.Windows.Forms.ComboBox presetComboBox;

        public enum CONVULSION
        {
            NOCHANGE,
            OFF
        }

        public void initGenericVariableAction()
        {
            // Registers the element as an integer from the DOC source. It must exist before
            // UnPackAttributes or getAttributes index elementList by this key, which is why the
            // constructor calls this method right after InitializeComponent.
            elementList[CONVULSION_TYPE] = new GenericVariableActionElement(Source.DOC, Type.INT, CONVULSION_TYPE);
            setActionName("ConvulsionsAction");
        }

        public ConvulsionsAction()
            : base()
        {
            InitializeComponent();
            initGenericVariableAction();
            AdjustLayout();
            this.Text = Params.resTranslate("Convulsions menu");
            presetLabel.Text = Params.resTranslate("Preset:");
            convulsionsGroupBox.Text = Params.resTranslate("Convulsions");

            // Item order defines the stored code: None is 0, Tonic-Clonic is 1 and Tonic is 2.
            // Reordering the items changes what saved values mean.
            presetComboBox.Items.Add(Params.resTranslate("No change"));        
            presetComboBox.Items.Add(Params.resTranslate("None"));
            presetComboBox.Items.Add(Params.resTranslate("Tonic-Clonic"));
            presetComboBox.Items.Add(Params.resTranslate("Tonic"));
            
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
            this.convulsionsGroupBox = new System.Windows.Forms.GroupBox();
            this.presetLabel = new System.Windows.Forms.Label();
            this.presetComboBox = new System.Windows.Forms.ComboBox();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.convulsionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.convulsionsGroupBox);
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
            // convulsionsGroupBox
            // 
            this.convulsionsGroupBox.Controls.Add(this.presetLabel);
            this.convulsionsGroupBox.Controls.Add(this.presetComboBox);
            this.convulsionsGroupBox.Location = new System.Drawing.Point(19, 13);
            this.convulsionsGroupBox.Name = "convulsionsGroupBox";
            this.convulsionsGroupBox.Size = new System.Drawing.Size(274, 109);
            this.convulsionsGroupBox.TabIndex = 0;
            this.convulsionsGroupBox.TabStop = false;
            this.convulsionsGroupBox.Text = "<Convulsions>";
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
            // ConvulsionsAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 377);
            this.Name = "ConvulsionsAction";
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.convulsionsGroupBox.ResumeLayout(false);
            this.convulsionsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public override bool isEventType()
        {
            return false;
        }

        public override void UnPackAttributes(String attributes)
        {
            // The base class fills elementList from the string before the stored value is read.
            base.UnPackAttributes(attributes);

            try
            {
                // The stored value plus one gives the index, so "1" selects index 2, Tonic-Clonic.
                // Any exception, such as missing or non-numeric data, falls back to index 0, No
                // change.
                presetComboBox.SelectedIndex = Int32.Parse(elementList[CONVULSION_TYPE].data) + 1;
            }
            catch (Exception e)
            {
                presetComboBox.SelectedIndex = 0;
            }
        }
        public override String getAttributes()
        {
            // No change marks the element as not in use instead of storing a value. Otherwise
            // index minus one is stored, so Tonic at index 3 is stored as "2".
            if (presetComboBox.SelectedIndex == 0)
                elementList[CONVULSION_TYPE].inUse = false;
            else
                elementList[CONVULSION_TYPE].data = (presetComboBox.SelectedIndex - 1).ToString();

            return base.getAttributes();
        }

        public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
        {
            // Nothing is added for No change. Index 3, shown as Tonic, is written as
            // ConvulsionTypeEnum.ClonicOnly.
            if (presetComboBox.SelectedIndex != 0)
            {
                SingleValueResponseType simulationResponse = Unified.getSingleValueResponse(responseGroup);
                simulationResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Convulsion);
                if (presetComboBox.SelectedIndex == 1)
                    simulationResponse.NewValue = Unified.toUnifiedString(ConvulsionTypeEnum.None);
                else if (presetComboBox.SelectedIndex == 2)
                    simulationResponse.NewValue = Unified.toUnifiedString(ConvulsionTypeEnum.TonicClonic);
                else if (presetComboBox.SelectedIndex == 3)
                    simulationResponse.NewValue = Unified.toUnifiedString(ConvulsionTypeEnum.ClonicOnly);
            }
        }

        public override String getIdentification()
        {
            String text = "";
            String now = text;

            // With Tonic selected the text becomes "Convulsions: Tonic§  ". Trimming the last two
            // characters leaves "Convulsions: Tonic§". If the text is unchanged, the method
            // returns an empty string.
            if (presetComboBox.SelectedIndex != 0)
                text += "Convulsions: " + presetComboBox.SelectedItem.ToString() + "§  ";

            if (text == now)
                return "";

            if (text.EndsWith("§  "))
                text = text.Substring(0, text.Length - 2);

            return text;
        }
    }
}
