/*
 * Holds the choice of loading or saving events, states or both, and raises change notifications so
 * a bound view follows changes to the mode and the choice.
 */
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
    public class PhaseLoadSaveDialogViewModel : DialogViewModelBase
    {
        public enum PhaseLoadSaveEnum { EventOnly, StatesOnly, EventsAndStates};
        bool exportMode = false;

        /// <summary>
        /// Export mode starts the choice at EventOnly; otherwise it starts at EventsAndStates.
        /// </summary>
        public PhaseLoadSaveDialogViewModel(bool exportMode)
        {
            ExportMode = exportMode;
            if (exportMode)
            {               
                LoadSaveChoice = PhaseLoadSaveEnum.EventOnly;
            }
            else
            {
                LoadSaveChoice = PhaseLoadSaveEnum.EventsAndStates;
            }
        }

        public bool ExportMode
        {
            get
            {
                return exportMode;
            }
            set
            {
                exportMode = value;
                NotifyOfPropertyChange(() => ExportMode);
            }
        }

        private PhaseLoadSaveEnum loadSaveChoice = PhaseLoadSaveEnum.EventsAndStates;
        public PhaseLoadSaveEnum LoadSaveChoice
        {
            get => loadSaveChoice;
            set
            {
                // Skips the notification when the value is unchanged.
                if (loadSaveChoice == value) return;
                loadSaveChoice = value;
                NotifyOfPropertyChange(() => LoadSaveChoice);
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base Ok and only forwards to it.
        /// </summary>
        public new void Ok()
        {
            base.Ok();
        }
    }
}
