/*
 * Edits a list of grades in a dialog. The incoming list is copied into an observable collection
 * that the add, delete and move methods change, and blank grades are pruned whenever the selection
 * is set or cleared. Ok marks the result as accepted before closing, and closing raises Closed
 * with the Canceled flag so the caller can decide whether to read GradesToString.
 */
using System;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SimDesigner.DataModels;
using Grade=SimDesigner.DataModels.Grade;

namespace SimDesigner.ViewModels
{
    public class GradesDialogViewModel : ViewModelBase
    {
        public GradesDialogViewModel(List<Grade> gradeItems)
        {
            // Copying means removals and reordering here do not alter the caller's list, though
            // the Grade objects themselves are shared.
            this.gradeItems =  new ObservableCollection<Grade>();
            foreach (var option in gradeItems)
                this.gradeItems.Add(option);
        }
        
        public ObservableCollection<Grade> GradeItems => gradeItems;
    
        private void RemoveAnyEmpty()
        {
            var emptyOptions = new List<Grade>();
            foreach (var opt in gradeItems)
            {
                // A grade counts as empty when its Value is null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(opt.Value))
                    emptyOptions.Add(opt);
            }

            if (emptyOptions.Count == 0)
                return;
            
            // Removal happens after the scan because removing inside the foreach over gradeItems
            // would invalidate its enumerator.
            foreach (var opt in emptyOptions) 
                gradeItems.Remove(opt);
        }

        public Grade SelectedGrade
        {
            get => selectedGrade;
            set
            {
                // Pruning runs before the equality check, so even reselecting the same grade drops
                // blank rows.
                RemoveAnyEmpty();

                if (selectedGrade == value)
                    return;              
                
                selectedGrade = value;
                NotifyOfPropertyChange(() => SelectedGrade);
            }
        }

        public void AddGrade()
        {
            gradeItems.Add(new Grade("", ""));
            // The field is set directly instead of through SelectedGrade so the new blank grade is
            // not pruned by RemoveAnyEmpty before it can be filled in.
            selectedGrade = gradeItems.Last();
            NotifyOfPropertyChange(() => SelectedGrade);
        }
        
        public string GradesToString()
        {
            return Grade.ToString(gradeItems);
        }
        
        public void Deselect(object source)
        {
            if ((source as System.Windows.FrameworkElement).IsFocusInsideParent())
                return;

            RemoveAnyEmpty();
            SelectedGrade = null;
        }

        public void DeleteGrade(Grade grade)
        {
            gradeItems.Remove(grade);
            if (selectedGrade == grade)
                selectedGrade = null;
        }

        public void MoveUp(Grade grade)
        {
            var index = gradeItems.IndexOf(grade);
            // A grade at index 0 or not in the list (-1) cannot move; otherwise, for example,
            // index 2 is removed and reinserted at 1.
            if (index <= 0)
                return;
            gradeItems.RemoveAt(index);
            gradeItems.Insert(index-1, grade);
            SelectedGrade = grade;
        }

        public void MoveDown(Grade grade)
        {
            var index = gradeItems.IndexOf(grade);
            if (index < 0)
                return;
            // The last grade cannot move further down.
            if (index == gradeItems.Count-1)
                return;
            gradeItems.RemoveAt(index);
            gradeItems.Insert(index+1, grade);
            SelectedGrade = grade;
        }

        public bool Canceled => canceled;

        public void Ok()
        {
            canceled = false;
            TryCloseAsync();
        }

        public void Cancel()
        {
            TryCloseAsync();
        }

        public event ClosedEventHandler Closed;

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (close)
                Closed?.Invoke(this, Canceled);

            return base.OnDeactivateAsync(close, cancellationToken);
        }

        private ObservableCollection<Grade> gradeItems;
        private Grade selectedGrade;
        /// <summary>
        /// Starts true so any close other than through Ok, including Cancel, reports the dialog as
        /// canceled.
        /// </summary>
        private bool canceled = true;

    }
}
