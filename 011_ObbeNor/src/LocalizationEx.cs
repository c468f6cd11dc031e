/*
 * XAML markup extension whose Text is translated through Localization when the markup supplies its
 * value.
 */
using System;
using System.Windows.Markup;

namespace ObbeNor
{
	public class LocalizationEx : MarkupExtension
	{
		private string text;

		public LocalizationEx()
		{
		}

		public override object ProvideValue(IServiceProvider provider)
		{
			return Localization.Translate(text);
		}

		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
	}
}
