/*
 * Base for wizard screens, holding the navigation flags that GetNextStep sets and two events for
 * moving on. Each flag raises PropertyChanged only when its value actually changes. Next marks the
 * step ready and then raises NextEvent.
 */
using System.Linq.Expressions;
using System.Security.Authentication;
using System.Threading;
using UnifiedTools;

namespace JaltaVik
{
	public abstract class WizardStep : NotifyPropertyChangedBase
	{
		public abstract string Title { get; }

		public abstract void Start(CancellationToken cancellationToken);

		public virtual bool HasShowAdvancedSettings
		{
			get
			{
				return false;
			}
		}

		private bool isFinal;

		public bool IsFinal
		{
			get
			{
				return isFinal;
			}
			set
			{
				if (isFinal == value)
				{
					return;
				}
				isFinal = value;
				NotifyPropertyChanged(() => IsFinal);
			}
		}

		private bool isNextApply;

		public bool IsNextApply
		{
			get
			{
				return isNextApply;
			}
			set
			{
				if (isNextApply == value)
				{
					return;
				}
				isNextApply = value;
				NotifyPropertyChanged(() => IsNextApply);
			}
		}

		/// <summary>
		/// Going back is allowed unless a step is created with CanGoBack false, as the apply steps
		/// are.
		/// </summary>
		private bool canGoBack = true;

		public bool CanGoBack
		{
			get
			{
				return canGoBack;
			}
			set
			{
				if (canGoBack == value)
				{
					return;
				}
				canGoBack = value;
				NotifyPropertyChanged(() => CanGoBack);
			}
		}

		private bool continueImmediately;

		public bool ContinueImmediately
		{
			get
			{
				return continueImmediately;
			}
			set
			{
				if (continueImmediately == value)
				{
					return;
				}
				continueImmediately = value;
				NotifyPropertyChanged(() => ContinueImmediately);
			}
		}

		public event NextEventHandler NextEvent;

		/// <summary>
		/// IsReadyForNext is set before NextEvent fires, so handlers already see the step as ready.
		/// IsReadyForNextChanged fires before PropertyChanged for that change.
		/// </summary>
		public void Next()
		{
			IsReadyForNext = true;
			if (NextEvent != null)
			{
				NextEvent(this);
			}
		}

		public event IsReadyForNextChangedHandler IsReadyForNextChanged;

		private bool isReadyForNext;

		public bool IsReadyForNext
		{
			get
			{
				return isReadyForNext;
			}
			set
			{
				if (isReadyForNext == value)
				{
					return;
				}
				isReadyForNext = value;
				if (IsReadyForNextChanged != null)
				{
					IsReadyForNextChanged(this);
				}
				NotifyPropertyChanged(() => IsReadyForNext);
			}
		}

		private bool skipOnBack;

		public bool SkipOnBack
		{
			get
			{
				return skipOnBack;
			}
			set
			{
				if (skipOnBack == value)
				{
					return;
				}
				skipOnBack = value;
				NotifyPropertyChanged(() => SkipOnBack);
			}
		}

		private bool forceNext;

		public bool ForceNext
		{
			get
			{
				return forceNext;
			}
			set
			{
				if (forceNext == value)
				{
					return;
				}
				forceNext = value;
				// Turning ForceNext on also turns on SkipOnBack and ContinueImmediately; turning
				// it off leaves both as they are.
				if (forceNext)
				{
					SkipOnBack = true;
					ContinueImmediately = true;
				}
				NotifyPropertyChanged(() => ForceNext);
			}
		}

		private object forceNextObject;

		public object ForceNextObject
		{
			get
			{
				return forceNextObject;
			}
			set
			{
				// Unlike the other properties, every set raises PropertyChanged, even when the
				// value is unchanged.
				forceNextObject = value;
				NotifyPropertyChanged(() => ForceNextObject);
			}
		}

		/// <summary>
		/// Empty by default, so a step with nothing to stop need not override it.
		/// </summary>
		public virtual void Stop()
		{
		}
	}
}
