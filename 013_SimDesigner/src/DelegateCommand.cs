/*
 * Adapts a pair of delegates to ICommand for binding. Execute passes the parameter to the action.
 * CanExecute is true when no predicate was given; otherwise it evaluates the predicate and raises
 * CanExecuteChanged itself whenever the answer differs from the previous one.
 */
using System;
using System.Windows.Input;

namespace SimDesigner
{
    public class DelegateCommand : ICommand
    {
        private Func<object, bool> canExecute;
        private Action<object> executeAction;
        /// <summary>
        /// Starts false, so the first true result from the predicate also raises CanExecuteChanged.
        /// </summary>
        private bool canExecuteCache;
        private EventHandler canExecuteChanged;

        // WPF asks again whenever CommandManager suggests a requery, so a bound control follows
        // changes of the state the predicate reads.
        public event EventHandler CanExecuteChanged
        {
            // Without a predicate the answer never changes, so only the local handler list is
            // joined; remove detaches from both lists in every case.
            add { canExecuteChanged += value; if (canExecute != null) CommandManager.RequerySuggested += value; }
            remove { canExecuteChanged -= value; CommandManager.RequerySuggested -= value; }
        }

        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute = null)
        {
            this.executeAction = executeAction;
            this.canExecute = canExecute;
        }
        public bool CanExecute(object parameter)
        {
            if (canExecute == null)
                return true;

            bool temp = canExecute(parameter);

            if (canExecuteCache != temp)
            {
                canExecuteCache = temp;
                if (canExecuteChanged != null)
                {
                    canExecuteChanged(this, new EventArgs());
                }
            }
            return canExecuteCache;
        }
        public void Execute(object parameter)
        {
            executeAction(parameter);
        }
    }
}
