/*
 * Looks up localized strings and images for the application, choosing among several embedded
 * resource managers and falling back to the UnifiedTranslation library. gettextTranslateSpecific
 * is the central path: it rewrites special keys, tries the resource managers in a fixed order,
 * then asks the unified translator, and finally returns the key itself. The language is chosen by
 * setCultureInfoFromStartArgs or registerLanguage, which set the thread's UI culture and the
 * static SelectedCulture that Locale and SpecificLocale read. One static SessionTranslationData
 * carries the lookup language into each unified call, and the system locale helpers compare the
 * Windows default language with the chosen one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Resources;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using UnifiedTranslation;
using System.Windows.Forms;

using Ionic.Zip;
using simbox_lib;


namespace SapsCommonResources
{
  public class Translator
  {
    static ResourceManager serverResource = ServerStringTranslations.ResourceManager;
    static ResourceManager miscRes = MiscResources.ResourceManager;
    static ResourceManager drugImageResource = DrugImageResources.ResourceManager;
    static ResourceManager guiResource = GUITranslations.ResourceManager;
    static ResourceManager guiImages = GUIImages.ResourceManager;
    static ResourceManager legacyDrug = LegacyDrugResources.ResourceManager;
    /// <summary>
    /// Maps drug route names to image resource names, used when drugImageTranslate finds no image
    /// under the route name itself; several routes share one image, e.g. ENDOTRACHEAL and ORAL both
    /// give RouteOralButton.
    /// </summary>
    protected static Dictionary<string, string> routeToImage = new Dictionary<string, string>
    {
      {"ORAL","RouteOralButton"}, // a pill
      {"GASTRIC_TUBE","RouteGastricButton"}, // a syringe with a stomach tube
      {"BOLUS","RouteIVBolusButton"}, // syringe
      {"MEDICINE_INFUSION","RouteIVDripButton"}, // a syringe and a drip
      {"RECTAL","RouteRectalButton"}, // a hand entering a rectal
      {"INTRAMUSCULAR","RouteIMuscularButton"}, // a syringe going into a peach muscle
      {"ENDOTRACHEAL","RouteOralButton"}, // same image as oral
      {"AUTO_INJECTION","RouteAutoInjectorButton"}, // red injector
      {"NEBULIZED","RouteNebulizedButton"},
      {"BOLUS_ALTERNATE_CONCENTRATION","RouteIVBolusButton"}, // syringe
      {"SUBCUTAN","RouteSubcutaneousButton"}, // syringe going in with fingers holding skin
      {"FLUID","RouteDrinkButton"}, // cup with red straw
      {"SPRAY","RouteSprayButton"}, // Spray bottle
      {"DERMAL","RouteDermalPaste"}, // Syringe with hand applying lotion
      {"BOLUS_LARGE","RouteIVBolusButton"} // syringe
    };


    /// <summary>
    /// The same fallback for guiImageTranslate, from display names to image resource names; all
    /// five Venturi masks resolve to MaskVenturi.Image.
    /// </summary>
    protected static Dictionary<string, string> guiToImage = new Dictionary<string, string>
    {
      {"Endotracheal","TubeEndotracheal.Image"},
      {"Combitube","TubeCombitube.Image"},
      {"LMA","TubeLMA.Image"},
      {"LMA Fastrach","TubeLMAFastrach.Image"},
      {"Zalrevel.Event.Cricothyrotomy","TubeCrico.Image"},
      {"Simple mask","MaskNormal.Image"},
      {"Venturi 24% mask","MaskVenturi.Image"},
      {"Venturi 28% mask","MaskVenturi.Image"},
      {"Venturi 36% mask","MaskVenturi.Image"},
      {"Venturi 40% mask","MaskVenturi.Image"},
      {"Venturi 60% mask","MaskVenturi.Image"},
      {"Partial rebreather mask","MaskPartialRebreathing.Image"},
      {"Non-rebreathing mask","MaskReservoir.Image"},
      {"Nebulizer mask","MaskNebulizer.Image"},
      {"CPAP mask","MaskCPAP.Image"},
      {"BiPAP","MaskBiPAP.Image"},
      {"Nasal cannula","MaskNasal.Image"},
      {"Mouth to mouth","MaskMouthToMouth.Image"},
      {"Pocket mask","MaskPocketmask.Image"},
      {"Bag valve mask","MaskBag.Image"},
      {"Zalrevel.Event.Extubate","TubeNoTube.Image"},
      {"Zalrevel.Event.Remove oxygen device","MaskNoMask.Image"},
    };

    /// <summary>
    /// Set by setCultureInfoFromStartArgs when a lang= argument is found, even one with an empty
    /// value.
    /// </summary>
    public static bool LanguageSetThroughCommandLine = false;

    public static bool IsBridgeEnabled = false;

    public static string Locale
    {
      get
      {
        // Lowercased two-letter code of SelectedCulture, e.g. "zh" for zh-CN; OpenLegalLink in the
        // About dialog and QueryAboutChangingSystemLocale compare against this form.
        return SelectedCulture.TwoLetterISOLanguageName.ToLower();
      }
    }

    public static string SpecificLocale
    {
      get
      {
        return SelectedCulture.Name;
      }
    }

    /// <summary>
    /// Culture for drug aliases; registerLanguage fills it only while it is null, so later language
    /// switches keep it, and only SetDrugCulture replaces it.
    /// </summary>
    public static CultureInfo DrugAliasLocation { get; set; }

    public static string gettextTranslate( string key, bool ignoreUnified = false )
    {
      // Uses the thread's current UI culture, which registerLanguage sets, rather than reading
      // SelectedCulture.
      return gettextTranslateSpecific( key, Thread.CurrentThread.CurrentUICulture, ignoreUnified );
    }

    public static string gettextTranslateSpecific(string key, CultureInfo culture, bool ignoreUnified = false)
    {
      if (key == null)
      {
          return null;
      }

      //Custom mapping to handle change in terminology from version 2 to version 3 of guidelines.
      if ( key.Contains("American Heart Association") )
      {
          if ( key.Contains("Guidelines 2005") )
          {
              key = "AmericanHeartAssociation2005Guidlines";
          }
          else if ( key.Contains("Guidelines 2010") )
          {
              key = "AmericanHeartAssociation2010Guidlines";
          }
      }

      //special case for ignored message
      //do this special case first as it is recursive
      const string ignoredMessage = "NOTE: These settings are only valid for physiological patient cases.";
      // The strict length check keeps the prefix non-empty, so the recursive call on the note
      // alone fails this test and resolves normally; a key ending in the note becomes the
      // translated prefix, a CRLF, then the translated note.
      if ( key.Length > ignoredMessage.Length && key.EndsWith( ignoredMessage ) )
      {
        return gettextTranslateSpecific( key.Substring(0, key.Length - ignoredMessage.Length), culture, ignoreUnified ) + "\r\n" + gettextTranslateSpecific(ignoredMessage, culture, ignoreUnified);
      }

      //special case for american/british spelling of ignored message
      const string ignoredMessage2 = "NOTE: This settings are only valid for physiological patient cases.";
      if ( key.Length > ignoredMessage2.Length && key.EndsWith( ignoredMessage2 ) )
      {
        return gettextTranslateSpecific( key.Substring(0, key.Length - ignoredMessage2.Length), culture, ignoreUnified ) + "\r\n" + gettextTranslateSpecific(ignoredMessage2, culture, ignoreUnified);
      }

      // A leading ¤ is swapped for "Model_", so "¤X" looks up "Model_X".
      if (key.StartsWith("¤"))
      {
        key = "Model_" + key.Substring(1);
      }

      // Only keys longer than two characters whose first character is a symbol are tested; the
      // first three UTF-8 bytes compared below all belong to that first character.
      if (key.Length > 2)
      {
        if (Char.IsSymbol(key[0]))
        {
          System.Text.UTF8Encoding unicodeEncoding = new System.Text.UTF8Encoding();

          byte[] b = unicodeEncoding.GetBytes(key);

          if (b[0] == 0xEF && b[1] == 0xBF && b[2] == 0xBD)
          {
            // The first character is the replacement character.
            // Replace symbol with a strling due to .NET
            key = "Model_" + key.Substring(1);
          }
        }
      }

      // Case-insensitive lookup is set on the server, misc and legacy drug managers on every call;
      // the GUI manager keeps its own setting.
      serverResource.IgnoreCase = true; //This is for backwards compatibility
      miscRes.IgnoreCase = true; //this is for backwards compatibility
      legacyDrug.IgnoreCase = true; //this is for backwards compatibility

      // The order decides which resource wins when a key exists in several: GUI, misc, legacy drug
      // under the DrugName_, DrugCategory_ and AdminType_ prefixes, legacy drug unprefixed, then
      // server strings.
      string value = guiResource.GetString(key, culture);

      if (value == null)
        value = miscRes.GetString(key, culture);

      if (value == null)
        value = legacyDrug.GetString("DrugName_" + key, culture);

      if (value == null)
        value = legacyDrug.GetString("DrugCategory_" + key, culture);

      if (value == null)
        value = legacyDrug.GetString("AdminType_" + key, culture);

      if (value == null)
        value = legacyDrug.GetString(key, culture);

      if (value == null)
        value = serverResource.GetString(key, culture);

      // A resource that merely echoes the key counts as untranslated, so the unified translator is
      // consulted then too, unless ignoreUnified is set.
      if (value == null || value == key)
      {
        if (!ignoreUnified)
        {
          // localData is one shared static instance, so its lookup language is set just before
          // each unified call.
          localData.LookupLanguage = culture;
          value = UnifiedTranslation.Translator.Translate(key, false, null, localData);
        }
      }

      // An empty or null result falls back to the key, so any non-null key yields a non-null
      // string.
      if (value == null || value == "")
      {
        value = key;
      }


      return value;
    }

    protected static void storeMissingTranslation( string key )
    {
    }

    public static string responseValueTranslate(string responseId, string value, CultureInfo lang = null)
    {
      if (lang == null)
      {
        lang = Thread.CurrentThread.CurrentUICulture;
      }

      // The same shared localData as gettextTranslateSpecific; a null lang means the thread's
      // current UI culture.
      localData.LookupLanguage = lang;
      return UnifiedTranslation.Translator.TranslateResponseValue(responseId, value, false, localData);
    }

    public static string responseMappingEnumTranslate(string responseId, string mappingEnum, CultureInfo lang = null)
    {
      if (lang == null)
      {
        lang = Thread.CurrentThread.CurrentUICulture;
      }
      localData.LookupLanguage = lang;
      return UnifiedTranslation.Translator.TranslateResponseMappingEnum(responseId, mappingEnum, false, localData);
    }

    public static string patientNameTranslate(string name)
    {
      return UnifiedTranslation.Translator.TranslatePatientName(name);
    }

    public static string patientNameByIdTranslate(string id)
    {
      return UnifiedTranslation.Translator.TranslatePatientNameById(id);
    }

    public static string patientShortDescriptionTranslate(string description)
    {
      // Server strings are tried first under the current UI culture; unified translation is used
      // only when none is found.
      string name = serverResource.GetString(description);

      if (name != null)
      {
        return name;
      }
      else
      {
        return UnifiedTranslation.Translator.TranslatePatientShortDescription(description);
      }
    }

    public static string patientGroupTranslate(string group)
    {
      string name = serverResource.GetString(group);

      if (name != null)
      {
        return name;
      }
      else
      {
        return UnifiedTranslation.Translator.TranslatePatientGroup(group);
      }
    }

    public static string patientIntroductionTranslate(string id)
    {
      return UnifiedTranslation.Translator.TranslatePatientIntroduction(id);
    }

    public static string patientGeneralLearningObjectivesTranslate( string id )
    {
      return UnifiedTranslation.Translator.TranslatePatientGeneralLearningObjectives( id );
    }

    public static string patientSpecificLearningObjectivesTranslate( string id )
    {
      return UnifiedTranslation.Translator.TranslatePatientSpecificLearningObjectives( id );
    }

    public static string drugAdminTypeTranslate(String drugRoute)
    {
      // Returns null when no entry exists for the prefixed key, unlike gettextTranslate, which
      // falls back to the key.
      return legacyDrug.GetString("AdminType_" + drugRoute);
    }

    public static string drugCategoryTranslate(String drugCategory)
    {
      return legacyDrug.GetString("DrugCategory_" + drugCategory);
    }

    public static System.Drawing.Image drugImageTranslate(string key)
    {

      string key2 = key;
      // Tries the key itself first, then its routeToImage name; null is returned when neither name
      // has an image.
      System.Drawing.Image image = (System.Drawing.Image)drugImageResource.GetObject(key2);


      if (image == null && routeToImage.ContainsKey(key))
      {
        image = (System.Drawing.Image)drugImageResource.GetObject(routeToImage[key]);
      }
      if (image == null)
      {
        storeMissingTranslation(key);
      }
      return image;
    }

    public static System.Drawing.Image guiImageTranslate(string key)
    {
      string key2 = key;
      System.Drawing.Image image = (System.Drawing.Image)guiImages.GetObject(key2);

      if (image == null && guiToImage.ContainsKey(key))
      {
        // E.g. "Venturi 40% mask" has no image of its own, so "MaskVenturi.Image" is loaded.
        key2 = guiToImage[key];
        image = (System.Drawing.Image)guiImages.GetObject(key2);
      }
	  if (image == null)
      {
        storeMissingTranslation(key);
      }
      return image;
    }

    public static string drugNameTranslate( string drugName )
    {
      // Ids with the "Zalrevel.Drug" prefix go to the unified drug service; other names go through
      // the general lookup.
      if ( drugName.StartsWith( "Zalrevel.Drug" ) )
      {
        return UnifiedTranslation.Translator.TranslateDrugName( drugName, false, null );
      }

      return gettextTranslate( drugName );
    }

    public static string drugStringTranslate( string drugString )
    {
      return UnifiedTranslation.Translator.TranslateDrug(drugString);
    }

    public static string serverStringTranslate(string name)
    {
      string s = serverResource.GetString(name);

      if (s == null)
      {
        storeMissingTranslation(name);
        s = name;
      }

      // A missing name is returned as itself; in both cases the literal backslash-n and
      // backslash-t sequences become a newline and a tab.
      return s.Replace("\\n", Environment.NewLine).Replace("\\t", "\t");
    }


    public static bool isAscii(String testString)
    {
      System.Text.Encoding ascii = System.Text.Encoding.ASCII;
      byte[] asciiString = ascii.GetBytes(testString);
      char[] convertedString = new char[ascii.GetCharCount(asciiString, 0, asciiString.Length)];
      ascii.GetChars(asciiString, 0, asciiString.Length, convertedString, 0);

      // Encoding.ASCII replaces each non-ASCII character with '?', so the round trip differs from
      // the input exactly when it holds such a character; "abc" gives true and "é" gives false.
      return new String(convertedString) == testString;
    }

    /// <summary>
    /// Mirrors the thread's UI culture after each registerLanguage call; it is "en" until a
    /// language is registered.
    /// </summary>
    public static CultureInfo SelectedCulture = new CultureInfo("en");
    static UnifiedTranslation.SessionTranslationData localData = new UnifiedTranslation.SessionTranslationData();
    protected static List<string> missingTranslations = null;

    public static string setCultureInfoFromStartArgs(string[] args, string registryLanguageSetting = "en")
    {
      string lang = "";
      foreach (string arg in args)
      {
        // The first argument beginning with "lang=", in any letter case, wins, e.g. "LANG=de"
        // yields "de"; an empty value still sets LanguageSetThroughCommandLine and then falls
        // through to the registry setting.
        if (arg.ToLower().StartsWith("lang="))
        {
          lang = arg.Substring("lang=".Length);
          LanguageSetThroughCommandLine = true;
          break;
        }
      }
      if (lang == "")
      {
        lang = registryLanguageSetting;
        if (registryLanguageSetting == null)
          lang = "en";
      }
      return registerLanguage(lang);
    }
    private static string lastRegisteredLanguage = "";

    public static string registerLanguage(string languageToUse)
    {

      try
      {
        if ((languageToUse == null) || (languageToUse == ""))
        {
          // Null or empty reuses the last registered language; before any registration that is
          // empty, which the switch maps to en-us.
          languageToUse = lastRegisteredLanguage;
        }
        languageToUse = languageToUse.ToLower();
        switch (languageToUse)
        {
          case "":
          case "us":
          case "en-us":
            languageToUse = "en-us";
            break;
          case "zh":
          case "zh-cn":
            languageToUse = "zh-CN";
            break;
          case "ja":
          case "ko":
          case "zu":
            // leaving this alone. The required language is different than the setting in your control panel.
            // The see config message is handled in the method:  QueryAboutChangingSystemLocale(System.Windows.Forms.Form parentForm = null)
            break;
        }
        // Stored before the CultureInfo is built, so a name that makes the constructor throw is
        // still what a later null or empty call reuses.
        lastRegisteredLanguage = languageToUse;
        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(languageToUse);

      }
      catch (Exception)
      {
        // CultureInfo.CurrentUICulture reads this same thread's UI culture, so on failure the
        // thread keeps the culture it already had.
        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture; // default back to current OS locale
      }

      if (DrugAliasLocation == null)
      {
        // Setting the drug alias location explicitly for databasehelper calls.
        // Note that we do not want to switch dynamically (as with locale)
        DrugAliasLocation = System.Threading.Thread.CurrentThread.CurrentUICulture;
      }

      // Refreshed on both paths, so Locale and SpecificLocale follow whatever culture the thread
      // ended up with.
      SelectedCulture = Thread.CurrentThread.CurrentUICulture;

      System.Console.WriteLine("Locale: " + Translator.Locale);

      // Returns the normalized request, e.g. "US" gives "en-us", even when the culture could not
      // be created.
      return languageToUse;
    }


    public static void SetDrugCulture(string appSetting, string registrySetting)
    {
      // "current" takes the registry setting, or SpecificLocale when that is empty or null;
      // "install" takes the installed OS UI culture; any other value is used as a culture name.
      string lang = appSetting;
      if (lang != null)
      {
        if (lang.ToLower() == "current")
        {
          lang = registrySetting;
          if (lang == "" || lang == null)
          {
            lang = SpecificLocale;
          }
          DrugAliasLocation = new CultureInfo(lang);
        }
        else if (lang.ToLower() == "install")
        {
          DrugAliasLocation = CultureInfo.InstalledUICulture;
        }
        else
        {
          DrugAliasLocation = new CultureInfo(lang);
        }
      }
      else
      {
        // Here lang is always null, so a null app setting gives the SpecificLocale culture.
        if (lang == "" || lang == null)
        {
          lang = SpecificLocale;
        }
        DrugAliasLocation = new CultureInfo(lang);
      }
    }

    public static void SapsCommonResourcesBridge_disableBridge()
    {
      IsBridgeEnabled = false;
    }

    public static void SapsCommonResourcesBridge_enableBridge()
    {
      IsBridgeEnabled = true;
    }

    public static bool translatePatientFile( string fileIn, string fileOut )
    {
      return SessionResources.Get( ).TranslatePatientFile( fileIn, fileOut );
    }

    [System.Runtime.InteropServices.DllImport( "kernel32.dll", EntryPoint = "GetSystemDefaultLangID" )]
    private static extern UInt16 KernelGetSystemDefaultLangID( );

    // Off Windows there is no kernel32; the installed UI culture gives the system LCID there.
    private static UInt16 GetSystemDefaultLangID( )
    {
      return Environment.OSVersion.Platform == PlatformID.Win32NT ? KernelGetSystemDefaultLangID( ) : (ushort)CultureInfo.InstalledUICulture.LCID;
    }

    static public string GetSystemLocale( )
    {
        // Maps the listed language IDs to zh, ja, ru or ko; every other ID, including all English
        // variants, gives "en".
        ushort langType = GetSystemDefaultLangID( );
        // eg 0x0409 en-US

        string sysLocale = "en" ;

        //http://www.microsoft.com/globaldev/reference/lcid-all.mspx

        switch ( langType )
        {
        case 0x0804:
        case 0x0404:
            sysLocale = "zh";
            break;
        case 0x0411:
            sysLocale = "ja";
            break;
        case 0x0419:
            sysLocale = "ru";
            break;
        case 0x0412:
            sysLocale = "ko";
            break;
        default:
            sysLocale = "en";
            break;
        }

      return sysLocale;
    }

    static public bool QueryAboutChangingSystemLocale( string gcLocale, System.Windows.Forms.Form parentForm = null )
    {
      ushort langType = GetSystemDefaultLangID();
      // eg 0x0409 en-US

      string sysLocale ;

        //http://www.microsoft.com/globaldev/reference/lcid-all.mspx

        switch ( langType )
        {
        case 0x0804:
        case 0x0404:
            sysLocale = "zh";
            break;
        case 0x0411:
            sysLocale = "ja";
            break;
        case 0x0419:
            sysLocale = "ru";
            break;
        case 0x0412:
            sysLocale = "ko";
            break;
        default:
            sysLocale = "en";
            break;
        }


        // registerLanguage runs before the comparison, so Locale below reflects gcLocale, and the
        // thread culture changes even when no dialog appears.
        registerLanguage( gcLocale );

        // Asks only when the chosen language is Russian, Japanese, Korean or Chinese and differs
        // from the system language; gcLocale "ja" on a system whose ID maps to "en" asks, while
        // "ja" on a Japanese system does not.
        if ( (sysLocale != Locale) && ( ( Locale == "ru" ) || ( Locale == "ja" ) || ( Locale == "ko" ) || ( Locale.StartsWith( "zh" ) ) )) 
        {
            if ( Locale != "zu" )  // placeholder for a test to know if the localization client version is installed.
            {
                MessageBoxWithCheckbox questionDlg = new MessageBoxWithCheckbox(parentForm, "QueryAboutChangingSystemLocale");
                questionDlg.@set( gettextTranslate( "QueryAboutChangingSystemLocaleTitle" ),
                                 gettextTranslate( "QueryAboutChangingSystemLocaleText" ),
                                 gettextTranslate( "QuitAndChangeLocale" ),
                                 gettextTranslate( "UseEnglishInstead" ),
                                 gettextTranslate( "RememberSettingTest"),
                                 System.Drawing.SystemIcons.Exclamation);

                // OK opens the Windows regional settings control panel and ends the process with
                // exit code 1; any other answer returns false, and the program continues in the
                // registered language.
                if ( questionDlg.showMeModal( ) == DialogResult.OK ) 
                {
				    System.Diagnostics.Process.Start( Environment.SystemDirectory + @"\control.exe", @"intl.cpl,,3" );
				    Environment.Exit(1);
				    return true;
			    }
            }
        }
        return false;
    }

    public static void ClearQueryAboutChangingSystemLocaleMessageSaved()
    {
        MessageBoxWithCheckbox.clearAllRegKeys();
    }

  }


}
