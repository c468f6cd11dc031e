/*
 * Abstract base for each wizard page's view model. It holds navigation flags (final, apply, back,
 * continue, skip, force) and raises events when a page asks to go next, go back or retry. Setters
 * notify only on real changes, except ForceNextObject. CanGoBack and IsReadyForNext also raise
 * their own events before PropertyChanged. Subclasses supply Title and Start.
 */
using System.Threading;

namespace ObbeNor
{

    public abstract class WizardStep : NotifyPropertyChangedBase
    {
        private bool isFinal;
        private bool isNextApply;
        /// <summary>
        /// Back navigation starts allowed; StateMachine turns it off for most tool steps.
        /// </summary>
        private bool canGoBack = true;
        private string applyText;
        private bool continueImmediately;
        private bool isReadyForNext;
        private bool skipOnBack;
        private bool forceNext;
        private object forceNextObject;

        public bool IsFinal
        {
            get
            {
                return this.isFinal;
            }

            set
            {
                if (isFinal == value)
                    return;

                isFinal = value;

                NotifyPropertyChanged(() => IsFinal);
            }
        }

        public bool IsNextApply
        {
            get { return isNextApply; }
            set
            {
                if (isNextApply == value)
                    return;

                isNextApply = value;
                NotifyPropertyChanged(() => IsNextApply);
            }
        }

        public string ApplyText
        {
            get { return this.applyText; }
            set
            {
                if (this.applyText == value)
                    return;

                applyText = value;
                NotifyPropertyChanged(() => ApplyText);
            }
        }

        public abstract string Title { get; }

        public event CanGoBackChangedHandler CanGoBackChanged;
        public bool CanGoBack
        {
            get
            {
                return this.canGoBack;
            }
            set
            {
                if (canGoBack == value)
                    return;

                canGoBack = value;
                if (CanGoBackChanged != null)
                {
                    // Raised before PropertyChanged, and only when the value changes.
                    CanGoBackChanged(this);
                }

                NotifyPropertyChanged(() => CanGoBack);
            }
        }

        public bool ContinueImmediately
        {
            get { return continueImmediately; }
            set
            {
                if (this.continueImmediately == value)
                    return;

                this.continueImmediately = value;
                NotifyPropertyChanged(() => ContinueImmediately);
            }
        }

        public event NextEventHandler NextEvent;

        public void Next()
        {
            // Sets the ready flag first, so IsReadyForNextChanged fires (when it was false) before
            // NextEvent listeners run.
            this.IsReadyForNext = true;

            if (this.NextEvent != null)
            {
                this.NextEvent(this);
            }
        }

        public event NextEventHandler BackEvent;

        public void Back()
        {
            // Re-enables back navigation before BackEvent, raising CanGoBackChanged first if it
            // had been disabled.
            this.CanGoBack = true;

            if (this.BackEvent != null)
            {
                this.BackEvent(this);
            }
        }

        public event RetryEventHandler RetryEvent;

        public void Retry()
        {
            // Retry only raises RetryEvent and changes no flags.
            if (this.RetryEvent != null)
            {
                this.RetryEvent(this);
            }
        }
        public event IsReadyForNextChangedHandler IsReadyForNextChanged;
        public bool IsReadyForNext
        {
            get
            {
                return isReadyForNext;
            }

            set
            {
                if (isReadyForNext == value)
                    return;

                isReadyForNext = value;
                if (IsReadyForNextChanged != null)
                {
                    IsReadyForNextChanged(this);
                }

                NotifyPropertyChanged(() => IsReadyForNext);
            }
        }

        public bool SkipOnBack
        {
            get
            {
                return skipOnBack;
            }

            set
            {
                if (skipOnBack == value)
                    return;

                skipOnBack = value;

                NotifyPropertyChanged(() => SkipOnBack);
            }
        }

        public bool ForceNext
        {
            get
            {
                return forceNext;
            }

            set
            {
                if (forceNext == value)
                    return;

                forceNext = value;
                // Turning ForceNext on also sets SkipOnBack and ContinueImmediately; turning it
                // off leaves both unchanged.
                if (forceNext)
                {
                    SkipOnBack = true;
                    ContinueImmediately = true;
                }
                NotifyPropertyChanged(() => ForceNext);
            }
        }

        public object ForceNextObject
        {
            get
            {
                return forceNextObject;
            }

            set
            {
                // Has no equality check, so every assignment raises PropertyChanged, even with the
                // same object.
                forceNextObject = value;
                NotifyPropertyChanged(() => ForceNextObject);
            }
        }

        public abstract void Start(CancellationToken cancellationToken);

        /// <summary>
        /// Does nothing by default; only steps with work to end need to override it.
        /// </summary>
        public virtual void Stop(StopMethod method)
        {
        }
    }
}
