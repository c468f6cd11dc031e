using System.Drawing;

namespace SapsCommonResources
{
  /// <summary>
  /// Colours shared by the suite's WinForms dialogs (e.g. the License Manager's background).
  /// </summary>
  public static class CommonStyles
  {
    public static readonly Color SAPSBlack = Color.Black;
  }
}
