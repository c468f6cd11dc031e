/*
 * Offers a SimPad link box image when none is installed. It either downloads the first matching
 * release listed in an online updates JSON, or copies an image file found on a removable drive.
 * The constructor either starts the online lookup on a thread-pool thread or, in USB-only mode,
 * marks the download as failed. A one-second timer then rescans removable drives whenever
 * IsDownloadFailed is true. Downloads are held as info/downloader pairs in _downloaders, which the
 * progress and completion handlers read under a lock. Both routes put the file in an Updates
 * folder under common application data and report the outcome through the close action.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Threading;
using System.Windows.Threading;

namespace ObbeNor.SimPad
{
	public class SimPadMissingImageViewmodel : NotifyPropertyChangedBase
	{
		#region Private

		/// <summary>
		/// Holds at most one path: the highest-versioned USB image from the last scan, which
		/// CopyUSBImages copies.
		/// </summary>
		List<string> _usbImagesFound = new List<string>();

		private bool _usbOnly;
		private bool _isPlusPlatform;
		private bool _isDownloading;
		private bool _isDownloadFailed;
		private int _downloadProgressMB;
		private long _downloadSize;
		/// <summary>
		/// Shown until the first progress event replaces it.
		/// </summary>
		private int _downloadSizeMB = 100;
		private bool _foundUSBImage;
		private SimPadUpdatesData _availableUpdates;
		private Version _bestUSBVersion = new Version();

		private Action<bool> _closeAction;

		private System.Timers.Timer _tickTimer;
		/// <summary>
		/// Each pair links the resume info, which the progress handler refreshes, with the
		/// downloader writing that file; StopDownload empties the list.
		/// </summary>
		private List<ClassTuple<Updater.DownloadInfo, Updater.Downloader>> _downloaders = new List<ClassTuple<Updater.DownloadInfo, Updater.Downloader>>();
		#endregion

		#region Props

		/// <summary>
		/// Raising NotUSBCheckOnly too keeps bindings to the inverse flag in step.
		/// </summary>
		public bool USBCheckOnly
		{
			get
			{
				return _usbOnly;
			}
			set
			{
				_usbOnly = value;
				NotifyPropertyChanged(() => USBCheckOnly);
				NotifyPropertyChanged(() => NotUSBCheckOnly);
			}
		}

		public bool NotUSBCheckOnly => !_usbOnly;

		public bool IsPlusDevice => _isPlusPlatform;

		public bool IsClassicDevice => !_isPlusPlatform;

		public bool IsDownloading
		{
			get
			{
				return _isDownloading;
			}
			set
			{
				_isDownloading = value;
				NotifyPropertyChanged(() => IsDownloading);
			}
		}

		public bool IsDownloadFailed
		{
			get
			{
				return _isDownloadFailed;
			}
			set
			{
				_isDownloadFailed = value;
				NotifyPropertyChanged(() => IsDownloadFailed);
			}
		}
		public int DownloadProgressMB
		{
			get { return _downloadProgressMB; }
			set
			{
				_downloadProgressMB = value;
				NotifyPropertyChanged(() => DownloadProgressMB);
			}
		}
		public int DownloadSizeMB
		{
			get { return _downloadSizeMB; }
			set
			{
				_downloadSizeMB = value;
				NotifyPropertyChanged(() => DownloadSizeMB);
			}
		}

		/// <summary>
		/// A new always-enabled command is built on each read; the other two commands follow the
		/// same pattern.
		/// </summary>
		public ICommand LookForUpdatesCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					OnLookForUpdates();
				},
				(o) =>
				{
					return true;
				}
				);
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					OnCancel();
				},
				(o) =>
				{
					return true;
				}
				);
			}
		}

		public bool FoundUSBImage
		{
			get
			{
				return _foundUSBImage;
			}
			set
			{
				_foundUSBImage = value;
				NotifyPropertyChanged(() => FoundUSBImage);
			}
		}

		public Version BestUSBVersion
		{
			get
			{
				return _bestUSBVersion;
			}
			set
			{
				_bestUSBVersion = value;
				NotifyPropertyChanged(() => BestUSBVersion);
			}
		}

		public ICommand CopyUSBImagesCommand
		{
			get
			{
				return new DelegateCommand((o) =>
				{
					CopyUSBImages();
				},
				(o) =>
				{
					return true;
				}
				);
			}
		}
		#endregion

		public SimPadMissingImageViewmodel(Action<bool> closeAction, bool usbCheckOnly, bool isPlusPlatform)
		{
			_isPlusPlatform = isPlusPlatform;
			USBCheckOnly = usbCheckOnly;
			_closeAction = closeAction;
			// With no online lookup, IsDownloadFailed is set to true so the ticker starts scanning
			// removable drives right away.
			if (usbCheckOnly)
			{
                IsDownloading = false;
                IsDownloadFailed = true;
            }
			else
			{
				OnLookForUpdates();
			}
			// System.Timers.Timer raises Elapsed on a thread-pool thread, so OnTick and the scans
			// it triggers run off the UI thread.
			_tickTimer = new System.Timers.Timer(1000);
			_tickTimer.Elapsed += OnTick;
			_tickTimer.Start();
		}

		/// <summary>
		/// Setting IsDownloadFailed makes the ticker switch to looking for a USB image.
		/// </summary>
		private void OnCancel()
		{
			StopDownload();
			IsDownloadFailed = true;
			IsDownloading = false;
		}

		/// <summary>
		/// Stops further USB scans; CopyUSBImages calls it before copying, so no rescan follows the
		/// copy.
		/// </summary>
		public void StopTicker()
		{
			if (_tickTimer != null)
			{
				_tickTimer.Stop();
			}
			_tickTimer = null;
		}

		private void OnTick(object sender, EventArgs e)
		{
			if (IsDownloadFailed)
			{
				UpdateUSBDriveStatus();
			}
		}

		/// <summary>
		/// State is reset and earlier downloaders are closed before new ones are created, so
		/// progress sums only the new downloads.
		/// </summary>
		private void OnLookForUpdates()
		{
			IsDownloadFailed = false;
			IsDownloading = true;
			DownloadProgressMB = 0;
			StopDownload();
			ThreadPool.QueueUserWorkItem((o) =>
			{

				try
				{
					// The network calls run here on the thread pool; a null result starts nothing.
					var bestUpdate = GetAvailableDownloadVersion(_isPlusPlatform);
					if (bestUpdate != null)
					{
						var download = bestUpdate.UpdateData;
						_downloadSize = bestUpdate.Size;
						var target = GetTargetFile("SimPadLinkBox_" + download.simpadtype, download.url, download.version);
						var downloader = new Updater.Downloader();
						downloader.DownloadComplete += Downloader_DownloadComplete;
						downloader.DownloadError += Downloader_DownloadError;
						downloader.ProgressChanged += Downloader_ProgressChanged;
						var info = downloader.GetDownloadInfo(new Uri(download.url), target, Version.Parse(download.version));
						_downloaders.Add(new ClassTuple<Updater.DownloadInfo, Updater.Downloader>(info, downloader));
						// Only start downloading when all tasks have been created
						lock (_downloaders)
						{
							foreach (var task in _downloaders)
							{
								var dlInfo = task.Item1;
								// Each download is started from the URL, target and version stored
								// in its info.
								task.Item2.Download(new Uri(dlInfo.url), dlInfo.target, Version.Parse(dlInfo.version));
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure, including a version string that Version.Parse rejects, ends in
					// the failed state, which hands control to USB scanning.
					Log.Error(ex, "Error while looking for SimPad linkbox updates");
					IsDownloading = false;
					IsDownloadFailed = true;
				}
			});
		}

		/// <summary>
		/// Returns the first feed entry whose simpadtype ("plus" or "classic") fits the platform.
		/// The entry has a parseable version, a size from a HEAD request and its local file name.
		/// On any exception the method logs and returns null.
		/// </summary>
		public static AvailableUpdate GetAvailableDownloadVersion(bool isPlusPlatform)
		{
			// The SimPadUpdatesUrl app setting can override this URL; its {0} placeholder is
			// filled with "release".
			string updateJsonURL = Tools.GetAppSettingOrDefault("SimPadUpdatesUrl", "http://updates-cdn.example/software/{0}/SimPad/Updates/updates.json");
			updateJsonURL = updateJsonURL.Replace("{0}", "release");
			try
			{
				WebClient webClient = new WebClient();
				var response = webClient.DownloadString(updateJsonURL);

				DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(SimPadUpdatesData));
				MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(response));
				SimPadUpdatesData data = deserializer.ReadObject(stream) as SimPadUpdatesData;

				foreach (var update in data.updates)
				{
					if (isPlusPlatform)
					{
						if (update.simpadtype == "plus")
						{
							var av = new AvailableUpdate();
							// We need to strip of "ALPHA-xx" if it's at the end since we cant parse it as version then
							if (update.version.Contains("-"))
							{
								string split = update.version.Substring(update.version.IndexOf("-") + 1);
								Int32 dummy = 0;
								if (Int32.TryParse(split, out dummy))
								{
									update.version = update.version.Replace("-", ".");
								}
								else
								{
									update.version = update.version.Substring(0, update.version.IndexOf("-"));
								}
							}

							av.UpdateData = update;
							WebRequest req = System.Net.WebRequest.Create(update.url);
							req.Method = "HEAD";

							using (System.Net.WebResponse resp = req.GetResponse())
							{
								long contentLength;
								// If Content-Length is missing or not a number, Size stays 0.
								if (long.TryParse(resp.Headers.Get("Content-Length"), out contentLength))
								{
									av.Size = contentLength;
								}
							}
							var targetFile = GetTargetFile("SimPadLinkBox_" + update.simpadtype, update.url, update.version);
							av.TargetFilename = targetFile;
							return av;
						}
					}
					else
					{
						// Same steps as the plus branch, for the classic type.
						if (update.simpadtype == "classic")
						{
							var av = new AvailableUpdate();
							// We need to strip of "ALPHA-xx" if it's at the end since we cant parse it as version then
							if (update.version.Contains("-"))
							{
								string split = update.version.Substring(update.version.IndexOf("-") + 1);
								Int32 dummy = 0;
								if (Int32.TryParse(split, out dummy))
								{
									update.version = update.version.Replace("-", ".");
								}
								else
								{
									update.version = update.version.Substring(0, update.version.IndexOf("-"));
								}
							}
							av.UpdateData = update;
							WebRequest req = System.Net.WebRequest.Create(update.url);
							req.Method = "HEAD";

							using (System.Net.WebResponse resp = req.GetResponse())
							{
								long contentLength;
								if (long.TryParse(resp.Headers.Get("Content-Length"), out contentLength))
								{
									av.Size = contentLength;
								}
							}
							var targetFile = GetTargetFile("SimPadLinkBox_" + update.simpadtype, update.url, update.version);
							av.TargetFilename = targetFile;
							return av;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Error while looking for SimPad linkbox updates at: " + updateJsonURL);
			}

			return null;
		}

		private static string GetTargetFile(string title, string url, string version)
		{
			var target = Path.Combine(Path.Combine(Path.GetTempPath(), "Zalrevel Medical", "Updater"));

			Directory.CreateDirectory(target);

			if (url == null)
				return null;		// Validation

			// No download - just exec
			if (url.ToLower().StartsWith("cmd://"))
				url = "";

			// Build the file name from title, version and the url's extension
			string file = title + "_" + version + Path.GetExtension(url);

			// Strip any query part
			if (file.Contains("?"))
			{
				file = file.Substring(0, file.IndexOf("?"));
			}

			if (!Directory.Exists(target))
			{
				Directory.CreateDirectory(target);
			}

			// Dig out the file part and add to path
			file = Path.Combine(target, file);

			return file;
		}


		/// <summary>
		/// The byte counts passed in are ignored. The handler rereads each downloader's partial
		/// info and sums the positions over all pairs. The fresh info replaces Item1, so the
		/// completion handler compares current positions. Exceptions are swallowed so a failed
		/// refresh never interrupts a download.
		/// </summary>
		private void Downloader_ProgressChanged(long arg1, long arg2)
		{
			try
			{
				System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
				{
					try
					{
						lock (_downloaders)
						{
							// Both the size and the position are divided by 1024 before being
							// shown.
							DownloadSizeMB = (int)(_downloadSize / 1024);
							long totalPosition = 0;
							foreach (var task in _downloaders)
							{
								var partialInfo = task.Item2.LoadPartialInfo(task.Item1.target);
								if (partialInfo.target != null)
								{
									totalPosition += partialInfo.position;
									task.Item1 = partialInfo;
								}
							}
							DownloadProgressMB = (int)(totalPosition / 1024);
						}
					}
					catch
					{

					}
				});
			}
			catch
			{

			}
		}

		/// <summary>
		/// One failing download closes all of them and switches to the failed state, which starts
		/// USB scanning.
		/// </summary>
		private void Downloader_DownloadError(string obj)
		{
			StopDownload();
			IsDownloading = false;
			IsDownloadFailed = true;
			Log.Error(obj);
		}

		/// <summary>
		/// Marks the finished download complete. Once every pair has reached its size, it copies
		/// every downloaded file into the Updates folder and closes with true.
		/// </summary>
		private void Downloader_DownloadComplete(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			try
			{
				// The sender is taken as the finished download's info and matched to its pair by
				// target path.
				var task = sender as Updater.DownloadInfo;
				bool finished = true;
				lock (_downloaders)
				{
					// First set it as completed - so that we get a clean 100%
					foreach (var download in _downloaders)
					{
						if (download.Item1.target == task.target)
						{
							download.Item1.position = download.Item1.size;
						}
					}
					
					// Any pair still short of its size means other downloads are still running, so
					// nothing is copied yet.
					foreach (var download in _downloaders)
					{
						if (download.Item1.position < download.Item1.size)
						{
							finished = false;
							break;
						}
					}
				}
				if (finished)
				{
					var programFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
					var installer = Directory.CreateDirectory(Path.Combine(programFiles, "Zalrevel Medical", "SFNW", "Updates"));
					foreach (var download in _downloaders)
					{
						// UIOption.AllDialogs shows the shell's progress and overwrite dialogs, so
						// the user resolves any conflict.
						Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(download.Item1.target, Path.Combine(installer.FullName, Path.GetFileName(download.Item1.target)),
								Microsoft.VisualBasic.FileIO.UIOption.AllDialogs);
					}
					IsDownloading = false;
					IsDownloadFailed = false;
					_closeAction(true);
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
				// Ok - do nothing
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Error installing files");
			}
		}


		/// <summary>
		/// The result of the feed lookup: the chosen entry, its size in bytes (0 if unknown) and
		/// its local download path.
		/// </summary>
		public class AvailableUpdate
		{
			public string TargetFilename;
			public SimPadUpdateData UpdateData;
			public long Size;
		}

		/// <summary>
		/// Closing each downloader before clearing the list keeps old downloads from raising
		/// further events into a new lookup.
		/// </summary>
		public void StopDownload()
		{
			if (_downloaders != null && _downloaders.Count > 0)
			{
				foreach (var download in _downloaders)
				{
					download.Item2.Close();
				}
				_downloaders.Clear();
			}
		}

		/// <summary>
		/// Wildcard patterns, each searched through every folder of a drive.
		/// </summary>
		private string[] possibleUSBImageNames = { "simpadlinkbox*", "simpad-upgrade*", "simpad-system-update*" };

		/// <summary>
		/// Keeps a scan from rebuilding _usbImagesFound while CopyUSBImages reads it, and keeps two
		/// timer ticks from scanning at once.
		/// </summary>
		object copyLock = new object();
		/// <summary>
		/// Scans every ready removable drive for image files of this platform and keeps the one
		/// with the highest version. FoundUSBImage reports whether any matching file was seen, and
		/// BestUSBVersion stays 0.0 when none was. Errors, such as an unreadable folder, are logged
		/// and leave the previous results unchanged.
		/// </summary>
		public void UpdateUSBDriveStatus()
		{
			try 
			{
			lock (copyLock)
			{
					Version farOutVersion = new Version();
					_usbImagesFound = new List<string>();
					bool foundUSB = false;
					foreach (DriveInfo drive in DriveInfo.GetDrives())
					{
						if (drive.IsReady && drive.DriveType == DriveType.Removable)
						{
							foreach (string imageName in possibleUSBImageNames)
							{
								foreach (var file in drive.RootDirectory.GetFiles(imageName, SearchOption.AllDirectories))
								{
									// Plus devices take .spu files and classic devices take .vs2
									// files, compared case-insensitively.
									if ((_isPlusPlatform && file.Name.EndsWith(".spu", StringComparison.InvariantCultureIgnoreCase)) ||
											(!_isPlusPlatform && file.Name.EndsWith(".vs2", StringComparison.InvariantCultureIgnoreCase)))
									{
										foundUSB = true;
										Version v = SimPadViewModel.ExtractSPUVersion(file.FullName);

										// Example: files versioned 1.4 and then 1.9 leave only the
										// 1.9 path; a file with an equal version keeps the earlier
										// one.
										if (v > farOutVersion)
										{
											farOutVersion = v;
											_usbImagesFound = new List<string>();
											_usbImagesFound.Add(file.FullName);
										}
									}
								}
							}
						}
					}
					FoundUSBImage = foundUSB;
					BestUSBVersion = farOutVersion;
				}
			}
			catch(Exception er)
			{
				Log.Error(er, "Error looking for USB drives");
			}
		}

		/// <summary>
		/// Copies the chosen USB image into the Updates folder under a download-style name with a
		/// wait cursor, then closes with true on success or false after logging an error.
		/// </summary>
		protected void CopyUSBImages()
		{
			try
			{
				StopTicker();
				lock (copyLock)
				{
					System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
					foreach (var target in _usbImagesFound)
					{
						var programFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
						var installer = Directory.CreateDirectory(Path.Combine(programFiles, "Zalrevel Medical", "SFNW", "Updates"));
						string simPadtype = "classic";
						string extension = Path.GetExtension(target);
						var version = SimPadViewModel.ExtractSPUVersion(target);
						if (_isPlusPlatform)
						{
							simPadtype = "plus";
						}
						// Uses the same SimPadLinkBox_type_version naming as downloaded files, for
						// example "SimPadLinkBox_plus_1.9.spu".
						var newTargetName = Path.Combine(installer.FullName, "SimPadLinkBox_" + simPadtype + "_" + version + extension);

						Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(target, newTargetName,
								Microsoft.VisualBasic.FileIO.UIOption.AllDialogs);
					}
				}
			}
			catch (Exception er)
			{
				Log.Error(er, "Error copying USB images");
				System.Windows.Input.Mouse.OverrideCursor = null;
				// The cursor is reset here as well, because the return skips the reset below.
				_closeAction(false);
				return;
			}
			System.Windows.Input.Mouse.OverrideCursor = null;
			_closeAction(true);
		}
	}

	/// <summary>
	/// Shape of the updates JSON; DataContractJsonSerializer reads these public field names as JSON
	/// member names.
	/// </summary>
	public class SimPadUpdatesData
	{
		public List<SimPadUpdateData> updates;
	}

	public class SimPadUpdateData
	{
		public string simpadtype;
		public string version;
		public string info;
		public string url;
		public string md5;
	}

	/// <summary>
	/// Unlike System.Tuple, its items can be reassigned, which the progress handler relies on when
	/// it replaces Item1 with fresh info.
	/// </summary>
	public class ClassTuple<T1, T2>
	{
		public T1 Item1;
		public T2 Item2;
		public ClassTuple(T1 t1, T2 t2)
		{
			Item1 = t1;
			Item2 = t2;
		}
	}
}
