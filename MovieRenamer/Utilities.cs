/*
 * Holds the application's shared static state and the helpers the rest of the program calls. The
 * state covers paths under the local app-data folder, license and trial flags, the loaded video
 * list and child process IDs. The helpers cover logging setup, log pruning and email, which is
 * sent over SMTP or, when offline, queued in an encrypted file and resent by Send_Queued_Mail. A
 * debug-only date override is kept in a JSON file and read through Get_Today by the license-day
 * checks. Other helpers scan drives for candidate folders, detect a backward system-clock change
 * from the System event log, and hand files to VideoScaler by writing an argument file.
 */
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;
using MovieRenamer.Core;
using MovieRenamer.Core.Models;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.Json;
using System.Xml.Linq;

namespace MovieRenamer
{
    public static class Utilities
    {
        /// <summary>
        /// Logger named after the declaring type, Utilities, used by every helper here.
        /// </summary>
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
        public static List<BackgroundWorker> bgws = [];

        /// <summary>
        /// Process IDs of child processes started elsewhere; Cleanup_Processes kills each one and
        /// then empties the list.
        /// </summary>
        public static List<int> PIDs = [];
        public static string VideoScalerPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VideoScaler", "VideoScaler.exe");
        public static string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MovieRenamer");
        /// <summary>
        /// Re-evaluated on each read, so it follows IsDebugMode: a DebugLicensing subfolder in
        /// debug mode, otherwise the app-data folder itself.
        /// </summary>
        public static string licenseDataPath => IsDebugMode()
            ? Path.Combine(appDataPath, "DebugLicensing")
            : appDataPath;
        /// <summary>
        /// Passed to log4net as the LogFilePath global property when InitializeLogging runs, so it
        /// must be set before that call.
        /// </summary>
        public static string logFilePath = "";
        public static string logFolder = appDataPath;
        public static string settingsPath = Path.Combine(appDataPath, "settings.xml");
        public static string BasicHistoryPath = Path.Combine(appDataPath, "basicrenamerhistory.xml");
        public static string targetFolder = "";
        public static string targetTVfolder = "";
        public static string sourceFolder = "";
        public static bool prereqSWInstalled = true;
        public static bool debugMode = false;
        public static BindingList<VideoFile> LoadedFiles { get; } = [];
        public static string mailQueuePath = Path.Combine(appDataPath, "queue.xml");
        /// <summary>
        /// Encrypted form of the mail queue; mailQueuePath holds the plain JSON only briefly while
        /// the queue is read or rewritten.
        /// </summary>
        public static string binMailQueuePath = Path.Combine(appDataPath, "2@q460Du23eZ5u63e.bin");
        public static string argsIn = Path.Combine(appDataPath, "Args.in");
        /// <summary>
        /// The argument file in VideoScaler's own app-data folder, which Create_Args writes for
        /// VideoScaler to read.
        /// </summary>
        public static string argsOut = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VideoScaler"), "Args.in");
        public static int foundCount = 0;
        public static int renameCount = 0;
        private static string DebugSettingsFile => Path.Combine(licenseDataPath, "DebugSettings.json");
        public static bool licensedUser = false;
        public static string licenseType = null!;
        public static string licenseStatus = null!;
        public static string licenseExpiryDate = null!;
        public static string appVersion = null!;
        public static bool win11 = false;
        public static string targetMovieFormat = null!;
        public static string targetTvFormat = null!;
        public static int notificationId = 0;
        public static bool enableNotifications;
        public static bool _searchCompleted;
        public static bool _renameInProgress;
        public const int TrialOperationLimit = 10;
        public static bool searchCancelled;
        public static bool trialGranted;
        public static string titleAddOn = null!;
        public static string videoPath = null!;
        /// <summary>
        /// Shape of DebugSettings.json; the dates are stored as yyyy-MM-dd strings in the invariant
        /// culture.
        /// </summary>
        private sealed class DebugSettings
        {
            public string SystemDate { get; set; } = null!;
            public bool OverrideActive { get; set; }
            public string OverrideDate { get; set; } = null!;
        }
        /// <summary>
        /// Date-only override read by Get_Today; null means the real system date is used.
        /// </summary>
        private static DateTime? _debugDateOverride;
        public static bool IsDebugDateOverrideActive()
        {
            return IsDebugMode() && _debugDateOverride.HasValue;
        }
        /// <summary>
        /// Loads the debug date override from DebugSettings.json and writes the file back
        /// normalized. Outside debug mode it only clears the override. A missing or unreadable file
        /// falls back to today with the override off. SystemDate is always refreshed to today. An
        /// override date that fails exact yyyy-MM-dd parsing switches the override off, so a bad
        /// value cannot stay active.
        /// </summary>
        public static void Load_Debug_Date()
        {
            if (!IsDebugMode())
            {
                _debugDateOverride = null;
                return;
            }

            Directory.CreateDirectory(licenseDataPath);
            DebugSettings? settings = null;
            try
            {
                if (File.Exists(DebugSettingsFile))
                {
                    settings = JsonSerializer.Deserialize<DebugSettings>(File.ReadAllText(DebugSettingsFile));
                }
            }
            catch (Exception ex)
            when (ex is IOException or UnauthorizedAccessException or JsonException)
            {
                LogThis.Warn("Unable to load Debug settings. " + ex.Message);
            }

            // Only reached when the file is absent or failed to load; a file that holds JSON null
            // also ends up here.
            settings ??= new DebugSettings
            {
                SystemDate = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                OverrideActive = false,
                OverrideDate = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            };

            settings.SystemDate = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            _debugDateOverride = null;
            if (settings.OverrideActive
                && DateTime.TryParseExact(
                    settings.OverrideDate,
                    "yyyy-MM-dd",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var overrideDate))
            {
                _debugDateOverride = overrideDate.Date;
            }
            else
            {
                settings.OverrideActive = false;
            }

            // Saving here creates the file on first run and stores any correction made above.
            Save_Debug_Settings(settings);
        }
        /// <summary>
        /// Sets the override in memory and on disk together; the time part is dropped, so
        /// 2024-03-05 14:30 is stored as 2024-03-05.
        /// </summary>
        public static void Set_Debug_Date(DateTime date)
        {
            if (!IsDebugMode())
                return;

            _debugDateOverride = date.Date;
            Save_Debug_Settings(new DebugSettings
            {
                SystemDate = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                OverrideActive = true,
                OverrideDate = date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            });
        }
        /// <summary>
        /// Turns the override off and writes today into both date fields; Get_Today then returns
        /// the real date.
        /// </summary>
        public static void Reset_Debug_Date()
        {
            if (!IsDebugMode())
                return;

            _debugDateOverride = null;
            var today = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            Save_Debug_Settings(new DebugSettings
            {
                SystemDate = today,
                OverrideActive = false,
                OverrideDate = today,
            });
        }

        /// <summary>
        /// Creates the folder first because licenseDataPath may point to a DebugLicensing subfolder
        /// that does not exist yet. Write errors are not caught here.
        /// </summary>
        private static void Save_Debug_Settings(DebugSettings settings)
        {
            Directory.CreateDirectory(licenseDataPath);
            var json = JsonSerializer.Serialize(settings, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(DebugSettingsFile, json);
        }
        /// <summary>
        /// Opens the folder in Windows Explorer through the WINDIR path. A blank path is only
        /// logged, and a launch failure raising Win32Exception is logged and swallowed.
        /// </summary>
        public static void OpenFolder(string folderPath)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(folderPath))
                {
                    using Process openFolder = new();
                    openFolder.StartInfo.FileName = Path.Combine(Environment.GetEnvironmentVariable("WINDIR")!, "explorer.exe");
                    openFolder.StartInfo.Arguments = folderPath;
                    openFolder.StartInfo.UseShellExecute = true;
                    openFolder.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    openFolder.StartInfo.CreateNoWindow = false;
                    openFolder.Start();
                    return;
                }
                LogThis.Debug("folderPath is empty.");
            }
            catch (Win32Exception ex)
            {
                LogThis.Debug("Folder not found. Exception: " + ex.Message);
                return;
            }
        }
        /// <summary>
        /// Configures log4net from the embedded config resource. The LogFilePath property has to be
        /// set before Configure so the config can use it. Any failure is appended to
        /// logging-error.log in the app-data folder, and if that write also fails the error is
        /// dropped.
        /// </summary>
        public static void InitializeLogging()
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                var resourceName = "MovieRenamer.Log4net.config";
                using var stream = assembly.GetManifestResourceStream(resourceName)
                                   ?? throw new Exception("Embedded log4net.config not found.");
                GlobalContext.Properties["LogFilePath"] = logFilePath;
                XmlConfigurator.Configure(stream);
            }
            catch (Exception ex)
            {
                try
                {
                    File.AppendAllText(
                        Path.Combine(appDataPath, "logging-error.log"),
                        $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {ex}\n");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Sets the root logger level by matching the name exactly against the list. A name that is
        /// not listed or differs in case gives index -1, and the array access then throws
        /// IndexOutOfRangeException. RaiseConfigurationChanged tells log4net listeners about the
        /// new level.
        /// </summary>
        public static void SetLoggingLevel(string logLevel)
        {
            string[] logLevels = ["Info", "Debug", "Warn", "Error", "Fatal"];
            Level[] logLevelsValues = [Level.Info, Level.Debug, Level.Warn, Level.Error, Level.Fatal];

            int selected = Array.IndexOf(logLevels, logLevel);
            ((Hierarchy)LogManager.GetRepository()).Root.Level = logLevelsValues[selected];
            ((Hierarchy)LogManager.GetRepository()).RaiseConfigurationChanged(EventArgs.Empty);

            // The confirmation is itself logged at Info, so it appears only when the new level
            // lets Info through.
            if (((Logger)LogThis.Logger).IsEnabledFor(logLevelsValues[selected]))
                LogThis.Info("Logging level was set to " + logLevel);
            else
                LogThis.Info("Logging level was not set to " + logLevel + ".");
        }
        /// <summary>
        /// Keeps the ten .log files whose names sort highest and deletes the rest. The list is
        /// sorted by name and reversed, and deletion starts at index 10. With 13 logs, the three
        /// lowest-sorting names are deleted.
        /// </summary>
        public static void Cleanup_Logs()
        {
            LogThis.Info("Cleaning up old logs.");
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\MovieRenamer";
            List<string> files = new(Directory.GetFiles(folder, "*.log"));
            string file = "";

            files.Sort();
            files.Reverse();

            for (int r = 10; r < files.Count; r++)
            {
                file = files.ElementAt(r);
                if (File.Exists(file))
                {
                    File.Delete(file);
                    LogThis.Info(file + " was deleted.");
                }
            }
        }
        /// <summary>
        /// Reloads the embedded App.config on each call and returns the value of the appSettings
        /// add element whose key matches. A missing resource or key throws
        /// InvalidOperationException.
        /// </summary>
        private static string Get_EmailSetting(string key)
        {
            using var resourceStream =
                Assembly.GetExecutingAssembly().GetManifestResourceStream("MovieRenamer.App.config")
                ?? throw new InvalidOperationException("Embedded configuration resource 'MovieRenamer.App.config' was not found.");
            var doc = XDocument.Load(resourceStream);
            var value = doc
                .Root?
                .Element("appSettings")?
                .Elements("add")
                .FirstOrDefault(e => (string?)e.Attribute("key") == key)?
                .Attribute("value")?
                .Value;
            return value ?? throw new InvalidOperationException($"Configuration setting '{key}' was not found.");
        }
        /// <summary>
        /// Returns "Queued" when offline, "Success" once the SMTP send completes, or the exception
        /// message on any failure, including a missing setting or a bad port. Callers tell the
        /// outcome apart by comparing these strings.
        /// </summary>
        public static string Send_Mail(string subject, bool IsHtml, string body, string attachmentPath = null!)
        {
            try
            {
                if (!IsInternetAvailable())
                {
                    Queue_Mail(subject, IsHtml.ToString(), body, attachmentPath!);
                    return "Queued";
                }

                using (MailMessage msg = new())
                {
                    msg.From = new MailAddress(Get_EmailSetting("EmailFrom"));
                    msg.To.Add(Get_EmailSetting("EmailTo"));
                    msg.Subject = subject;
                    msg.Body = body;
                    msg.IsBodyHtml = IsHtml;

                    if (!String.IsNullOrEmpty(attachmentPath) && File.Exists(attachmentPath))
                    {
                        // The attachment is read fully into memory, so the file is not held open
                        // while the message is sent.
                        var fileBytes = File.ReadAllBytes(attachmentPath);
                        var attachment = new Attachment(new MemoryStream(fileBytes), Path.GetFileName(attachmentPath));
                        msg.Attachments.Add(attachment);
                    }

                    using (SmtpClient client = new(Get_EmailSetting("SmtpServer"), int.Parse(Get_EmailSetting("SmtpPort"))))
                    {
                        client.EnableSsl = bool.Parse(Get_EmailSetting("SmtpEnableSsl"));
                        client.UseDefaultCredentials = false;
                        // The password comes from the MOVIERENAMER_EMAIL_PASSWORD environment
                        // variable, not from the embedded config.
                        client.Credentials = new NetworkCredential(Get_EmailSetting("EmailUsername"), Environment.GetEnvironmentVariable("MOVIERENAMER_EMAIL_PASSWORD"));
                        client.DeliveryMethod = SmtpDeliveryMethod.Network;
                        client.Send(msg);
                    }
                }
                return "Success";
            }
            catch (Exception ex)
            {
                LogThis.Debug("Exception occurred when sending email. " + ex.Message);
                return ex.Message;
            }
        }
        /// <summary>
        /// Treats any reply below 500 as a live connection, so a 404 still counts as online.
        /// Exceptions such as DNS or timeout failures mean offline. Debug mode skips the check and
        /// reports online.
        /// </summary>
        public static bool IsInternetAvailable()
        {
            if (debugMode)
                return true;

            try
            {
                using (var client = new HttpClient())
                using (var request = new HttpRequestMessage(HttpMethod.Get, "https://google.com"))
                using (var response = client.Send(request))
                {
                    return response.IsSuccessStatusCode || (int)response.StatusCode < 500;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Appends one email to the encrypted queue. It decrypts to the plain JSON path, reads and
        /// deletes that file, adds the entry, then writes, encrypts and deletes the plain file
        /// again. A null attachment is stored as "N/A", which Send_Queued_Mail reads as no
        /// attachment.
        /// </summary>
        private static void Queue_Mail(string subject, string isHtml, string body, string attachmentPath = null!)
        {
            attachmentPath ??= "N/A";
            List<EmailClass> emails;
            if (File.Exists(binMailQueuePath))
            {
                Cryptography.Decrypt_File(binMailQueuePath, mailQueuePath);
                var oldText = File.ReadAllText(mailQueuePath);
                File.Delete(mailQueuePath);
                emails = JsonSerializer.Deserialize<List<EmailClass>>(oldText) ?? [];
            }
            else
            {
                emails = [];
            }
            emails.Add(new EmailClass { Subject = subject, IsHtml = isHtml, Body = body, AttachmentPath = attachmentPath });
            var options = new JsonSerializerOptions { WriteIndented = true };
            var text = JsonSerializer.Serialize(emails, options);
            File.WriteAllText(mailQueuePath, text);
            Cryptography.Encrypt_File(mailQueuePath, binMailQueuePath);
            File.Delete(mailQueuePath);
        }
        /// <summary>
        /// Resends every queued email when online. The encrypted queue is deleted before the loop,
        /// so only failed messages end up in a new queue. A result of "Queued" means Send_Mail
        /// already requeued the message after losing the connection, so it is not added a second
        /// time.
        /// </summary>
        public static void Send_Queued_Mail()
        {
            if (IsInternetAvailable() && File.Exists(binMailQueuePath))
            {
                Cryptography.Decrypt_File(binMailQueuePath, mailQueuePath);
                var oldText = File.ReadAllText(mailQueuePath);
                File.Delete(mailQueuePath);
                List<EmailClass>? emails = JsonSerializer.Deserialize<List<EmailClass>>(oldText);
                File.Delete(binMailQueuePath);

                if (emails is not null)
                {
                    foreach (EmailClass email in emails)
                    {
                        string result;
                        if (email.AttachmentPath == "N/A")
                            result = Send_Mail(email.Subject!, bool.Parse(email.IsHtml!), email.Body!, null!);
                        else
                            result = Send_Mail(email.Subject!, bool.Parse(email.IsHtml!), email.Body!, email.AttachmentPath!);
                        if (result != "Success" && result != "Queued")
                            Queue_Mail(email.Subject!, email.IsHtml!, email.Body!, email.AttachmentPath!);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the whole embedded resource as text; the name must be the full manifest resource
        /// name.
        /// </summary>
        public static string LoadEmbeddedRtf(string resourceName)
        {
            using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)
                ?? throw new Exception("Resource not found: " + resourceName);
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }
        /// <summary>
        /// Top-level folder names skipped by Get_Directories, compared without regard to case.
        /// </summary>
        private static readonly HashSet<string> ExcludedDirectories = new(StringComparer.OrdinalIgnoreCase)
        {
            "$Recycle.Bin",
            "System Volume Information",
            "Windows",
            "Program Files",
            "Program Files (x86)",
            "ProgramData",
            "PerfLogs",
            "Recovery"
        };
        public static readonly string DefaultFileExtensions = "*.avi,*.mkv,*.mp4,*.wmv";
        public static List<string> directoryList = [];
        public static bool directoriesLoaded = false;
        /// <summary>
        /// Builds a folder list whose first entry is targetFolder when videoType is exactly "Movie"
        /// and targetTVfolder for any other value. It then adds every top-level folder of each
        /// ready drive, except excluded names and case-insensitive duplicates. A drive that throws
        /// while being listed is skipped, so one unreadable drive does not stop the scan.
        /// </summary>
        public static List<string> Get_Directories(string videoType)
        {
            List<string> listDirs = [];
            if (videoType == "Movie")
                listDirs.Add(targetFolder);
            else
                listDirs.Add(targetTVfolder);

            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    if (!drive.IsReady)
                    {
                        continue;
                    }

                    foreach (string dir in Directory.GetDirectories(drive.RootDirectory.FullName))
                    {
                        string folderName = Path.GetFileName(dir.TrimEnd(Path.DirectorySeparatorChar));
                        if (!ExcludedDirectories.Contains(folderName) && !listDirs.Contains(dir, StringComparer.OrdinalIgnoreCase))
                        {
                            listDirs.Add(dir);
                        }
                    }
                }
                catch
                {
                    continue;
                }
            }
            return listDirs;
        }
        /// <summary>
        /// Divides by 1024² and drops the fraction: 5,000,000 bytes is 4.77 MB, returned as 4.
        /// </summary>
        public static double Convert_Bytes_To_MB(double bytes)
        {
            return (Math.Truncate(bytes / Math.Pow(1024, 2)));
        }
        /// <summary>
        /// Uses only the hour component, so days are left out: a span of 26 hours is formatted as
        /// 02:00:00.
        /// </summary>
        public static string FormatElapsedTime(TimeSpan ts)
        {
            return String.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        }
        /// <summary>
        /// Tries to kill each recorded process. Failures, such as a process that has already exited
        /// (ArgumentException), are logged at Debug level. The list is cleared whether or not the
        /// kills succeed.
        /// </summary>
        public static void Cleanup_Processes()
        {
            LogThis.Info("Cleaning up orphaned processes.");
            foreach (int id in PIDs)
            {
                try
                {
                    using Process childProc = Process.GetProcessById(id);
                    childProc.Kill();
                    LogThis.Info("Process with PID " + id + " has been terminated.");
                }
                catch (ArgumentException ex)
                {
                    LogThis.Debug("Process " + id + " was not terminated. " + ex.Message);
                }
                catch (Win32Exception ex)
                {
                    LogThis.Debug("Process " + id + " was not terminated. " + ex.Message);
                }
                catch (InvalidOperationException ex)
                {
                    LogThis.Debug("Process " + id + " was not terminated. " + ex.Message);
                }
                catch (AggregateException ex)
                {
                    LogThis.Debug("Process " + id + " was not terminated. " + ex.Message);
                }
            }
            PIDs.Clear();
        }
        public static void Send_Notification(string header, string fileName, string folder)
        {
            Microsoft.Toolkit.Uwp.Notifications.ToastContentBuilder builder = new();
            // Moves up by 100 on each call, so the first toast gets id 100, the second 200, and so
            // on.
            notificationId += 100;

            builder.AddArgument("action", "viewConversation");
            builder.AddArgument("conversationId", notificationId);

            builder.AddText(header, hintStyle: Microsoft.Toolkit.Uwp.Notifications.AdaptiveTextStyle.Title);
            builder.AddText(Path.GetFileName(fileName), hintStyle: Microsoft.Toolkit.Uwp.Notifications.AdaptiveTextStyle.Body);
            builder.AddText("Renamed and moved to folder " + folder, hintStyle: Microsoft.Toolkit.Uwp.Notifications.AdaptiveTextStyle.Body);

            builder.Show();
        }
        public static string FileName_FromPath(string path)
        {
            return Path.GetFileName(path)!;
        }
        public static string Dir_FromPath(string path)
        {
            return Path.GetDirectoryName(path)!;
        }
        /// <summary>
        /// Sets debugMode to false and returns it, so callers gated on this check take the
        /// non-debug branch.
        /// </summary>
        public static bool IsDebugMode()
        {
            debugMode = false;
            return debugMode;
        }
        /// <summary>
        /// Compares date parts only, against Get_Today. An expiry of tomorrow gives 1, today gives
        /// 0, and yesterday gives -1.
        /// </summary>
        public static int Days_LeftInLicense(DateTime licenseExpiryDate)
        {
            DateTime today = Get_Today().Date;
            TimeSpan span = licenseExpiryDate.Date - today;
            return span.Days;
        }
        /// <summary>
        /// Zero days left already counts as expired, so a license ending today is expired.
        /// </summary>
        public static bool IsLicenseExpired(DateTime licenseExpiryDate)
        {
            if (Days_LeftInLicense(licenseExpiryDate) <= 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Lazy, so the debugMode value at the first read fixes the name for the rest of the run.
        /// </summary>
        private static readonly Lazy<string> _userName = new(() => debugMode ? "Test User (debug)" : Environment.UserName);
        public static string UserName =>
            _userName.Value;
        /// <summary>
        /// Returns the override only while debug mode is on and an override is loaded; otherwise it
        /// returns the real local date.
        /// </summary>
        public static DateTime Get_Today()
        {
            if (IsDebugMode() && _debugDateOverride.HasValue)
            {
                return _debugDateOverride.Value.Date;
            }

            return DateTime.Today;
        }
        /// <summary>
        /// Reads Kernel-General event 1 (system time changes) from the System log, oldest first.
        /// Each change that crosses a date updates the result: a move to an earlier date sets it, a
        /// move to a later date clears it. For example, moving the clock from the 10th back to the
        /// 5th and then on to the 11th ends as false. Any failure, such as no access to the log,
        /// returns false.
        /// </summary>
        public static bool IsSystemDateManipulated()
        {
            try
            {
                string xPathFilter = "*[System[Provider[@Name='Microsoft-Windows-Kernel-General'] and EventID=1]]";

                EventLogQuery query = new("System", PathType.LogName, xPathFilter)
                {
                    ReverseDirection = false
                };

                using EventLogReader reader = new(query);

                bool manipulationDetected = false;
                EventRecord? eventRecord;

                while ((eventRecord = reader.ReadEvent()) != null)
                {
                    using (eventRecord)
                    {
                        // Parse the full XML of the event
                        XDocument doc = XDocument.Parse(eventRecord.ToXml());

                        XElement? eventData = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "EventData");

                        // Events without EventData, or without both OldTime and NewTime, are
                        // skipped.
                        if (eventData is null) continue;

                        // Two Data elements with the same Name make ToDictionary throw, and the
                        // outer catch then returns false.
                        Dictionary<string, string> dataDictionary = eventData.Elements()
                            .Where(e => e.Name.LocalName == "Data")
                            .ToDictionary(
                                element => (string?)element.Attribute("Name") ?? "",
                                element => element.Value);

                        if (!dataDictionary.TryGetValue("OldTime", out string? oldTime) ||
                            !dataDictionary.TryGetValue("NewTime", out string? newTime))
                        {
                            continue;
                        }

                        if (!DateTimeOffset.TryParse(oldTime, out var prev) ||
                            !DateTimeOffset.TryParse(newTime, out var curr))
                        {
                            continue;
                        }

                        // A time change within the same day leaves the previous result as it was.
                        if (curr.Date < prev.Date) // Dates only
                            manipulationDetected = true;
                        else if (curr.Date > prev.Date)
                            manipulationDetected = false;
                    }
                }

                return manipulationDetected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// When VideoScaler is installed, writes the argument file, starts the program and then
        /// exits this application. Otherwise it only logs.
        /// </summary>
        public static void VideoScaler(List<string> files)
        {
            if (File.Exists(VideoScalerPath))
            {
                Create_Args(files);

                ProcessStartInfo processStart = new()
                {
                    FileName = VideoScalerPath,
                    UseShellExecute = true
                };

                Process.Start(processStart);
                System.Windows.Forms.Application.Exit();
            }
            else
            {
                LogThis.Debug("VideoScaler app not found.");
            }
        }
        /// <summary>
        /// Always deletes the previous argument file first, so a null or empty list leaves no file
        /// rather than a stale one.
        /// </summary>
        public static void Create_Args(List<string> files)
        {
            if (File.Exists(argsOut))
            {
                File.Delete(argsOut);
            }
            if (files != null && files.Count > 0)
            {
                File.WriteAllLines(argsOut, files);
            }
            else
            {
                LogThis.Debug("No files were supplied.");
            }
        }
        public class FileData
        {
            public string Name = null!;
            public string Path = null!;
            public string Dir = null!;
            public string Ext = null!;
            public double Size;
        }
        /// <summary>
        /// Queue record; IsHtml is stored as "True" or "False" text and read back with bool.Parse.
        /// </summary>
        public class EmailClass
        {
            public string? Subject { get; set; }
            public string? IsHtml { get; set; }
            public string? Body { get; set; }
            public string? AttachmentPath { get; set; }
        }
    }
}
