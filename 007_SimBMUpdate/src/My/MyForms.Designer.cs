using System;
using System.Diagnostics;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;


namespace SimBMUpdate.My
{
    internal sealed partial class MyProject
    {
        [global::Microsoft.VisualBasic.MyGroupCollection("System.Windows.Forms.Form", "Create__Instance__", "Dispose__Instance__", "My.MyProject.Forms")]
        [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
        internal sealed class MyForms
        {
            public frmMain m_frmMain;
            public frmSimManOptions m_frmSimManOptions;
            [global::System.ThreadStatic]
            private static Hashtable m_FormBeingCreated;

            public frmMain frmMain
            {
                [DebuggerHidden()]
                get
                {
                    m_frmMain = Create__Instance__(m_frmMain);
                    return m_frmMain;
                }
                [DebuggerHidden()]
                set
                {
                    if (value == m_frmMain)
                    {
                        return;
                    }
                    if (value is null)
                    {
                        Dispose__Instance__(ref m_frmMain);
                        return;
                    }
                    throw new ArgumentException("Property can only be set to Nothing");
                }
            }

            public frmSimManOptions frmSimManOptions
            {
                [DebuggerHidden()]
                get
                {
                    m_frmSimManOptions = Create__Instance__(m_frmSimManOptions);
                    return m_frmSimManOptions;
                }
                [DebuggerHidden()]
                set
                {
                    if (value == m_frmSimManOptions)
                    {
                        return;
                    }
                    if (value is null)
                    {
                        Dispose__Instance__(ref m_frmSimManOptions);
                        return;
                    }
                    throw new ArgumentException("Property can only be set to Nothing");
                }
            }

            [DebuggerHidden()]
            private static T Create__Instance__<T>(T instance) where T : global::System.Windows.Forms.Form, new()
            {
                if (instance is null || instance.IsDisposed)
                {
                    if (m_FormBeingCreated != null)
                    {
                        if (m_FormBeingCreated.ContainsKey(typeof(T)))
                        {
                            throw new InvalidOperationException(Utils.GetResourceString("WinForms_RecursiveFormCreate"));
                        }
                    } else
                    {
                        m_FormBeingCreated = new Hashtable();
                    }

                    m_FormBeingCreated.Add(typeof(T), null);
                    try
                    {
                        return new T();
                    }
                    catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException != null)
                    {
                        string resourceString = Utils.GetResourceString("WinForms_SeeInnerException", ex.InnerException.Message);
                        throw new InvalidOperationException(resourceString, ex.InnerException);
                    }
                    finally
                    {
                        m_FormBeingCreated.Remove(typeof(T));
                    }
                }

                return instance;
            }

            [DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance) where T : global::System.Windows.Forms.Form
            {
                instance.Dispose();
                instance = null;
            }

            [DebuggerHidden()]
            public MyForms() : base()
            {
            }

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
                return typeof(MyForms);
            }

            public override string ToString()
            {
                return base.ToString();
            }
        }
    }
}
