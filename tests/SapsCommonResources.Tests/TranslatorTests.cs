using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SapsCommonResources;
using Xunit;

// Translator keeps its culture in statics and the thread UI culture: run the tests one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SapsCommonResources.Tests
{
  public class TranslatorTests
  {
    const string CombitubeKey = "The combitube is a double-lumen tube that may be inserted without the use of a l";

    [Fact]
    public void Lookups_go_through_the_resource_files_and_fall_back_to_the_neutral_texts()
    {
      CultureInfo german = new CultureInfo("de-DE");
      // A long server string is stored under its first 80 characters; upper case still finds it.
      Assert.StartsWith(CombitubeKey + "aryngoscope.", Translator.gettextTranslateSpecific(CombitubeKey.ToUpper(), german, true));
      // Drug names are found under their "DrugName_" entry; an unknown key comes back unchanged.
      Assert.Equal("Adenosine", Translator.gettextTranslateSpecific("Adenosine", german, true));
      Assert.Equal("No such key 42", Translator.gettextTranslateSpecific("No such key 42", german));
      Assert.Null(Translator.gettextTranslate(null));
      // A key ending in the physiological note is split and joined with a line break.
      Assert.Equal("Heart Rate\r\nNOTE: These settings are only valid for physiological patient cases.",
        Translator.gettextTranslateSpecific("Heart rateNOTE: These settings are only valid for physiological patient cases.", german, true));
      Assert.Equal("ORAL", Translator.drugAdminTypeTranslate("ORAL"));
      Assert.Null(Translator.drugAdminTypeTranslate("NO_ROUTE"));
      Assert.StartsWith(CombitubeKey, Translator.serverStringTranslate(CombitubeKey));
    }

    [Fact]
    public void Images_are_found_by_key_or_through_the_route_and_device_maps()
    {
      Assert.NotNull(Translator.drugImageTranslate("RouteOralButton"));
      Assert.NotNull(Translator.drugImageTranslate("ENDOTRACHEAL"));
      Assert.NotNull(Translator.guiImageTranslate("Venturi 40% mask"));
      Assert.Null(Translator.guiImageTranslate("No such device"));
    }

    [Fact]
    public void Language_comes_from_the_start_arguments_before_the_saved_setting()
    {
      Assert.Equal("de", Translator.setCultureInfoFromStartArgs(new[] { "-x", "LANG=de" }, "fr"));
      Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
      Assert.Equal("de", Translator.Locale);
      Assert.Equal("fr", Translator.setCultureInfoFromStartArgs(new[] { "-x" }, "fr"));
      Assert.Equal("en", Translator.setCultureInfoFromStartArgs(new string[0], null));
      Assert.Equal("en-us", Translator.registerLanguage("us"));
      Assert.Equal("zh-CN", Translator.registerLanguage("ZH"));
      Assert.Equal("zh-CN", Translator.SpecificLocale);
      Translator.SetDrugCulture("current", "");
      Assert.Equal("zh-CN", Translator.DrugAliasLocation.Name);
      Translator.SetDrugCulture("current", "nb-NO");
      Assert.Equal("nb-NO", Translator.DrugAliasLocation.Name);
      Translator.registerLanguage("en");
    }

    [Fact]
    public void System_locale_question_is_asked_once_and_the_remembered_answer_is_used()
    {
      Translator.ClearQueryAboutChangingSystemLocaleMessageSaved();
      int shown = 0;
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
      timer.Tick += delegate
      {
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxWithCheckbox");
        if (box == null)
          return;
        shown++;
        box.Controls.OfType<CheckBox>().Single().Checked = true;
        // The second button is "UseEnglishInstead"; the first would quit to the regional settings.
        box.Controls.OfType<Button>().Single(b => b.Text == Translator.gettextTranslate("UseEnglishInstead")).PerformClick();
      };
      timer.Start();
      try
      {
        // The test machine's system locale is not Japanese, so the question comes up.
        Assert.False(Translator.QueryAboutChangingSystemLocale("ja"));
        Assert.Equal(1, shown);
        Assert.Equal("ja", Translator.Locale);
        // The answer was remembered: no dialog this time.
        Assert.False(Translator.QueryAboutChangingSystemLocale("ja"));
        Assert.Equal(1, shown);
        // English needs no question.
        Translator.ClearQueryAboutChangingSystemLocaleMessageSaved();
        Assert.False(Translator.QueryAboutChangingSystemLocale("en"));
        Assert.Equal(1, shown);
      }
      finally
      {
        timer.Dispose();
        Translator.ClearQueryAboutChangingSystemLocaleMessageSaved();
        Translator.registerLanguage("en");
      }
    }

    [Fact]
    public void AssemblyInfo_reads_the_calling_program_attributes()
    {
      AssemblyInfo.Initialize();
      Assert.Equal("SapsCommonResources.Tests", AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName));
      Assert.Equal("1.0", AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.Version));
      Assert.Equal(new DateTime(2000, 1, 1).ToShortDateString() + " " + new DateTime(2000, 1, 1).ToShortTimeString(),
        AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.BuildDate));
    }
  }
}
