namespace ObbeNor
{
	/// <summary>
	/// Lets a format text translate itself: "Found {0}".Translate(name).
	/// </summary>
	static class LocalizationExtensions
	{
		public static string Translate(this string format, params object[] args)
		{
			return Localization.Translate(format, args);
		}
	}
}
