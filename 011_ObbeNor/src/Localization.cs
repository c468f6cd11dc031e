/*
 * Translates text by using it as a key into the string resources, falling back to the text itself.
 * The overloads translate the format string before filling in the arguments. TranslateEnum looks
 * enum values up in the Enums resources.
 */
using ObbeNor.Properties;

namespace ObbeNor
{
	class Localization
	{
		public static string Translate(string text)
		{
			string translated = Resources.ResourceManager.GetString(text);
			if (translated != null)
			{
				return translated;
			}
			else
			{
				return text;
			}
		}

		public static string Translate(string format, object arg0)
		{
			return string.Format(Translate(format), arg0);
		}

		public static string Translate(string format, object arg0, object arg1)
		{
			return string.Format(Translate(format), arg0, arg1);
		}

		public static string Translate(string format, object arg0, object arg1, object arg2)
		{
			return string.Format(Translate(format), arg0, arg1, arg2);
		}

		public static string Translate(string format, object arg0, object arg1, object arg2, object arg3)
		{
			return string.Format(Translate(format), arg0, arg1, arg2, arg3);
		}

		public static string Translate(string format, params object[] args)
		{
			return string.Format(Translate(format), args);
		}

		public static string TranslateEnum<T>(T e)
		{
			// For example, MessageEnum.Message looks up the key MessageEnum_Message.
			return TranslateEnum(e.GetType().Name, e.ToString());
		}

		private static string TranslateEnum(string enumName, string enumValue)
		{
			if (string.IsNullOrEmpty(enumValue))
				return null;

			string resourceId = enumName + "_" + enumValue;
			string translated = Enums.ResourceManager.GetString(resourceId);
			// Unlike Translate, a missing enum key throws instead of falling back to the input.
			if (translated == null)
			{
				throw new System.ApplicationException(string.Format("Unable to find enumeration translation for key '{0}'", resourceId));
			}

			// The Enums value goes through Translate again, so it may itself be a key into the
			// main resources.
			return Translate(translated);
		}
	}
}
