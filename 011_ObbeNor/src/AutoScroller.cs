/*
 * Attached property that scrolls a ScrollViewer to its bottom whenever the attached value changes,
 * for example when it is bound to growing text or an item count.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObbeNor
{
    public static class AutoScroller
    {
        /// <summary>
        /// Typed as object with a default of false so any bindable value fits; the callback runs
        /// only when the new value differs, so setting the same value again does not scroll.
        /// </summary>
        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.RegisterAttached("AutoScroll", typeof(object), typeof(AutoScroller), new PropertyMetadata(false, AutoScrollPropertyChanged));

        public static object GetAutoScroll(DependencyObject obj)
        {
            return obj.GetValue(AutoScrollProperty);
        }

        public static void SetAutoScroll(DependencyObject obj, object value)
        {
            obj.SetValue(AutoScrollProperty, value);
        }

        private static void AutoScrollPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = d as ScrollViewer;

            // Elements that are not ScrollViewers are ignored.
            if (scrollViewer != null)
                scrollViewer.ScrollToBottom();
        }
    }
}
