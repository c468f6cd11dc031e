/*
 * Closing wizard step that shows a final message and is ready to finish at once. It offers
 * commands that open the log file or its folder through Process.Start with the shell's default
 * handler.
 */
using System.Threading;
using System.Windows.Input;
using System.IO;

namespace ObbeNor
{
	class FinalViewModel : WizardStep
	{
		public FinalViewModel(string message)
		{
			this.message = message;
		}

		public override string Title
		{
			get
			{
				return Localization.Translate("Finished");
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

		public override void Start(CancellationToken token)
		{
			IsReadyForNext = true;
		}

		public string LogFileName
		{
			get
			{
				return Path.GetFileName(Log.FilePath);
			}
		}

		private void OpenLogFile()
		{
			System.Diagnostics.Process.Start(Log.FilePath);
		}

		/// <summary>
		/// A new command object is built every time this property is read.
		/// </summary>
		public ICommand OpenLogFileCommand
		{
			get
			{
				return new DelegateCommand(
					o => { OpenLogFile(); },
					null );
			}
		}

		private void OpenLogFolder()
		{
			System.Diagnostics.Process.Start(Path.GetDirectoryName(Log.FilePath));
		}

		public ICommand OpenLogFolderCommand
		{
			get
			{
				return new DelegateCommand(
					o => { OpenLogFolder(); },
					null );
			}
		}
	}
}
