/*
 * Renames and moves one video file per request. RenameFileAsync validates the request and
 * classifies the file name as a TV episode (an SxxEyy marker, tested first) or a movie (a title
 * followed by a four-digit year). It then hands the request to ProcessTVAsync or
 * ProcessMovieAsync. Both paths clean the parsed name with ApplyCleanupRules, then look up
 * metadata online: Wikidata for a movie's year, TVmaze for series and episode names. If a lookup
 * fails, they fall back to the parsed values. They build the new name with ExpandTokens, replace
 * any existing destination file and move the source. Only a Success outcome is appended to the XML
 * history file, under a process-wide lock.
 */
using log4net;
using MovieRenamer.Core.Models;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;

namespace MovieRenamer.Core.Services
{
    public class RenameService
    {
        /// <summary>
        /// One logger is shared by every instance.
        /// </summary>
        private static readonly ILog LogThis =
            LogManager.GetLogger(typeof(RenameService));

        /// <summary>
        /// A single static client serves every Wikidata and TVmaze request from all instances. The
        /// User-Agent set here is sent with each of those calls.
        /// </summary>
        private static readonly HttpClient client = new()
        {
            DefaultRequestHeaders =
            {
                UserAgent =
                {
                    new ProductInfoHeaderValue("MovieRenamer", "2.2"),
                    new ProductInfoHeaderValue("(https://contact.example/home/index.html)")
                }
            }
        };

        /// <summary>
        /// Strips every character the current platform forbids in file names, then trims
        /// surrounding whitespace and trailing dots. For example, "AC/DC Live." becomes "ACDC
        /// Live".
        /// </summary>
        private static string SanitizeFileName(string text)
        {
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                text = text.Replace(c.ToString(), "");
            }

            return text.Trim().TrimEnd('.');
        }

        /// <summary>
        /// Used only when TVmaze supplies no series name. The first word is always capitalized, and
        /// each later word is capitalized unless it is in the list of minor words. For example,
        /// "the OFFICE of the year" becomes "The Office of the Year".
        /// </summary>
        private static string ToEnglishTitleCase(string text)
        {
            var lowerCaseWords = new[]
            {
                "a", "an", "the", "and", "but", "or", "nor",
                "for", "of", "in", "on", "at", "to"
            };

            // RemoveEmptyEntries drops the gaps left by repeated spaces. Every remaining word
            // therefore has at least one character, so indexing [0] is valid, and an empty input
            // yields an empty string.
            var words = text
                .ToLowerInvariant()
                .Split(' ', StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < words.Length; i++)
            {
                // A minor word is compared after lowercasing, so "THE" in the middle of a title
                // stays "the".
                if (i == 0 || !lowerCaseWords.Contains(words[i]))
                {
                    words[i] =
                        char.ToUpperInvariant(words[i][0]) +
                        words[i][1..];
                }
            }

            return string.Join(' ', words);
        }

        /// <summary>
        /// Turns dots and underscores into spaces, then removes each cleanup rule wherever it
        /// stands as a whole word, ignoring case. It then drops a trailing release group, turns
        /// remaining hyphens into spaces, removes empty () and [] pairs and collapses spaces. The
        /// same conversion is applied to each rule, so a rule written "DD5.1" matches the name text
        /// "DD5 1".
        /// </summary>
        private static string ApplyCleanupRules(
            string filename,
            IEnumerable<string> cleanupRules)
        {
            LogThis.Info("Filename entering ApplyCleanupRules: '" + filename + "'");

            filename = filename
                .Replace('.', ' ')
                .Replace('_', ' ')
                .Trim();

            // Longest rules run first. With the rules "WEB" and "WEB DL", running "WEB" first
            // would leave a stray "DL" that the longer rule could no longer match.
            foreach (var rule in cleanupRules.OrderByDescending(r => r.Length))
            {
                var cleanedRule = rule
                    .Replace('.', ' ')
                    .Replace('_', ' ')
                    .Trim();

                // Whole words only: "DD" goes from "DD5 1", not from "Paddington"
                var wholeRule = @"(?:(?<!\w)|(?=\W))" + Regex.Escape(cleanedRule) + @"(?:(?!\w)|(?<=\W))";

                // The match test only decides whether the removal is logged. Regex.Replace on its
                // own would leave a non-matching name unchanged. The boundary alternatives in the
                // pattern apply the word test only at a rule edge that is a word character, so a
                // rule such as "[HD]" still matches next to letters.
                if (Regex.IsMatch(filename, wholeRule, RegexOptions.IgnoreCase))
                {
                    LogThis.Info("Removing '" + cleanedRule + "'");

                    filename = Regex.Replace(
                        filename,
                        wholeRule,
                        "",
                        RegexOptions.IgnoreCase);
                }
            }

            // Example: "Heat x264-GRP" with the rule "x264" becomes "Heat -GRP". The last hyphen
            // is then found, the trailing token is "GRP", it has no space and " -GRP" is present,
            // so the name is cut to "Heat ".
            int releaseGroupSeparatorIndex = filename.LastIndexOf('-');

            if (releaseGroupSeparatorIndex >= 0)
            {
                // Everything after the last hyphen is taken, so only the final hyphenated token
                // can qualify.
                var trailingToken = filename[(releaseGroupSeparatorIndex + 1)..].Trim();

                // A release group follows its removed tag (" -GRP" from "x264-GRP"); a title's hyphen ("Spider-Man", "Impossible - Fallout") stays
                if (!string.IsNullOrWhiteSpace(trailingToken) &&
                    !trailingToken.Contains(' ') &&
                    filename.Contains(" -" + trailingToken))
                {
                    LogThis.Info(
                        "Removing release group '" + trailingToken + "'");

                    filename = filename[..releaseGroupSeparatorIndex];
                }
            }

            // A hyphen that survives the release-group test becomes a space, so "Spider-Man" ends
            // as "Spider Man".
            filename = filename.Replace('-', ' ');
            filename = filename.Replace("()", "");
            filename = filename.Replace("[]", "");

            // A single Replace pass turns three spaces into two, so the loop repeats until no
            // double space is left.
            while (filename.Contains("  "))
            {
                filename = filename.Replace("  ", " ");
            }

            return filename.Trim();
        }

        /// <summary>
        /// Replaces each known token literally with the given value, and any other brace text stays
        /// as written. Numbers are padded to two digits where the token asks for it: season "2" and
        /// episode "3" give "S02E03" for {s00e00}. An empty value gives "00". Example: "{n} ({y})"
        /// with "Heat" and "1995" becomes "Heat (1995)".
        /// </summary>
        private static string ExpandTokens(
            string text,
            string name,
            string year,
            string season,
            string episode,
            string title,
            string videoFormat,
            string videoCodec)
        {
            text = text
                .Replace("{'Season ' + s.pad(2)}", "Season " + season.PadLeft(2, '0'))
                .Replace("{'Season ' + s}", "Season " + season)
                .Replace("{n}", name)
                .Replace("{y}", year)
                .Replace("{s.pad(2)}", season.PadLeft(2, '0'))
                .Replace("{s}", season)
                .Replace("{e}", episode)
                .Replace("{t}", title)
                .Replace("{vf}", videoFormat)
                .Replace("{vc}", videoCodec)
                .Replace(
                    "{s00e00}",
                    "S" + season.PadLeft(2, '0') + "E" + episode.PadLeft(2, '0'));

            // A token that expanded to nothing can leave empty brackets behind. For example, "{n}
            // ({y})" with an empty year gives "Heat ()", which these steps reduce to "Heat".
            text = Regex.Replace(text, "\\[\\s*\\]", "");
            text = Regex.Replace(text, "\\(\\s*\\)", "");
            text = Regex.Replace(text, @"\s+", " ").Trim();
            // Runs after whitespace is collapsed, so a space left before a dot or comma by an
            // empty token is removed. For example, "Lost .S01E05" becomes "Lost.S01E05".
            text = Regex.Replace(text, @"\s+([.,])", "$1");

            return text;
        }

        // Compares file paths
        // Prevents two serpate scenarios for moving files from the same folder to the same folder
        private static bool PathsAreEqual(string path1, string path2)
        {
            // Both paths are made absolute and compared ignoring case. Two names that differ only
            // in letter case therefore count as the same location, and the caller leaves the file
            // where it is.
            return string.Equals(
                Path.GetFullPath(path1),
                Path.GetFullPath(path2),
                StringComparison.OrdinalIgnoreCase);
        }

        // Movie year lookup via Wikidata
        private async Task<(string finalYear, string wikidataId)> GetMovieInfo(
            string movieTitle,
            string originalYear,
            CancellationToken cancellationToken)
        {
            // Searches up to ten Wikidata items by title and keeps only those whose description
            // mentions film or movie. For each one it reads the P577 release dates. The first year
            // within one year of the file's year wins and is returned together with the item id.
            // In every other case the caller gets the file's own year and an empty id.
            try
            {
                LogThis.Debug($"Wikidata movie lookup: '{movieTitle}' ({originalYear})");

                // The title is URL-encoded, and results are requested in English and limited to
                // ten items.
                var searchUrl =
                    $"https://www.wikidata.org/w/api.php" +
                    $"?action=wbsearchentities" +
                    $"&search={HttpUtility.UrlEncode(movieTitle)}&language=en" +
                    $"&type=item" +
                    $"&limit=10" +
                    $"&format=json";

                string searchResponse =
                    await client.GetStringAsync(searchUrl, cancellationToken);

                using var searchDoc =
                    JsonDocument.Parse(searchResponse);

                var root =
                    searchDoc.RootElement;

                // A response without a search array means no candidates, so the file's year is
                // kept.
                if (!root.TryGetProperty("search", out var results))
                {
                    LogThis.Debug($"No Wikidata results for '{movieTitle}'.");
                    return (originalYear, "");
                }

                // Candidates are tried in the order Wikidata returns them, and the first one that
                // qualifies ends the search.
                foreach (var result in results.EnumerateArray())
                {
                    string id =
                        result.GetProperty("id").GetString() ?? "";

                    string description = "";

                    if (result.TryGetProperty(
                            "description",
                            out var descriptionElement))
                    {
                        description =
                            descriptionElement.GetString() ?? "";
                    }

                    // Matches "film" or "movie" anywhere in the description, ignoring case. A
                    // candidate with no description is skipped.
                    if (!description.Contains(
                            "film",
                            StringComparison.OrdinalIgnoreCase) &&
                        !description.Contains(
                            "movie",
                            StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    var claimsUrl =
                        $"https://www.wikidata.org/w/api.php" +
                        $"?action=wbgetentities" +
                        $"&ids={HttpUtility.UrlEncode(id)}&props=claims" +
                        $"&format=json";

                    string claimsResponse =
                        await client.GetStringAsync(
                            claimsUrl,
                            cancellationToken);

                    using var claimsDoc =
                        JsonDocument.Parse(claimsResponse);

                    // GetProperty throws if the entities object lacks this id. That exception
                    // reaches the general catch below and ends the whole lookup with the file's
                    // own year.
                    var entity =
                        claimsDoc.RootElement.GetProperty("entities").GetProperty(id);

                    // P577 = publication/release date
                    if (!entity.TryGetProperty("claims", out var claims))
                    {
                        continue;
                    }

                    if (!claims.TryGetProperty("P577", out JsonElement p577))
                    {
                        continue;
                    }

                    // An item can carry several release dates, for example a festival date and a
                    // general release. Each is tested in turn.
                    foreach (var claim in p577.EnumerateArray())
                    {
                        if (!claim.TryGetProperty(
                                "mainsnak",
                                out var mainSnak))
                        {
                            continue;
                        }

                        if (!mainSnak.TryGetProperty(
                                "datavalue",
                                out var dataValue))
                        {
                            continue;
                        }

                        if (!dataValue.TryGetProperty(
                                "value",
                                out var value))
                        {
                            continue;
                        }

                        if (!value.TryGetProperty(
                                "time",
                                out var time))
                        {
                            continue;
                        }

                        var timeString =
                            time.GetString() ?? "";

                        // Wikidata dates look like:
                        // +2015-03-06T00:00:00Z
                        var yearMatch =
                            Regex.Match(
                                timeString,
                                @"[+-](\d{4})-");

                        // A time value without a sign followed by exactly four digits and a hyphen
                        // is skipped.
                        if (!yearMatch.Success)
                        {
                            continue;
                        }

                        // originalYear comes from the caller's four-digit capture, so the parse
                        // below receives digits. Example: file year 2014 and Wikidata 2015 differ
                        // by 1, so 2015 is used. Wikidata 2010 differs by 4 and is skipped.
                        string wikidataYear =
                            yearMatch.Groups[1].Value;

                        // Another film of the same title (a remake): its year is not this file's
                        if (Math.Abs(int.Parse(wikidataYear) - int.Parse(originalYear)) > 1)
                        {
                            continue;
                        }

                        LogThis.Debug(
                            $"Wikidata match: '{movieTitle}' -> {id}, " +
                            $"year {wikidataYear}");

                        return (wikidataYear, id);
                    }
                }

                LogThis.Debug(
                    $"No suitable Wikidata movie found for '{movieTitle}'.");
            }
            catch (HttpRequestException ex)
            {
                // Includes non-success HTTP status codes, which GetStringAsync reports this way.
                // The file's year is kept.
                LogThis.Warn(
                    $"Wikidata request failed for '{movieTitle}': {ex.Message}");
            }
            catch (JsonException ex)
            {
                LogThis.Warn(
                    $"Wikidata JSON error for '{movieTitle}': {ex.Message}");
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Only a cancellation requested through this token is rethrown. A client timeout,
                // which also raises OperationCanceledException, falls to the general catch and is
                // logged instead.
                throw;
            }
            catch (Exception ex)
            {
                // Any other error is logged, and the file's year is used.
                LogThis.Error(
                    $"Unexpected Wikidata error for '{movieTitle}'.",
                    ex);
            }

            return (originalYear, "");
        }

        /// <summary>
        /// Parses title and year, cleans the title, asks Wikidata for a corrected year and builds
        /// the new name from MovieFormat. The file is then moved into the target folder, replacing
        /// any file already there.
        /// </summary>
        private async Task<RenameResult> ProcessMovieAsync(
            RenameRequest request,
            CancellationToken cancellationToken)
        {
            // Created before the try block, so even a failure result carries the source path.
            RenameResult result = new() { SourcePath = request.SourcePath };

            try
            {
                string filePath =
                    request.SourcePath;

                string originalExt =
                    Path.GetExtension(filePath);

                string outputFolderName =
                    request.TargetFolder;

                string fileName =
                    Path.GetFileName(filePath);

                // Name lazily takes everything before the first four-digit run, and optional
                // parentheses around the year are consumed. The pattern is not anchored at the
                // end, so text after the year is ignored. For example, "Heat.1995.1080p" gives
                // Name "Heat." and Year "1995".
                var match =
                    Regex.Match(
                        Path.GetFileNameWithoutExtension(filePath),
                        @"^(?<Name>.*?)\s*\(?(?<Year>\d{4})\)?");

                if (!match.Success)
                {
                    result.Outcome = RenameOutcome.Failed;
                    result.ErrorMessage =
                        $"Unable to identify movie title and year in " +
                        $"'{fileName}'.";

                    return result;
                }

                string movieTitle =
                    match.Groups["Name"].Value.Trim();

                // Only the title part is cleaned. The trailing dot in "Heat." becomes a space and
                // is trimmed away.
                string cleanedTitle =
                    ApplyCleanupRules(
                        movieTitle,
                        request.CleanupRules);

                string year =
                    match.Groups["Year"].Value.Trim();

                // finalYear replaces the parsed year only when Wikidata found a release date
                // within one year of it.
                var (finalYear, movieId) =
                    await GetMovieInfo(
                        cleanedTitle,
                        year,
                        cancellationToken);

                year =
                    finalYear;

                string newFileName =
                    ExpandTokens(
                        request.MovieFormat,
                        cleanedTitle,
                        year,
                        "",
                        "",
                        "",
                        "",
                        "");

                // The source extension is kept unchanged.
                newFileName += originalExt;
                // The folder is created before any of the checks below, so it exists even when the
                // file is skipped or missing. CreateDirectory does nothing if the folder is
                // already there.
                Directory.CreateDirectory(outputFolderName);
                string newFilePath = Path.Combine(outputFolderName, newFileName);
                result.NewPath = newFilePath;
                result.MovieId = movieId;

                // Not a Success, so RenameFileAsync writes no history for a file that is already
                // correctly named.
                if (PathsAreEqual(filePath, newFilePath))
                {
                    result.Outcome = RenameOutcome.AlreadyInTargetLocation;

                    LogThis.Info(
                        "Skipping rename/move - file is already in target location: " +
                        $"'{filePath}'");

                    return result;
                }

                // Existence is checked only after the network lookups, just before the file system
                // is touched.
                if (!File.Exists(filePath))
                {
                    result.Outcome = RenameOutcome.SourceMissing;
                    result.ErrorMessage =
                        $"Source file is missing and may have been moved: '{filePath}'.";

                    LogThis.Warn(result.ErrorMessage);

                    return result;
                }

                LogThis.Debug("Source:        " + filePath);
                LogThis.Debug("Destination:   " + newFilePath);
                LogThis.Debug($"Source exists: {File.Exists(filePath)}");
                LogThis.Debug($"Target exists: {File.Exists(newFilePath)}");

                // Cancellation is checked before the delete and again before the move, so a
                // cancelled request stops before the next change to disk.
                cancellationToken.ThrowIfCancellationRequested();

                // File.Move here does not overwrite, so an existing destination is deleted first.
                if (File.Exists(newFilePath))
                {
                    File.Delete(newFilePath);
                }

                cancellationToken.ThrowIfCancellationRequested();

                File.Move(filePath, newFilePath);

                result.Outcome = RenameOutcome.Success;

                return result;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown rather than reported as a Failed result.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including I/O errors from the delete or move, becomes a
                // Failed result with the exception message.
                result.Outcome = RenameOutcome.Failed;
                result.ErrorMessage = ex.Message;

                LogThis.Error(
                    $"Movie rename failed for " +
                    $"'{request.SourcePath}'.",
                    ex);

                return result;
            }
        }

        // ========================================================
        // TV ProcessAsync
        // ========================================================

        private async Task<RenameResult> ProcessTVAsync(
            RenameRequest request,
            CancellationToken cancellationToken)
        {
            // Parses series, season and episode and cleans the series name. It asks TVmaze for the
            // official series and episode names, then builds a folder path and file name from
            // TVFormat. If an existing destination is locked, the source is renamed in place and
            // the result asks for a manual move.
            RenameResult result = new RenameResult { SourcePath = request.SourcePath };

            try
            {
                string filePath = request.SourcePath;
                string originalExt = Path.GetExtension(filePath);
                string outputFolderName = request.TargetFolder;

                string fileName = Path.GetFileNameWithoutExtension(filePath);

                // Example: "the.office.s02e03.720p" gives Series "the.office", Season "02" and
                // Episode "03". The lazy Series group stops at the first SxxEyy marker, and
                // separators before it are consumed.
                var match = Regex.Match(
                    fileName,
                    @"^(?<Series>.+?)[ ._-]*S(?<Season>\d{1,2})E(?<Episode>\d{1,2}).*$",
                    RegexOptions.IgnoreCase);

                if (!match.Success)
                {
                    result.Outcome = RenameOutcome.Failed;
                    result.ErrorMessage = $"Unable to identify TV season and episode in '{fileName}'.";
                    return result;
                }

                string showName = match.Groups["Series"].Value.Trim();
                showName = ApplyCleanupRules(showName, request.CleanupRules);
                // Strips a trailing year left after cleaning, with or without parentheses. For
                // example, "Doctor Who (2005)" becomes "Doctor Who".
                showName = Regex.Replace(showName, @"\s*\(?\d{4}\)?$", "").Trim();

                // The captures hold one or two digits, so the parses succeed.
                int season = int.Parse(match.Groups["Season"].Value);
                int episode = int.Parse(match.Groups["Episode"].Value);

                // The season stays unpadded and the episode is padded to two digits. Season 2
                // episode 3 gives "2" and "03", so "{'Season ' + s}" becomes "Season 2" and
                // {s00e00} becomes "S02E03".
                string seasonText = season.ToString();
                string episodeText = episode.ToString("00");

                LogThis.Debug($"TVmaze lookup: '{showName}' S{season:00}E{episode:00}");

                // A null result means both names fall back: the title-cased parsed series name and
                // "Episode N".
                var tvResult = await TV_Maze(showName, season, episode, cancellationToken);
                result.MazeTVId = tvResult?.MazeTVId.ToString() ?? "";

                string seriesName;

                // The TVmaze name is only sanitized. The fallback is title-cased from the cleaned
                // parsed name.
                if (!string.IsNullOrWhiteSpace(tvResult?.SeriesName))
                {
                    seriesName = SanitizeFileName(tvResult.SeriesName);
                }
                else
                {
                    seriesName = ToEnglishTitleCase(showName);

                    LogThis.Warn(
                        $"TVmaze series lookup failed for '{showName}'. " +
                        $"Using fallback show name: '{seriesName}'.");
                }

                // The fallback uses the unpadded number, for example "Episode 3".
                string episodeTitle =
                    SanitizeFileName(
                        tvResult?.EpisodeTitle ?? $"Episode {episode}");

                // Every segment but the last becomes a nested folder under the target folder, and
                // the last becomes the file name. With the default format this gives target/The
                // Office/Season 2/The Office.S02E03.Title plus the extension.
                string[] format =
                    request.TVFormat.Split('/');

                for (int i = 0; i < format.Length; i++)
                {
                    format[i] =
                        ExpandTokens(
                            format[i],
                            seriesName,
                            "",
                            seasonText,
                            episodeText,
                            episodeTitle,
                            "",
                            "");
                }

                // Stops one short of the end so the file-name segment is not added as a folder.
                for (int i = 0; i < format.Length - 1; i++)
                {
                    outputFolderName =
                        Path.Combine(
                            outputFolderName,
                            format[i]);
                }

                // The full nested path is created before the equality and existence checks.
                Directory.CreateDirectory(outputFolderName);

                // Sanitizing also trims trailing dots, so a title ending in "." does not produce a
                // double dot before the extension.
                string newFilename = SanitizeFileName(format[^1]);

                string newFilePath = Path.Combine(
                    outputFolderName,
                    newFilename + originalExt);

                result.NewPath = newFilePath;

                // As in the movie path, an already-correct file is left alone, and because the
                // outcome is not Success, no history is written.
                if (PathsAreEqual(filePath, newFilePath))
                {
                    result.Outcome =
                        RenameOutcome.AlreadyInTargetLocation;

                    LogThis.Info(
                        "Skipping rename/move - file is already in target location: " +
                        $"'{filePath}'");

                    return result;
                }

                if (!File.Exists(filePath))
                {
                    result.Outcome =
                        RenameOutcome.SourceMissing;

                    result.ErrorMessage =
                        $"Source file is missing and may have been moved: '{filePath}'.";

                    LogThis.Warn(result.ErrorMessage);

                    return result;
                }

                LogThis.Debug("Source:        " + filePath);
                LogThis.Debug("Destination:   " + newFilePath);
                LogThis.Debug($"Source exists: {File.Exists(filePath)}");
                LogThis.Debug($"Target exists: {File.Exists(newFilePath)}");

                cancellationToken.ThrowIfCancellationRequested();

                // An existing destination is replaced only when FileSystemService.IsLocked, given
                // a 10-second timeout, reports it unlocked.
                if (File.Exists(newFilePath))
                {
                    LogThis.Debug($"Destination already exists: '{newFilePath}'.");

                    // When locked, the source is renamed to the target file name inside its own
                    // folder. The outcome is ManualMoveRequired, which is not Success, so no
                    // history is recorded.
                    if (FileSystemService.IsLocked(newFilePath, timeoutSeconds: 10))
                    {
                        LogThis.Warn($"Destination file is locked: '{newFilePath}'.");

                        string sourceDirectory = Path.GetDirectoryName(filePath)!;

                        string targetFileName = Path.GetFileName(newFilePath);

                        string lockedNameFilePath = Path.Combine(sourceDirectory, targetFileName);

                        cancellationToken.ThrowIfCancellationRequested();

                        File.Move(filePath, lockedNameFilePath);

                        result.NewPath = lockedNameFilePath;
                        result.Outcome = RenameOutcome.ManualMoveRequired;

                        LogThis.Info($"Source file renamed for manual move: '{lockedNameFilePath}'.");

                        return result;
                    }

                    // The old destination is removed because File.Move here does not overwrite.
                    LogThis.Debug($"Destination file is not locked. Deleting: '{newFilePath}'.");

                    cancellationToken.ThrowIfCancellationRequested();

                    File.Delete(newFilePath);
                }

                cancellationToken.ThrowIfCancellationRequested();

                File.Move(filePath, newFilePath);

                result.Outcome = RenameOutcome.Success;

                return result;
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates to the caller instead of becoming a Failed result.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including a failed rename or delete, becomes Failed with
                // the exception message.
                result.Outcome = RenameOutcome.Failed;
                result.ErrorMessage = ex.Message;

                LogThis.Error(
                    $"TV rename failed for '{request.SourcePath}'.",
                    ex);

                return result;
            }
        }

        // ========================================================
        // TV Maze
        // ========================================================

        private async Task<TVMazeResult?> TV_Maze(
            string showName,
            int season,
            int episode,
            CancellationToken cancellationToken)
        {
            // Looks up the single best-matching show by name, then the episode by season and
            // number using that show's id. The episode call depends on the show id, so the calls
            // must run in this order. If either call fails, null is returned, so the caller falls
            // back for the series name as well as the episode title.
            try
            {
                LogThis.Debug(
                    $"TVmaze showName: '{showName}' S{season:00}E{episode:00}");

                // The show name is URL-encoded into the query string.
                string showApiUrl =
                    "https://api.tvmaze.com/singlesearch/shows?q=" +
                    HttpUtility.UrlEncode(showName);

                string showResponse =
                    await client.GetStringAsync(
                        showApiUrl,
                        cancellationToken);

                using var showDoc =
                    JsonDocument.Parse(showResponse);

                // GetProperty throws if the response has no id. That exception reaches the general
                // catch and yields null.
                int showId =
                    showDoc.RootElement.GetProperty("id").GetInt32();

                // Season and episode are sent as plain integers.
                string episodeApiUrl =
                    $"https://api.tvmaze.com/shows/{showId}/episodebynumber" +
                    $"?season={season}&number={episode}";

                string episodeResponse =
                    await client.GetStringAsync(
                        episodeApiUrl,
                        cancellationToken);

                LogThis.Debug(
                    $"TVmaze episodeResponse: " +
                    $"{episodeResponse}");

                using var episodeDoc =
                    JsonDocument.Parse(episodeResponse);

                var result = new TVMazeResult
                {
                    MazeTVId = showId,
                };

                // GetString returns null for a JSON null, which leads the caller to the fallback
                // name.
                result.SeriesName =
                    showDoc.RootElement.GetProperty("name").GetString();

                result.EpisodeTitle =
                    episodeDoc.RootElement.GetProperty("name").GetString();

                return result;
            }
            catch (HttpRequestException ex)
            {
                LogThis.Warn(
                    $"TVmaze request failed for " +
                    $"'{showName}' S{season:00}E{episode:00}: " +
                    $"{ex.Message}");

                // Covers non-success status codes, such as an unknown show or episode, which
                // GetStringAsync reports as this exception.
                return null;
            }
            catch (JsonException ex)
            {
                LogThis.Warn(
                    $"TVmaze JSON error for " +
                    $"'{showName}' S{season:00}E{episode:00}: " +
                    $"{ex.Message}");

                return null;
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Only a cancellation requested through this token is rethrown. Other
                // cancellations, such as a client timeout, fall through to the general catch.
                throw;
            }
            catch (Exception ex)
            {
                // Missing properties end up here and also give null.
                LogThis.Error(
                    $"Unexpected TVmaze error for " +
                    $"'{showName}' S{season:00}E{episode:00}.",
                    ex);

                return null;
            }
        }

        // ========================================================
        // RenameFileAsync
        // ========================================================

        public async Task<RenameResult> RenameFileAsync(
            RenameRequest request,
            CancellationToken cancellationToken = default)
        {
            // Every field is required, even those the chosen path never uses. For example, a movie
            // request still needs TVFormat and a HistoryFilePath.
            ArgumentNullException.ThrowIfNull(request);

            if (string.IsNullOrWhiteSpace(request.SourcePath))
            {
                throw new ArgumentException(
                    "Source path is required.",
                    nameof(request.SourcePath));
            }

            if (string.IsNullOrWhiteSpace(request.TargetFolder))
            {
                throw new ArgumentException(
                    "Target folder is required.",
                    nameof(request.TargetFolder));
            }

            if (string.IsNullOrWhiteSpace(request.MovieFormat))
            {
                throw new ArgumentException(
                    "Movie format is required.",
                    nameof(request.MovieFormat));
            }

            if (string.IsNullOrWhiteSpace(request.TVFormat))
            {
                throw new ArgumentException(
                    "TV format is required.",
                    nameof(request.TVFormat));
            }

            if (request.CleanupRules is null)
            {
                throw new ArgumentNullException(
                    nameof(request.CleanupRules));
            }

            if (string.IsNullOrWhiteSpace(request.HistoryFilePath))
            {
                throw new ArgumentException(
                    "History file path is required.",
                    nameof(request.HistoryFilePath));
            }

            // Checked before any parsing or network work begins.
            cancellationToken.ThrowIfCancellationRequested();

            string fileName =
                Path.GetFileNameWithoutExtension(
                    request.SourcePath);

            // Determine whether file is TV or Movie.

            var tvMatch = Regex.Match(
                fileName,
                @"^(?<Series>.+?)[ ._-]*S(?<Season>\d{1,2})E(?<Episode>\d{1,2}).*$",
                RegexOptions.IgnoreCase);

            // Uses the same patterns as ProcessTVAsync and ProcessMovieAsync, so whichever path is
            // chosen will find its own parse succeeding.
            var movieMatch = Regex.Match(
                fileName,
                @"^(?<Name>.*?)\s*\(?(?<Year>\d{4})\)?");

            RenameResult result;

            // The TV test runs first. "Show 2005 S01E02" also matches the movie pattern, but it is
            // treated as TV.
            if (tvMatch.Success)
            {
                result = await ProcessTVAsync(
                    request,
                    cancellationToken);
            }
            else if (movieMatch.Success)
            {
                result = await ProcessMovieAsync(
                    request,
                    cancellationToken);
            }
            else
            {
                // A name that matches neither pattern fails without any network lookup or file
                // change.
                result = new RenameResult
                {
                    SourcePath =
                        request.SourcePath,
                    Outcome =
                        RenameOutcome.Failed,
                    ErrorMessage =
                        $"Unable to determine if '{fileName}' " +
                        $"is a movie or TV show."
                };
            }

            // History records only completed moves. Skipped, missing, manual-move and failed
            // results leave the history file untouched.
            if (result.Outcome == RenameOutcome.Success)
            {
                SaveHistory(
                    request.HistoryFilePath,
                    result);
            }

            return result;
        }

        /// <summary>
        /// Static, so every instance in the process shares this lock. Concurrent renames therefore
        /// cannot interleave their load, append and save steps on the history file.
        /// </summary>
        private static readonly object _historyFileLock
            = new();

        /// <summary>
        /// Loads the history file, or starts a new document with a history root, and appends one
        /// sequence element for this rename before saving. The sequence holds an ISO 8601 date and
        /// one rename element with the source folder, the source file name and the full new path.
        /// The element and attribute names match those declared by BasicHistory's sequence and
        /// rename types.
        /// </summary>
        private void SaveHistory(
            string historyFile,
            RenameResult result)
        {
            lock (_historyFileLock)
            {
                try
                {
                    XDocument doc;

                    // The whole file is loaded and rewritten on every call.
                    if (File.Exists(historyFile))
                    {
                        doc = XDocument.Load(historyFile);
                    }
                    else
                    {
                        doc = new XDocument(
                            new XElement("history"));
                    }

                    var session = new XElement(
                        "sequence",
                        new XAttribute(
                            "date",
                            DateTimeOffset.Now.ToString("o")),
                        new XElement(
                            "rename",
                            new XAttribute(
                                "dir",
                                Path.GetDirectoryName(
                                    result.SourcePath)!),
                            new XAttribute(
                                "from",
                                Path.GetFileName(
                                    result.SourcePath)),
                            new XAttribute(
                                "to",
                                result.NewPath)));

                    doc.Root!.Add(session);

                    // The document is written without indentation or line breaks between elements.
                    doc.Save(
                        historyFile,
                        SaveOptions.DisableFormatting);

                    LogThis.Debug(
                        $"History updated for " +
                        $"'{result.SourcePath}'.");
                }
                catch (Exception ex)
                {
                    // A history failure is logged and swallowed, so a completed move still returns
                    // Success.
                    LogThis.Error(
                        $"Unable to save history for " +
                        $"'{result.SourcePath}'.",
                        ex);
                }
            }
        }

        /// <summary>
        /// Holds the TVmaze show id and the two names read from the responses.
        /// </summary>
        private sealed class TVMazeResult
        {
            public int MazeTVId { get; set; }

            /// <summary>
            /// The names are nullable because TVmaze can return null for them, in which case
            /// ProcessTVAsync uses its fallbacks.
            /// </summary>
            public string? SeriesName { get; set; }

            public string? EpisodeTitle { get; set; }
        }
    }
}
