/*
 * Wizard step that shows an error: Message keeps the short text, while Details joins it with the
 * optional details, the log file path and the full exception text, each block separated by a blank
 * line.
 */
using System;
using System.Linq.Expressions;
using System.Threading;

namespace ObbeNor
{
	class ErrorViewModel : WizardStep
	{
		public ErrorViewModel(Exception ex, string message, string details)
		{
			this.message = message;
			this.details =
				message +
				(details != null ? ("\n\n" + details) : "") +
				string.Format("\n\nPlease see the log file for more details: '{0}'", Log.FilePath) +
				(ex != null ? ("\n\n" + ex.ToString()) : "");
		}

		public override string Title
		{
			get
			{
				return Localization.Translate("");
			}
		}

		string message;
		public string Message
		{
			get
			{
				return message;
			}
		}

		string details;
		public string Details
		{
			get
			{
				return details;
			}
		}

		public override void Start(CancellationToken token)
		{
			IsReadyForNext = true;
		}
	}
}
