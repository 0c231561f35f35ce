/*
 * End-to-end tests that stage a release in the deploy folder, run the Updater under Mono as a
 * child process, then check the install folder, the Updater's log and the `.ran` traces left by
 * the programs it starts. Each test builds an install under its own temp folder, writes release
 * files and the two JSON manifests through Publish, then calls Run, which wraps the Updater in a
 * bash script so its exit code can be asserted. The constructor empties the deploy folder before
 * each test, and Dispose kills leftover processes and removes both folders, so no test sees
 * another's files.
 */
using System.Diagnostics;
using System.Text.Json;
using Xunit;

namespace MovieRenamer.Tests
{
    // Runs the built Updater.exe under Mono against the web stand-in (stubs/web, started before the tests), which
    // serves the deploy folder's Updater/ (the name Updater.exe asks for) as https://deploy.vendor.example/Updater/.
    // HOME, XDG_DATA_HOME and TMPDIR point at a temp folder: the Updater's log and staging, and the pipes of the
    // programs it starts, stay there. Whatever runs from the temp folder is killed afterwards.
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// Base URL written into version.json for the HTTPS cases; the theory's other case swaps in
        /// a file: URI of Files instead.
        /// </summary>
        private const string Https = "https://deploy.vendor.example/Updater/files";
        /// <summary>
        /// Two parent steps up from the folder the test assembly runs from; Bin and the stubs path
        /// are built on it.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", ".."));
        private static readonly string Bin = Path.Combine(Root, "bin");
        private static readonly string Run_ = Path.Combine(Root, "stubs", "web", ".run");
        /// <summary>
        /// If the web server wrote a deploy-dir file into its .run folder, that file's trimmed text
        /// names the deploy root; otherwise .run/deploy is used.
        /// </summary>
        private static readonly string DeployRoot = File.Exists(Path.Combine(Run_, "deploy-dir"))
            ? File.ReadAllText(Path.Combine(Run_, "deploy-dir")).Trim() : Path.Combine(Run_, "deploy");
        private static readonly string Deploy = Path.Combine(DeployRoot, "Updater");
        private static readonly string Files = Path.Combine(Deploy, "files");
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own folder; the GUID in N
        /// format (32 hex digits, no dashes) keeps runs apart.
        /// </summary>
        private readonly string _tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mr-upd-" + Guid.NewGuid().ToString("N"))).FullName;

        public UpdaterTests()
        {
            // Removing Updater/ first drops the files and manifests an earlier test published, so
            // Listed sizes and the Updater's downloads see only this test's files.
            if (Directory.Exists(Deploy)) Directory.Delete(Deploy, true);
            Directory.CreateDirectory(Files);
        }

        public void Dispose()
        {
            // Every process whose command line contains the temp path, such as a started app or
            // tray, is killed; one that has already exited throws, and that is ignored.
            foreach (var pid in Pids(_tmp))
                try { Process.GetProcessById(pid).Kill(); } catch (Exception) { }
            Directory.Delete(Deploy, true);
            // An IOException here leaves the temp folder behind instead of failing the test.
            try { Directory.Delete(_tmp, true); } catch (IOException) { }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UpdateApp_DownloadsListedFiles_RunsInstaller_StartsApp(bool fileUrl)
        {
            var app = Installed("DemoApp", "DemoApp.exe");
            var exe = Compile("DemoApp.exe");
            // setup.exe is a copy of the same test program, so running it as the Runtime
            // dependency writes its arguments to setup.exe.ran next to wherever the Updater runs
            // it; the assertion below expects that under TMPDIR.
            File.Copy(exe, Path.Combine(Files, "setup.exe"));
            Directory.CreateDirectory(Path.Combine(Files, "data"));
            File.WriteAllText(Path.Combine(Files, "data", "readme.txt"), "v2");
            // With fileUrl true the base URL is a file: URI of Files, so the same release is
            // fetched without HTTP.
            Publish(fileUrl ? new Uri(Files).AbsoluteUri : Https, Listed("DemoApp.exe", "data/readme.txt"),
                new[] { new { Name = "Runtime", File = "setup.exe", Arguments = "/quiet" } });

            Assert.Equal(0, Run("update " + app));

            Assert.Equal(File.ReadAllBytes(exe), File.ReadAllBytes(Path.Combine(app, "DemoApp.exe")));
            Assert.Equal("v2", File.ReadAllText(Path.Combine(app, "data", "readme.txt")));
            Assert.Equal("/quiet", File.ReadAllText(Path.Combine(_tmp, "setup.exe.ran")));
            // The updated app is started without being waited for, so its .ran file is polled for
            // up to about ten seconds.
            Until(() => File.Exists(Path.Combine(app, "DemoApp.exe.ran")));
            Assert.Contains("Version-history reporting skipped.", Log("DemoApp"));
        }

        [Fact]
        public void UpdateApp_InstallerExitingNonZero_FailsBeforeAnyFileIsReplaced()
        {
            var app = Installed("DemoApp", "DemoApp.exe");
            // The offered DemoApp.exe is a copy of the build named setup.exe; its content does not
            // matter, because the install must still read old.
            File.Copy(Compile("setup.exe"), Path.Combine(Files, "DemoApp.exe"));
            // The argument fail makes the test program return 3, the code the log must report.
            Publish(Https, Listed("DemoApp.exe"), new[] { new { Name = "Runtime", File = "setup.exe", Arguments = "fail" } });

            Assert.Equal(1, Run("update " + app));

            Assert.Equal("old", File.ReadAllText(Path.Combine(app, "DemoApp.exe")));
            Assert.Contains("failed with exit code 3", Log("DemoApp"));
        }

        [Fact]
        public void UpdateApp_ExeMissingFromInstall_InstallsItInsteadOfWaitingForItsUnlock()
        {
            // The install folder is empty, so there is no running DemoApp.exe to wait for.
            var app = Directory.CreateDirectory(Path.Combine(_tmp, "DemoApp")).FullName;
            var exe = Compile("DemoApp.exe");
            Publish(Https, Listed("DemoApp.exe"));

            Assert.Equal(0, Run("update " + app));

            Assert.Equal(File.ReadAllBytes(exe), File.ReadAllBytes(Path.Combine(app, "DemoApp.exe")));
        }

        [Fact]
        public void UpdateMovieRenamer_CopiesStagedFilesOverInstall_StartsServiceTrayAndApp()
        {
            // A real install: every file of the built bin folder is copied in, and the three exes
            // from bin are offered as the new release.
            var app = Directory.CreateDirectory(Path.Combine(_tmp, "MovieRenamer")).FullName;
            foreach (var file in Directory.GetFiles(Bin))
                File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
            string[] exes = ["MovieRenamer.exe", "MovieRenamer.Service.exe", "MovieRenamer.Tray.exe"];
            foreach (var exe in exes)
                File.Copy(Path.Combine(Bin, exe), Path.Combine(Files, exe));
            File.WriteAllText(Path.Combine(Files, "notes.txt"), "v2");
            // The spread yields the three exe names plus notes.txt, so four files are listed with
            // their sizes.
            Publish(Https, Listed([.. exes, "notes.txt"]));
            var tray = Path.Combine(app, "MovieRenamer.Tray.exe");
            // A tray started from the install before updating; the Updater must stop it by this
            // PID and start a new one.
            using var oldTray = Start("mono", $"\"{tray}\"", Env);
            // Waits until /proc shows the tray's path under the started PID, so the Updater finds
            // it running.
            Until(() => Pids(tray).Contains(oldTray.Id));

            Assert.Equal(0, Run("update " + app));

            Assert.Equal("v2", File.ReadAllText(Path.Combine(app, "notes.txt")));
            var log = Log("MovieRenamer");
            Assert.Contains("Backed up MovieRenamer.Tray.exe.", log);
            Assert.Contains($"Stopping MovieRenamer.Tray, PID {oldTray.Id}...", log);
            // The old PID is gone and exactly one tray runs from the install: the one started
            // after the update.
            Assert.DoesNotContain(oldTray.Id, Pids(tray));
            Assert.Contains("Updated application started.", log);
            Assert.NotEmpty(Pids(Path.Combine(app, "MovieRenamer.Service.exe")));
            Assert.Single(Pids(tray));
        }

        [Fact]
        public void UpdateMovieRenamer_FileSizeDiffersFromList_FailsAndLeavesInstallAsItWas()
        {
            var app = Installed("MovieRenamer", "MovieRenamer.exe");
            File.WriteAllText(Path.Combine(Files, "MovieRenamer.exe"), "new");
            File.WriteAllText(Path.Combine(Files, "notes.txt"), "v2");
            // MovieRenamer.exe matches its listed 3 bytes (new), but notes.txt is 2 bytes (v2)
            // against 99, so the check fails and neither file may reach the install.
            Publish(Https, new object[] { new { Name = "MovieRenamer.exe", Size = 3 }, new { Name = "notes.txt", Size = 99 } });

            Assert.Equal(1, Run("update " + app));

            Assert.Equal("old", File.ReadAllText(Path.Combine(app, "MovieRenamer.exe")));
            Assert.False(File.Exists(Path.Combine(app, "notes.txt")));
            Assert.Contains("File size mismatch for notes.txt", Log("MovieRenamer"));
        }

        [Fact]
        public void ProductAndLicenceKey_PostInstalledVersionToVendorApi()
        {
            var app = Installed("DemoApp", "DemoApp.exe");
            Compile("DemoApp.exe");
            Publish(Https, Listed("DemoApp.exe"));
            // A random key ties exactly one line of product-version.log to this run.
            var key = Guid.NewGuid().ToString("N");

            Assert.Equal(0, Run($"update {app} DemoApp {key}"));

            // Each log line is a JSON object whose body property holds the posted JSON as a
            // string, hence the two parses.
            var post = File.ReadLines(Path.Combine(DeployRoot, "product-version.log")).Single(l => l.Contains(key));
            var body = JsonDocument.Parse(JsonDocument.Parse(post).RootElement.GetProperty("body").GetString()).RootElement;
            Assert.Equal("DemoApp", body.GetProperty("product").GetString());
            Assert.Equal("1.2.3.4", body.GetProperty("version").GetString());
        }

        [Fact]
        public void FewerThanTwoArguments_ShowsMessageBox_ThenExitsWith1()
        {
            // On a display of its own, Return is pressed until the message box has closed and the Updater exited.
            Assert.Equal(1, Run("update", "xvfb-run -a bash -c 'mono \"$UPDATER\" $UPDATER_ARGS & p=$!; " +
                "while kill -0 $p 2>/dev/null; do sleep 1; xdotool key Return; done; wait $p' >/dev/null 2>&1"));
        }

        /// <summary>
        /// Creates the install folder named name under the temp folder, with exe holding the text
        /// old, which the failure tests compare against.
        /// </summary>
        private string Installed(string name, string exe)
        {
            var app = Directory.CreateDirectory(Path.Combine(_tmp, name)).FullName;
            File.WriteAllText(Path.Combine(app, exe), "old");
            return app;
        }

        // A small program for the deploy folder: it writes its arguments to <its path>.ran, exits 3 on "fail", else 0.
        private string Compile(string name)
        {
            var source = Path.Combine(_tmp, "app.cs");
            File.WriteAllText(source, "[assembly: System.Reflection.AssemblyFileVersion(\"1.2.3.4\")] class P { static int Main(string[] a) {" +
                " System.IO.File.WriteAllText(typeof(P).Assembly.Location + \".ran\", string.Join(\" \", a)); return a.Length > 0 && a[0] == \"fail\" ? 3 : 0; } }");
            // The program is built straight into Files, so it is published without a copy; mcs
            // gets 60 seconds.
            var exe = Path.Combine(Files, name);
            Assert.Equal(0, Exec("mcs", $"-out:\"{exe}\" \"{source}\"", 60));
            return exe;
        }

        /// <summary>
        /// Manifest entries pairing each relative name with its current byte length in Files; for
        /// example data/readme.txt holding v2 is listed with Size 2. The files must exist before
        /// this runs.
        /// </summary>
        private static object[] Listed(params string[] names) =>
            names.Select(n => (object)new { Name = n, Size = new FileInfo(Path.Combine(Files, n)).Length }).ToArray();

        /// <summary>
        /// version.json carries the base URL, and updater.json carries the file list and the
        /// optional dependencies, which serialize as null when not given.
        /// </summary>
        private static void Publish(string baseUrl, object files, object dependencies = null)
        {
            File.WriteAllText(Path.Combine(Deploy, "version.json"), JsonSerializer.Serialize(new { Project = "Test", Version = "2.0", BaseUrl = baseUrl }));
            File.WriteAllText(Path.Combine(Deploy, "updater.json"), JsonSerializer.Serialize(new { Files = files, Dependencies = dependencies }));
        }

        /// <summary>
        /// The script is written to run.sh and reads the Updater path and arguments from the
        /// environment; the default script sends stdout and stderr to out.log under HOME.
        /// UPDATER_ARGS is unquoted, so bash splits it into separate arguments.
        /// </summary>
        private int Run(string args, string script = "exec mono \"$UPDATER\" $UPDATER_ARGS >\"$HOME/out.log\" 2>&1")
        {
            File.WriteAllText(Path.Combine(_tmp, "run.sh"), script);
            return Exec("bash", Path.Combine(_tmp, "run.sh"), 120, [.. Env, ("UPDATER", Path.Combine(Bin, "Updater.exe")), ("UPDATER_ARGS", args)]);
        }

        /// <summary>
        /// Because this is a property, each use builds a new array pointing HOME, XDG_DATA_HOME and
        /// TMPDIR into the temp folder.
        /// </summary>
        private (string, string)[] Env => [("HOME", _tmp), ("XDG_DATA_HOME", Path.Combine(_tmp, "share")), ("TMPDIR", _tmp)];

        private static Process Start(string file, string args, params (string, string)[] env)
        {
            // EnvironmentVariables only apply with UseShellExecute false; each pair adds to or
            // overrides the inherited environment.
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false };
            foreach (var (name, value) in env)
                info.EnvironmentVariables[name] = value;
            return Process.Start(info);
        }

        private static int Exec(string file, string args, int seconds, params (string, string)[] env)
        {
            using var process = Start(file, args, env);
            // On timeout the process is killed and the test fails; otherwise its exit code is
            // returned.
            if (!process.WaitForExit(seconds * 1000))
            {
                process.Kill();
                Assert.Fail(file + " did not finish");
            }
            return process.ExitCode;
        }

        /// <summary>
        /// The Updater keeps one log per app, named app-Update.log, in a fixed folder under
        /// XDG_DATA_HOME.
        /// </summary>
        private string Log(string app) => File.ReadAllText(Path.Combine(_tmp, "share", "NORROVODeployV2", app + "-Update.log"));

        /// <summary>
        /// Scans the numeric /proc entries and keeps those whose cmdline contains the text. Because
        /// cmdline separates arguments with NUL bytes, the text must fall within one argument.
        /// Processes that vanish mid-scan are skipped.
        /// </summary>
        private static List<int> Pids(string inCommandLine) =>
            Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(d => d.All(char.IsDigit))
                .Where(d => { try { return File.ReadAllText($"/proc/{d}/cmdline").Contains(inCommandLine); } catch (Exception) { return false; } })
                .Select(int.Parse).ToList();

        /// <summary>
        /// Polls up to 100 times at 100 ms (about ten seconds), then checks once more so that a
        /// timeout fails the test.
        /// </summary>
        private static void Until(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }
    }
}
