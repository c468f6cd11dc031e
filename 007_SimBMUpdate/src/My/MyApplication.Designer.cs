using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;


namespace SimBMUpdate.My
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal class MyApplication : ConsoleApplicationBase
    {
    }
}
