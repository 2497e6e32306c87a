/*
 * Connects the indexed string list to the equipment-needed entries inside a ScenarioInfo's
 * equipment check list. The Data getter returns null when there is no check list. The setter
 * removes the check list when given null, and otherwise rebuilds it from clones of the given
 * entries. Clone works on a cloned ScenarioInfo, so edits made through the copy stay off the
 * original until CopyFrom writes them back.
 */
using UnifiedTools;
using Zalrevel.ScenarioFile;
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;

namespace SimDesigner.ViewModels
{
    public class EquipmentCheckListViewModel : IndexedStringListViewModel
    {
        private ScenarioInfo scenarioInfo;

        public EquipmentCheckListViewModel(ScenarioInfo scenarioInfo)
        {
            //  ScenarioInfo hantering
            this.scenarioInfo = scenarioInfo;

            // Wrap data out of ScenarioInfo and into ViewModel
            Wrap();

        }


        


        protected override XmlObjectCollection<TranslatableStringType> Data
        {
            get
            {
                if (scenarioInfo == null || scenarioInfo.EquipmentCheckList == null)
                    return null;

                return scenarioInfo.EquipmentCheckList.EquipmentNeededCol;
            }
            set
            {
                // A null value removes the whole check list rather than leaving an empty one.
                if (value == null)
                {
                    scenarioInfo.EquipmentCheckList = null;
                }
                else
                {
                    AllocateData();

                    // .Text is wrapped by Localization at AddString
                    foreach (TranslatableStringType t in value)
                        scenarioInfo.EquipmentCheckList.EquipmentNeededCol.Add((TranslatableStringType)t.Clone());
                }

                NotifyOfPropertyChange(() => Data);
            }
        }


        /// <summary>
        /// Makes sure the check list exists, then empties its collection so that callers can refill
        /// it from scratch.
        /// </summary>
        protected override void AllocateData()
        {
            if (scenarioInfo.EquipmentCheckList == null)
                scenarioInfo.EquipmentCheckList = new EquipmentCheckListType();

            scenarioInfo.EquipmentCheckList.EquipmentNeededCol.Clear();
        }


        public override FileLocationEnum FileLocation
        {
            get { return FileLocationEnum.EquipmentCheckList; }
        }


        public override IEditViewable Clone()
        {
            // The new view model wraps the cloned data in its own constructor, so its Items start
            // out filled.
            return new EquipmentCheckListViewModel((ScenarioInfo)scenarioInfo.Clone());
        }
    }


}
