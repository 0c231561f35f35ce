/*
 * Renames video files in the background, one BackgroundWorker per grid row, and writes each result
 * back to the shared file list and the form. Start_Worker queues a row, Worker_DoWork builds a
 * RenameRequest from the settings and the loaded cleanup rules and runs RenameService, and
 * Worker_RunWorkerCompleted maps the outcome onto that row's VideoFile. Running workers are
 * tracked in Utilities.bgws and the files they started in _batch. When the last worker completes,
 * source subfolders may be deleted, notifications go out for the batch, and SelectNextBatch checks
 * the next group of unprocessed files.
 */
using System.ComponentModel;
using MovieRenamer.Core.Configuration;
using MovieRenamer.Core.Helpers;
using MovieRenamer.Core.Models;
using MovieRenamer.Core.Parser;
using MovieRenamer.Core.Services;

namespace MovieRenamer
{
    public class BasicRenamer
    {
        private readonly RenamerForm _form;
        private readonly SettingsManager _settingsManager;
        private readonly List<string> _cleanupRules;
        /// <summary>
        /// Files started since the last batch finished; used only to limit end-of-batch
        /// notifications to them, and cleared once every worker has completed.
        /// </summary>
        private readonly HashSet<VideoFile> _batch = [];

        public BasicRenamer(RenamerForm form, SettingsManager settingsManager)
        {
            _form = form;
            _settingsManager = settingsManager;
            // Cleanup rules are loaded once here, and the same list is handed to every rename
            // request this instance makes.
            var cleanupRulesManager = new CleanupRulesManager(Utilities.appDataPath);
            cleanupRulesManager.Load();
            _cleanupRules = cleanupRulesManager.Rules.Rules;
        }

        // ── Worker management ─────────────────────────────────────────────────

        public void Start_Worker(int row)
        {
            // Called once per row; the file is added to the batch before the worker starts, so the
            // completion handler can find it when notifying.
            _form.btnVS.Enabled = false;
            _batch.Add(Utilities.LoadedFiles[row]);

            BackgroundWorker bgw = new();
            bgw.WorkerReportsProgress = false;
            bgw.DoWork += Worker_DoWork;
            bgw.RunWorkerCompleted += Worker_RunWorkerCompleted;

            // Registering the worker in Utilities.bgws lets the completion handler tell when the
            // last worker of the batch has finished.
            Utilities.bgws.Add(bgw);

            // Only the row index is passed; the worker looks up the VideoFile in
            // Utilities.LoadedFiles by that index, so the list must not be reordered while workers
            // run.
            var ctx = new RenameContext { Row = row };
            bgw.RunWorkerAsync(ctx);
        }

        /// <summary>
        /// Runs on a pool thread; every exception is caught and stored on the context, so the
        /// completion handler normally sees e.Error as null and reads the outcome from the context
        /// flags.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var ctx = (RenameContext)e.Argument;
            var video = Utilities.LoadedFiles[ctx.Row];
            var rowOldName = video.OriginalFileName;
            var rowOldPath = Path.Combine(video.SourceFolder, rowOldName);

            ctx.OriginalPath = rowOldPath;

            try
            {
                LogThis.Debug($"Row           : {ctx.Row}");
                LogThis.Debug($"SourceFolder  : '{video.SourceFolder}'");
                LogThis.Debug($"OriginalFile  : '{rowOldName}'");
                LogThis.Debug($"OriginalPath  : '{rowOldPath}'");
                LogThis.Debug($"Exists before : {File.Exists(rowOldPath)}");

                var request = new RenameRequest
                {
                    SourcePath = rowOldPath,
                    TargetFolder = video.TargetFolder,
                    MovieFormat = _settingsManager.Settings.MovieFormat,
                    TVFormat = _settingsManager.Settings.TVFormat,
                    CleanupRules = _cleanupRules,
                    HistoryFilePath = Utilities.BasicHistoryPath,
                };

                var service = new RenameService();
                // The async rename is waited on synchronously, which blocks only this worker's
                // thread.
                var result = service.RenameFileAsync(request).GetAwaiter().GetResult();

                // Each outcome sets its own flag; an outcome not listed here leaves every flag
                // false, which the completion handler reports as a failure with no exception.
                switch (result.Outcome)
                {
                    case RenameOutcome.Success:
                        ctx.NewPath = result.NewPath;
                        ctx.Success = true;
                        break;

                    // Success is set as well, so the completion handler takes the success branch
                    // and then tells a manual move apart by the extra flag.
                    case RenameOutcome.ManualMoveRequired:
                        ctx.NewPath = result.NewPath;
                        ctx.Success = true;
                        ctx.ManualMoveRequired = true;
                        break;
                    case RenameOutcome.AlreadyInTargetLocation:
                        ctx.AlreadyInTargetLocation = true;
                        break;

                    case RenameOutcome.SourceMissing:
                        ctx.SourceMissing = true;
                        break;

                    // Success stays false, so this ends in the failure branch, with the service's
                    // message logged as the exception.
                    case RenameOutcome.Failed:
                        ctx.Exception = new InvalidOperationException(result.ErrorMessage);
                        break;
                }
            }
            catch (Exception ex)
            {
                ctx.Success = false;
                ctx.Exception = ex;
            }

            e.Result = ctx;
        }

        /// <summary>
        /// The flags are checked in a fixed order: already in place, then source missing, then
        /// success, then failure. Because a manual-move result also has Success set, its own flag
        /// is read inside the success branch.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unpack the result so we have access to the context object
            var ctx = e.Error == null ? (RenameContext)e.Result : null;

            if (e.Error == null)
            {
                LogThis.Debug("No errors when entering RunWorkerCompleted.");
                LogThis.Debug("Removing background worker off the bgws list.");

                // Remove and dispose the background worker
                var worker = (BackgroundWorker)sender;
                // The worker is removed before the count check below, so only the last worker to
                // finish runs the batch wrap-up.
                try { Utilities.bgws.Remove(worker); }
                catch (Exception ex)
                { LogThis.Error("Error removing background worker from bgws list.", ex); }
                worker.Dispose();


                if (ctx.AlreadyInTargetLocation)
                {
                    var video = Utilities.LoadedFiles[ctx.Row];
                    video.Checked = false;
                    video.Processed = true;
                    video.Status = "Already in target location";
                    // The checkbox cell is made read-only, so the user cannot tick a skipped file
                    // again.
                    _form.videoList.Rows[ctx.Row].Cells["Checked"].ReadOnly = true;
                    LogThis.Info("File skipped - already in target location: '" + video.OriginalPath + "'");
                }
                else if (ctx.SourceMissing)
                {
                    var video = Utilities.LoadedFiles[ctx.Row];
                    video.Checked = false;
                    video.Processed = true;
                    // Clearing NewFileName keeps this file out of the end-of-batch notifications.
                    video.NewFileName = "";
                    video.Status = "Source Missing - Possibly Moved";
                    _form.videoList.Rows[ctx.Row].Cells["Checked"].ReadOnly = true;
                    LogThis.Warn("Source file missing - possibly moved: '" + ctx.OriginalPath + "'");
                }
                else if (ctx.Success)
                {
                    Utilities.LoadedFiles[ctx.Row].Processed = true;
                    Utilities.LoadedFiles[ctx.Row].Checked = false;
                    // NewFileName holds the full new path; the notifications later split it into
                    // file name and folder.
                    Utilities.LoadedFiles[ctx.Row].NewFileName = ctx.NewPath;

                    // Only a full rename records a trial operation and refreshes the window title;
                    // a manual-move result does neither.
                    if (ctx.ManualMoveRequired)
                    {
                        Utilities.LoadedFiles[ctx.Row].Status = "Rename successful - manual move required";
                        LogThis.Warn("Manual move required for '" + ctx.NewPath + "'.");
                    }
                    else
                    {
                        Utilities.LoadedFiles[ctx.Row].Status = "Rename Successful";
                        Licensing.RecordTrialOperation();
                        _form.Set_Window_Title();
                    }
                }
                else
                {
                    Utilities.LoadedFiles[ctx.Row].NewFileName = "";
                    Utilities.LoadedFiles[ctx.Row].Status = "Rename Failed";
                    LogThis.Error("Rename failed for '" + ctx.OriginalPath + "'.", ctx.Exception);
                }

                LogThis.Debug("Background worker is complete.");

                // Wait until all background workers are complete then finish up
                if (Utilities.bgws.Count == 0)
                {
                    // With three workers, the count drops to 2, 1 and then 0 as they finish, so
                    // only the third completion reaches this block and clears the in-progress
                    // flag.
                    Utilities._renameInProgress = false;

                    if (_settingsManager.Settings.DeleteFolderFlag)
                    {
                        FileSystemService.DeleteSubFolders(Utilities.sourceFolder, Utilities.LoadedFiles);
                    }
                    if (Utilities.enableNotifications)
                    {
                        foreach (var vf in Utilities.LoadedFiles)
                        {
                            // A notification needs both a new path and membership in this batch,
                            // so failed files and files renamed in earlier batches are not
                            // announced.
                            if (!string.IsNullOrEmpty(vf.NewFileName) && _batch.Contains(vf))
                            {
                                Utilities.Send_Notification("Video Renaming is complete",
                                    Utilities.FileName_FromPath(vf.NewFileName),
                                    Utilities.Dir_FromPath(vf.NewFileName));
                            }
                        }
                    }
                    _batch.Clear();
                    LogThis.Info("All selected files have been processed.");

                    // Select next batch
                    if (Utilities.LoadedFiles.Any(f => !f.Processed))
                    {
                        SelectNextBatch();
                        _form.SetActiveBox("Step2");
                        // The count is taken after SelectNextBatch has dropped unprocessed files
                        // that are missing from disk.
                        int remaining = Utilities.LoadedFiles.Count(f => !f.Processed);
                        Display_Msg($"{remaining} videos remaining. Next batch selected.");
                    }
                    else
                    {
                        Display_Msg("All videos processed.");
                        _form.SetActiveBox("Step1");
                    }
                }
            }
            else
            {
                LogThis.Error("Rename thread has encountered an error: " + e.Error?.ToString());
            }
        }

        /// <summary>
        /// Removes unprocessed entries whose source file is gone, checks the first BatchSize
        /// unprocessed files in list order, and re-enables the controls for the next rename.
        /// </summary>
        private void SelectNextBatch()
        {
            int selected = 0;
            int batchSize = _settingsManager.Settings.BatchSize;

            // Remove files that no longer exist on the source directory
            for (int i = Utilities.LoadedFiles.Count - 1; i >= 0; i--)
            {
                // Walking backwards lets RemoveAt drop an entry without shifting the indices still
                // to be visited.
                var loadedFile = Utilities.LoadedFiles[i];
                if (!loadedFile.Processed && !System.IO.File.Exists(System.IO.Path.Combine(loadedFile.SourceFolder, loadedFile.OriginalFileName)))
                {
                    Utilities.LoadedFiles.RemoveAt(i);
                }
            }

            // Uncheck all unprocessed videos first
            foreach (var file in Utilities.LoadedFiles)
            {
                if (!file.Processed)
                    file.Checked = false;
            }

            // Now select up to BatchSize unprocessed videos
            foreach (var file in Utilities.LoadedFiles)
            {
                if (file.Processed) continue;

                file.Checked = true;
                selected++;

                // The check comes after the increment, so at least one file is checked. With
                // BatchSize 0, the first unprocessed file is checked, selected becomes 1 and the
                // loop stops. With BatchSize 4 and ten unprocessed files, the first four are
                // checked.
                if (selected >= batchSize) break;
            }

            // Allow next click change
            _form.videoList.Columns["Checked"].ReadOnly = false;
            _form.buttonRename.Enabled = true;
            _form.buttonGoBack.Enabled = true;
        }

        // ── Utility methods ───────────────────────────────────────────────────

        private void Display_Msg(string msg, string? colour = null)
        {
            // Only the exact string "Red" gives a red background; any other value, null included,
            // resets it to transparent, while the text is always white.
            if (colour == "Red")
                _form.lblStatus.BackColor = Color.Red;
            else
                _form.lblStatus.BackColor = Color.Transparent;

            _form.lblStatus.ForeColor = Color.White;
            _form.lblStatus.Text = msg;
        }

        /// <summary>
        /// A log4net logger named after the declaring type, which is found by reflection from this
        /// initializer.
        /// </summary>
        private static readonly ILog LogThis =
log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Per-worker state: the row goes in through e.Argument, and the path and outcome flags
        /// come back through e.Result.
        /// </summary>
        private sealed class RenameContext
        {
            public int Row { get; init; }
            public string OriginalPath { get; set; }
            public string NewPath { get; set; }
            public bool Success { get; set; }
            public bool ManualMoveRequired { get; set; }
            public Exception Exception { get; set; }
            public bool AlreadyInTargetLocation { get; set; }
            public bool SourceMissing { get; set; }
        }

    }
}
