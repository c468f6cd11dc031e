using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;


namespace SimBMUpdate.My
{
    internal sealed partial class MyProject
    {
        [global::Microsoft.VisualBasic.MyGroupCollection("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
        internal sealed class MyWebServices
        {
            public override bool Equals(object o)
            {
                return base.Equals(RuntimeHelpers.GetObjectValue(o));
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            internal new Type GetType()
            {
                return typeof(MyWebServices);
            }

            public override string ToString()
            {
                return base.ToString();
            }

            [DebuggerHidden()]
            private static T Create__Instance__<T>(T instance) where T : new()
            {
                if (instance is null)
                {
                    return new T();
                }

                return instance;
            }

            [DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance)
            {
                instance = default;
            }

            [DebuggerHidden()]
            public MyWebServices() : base()
            {
            }
        }
    }
}
