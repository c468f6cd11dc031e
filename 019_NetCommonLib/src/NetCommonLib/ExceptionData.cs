/*
 * Serializable record of an error or message: source, target site, text, stack trace, time,
 * priority, type, destination and parameters. Every constructor fills every field and stamps
 * mDateTime at construction. Fields a constructor is not given become empty strings. Without a
 * priority argument, the default constructor uses None and the other constructors use Fatal, and
 * every constructor except the full one sets the type to Exception.
 */
using System;

namespace NetCommonLib
{
    [Serializable]
	public class ExceptionData {

		public enum prio_enum {
			/// <summary>
			/// Info is pinned to 2, so the values run None=0, Info=2, Warning=3 up to Trace=9,
			/// and no member has the value 1; Debug, BugHigh and BugMedium follow after Trace.
			/// </summary>
			None, Info = 2, Warning, Error, High, Fatal, Exception, Assert, Trace, Debug, BugHigh, BugMedium
		};
		
		public enum type_enum {
			Exception, ClientWarning, DebugMessage
		};

		public String mSource;
		public String mTargetSite;
		public String mMessage;
		public String mStackTrace;
		/// <summary>
		/// Taken from DateTime.Now, so it is local time rather than UTC.
		/// </summary>
		public DateTime mDateTime;
		public prio_enum mPriority;
		public type_enum mType;
		public String mDestination;
		public String mParameters;

		public ExceptionData() {
			String lEmptyString = "";

			mSource = lEmptyString;
			mTargetSite = lEmptyString;
			mMessage = lEmptyString;
			mStackTrace = lEmptyString;
			mPriority = prio_enum.None;
			mType = type_enum.Exception;
			mDestination = lEmptyString;
			mParameters = lEmptyString;
			DateTime lDateTimeNow = System.DateTime.Now;
			mDateTime = lDateTimeNow;
		}

		/// <summary>
		/// Stores each argument exactly as given, including nulls; no defaults are substituted.
		/// </summary>
		public ExceptionData(String aMsg, String aSource, String aStackTrace, String aTargetSite, prio_enum aPrio, String aParameters, type_enum aType, String aDestination) {
			mMessage = aMsg;
			mSource = aSource;
			mStackTrace = aStackTrace;
			mTargetSite = aTargetSite;
			mPriority = aPrio;
			mType = aType;
			mDestination = aDestination;
			mParameters = aParameters;

			DateTime lDateTimeNow = System.DateTime.Now;
			mDateTime = lDateTimeNow;
		}

		/// <summary>
		/// Without an explicit priority, these constructors default to Fatal and
		/// Exception.
		/// </summary>
		public ExceptionData(String aMsg, String aSource, String aStackTrace, String aTargetSite) {
			mMessage = aMsg;
			mSource = aSource;
			mStackTrace = aStackTrace;
			mTargetSite = aTargetSite;
			mPriority = prio_enum.Fatal;
			mType = type_enum.Exception;
			String lEmptyString = "";
			mDestination = lEmptyString;
			mParameters = lEmptyString;

			DateTime lDateTimeNow = System.DateTime.Now;
			mDateTime = lDateTimeNow;
		}

		public ExceptionData(String aMsg) {
			String lEmptyString = "";

			mSource = lEmptyString;
			mTargetSite = lEmptyString;
			mMessage = aMsg;
			mStackTrace = lEmptyString;
			mPriority = prio_enum.Fatal;
			mType = type_enum.Exception;
			mDestination = lEmptyString;
			mParameters = lEmptyString;

			DateTime lDateTimeNow = System.DateTime.Now;
			mDateTime = lDateTimeNow;
		}

		public ExceptionData(Exception aException) {
			mSource = aException.Source;
			// TargetSite and StackTrace are null for an exception that was never thrown. The
			// target site falls back to an empty string, while the stack trace is copied as is.
			mTargetSite = aException.TargetSite != null ? aException.TargetSite.ToString() : "";
			mMessage = aException.Message;
			mStackTrace = aException.StackTrace;
			mPriority = prio_enum.Fatal;
			mType = type_enum.Exception;
			String lEmptyString = "";
			mDestination = lEmptyString;
			mParameters = lEmptyString;

			DateTime lDateTimeNow = System.DateTime.Now;
			mDateTime = lDateTimeNow;
		}
	}
}
