/*
 * Drives a step-by-step wizard. The visible step is kept on top of a stack of visited steps.
 * StateMachine picks each next step, and BackgroundThread runs that step's Start. When the work
 * completes, a callback may move on at once. Back pops steps off the stack and restarts the
 * earlier step without moving forward automatically. Next and Back enabling is re-announced
 * whenever the background thread or the current step's readiness changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using System.ComponentModel;

namespace JaltaVik
{
	class MainViewModel : NotifyPropertyChangedBase
	{
		public string WindowTitle { get { return AppTools.ProgramName + " - " + AppTools.ProgramVersion; } }

		public bool Start()
		{
			Log.Info(AboutViewModel.GetFullDescription());
			BackgroundThread.Instance.PropertyChanged += new PropertyChangedEventHandler(BackgroundThread_PropertyChanged);
			backSteps.Clear();
			CurrentStep = null;
			NextStep();
			return true;
		}

		void BackgroundThread_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			NotifyPropertyChanged(() => IsNextEnabled);
			NotifyPropertyChanged(() => IsBackEnabled);
		}

		public BackgroundThread BackgroundThread { get { return BackgroundThread.Instance; } }

		void NextStep()
		{
			if (BackgroundThread.Instance.IsRunning)
			{
				MessageBox.Show("Cannot go next while a process is running");
				return;
			}
			// Snapshot of the history, restored if choosing or starting the next step throws.
			Stack<WizardStep> stackCopy = new Stack<WizardStep>(backSteps);
			try
			{
				if (CurrentStep != null)
				{
					currentStep.Stop();
				}
				var next = StateMachine.GetNextStep(CurrentStep, backSteps);
				// A null next step means the flow has ended, so history is wiped and the state
				// machine is asked again from a null step, restarting the wizard.
				if (next == null)
				{
					backSteps.Clear();
					stackCopy.Clear();
					CurrentStep = null;
					next = StateMachine.GetNextStep(CurrentStep, backSteps);
				}
				StartStep(next);
			}
			catch (Exception ex)
			{
				Log.Error(ex, "MainViewModel.NextStep() failed");
				backSteps = new Stack<WizardStep>(stackCopy);
				var error = StateMachine.GetError(ex, "Exception!", "Exception occurred! Please restart the application. If the error continues contact Zalrevel support.");
				StartStep(error);
			}
		}

		void StartStep(WizardStep nextStep)
		{
			backSteps.Push(nextStep);
			CurrentStep = nextStep;
			StartCurrentStep(false);
		}

		void StartCurrentStep(bool isBackStep)
		{
			// Removing the handlers before adding them stops a step that is re-entered through
			// Back from being subscribed twice.
			CurrentStep.IsReadyForNextChanged -= CurrentStep_IsReadyForNextChanged;
			CurrentStep.NextEvent -= CurrentStep_NextEvent;
			CurrentStep.IsReadyForNext = false;
			CurrentStep.IsReadyForNextChanged += CurrentStep_IsReadyForNextChanged;
			CurrentStep.NextEvent += CurrentStep_NextEvent;
			// The step runs on the background thread, and this callback handles its result.
			BackgroundThread.Instance.Enqueue(CurrentStep.Start, (canceled, ex) =>
			{
				
				if (ex != null)
				{
					Log.Error(ex, "Exception in wizard step");
					StartStep(StateMachine.GetError(ex, "Exception", "Please start the application again. If this problem continues to occur, consider contacting Zalrevel support"));
				}
				if (canceled)
				{
					MessageBox.Show("Running was canceled.");
					return;
				}
				// A step reached by going back is only re-run. It never skips forward on its own,
				// even if it is flagged to continue.
				if (!isBackStep)
				{
					if (CurrentStep.ForceNext || CurrentStep.ContinueImmediately)
						NextStep();
				}
			});
		}

		void CurrentStep_NextEvent(WizardStep sender)
		{
			NextStep();
		}

		void CurrentStep_IsReadyForNextChanged(WizardStep sender)
		{
			NotifyPropertyChanged(() => IsNextEnabled);
		}

		void BackStep()
		{
			// Any running step work is cancelled before the history is unwound.
			BackgroundThread.Instance.Cancel();

			if (backSteps.Count > 1)
			{
				CurrentStep.Stop();
				backSteps.Pop();
				var previous = backSteps.Peek();
				// Steps flagged SkipOnBack are passed over, but the bottom entry always stays.
				// With history [A, B(skip), C], Back from C pops C, then B, and lands on A.
				while (previous.SkipOnBack && backSteps.Count > 1)
				{
					backSteps.Pop();
					previous = backSteps.Peek();
				}
				CurrentStep = previous;
				StartCurrentStep(true);
			}
			else
				CurrentStep = null;
		}

		WizardStep currentStep; public WizardStep CurrentStep
		{
			get { return currentStep; }
			set
			{
				// Assigning the same step again returns early, so no change notifications are
				// raised.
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
		public string Title	{	get { return currentStep == null ? null : currentStep.Title; } }
		public string NextText
		{
			get
			{
				if (CurrentStep != null)
				{
					if (CurrentStep.IsFinal)
						return Localization.Translate("_Close");
					else if (CurrentStep.IsNextApply)
						return Localization.Translate("_Apply");
				}
				return Localization.Translate("_Next");
			}
		}

		bool IsFinal { get { return CurrentStep != null && CurrentStep.IsFinal; } }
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
		public bool IsBackEnabled
		{
			get 
			{ 
				if (CurrentStep == null) return false;
				if (CurrentStep.IsFinal) return false;
				if (!CurrentStep.CanGoBack) return false;
				// The top entry is the current step, so going back needs at least two entries.
				return backSteps.Count > 1;
			}
		}

		/// <summary>
		/// On a final step the Next button closes the window instead of advancing.
		/// </summary>
		void Next() { if (IsFinal) Close(); else NextStep();}
		void Back() { BackStep(); }
		void Close()
		{
			if (System.Windows.Application.Current != null)
				System.Windows.Application.Current.MainWindow.Close();
		}

		#region commands
		/// <summary>
		/// A new command object is built on every read of these properties.
		/// </summary>
		public ICommand NextCommand { get { return new DelegateCommand(o => Next(), null); } }
		public ICommand BackCommand { get { return new DelegateCommand(o => Back(), null); } }
		public ICommand CloseCommand { get { return new DelegateCommand(o => Close(), null); } }
		#endregion

		#region private
		/// <summary>
		/// History of visited steps, with the current step on top.
		/// </summary>
		Stack<WizardStep> backSteps = new Stack<WizardStep>();
		#endregion
	}
}
