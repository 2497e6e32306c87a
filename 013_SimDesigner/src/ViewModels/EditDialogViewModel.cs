/*
 * Hosts an edit dialog for an IEditViewable, editing either the object itself or a clone that is
 * copied back only when OK finds it valid. The constructor's UndoManager.PushIgnore is balanced by
 * the PopIgnore in OnDeactivateAsync. Ok briefly pops it so the copy runs inside one named undo
 * batch. Closed tells the caller whether the dialog ended canceled.
 */
using System.ComponentModel;
using Caliburn.Micro;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using Microsoft.Win32;

namespace SimDesigner.ViewModels
{
    public class EditDialogViewModel: Screen
    {
        private IEditViewable clone;
        private IEditViewable original;
        private bool editAClone;

        private bool done = false;

        private bool canceled = true;
        public bool Canceled
        {
            get { return canceled; }
        }

        public ClosedEventHandler Closed;

        public EditDialogViewModel(IEditViewable original, bool editAClone)
        {
            UndoManager.PushIgnore();

            this.editAClone = editAClone;
            if (editAClone)
            {
                clone = original.Clone();
                this.original = original;
                // Forwards the clone's change notifications under the same property names, so
                // bindings made through this view model refresh.
                if (clone is PropertyChangedBase)
                {
                    (clone as PropertyChangedBase).PropertyChanged += new PropertyChangedEventHandler(EditDialogViewModel_PropertyChanged);
                }
            }
            else
            {
                clone = null;
                this.original = original;
            }
        }

        private void EditDialogViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(e.PropertyName);
        }

        public IEditViewable EditedObject
        {
            get
            {
                if (editAClone)
                    return clone;
                else
                    return original;
            }
        }

        /// <summary>
        /// Hides Screen.DisplayName so the title comes from the edited object's DisplayNameEdit,
        /// preferring the clone when one exists.
        /// </summary>
        public new string DisplayName
        {
            get
            {
                if (clone == null)
                    return original.DisplayNameEdit;
                else
                    return clone.DisplayNameEdit;
            }
        }

        public void Ok()
        {
            if (done) return;
            
            bool accept = false;
            
            if( editAClone )
            {
                if (clone.IsValid)
                {
                    // The ignore level is lifted only around the batch and pushed back afterwards,
                    // keeping the count balanced for the final PopIgnore.
                    UndoManager.PopIgnore();
                    using (UndoManager.CreateBatch("EditDialogViewModel"))
                    {
                        // AutomaticResponseViewModel targets get CopyFrom with true followed by
                        // ForceWrap; every other type gets the plain CopyFrom.
                        if (original is AutomaticResponseViewModel)
                        {
                            original.CopyFrom(clone, true);
                            (original as AutomaticResponseViewModel).ForceWrap();
                        }
                        else original.CopyFrom(clone);
                    }
                    UndoManager.PushIgnore();
                    clone.Detach();

                    accept = true;
                }
            }
            else accept = original.IsValid;

            
            if (accept)
            {
                done = true;
                canceled = false;
                TryCloseAsync();
            }
        }

        public void Cancel()
        {
            if (done) return;
            // Cancelling in clone mode just detaches the clone, leaving the original untouched.
            if (editAClone)
                clone.Detach();

            done = true;
            TryCloseAsync();
        }


        protected override System.Threading.Tasks.Task OnDeactivateAsync(bool close, System.Threading.CancellationToken cancellationToken)
        {
            UndoManager.PopIgnore();
            if (close && Closed != null)
                Closed(this, Canceled);

            if (close)
                clone = null;

            return base.OnDeactivateAsync(close, cancellationToken);
        }
    }
}
