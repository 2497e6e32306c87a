/*
 * Maps the indexed string list editor onto a scenario's learning objectives. Data reads from and
 * writes to the objectives collection of the ScenarioInfo, creating or dropping the objectives
 * container as needed. Clone builds a new view model on a clone of the ScenarioInfo.
 */
namespace SimDesigner.ViewModels
{
    using Zalrevel.ScenarioFile;
    using Zalrevel.ScenarioFileLib;
    using SimDesigner.Resources;

    public class LearningObjectivesViewModel : IndexedStringListViewModel
    {
        private ScenarioInfo scenarioInfo;

        public LearningObjectivesViewModel(ScenarioInfo scenarioInfo) : base()
        {
            this.scenarioInfo = scenarioInfo;
            this.Wrap();
        }

        protected override XmlObjectCollection<TranslatableStringType> Data
        {
            get
            {
                // A missing info or missing objectives both read as null, not as an empty list.
                if (this.scenarioInfo == null || this.scenarioInfo.LearningObjectives == null) return null;
                return this.scenarioInfo.LearningObjectives.LearningObjectiveCol;
            }
            set
            {
                if (value == null)
                {
                    // Assigning null removes the whole objectives container from the scenario
                    // info.
                    this.scenarioInfo.LearningObjectives = null;
                }
                else
                {
                    // Ensures the container exists and is empty before the items are added, so
                    // they replace the old list and are not appended to it.
                    AllocateData();
                    foreach (var item in value)
                    {
                        // Each item is cloned, so the scenario does not share item objects with
                        // the assigned collection.
                        scenarioInfo.LearningObjectives.LearningObjectiveCol.Add((TranslatableStringType)item.Clone());
                    }
                }
                this.NotifyOfPropertyChange(() => Data);
            }
        }

        protected override void AllocateData()
        {
            // Creates the container only when it is missing.
            if (this.scenarioInfo.LearningObjectives == null)
            {
                this.scenarioInfo.LearningObjectives = new LearningObjectivesType();
            }
            this.scenarioInfo.LearningObjectives.LearningObjectiveCol.Clear();
        }

        public override UnifiedTools.FileLocationEnum FileLocation => UnifiedTools.FileLocationEnum.Container;

        public override IEditViewable Clone()
        {
            return new LearningObjectivesViewModel((ScenarioInfo)this.scenarioInfo.Clone());
        }
    }
}
