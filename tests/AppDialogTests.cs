using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using log4net.Core;
using log4net.Repository.Hierarchy;
using MovieRenamer.Core;
using MovieRenamer.Core.Configuration;
using Xunit;

namespace MovieRenamer.Tests
{
    // MovieRenamer.exe's forms in-process, on the test thread with a Windows Forms context, as a fresh machine:
    // Utilities' folders, Cryptography's and LocalApplicationData (XDG_DATA_HOME) are a temp folder.
    public abstract class AppTestBase : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance keeps tests apart; Dispose deletes it with everything
        /// the test and the app wrote there.
        /// </summary>
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "mr-app-" + Guid.NewGuid().ToString("N"));
        protected readonly string AppData;
        /// <summary>
        /// Captured before the constructor changes them, so Dispose can put both back for whatever
        /// runs next.
        /// </summary>
        private readonly string _oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly SynchronizationContext _oldContext = SynchronizationContext.Current;

        protected AppTestBase()
        {
            AppData = Directory.CreateDirectory(Path.Combine(Root, "data", "MovieRenamer")).FullName;
            // LocalApplicationData follows XDG_DATA_HOME, so this points it at Root/data. A child
            // MovieRenamer.exe inherits the variable and logs into AppData too.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            // These Utilities paths are static, so every test overwrites them; that is why the
            // assembly turns off parallel tests.
            Utilities.appDataPath = Utilities.logFolder = AppData;
            Utilities.settingsPath = Path.Combine(AppData, "settings.xml");
            Utilities.BasicHistoryPath = Path.Combine(AppData, "basicrenamerhistory.xml");
            Utilities.mailQueuePath = Path.Combine(AppData, "queue.xml");
            Utilities.binMailQueuePath = Path.Combine(AppData, "queue.bin");
            // LoadedFiles is static; without clearing it, one test's videos would appear in the
            // next test's lists.
            Utilities.LoadedFiles.Clear();
            // ToString(3) keeps major.minor.build, e.g. "1.9.0", the form title the renamer tests
            // expect.
            Utilities.appVersion = typeof(RenamerForm).Assembly.GetName().Version.ToString(3);
            // Done before LoadLicense so the licence load works against this test's Cryptography
            // folder.
            Cryptography.Initialize(Utilities.licenseDataPath);
            LoadLicense();
            UseThisThreadsContext();
        }

        // Mono's WindowsFormsSynchronizationContext posts to one static control, made on the first thread that used it;
        // after an awaiting test, xunit may run the next ones on another thread, whose DoEvents never sees those posts.
        // As on .NET, where the context posts to the thread that made it, the control is made again on this thread.
        internal static void UseThisThreadsContext()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The private static field exists only on Mono; elsewhere GetField returns null and
            // the ?. below skips the whole swap.
            FieldInfo invoke = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
            // InvokeRequired is true when the field's control was made on another thread than this
            // one.
            if (invoke?.GetValue(null) is Control { InvokeRequired: true })
            {
                var control = new Control();
                // Making the handle here ties the control to this thread, so this thread's
                // DoEvents runs what the context posts.
                control.CreateControl();
                invoke.SetValue(null, control);
            }
        }

        // As the start does: the trial's licence data where there is none, then the Utilities fields.
        internal static void LoadLicense()
        {
            // The ! turn a renamed or missing Load_License into an exception instead of a silent
            // skip.
            typeof(RenamerForm).Assembly.GetType("MovieRenamer.Program")!
                .GetMethod("Load_License", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, null);
        }

        public virtual void Dispose()
        {
            // ToList takes a copy first, because disposing a form removes it from OpenForms during
            // the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _oldDataHome);
            SynchronizationContext.SetSynchronizationContext(_oldContext);
            Directory.Delete(Root, true);
        }

        protected SettingsManager WriteSettings(string extra = "")
        {
            // The three folders are created so the paths written below name real directories.
            foreach (string dir in new[] { "src", "movies", "tv" }) Directory.CreateDirectory(Path.Combine(Root, dir));
            // Root and extra go into the XML unescaped; extra is inserted as raw child elements of
            // Settings.
            File.WriteAllText(Utilities.settingsPath,
                $"<Settings><SourceFolder>{Root}/src</SourceFolder><TargetFolder>{Root}/movies</TargetFolder>" +
                $"<TargetTVFolder>{Root}/tv</TargetTVFolder>{extra}</Settings>");
            var manager = new SettingsManager(Utilities.settingsPath);
            // A file that does not load fails the test here rather than in a later, less clear
            // assertion.
            Assert.True(manager.Load());
            return manager;
        }

        /// <summary>
        /// Looks only at the runtime type's instance fields; a wrong name throws through the !, a
        /// wrong T throws at the cast.
        /// </summary>
        protected static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)!.GetValue(o);

        protected static string Status(Form form) => Field<ToolStripStatusLabel>(form, "lblStatus").Text;

        protected static void Call(object o, string handler)
        {
            MethodInfo m = o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)!;
            // Parameterless methods get no arguments; any other handler is assumed to take
            // (sender, EventArgs) and gets (null, EventArgs.Empty).
            m.Invoke(o, m.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty });
        }

        // Shows the form and waits for its Shown event, which reaches subscribers only through the form's OnShown.
        protected static void ShowUntilShown(Form form)
        {
            bool shown = false;
            // Subscribed before Show so the event cannot fire unseen.
            form.Shown += (_, _) => shown = true;
            form.Show();
            Until(() => shown);
        }

        // Runs the messages (workers' completions and awaits come back through them) until done.
        internal static void Until(Func<bool> done, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            // The deadline is wall-clock time, 30 seconds by default.
            while (!done() && DateTime.Now < end)
            {
                // DoEvents pumps the queued messages, so posted continuations run on this thread
                // between checks.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Checking again after the loop makes a timeout fail the test instead of returning
            // quietly.
            Assert.True(done());
        }
    }

    public class AppDialogTests : AppTestBase
    {
        [Fact]
        public void Start_OpensTheWindow_ASecondStartSignalsTheFirstAndExits()
        {
            // Debug level makes the single-instance messages appear in the log.
            WriteSettings("<DebugLevel>Debug</DebugLevel>");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MovieRenamer.exe");
            using Process first = Process.Start(new ProcessStartInfo(exe) { UseShellExecute = false })!;
            try
            {
                // Reads every log file on each call, so a rollover into a second file is still
                // seen.
                Func<string> log = () => string.Concat(Directory.GetFiles(AppData, "*.log").Select(File.ReadAllText));
                Until(() => log().Contains("RenamerForm set to single instance."));
                // Gives the first instance time beyond the logged line before the second one
                // starts.
                Thread.Sleep(1500);
                using Process second = Process.Start(new ProcessStartInfo(exe) { UseShellExecute = false })!;
                // The second instance must exit within 20 s, with code 0, after signalling the
                // first.
                Assert.True(second.WaitForExit(20000));
                Assert.Equal(0, second.ExitCode);
                Until(() => log().Contains("Single instance of the mainform was brought into focus."));
                Assert.False(first.HasExited);
            }
            finally
            {
                // Killed in finally so a failed assertion does not leave the first instance
                // running.
                first.Kill();
            }
        }

        [Fact]
        public void Settings_ShowsTheFile_RefusesBadFolders_SavesAndSetsTheLogLevel()
        {
            SettingsManager manager = WriteSettings("<DebugLevel>Info</DebugLevel><BatchSize>4</BatchSize>");
            using var form = new SettingsForm(manager);
            ShowUntilShown(form);
            TextBox source = Field<TextBox>(form, "tbSourceFolder"), tv = Field<TextBox>(form, "tbDefaultTVFolder");
            Assert.Equal(Root + "/src", source.Text);
            Assert.Equal(Root + "/tv", tv.Text);
            Assert.Equal("1", Field<ComboBox>(form, "ddlBatchSize").SelectedItem); // the trial's batch size

            // Browsing opens at the source folder itself: OK keeps it.
            using var ok = new System.Windows.Forms.Timer { Interval = 300, Enabled = true };
            ok.Tick += (_, _) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Browse For Folder")?
                .Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK")?.PerformClick();
            Call(form, "BtnBrowseSourceFolder_Click");
            ok.Stop();
            Assert.Equal(Root + "/src", source.Text);

            // Both an empty path and a path equal to the movies folder are refused, and the file
            // on disk keeps the old TV folder.
            foreach (string bad in new[] { "", Root + "/movies" })
            {
                tv.Text = bad;
                Call(form, "btnSave_Click");
                Assert.Equal("All folder paths are required and must all be different.", Status(form));
                Assert.Contains($"<TargetTVFolder>{Root}/tv<", File.ReadAllText(Utilities.settingsPath));
            }

            tv.Text = Root + "/series";
            // Changing the selection sets log4net's root level at once, before any save.
            form.ddlDebugLevel.SelectedItem = "Warn";
            Assert.Equal(Level.Warn, ((Hierarchy)log4net.LogManager.GetRepository()).Root.Level);
            Call(form, "btnSave_Click");
            string saved = File.ReadAllText(Utilities.settingsPath);
            Assert.Contains($"<TargetTVFolder>{Root}/series<", saved);
            Assert.Contains("<DebugLevel>Warn<", saved);
            // The log level is process-wide, so it is reset for the tests that follow.
            Utilities.SetLoggingLevel("Info");
        }

        [Fact]
        public void CleanupRules_ShowsDefaults_AddsEditsDeletesReloadsAndSaves()
        {
            using var form = new CleanupRulesForm();
            ShowUntilShown(form);
            ListBox rules = Field<ListBox>(form, "lstRules");
            TextBox rule = Field<TextBox>(form, "tbRule");
            Assert.Equal("1080p", rules.Items[0]);
            int count = rules.Items.Count;

            // Order matters: empty text, then a rule already in the defaults, then a new one.
            foreach (var (text, message) in new[] { ("", "Enter a rule first."), ("BLURAY", "Rule already exists."), ("SAMPLE", "Rule added.") })
            {
                rule.Text = text;
                Call(form, "btnAdd_Click");
                Assert.Equal(message, Status(form));
            }
            // One add, one edit and one delete leave the count where it started.
            rules.SelectedIndex = 0;
            rule.Text = "1080i";
            Call(form, "btnEdit_Click");
            rules.SelectedIndex = 1;
            Call(form, "btnDelete_Click");
            Assert.Equal(count, rules.Items.Count);

            // Reload drops the unsaved add and edit, so the first rule is "1080p" again.
            Call(form, "btnReload_Click");
            Assert.Equal("1080p", rules.Items[0]);
            Assert.DoesNotContain("SAMPLE", rules.Items.Cast<string>());

            rule.Text = "SAMPLE";
            Call(form, "btnAdd_Click");
            Call(form, "btnSave_Click");
            // A new manager reads from disk, so this proves Save wrote the file.
            var manager = new CleanupRulesManager(AppData);
            manager.Load();
            Assert.Equal(count + 1, manager.Rules.Rules.Count);
            Assert.Contains("SAMPLE", manager.Rules.Rules);
        }

        [Fact]
        public void About_ShowsItsText_TheTrialUser_AndTheLicenceLine()
        {
            using var form = new About();
            form.Show();
            Assert.Contains("Step 1:  click 'Find'", Field<TextBox>(form, "tbCommentary").Text);
            Assert.Equal("Trial User", Field<Label>(form, "lblUserName").Text);
            Assert.StartsWith("Trial  (License expires in: ", Field<Label>(form, "lblLicenseKey").Text);

            // A link goes to the desktop's URL opener (xdg-open, which hands it to $BROWSER); About stays open.
            string browser = Path.Combine(Root, "browser.sh"), opened = Path.Combine(Root, "opened.txt");
            // The script writes its first argument, the URL, into opened.
            File.WriteAllText(browser, $"echo \"$1\" > '{opened}'\n");
            // Run through sh so the script needs no execute permission.
            Environment.SetEnvironmentVariable("BROWSER", "sh " + browser);
            try
            {
                typeof(About).GetMethod("linkPrivacy_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(form, new object[] { null, null });
                // The file can exist before echo has written it, so the wait also needs content.
                Until(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0);
            }
            finally
            {
                // Cleared in finally so later tests do not send links to the script.
                Environment.SetEnvironmentVariable("BROWSER", null);
            }
            Assert.Equal("https://web.vendor.example/home/PrivacyPolicy.html", File.ReadAllText(opened).Trim());
            Assert.True(form.Visible);
        }

        // Where the mail stand-in (stubs/smtp, started with stubs/web) stores each message it receives.
        private static readonly string MailDir = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "stubs", "smtp", ".run", "mail"));

        /// <summary>
        /// Only messages new since the snapshot, in name order; sent[0] being the first report
        /// relies on names sorting by arrival.
        /// </summary>
        private static List<string> MailSince(string[] before) =>
            Directory.GetFiles(MailDir).Except(before).OrderBy(f => f).Select(File.ReadAllText).ToList();

        [Fact]
        public void ReportIssue_RefusesAnEmptyDescription_MailsReportsToSupport()
        {
            // The mail folder is shared across runs, so only files beyond this snapshot count.
            string[] before = Directory.GetFiles(MailDir);
            using var form = new ReportIssue();
            ShowUntilShown(form);
            Assert.Equal("Trial User", Field<Label>(form, "lblFullName").Text);
            Call(form, "btnSubmit_Click");
            Assert.Equal("Fill in Description before submitting.", Status(form));
            Assert.Empty(MailSince(before));

            string attachment = Path.Combine(Root, "shot.txt");
            File.WriteAllText(attachment, "attached text");
            // Both private fields are set directly in place of choosing a file in the attachment
            // dialog.
            form.GetType().GetField("attachmentPath", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(form, attachment);
            form.GetType().GetField("attachmentIncluded", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(form, true);
            Field<TextBox>(form, "tbDescription").Text = "Find misses files";
            // Sent with the default report type, so this one is the bug report.
            Call(form, "btnSubmit_Click");
            Field<RadioButton>(form, "rbFeature").Checked = true;
            Field<TextBox>(form, "tbDescription").Text = "Add a dark theme";
            Call(form, "btnSubmit_Click");
            Assert.Equal("Report was submitted to Support successfully.", Status(form));

            List<string> sent = MailSince(before);
            Assert.Equal(2, sent.Count);
            foreach (string header in new[] { "From: movierenamer@vendor.example", "To: support@vendor.example", "Subject: Bug Report" })
                Assert.Contains(header, sent[0]);
            foreach (string text in new[] { "Customer Name: Trial User", "Find misses files", "filename=shot.txt",
                Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("attached text")) })
                Assert.Contains(text, sent[0]);
            Assert.Contains("Subject: Feature Request", sent[1]);
            Assert.Contains("Add a dark theme", sent[1]);
            // No queue file means both reports were sent directly and none was left queued.
            Assert.False(File.Exists(Utilities.binMailQueuePath));
        }

        private static void Bash(string script)
        {
            // The script is wrapped in double quotes, so it must not contain any itself.
            using var bash = Process.Start("bash", "-c \"" + script + "\"");
            bash.WaitForExit();
        }

        [Fact]
        public void SendQueuedMail_AtStart_SendsTheQueuedReports_AndKeepsThemWhileTheServerIsDown()
        {
            typeof(Utilities).GetMethod("Queue_Mail", BindingFlags.NonPublic | BindingFlags.Static)!
                .Invoke(null, new object[] { "Bug Report", "False", "Queued while offline", null });
            Assert.True(File.Exists(Utilities.binMailQueuePath));
            string[] before = Directory.GetFiles(MailDir);

            // While Support's mail server is down the report stays queued; it goes once the server is back.
            string smtp = Path.GetDirectoryName(MailDir), port = "(: > /dev/tcp/127.0.0.1/2525) 2>/dev/null";
            // Waits up to 50 × 0.1 s for the port to close, so the send below really finds the
            // server down.
            Bash($"kill $(cat {smtp}/server.pid); for i in $(seq 50); do {port} || break; sleep 0.1; done");
            try
            {
                Utilities.Send_Queued_Mail();
            }
            finally
            {
                // Restarted in finally so later tests still have a server, then waits up to 5 s
                // for the port to open.
                Bash($"nohup python3 {smtp}/../server.py {MailDir} > {smtp}/server.log 2>&1 & echo $! > {smtp}/server.pid; " +
                     $"for i in $(seq 50); do {port} && break; sleep 0.1; done");
            }
            Assert.True(File.Exists(Utilities.binMailQueuePath));
            Assert.Empty(MailSince(before));

            // Same queue, server back: the report goes out and the queue file is removed.
            Utilities.Send_Queued_Mail();

            Assert.Contains("Queued while offline", Assert.Single(MailSince(before)));
            Assert.False(File.Exists(Utilities.binMailQueuePath));
        }
    }
}
