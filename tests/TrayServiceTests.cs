/*
 * Runs the Tray's MainForm on the test thread against the real service process. It talks to the
 * service over its pipe through ServicePipeClient and reads the results from the form's private
 * fields and from the folders on disk. Before the form is built, the constructor writes a settings
 * file into a temp data folder, points XDG_DATA_HOME at it, initialises Cryptography there, loads
 * the licence and installs this thread's context. Dispose stops any service, exits the form, and
 * puts back the environment variable, the context and the temp folder. Tests invoke private
 * handlers by reflection and wait for the labels to change.
 */
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using MovieRenamer.Core;
using MovieRenamer.Core.Helpers;
using MovieRenamer.Tray;
using MovieRenamer.Tray.Helpers;
using Xunit;
using static MovieRenamer.Tests.AppTestBase;

namespace MovieRenamer.Tests
{
    // Run alone: the pipe's name is fixed, and XDG_DATA_HOME is changed for the whole test process.
    [CollectionDefinition("ServicePipe", DisableParallelization = true)]
    public class ServicePipeCollection { }

    // The Tray's window in-process, driving the built MovieRenamer.Service.exe over its pipe. The settings folder
    // (LocalApplicationData/MovieRenamer) is a temp one, through XDG_DATA_HOME, inherited by the service.
    [Collection("ServicePipe")]
    public class TrayServiceTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, so settings, sources and targets never mix between tests.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "mr-tray-" + Guid.NewGuid().ToString("N"));
        private readonly string _settingsPath;
        /// <summary>
        /// Both are process-wide, so they are saved here for Dispose to put back.
        /// </summary>
        private readonly string _oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly SynchronizationContext _oldContext = SynchronizationContext.Current;
        /// <summary>
        /// Queries the service directly, apart from the form, to check what the labels show.
        /// </summary>
        private readonly ServicePipeClient _client = new ServicePipeClient();
        private readonly MainForm _form;

        public TrayServiceTests()
        {
            var appData = Directory.CreateDirectory(Path.Combine(_root, "data", "MovieRenamer")).FullName;
            Directory.CreateDirectory(Path.Combine(_root, "src", "sub"));
            _settingsPath = Path.Combine(appData, "settings.xml");
            // The settings give the source folder, one target for movies and another for TV, and a
            // 60-minute interval that a later test checks.
            File.WriteAllText(_settingsPath,
                $"<Settings><SourceFolder>{_root}/src</SourceFolder><TargetFolder>{_root}/movies</TargetFolder>" +
                $"<TargetTVFolder>{_root}/tv</TargetTVFolder><ScanIntervalMinutes>60</ScanIntervalMinutes></Settings>");
            // Set before the form or any service starts, so both find the settings folder inside
            // _root.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_root, "data"));
            Cryptography.Initialize(appData);
            AppTestBase.LoadLicense(); // MovieRenamer.exe's start grants the trial, whose count the service shares
            // Done before MainForm is constructed. The previous context is kept in _oldContext for
            // Dispose.
            AppTestBase.UseThisThreadsContext();
            _form = new MainForm();
        }

        public void Dispose()
        {
            Task.Run(() => new ServiceProcessManager().StopAsync()).Wait(); // off the window's thread, which this blocks
            // Exits only if the test has not already disposed the form.
            if (!_form.IsDisposed) Call(_form, "mnuExit_Click");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _oldDataHome);
            SynchronizationContext.SetSynchronizationContext(_oldContext);
            // Deleted last, after the service has been stopped.
            Directory.Delete(_root, true);
        }

        [Fact]
        public void Start_ShowsServiceStopped_RefreshedEvery5Seconds()
        {
            // Showing the form starts its 5-second status timer. With no service running, the
            // state label must read Stopped within the longer wait.
            _form.Show();
            var timer = Field<System.Windows.Forms.Timer>("_statusTimer");
            Assert.True(timer.Enabled);
            Assert.Equal(5000, timer.Interval);
            Until(() => Text("lblServiceStateValue") == "Stopped", 15);
        }

        [Fact]
        public void StartService_ScansSourceIntoTargetFolders_AndShowsStatus()
        {
            // A movie, an episode in a subfolder, a clip that is neither, and a non-video. Two
            // renames and one skip are expected, and notes.txt is not counted.
            File.WriteAllText(Path.Combine(_root, "src", "The.Matrix.1999.1080p.BluRay.x264-GRP.mkv"), "m");
            File.WriteAllText(Path.Combine(_root, "src", "sub", "Breaking.Bad.S01E02.720p.HDTV.mkv"), "t");
            File.WriteAllText(Path.Combine(_root, "src", "holiday clip.mp4"), "x");
            File.WriteAllText(Path.Combine(_root, "src", "notes.txt"), "n");

            _form.Show(); // its timer refreshes the status while the first scan runs
            Call(_form, "mnuStart_Click");

            Until(() => Text("lblFilesProcessedValue") == "2");
            Assert.Equal("Running", Text("lblServiceStateValue"));
            Assert.Equal("1", Text("lblFilesSkippedValue"));
            Assert.Equal("60 minutes", Text("lblScanIntervalValue"));
            Assert.NotEqual("Not yet scanned", Text("lblLastScanValue"));
            Assert.NotEqual("—", Text("lblNextScanValue"));
            // The movie goes straight into movies and the episode somewhere under tv, while the
            // clip and the text file stay in src.
            Assert.Single(Directory.GetFiles(Path.Combine(_root, "movies"), "*.mkv"));
            Assert.Single(Directory.GetFiles(Path.Combine(_root, "tv"), "*.mkv", SearchOption.AllDirectories));
            Assert.Equal(new[] { "holiday clip.mp4", "notes.txt" },
                Directory.GetFiles(Path.Combine(_root, "src"), "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void StartService_OnTheTrialNearItsLimit_RenamesOnlyThoseLeft_AndCountsThem()
        {
            // Two uses remain on a trial that does not expire. Of five movies only two are
            // renamed, three are skipped, and the count reaches the limit.
            Cryptography.Save_LicenseData("Trial", "Trial", DateTime.MaxValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), Utilities.TrialOperationLimit - 2);
            foreach (var name in new[] { "Alien.1979", "Heat.1995", "Jaws.1975", "Se7en.1995", "Up.2009" })
                File.WriteAllText(Path.Combine(_root, "src", name + ".mkv"), "m");

            _form.Show();
            Call(_form, "mnuStart_Click");

            Until(() => Text("lblFilesProcessedValue") == "2" && Text("lblFilesSkippedValue") == "3");
            Assert.Equal(2, Directory.GetFiles(Path.Combine(_root, "movies")).Length);
            Assert.Equal(3, Directory.GetFiles(Path.Combine(_root, "src")).Length);
            Assert.Equal(Utilities.TrialOperationLimit, Licensing.TrialOperationsUsed());
        }

        [Fact]
        public void StopAndRestart_ReplaceAndEndAServiceStartedElsewhere()
        {
            // Started as the Updater starts it: found through the pipe, not by the Tray's own process.
            using var started = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MovieRenamer.Service.exe")) { UseShellExecute = false });
            // ProcessId returns 0 until the spawned service answers on the pipe.
            Until(() => ProcessId() != 0);
            var first = ProcessId();

            // Restart stops the service it finds over the pipe and starts a new one with another
            // process id, and the first process then exits.
            Call(_form, "mnuRestart_Click");
            Until(() => Text("lblStatus") == "MovieRenamer Service restarted.");
            Assert.NotEqual(first, ProcessId());
            Assert.True(started.WaitForExit(5000));

            // After Stop, the status request fails, so ProcessId returns 0.
            Call(_form, "btnStop_Click");
            Until(() => Text("lblStatus") == "MovieRenamer Service stopped." && Text("lblServiceStateValue") == "Stopped");
            Assert.Equal(0, ProcessId());
        }

        [Fact]
        public void ApplyScanInterval_LiveOrSaved_RefusesNonPositive()
        {
            // Runs on the thread pool so that the blocking Result does not wait on the form's own
            // thread.
            Assert.True(Task.Run(() => new ServiceProcessManager().StartAsync()).Result);

            // While the service runs, the interval applies live: the next scan is the last scan
            // plus 3 minutes, and the file is saved with 3.
            Apply("3");
            Until(() => Text("lblScanIntervalValue") == "3 minutes");
            var status = _client.GetStatusAsync().GetAwaiter().GetResult().Status!;
            Assert.Equal(3, status.ScanIntervalMinutes);
            Assert.Equal(status.LastScanTime!.Value.AddMinutes(3), status.NextScanTime);
            Assert.Contains("<ScanIntervalMinutes>3<", File.ReadAllText(_settingsPath));

            // Zero sent straight through the pipe is refused, and the reply still shows 3.
            var refused = _client.SetScanIntervalAsync(0).GetAwaiter().GetResult();
            Assert.False(refused.Success);
            Assert.Equal(3, refused.Status!.ScanIntervalMinutes);

            Call(_form, "btnStop_Click");
            Until(() => Text("lblServiceStateValue") == "Stopped");
            // With the service stopped, Apply still saves 9 to the file and shows it.
            Apply("9");
            Until(() => Text("lblScanIntervalValue") == "9 minutes");
            Assert.Contains("<ScanIntervalMinutes>9<", File.ReadAllText(_settingsPath));

            foreach (var bad in new[] { "0", "abc" })
            {
                // The warning is a modal box: close it once it shows.
                var warned = false;
                // The timer ticks inside the warning box's own modal loop, so it can close the box
                // while Apply is still blocked in it.
                using var closer = new System.Windows.Forms.Timer { Interval = 300, Enabled = true };
                closer.Tick += (s, e) => { foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Invalid Scan Interval").ToList()) { warned = true; f.Close(); } };
                Apply(bad);
                Assert.True(warned);
                // Each refused value leaves both the label and the file at 9.
                Assert.Equal("9 minutes", Text("lblScanIntervalValue"));
                Assert.Contains("<ScanIntervalMinutes>9<", File.ReadAllText(_settingsPath));
            }
        }

        [Fact]
        public void CloseHidesTheWindow_ExitQuits()
        {
            _form.Show();
            // A plain close only hides the window, and the form is not disposed.
            _form.Close();
            Assert.False(_form.Visible);
            Assert.False(_form.IsDisposed);

            var shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false); // Windows ends the session: the Tray lets it close
            typeof(MainForm).GetMethod("MainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(_form, new object[] { null, shutdown });
            Assert.False(shutdown.Cancel);

            // Exit is what disposes the form.
            Call(_form, "mnuExit_Click");
            Assert.True(_form.IsDisposed);
        }

        /// <summary>
        /// Types the value into the box and clicks Apply, as a user would.
        /// </summary>
        private void Apply(string minutes)
        {
            Field<TextBox>("txtScanInterval").Text = minutes;
            Call(_form, "btnApply_Click");
        }

        /// <summary>
        /// Returns 0 when no service answers the status request.
        /// </summary>
        private int ProcessId()
        {
            var response = _client.GetStatusAsync().GetAwaiter().GetResult();
            return response.Success ? response.Status!.ProcessId : 0;
        }

        /// <summary>
        /// Status strip items are ToolStripItems rather than Controls, so the text is read from
        /// whichever type the field holds.
        /// </summary>
        private string Text(string name) => Field<object>(name) is ToolStripItem item ? item.Text : Field<Control>(name).Text;

        private T Field<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(_form);

        /// <summary>
        /// Invokes a private handler by name with a null sender and empty event data.
        /// </summary>
        private static void Call(MainForm form, string handler) =>
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(form, new object[] { null, EventArgs.Empty });
    }
}
