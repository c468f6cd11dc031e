/*
 * Static log sink that forwards text to delegates registered through RegisterLogWriteCallback.
 * Writing before any registration throws an ApplicationException. WriteException prints the
 * message, then the exception and each inner exception as separate lines.
 */
using Simbox;
using System;

namespace Simbox.Client
{
    sealed class Log
    {
        /// <summary>
        /// Static, so every registered callback receives every line written anywhere in the
        /// process.
        /// </summary>
        static event SimboxManager.LogWriteCallback callback;

        public static void RegisterLogWriteCallback(SimboxManager.LogWriteCallback callback)
        {
            // Adds a new delegate on each call, so registering the same callback twice makes each
            // line arrive twice.
            Log.callback += callback.Invoke;
        }

        static void Write(string s)
        {
            if (callback == null) // If you hit this exception then you haven't called RegisterLogWriteCallback()
                throw new ApplicationException("Log.RegisterLogWriteCallback() was not called before the log was written to");
            callback(s);
        }

        /// <summary>
        /// Appends "\n" to the text, so callbacks receive complete lines.
        /// </summary>
        public static void WriteLine(string s)
        {
            Write(s + "\n");
        }

        public static void WriteException(Exception ex)
        {
            WriteException(ex, null);
        }

        /// <summary>
        /// A null message still writes the prefix line with nothing after it; a null exception
        /// writes one notice line and stops.
        /// </summary>
        public static void WriteException(Exception ex, string message)
        {
            WriteLine("Log.WriteException: " + message);
            if (ex == null)
            {
                WriteLine("Log.WriteException called with empty exception");
                return;
            }

            WriteLine("Exception: " + ex.Message);
            WriteLine("Type: " + ex.GetType().ToString());
            WriteLine("Stacktrace: " + ex.StackTrace);

            // Go to most inner exception
            while ((ex = ex.InnerException) != null)
            {
                // Each level of the inner-exception chain gets its own three lines, from the
                // outermost down to the innermost.
                WriteLine("Inner Exception: " + ex.Message);
                WriteLine("Type: " + ex.GetType());
                WriteLine("Stacktrace: " + ex.StackTrace);
            }
        }
    }
}
