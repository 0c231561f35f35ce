using System.Diagnostics;
using System.IO.Pipes;
using System.Reflection;
using System.Text;
using System.Text.Json;
using log4net;
using MovieRenamer.Core;
using MovieRenamer.Core.Configuration;
using MovieRenamer.Core.Helpers;
using MovieRenamer.Core.Models;
using MovieRenamer.Core.Parser;
using MovieRenamer.Core.Services;
using MovieRenamer.Protocol.Models;

namespace MovieRenamer.Service
{
    /// <summary>
    /// MovieRenamer.Service.exe: scans SourceFolder every ScanIntervalMinutes, renames each video through the
    /// Core into TargetFolder or TargetTVFolder, and answers the Tray's status and interval requests on the pipe.
    /// </summary>
    internal static class Program
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType!);

        // MovieRenamer.exe's settings.xml and cleanup rules, which the Tray edits too.
        private static readonly SettingsManager SettingsManager = new SettingsManager(Utilities.settingsPath);
        private static readonly CleanupRulesManager CleanupRulesManager = new CleanupRulesManager(Utilities.appDataPath);
        /// <summary>
        /// NextScanTime starts at now, so the first scan runs as soon as Main reaches its loop.
        /// </summary>
        private static readonly ServiceStatus Status = new ServiceStatus { State = ServiceState.Running, IsRunning = true, NextScanTime = DateTime.Now };

        private static void Main()
        {
            // The app's log and licence data: the trial's count is shared with MovieRenamer.exe.
            Utilities.logFilePath = Path.Combine(Utilities.logFolder, $"MovieRenamer.Service_{DateTime.Now:yyyyMMdd_HHmmss}.log");
            Utilities.InitializeLogging();
            Cryptography.Initialize(Utilities.licenseDataPath);
            // Settings must be loaded before the interval is read from them.
            SettingsManager.LoadAndMigrate(out _);
            CleanupRulesManager.Load();
            Status.ScanIntervalMinutes = SettingsManager.Settings.ScanIntervalMinutes;
            // The Tray finds and stops this process by this id, which it reads from the status
            // reply.
            Status.ProcessId = Process.GetCurrentProcess().Id;

            // The pipe has its own thread so status requests are still answered during a long
            // scan.
            new Thread(ServePipe) { IsBackground = true }.Start();

            while (true)
            {
                // Polled once a second, so an interval change from the pipe takes effect within a
                // second.
                if (DateTime.Now >= Status.NextScanTime) Scan();
                Thread.Sleep(1000);
            }
        }

        private static void Scan()
        {
            var settings = SettingsManager.Settings;
            Status.State = ServiceState.Scanning;
            LogThis.Info($"Scanning '{settings.SourceFolder}'.");

            var license = Cryptography.Get_LicenseData();
            if (license is null)
                LogThis.Warn("No licence data: MovieRenamer.exe has not been started here, so no trial is granted and nothing is renamed.");

            // The file list is taken in full before any file is renamed.
            foreach (var file in license is null ? [] : FileSystemService.Find_Files(settings.SourceFolder, settings.FileExtensions, () => false).ToList())
            {
                // Checked before each file, so the trial stops mid-scan once the limit is reached;
                // licensed copies skip the count.
                if (!Licensing.IsLicensed(license) && Licensing.TrialOperationsUsed() >= Utilities.TrialOperationLimit)
                {
                    LogThis.Warn($"The trial's {Utilities.TrialOperationLimit} renames are used: '{file.FullName}' is skipped.");
                    Status.FilesSkipped++;
                    continue;
                }

                try
                {
                    // Only "TV" goes to TargetTVFolder; every other type goes to TargetFolder.
                    var isTV = VideoNameParser.Get_VideoType(file.Name) == "TV";
                    // Waited for in turn, so each success is counted before the next file's trial
                    // check.
                    var result = new RenameService().RenameFileAsync(new RenameRequest
                    {
                        SourcePath = file.FullName,
                        TargetFolder = isTV ? settings.TargetTVFolder : settings.TargetFolder,
                        MovieFormat = settings.MovieFormat,
                        TVFormat = settings.TVFormat,
                        CleanupRules = CleanupRulesManager.Rules.Rules,
                        HistoryFilePath = Utilities.BasicHistoryPath,
                    }).GetAwaiter().GetResult();

                    // Only a successful rename uses up a trial operation.
                    if (result.Outcome == RenameOutcome.Success)
                    {
                        Status.FilesProcessed++;
                        Licensing.RecordTrialOperation();
                    }
                    else
                        Status.FilesSkipped++;
                }
                catch (Exception ex)
                {
                    // One failing file is counted as skipped and the scan goes on.
                    LogThis.Error($"Error renaming '{file.FullName}'.", ex);
                    Status.FilesSkipped++;
                }
            }

            Status.LastScanTime = DateTime.Now;
            // Timed from the end of the scan: with 60 minutes, a scan ending at 10:05 makes the
            // next one due at 11:05.
            Status.NextScanTime = Status.LastScanTime.Value.AddMinutes(Status.ScanIntervalMinutes);
            Status.State = ServiceState.Running;
        }

        private static void ServePipe()
        {
            while (true)
            {
                try
                {
                    // A fresh instance per client, disposed after one reply; the loop then opens
                    // the next one.
                    using var pipe = new NamedPipeServerStream(PipeRequest.PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
                    pipe.WaitForConnection();
                    var request = JsonSerializer.Deserialize<PipeRequest>(new StreamReader(pipe, Encoding.UTF8).ReadLine()!)!;
                    var writer = new StreamWriter(pipe, new UTF8Encoding(false)) { AutoFlush = true };
                    writer.WriteLine(JsonSerializer.Serialize(Answer(request)));
                }
                catch (Exception ex)
                {
                    // Bad JSON, or a client leaving before it sends a line, lands here and the
                    // loop keeps serving.
                    LogThis.Error("Error answering on the pipe.", ex);
                }
            }
        }

        private static PipeResponse Answer(PipeRequest request)
        {
            if (request.Command == PipeRequest.SetScanInterval)
            {
                // A rejected request leaves Success false and changes nothing.
                if (request.ScanIntervalMinutes <= 0)
                    return new PipeResponse { Message = "The scan interval must be greater than zero.", Status = Status };

                Status.ScanIntervalMinutes = request.ScanIntervalMinutes;
                // Counted from the last scan, so a shorter interval can be due at once: last scan
                // 10:00, set to 15 at 10:30, next scan 10:15, which the main loop runs within a
                // second.
                Status.NextScanTime = (Status.LastScanTime ?? DateTime.Now).AddMinutes(request.ScanIntervalMinutes);
                SettingsManager.Settings.ScanIntervalMinutes = request.ScanIntervalMinutes;
                // Saved as well, so the interval survives a restart of the service.
                SettingsManager.Save();
                return new PipeResponse { Success = true, Message = $"Scan interval set to {request.ScanIntervalMinutes} minutes.", Status = Status };
            }

            // Any other command is a status request; the message is the state name.
            return new PipeResponse { Success = true, Message = Status.State.ToString(), Status = Status };
        }
    }
}
