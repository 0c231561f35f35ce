/*
 * Exercises the Core library without any window. Each test works in its own temp folder, holding
 * source and target folders and a history file, and deletes it afterwards. The rename tests build
 * a request from a default AppSettings and the cleanup rules loaded from that folder, call
 * RenameService, and check the outcome, the new path and the history XML. Other tests cover how
 * SettingsManager saves and migrates, CleanupRulesManager's defaults and recovery from a corrupt
 * file, Cryptography's encrypted files, FileSystemService's search, and the deletion of emptied
 * folders.
 */
using System.Xml.Linq;
using MovieRenamer.Core;
using MovieRenamer.Core.Configuration;
using MovieRenamer.Core.Models;
using MovieRenamer.Core.Services;
using Xunit;

// The parts share static state (Cryptography's folder, the settings mutex, the UI thread).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MovieRenamer.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so _dir is a different folder every time, made
    /// by the constructor and removed by Dispose.
    /// </summary>
    public class CoreTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mr-core-" + Guid.NewGuid().ToString("N"));
        private string Source => Path.Combine(_dir, "source");
        private string Target => Path.Combine(_dir, "target");
        private string History => Path.Combine(_dir, "basicrenamerhistory.xml");

        public CoreTests() => Directory.CreateDirectory(Source);

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// Writes a small file under Source, or under the given folder, creating any folders in the
        /// name first, and returns its path.
        /// </summary>
        private string MakeFile(string name, string folder = null)
        {
            string path = Path.Combine(folder ?? Source, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "video");
            return path;
        }

        /// <summary>
        /// Loading from _dir writes the default rules there when no file exists, so each request
        /// uses the built-in list. The name formats come from a new AppSettings, so the expected
        /// names follow its defaults.
        /// </summary>
        private RenameRequest Request(string sourcePath)
        {
            var rules = new CleanupRulesManager(_dir);
            rules.Load();
            var settings = new AppSettings();
            return new RenameRequest
            {
                SourcePath = sourcePath,
                TargetFolder = Target,
                MovieFormat = settings.MovieFormat,
                TVFormat = settings.TVFormat,
                CleanupRules = rules.Rules.Rules,
                HistoryFilePath = History
            };
        }

        [Fact]
        public async Task Movie_is_moved_to_name_and_year_and_recorded_in_history()
        {
            // Dots become spaces, the quality and group tags go, and the year becomes (2010).
            // History records the source folder, the old name and the full new path.
            string source = MakeFile("Some.Movie.2010.1080p.BluRay.x264-GRP.mkv");

            var result = await new RenameService().RenameFileAsync(Request(source));

            Assert.Equal(RenameOutcome.Success, result.Outcome);
            Assert.Equal(Path.Combine(Target, "Some Movie (2010).mkv"), result.NewPath);
            Assert.True(File.Exists(result.NewPath));
            Assert.False(File.Exists(source));
            // The first rename in the file's first sequence is this move.
            var rename = XDocument.Load(History).Root.Element("sequence").Element("rename");
            Assert.Equal(Source, rename.Attribute("dir").Value);
            Assert.Equal("Some.Movie.2010.1080p.BluRay.x264-GRP.mkv", rename.Attribute("from").Value);
            Assert.Equal(result.NewPath, rename.Attribute("to").Value);
        }

        [Fact]
        public async Task Cleanup_removes_whole_tags_and_release_groups_but_keeps_the_title()
        {
            var service = new RenameService();
            // Each title must survive whole. Spider-Man shows a hyphen in a title becoming a
            // space, and x264-GRP before the year shows a release group being removed from the
            // middle of the name.
            foreach (var (file, renamed) in new[] { ("Paddington.2014.1080p.mkv", "Paddington (2014).mkv"),
                ("Spider-Man.2002.720p.mkv", "Spider Man (2002).mkv"), ("Some.Movie.x264-GRP.2010.mkv", "Some Movie (2010).mkv") })
                Assert.Equal(Path.Combine(Target, renamed), (await service.RenameFileAsync(Request(MakeFile(file)))).NewPath);
        }

        [Fact]
        public async Task TV_episode_is_moved_to_show_and_season_folders()
        {
            // The s01e02 pattern marks an episode. The show name is capitalised into its own
            // folder with a Season 1 folder below it, and the expected name ends in Episode 2.
            string source = MakeFile("show.name.s01e02.720p.mkv");

            var result = await new RenameService().RenameFileAsync(Request(source));

            Assert.Equal(RenameOutcome.Success, result.Outcome);
            Assert.True(File.Exists(Path.Combine(Target, "Show Name", "Season 1", "Show Name.S01E02.Episode 2.mkv")));
        }

        [Fact]
        public async Task Outcomes_other_than_success()
        {
            var service = new RenameService();

            // The name has neither a year nor an episode pattern, so it is neither a movie nor a
            // TV show and the rename fails with a message.
            var neither = await service.RenameFileAsync(Request(MakeFile("holiday video.mkv")));
            Assert.Equal(RenameOutcome.Failed, neither.Outcome);
            Assert.Contains("movie or TV show", neither.ErrorMessage);

            // The file was never created, so the result reports SourceMissing instead of throwing.
            var missing = await service.RenameFileAsync(Request(Path.Combine(Source, "Gone Movie 2001.mkv")));
            Assert.Equal(RenameOutcome.SourceMissing, missing.Outcome);

            // A file that already has its target name in the target folder is left alone, and no
            // history file is written.
            string placed = MakeFile("Some Movie (2010).mkv", Target);
            var already = await service.RenameFileAsync(Request(placed));
            Assert.Equal(RenameOutcome.AlreadyInTargetLocation, already.Outcome);
            Assert.True(File.Exists(placed));
            Assert.False(File.Exists(History));

            var request = Request(MakeFile("Other Movie 2003.mkv"));
            // A blank target is rejected with ArgumentException rather than returned as a failed
            // result.
            request.TargetFolder = " ";
            await Assert.ThrowsAsync<ArgumentException>(() => service.RenameFileAsync(request));
        }

        [Fact]
        public void Settings_round_trip_and_migration()
        {
            string path = Path.Combine(_dir, "settings.xml");
            var manager = new SettingsManager(path);
            manager.Settings.SourceFolder = Source;
            manager.Settings.TargetFolder = Target;
            // With TargetTVFolder empty, Save writes nothing, so no file exists afterwards.
            manager.Settings.TargetTVFolder = "";
            manager.Save();
            Assert.False(File.Exists(path));

            // Once every folder is set, the save goes through, and a new manager loads the same
            // values, BatchSize included.
            manager.Settings.TargetTVFolder = Path.Combine(_dir, "tv");
            manager.Settings.BatchSize = 7;
            manager.Save();
            var loaded = new SettingsManager(path);
            Assert.True(loaded.Load());
            Assert.Equal(Source, loaded.Settings.SourceFolder);
            Assert.Equal(manager.Settings.TargetTVFolder, loaded.Settings.TargetTVFolder);
            Assert.Equal(7, loaded.Settings.BatchSize);

            // Removing ScanIntervalMinutes makes the file look older. LoadAndMigrate reports a
            // migration and writes the missing element back.
            var doc = XDocument.Load(path);
            doc.Root.Element("ScanIntervalMinutes").Remove();
            doc.Save(path);
            Assert.True(new SettingsManager(path).LoadAndMigrate(out bool migrated));
            Assert.True(migrated);
            Assert.NotNull(XDocument.Load(path).Root.Element("ScanIntervalMinutes"));

            // An old file with an empty folder is not rewritten, so it is not reported as migrated.
            doc.Root.Element("TargetTVFolder").Value = "";
            // doc is the copy read before the migration, so it still lacks ScanIntervalMinutes,
            // and the file on disk stays without it.
            doc.Save(path);
            Assert.True(new SettingsManager(path).LoadAndMigrate(out migrated));
            Assert.False(migrated);
            Assert.Null(XDocument.Load(path).Root.Element("ScanIntervalMinutes"));
        }

        [Fact]
        public void Cleanup_rules_defaults_save_and_corrupt_file()
        {
            // Loading into a folder with no rules file creates one holding the defaults, which
            // include 1080p.
            string file = Path.Combine(_dir, "CleanupRules.xml");
            var manager = new CleanupRulesManager(_dir);
            manager.Load();
            Assert.True(File.Exists(file));
            Assert.Contains("1080p", manager.Rules.Rules);

            // A saved rule is there when a new manager loads the file.
            manager.Rules.Rules.Add("MyRule");
            manager.Save();
            var reloaded = new CleanupRulesManager(_dir);
            reloaded.Load();
            Assert.Contains("MyRule", reloaded.Rules.Rules);

            // When the file will not parse, Load falls back to the defaults, so the added rule is
            // gone and 1080p is back.
            File.WriteAllText(file, "<not xml");
            reloaded.Load();
            Assert.DoesNotContain("MyRule", reloaded.Rules.Rules);
            Assert.Contains("1080p", reloaded.Rules.Rules);
        }

        [Fact]
        public void Cryptography_keeps_licence_and_user_data_encrypted()
        {
            // Cryptography's state is static, so this folder stays in use by later tests in the
            // same process until Initialize is called again.
            Cryptography.Initialize(Path.Combine(_dir, "licence"));
            Cryptography.Save_LicenseData("KEY", "Trial", "2027-01-01", 3);
            Cryptography.Save_UserData("user@example.com", "user", "Trial User");

            // The fields come back in the order saved, with the count as a string.
            Assert.Equal(new[] { "KEY", "Trial", "2027-01-01", "3" }, Cryptography.Get_LicenseData());
            Assert.Equal(new[] { "user@example.com", "user", "Trial User" }, Cryptography.Get_UserData());
            // The user's name does not appear in the file's text, so it is not stored in plain
            // form.
            Assert.DoesNotContain("Trial User", File.ReadAllText(Cryptography.binUserDataFile));

            // TrySave overwrites the licence and reports true.
            Assert.True(Cryptography.TrySave_LicenseData("KEY", "Full", "2028-01-01", 0));
            Assert.Equal("Full", Cryptography.Get_LicenseData()[1]);

            // A licence of only two lines, encrypted with the same routine, reads back as null
            // rather than as a short array.
            File.WriteAllLines(Path.Combine(_dir, "short.txt"), new[] { "KEY", "Trial" });
            Cryptography.Encrypt_File(Path.Combine(_dir, "short.txt"), Cryptography.binlicenseFile);
            Assert.Null(Cryptography.Get_LicenseData());
        }

        [Fact]
        public void Find_Files_by_extension_list_in_nested_folders()
        {
            MakeFile("a.mkv");
            MakeFile(Path.Combine("x", "y", "b.MP4"));
            MakeFile(Path.Combine("x", "notes.txt"));

            // The pattern list is comma-separated with spaces, and matching ignores case, so b.MP4
            // counts. *.* matches all three files, and a callback that returns true yields
            // nothing.
            var found = FileSystemService.Find_Files(Source, "*.mkv, *.mp4", () => false).Select(f => f.Name).OrderBy(n => n);
            Assert.Equal(new[] { "a.mkv", "b.MP4" }, found);
            Assert.Equal(3, FileSystemService.Find_Files(Source, "*.*", () => false).Count());
            Assert.Empty(FileSystemService.Find_Files(Source, "*.*", () => true));
        }

        [Fact]
        public void DeleteSubFolders_deletes_only_emptied_folders_inside_the_source()
        {
            // done holds only a non-video file, holding still has a video, and outside lies beyond
            // Source. All three are passed as folders of successful renames.
            string done = Path.Combine(Source, "done");
            string holding = Path.Combine(Source, "holding");
            string outside = Path.Combine(_dir, "outside");
            MakeFile("sample.txt", done);
            MakeFile("left.mkv", holding);
            MakeFile("sample.txt", outside);
            var files = new[] { done, holding, outside }
                .Select(f => new VideoFile { SourceFolder = f, OriginalFileName = "x.mkv", Status = "Rename Successful" })
                .ToList();

            FileSystemService.DeleteSubFolders(Source, files);

            // Only done is removed: holding is not empty, and outside is not inside Source.
            Assert.False(Directory.Exists(done));
            Assert.True(Directory.Exists(holding));
            Assert.True(Directory.Exists(outside));
        }
    }
}
