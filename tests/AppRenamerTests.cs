/*
 * Drives RenamerForm the way a user would, by invoking its private click handlers and then waiting
 * on the shared static state in Utilities (LoadedFiles, _searchCompleted, bgws) that those
 * handlers update while their work runs. Each test first writes source files under Root/src and
 * then opens the form on a settings file. The helpers must then run in order: Open sets _form,
 * Find fills LoadedFiles, and Rename processes the batch that is checked. The assertions read the
 * destination folders, the history file, the notifications file, the window title and the status
 * text.
 */
using System.Windows.Forms;
using MovieRenamer.Core;
using MovieRenamer.Core.Helpers;
using Xunit;

namespace MovieRenamer.Tests
{
    // RenamerForm's two steps, with BasicRenamer and the Core renaming for real (the web stand-in answering
    // where it runs, the Core's fallbacks where not).
    public class AppRenamerTests : AppTestBase
    {
        /// <summary>
        /// Set by Open. Find, Rename, Step2 and every handler call act on the last form opened, so
        /// Open must come before any of them.
        /// </summary>
        private RenamerForm _form;

        /// <summary>
        /// Creates the file under Root/src, making any nested folders in the given path first, and
        /// returns its full path. The five-byte content is why the size checked below reads 0 MB.
        /// </summary>
        private string Src(string path)
        {
            string full = Path.Combine(Root, "src", path);
            Directory.CreateDirectory(Path.GetDirectoryName(full)!);
            File.WriteAllText(full, "video");
            return full;
        }

        /// <summary>
        /// Builds the form on the settings file that WriteSettings returns for the given fragment
        /// and shows it, so the title and the form's state exist before any click.
        /// </summary>
        private RenamerForm Open(string settings = "")
        {
            _form = new RenamerForm(WriteSettings(settings));
            _form.Show();
            return _form;
        }

        /// <summary>
        /// Clears the flag before the click so that Until cannot return on a flag left true by an
        /// earlier search. The wait therefore ends only when this search sets it again.
        /// </summary>
        private void Find()
        {
            Utilities._searchCompleted = false;
            Call(_form, "buttonFind_Click");
            Until(() => Utilities._searchCompleted);
        }

        /// <summary>
        /// Counts the processed files before the click, so the wait needs at least one more
        /// processed file and no workers left in bgws. Waiting on the count alone could return
        /// while a worker is still busy.
        /// </summary>
        private void Rename()
        {
            int processed = Utilities.LoadedFiles.Count(f => f.Processed);
            Call(_form, "buttonRename_Click");
            Until(() => Utilities.LoadedFiles.Count(f => f.Processed) > processed && Utilities.bgws.Count == 0);
        }

        /// <summary>
        /// The step 2 panel is two levels above the Rename button. It is enabled after a search
        /// finds videos, and disabled after Go Back, after an empty search and once every video is
        /// processed.
        /// </summary>
        private bool Step2 => _form.buttonRename.Parent!.Parent!.Enabled;

        [Fact]
        public void Find_ListsTheVideos_WithTypeSizeAndTarget_FirstBatchChecked()
        {
            // Two videos, one of them two folders deep, and a text file that the search must leave
            // out.
            Src("The Matrix 1999.mkv");
            Src("shows/deeper/Breaking.Bad.S01E01.mp4");
            Src("notes.txt");
            Open();
            // A fresh trial shows 0 of its 10 renames in the title.
            Assert.Equal("MovieRenamer v1.9.0 - Trial: 0 of 10 renames used", _form.Text);
            Find();
            // Sorting by name fixes the order, with the episode first, so the type and target
            // arrays below line up with it.
            var found = Utilities.LoadedFiles.OrderBy(f => f.OriginalFileName).ToList();
            Assert.Equal(new[] { "Breaking.Bad.S01E01.mp4", "The Matrix 1999.mkv" }, found.Select(f => f.OriginalFileName));
            Assert.Equal(new[] { "TV", "Movie" }, found.Select(f => f.VideoType));
            Assert.Equal(new[] { Root + "/tv", Root + "/movies" }, found.Select(f => f.TargetFolder));
            Assert.Equal("0 MB", found[0].FileSize);
            // Two files were found but only one is checked, so the first batch holds a single
            // video, and it is the first one in LoadedFiles.
            Assert.Equal(1, Utilities.LoadedFiles.Count(f => f.Checked));
            Assert.True(Utilities.LoadedFiles[0].Checked);
            Assert.True(Step2);

            // Deleting the .mkv and .mp4 files leaves only notes.txt, so the search after Go Back
            // finds nothing and step 2 stays disabled.
            foreach (var f in Directory.GetFiles(Path.Combine(Root, "src"), "*.m*", SearchOption.AllDirectories)) File.Delete(f);
            Call(_form, "buttonGoBack_Click");
            Find();
            Assert.Equal($"No videos were found in {Root}/src.", Status(_form));
            Assert.False(Step2);
        }

        [Fact]
        public void Rename_MovesTheBatches_RecordsHistory_DeletesEmptiedFolders_Back()
        {
            // Once the .avi leaves its folder, only extras/notes.txt remains there. With
            // DeleteFolderFlag set, the whole Inception 2010 folder is expected to be removed.
            Src("Inception 2010/Inception.GRPX.2010.720p.avi");
            Src("Inception 2010/extras/notes.txt");
            Src("The Matrix 1999.mkv");
            Open("<DeleteFolderFlag>true</DeleteFolderFlag>");

            // With the window open, Settings > Target Strings: add "GRPX" and save, then save Settings (the modal
            // dialogs are driven once they show). The next Rename uses the rule.
            using (var driver = new System.Windows.Forms.Timer { Interval = 200, Enabled = true })
            {
                driver.Tick += (s, e) =>
                {
                    // Each tick looks at the topmost open form. Tag marks the settings dialog as
                    // handled, so later ticks do not click it again. BeginInvoke queues both
                    // clicks, so the tick returns before the rules dialog's modal loop starts.
                    if (Application.OpenForms.Cast<Form>().Last() is SettingsForm settings && driver.Tag is null)
                    {
                        driver.Tag = "rules";
                        settings.BeginInvoke(() => { Call(settings, "btnCleanupRules_Click"); Call(settings, "btnSave_Click"); });
                    }
                    else if (Application.OpenForms.Cast<Form>().Last() is CleanupRulesForm rules)
                    {
                        // Typing GRPX, adding it and saving the rules dialog lets the queued
                        // settings save run once that dialog returns.
                        Field<TextBox>(rules, "tbRule").Text = "GRPX";
                        Call(rules, "btnAdd_Click");
                        Call(rules, "btnSave_Click");
                    }
                };
                // This call blocks in the settings dialog's modal loop until the timer has driven
                // both dialogs shut. The using block then disposes the timer.
                Call(_form, "buttonSettings_Click");
            }
            // Search, go back and search again: going back must disable step 2, and the second
            // search must enable it again.
            Find();
            Call(_form, "buttonGoBack_Click");
            Assert.False(Step2);
            Find();

            // The first batch renames one file and checks the next one while leaving step 2
            // enabled. The second Rename processes the last file and ends the run.
            Rename();
            Assert.Equal("Rename Successful", Utilities.LoadedFiles.Single(f => f.Processed).Status);
            Assert.Single(Utilities.LoadedFiles, f => f.Checked && !f.Processed); // the next batch
            Assert.True(Step2);
            Rename();
            Assert.Equal("All videos processed.", Status(_form));
            Assert.False(Step2);

            // Without the GRPX rule the Inception title would keep that tag. The year turns into
            // the suffix in brackets, and 720p is dropped.
            Assert.Equal(new[] { "Inception (2010).avi", "The Matrix (1999).mkv" },
                Directory.GetFiles(Path.Combine(Root, "movies")).Select(Path.GetFileName).OrderBy(f => f));
            Assert.False(Directory.Exists(Path.Combine(Root, "src", "Inception 2010")));
            // The history keeps each original file name in a from attribute.
            string history = File.ReadAllText(Utilities.BasicHistoryPath);
            Assert.Contains("from=\"Inception.GRPX.2010.720p.avi\"", history);
            Assert.Contains("from=\"The Matrix 1999.mkv\"", history);
        }

        [Fact]
        public void Trial_CountsEachRename_RefusesAtTheLimit_DoesNotCountALicence()
        {
            // Trial data one use short of the limit means a single rename reaches it exactly,
            // going from 9 to 10.
            Src("The Matrix 1999.mkv");
            Src("Inception 2010.mkv");
            Cryptography.Save_LicenseData("Trial", "Trial", "9999-12-31", Utilities.TrialOperationLimit - 1);
            Open();
            Find();
            Rename();
            Assert.Equal(Utilities.TrialOperationLimit, Licensing.TrialOperationsUsed());
            Assert.EndsWith("Trial: 10 of 10 renames used", _form.Text);

            // At the limit the click is refused at once. The file stays at its source and no
            // worker starts, so no wait is needed.
            Call(_form, "buttonRename_Click");
            Assert.Equal("The trial's 10 renames are used: nothing was renamed.", Status(_form));
            Assert.True(File.Exists(Utilities.LoadedFiles.Single(f => !f.Processed).OriginalPath));
            Assert.Equal(0, Utilities.bgws.Count);

            // With a non-trial licence loaded, a new form's title has no trial count, and
            // recording an operation leaves the count at 0.
            Cryptography.Save_LicenseData("KEY", "Annual", "2999-01-01", 0);
            LoadLicense();
            Open();
            Assert.Equal("MovieRenamer v1.9.0", _form.Text);
            Licensing.RecordTrialOperation();
            Assert.Equal(0, Licensing.TrialOperationsUsed());
        }

        [Fact]
        public void Notifications_OneForEachRenamedFile_NoneWhenDisabled()
        {
            Src("The Matrix 1999.mkv");
            Src("Inception 2010.mkv");
            Src("Interstellar 2014.mkv");
            // With notifications off, the first Rename writes no notifications.txt anywhere under
            // Root/data.
            Open("<EnableNotifications>false</EnableNotifications>");
            Find();
            Rename();
            string toasts = Path.Combine(Root, "data");
            Assert.Empty(Directory.GetFiles(toasts, "notifications.txt", SearchOption.AllDirectories));

            // Setting the shared flag directly makes the next two renames notify. Skip(1) leaves
            // out the first video, which was renamed while the flag was off.
            Utilities.enableNotifications = true;
            Rename();
            Rename();
            string text = File.ReadAllText(Directory.GetFiles(toasts, "notifications.txt", SearchOption.AllDirectories).Single());
            // Splitting on the marker gives one piece more than there are markers, so 3 pieces
            // means 2 toasts.
            Assert.Equal(2, text.Split(new[] { " toast " }, StringSplitOptions.None).Length - 1);
            foreach (var video in Utilities.LoadedFiles.Skip(1))
                Assert.Contains($"{Path.GetFileName(video.NewFileName)}{Environment.NewLine}[Body] Renamed and moved to folder {Root}/movies", text);
        }

        [Fact]
        public void VideoScaler_GetsTheCheckedVideos_AndMovieRenamerExits_OrLogsWhenMissing()
        {
            string video = Src("The Matrix 1999.mkv");
            string folder = Directory.CreateDirectory(Path.Combine(Root, "VideoScaler")).FullName;
            // Both paths point into a fresh folder that holds no executable yet.
            Utilities.VideoScalerPath = Path.Combine(folder, "VideoScaler.exe");
            Utilities.argsOut = Path.Combine(folder, "Args.in");
            Open();
            Find();
            // With the executable missing, the click writes no Args.in and the form stays visible.
            Call(_form, "btnVS_Click");
            Assert.False(File.Exists(Utilities.argsOut));
            Assert.True(_form.Visible);

            // With the built VideoScaler.exe copied in, the click writes the checked video's path
            // to Args.in. The program's log and the form leaving view are then awaited.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VideoScaler.exe"), Utilities.VideoScalerPath);
            Call(_form, "btnVS_Click");
            Assert.Equal(new[] { video }, File.ReadAllLines(Utilities.argsOut));
            string log = Path.Combine(folder, "VideoScaler.log"); // made empty before its lines are written
            // The log is polled until it names the video, since the launched program writes it on
            // its own schedule.
            Until(() => File.Exists(log) && File.ReadAllText(log).Contains(video));
            Assert.Contains("found: " + video, File.ReadAllText(log));
            Until(() => !_form.Visible || _form.IsDisposed);
        }
    }
}
