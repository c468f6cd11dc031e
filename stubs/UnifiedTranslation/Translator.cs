// Stand-in for the outside UnifiedTranslation library (the product family's shared translation
// service), which is not in this repo. Written from the calls in
// 018_SapsCommonResources/src/Translator.cs, with only the members called there.
// Texts are looked up in plain tables "UnifiedTranslation.<culture>.txt" beside this assembly, one
// "key<TAB>text" per line, trying the specific culture, then its parent culture. Translate gives
// null for a key found nowhere; the other members give their input back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace UnifiedTranslation
{
  /// <summary>
  /// Per-session lookup settings; LookupLanguage is the culture asked for (null: the thread UI culture).
  /// </summary>
  public class SessionTranslationData
  {
    public CultureInfo LookupLanguage { get; set; }
  }

  public static class Translator
  {
    private static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>( StringComparer.OrdinalIgnoreCase );
    private static readonly object tablesLock = new object( );

    public static string Translate( string key, bool markMissing, string context, SessionTranslationData data )
    {
      return Lookup( key, data == null ? null : data.LookupLanguage );
    }

    public static string TranslateResponseValue( string responseId, string value, bool markMissing, SessionTranslationData data )
    {
      return Lookup( responseId + "." + value, data == null ? null : data.LookupLanguage ) ?? value;
    }

    public static string TranslateResponseMappingEnum( string responseId, string mappingEnum, bool markMissing, SessionTranslationData data )
    {
      return Lookup( responseId + "." + mappingEnum, data == null ? null : data.LookupLanguage ) ?? mappingEnum;
    }

    public static string TranslatePatientName( string name )
    {
      return Lookup( name, null ) ?? name;
    }

    public static string TranslatePatientNameById( string id )
    {
      return Lookup( id + ".Name", null ) ?? id;
    }

    public static string TranslatePatientShortDescription( string description )
    {
      return Lookup( description, null ) ?? description;
    }

    public static string TranslatePatientGroup( string group )
    {
      return Lookup( group, null ) ?? group;
    }

    public static string TranslatePatientIntroduction( string id )
    {
      return Lookup( id + ".Introduction", null ) ?? id;
    }

    public static string TranslatePatientGeneralLearningObjectives( string id )
    {
      return Lookup( id + ".GeneralLearningObjectives", null ) ?? id;
    }

    public static string TranslatePatientSpecificLearningObjectives( string id )
    {
      return Lookup( id + ".SpecificLearningObjectives", null ) ?? id;
    }

    public static string TranslateDrugName( string drugName, bool markMissing, SessionTranslationData data )
    {
      return Lookup( drugName, data == null ? null : data.LookupLanguage ) ?? drugName;
    }

    public static string TranslateDrug( string drugString )
    {
      return Lookup( drugString, null ) ?? drugString;
    }

    private static string Lookup( string key, CultureInfo culture )
    {
      if ( key == null )
      {
        return null;
      }
      for ( CultureInfo c = culture ?? Thread.CurrentThread.CurrentUICulture; c != null && c.Name != ""; c = c.Parent )
      {
        string text;
        if ( Table( c.Name ).TryGetValue( key, out text ) && text != "" )
        {
          return text;
        }
      }
      return null;
    }

    private static Dictionary<string, string> Table( string cultureName )
    {
      lock ( tablesLock )
      {
        Dictionary<string, string> table;
        if ( !tables.TryGetValue( cultureName, out table ) )
        {
          table = new Dictionary<string, string>( );
          string file = Path.Combine( Path.GetDirectoryName( typeof( Translator ).Assembly.Location ), "UnifiedTranslation." + cultureName + ".txt" );
          if ( File.Exists( file ) )
          {
            foreach ( string line in File.ReadAllLines( file ) )
            {
              int tab = line.IndexOf( '\t' );
              if ( tab > 0 )
              {
                table[line.Substring( 0, tab )] = line.Substring( tab + 1 );
              }
            }
          }
          tables[cultureName] = table;
        }
        return table;
      }
    }
  }
}
