using System;
using System.Threading.Tasks;
using Zalrevel.ScenarioFileLib;
using Zalrevel.ManikinCapabilitiesLib;
using SimDesigner.DataModels;
using System.Threading;
using SimDesigner.Controls;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Represents dialog for editing a vital sign
    /// </summary>
    public class VitalSignEditViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Dialog result
        /// </summary>
        public enum DialogResult
        {
            Remove,
            Ok,
            Cancel
        }

        private VitalSignBaseViewModel viewModel;

        /// <summary>
        /// Holds the clone being edited. The owner reads it back when OK is chosen.
        /// </summary>
        public VitalSignBaseViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                NotifyOfPropertyChange(() => ViewModel);
            }
        }

        /// <summary>
        /// The validation scope object
        /// </summary>
        private readonly ValidationScope validationScope = new ValidationScope();

        /// <summary>
        /// Set once OK or Cancel starts closing, so repeated clicks during the asynchronous close
        /// are ignored.
        /// </summary>
        bool done = false;

        /// <summary>
        /// Access validation scope object
        /// </summary>
        public ValidationScope ValidationScope
        {
            get { return validationScope; }
        }

        // Keep dialog result
        private DialogResult dialogResult = DialogResult.Cancel;

        /// <summary>
        /// Constructor
        /// </summary>
        public VitalSignEditViewModel(VitalSignBaseViewModel viewModel)
        {
            this.viewModel = viewModel;
            // LongTitleText needs Globals.Shell to be set.
            DisplayName = viewModel.LongTitleText;
        }

        /// <summary>
        /// Remove values
        /// </summary>
        public void Remove()
        {
            dialogResult = DialogResult.Remove;
            TryCloseAsync();
        }

        /// <summary>
        /// Command handler for "OK" button
        /// </summary>
        public void Ok()
        {
            if (done)
                return;
            // While validation errors exist, OK does nothing and the dialog stays open.
            if (ValidationScope.Errors.Count == 0)
            {
                done = true;
                dialogResult = DialogResult.Ok;
                TryCloseAsync();
            }
        }

        /// <summary>
        /// Command handler for "Cancel" button
        /// </summary>
        public void Cancel()
        {
            if (done)
                return;
            // dialogResult keeps its initial Cancel value, which is also what closing the window
            // any other way reports.
            done = true;
            TryCloseAsync();
        }

        /// <summary>
        /// Event handler delegate for DialogClosed
        /// </summary>
        public delegate void DialogClosedEventHandler(object sender, DialogResult dialogResult);

        /// <summary>
        /// Event triggered by dialog close
        /// </summary>
        public event DialogClosedEventHandler DialogClosed;

        /// <summary>
        /// Call back to event listener when dialog closes
        /// </summary>
        /// <param name="close">true if dialog will close</param>
        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // DialogClosed fires only on an actual close, before the base deactivation, and
            // carries whichever result was recorded.
            if (close)
                DialogClosed?.Invoke(this, dialogResult);
            await base.OnDeactivateAsync(close, cancellationToken);
        }
    }
}
