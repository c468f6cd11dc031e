/**
 * @file NetDataLib class to allow logging of pre-ClientWarningManager-init data
 * */
using System;
using System.Diagnostics;
using NetDataLib;

namespace NetDataLib
{
  /// <summary>
  /// Pre-init log (not for release!)
  /// </summary>
  public class Log
  {
    /// <summary>
    /// The Pre-init log point of reference
    /// </summary>
    private static Stopwatch watch = Stopwatch.StartNew();

    /// <summary>
    /// Order gives Error 0, Warning 1, Info 2; only the name is logged.
    /// </summary>
    private enum LogLevel {Error, Warning, Info}; //!< Logging levels across the system
    /// <summary>
    /// Log on level Info
    /// </summary>
    /// <param name="txt">Text to log</param>
    public static void Info(string txt)
    {
      WriteRaw(LogLevel.Info, txt);
    }

    /// <summary>
    /// Log on level Error
    /// </summary>
    /// <param name="txt">Text to log</param>
    public static void Error(string txt)
    {
      WriteRaw(LogLevel.Error, txt);
    }

    /// <summary>
    /// Combined logging method
    /// </summary>
    /// <param name="level">Severity of this logging event</param>
    /// <param name="txt">The actual logging message</param>
    private static void WriteRaw(LogLevel level, string txt)
    {
      // Milliseconds since this class was first used, so lines can be ordered during startup
      // before other logging exists.
      string txt2 = String.Format("Startup.Log [{0} {1}] {2}", watch.ElapsedMilliseconds, level.ToString(), txt);
      // Every overload ends here, so all entries go to the local log with the "Startup.Log"
      // prefix.
      ClientWarningManager.get().addDataToLocalLog(txt2);
    }

    /// <summary>
    /// Log on level Info
    /// </summary>
    /// <param name="format">Formatting details for the Log text</param>
    /// <param name="arg">A formatting parameter of the message</param>
    public static void Info(string format, object arg)
    {
      WriteRaw(LogLevel.Info, String.Format(format, arg));
    }

    /// <summary>
    /// Log on level Info
    /// </summary>
    /// <param name="format">Formatting details for the Log text</param>
    /// <param name="arg">A formatting parameter of the message</param>
    /// <param name="arg2">A formatting parameter of the message</param>
    public static void Info(string format, object arg, object arg2)
    {
      WriteRaw(LogLevel.Info, String.Format(format, arg, arg2));
    }

    /// <summary>
    /// Log on level Info
    /// </summary>
    /// <param name="format">Formatting details for the Log text</param>
    /// <param name="arg">A formatting parameter of the message</param>
    /// <param name="arg2">A formatting parameter of the message</param>
    /// <param name="arg3">A formatting parameter of the message</param>
    public static void Info(string format, object arg, object arg2, object arg3)
    {
      WriteRaw(LogLevel.Info, String.Format(format, arg, arg2, arg3));
    }

    /// <summary>
    /// Log on level Info
    /// </summary>
    /// <param name="format">Formatting details for the Log text</param>
    /// <param name="arg">A formatting parameter of the message</param>
    /// <param name="arg2">A formatting parameter of the message</param>
    /// <param name="arg3">A formatting parameter of the message</param>
    /// <param name="arg4">A formatting parameter of the message</param>
    public static void Info(string format, object arg, object arg2, object arg3, object arg4)
    {
      WriteRaw(LogLevel.Info, String.Format(format, arg, arg2, arg3, arg4));
    }

    /// <summary>
    /// Log on level Warning
    /// </summary>
    /// <param name="format">Formatting details for the Log text</param>
    /// <param name="arg">A formatting parameter of the message</param>
    public static void Warning(string format, string arg)
    {
      // Formatting with a format that needs more arguments than given throws FormatException to
      // the caller.
      WriteRaw(LogLevel.Warning, String.Format(format, arg));
    }
    /// <summary>
    /// Log exception on level Error
    /// </summary>
    /// <param name="ex">The inherited exception</param>
    /// <param name="txt">Descriptive text to go with the thrown exception</param>
    public static void Error(Exception ex, string txt)
    {
      // The exception text comes first, then the caller's text on a new line.
      WriteRaw(LogLevel.Error, ex.ToString() + Environment.NewLine + txt);
    }

    /// <summary>
    /// Log on level Error
    /// </summary>
    /// <param name="format">Formatting details for the Log text</param>
    /// <param name="arg">A formatting parameter of the message</param>
    public static void Error(string format, string arg)
    {
      WriteRaw(LogLevel.Error, String.Format(format, arg));
    }

    /// <summary>
    /// Log on level Warning
    /// </summary>
    /// <param name="txt">Text to log</param>
    public static void Warning(string txt)
    {
      WriteRaw(LogLevel.Warning, txt);
    }
  }
}
