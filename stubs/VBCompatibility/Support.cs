// Stands in for Microsoft.VisualBasic.Compatibility.VB6.Support (Microsoft.VisualBasic.Compatibility.dll, which Mono
// does not ship): only the members 007_SimBMUpdate calls.
using System;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
    public sealed class Support
    {
        private Support()
        {
        }

        /// <summary>
        /// A copy of the array with the same bounds and element type (shallow: elements are copied, not cloned);
        /// null stays null.
        /// </summary>
        public static Array CopyArray(Array SourceArray)
        {
            if (SourceArray == null)
                return null;
            return (Array)SourceArray.Clone();
        }
    }
}
