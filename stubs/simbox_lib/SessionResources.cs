// Stand-in for simbox_lib.SessionResources, an outside library of the simulator software that is not
// in this repo. Written from its one caller, SapsCommonResources.Translator.translatePatientFile:
// Get() hands out the single instance and TranslatePatientFile writes the patient file fileIn to
// fileOut. No translation tables come with this stand-in, so the texts are written unchanged.
using System;
using System.IO;

namespace simbox_lib
{
  public class SessionResources
  {
    private static SessionResources instance;

    public static SessionResources Get( )
    {
      if ( instance == null )
      {
        instance = new SessionResources( );
      }
      return instance;
    }

    /// <summary>
    /// False when fileIn is missing or fileOut cannot be written.
    /// </summary>
    public bool TranslatePatientFile( string fileIn, string fileOut )
    {
      if ( !File.Exists( fileIn ) )
      {
        return false;
      }
      try
      {
        File.WriteAllText( fileOut, File.ReadAllText( fileIn ) );
        return true;
      }
      catch ( IOException )
      {
        return false;
      }
      catch ( UnauthorizedAccessException )
      {
        return false;
      }
    }
  }
}
