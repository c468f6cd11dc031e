/*
 * Collects messages in a singly linked chain where null stands for success, so callers pass the
 * chain by ref and append strings, other chains or exception chains to it. message joins the texts
 * in order with '; '.
 */
using System;
using System.Text;

namespace Simbox.Client
{
    /// <summary>
    /// A chain of messages. A null Error means no message, so "ok" is the same as null.
    /// </summary>
    sealed class Error
    {
        string text;
        Error next;

        Error(string text)
        {
            this.text = text;
        }

        public static bool ok(Error e)
        {
            return e == null;
        }

        public static void append(ref Error e, string s)
        {
            // Null text adds nothing, so appending null never turns ok into an error.
            if (s == null)
                return;
            var item = new Error(s);
            if (e == null)
            {
                e = item;
                return;
            }
            var last = e;
            while (last.next != null)
                last = last.next;
            last.next = item;
        }

        public static void append(ref Error e, Error other)
        {
            // Copies the texts into new nodes, so other's chain is never linked into e.
            for (var o = other; o != null; o = o.next)
                append(ref e, o.text);
        }

        public static void append(ref Error e, Exception ex)
        {
            // Outer exception first, e.g. message() gives 'IOException: a; ArgumentException: b'
            // for an exception wrapping another.
            for (var x = ex; x != null; x = x.InnerException)
                append(ref e, x.GetType().Name + ": " + x.Message);
        }

        public static string message(Error e)
        {
            var sb = new StringBuilder();
            for (var o = e; o != null; o = o.next)
            {
                if (sb.Length > 0)
                    sb.Append("; ");
                sb.Append(o.text);
            }
            return sb.ToString();
        }
    }
}
