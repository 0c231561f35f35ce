using MovieRenamer.Core.Configuration;
using MovieRenamer.Core.Helpers;
using MovieRenamer.Core.Models;
using MovieRenamer.Core.Parser;
using MovieRenamer.Core.Services;

namespace MovieRenamer
{
    /// <summary>
    /// The main window: a 2-step wizard. Step 1 finds the videos in the source folder, Step 2 renames the
    /// selected ones (BasicRenamer) or goes back.
    /// </summary>
    public partial class RenamerForm : Form
    {
        private static readonly ILog LogThis = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly SettingsManager _settingsManager;
        private BasicRenamer _basicRenamer;

        public RenamerForm(SettingsManager settingsManager)
        {
            InitializeComponent();
            _settingsManager = settingsManager;
            _basicRenamer = new BasicRenamer(this, settingsManager);
            // Only the designer's columns are shown because AutoGenerateColumns is off.
            videoList.DataSource = Utilities.LoadedFiles;
        }

        private void RenamerForm_Load(object sender, EventArgs e)
        {
            Load_Settings();
            Set_Window_Title();
            SetActiveBox("Step1");
            Display_Msg("Ready: click Find to search the source folder.");
        }

        private void RenamerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops a running search, since Find_Files polls this flag.
            Utilities.searchCancelled = true;
        }

        // The Utilities fields that the forms and BasicRenamer read.
        private void Load_Settings()
        {
            AppSettings settings = _settingsManager.Settings;
            // Limits the trial to one video per batch. This changes the settings object in memory;
            // this method does not save it.
            if (Utilities.licenseType == "Trial")
                settings.BatchSize = 1;
            Utilities.sourceFolder = settings.SourceFolder;
            Utilities.targetFolder = settings.TargetFolder;
            Utilities.targetTVfolder = settings.TargetTVFolder;
            Utilities.targetMovieFormat = settings.MovieFormat;
            Utilities.targetTvFormat = settings.TVFormat;
            Utilities.enableNotifications = settings.EnableNotifications;
        }

        public void Set_Window_Title()
        {
            Utilities.titleAddOn = Utilities.licensedUser
                ? ""
                : $" - Trial: {Licensing.TrialOperationsUsed()} of {Utilities.TrialOperationLimit} renames used";
            Text = "MovieRenamer v" + Utilities.appVersion + Utilities.titleAddOn;
        }

        public void SetActiveBox(string step)
        {
            // Exactly one step group is enabled for "Step1" or "Step2"; any other value disables
            // both.
            grpStep1.Enabled = step == "Step1";
            grpStep2.Enabled = step == "Step2";
            if (step == "Step2")
            {
                buttonRename.Enabled = true;
                buttonGoBack.Enabled = true;
            }
        }

        // ── Step 1 ───────────────────────────────────────────────────────────

        private async void buttonFind_Click(object sender, EventArgs e)
        {
            AppSettings settings = _settingsManager.Settings;
            if (!Directory.Exists(settings.SourceFolder))
            {
                Display_Msg("The source folder was not found: check Settings.", "Red");
                return;
            }

            buttonFind.Enabled = false;
            Display_Msg("Searching " + settings.SourceFolder + " ...");
            Utilities.searchCancelled = false;
            // Cleared before the search so a new Find replaces the earlier results instead of
            // adding to them.
            Utilities.LoadedFiles.Clear();
            // ToList runs the whole enumeration on the pool thread. The list is filled after the
            // await, back on the UI thread that owns the grid.
            List<FileInfo> files = await Task.Run(() =>
                FileSystemService.Find_Files(settings.SourceFolder, settings.FileExtensions, () => Utilities.searchCancelled).ToList());
            foreach (FileInfo file in files)
            {
                string videoType = VideoNameParser.Get_VideoType(file.Name);
                Utilities.LoadedFiles.Add(new VideoFile
                {
                    SourceFolder = file.DirectoryName,
                    OriginalFileName = file.Name,
                    FileSize = Utilities.Convert_Bytes_To_MB(file.Length).ToString("N0") + " MB",
                    VideoType = videoType,
                    TargetFolder = videoType == "TV" ? settings.TargetTVFolder : settings.TargetFolder,
                });
            }
            Utilities.foundCount = files.Count;
            Utilities._searchCompleted = true;
            buttonFind.Enabled = true;
            LogThis.Info($"{files.Count} videos found in '{settings.SourceFolder}'.");

            if (files.Count == 0)
            {
                Display_Msg("No videos were found in " + settings.SourceFolder + ".");
                return;
            }

            // The first BatchSize videos are checked; with a BatchSize of 0, none are.
            foreach (VideoFile video in Utilities.LoadedFiles.Take(settings.BatchSize))
                video.Checked = true;
            videoList.Columns["Checked"].ReadOnly = false;
            btnVS.Enabled = true;
            SetActiveBox("Step2");
            Display_Msg($"{files.Count} videos found. The first batch is selected: click Rename.");
        }

        // ── Step 2 ───────────────────────────────────────────────────────────

        private void buttonRename_Click(object sender, EventArgs e)
        {
            // Commits a pending checkbox edit so Checked matches what the user sees.
            videoList.EndEdit();
            List<int> rows = Enumerable.Range(0, Utilities.LoadedFiles.Count)
                .Where(i => Utilities.LoadedFiles[i].Checked && !Utilities.LoadedFiles[i].Processed).ToList();
            if (rows.Count == 0)
            {
                Display_Msg("Select the videos to rename.", "Red");
                return;
            }

            if (!Utilities.licensedUser)
            {
                // E.g. a limit of 10 with 8 used leaves 2, so checking 3 videos renames none of
                // them.
                int left = Utilities.TrialOperationLimit - Licensing.TrialOperationsUsed();
                if (rows.Count > left)
                {
                    Display_Msg(left <= 0
                        ? $"The trial's {Utilities.TrialOperationLimit} renames are used: nothing was renamed."
                        : $"The trial has {left} renames left: select no more than {left} videos.", "Red");
                    return;
                }
            }

            Utilities._renameInProgress = true;
            buttonRename.Enabled = false;
            buttonGoBack.Enabled = false;
            // Locks selection while workers run. SelectNextBatch unlocks it when the last one
            // finishes.
            videoList.Columns["Checked"].ReadOnly = true;
            Display_Msg($"Renaming {rows.Count} videos ...");
            // Each checked row gets its own worker, and all of them run at once.
            foreach (int row in rows)
                _basicRenamer.Start_Worker(row);
        }

        private void buttonGoBack_Click(object sender, EventArgs e)
        {
            SetActiveBox("Step1");
            Display_Msg("Ready: click Find to search the source folder.");
        }

        private void btnVS_Click(object sender, EventArgs e)
        {
            Utilities.VideoScaler(Utilities.LoadedFiles.Where(f => f.Checked).Select(f => f.OriginalPath).ToList());
        }

        private void videoList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a checkbox click at once, so the bound Checked value changes without the
            // user leaving the cell.
            if (videoList.IsCurrentCellDirty)
                videoList.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        // ── Dialogs ──────────────────────────────────────────────────────────

        private void buttonSettings_Click(object sender, EventArgs e)
        {
            using (var settings = new SettingsForm(_settingsManager))
            {
                settings.ShowDialog(this);
            }
            // Reapplied so the trial's batch size of 1 and any changed folders take effect.
            Load_Settings();
            _basicRenamer = new BasicRenamer(this, _settingsManager); // with the cleanup rules saved there
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            using (var about = new About())
            {
                about.ShowDialog(this);
            }
        }

        private void buttonReportIssue_Click(object sender, EventArgs e)
        {
            using (var report = new ReportIssue())
            {
                report.ShowDialog(this);
            }
        }

        private void Display_Msg(string msg, string colour = null)
        {
            lblStatus.BackColor = colour == "Red" ? Color.Red : Color.Transparent;
            lblStatus.ForeColor = Color.White;
            lblStatus.Text = msg;
        }
    }
}
