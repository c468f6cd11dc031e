/*
 * ICommand that forwards Execute to a delegate and CanExecute to an optional predicate, and raises
 * CanExecuteChanged itself whenever a CanExecute call sees the predicate's answer change.
 */
using System;
using System.Windows.Input;

namespace ObbeNor
{
    public class DelegateCommand : ICommand
    {
        private Func<object, bool> canExecute;
        private Action<object> executeAction;
        /// <summary>
        /// Last predicate result, starting false, so the first CanExecute that returns true also
        /// raises CanExecuteChanged.
        /// </summary>
        private bool canExecuteCache;

        public DelegateCommand(Action<object> executeAction)
            : this(executeAction, null)
        {
        }

        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
        {
            this.executeAction = executeAction;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled and the event is never raised.
            if (this.canExecute == null)
            {
                return true;
            }

            var temp = canExecute(parameter);

            if (this.canExecuteCache != temp)
            {
                this.canExecuteCache = temp;

                if (this.CanExecuteChanged != null)
                {
                    this.CanExecuteChanged(this, new EventArgs());
                }
            }

            return this.canExecuteCache;
        }

        public void Execute(object parameter)
        {
            this.executeAction(parameter);
        }
    }
}
