/*
 * Picks one entry from a comma- or semicolon-separated converter parameter, using the bound value
 * as the index.
 */
using System;
using System.Windows;
using System.Windows.Data;

using UnifiedTools;

namespace JaltaVik {
	/// <summary>
	/// Converter that maps strings from csv parameter values
	/// </summary>
	public class StringConverter : IValueConverter {

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
			string[] strings = (parameter as string).Split(new char[] { ',', ';'});

			if (strings.Length == 0) {
				return null;
			}

			int index = 0;
    
			// A bool maps true to index 0 and false to 1. A uint or int is used as the index
			// directly, and any other value uses index 0.
			if (value is bool) {
				if ((bool)value) {
					index = 0;
				} else {
					index = 1;
				}
			} else if (value is uint) {
				index = (int) (uint) value;
			} else if (value is int) {
				index = (int) value;
			}

			// Out-of-range indexes are clamped: with "A,B", 5 returns "B" and -1 returns "A".
			if (index >= strings.Length) {
				index = strings.Length - 1;
			}

			if (index < 0) {
				index = 0;
			}

			return strings[index];
		}

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
