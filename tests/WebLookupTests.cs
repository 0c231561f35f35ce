/*
 * Renames placeholder video files through RenameService with a movie format and a TV format, then
 * checks the resulting path and the IDs the Wikidata or TVmaze lookup returned. Each call writes a
 * fresh source file, loads cleanup rules from the test folder and sends one request. The folder is
 * removed after each test.
 */
using MovieRenamer.Core.Configuration;
using MovieRenamer.Core.Models;
using MovieRenamer.Core.Services;
using Xunit;

namespace MovieRenamer.Tests
{
    // Wikidata and TVmaze lookups, answered by the web stand-in (stubs/web, started by .ci/run) from its data.json.
    public class WebLookupTests : IDisposable
    {
        /// <summary>
        /// Not created here: Rename creates source under it on first use, and Dispose deletes the
        /// whole tree.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mr-web-" + Guid.NewGuid().ToString("N"));
        private string Target => Path.Combine(_dir, "target");

        public void Dispose() => Directory.Delete(_dir, true);

        private Task<RenameResult> Rename(string fileName)
        {
            string source = Path.Combine(_dir, "source", fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(source));
            File.WriteAllText(source, "video");
            var rules = new CleanupRulesManager(_dir);
            rules.Load();
            // Movies go straight into the target as name (year). Episodes nest show and season
            // folders, for example Game of Thrones/Season 1/Game of Thrones.S01E01.Winter Is
            // Coming.mkv.
            return new RenameService().RenameFileAsync(new RenameRequest
            {
                SourcePath = source,
                TargetFolder = Target,
                MovieFormat = "{n} ({y})",
                TVFormat = "{n}/{'Season ' + s}/{n}.{s00e00}.{t}",
                CleanupRules = rules.Rules.Rules,
                HistoryFilePath = Path.Combine(_dir, "history.xml")
            });
        }

        [Fact]
        public async Task Movie_takes_the_year_from_Wikidata_and_keeps_its_own_when_unknown()
        {
            var found = await Rename("Inception.2009.1080p.BluRay.x264-GRP.mkv");
            // The file name says 2009, but the year from the lookup, 2010, wins.
            Assert.Equal(Path.Combine(Target, "Inception (2010).mkv"), found.NewPath);
            Assert.True(File.Exists(found.NewPath));
            Assert.Equal("Q25188", found.MovieId);

            var remake = await Rename("Dune.2021.2160p.mkv"); // the 1984 film comes first in the search
            Assert.Equal(Path.Combine(Target, "Dune (2021).mkv"), remake.NewPath);
            Assert.Equal("Q31199069", remake.MovieId);

            // With no match, the year parsed from the file name stays and MovieId is empty.
            var unknown = await Rename("Some.Unknown.Picture.1999.mkv");
            Assert.Equal(Path.Combine(Target, "Some Unknown Picture (1999).mkv"), unknown.NewPath);
            Assert.Equal("", unknown.MovieId);
        }

        [Fact]
        public async Task Episode_takes_show_and_title_from_TVmaze_and_falls_back_when_unknown()
        {
            var found = await Rename("game.of.thrones.s01e01.720p.HDTV.mkv");
            Assert.Equal(Path.Combine(Target, "Game of Thrones", "Season 1", "Game of Thrones.S01E01.Winter Is Coming.mkv"), found.NewPath);
            Assert.True(File.Exists(found.NewPath));
            Assert.Equal("82", found.MazeTVId);

            var unknown = await Rename("unknown.show.s01e02.mkv");
            // With no TVmaze match, the dotted name becomes title-cased words, and the title falls
            // back to Episode plus the episode number.
            Assert.Equal(Path.Combine(Target, "Unknown Show", "Season 1", "Unknown Show.S01E02.Episode 2.mkv"), unknown.NewPath);
            Assert.Equal("", unknown.MazeTVId);
        }
    }
}
