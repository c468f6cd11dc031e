/*
 * A XAML markup extension: when the markup is loaded, ProvideValue returns Text translated by
 * gettextTranslate, or null when Text is unset.
 */
using System;
using System.Windows.Markup;

namespace SapsCommonResources 
{
  public class Translation : MarkupExtension
  {
    private string text;
    public Translation() { }

    public override object ProvideValue( IServiceProvider provider )
    {
      return Translator.gettextTranslate(text);
    }

    public string Text
    {
      get
      {
        return text;
      }
      set
      {
        text = value;
      }
    }
  }
}
