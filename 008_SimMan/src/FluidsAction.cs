using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimMan.midero_common_scenario_files;

namespace SimMan
{
    /// <summary>
    /// Dialog action for fluids and secretions: sets the urine flow. It is the convulsions dialog with
    /// the urine flow in place of the convulsion type. Combo index 0 means "no change" and writes
    /// nothing; indexes 1 and 2 (normal, none) are stored as index minus one.
    /// </summary>
    public class FluidsAction : ConvulsionsAction
    {
        const String URINE_FLOW = "Current urine flow";

        private System.Windows.Forms.ComboBox presetComboBox;

        /// <summary>
        /// The convulsions dialog reads and writes its element under the convulsion type's name;
        /// here that name stands for the urine flow.
        /// </summary>
        private class UrineFlowKey : IEqualityComparer<String>
        {
            private static String Key(String name)
            {
                return name == "Current convulsion type" ? URINE_FLOW : name;
            }

            public bool Equals(String a, String b)
            {
                return Key(a) == Key(b);
            }

            public int GetHashCode(String name)
            {
                return Key(name).GetHashCode();
            }
        }

        public FluidsAction()
            : base()
        {
            // The single element, keyed by URINE_FLOW, holds the stored urine flow value as an
            // integer string.
            elementList = new Dictionary<String, GenericVariableActionElement>(new UrineFlowKey());
            elementList[URINE_FLOW] = new GenericVariableActionElement(Source.DOC, Type.INT, URINE_FLOW);
            setActionName("FluidsAction");
            this.Text = Params.resTranslate("Fluids & secretions menu");
            Control fluidsGroupBox = contentPanel.Controls["convulsionsGroupBox"];
            fluidsGroupBox.Text = Params.resTranslate("Fluids & Secretions");
            presetComboBox = (ComboBox)fluidsGroupBox.Controls["presetComboBox"];

            // Item order is the stored encoding: index 0 is no change, and indexes 1 and 2 are
            // saved as values 0 and 1.
            presetComboBox.Items.Clear();
            presetComboBox.Items.Add(Params.resTranslate("No change"));
            presetComboBox.Items.Add(Params.resTranslate("Normal"));
            presetComboBox.Items.Add(Params.resTranslate("None"));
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
            // For example "Urine: Normal§"; nothing for "No change".
            if (presetComboBox.SelectedIndex == 0)
                return "";
            return Params.resTranslate("Urine") + ": " + presetComboBox.SelectedItem.ToString() + "§";
        }
    }
}
