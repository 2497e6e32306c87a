/*
 * Base for dialogs with OK and Cancel: derived classes validate in OnOk or react in OnCancel, and
 * Closed tells the caller whether the dialog ended canceled.
 */
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
    public class DialogViewModelBase : ViewModelBase
    {
        #region member
        /// <summary>
        /// Guards against a second OK or Cancel once one has started closing.
        /// </summary>
        private bool done = false;

        private bool canceled = true;
        public bool Canceled
        {
            get { return canceled; }
        }
        #endregion member

        protected virtual bool OnOk(out string error)
        {
            error = null;
            return true;
        }
        protected virtual void OnCancel()
        {
        }

        public void Ok()
        {
            if (done) return;
            done = true;

            string err;
            if (!OnOk(out err))
            {
                // A rejected OK shows any non-empty error, clears done so the user can try again,
                // and leaves Canceled true.
                if (err.Length > 0) Globals.MessageBox(err);
                done = false;
                return;
            }

            canceled = false;
            TryCloseAsync();
        }
        public void Cancel()
        {
            if (done) return;
            OnCancel();
            done = true;
            TryCloseAsync();
        }

        public ClosedEventHandler Closed { get; set; }

        protected override System.Threading.Tasks.Task OnDeactivateAsync(bool close, System.Threading.CancellationToken cancellationToken)
        {
            if (close && Closed != null)
                Closed(this, Canceled);
            // Clearing the handler after deactivation keeps it from being raised again by a later
            // close.
            Closed = null;
            return base.OnDeactivateAsync(close, cancellationToken);
        }
    }
}
