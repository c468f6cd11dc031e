/*
 * Turns a bool or uint into Visible or Collapsed for bindings, optionally inverted by the
 * parameter; any other value gives UnsetValue.
 */
using System;
using System.Windows;
using System.Windows.Data;
using UnifiedTools;

namespace JaltaVik {
	/// <summary>
	/// Converter that maps bool false to Visibility.Collapse, bool true to Visibility.Visible
	/// </summary>
	public class VisibilityConverter : IValueConverter {

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool invert = false;
			string param = parameter as string;
			// Any parameter starting with "neg", in any letter case, inverts the mapping.
			if (param != null && param.ToLower().StartsWith("neg")) {
				invert = true;
			}

			bool? b = null;

			if (value is bool) {
				b = (bool) value;
			}

			if (value is uint) {
				b = (uint) value != 0;
			}

			if (b != null) {
				// The result is Collapsed when the value equals invert. True without "neg" is
				// Visible, true with it is Collapsed, and a nonzero uint counts as true.
				return ((bool) b == invert) ? Visibility.Collapsed : Visibility.Visible;
			}

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
