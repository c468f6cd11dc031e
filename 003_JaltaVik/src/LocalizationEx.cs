/*
 * Acts as a XAML markup extension that returns the translation of its Text when the XAML loader
 * evaluates it. It returns a plain value, not a binding, so the shown text does not follow later
 * language changes.
 */
using System;
using System.Windows.Markup;
using System.Resources;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace JaltaVik
{
    /// <summary>
    /// Translate markup extension
    /// </summary>
    public class LocalizationEx : MarkupExtension
    {
        string text;
        public LocalizationEx() { }
        public override object ProvideValue(IServiceProvider provider)
        {
            return Localization.Translate(text);
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
