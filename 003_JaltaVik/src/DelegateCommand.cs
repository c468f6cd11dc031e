namespace JaltaVik {
	using System;
	using System.Windows.Input;

	/// <summary> 
	/// Implements the ICommand interface for binding commands with ViewModels. 
	/// </summary> 
	public class DelegateCommand : ICommand {
		/// <summary> 
		/// When implemented in a derived class, defines the method that determines whether the command can execute in its current state. 
		/// </summary> 
		private Func<object, bool> canExecute;

		/// <summary> 
		/// When implemented in a derived class, defines the method to be called when the command is invoked. 
		/// </summary> 
		private Action<object> executeAction;

		/// <summary>
		/// Cached values from canExecute() method. If result changes, raise CanExecuteChanged event.
		/// </summary>
		private bool canExecuteCache;

		/// <summary> 
		/// Occurs when changes occur that affect whether or not the command should execute. 
		/// </summary> 
		public event EventHandler CanExecuteChanged;

		/// <summary> 
		/// Initialize a new instance of DelegateCommand class with execute and can execute methods. 
		/// </summary> 
		/// <param name="executeAction">Method to execute.</param> 
		/// <param name="canExecute">Method that decides if it can execute.</param> 
		/// <example> 
		/// Typical use of the DelegateCommand: 
		/// _QueryCommand = new DelegateCommand((a)=>this.ExecuteQuery(), (a)=>this.CanQueryAccounts); 
		/// </example> 
		public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute = null) {
			this.executeAction = executeAction;
			this.canExecute = canExecute;
		}
		/// <summary> 
		/// Defines the method that determines whether the command can execute in its current state. 
		/// </summary> 
		/// <param name="parameter">Data used by the command.</param> 
		/// <returns>True if this command can be executed.</returns> 
		public bool CanExecute(object parameter) {
			// Without a predicate the command is always enabled and the cache and event are never
			// used.
			if (this.canExecute == null) return true;
			var result = this.canExecute(parameter);
			// The event is raised from inside CanExecute when the result changes, so a listener
			// that calls CanExecute again sees the cached value and does not raise it twice.
			if (canExecuteCache != result) {
				canExecuteCache = result;
				// Raise CanExecuteChanged
				if (CanExecuteChanged != null)
					CanExecuteChanged(this, new EventArgs());
			}
			return canExecuteCache;
		}

		/// <summary> 
		/// Defines the method to be called when the command is invoked.
		/// </summary> 
		/// <param name="parameter">Data used by the command.</param> 
		public void Execute(object parameter) {
			// Throws NullReferenceException if the command was built with a null execute action.
			this.executeAction(parameter);
		}
	}

}
