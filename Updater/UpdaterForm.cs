using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Xml.Linq;

using Microsoft.Win32;

namespace Updater
{
    public partial class UpdaterForm : Form
    {
        /// <summary>
        /// Set from the first argument; in this code it is only written to the log.
        /// </summary>
        private string _mode;
        /// <summary>
        /// Set from the second argument. It is the root for every installed, backed-up and restored
        /// file, and its last folder name becomes the app name.
        /// </summary>
        private string _installPath;

        /// <summary>
        /// Set from the optional third and fourth arguments and sent in the version report. If
        /// either is blank, the report is skipped.
        /// </summary>
        private string _product;
        private string _serialNumber;

        /// <summary>
        /// These four are set by InitializeAppInfo and stay null until then. Log writes nothing
        /// before that point, because Path.Combine throws on the null log file name and Log
        /// swallows the exception.
        /// </summary>
        private string _appName;
        private string _appExe;
        private string _uninstallKey;
        private string _logFileName;

        /// <summary>
        /// Native window-attribute call, used once when the form is first shown to set the title
        /// bar colour.
        /// </summary>
        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        private const bool OptionalUpdate = false;
        /// <summary>
        /// These values are written into the uninstall registry entry by
        /// UpdateAppsAndFeaturesVersion. UrlUpdateInfo is also the base of the version and manifest
        /// download URLs.
        /// </summary>
        private const string UrlInfoAbout = "https://web.vendor.example";
        private const string UrlUpdateInfo = "https://deploy.vendor.example";
        private const string Publisher = "Contoso Software Inc.";
        private const string HelpLink = "https://web.vendor.example";


        /// <summary>
        /// Checks the command line before any work starts. Environment.Exit ends the process, so
        /// the lines after each check run only with at least two arguments. For example, with the
        /// arguments "update" and an install folder, product and serial number become empty
        /// strings.
        /// </summary>
        public UpdaterForm(string[] args)
        {

            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The exception is shown before it is rethrown, so a layout failure is visible
                // even though the form never appears.
                MessageBox.Show("InitializeComponent crash:\n\n" + ex);
                throw;
            }

            if (args == null)
            {
                MessageBox.Show("Args is null. Expected: [mode] [installPath] [downloadUrl]");
                Environment.Exit(1);
            }

            // With exactly two arguments, the product and serial number fall back to empty strings
            // below, which later disables version reporting.
            if (args.Length < 2)
            {
                MessageBox.Show("Insufficient arguments. Expected: [mode] [installPath] [product] [licenseKey]");
                Environment.Exit(1);
            }

            _mode = args[0];
            _installPath = args[1];
            _product = args.Length >= 3 ? args[2] : string.Empty;
            _serialNumber = args.Length >= 4 ? args[3] : string.Empty;
            // Must run before the first Log call, because it sets the log file name that Log
            // needs.
            InitializeAppInfo();

            Log("mode: " + _mode + "  installpath: " + _installPath);

            if (string.IsNullOrWhiteSpace(_product) || string.IsNullOrWhiteSpace(_serialNumber))
            {
                Log("Version-history reporting parameters not supplied. Database reporting will be skipped.");
            }
        }

        /// <summary>
        /// Derives every per-app name from the install directory. For example, "C:\Apps\Foo\" is
        /// trimmed to "C:\Apps\Foo", which gives the name "Foo", the executable "Foo.exe", the
        /// uninstall key ending "Foo_is1" and the log "Foo-Update.log". Trailing separators are
        /// trimmed first, because GetFileName returns an empty string for a path that ends in a
        /// separator.
        /// </summary>
        private void InitializeAppInfo()
        {
            // Remove trailing slashes, then take the last directory name
            _appName = Path.GetFileName(
                _installPath?.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));

            // Replaces the window title set in InitializeComponent with one that names the app.
            Text = $"Updating {_appName}...";

            _appExe = _appName + ".exe";

            // Per-user uninstall entry under HKEY_CURRENT_USER. UpdateAppsAndFeaturesVersion does
            // nothing if this key does not exist.
            _uninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\"
                + _appName + "_is1";

            _logFileName = _appName + "-Update.log";
        }


        /// <summary>
        /// An async void event handler has no caller that could observe an exception, so the whole
        /// sequence runs inside one try. The catch logs the error, attempts recovery and exits the
        /// process.
        /// </summary>
        private async void UpdaterForm_Shown(object? sender, EventArgs e)
        {
            StagedUpdate? stagedUpdate = null;
            // The name check, which ignores case, selects the staged install path with its process
            // stop, restart and rollback; every other app takes the direct download path.
            var isMovieRenamer = _appName.Equals("MovieRenamer", StringComparison.OrdinalIgnoreCase);
            // These two flags tell the catch block how far the staged path got: the background
            // processes may need restarting once the first is set, and the files need restoring
            // only once the second is set.
            var movieRenamerProcessesStopped = false;
            var stagedUpdateApplied = false;

            try
            {
                // The colour value is passed by reference together with its byte size, as the
                // native call expects.
                int titleBarColor = 11829830;
                DwmSetWindowAttribute(Handle, 35, ref titleBarColor, Marshal.SizeOf(titleBarColor));

                ///////////////////////////////////////////////
                // SET INSTALL DIRECTORY
                ///////////////////////////////////////////////

                if (string.IsNullOrWhiteSpace(_installPath))
                {
                    throw new Exception("Install path not supplied.");
                }

                // exePath is used three times: for the lock wait, for reading the new version and
                // for the final launch.
                var installDir = _installPath;

                var exePath =
                    Path.Combine(installDir, _appExe);

                Log("Using install path from args: " + installDir);

                ///////////////////////////////////////////////
                // DOWNLOAD VERSION INFO
                ///////////////////////////////////////////////

                var versionInfo = await GetVersionInfo();

                ///////////////////////////////////////////////
                // START UPDATE UI
                ///////////////////////////////////////////////


                Log("Installing update...");
                // The status text is set before the lock wait, so it is visible while the updater
                // polls.
                UpdateStatus("Installing update...");

                progressBar.Value = 0;
                labelPercent.Text = "0%";

                ///////////////////////////////////////////////
                // WAIT FOR EXECUTABLE UNLOCK
                ///////////////////////////////////////////////

                Log("Waiting for executable unlock...");

                // Polls every 500 ms with no time limit. IsLocked reports true only when opening
                // the file fails with an IOException while the file exists, so a missing
                // executable also ends the wait.
                while (IsLocked(exePath))
                {
                    await Task.Delay(500);
                }

                Log("Executable unlocked.");

                ///////////////////////////////////////////////
                // DOWNLOAD UPDATE
                ///////////////////////////////////////////////

                if (isMovieRenamer)
                {
                    Log("MovieRenamer detected. Staging update files.");
                    UpdateStatus("Downloading update files...");
                    // Staging downloads every file and installs the dependencies before any
                    // process is stopped, so a download failure leaves the running installation
                    // untouched.
                    stagedUpdate = await DownloadUpdateToStaging(versionInfo);

                    Log("Stopping MovieRenamer Tray and Service.");
                    UpdateStatus("Stopping MovieRenamer Service and Tray...");
                    // The flag is set before the call, so a failure partway through stopping still
                    // sends the catch block into recovery.
                    movieRenamerProcessesStopped = true;
                    await StopMovieRenamerProcesses();

                    Log("Applying staged MovieRenamer update.");
                    UpdateStatus("Installing update...");
                    ApplyStagedUpdate(stagedUpdate);
                    // Set only after ApplyStagedUpdate returns. If ApplyStagedUpdate itself fails,
                    // it has already restored the backup or thrown an AggregateException, so the
                    // catch block restores files again only when a later step fails.
                    stagedUpdateApplied = true;

                    Log("MovieRenamer update files installed.");
                }
                else
                {
                    Log("Entering InstallUpdate()");
                    // The direct path downloads each file over its installed copy and keeps no
                    // backup, so the catch block has nothing to restore for it.
                    await InstallUpdate(versionInfo);
                    Log("Leaving InstallUpdate()");
                }

                Log("Update installation complete.");

                ///////////////////////////////////////////////
                // BUMP APPS AND FEATURES VERSION
                ///////////////////////////////////////////////

                var newVersion = FileVersionInfo.GetVersionInfo(exePath).FileVersion;

                // A missing or non-numeric file version makes Version.Parse throw inside the
                // registry update. In the staged path, control then reaches the catch block with
                // stagedUpdateApplied already true, so the backup is restored.
                Log("Installed version: " + newVersion);
                UpdateAppsAndFeaturesVersion(newVersion);

                UpdateStatus($"Installed version: {newVersion}");

                if (isMovieRenamer)
                {
                    Log("Starting MovieRenamer background processes.");
                    UpdateStatus("Starting MovieRenamer Service and Tray...");
                    // Starts the Service, then the Tray, from the install directory; either one
                    // exiting within its startup delay throws into the catch block.
                    await StartMovieRenamerProcesses(installDir);
                    Log("MovieRenamer background processes started successfully.");
                }

                // Same blank check as in the constructor, repeated here so the skip is logged at
                // the point where reporting would happen.
                if (string.IsNullOrWhiteSpace(_product) || string.IsNullOrWhiteSpace(_serialNumber))
                {
                    Log("Version-history reporting skipped. Product name or license key was not supplied.");
                }
                else
                {
                    // Optional version history logging. If it fails the app should still be good.
                    try
                    {
                        // Report failures, including a missing embedded configuration resource or
                        // a non-success HTTP status, are only logged here and do not stop the
                        // launch.
                        await ReportInstalledVersion(newVersion);
                    }
                    catch (Exception ex)
                    {
                        Log("Version-history reporting failed: " + ex.Message);
                    }
                }

                ///////////////////////////////////////////////
                // START APPLICATION
                ///////////////////////////////////////////////

                Log("Starting updated application...");

                // UseShellExecute starts the executable through the shell, with the install
                // directory as its working directory.
                Process.Start(new ProcessStartInfo
                {
                    FileName = exePath,
                    WorkingDirectory = installDir,
                    UseShellExecute = true
                });

                Log("Updated application started.");

                if (isMovieRenamer && stagedUpdate != null)
                {
                    try
                    {
                        // Staging and backup folders are deleted together, and only after a
                        // successful launch; the failure path leaves them on disk. A cleanup error
                        // is logged and does not fail the update.
                        CleanupStagedUpdate(stagedUpdate);
                    }
                    catch (Exception cleanupEx)
                    {
                        Log("Could not remove staging/backup files: " + cleanupEx.Message);
                    }
                }

                // A short pause keeps the final status visible before the form closes.
                await Task.Delay(500);

                Close();
            }
            catch (Exception ex)
            {
                Log("Update failed: " + ex);

                // The dialog stays open with the error message until the process exits below.
                UpdateStatus("Update failed with exception: " + ex.Message);
                labelPercent.Text = "Error";
                progressBar.Value = 0;

                // Recovery runs only for the staged path, and only once stopping the background
                // processes has begun.
                if (isMovieRenamer && movieRenamerProcessesStopped)
                {
                    Log("Attempting MovieRenamer failure recovery.");

                    try
                    {
                        // Make sure no partially started background processes remain running.
                        await StopMovieRenamerProcesses();

                        // Restore previous files only if the update had started
                        // replacing files before the failure occurred.
                        if (stagedUpdateApplied && stagedUpdate != null)
                        {
                            // Puts back the files that existed before the update and deletes the
                            // ones the update added, using the list recorded while backing up.
                            Log("Restoring previous MovieRenamer installation.");
                            RestoreBackup(stagedUpdate);

                            // If the Registry can be rolled back reliably, restore
                            // the previous version here.
                            var previousExePath = GetSafeUpdatePath(
                                stagedUpdate.BackupDirectory,
                                _appExe);

                            if (File.Exists(previousExePath))
                            {
                                var restoredVersion = FileVersionInfo.GetVersionInfo(previousExePath).FileVersion;

                                UpdateAppsAndFeaturesVersion(restoredVersion);

                                Log("Previous version restored: " + restoredVersion);
                            }
                        }

                        // If the original failure is an AggregateException, a rollback failure was
                        // reported. In that case, it is safer not to start Windows Services.
                        if (ex is AggregateException)
                        {
                            // ApplyStagedUpdate throws an AggregateException only when both the
                            // install and its own rollback failed, so the files on disk are in an
                            // unknown state and the processes are left stopped.
                            Log("CRITICAL: Previous installation could not be confirmed. "
                                + "Service and Tray will not be restarted.");
                        }
                        else
                        {
                            Log("Restarting MovieRenamer Service and Tray.");
                            // Uses _installPath, which is the same directory as installDir in the
                            // try block; installDir is out of scope here.
                            await StartMovieRenamerProcesses(_installPath);
                            Log("MovieRenamer recovery startup completed.");
                        }
                    }
                    catch (Exception recoveryEx)
                    {
                        // Recovery errors are only logged, and the process still exits with an
                        // error code below.
                        Log("CRITICAL: MovieRenamer recovery failed.");
                        Log(recoveryEx.ToString());
                    }
                }

                // A three-second wait keeps the error visible. Exit code 1 then tells the
                // launching process that the update failed.
                await Task.Delay(3000);

                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Posts the product, version and license key as JSON to an API whose base URL and key come
        /// from the embedded configuration. It returns early when either setting is empty and
        /// throws on a non-success status; the caller catches and logs all of these exceptions.
        /// </summary>
        private async Task ReportInstalledVersion(string version)
        {
            var baseUrl = GetAppSetting("ApiBaseUrl");
            var apiKey = GetAppSetting("MyApiKey");

            // GetAppSetting returns an empty string for an absent key, so missing settings end the
            // report quietly instead of throwing.
            if (string.IsNullOrWhiteSpace(baseUrl) || string.IsNullOrWhiteSpace(apiKey))
            {
                Log("Version-history reporting skipped. API configuration is incomplete.");
                return;
            }

            using var client = new HttpClient();

            // Relative request paths are resolved against this base using standard Uri rules. If
            // the base has no trailing slash, its last path segment is replaced by the request
            // path rather than extended.
            client.BaseAddress = new Uri(baseUrl);
            // The API key travels in a custom request header on every request sent by this client.
            client.DefaultRequestHeaders.Add("x-api-key", apiKey);

            // The anonymous type serializes with its property names exactly as written, giving the
            // JSON keys product, version and licenseKey.
            var payload = new
            {
                product = _product,
                version = version,
                licenseKey = _serialNumber
            };

            var json = JsonSerializer.Serialize(payload);

            using var content = new StringContent(
                json,
                System.Text.Encoding.UTF8,
                "application/json");

            Log($"Reporting installed version. " +
                $"Product: {_product}, Version: {version}");


            // "product-version" is a relative path resolved against BaseAddress as described
            // above.
            using var response = await client.PostAsync("product-version", content);

            // The body is read before the status check, so it can be included in the error
            // message.
            var responseText = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                // The exception message carries the numeric status code and the response body, and
                // the caller logs that message.
                throw new HttpRequestException(
                    $"StripeAPI returned {(int)response.StatusCode}: {responseText}");
            }

            Log("Version-history reporting successful. " + responseText);
        }


        ///////////////////////////////////////////////
        // GET UPDATE INFO
        ///////////////////////////////////////////////

        private async Task<UpdaterInfo> GetUpdaterInfo()
        {
            // The app folder name comes from the updater's own executable name, not from
            // _installPath. Replace removes every "-Update", so "Foo-Update.exe" gives "Foo".
            var appName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            appName = appName.Replace("-Update", "");

            // The manifest lists the files to download, with their sizes, and any dependency
            // installers to run.
            var url = $"{UrlUpdateInfo}/{appName}/updater.json";

            Log("Downloading " + url);

            using var client = new HttpClient();

            var json = await client.GetStringAsync(url);

            // Case-insensitive matching lets the JSON keys differ in case from the C# property
            // names.
            return JsonSerializer.Deserialize<UpdaterInfo>(
                json,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });
        }

        ///////////////////////////////////////////////
        // GET VERSION INFO
        ///////////////////////////////////////////////

        private async Task<AppUpdateInfo> GetVersionInfo()
        {
            // Uses the same name derivation as GetUpdaterInfo. The descriptor's BaseUrl is the
            // prefix for every file and dependency download URL.
            var appName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            appName = appName.Replace("-Update", "");

            var url = $"{UrlUpdateInfo}/{appName}/version.json";

            Log("Downloading " + url);

            using var client = new HttpClient();

            var json = await client.GetStringAsync(url);

            return JsonSerializer.Deserialize<AppUpdateInfo>(
                json,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });
        }

        ///////////////////////////////////////////////
        // DOWNLOAD FILE
        ///////////////////////////////////////////////

        private async Task DownloadFile(string url, string destination, IProgress<long>? progress)
        {
            Log("HTTP GET " + url);

            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                // LocalPath turns the URI into an operating-system path for File.Copy.
                var sourcePath = new Uri(url).LocalPath;

                Log("Copying local file " + sourcePath + " to " + destination);

                File.Copy(sourcePath, destination, true);

                Log("Local file copy complete.");

                return;
            }

            using var client = new HttpClient();

            // ResponseHeadersRead returns as soon as the headers arrive, so the body is streamed
            // in chunks instead of being buffered in memory first.
            using var response = await client.GetAsync(
                url,
                HttpCompletionOption.ResponseHeadersRead);

            // Throws for a non-success status before the destination file is created, so no empty
            // file is left behind.
            response.EnsureSuccessStatusCode();

            // Logged only. Progress percentages use the manifest sizes, not this header.
            Log($"Content-Length = {response.Content.Headers.ContentLength}");

            using var stream = await response.Content.ReadAsStreamAsync();

            Log("Creating " + destination);

            // FileMode.Create truncates an existing file, and FileShare.None blocks other access
            // while the file is being written.
            using var file = new FileStream(
                destination,
                FileMode.Create,
                FileAccess.Write,
                FileShare.None);

            var buffer = new byte[8192];
            long totalRead = 0;

            int read;

            // The progress callback receives the running total for this file, not the size of each
            // chunk. Chunks of 8192 and 4000 bytes report 8192 and then 12192.
            while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                await file.WriteAsync(buffer, 0, read);
                totalRead += read;
                progress?.Report(totalRead);
            }

            Log($"Downloaded {totalRead:N0} bytes.");
        }

        ///////////////////////////////////////////////
        // UI
        ///////////////////////////////////////////////

        private void UpdateStatus(string text)
        {
            // Any exception from setting the label text is logged and rethrown, so it ends the
            // update through the caller's catch.
            try
            {
                labelStatus.Text = text;
            }
            catch (Exception ex)
            {
                Log("UpdateStatus exception:");
                Log(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Appends one line per call to a per-app log under the user's local application data
        /// folder. Each line starts with a bracketed local timestamp in year-month-day and 24-hour
        /// time. Every exception is swallowed, so a failure to log never interrupts the update.
        /// </summary>
        public void Log(string message)
        {
            try
            {
                var logDir = Path.Combine(
                    Environment.GetFolderPath(
                        Environment.SpecialFolder.LocalApplicationData),
                    "NORROVODeployV2");

                // Creating a directory that already exists does nothing, so this is repeated on
                // every call.
                Directory.CreateDirectory(logDir);

                var logFile = Path.Combine(logDir, _logFileName);

                // The file is opened and closed on each call, so no handle is kept between log
                // lines.
                File.AppendAllText(
                    logFile,
                    $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] | " +
                    $"{message}{Environment.NewLine}");
            }
            catch
            {
                // Never let logging break updating
            }
        }

        /// <summary>
        /// Tries to open the file for exclusive read and write access. Only an IOException on an
        /// existing file counts as locked. A missing file, denied access or any other failure
        /// returns false, which ends the caller's wait loop.
        /// </summary>
        private static bool IsLocked(string filePath)
        {
            try
            {
                using var stream = File.Open(
                    filePath,
                    FileMode.Open,
                    FileAccess.ReadWrite,
                    FileShare.None);

                return false;
            }
            catch (IOException) when (File.Exists(filePath))
            {
                return true;
            }
            catch
            {
                // This covers the missing-file case, because the when filter above rejects
                // IOExceptions for files that do not exist.
                return false;
            }
        }




        

        /// <summary>
        /// Stops the Tray first and then the Service. If the Service cannot be stopped after the
        /// Tray was stopped, the Tray is started again, so the user is not left with only the
        /// Service running. The original exception is then rethrown.
        /// </summary>
        private async Task StopMovieRenamerProcesses()
        {
            var trayStopped = false;

            try
            {
                ///////////////////////////////////////////////
                // Stop the Tray first
                ///////////////////////////////////////////////

                trayStopped = StopProcessByName("MovieRenamer.Tray");

                ///////////////////////////////////////////////
                // Then stop the Service
                ///////////////////////////////////////////////

                StopProcessByName("MovieRenamer.Service");
            }
            catch
            {
                // If the tray was stopped but the service could not
                // be stopped, restart the tray before reporting failure.
                if (trayStopped)
                {
                    try
                    {
                        Log("Service shutdown failed. Restarting Tray.");

                        // A restart failure is logged and not thrown, so the exception that
                        // propagates is the original stop failure.
                        await StartMovieRenamerTray(_installPath);
                    }
                    catch (Exception restartEx)
                    {
                        Log("CRITICAL: Unable to restart Tray after partial shutdown.");
                        Log(restartEx.ToString());
                    }
                }

                throw;
            }
        }

        /// <summary>
        /// Kills every process that matches the name, together with its child processes, and waits
        /// for each one to exit. It returns false when none is running and true when at least one
        /// was stopped. The first process that fails to stop throws and skips the rest.
        /// </summary>
        private bool StopProcessByName(string processName)
        {
            // On Unix, processes are matched by scanning each one's command line for the .exe
            // name; on Windows, they are matched by process name, which excludes the extension.
            var processes = Environment.OSVersion.Platform == PlatformID.Unix
                ? Process.GetProcesses().Where(p => CommandLineRuns(p.Id, processName + ".exe")).ToArray()
                : Process.GetProcessesByName(processName);

            // A missing process is not an error: returning false tells StopMovieRenamerProcesses
            // that there is nothing to restart.
            if (processes.Length == 0)
            {
                Log(processName + " is not running.");
                return false;
            }

            var stoppedAnyProcess = false;

            foreach (var process in processes)
            {
                using (process)
                {
                    try
                    {
                        Log($"Stopping {processName}, PID {process.Id}...");

                        // Killing the whole tree also ends any child processes the target started.
                        process.Kill(entireProcessTree: true);

                        // Waits up to 10 seconds on Windows, or polls the command line on Unix. A
                        // process that is still running after that counts as a failure.
                        if (!WaitForExit(process, processName + ".exe"))
                        {
                            throw new TimeoutException(
                                $"Timed out waiting for {processName} to exit.");
                        }

                        Log($"{processName}, PID {process.Id}, stopped.");

                        stoppedAnyProcess = true;
                    }
                    catch (Exception ex)
                    {
                        Log($"Failed to stop {processName}, PID {process.Id}: {ex}");
                        // Rethrowing ends the loop, so later processes with the same name are not
                        // attempted.
                        throw;
                    }
                }
            }

            return stoppedAnyProcess;
        }

        // Under Mono every managed process is named after the runtime; its command line (/proc/<pid>/cmdline) names the .exe.
        private static bool CommandLineRuns(int pid, string exe)
        {
            // The command line is split at NUL characters, and the file-name part of each argument
            // is compared exactly, with case. For example, the arguments "/usr/bin/mono" and
            // "/opt/app/X.exe" match "X.exe". An unreadable or missing /proc entry returns false,
            // so a process that has vanished counts as not running.
            try { return File.ReadAllText($"/proc/{pid}/cmdline").Split('\0').Any(arg => Path.GetFileName(arg) == exe); }
            catch (Exception) { return false; }
        }

        // Mono cannot wait for a process that it did not start: under Unix the wait lasts while the pid runs the .exe.
        private static bool WaitForExit(Process process, string exe)
        {
            // On Windows, this is the standard wait with a 10000 ms limit.
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return process.WaitForExit(10000);

            // Polls every 100 ms for at most about 100 rounds, stopping early once the process id
            // no longer runs the executable.
            for (var waited = 0; waited < 10000 && CommandLineRuns(process.Id, exe); waited += 100)
                Thread.Sleep(100);
            // Checks once more after the loop, so a process that exits during the last sleep still
            // counts as stopped.
            return !CommandLineRuns(process.Id, exe);
        }

        /// <summary>
        /// Starts the Tray from the install directory and treats it as started only if it is still
        /// running one second later. A missing executable, a null start result or an early exit
        /// throws.
        /// </summary>
        private async Task StartMovieRenamerTray(string installDir)
        {
            var trayPath = Path.Combine(installDir, @"MovieRenamer.Tray.exe");

            if (!File.Exists(trayPath))
            {
                throw new FileNotFoundException(
                    "MovieRenamer Tray executable not found.",
                    trayPath);
            }

            Log("Starting MovieRenamer Tray...");

            var psi = new ProcessStartInfo
            {
                FileName = trayPath,
                WorkingDirectory = installDir,
                UseShellExecute = true
            };

            // Process.Start can return null when no new process is created, which is turned into
            // an exception here.
            using var trayProcess =
                Process.Start(psi)
                ?? throw new InvalidOperationException(
                    "Unable to start MovieRenamer Tray.");

            await Task.Delay(1000);

            // Refresh discards cached process data, so HasExited and ExitCode reflect the current
            // state.
            trayProcess.Refresh();

            if (trayProcess.HasExited)
            {
                throw new InvalidOperationException(
                    $"MovieRenamer Tray exited during startup. " +
                    $"Exit code: {trayProcess.ExitCode}");
            }

            Log("MovieRenamer Tray started.");
        }

        /// <summary>
        /// Starts the Service, checks that it is still running after 1.5 seconds, and then starts
        /// the Tray. This is the reverse of the stop order, so the Tray comes up after the Service
        /// is running.
        /// </summary>
        private async Task StartMovieRenamerProcesses(string installDir)
        {
            var servicePath = Path.Combine(installDir, "MovieRenamer.Service.exe");

            if (!File.Exists(servicePath))
            {
                throw new FileNotFoundException(
                    "MovieRenamer Service executable not found.",
                    servicePath);
            }

            Log("Starting MovieRenamer Service...");

            var psi = new ProcessStartInfo
            {
                FileName = servicePath,
                WorkingDirectory = installDir,
                UseShellExecute = true
            };

            using var serviceProcess =
                Process.Start(psi)
                ?? throw new InvalidOperationException(
                    "Unable to start MovieRenamer Service.");

            await Task.Delay(1500);

            serviceProcess.Refresh();

            if (serviceProcess.HasExited)
            {
                throw new InvalidOperationException(
                    $"MovieRenamer Service exited during startup. " +
                    $"Exit code: {serviceProcess.ExitCode}");
            }

            Log("MovieRenamer Service started.");

            await StartMovieRenamerTray(installDir);
        }











        public void UpdateAppsAndFeaturesVersion(string version)
        {
            using var key = Registry.CurrentUser.OpenSubKey(_uninstallKey, true);

            // A missing entry returns without error, so the update still succeeds when no per-user
            // uninstall entry exists.
            if (key == null)
                return;

            key.SetValue("DisplayVersion", version);
            key.SetValue("DisplayName", _appName + " version " + version);

            key.SetValue("Publisher", Publisher);
            key.SetValue("URLInfoAbout", UrlInfoAbout);
            key.SetValue("URLUpdateInfo", UrlUpdateInfo);
            key.SetValue("HelpLink", HelpLink);

            // Parsing happens after the string values are written, so a null or non-numeric
            // version throws with the display values already changed.
            var ver = System.Version.Parse(version);

            key.SetValue("VersionMajor", ver.Major, RegistryValueKind.DWord);
            key.SetValue("VersionMinor", ver.Minor, RegistryValueKind.DWord);

            // The date is stored as an eight-digit yyyyMMdd string of the local date.
            key.SetValue(
                "InstallDate",
                DateTime.Now.ToString("yyyyMMdd"),
                RegistryValueKind.String);
        }









        /// <summary>
        /// Installs each dependency listed in the manifest in order: downloads its installer to the
        /// temp folder, runs it hidden with the given arguments, waits for it and deletes the
        /// installer afterwards. A nonzero exit code, a missing file name or any other error is
        /// logged and ends the whole update.
        /// </summary>
        private async Task InstallDependencies(
            AppUpdateInfo versionInfo,
            UpdaterInfo updaterInfo)
        {
            if (updaterInfo.Dependencies == null ||
                updaterInfo.Dependencies.Count == 0)
            {
                Log("No dependencies to install.");
                return;
            }

            foreach (var dependency in updaterInfo.Dependencies)
            {
                // A dependency with no file name throws before anything is downloaded for it.
                if (string.IsNullOrWhiteSpace(dependency.File))
                {
                    throw new InvalidOperationException(
                        "Dependency '" + dependency.Name + "' has no installer file.");
                }

                // Only the file name is kept, so an installer listed under subfolders is still
                // saved directly in the temp folder.
                var fileName = Path.GetFileName(dependency.File);

                var tempPath = Path.Combine(
                    Path.GetTempPath(),
                    fileName);

                var sourceUrl =
                    versionInfo.BaseUrl + "/" + dependency.File;

                Log("");
                Log("Installing dependency: " + dependency.Name);
                Log("Source    : " + sourceUrl);
                Log("Temporary : " + tempPath);
                Log("Arguments : " + dependency.Arguments);

                try
                {
                    UpdateStatus("Installing " + dependency.Name + "...");

                    // A stale copy from an earlier run is removed, so the installer run is always
                    // the one just downloaded.
                    if (File.Exists(tempPath))
                    {
                        File.Delete(tempPath);
                    }

                    await DownloadFile(sourceUrl, tempPath, null);

                    Log("Dependency downloaded: " + tempPath);

                    using var process = new Process();

                    // Without shell execute, the downloaded file is started directly as a program,
                    // and CreateNoWindow keeps its console hidden.
                    process.StartInfo = new ProcessStartInfo
                    {
                        FileName = tempPath,
                        Arguments = dependency.Arguments ?? "",
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden
                    };

                    Log("Starting dependency installer: " + fileName);

                    process.Start();

                    // The wait has no time limit, so a hung installer blocks the update.
                    await process.WaitForExitAsync();

                    Log($"Dependency installer exit code: " +
                        $"{process.ExitCode}");

                    // Any nonzero exit code counts as failure.
                    if (process.ExitCode != 0)
                    {
                        throw new InvalidOperationException(
                            $"Dependency installer '{dependency.Name}' " +
                            $"failed with exit code " +
                            $"{process.ExitCode}.");
                    }

                    Log("Dependency installed successfully: " +
                        dependency.Name);
                }
                catch (Exception ex)
                {
                    Log("FAILED installing dependency: " +
                        dependency.Name);

                    Log(ex.ToString());

                    throw;
                }
                finally
                {
                    // Keep the updater disk footprint small.
                    try
                    {
                        // Runs after both success and failure. A deletion error is logged and
                        // never replaces the original exception.
                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                            Log("Deleted temporary dependency installer: " + tempPath);
                        }
                    }
                    catch (Exception cleanupEx)
                    {
                        Log("Could not delete temporary dependency installer: " + cleanupEx.Message);
                    }
                }
            }
        }










        /// <summary>
        /// Resolves a relative manifest path under a root and throws if the result is empty, rooted
        /// or outside the root. For example, with the root "C:\App", "sub\a.dll" gives
        /// "C:\App\sub\a.dll", while "..\a.dll" gives "C:\a.dll", which does not start with
        /// "C:\App\" and throws.
        /// </summary>
        private static string GetSafeUpdatePath(string root, string relativePath)
        {
            if (string.IsNullOrWhiteSpace(relativePath) ||
                Path.IsPathRooted(relativePath))
            {
                throw new InvalidOperationException(
                    "Invalid update file path: " + relativePath);
            }

            // Exactly one trailing separator is appended, so the prefix test cannot match a
            // sibling folder. For example, "C:\App2\x" does not start with "C:\App\".
            var fullRoot = Path.GetFullPath(root)
                .TrimEnd(Path.DirectorySeparatorChar);

            fullRoot += Path.DirectorySeparatorChar;

            var fullPath = Path.GetFullPath(
                Path.Combine(fullRoot, relativePath));

            // The prefix check ignores case, matching how Windows paths compare.
            if (!fullPath.StartsWith(
                fullRoot,
                StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(
                    "Update file path is outside the permitted directory: "
                    + relativePath);
            }

            return fullPath;
        }




        /// <summary>
        /// Downloads every manifest file into a fresh temporary staging folder, checks that each
        /// file has its manifest size, then runs the dependency installers. It returns the staging
        /// record that ApplyStagedUpdate and RestoreBackup use. On any failure, the entire per-run
        /// folder is deleted and the exception is rethrown.
        /// </summary>
        private async Task<StagedUpdate> DownloadUpdateToStaging(
            AppUpdateInfo versionInfo)
        {
            var updaterInfo = await GetUpdaterInfo();

            if (updaterInfo.Files == null ||
                updaterInfo.Files.Count == 0)
            {
                throw new InvalidOperationException(
                    "updater.json contains no files.");
            }

            // The GUID in "N" format is 32 hex digits, which gives each run its own folder.
            // Staging and Backup are siblings inside it, so CleanupStagedUpdate can delete both
            // through their parent.
            var updateRoot = Path.Combine(
                Path.GetTempPath(),
                "NORROVOUpdater",
                _appName,
                Guid.NewGuid().ToString("N"));

            var stagingDirectory = Path.Combine(
                updateRoot,
                "Staging");

            var backupDirectory = Path.Combine(
                updateRoot,
                "Backup");

            // Only the staging folder is created here. The backup folder is created when the
            // update is applied.
            Directory.CreateDirectory(stagingDirectory);

            var stagedUpdate = new StagedUpdate
            {
                StagingDirectory = stagingDirectory,
                BackupDirectory = backupDirectory,
                UpdaterInfo = updaterInfo
            };

            try
            {
                // The sum of the manifest sizes is the denominator for the percentage. Files
                // listed with size 0 add nothing, and a total of 0 shows 100%.
                var totalBytes =
                    updaterInfo.Files.Sum(
                        f => f.Size);

                var downloadedBytes = 0L;

                Log("Project: " + versionInfo.Project);
                Log("Version: " + versionInfo.Version);
                Log($"Number of files to stage: {updaterInfo.Files.Count}");

                // Duplicate names are checked before any download begins, so a bad manifest fails
                // without network traffic. The check ignores case, so "A.dll" and "a.dll" collide.
                var manifestFiles = new HashSet<string>(
                    StringComparer.OrdinalIgnoreCase);

                foreach (var file in updaterInfo.Files)
                {
                    if (!manifestFiles.Add(file.Name))
                    {
                        throw new InvalidOperationException(
                            "Duplicate update file in manifest: " + file.Name);
                    }
                }

                var fileNumber = 0;

                foreach (var file in updaterInfo.Files)
                {
                    fileNumber++;

                    var sourceUrl =
                        versionInfo.BaseUrl + "/" + file.Name;

                    // Sanitizes relative paths too.
                    var destination = GetSafeUpdatePath(
                        stagingDirectory,
                        file.Name);

                    var destinationDirectory =
                        Path.GetDirectoryName(destination);

                    if (!string.IsNullOrEmpty(destinationDirectory))
                    {
                        Directory.CreateDirectory(destinationDirectory);
                    }

                    Log($"Staging {file.Name} ({fileNumber} of {updaterInfo.Files.Count})");
                    Log("Source: " + sourceUrl);
                    Log("Staging destination: " + destination);

                    // Each file gets its own snapshot of the bytes completed before it. Progress
                    // callbacks are posted to the UI thread and can run after downloadedBytes has
                    // already moved on to the next file.
                    var completedBytes = downloadedBytes;

                    var progressHandler =
                        new Progress<long>(currentFileBytes =>
                        {
                            var totalBytesRead =
                                completedBytes + currentFileBytes;

                            // For example, with a total of 2000 bytes, 1000 completed and 500 read
                            // from the current file, (1500 × 100) / 2000 gives 75%.
                            var percentage =
                                totalBytes > 0
                                    ? (int)Math.Round(
                                        (totalBytesRead * 100.0) / totalBytes)
                                    : 100;

                            percentage =
                                Math.Clamp(percentage, 0, 100);

                            // The Progress object was created on the UI thread, so this callback
                            // runs there and can update the controls directly.
                            progressBar.Value = percentage;
                            labelPercent.Text = $"{percentage}%";
                        });

                    try
                    {
                        await DownloadFile(
                            sourceUrl,
                            destination,
                            progressHandler);

                        var fileInfo =
                            new FileInfo(destination);

                        // The size check applies only when the manifest gives a positive size; a
                        // size of 0 accepts any length.
                        if (file.Size > 0 &&
                            fileInfo.Length != file.Size)
                        {
                            throw new InvalidOperationException(
                                $"File size mismatch for {file.Name}. " +
                                $"Expected {file.Size:N0} bytes, " +
                                $"received {fileInfo.Length:N0} bytes.");
                        }

                        // The actual length on disk is added here, which always equals the
                        // manifest size whenever that size is positive.
                        downloadedBytes += fileInfo.Length;

                        Log($"Staged {file.Name}: " +
                            $"{fileInfo.Length:N0} bytes.");
                    }
                    catch (Exception ex)
                    {
                        Log("FAILED staging " + file.Name);
                        Log(ex.ToString());
                        throw;
                    }
                }

                Log("Installing application dependencies...");
                // Dependencies are installed after every file is staged but before any process is
                // stopped. A failure here also deletes the staging folder.
                await InstallDependencies(
                    versionInfo,
                    updaterInfo);
                Log("Dependency installation completed.");

                progressBar.Value = 100;
                labelPercent.Text = "100%";

                Log("All update files successfully staged.");

                UpdateStatus("All update files downloaded successfully.");

                return stagedUpdate;
            }
            catch
            {
                // Remove the partially staged update only.
                if (Directory.Exists(updateRoot))
                {
                    // Deletes the per-run root with everything inside it, including files staged
                    // before the failure.
                    Directory.Delete(updateRoot, true);
                }

                throw;
            }
        }




        /// <summary>
        /// Copies staged files over the install directory in two passes. The first pass checks that
        /// every staged file exists and backs up each installed file that will be replaced,
        /// recording its name. The second pass copies the files in. If a copy fails, RestoreBackup
        /// runs; if the restore also fails, both exceptions are thrown together as an
        /// AggregateException, and otherwise the original exception is rethrown.
        /// </summary>
        private void ApplyStagedUpdate(StagedUpdate stagedUpdate)
        {
            var installDirectory = _installPath;

            Log("Preparing to apply staged update.");

            // The backup folder must exist before the copies below, even when no installed file
            // needs backing up.
            Directory.CreateDirectory(stagedUpdate.BackupDirectory);

            // First verify that every staged file still exists and back up any
            // existing installed files. This prevents the application from being
            // left in a partially updated state.
            foreach (var file in stagedUpdate.UpdaterInfo.Files)
            {
                var sourcePath = GetSafeUpdatePath(
                    stagedUpdate.StagingDirectory,
                    file.Name);

                var installedPath = GetSafeUpdatePath(
                    installDirectory,
                    file.Name);

                var backupPath = GetSafeUpdatePath(
                    stagedUpdate.BackupDirectory,
                    file.Name);

                // A missing staged file throws during the backup pass, before any installed file
                // has been overwritten.
                if (!File.Exists(sourcePath))
                {
                    throw new FileNotFoundException(
                        "Staged update file is missing: " + file.Name,
                        sourcePath);
                }

                if (File.Exists(installedPath))
                {
                    var backupDirectory = Path.GetDirectoryName(backupPath);

                    if (!string.IsNullOrEmpty(backupDirectory))
                    {
                        Directory.CreateDirectory(backupDirectory);
                    }

                    // Overwriting lets an existing backup file be replaced by the current
                    // installed version.
                    File.Copy(installedPath, backupPath, true);

                    // RestoreBackup uses this set to decide whether a file gets restored from
                    // backup or deleted.
                    stagedUpdate.ExistingFiles.Add(file.Name);

                    Log("Backed up " + file.Name + ".");
                }
            }

            try
            {
                // Paths are resolved again with the same checks, so every target stays inside the
                // install directory.
                foreach (var file in stagedUpdate.UpdaterInfo.Files)
                {
                    var sourcePath = GetSafeUpdatePath(
                        stagedUpdate.StagingDirectory,
                        file.Name);

                    var destinationPath = GetSafeUpdatePath(
                        installDirectory,
                        file.Name);

                    var destinationDirectory = Path.GetDirectoryName(
                        destinationPath);

                    if (!string.IsNullOrEmpty(destinationDirectory))
                    {
                        Directory.CreateDirectory(destinationDirectory);
                    }

                    File.Copy(
                        sourcePath,
                        destinationPath,
                        true);

                    Log("Installed " + file.Name + ".");
                }

                Log("All staged update files successfully installed.");
            }
            catch (Exception applyEx)
            {
                Log("Installation failed. Attempting to restore previous files.");
                Log(applyEx.ToString());

                try
                {
                    // The restore covers every manifest file, including any not copied yet: their
                    // backups match what is installed, and files the update added are removed if
                    // present.
                    RestoreBackup(stagedUpdate);
                }
                catch (Exception restoreEx)
                {
                    Log("CRITICAL: Rollback failed.");
                    Log(restoreEx.ToString());

                    // Both the install error and the restore error are kept. The Shown handler
                    // treats this exception type as "state unknown" and does not restart the
                    // processes.
                    throw new AggregateException(
                        "Update installation failed and rollback was unsuccessful.",
                        applyEx,
                        restoreEx);
                }

                // After a successful restore, the original exception is rethrown, so the caller
                // sees the real cause.
                throw;
            }
        }


        /// <summary>
        /// Walks every manifest file: files recorded as existing before the update are copied back
        /// from the backup, and files the update created are deleted. A missing backup throws at
        /// once and leaves the remaining files as they are.
        /// </summary>
        private void RestoreBackup(StagedUpdate stagedUpdate)
        {
            Log("Restoring previous application files.");

            foreach (var file in stagedUpdate.UpdaterInfo.Files)
            {
                var installedPath = GetSafeUpdatePath(
                    _installPath,
                    file.Name);

                // The set ignores case, matching the manifest check during staging.
                if (stagedUpdate.ExistingFiles.Contains(file.Name))
                {
                    var backupPath = GetSafeUpdatePath(
                        stagedUpdate.BackupDirectory,
                        file.Name);

                    if (!File.Exists(backupPath))
                    {
                        throw new FileNotFoundException(
                            "Backup file is missing: " + file.Name,
                            backupPath);
                    }

                    var directory = Path.GetDirectoryName(installedPath);

                    if (!string.IsNullOrEmpty(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    // Overwriting replaces whatever version the update had already copied into the
                    // install directory.
                    File.Copy(backupPath, installedPath, true);

                    Log("Restored " + file.Name + ".");
                }
                else if (File.Exists(installedPath))
                {
                    // The file did not exist before the update,
                    // so remove it if the installation created it.
                    File.Delete(installedPath);

                    Log("Removed newly installed file " + file.Name + ".");
                }
            }

            Log("Previous application files restored successfully.");
        }


        /// <summary>
        /// The parent of the staging folder is the per-run root, so deleting it also removes the
        /// backup folder.
        /// </summary>
        private void CleanupStagedUpdate(StagedUpdate stagedUpdate)
        {
            var updateRoot = Directory.GetParent(
                stagedUpdate.StagingDirectory)!.FullName;

            if (Directory.Exists(updateRoot))
            {
                Directory.Delete(updateRoot, true);

                Log("Staging and backup files removed.");
            }
        }




        ///////////////////////////////////////////////
        // INSTALL UPDATE
        ///////////////////////////////////////////////

        private async Task InstallUpdate(AppUpdateInfo versionInfo)
        {
            // Downloads the manifest, runs the dependency installers, and then downloads each file
            // directly over its installed copy, with a progress percentage based on the manifest
            // sizes. Any failure is logged and rethrown to the Shown handler.
            var updaterInfo = await GetUpdaterInfo();

            if (updaterInfo.Files == null ||
                updaterInfo.Files.Count == 0)
            {
                throw new InvalidOperationException(
                    "updater.json contains no files.");
            }

            // On this path, dependencies are installed before any application file is downloaded.
            await InstallDependencies(
                versionInfo,
                updaterInfo);

            var totalBytes =
                updaterInfo.Files.Sum(f => f.Size);

            var downloadedBytes = 0L;

            Log("Project: " + versionInfo.Project);
            Log("Version: " + versionInfo.Version);
            Log("BaseUrl: " + versionInfo.BaseUrl);
            Log($"Number of files to update: {updaterInfo.Files.Count}");

            var fileNumber = 0;

            foreach (var file in updaterInfo.Files)
            {
                fileNumber++;

                UpdateStatus("Downloading update...");

                Log($"Starting download of {file.Name} ({fileNumber} of {updaterInfo.Files.Count})");

                var sourceUrl =
                    versionInfo.BaseUrl + "/" + file.Name;

                // The manifest name is combined directly with the install directory; subfolders in
                // the name are created below.
                var destination = Path.Combine(
                    _installPath,
                    file.Name);

                var destinationDirectory = Path.GetDirectoryName(destination);

                if (!string.IsNullOrEmpty(destinationDirectory))
                {
                    Directory.CreateDirectory(destinationDirectory);
                }

                Log("File       : " + file.Name);
                Log("Source     : " + sourceUrl);
                Log("Destination: " + destination);

                try
                {
                    // A per-file snapshot, for the same reason as in staging: queued progress
                    // callbacks must not see later updates to downloadedBytes.
                    var completedBytes = downloadedBytes;

                    var progressHandler =
                        new Progress<long>(currentFileBytes =>
                        {
                            var totalBytesRead =
                                completedBytes + currentFileBytes;

                            var percentage =
                                totalBytes > 0
                                    ? (int)Math.Round(
                                        (totalBytesRead * 100.0) / totalBytes)
                                    : 100;

                            percentage = Math.Clamp(percentage, 0, 100);

                            // A failure while updating the controls is logged and rethrown from
                            // the callback.
                            try
                            {
                                progressBar.Value = percentage;
                                labelPercent.Text = $"{percentage}%";
                            }
                            catch (Exception ex)
                            {
                                Log("Progress update exception:");
                                Log(ex.ToString());
                                throw;
                            }
                        });

                    await DownloadFile(sourceUrl, destination, progressHandler);

                    // The manifest size is added, not the bytes actually received. After three
                    // files of 100 bytes each out of a total of 300, the bar reads round(300 × 100
                    // / 300) = 100%.
                    downloadedBytes += file.Size;

                    var finalPercentage =
                        totalBytes > 0
                            ? (int)Math.Round((downloadedBytes * 100.0) / totalBytes)
                            : 100;

                    finalPercentage = Math.Clamp(finalPercentage, 0, 100);
                    progressBar.Value = finalPercentage;
                    labelPercent.Text = $"{finalPercentage}%";

                }
                catch (Exception ex)
                {
                    Log("FAILED downloading: " + file.Name);
                    Log("URL: " + sourceUrl);
                    Log(ex.ToString());

                    throw; // let the outer catch report the failure and exit
                }

                // Reads the version resource of each downloaded file for the log only; files
                // without one log an empty value.
                var fileVersionInfo = FileVersionInfo.GetVersionInfo(destination);

                Log("Downloaded file version: " + fileVersionInfo.FileVersion);
                Log("Downloaded " + file.Name);
            }

            progressBar.Value = 100;
            labelPercent.Text = "100%";

            UpdateStatus("Update is complete. Launching application...");
            // DoEvents processes pending window messages, so the status text repaints before the
            // short delay.
            Application.DoEvents();

            await Task.Delay(250);
        }

        /// <summary>
        /// Loads the XML configuration embedded in the assembly and returns the value attribute of
        /// the first appSettings/add element whose key matches. It returns an empty string when the
        /// key, its value or the section is missing, and throws if the resource is absent.
        /// </summary>
        private string GetAppSetting(string key)
        {
            const string resourceName = "NORROVOUpdater.App.config";

            using var stream =
                Assembly.GetExecutingAssembly()
                .GetManifestResourceStream(resourceName);

            if (stream == null)
            {
                throw new InvalidOperationException(
                    "Embedded configuration resource not found: " + resourceName);
            }

            var doc = XDocument.Load(stream);

            // Each null-conditional step ends the chain early, and ?? turns any such null into an
            // empty string.
            return doc.Root?
                .Element("appSettings")?
                .Elements("add")
                .FirstOrDefault(
                    x => (string?)x.Attribute("key") == key)?
                .Attribute("value")?
                .Value ?? string.Empty;
        }

        /// <summary>
        /// Holds the staging and backup folder paths, the manifest they came from, and the names of
        /// files that existed before the update; DownloadUpdateToStaging creates it, and
        /// ApplyStagedUpdate, RestoreBackup and CleanupStagedUpdate share it.
        /// </summary>
        private sealed class StagedUpdate
        {
            public required string StagingDirectory { get; init; }
            public required string BackupDirectory { get; init; }
            public required UpdaterInfo UpdaterInfo { get; init; }

            /// <summary>
            /// Filled by ApplyStagedUpdate while backing up. The comparison ignores case, so a
            /// lookup matches whatever case the manifest uses.
            /// </summary>
            public HashSet<string> ExistingFiles { get; } =
                new(StringComparer.OrdinalIgnoreCase);
        }
    }
}
