/*
 * Holds two one-way binding converters. One picks a text from a comma- or semicolon-separated
 * parameter list by a bool or integer value. The other maps a bool or uint to a Visibility, with
 * optional inversion.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using UnifiedTools;

namespace ObbeNor
{
    public class StringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: with parameter "Yes;No", false gives index 1 ("No"), 7 is clamped to 1, and
            // -2 or any other value type gives index 0 ("Yes").
            string[] texts = (parameter as string).Split(new char[] { ',', ';' });
            if (texts.Length == 0)
                return null;

            int index = 0;
            if (value is bool)
            {
                if ((bool)value)
                    index = 0;
                else
                    index = 1;
            }
            else if (value is uint)
            {
                // A uint above int.MaxValue turns negative here and is then clamped to 0.
                index = (int)(uint)value;
            }
            else if (value is int)
            {
                index = (int)value;
            }

            if (index >= texts.Length)
                index = texts.Length - 1;
            if (index < 0)
                index = 0;

            return texts[index];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    public class VisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool neg = false;
            var param = parameter as string;
            if (param != null && param.ToLower().StartsWith("neg"))
                neg = true;

            bool? val = null;
            if (value is bool)
                val = (bool)value;
            if (value is uint)
                val = (uint)value != 0;

            // Collapsed when the value equals the inversion flag. True shows, false collapses, and
            // a parameter starting with "neg" in any case swaps them; a nonzero uint counts as
            // true. Other types give UnsetValue.
            if (val != null)
                return (val == neg) ? Visibility.Collapsed : Visibility.Visible;

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
