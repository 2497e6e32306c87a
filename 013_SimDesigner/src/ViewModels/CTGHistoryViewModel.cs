/*
 * Edits how many minutes of CTG history a scenario keeps, stored as a CTGHISTORYLENGTHMINUTES
 * single-value response in the scenario's Configurations. The constructor loads the value, the
 * view edits HistoryLengthMinutes, and Close writes it back before closing. Cancel closes without
 * touching the scenario.
 */
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
    public class CTGHistoryViewModel : ViewModelBase
    {
        private int historyLengthMinutes;

        public CTGHistoryViewModel()
        {
            ScenarioInfo scenarioInfo = Globals.Shell.GetScenario().ScenarioInfo;

            // Because of the null-conditional, a scenario without Configurations starts at 0, the
            // same as one without the entry; a stored "30" becomes 30.
            SingleValueResponseType fsv = scenarioInfo.Configurations?.SingleValueResponseCol.FirstOrDefault(x => (x.IdEnum() == Enumerations.AllResponsesEnum.CTGHISTORYLENGTHMINUTES));
            if (fsv != null)
            {
                HistoryLengthMinutes = int.Parse(fsv.NewValue);
            }
            else
            {
                HistoryLengthMinutes = 0;
            }
        }

        public int HistoryLengthMinutes
        {
            get
            {
                return historyLengthMinutes;
            }

            set
            {
                historyLengthMinutes = value;
                NotifyOfPropertyChange(() => HistoryLengthMinutes);
            }
        }

        public void Close()
        {
            ScenarioInfo scenarioInfo = Globals.Shell.GetScenario().ScenarioInfo;

            // Zero means no entry: the entry is removed, and Configurations is dropped once it
            // holds no other responses, so the scenario keeps no empty container.
            if (historyLengthMinutes == 0)
            {
                if (scenarioInfo.Configurations != null)
                {
                    SingleValueResponseType fsv = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => (x.IdEnum() == Enumerations.AllResponsesEnum.CTGHISTORYLENGTHMINUTES));
                    if (fsv != null)
                    {
                        scenarioInfo.Configurations.SingleValueResponseCol.Remove(fsv);
                        if (scenarioInfo.Configurations.SingleValueResponseCol.Count == 0)
                        {
                            scenarioInfo.Configurations = null;
                        }
                    }
                }
            }
            else
            {
                // Any other value creates Configurations if needed, then updates the existing
                // entry or adds one with the enum's string Id, so this method never adds a second
                // entry when one exists.
                if (scenarioInfo.Configurations == null)
                {
                    scenarioInfo.Configurations = new SingleValueResponsesType();
                }
                SingleValueResponseType fsv = scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => (x.IdEnum() == Enumerations.AllResponsesEnum.CTGHISTORYLENGTHMINUTES));
                if (fsv != null)
                {
                    fsv.NewValue = historyLengthMinutes.ToString();
                }
                else
                {
                    fsv = new SingleValueResponseType();
                    fsv.NewValue = historyLengthMinutes.ToString();
                    fsv.Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.CTGHISTORYLENGTHMINUTES);
                    scenarioInfo.Configurations.SingleValueResponseCol.Add(fsv);
                }
            }

            TryCloseAsync();
        }

        public void Cancel()
        {
            TryCloseAsync();
        }
    }
}
