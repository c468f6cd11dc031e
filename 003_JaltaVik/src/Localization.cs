/*
 * Looks up display strings in the application's resources and falls back to the original text when
 * no translation exists. The formatting overloads translate the format string first and then
 * insert the arguments, so the arguments themselves are never translated. Enum values go through a
 * second resource table keyed by type and value name. The string found there is then passed
 * through the ordinary lookup again.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Markup;

namespace JaltaVik
{
    /// <summary>
    /// Utility class for localization of strings and enum values
    /// </summary>
    class Localization
    {
        #region Translate
        /// <summary>
        /// Translate a string
        /// </summary>
        /// <param name="text">The string to translate</param>
        /// <returns>The translation of the string, or the string itself if no translations could be found</returns>
        public static string Translate(string text)
        {
            // The source text itself is the resource key. For example, Translate("Unknown")
            // returns the resource stored under "Unknown", or "Unknown" if there is none.
            string s = Properties.Resources.ResourceManager.GetString(text);
            return s == null ? text : s;
        }

        /// <summary>
        /// Translate a formatted string
        /// </summary>
        /// <param name="format">The format string to translate</param>
        /// <param name="arg0">The argument to insert into the string, after any translation</param>
        /// <returns>The translated and formatted string</returns>
        public static string Translate(string format, object arg0)
        {
            // Placeholders must survive translation. A translated format lacking {0} simply omits
            // the argument, while one referring to {1} with a single argument makes String.Format
            // throw FormatException.
            return String.Format(Translate(format), arg0);
        }

        /// <summary>
        /// \see Translate(string, object)
        /// </summary>
        public static string Translate(string format, object arg0, object arg1)
        {
            return String.Format(Translate(format), arg0, arg1);
        }

        /// <summary>
        /// \see Translate(string, object)
        /// </summary>
        public static string Translate(string format, object arg0, object arg1, object arg2)
        {
            return String.Format(Translate(format), arg0, arg1, arg2);
        }

        /// <summary>
        /// \see Translate(string, object)
        /// </summary>
        public static string Translate(string format, object arg0, object arg1, object arg2, object arg3)
        {
            return String.Format(Translate(format), arg0, arg1, arg2, arg3);
        }

        /// <summary>
        /// \see Translate(string, object)
        /// </summary>
        public static string Translate(string format, params object[] args)
        {
            // Handles calls with more than four arguments, or an explicit array. Calls with one to
            // four arguments bind to the fixed overloads above.
            return String.Format(Translate(format), args);
        }
        #endregion Translate

        #region Translate Enum
        /// <summary>
        /// Translate an enum value
        /// </summary>
        /// <remarks>
        /// This function looks up the enum value in the Enums.resx file. Each enum value must have a
        /// corresponding key in this file. Keys are composed of the enum name and value, and the name
        /// and value are separated by underscore. For example, given the following enum:
        /// enum MyEnum
        /// {
        ///     A,
        ///     B
        /// };
        /// the key names would look like:
        /// MyEnum_A
        /// MyEnum_B
        /// </remarks>
        /// <typeparam name="T">The type of the enum. MUST be an enum</typeparam>
        /// <param name="e">The enum value to translate</param>
        /// <returns>The translated enum value</returns>
        /// <exception cref="ApplicationException">
        /// Thrown when the enum value has no key in the translation file.
        /// </exception>
        public static string TranslateEnum<T>(T e)
        {
            // Uses the runtime type's short name without namespace or enclosing type.
            // SimMan.NetworkSpeed.OptimizedForSpeed gives the key NetworkSpeed_OptimizedForSpeed.
            // A null argument throws before any lookup.
            return TranslateEnum(e.GetType().Name, e.ToString());
        }

        /// <summary>
        /// Translate an enum value
        /// </summary>
        /// <param name="enumName">The name of the enum</param>
        /// <param name="enumValue">The enum value to translate</param>
        /// <returns>
        /// The translated enum value.
        /// </returns>
        /// <exception cref="ApplicationException">
        /// Thrown when the enum value has no key in the translation file.
        /// </exception>
        private static string TranslateEnum(string enumName, string enumValue)
        {
            // An empty value name yields null rather than an exception.
            if (String.IsNullOrEmpty(enumValue))
            {
                return null;
            }

            //first look up the value, format MyEnum_MyValue
            string key = enumName + "_" + enumValue;
            string s = JaltaVik.Properties.Enums.ResourceManager.GetString(key);

            // A missing enum key throws, unlike plain strings, which fall back to their input.
            if (s == null)
            {
                throw new ApplicationException(String.Format("Unable to find enumeration translation for key '{0}'", key));
            }

            // The enum table's value is itself looked up as a key in the main resources, so one
            // phrase can be translated in one place.
            return Translate(s);
        }
        #endregion Translate Enum
    }
}
