using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ManikinUpdateClient.Tests
{
    /// <summary>
    /// Runs the window's messages on the test's thread until a condition holds, answering every message box
    /// (from any thread) with its default button and keeping its text.
    /// </summary>
    static class Ui
    {
        public static readonly List<string> Messages = new List<string>();

        public static bool PumpUntil(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                CloseMessageBoxes();
                Thread.Sleep(50);
            }
            return condition();
        }

        public static void CloseMessageBoxes()
        {
            List<Form> forms;
            try
            {
                forms = Application.OpenForms.Cast<Form>().ToList();
            }
            catch (InvalidOperationException)
            {
                // the list changed on another thread; the next call sees it
                return;
            }
            foreach (Form form in forms)
            {
                if (form.GetType().Name != "MessageBoxForm" || form.Tag as string == "closing")
                {
                    continue;
                }
                form.Tag = "closing";
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                lock (Messages)
                {
                    Messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
                }
                form.BeginInvoke(new Action(form.Close));
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
