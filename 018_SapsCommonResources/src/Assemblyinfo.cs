//===============================================================
// This class contains all the dynamically loaded information
// from the assemblies (taken from the assembly info).
// It offers easy access and a translation from enum values.
// See enum AssemblyInfoEnum for the available options.
//===============================================================

using System;
using System.IO;
using System.Reflection;

namespace SapsCommonResources
{
  /// <summary>
  /// Contains dynamically laoded elements from assembly info
  /// </summary>
  public enum AssemblyInfoEnum
  {
    ProgramName,            // Usually putleg.exe or mpe.exe
    Description,            // HT versus DUAL or RAW versus Express simbox version
    Copyright,              // The copyright information
    InternalName,           // Internal name
    Version,                // The version of installation (read: from file)
    BuildDate               // The date the installation was compiled on
  }

  /// <summary>
  /// This class offers easy access to information about the assembly as provided by the AssemblyInfo class.
  /// </summary>
  public static class AssemblyInfo
  {
    /// <summary>
    /// shows if we ihave been initialized so we do not throw exceptions
    /// about information not being available yet.
    /// </summary>
    private static bool initialized = false;
    
    /// <summary>
    /// This is the common value we use when data is not accessible
    /// </summary>
    private const string Unknown = "Unknown";
    
    /// <summary>
    /// The name of the program, such as putleg.exe, patmon2.exe, etc.
    /// </summary>
    private static string programName = Unknown;

    /// <summary>
    /// The description written into the assembly info (such as simbox or Patient Monitor)
    /// </summary>
    private static string description = Unknown;

    /// <summary>
    /// The copyright message written within the assembly info.
    /// </summary>
    private static string copyright = Unknown;

    /// <summary>
    /// The internal name written into the assembly info.
    /// </summary>
    private static string internalName = "saps";
    
    /// <summary>
    /// The version as read out from the file.
    /// </summary>
    private static string version = Unknown;

    /// <summary>
    /// The date the assembly was created.
    /// </summary>
    private static string buildDate = Unknown;


    /// <summary>
    /// Fetches information about the entire assembly info.
    /// </summary>
    /// <param name="info">The type of information</param>
    /// <returns>The value of the given type, or null if no value was found.</returns>
    public static string GetAssemblyInfo( AssemblyInfoEnum info )
    {
      if (!initialized)
        throw new ApplicationException("AssemblyInfo has not been initialized");
      switch (info)
      {
        case AssemblyInfoEnum.ProgramName:
          return programName;
        case AssemblyInfoEnum.Description:
          return description;
        case AssemblyInfoEnum.Copyright:
          return copyright;
        case AssemblyInfoEnum.InternalName:
          return internalName;
        case AssemblyInfoEnum.Version:
          return version;
        case AssemblyInfoEnum.BuildDate:
          return buildDate;
        default:
          throw new ApplicationException("Unable to get information about " + info.ToString());
      }          
    }

    /// <summary>
    /// This is called by a static initialization method to fill out information
    /// about the assembly.
    /// </summary>
    public static  void Initialize( )
    {  
      Assembly callingAssembly = System.Reflection.Assembly.GetCallingAssembly();

      // Read the Assembly Info
      foreach (object attribute in callingAssembly.GetCustomAttributes(true))
      {
        if (attribute is AssemblyTitleAttribute)
        {
          programName = (attribute as AssemblyTitleAttribute).Title;
        }
        else if (attribute is AssemblyDescriptionAttribute)
        {
          description = (attribute as AssemblyDescriptionAttribute).Description;
        }
        else if (attribute is AssemblyCopyrightAttribute)
        {
          copyright = (attribute as AssemblyCopyrightAttribute).Copyright;
        }
      }

      Version callingAssemblyVersion = callingAssembly.GetName().Version;
	  DateTime date = new DateTime(2000,1,1).Add(new TimeSpan( 
		TimeSpan.TicksPerDay * callingAssemblyVersion.Build +    // days since 1 January 2000
		TimeSpan.TicksPerSecond * 2 * callingAssemblyVersion.Revision)); 
      buildDate = date.ToShortDateString()+" "+date.ToShortTimeString();

      
      
      // Read the version info file that should be there as ver.txt.
      string assemblyPath = System.IO.Path.GetDirectoryName(callingAssembly.Location);
      string dotPath = assemblyPath+System.IO.Path.DirectorySeparatorChar+"ver.txt";
      if (File.Exists(dotPath))
      {
        using (System.IO.StreamReader reader = new System.IO.StreamReader(dotPath))
          version = reader.ReadLine();
      }
      else
      {
        version = callingAssemblyVersion.Major+"."+callingAssemblyVersion.Minor;
      }

      
      // ver.txt contains the proper version number (the one we set by hand)
      // and the assemblyinfo version contains something useless such as
      // 0.1.25.512

      initialized = true;
    }
  }
}
