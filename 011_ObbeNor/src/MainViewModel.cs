/*
 * Drives a step-by-step wizard. A stack of visited WizardStep objects records the path taken, and
 * StateMachine.GetNextStep picks each following step from the current step and that stack. Each
 * step's Start runs on the shared BackgroundThread queue, and its completion callback can chain
 * straight into the next step. A step's events (next, back, retry, readiness changes) are rewired
 * every time it becomes current, and they lead back into NextStep, BackStep and Start. The Next
 * and Back enabled flags are re-announced whenever the background thread or the current step
 * reports a change, so the buttons follow both.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using ObbeNor.Properties;
using System.Linq.Expressions;
using System.Timers;
using System.Management;
using System.ComponentModel;
using Renci.SshNet;

namespace ObbeNor
{
	class MainViewModel : NotifyPropertyChangedBase
	{
		#region Props+Ctors

		/// <summary>
		/// Path of visited steps with the current step on top. BackStep never pops the bottom
		/// entry, so a Count above 1 means there is an earlier step to return to.
		/// </summary>
		private Stack<WizardStep> backSteps = new Stack<WizardStep>();
		private WizardStep currentStep;

		public string WindowTitle
		{
			get { return AppTools.ProgramName + " - " + AppTools.ProgramVersion; }
		}

		public MainViewModel()
		{
		}

		#endregion

		#region Public

		/// <summary>
		/// Subscribes to background-thread changes, empties the history and enters the first step
		/// by asking the state machine with a null current step. The retry event also comes here,
		/// so retrying restarts the wizard from the beginning.
		/// </summary>
		public bool Start()
		{
			Log.Info(AboutViewModel.GetFullDescription());
			BackgroundThread.Instance.PropertyChanged += BackgroundThread_PropertyChanged;

			backSteps.Clear();
			CurrentStep = null;
			NextStep();

			return true;
		}

		/// <summary>
		/// Any background-thread property change may flip IsRunning, and both enabled flags read
		/// it.
		/// </summary>
		void BackgroundThread_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			NotifyPropertyChanged(() => IsNextEnabled);
			NotifyPropertyChanged(() => IsBackEnabled);
		}

		public BackgroundThread BackgroundThread
		{
			get { return BackgroundThread.Instance; }
		}

		/// <summary>
		/// Refuses to move while background work runs. Otherwise it stops the current step and asks
		/// the state machine for the next one, which may also change backSteps. When there is no
		/// next step it clears the history and begins again from the first step.
		/// </summary>
		void NextStep()
		{
			if (BackgroundThread.Instance.IsRunning)
			{
				MessageBox.Show(Resources.Warning_CannotGoBackProcessRunning);
				return;
			}

			// Copying a Stack through its IEnumerable constructor reverses it, because the top
			// item is pushed first. The second copy in the catch block reverses it back, so the
			// original order is restored when Stop or the state machine throws part-way.
			var oldBackSteps = new Stack<WizardStep>(backSteps);

			try
			{
				if (CurrentStep != null)
				{
					currentStep.Stop(StopMethod.Next);
				}
				var nextStep = StateMachine.GetNextStep(CurrentStep, backSteps);
				if (nextStep == null)
				{
					// There is no next state, start over
					backSteps.Clear();
					// The snapshot is emptied too, so a failure while fetching the first step
					// restores an empty history rather than the abandoned path.
					oldBackSteps.Clear();
					CurrentStep = null;
					nextStep = StateMachine.GetNextStep(CurrentStep, backSteps);
				}

				// Start the next step!
				StartStep(nextStep);
			}
			catch (Exception ex)
			{
				Log.Error(ex, "MainViewModel.NextStep() failed");
				backSteps = new Stack<WizardStep>(oldBackSteps);
				// The error step is pushed on top of the restored history, so going back from it
				// reaches the step that was current before the failure.
				StartStep(StateMachine.GetError(ex, Resources.Warning_Title_Exception, Resources.Warning_PleaseRestartOrContactSupport));
			}
		}

		/// <summary>
		/// Every forward start pushes the step, which keeps the top of backSteps equal to
		/// CurrentStep.
		/// </summary>
		void StartStep(WizardStep nextStep)
		{
			backSteps.Push(nextStep);
			CurrentStep = nextStep;
			StartCurrentStep();
		}

		/// <summary>
		/// Handlers are removed before being added, so a step that is re-entered through BackStep
		/// does not end up with two subscriptions that would each fire NextStep. isBackStep is true
		/// only when called from BackStep, so returning to an auto-continuing step does not bounce
		/// straight forward again.
		/// </summary>
		void StartCurrentStep(bool isBackStep = false)
		{
			// Remove events
			CurrentStep.IsReadyForNextChanged -= CurrentStep_IsReadyForNextChanged;
			CurrentStep.CanGoBackChanged -= CurrentStep_CanGoBackChanged;
			CurrentStep.NextEvent -= CurrentStep_NextEvent;
			CurrentStep.RetryEvent -= CurrentStep_RetryEvent;
			CurrentStep.BackEvent -= CurrentStep_BackEvent;

			// Cleared before the step starts, so Next stays disabled until the step reports that
			// it is ready.
			CurrentStep.IsReadyForNext = false;

			// Add events
			CurrentStep.IsReadyForNextChanged += CurrentStep_IsReadyForNextChanged;
			CurrentStep.CanGoBackChanged += CurrentStep_CanGoBackChanged;
			CurrentStep.NextEvent += CurrentStep_NextEvent;
			CurrentStep.RetryEvent += CurrentStep_RetryEvent;
			CurrentStep.BackEvent += CurrentStep_BackEvent;

			BackgroundThread.Instance.Enqueue(CurrentStep.Start, (canceled, ex) =>
			{
				// Handle exception - if any		
				if (ex != null)
				{
					Log.Error(ex, "Exception in wizard step");
					StartStep(StateMachine.GetError(ex, Resources.Warning_Title_Exception, Resources.Warning_PleaseRestartOrContactSupport));
				}

				// Just notify the user and quit
				if (canceled)
				{
					MessageBox.Show(Resources.Warning_RunningWasCancelled);
					return;
				}
				// Unless going back, move on when the step forces or continues immediately
				if (!isBackStep)
				{
					if (CurrentStep.ForceNext || CurrentStep.ContinueImmediately)
					{
						NextStep();
					}
				}

			});
		}

		void CurrentStep_NextEvent(WizardStep sender)
		{
			NextStep();
		}

		void CurrentStep_BackEvent(WizardStep sender)
		{
			Back();
		}

		void CurrentStep_RetryEvent(WizardStep sender)
		{
			Start();
		}

		void CurrentStep_IsReadyForNextChanged(WizardStep sender)
		{
			NotifyPropertyChanged(() => IsNextEnabled);
		}

		void CurrentStep_CanGoBackChanged(WizardStep sender)
		{
			NotifyPropertyChanged(() => IsBackEnabled);
		}

		/// <summary>
		/// Cancels running work, stops and pops the current step, then keeps popping while the
		/// revealed step has SkipOnBack, never going below the bottom entry. Worked case, bottom to
		/// top [A, B(skip), C(current)]: C is popped, B is skipped and popped, and A restarts. With
		/// a single entry, CurrentStep becomes null and the stack keeps that entry.
		/// </summary>
		void BackStep()
		{
			// Cancel running background thread, if any
			BackgroundThread.Instance.Cancel();

			// If we just have the start node - we are done here
			if (backSteps.Count > 1)
			{
				CurrentStep.Stop(StopMethod.Back);

				// Remove current state = CurrentStep
				backSteps.Pop();
				var nextState = backSteps.Peek();

				while (nextState.SkipOnBack && backSteps.Count > 1)
				{
					backSteps.Pop();
					nextState = backSteps.Peek();
				}

				CurrentStep = nextState;

				StartCurrentStep(true);
			}
			else
			{
				CurrentStep = null;
			}
		}

		#endregion

		#region Bindings

		/// <summary>
		/// Assigning the same instance does nothing. A new step raises change notices for every
		/// derived property, so the button states, the Next caption and the title refresh together.
		/// </summary>
		public WizardStep CurrentStep
		{
			get { return currentStep; }
			set
			{
				if (currentStep == value)
					return;

				currentStep = value;

				NotifyPropertyChanged(() => IsBackEnabled);
				NotifyPropertyChanged(() => IsNextEnabled);
				NotifyPropertyChanged(() => CurrentStep);
				NotifyPropertyChanged(() => NextText);
				NotifyPropertyChanged(() => Title);
			}
		}

		public string Title
		{
			get
			{
				if (currentStep == null)
					return null;

				return currentStep.Title;
			}
		}


		/// <summary>
		/// Precedence: a final step shows Close; an apply step shows its ApplyText, or the generic
		/// Apply when that is null; anything else, including no step, shows Next.
		/// </summary>
		public string NextText
		{
			get
			{
				if (CurrentStep != null)
				{
					if (CurrentStep.IsFinal)
					{
						return Resources.Button_Close;
					}

					if (CurrentStep.IsNextApply)
					{
						if (CurrentStep.ApplyText != null)
						{
							return CurrentStep.ApplyText;
						}
						else
						{
							return Resources.Button_Apply;
						}
					}
				}

				return Resources.Button_Next;
			}
		}

		bool IsFinal
		{
			get { return CurrentStep != null && CurrentStep.IsFinal; }
		}

		/// <summary>
		/// The busy check comes first, so nothing advances during background work. A final step is
		/// enabled regardless of IsReadyForNext, because Next then closes the window.
		/// </summary>
		public bool IsNextEnabled
		{
			get
			{
				if (BackgroundThread.Instance.IsRunning)
					return false;

				if (CurrentStep == null)
					return false;


				if (CurrentStep.IsFinal)
					return true;

				return CurrentStep.IsReadyForNext;
			}
		}

		/// <summary>
		/// Back needs a current step that is not final and allows going back, plus at least one
		/// earlier history entry.
		/// </summary>
		public bool IsBackEnabled
		{
			get
			{
				if (CurrentStep == null)
					return false;

				if (CurrentStep.IsFinal)
					return false;

				if (!CurrentStep.CanGoBack)
					return false;

				return backSteps.Count > 1;
			}
		}

		/// <summary>
		/// On a final step, Next closes the application window instead of asking the state machine
		/// for more.
		/// </summary>
		void Next()
		{
			if (IsFinal)
			{
				Close();
				return;
			}
			NextStep();
		}

		void Back()
		{
			BackStep();
		}

		/// <summary>
		/// Stops the step and cancels background work before closing the main window. The window's
		/// own Closing handler then calls Closing a second time.
		/// </summary>
		void Close()
		{
			Closing();
			// Stop all running processes
			if (Application.Current != null)
			{
				Application.Current.MainWindow.Close();
			}
		}

		/// <summary>
		/// Always returns true, so the window close that calls it is never cancelled.
		/// </summary>
		public bool Closing()
		{
			if (CurrentStep != null)
			{
				CurrentStep.Stop(StopMethod.Close);
			}

			if (BackgroundThread != null)
			{
				BackgroundThread.Cancel();
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Each read of this property builds a fresh command object.
		/// </summary>
		public ICommand NextCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					Next();
				},
				null
				);
			}
		}

		public ICommand BackCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					Back();
				},
				null
				);
			}
		}

		public ICommand CloseCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					Close();
				},
				null
				);
			}
		}

	}
}
