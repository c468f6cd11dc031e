using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SimBMUpdate.My.Resources
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode, HideModuleName, StandardModule]
    internal sealed class Resources
    {
        private static ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(Resources.resourceMan, null))
                {
                    ResourceManager resourceManager = new ResourceManager("SimBMUpdate.Resources", typeof(Resources).Assembly);
                    Resources.resourceMan = resourceManager;
                }
                return Resources.resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return Resources.resourceCulture;
            }
            set
            {
                Resources.resourceCulture = value;
            }
        }

        internal static string str101
        {
            get
            {
                return Resources.ResourceManager.GetString("str101", Resources.resourceCulture);
            }
        }

        internal static string str102
        {
            get
            {
                return Resources.ResourceManager.GetString("str102", Resources.resourceCulture);
            }
        }

        internal static string str103
        {
            get
            {
                return Resources.ResourceManager.GetString("str103", Resources.resourceCulture);
            }
        }

        internal static string str104
        {
            get
            {
                return Resources.ResourceManager.GetString("str104", Resources.resourceCulture);
            }
        }

        internal static string str105
        {
            get
            {
                return Resources.ResourceManager.GetString("str105", Resources.resourceCulture);
            }
        }

        internal static string str106
        {
            get
            {
                return Resources.ResourceManager.GetString("str106", Resources.resourceCulture);
            }
        }

        internal static string str107
        {
            get
            {
                return Resources.ResourceManager.GetString("str107", Resources.resourceCulture);
            }
        }

        internal static string str108
        {
            get
            {
                return Resources.ResourceManager.GetString("str108", Resources.resourceCulture);
            }
        }

        internal static string str109
        {
            get
            {
                return Resources.ResourceManager.GetString("str109", Resources.resourceCulture);
            }
        }

        internal static string str110
        {
            get
            {
                return Resources.ResourceManager.GetString("str110", Resources.resourceCulture);
            }
        }

        internal static string str111
        {
            get
            {
                return Resources.ResourceManager.GetString("str111", Resources.resourceCulture);
            }
        }

        internal static string str112
        {
            get
            {
                return Resources.ResourceManager.GetString("str112", Resources.resourceCulture);
            }
        }

        internal static string str113
        {
            get
            {
                return Resources.ResourceManager.GetString("str113", Resources.resourceCulture);
            }
        }

        internal static string str114
        {
            get
            {
                return Resources.ResourceManager.GetString("str114", Resources.resourceCulture);
            }
        }

        internal static string str115
        {
            get
            {
                return Resources.ResourceManager.GetString("str115", Resources.resourceCulture);
            }
        }

        internal static string str200
        {
            get
            {
                return Resources.ResourceManager.GetString("str200", Resources.resourceCulture);
            }
        }

        internal static string str201
        {
            get
            {
                return Resources.ResourceManager.GetString("str201", Resources.resourceCulture);
            }
        }

        internal static string str202
        {
            get
            {
                return Resources.ResourceManager.GetString("str202", Resources.resourceCulture);
            }
        }

        internal static string str203
        {
            get
            {
                return Resources.ResourceManager.GetString("str203", Resources.resourceCulture);
            }
        }

        internal static string str204
        {
            get
            {
                return Resources.ResourceManager.GetString("str204", Resources.resourceCulture);
            }
        }

        internal static string str205
        {
            get
            {
                return Resources.ResourceManager.GetString("str205", Resources.resourceCulture);
            }
        }

        internal static string str206
        {
            get
            {
                return Resources.ResourceManager.GetString("str206", Resources.resourceCulture);
            }
        }

        internal static string str207
        {
            get
            {
                return Resources.ResourceManager.GetString("str207", Resources.resourceCulture);
            }
        }

        internal static string str208
        {
            get
            {
                return Resources.ResourceManager.GetString("str208", Resources.resourceCulture);
            }
        }

        internal static string str209
        {
            get
            {
                return Resources.ResourceManager.GetString("str209", Resources.resourceCulture);
            }
        }

        internal static string str210
        {
            get
            {
                return Resources.ResourceManager.GetString("str210", Resources.resourceCulture);
            }
        }

        internal static string str211
        {
            get
            {
                return Resources.ResourceManager.GetString("str211", Resources.resourceCulture);
            }
        }

        internal static string str212
        {
            get
            {
                return Resources.ResourceManager.GetString("str212", Resources.resourceCulture);
            }
        }

        internal static string str213
        {
            get
            {
                return Resources.ResourceManager.GetString("str213", Resources.resourceCulture);
            }
        }

        internal static string str214
        {
            get
            {
                return Resources.ResourceManager.GetString("str214", Resources.resourceCulture);
            }
        }

        internal static string str215
        {
            get
            {
                return Resources.ResourceManager.GetString("str215", Resources.resourceCulture);
            }
        }

        internal static string str216
        {
            get
            {
                return Resources.ResourceManager.GetString("str216", Resources.resourceCulture);
            }
        }

        internal static string str217
        {
            get
            {
                return Resources.ResourceManager.GetString("str217", Resources.resourceCulture);
            }
        }

        internal static string str218
        {
            get
            {
                return Resources.ResourceManager.GetString("str218", Resources.resourceCulture);
            }
        }

        internal static string str219
        {
            get
            {
                return Resources.ResourceManager.GetString("str219", Resources.resourceCulture);
            }
        }

        internal static string str220
        {
            get
            {
                return Resources.ResourceManager.GetString("str220", Resources.resourceCulture);
            }
        }

        internal static string str221
        {
            get
            {
                return Resources.ResourceManager.GetString("str221", Resources.resourceCulture);
            }
        }

        internal static string str222
        {
            get
            {
                return Resources.ResourceManager.GetString("str222", Resources.resourceCulture);
            }
        }

        internal static string str223
        {
            get
            {
                return Resources.ResourceManager.GetString("str223", Resources.resourceCulture);
            }
        }

        internal static string str224
        {
            get
            {
                return Resources.ResourceManager.GetString("str224", Resources.resourceCulture);
            }
        }

        internal static string str225
        {
            get
            {
                return Resources.ResourceManager.GetString("str225", Resources.resourceCulture);
            }
        }

        internal static string str226
        {
            get
            {
                return Resources.ResourceManager.GetString("str226", Resources.resourceCulture);
            }
        }

        internal static string str227
        {
            get
            {
                return Resources.ResourceManager.GetString("str227", Resources.resourceCulture);
            }
        }

        internal static string str228
        {
            get
            {
                return Resources.ResourceManager.GetString("str228", Resources.resourceCulture);
            }
        }

        internal static string str229
        {
            get
            {
                return Resources.ResourceManager.GetString("str229", Resources.resourceCulture);
            }
        }

        internal static string str230
        {
            get
            {
                return Resources.ResourceManager.GetString("str230", Resources.resourceCulture);
            }
        }

        internal static string str231
        {
            get
            {
                return Resources.ResourceManager.GetString("str231", Resources.resourceCulture);
            }
        }

        internal static string str232
        {
            get
            {
                return Resources.ResourceManager.GetString("str232", Resources.resourceCulture);
            }
        }

        internal static string str233
        {
            get
            {
                return Resources.ResourceManager.GetString("str233", Resources.resourceCulture);
            }
        }

        internal static string str234
        {
            get
            {
                return Resources.ResourceManager.GetString("str234", Resources.resourceCulture);
            }
        }

        internal static string str235
        {
            get
            {
                return Resources.ResourceManager.GetString("str235", Resources.resourceCulture);
            }
        }

        internal static string str236
        {
            get
            {
                return Resources.ResourceManager.GetString("str236", Resources.resourceCulture);
            }
        }

        internal static string str237
        {
            get
            {
                return Resources.ResourceManager.GetString("str237", Resources.resourceCulture);
            }
        }

        internal static string str238
        {
            get
            {
                return Resources.ResourceManager.GetString("str238", Resources.resourceCulture);
            }
        }

        internal static string str239
        {
            get
            {
                return Resources.ResourceManager.GetString("str239", Resources.resourceCulture);
            }
        }

        internal static string str240
        {
            get
            {
                return Resources.ResourceManager.GetString("str240", Resources.resourceCulture);
            }
        }

        internal static string str241
        {
            get
            {
                return Resources.ResourceManager.GetString("str241", Resources.resourceCulture);
            }
        }

        internal static string str242
        {
            get
            {
                return Resources.ResourceManager.GetString("str242", Resources.resourceCulture);
            }
        }

        internal static string str243
        {
            get
            {
                return Resources.ResourceManager.GetString("str243", Resources.resourceCulture);
            }
        }

        internal static string str244
        {
            get
            {
                return Resources.ResourceManager.GetString("str244", Resources.resourceCulture);
            }
        }

        internal static string str245
        {
            get
            {
                return Resources.ResourceManager.GetString("str245", Resources.resourceCulture);
            }
        }

        internal static string str246
        {
            get
            {
                return Resources.ResourceManager.GetString("str246", Resources.resourceCulture);
            }
        }

        internal static string str247
        {
            get
            {
                return Resources.ResourceManager.GetString("str247", Resources.resourceCulture);
            }
        }

        internal static string str248
        {
            get
            {
                return Resources.ResourceManager.GetString("str248", Resources.resourceCulture);
            }
        }

        internal static string str249
        {
            get
            {
                return Resources.ResourceManager.GetString("str249", Resources.resourceCulture);
            }
        }

        internal static string str250
        {
            get
            {
                return Resources.ResourceManager.GetString("str250", Resources.resourceCulture);
            }
        }

        internal static string str251
        {
            get
            {
                return Resources.ResourceManager.GetString("str251", Resources.resourceCulture);
            }
        }

        internal static string str252
        {
            get
            {
                return Resources.ResourceManager.GetString("str252", Resources.resourceCulture);
            }
        }

        internal static string str253
        {
            get
            {
                return Resources.ResourceManager.GetString("str253", Resources.resourceCulture);
            }
        }

        internal static string str254
        {
            get
            {
                return Resources.ResourceManager.GetString("str254", Resources.resourceCulture);
            }
        }

        internal static string str255
        {
            get
            {
                return Resources.ResourceManager.GetString("str255", Resources.resourceCulture);
            }
        }

        internal static string str256
        {
            get
            {
                return Resources.ResourceManager.GetString("str256", Resources.resourceCulture);
            }
        }

        internal static string str257
        {
            get
            {
                return Resources.ResourceManager.GetString("str257", Resources.resourceCulture);
            }
        }
    }
}
