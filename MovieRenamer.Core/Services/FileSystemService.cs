/*
 * Holds the file-system helpers used around renaming: a cancellable recursive file search filtered
 * by extension, video and blocked extension checks, a lock probe with retries, and removal of
 * emptied subfolders. Find_Files pulls lazily from EnumerateFilesRecursive, and both poll the
 * caller's cancellation delegate between items, so a stop request takes effect at the next file or
 * directory. DeleteSubFolders combines IsVideoFile with each VideoFile's SourceFolder and Status
 * to decide which folders may be removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

using log4net;

using MovieRenamer.Core.Models;

namespace MovieRenamer.Core.Services
{
    public static class FileSystemService
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Case-insensitive, so ".MKV" and ".mkv" both match; IsVideoFile and the leftover-video
        /// check in DeleteSubFolders rely on it.
        /// </summary>
        public static readonly HashSet<string> SupportedVideoExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".avi", ".mkv", ".mp4", ".wmv"
        };

        /// <summary>
        /// Read by IsBlockedFile; only the last extension is matched, so "a.tar.gz" is caught by
        /// ".gz".
        /// </summary>
        public static readonly HashSet<string> BlockedExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".exe", ".com", ".scr", ".pif",
            ".bat", ".cmd", ".ps1", ".psm1",
            ".vbs", ".vbe", ".js", ".jse", ".wsf", ".wsh", ".hta",
            ".msi", ".msp", ".mst", ".msix", ".appx",
            ".zip", ".rar", ".7z", ".tar", ".gz", ".bz2", ".xz", ".cab", ".iso",
            ".lnk", ".url", ".reg",
            ".dll", ".sys", ".cpl", ".ocx",
        };

        /// <summary>
        /// searchPattern is a comma-separated list such as "*.mkv, *.avi", reduced to {".mkv",
        /// ".avi"}; nothing is scanned until the result is enumerated.
        /// </summary>
        public static IEnumerable<FileInfo> Find_Files(string path, string searchPattern, Func<bool> cancellationPending)
        {
            // Only the whole pattern "*.*" disables filtering; inside a list it becomes "." and
            // matches no file extension.
            bool allExtensions = searchPattern.Trim() == "*.*";
            var extensions = searchPattern
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => e.Trim().Replace("*", "").ToLowerInvariant())
                .ToHashSet();

            foreach (var file in EnumerateFilesRecursive(path, cancellationPending))
            {
                if (cancellationPending())
                {
                    break;
                }

                // FileInfo.Extension includes the leading dot, matching the entries after "*" was
                // stripped.
                if (allExtensions || extensions.Contains(file.Extension.ToLowerInvariant()))
                {
                    yield return file;
                }
            }
        }

        /// <summary>
        /// Walks the tree with an explicit stack, yielding each directory's files before queuing
        /// its subdirectories; a directory that cannot be read is logged and skipped, so one access
        /// error does not end the walk.
        /// </summary>
        private static IEnumerable<FileInfo> EnumerateFilesRecursive(string rootPath, Func<bool> cancellationPending)
        {
            var directories = new Stack<string>();
            directories.Push(rootPath);

            while (directories.Count > 0)
            {
                if (cancellationPending())
                {
                    yield break;
                }

                string currentDirectory = directories.Pop();
                string[] files;
                try
                {
                    files = Directory.GetFiles(currentDirectory, "*.*");
                }
                catch (Exception ex)
                {
                    LogThis.Warn($"Unable to enumerate files in directory {currentDirectory}.", ex);
                    continue;
                }

                foreach (string file in files)
                {
                    if (cancellationPending())
                    {
                        yield break;
                    }

                    yield return new FileInfo(file);
                }

                if (cancellationPending())
                {
                    yield break;
                }

                string[] subdirectories;
                try
                {
                    subdirectories = Directory.GetDirectories(currentDirectory);
                }
                catch (Exception ex)
                {
                    LogThis.Warn($"Unable to enumerate subdirectories in {currentDirectory}.", ex);
                    // Skips only this directory's subfolders; its files have already been yielded.
                    continue;
                }

                foreach (string subdirectory in subdirectories)
                {
                    if (cancellationPending())
                    {
                        yield break;
                    }

                    // Pushed in listing order, so the last subdirectory listed is visited first.
                    directories.Push(subdirectory);
                }
            }
        }

        /// <summary>
        /// A path without an extension gives an empty string and is not blocked.
        /// </summary>
        public static bool IsBlockedFile(string filePath)
        {
            string ext = Path.GetExtension(filePath);
            return BlockedExtensions.Contains(ext);
        }

        public static bool IsVideoFile(string filePath)
        {
            string ext = Path.GetExtension(filePath);
            return SupportedVideoExtensions.Contains(ext);
        }

        /// <summary>
        /// Enumerates and discards every entry below folder; any exception, such as an unreadable
        /// subfolder, ends the walk without being reported.
        /// </summary>
        public static void WarmFileCache(string folder)
        {
            // Prime filesystem metadata cache
            try
            {
                if (string.IsNullOrWhiteSpace(folder))
                {
                    return;
                }

                if (!Directory.Exists(folder))
                {
                    return;
                }

                foreach (var _ in Directory.EnumerateFileSystemEntries(folder, "*", SearchOption.AllDirectories))
                {

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Counts a file as locked when it cannot be opened for writing, retrying every 500 ms
        /// until timeoutSeconds pass; with the default 0 it tries once. Example: 2 seconds gives
        /// about five attempts. Only IOException counts as locked; other exceptions reach the
        /// caller, and File.OpenWrite creates a missing file.
        /// </summary>
        public static bool IsLocked(string path, int timeoutSeconds = 0)
        {
            string filePath = Path.GetFullPath(path);
            DateTime startTime = DateTime.Now;
            DateTime timeoutEnd = startTime.AddSeconds(timeoutSeconds);

            while (true)
            {
                try
                {
                    using (File.OpenWrite(filePath))
                    {
                        return false; // File is writable -> not locked
                    }
                }
                catch (IOException)
                {
                    if (DateTime.Now >= timeoutEnd)
                    {
                        return true; // File still locked after timeout
                    }
                    Thread.Sleep(500); // wait a bit before retrying
                }
            }
        }

        /// <summary>
        /// Deletes each distinct SourceFolder of the loaded videos when it lies strictly inside
        /// sourceFolder, all of its loaded files were renamed successfully, and no supported video
        /// remains below it; errors are logged, not thrown.
        /// </summary>
        public static void DeleteSubFolders(string sourceFolder, IEnumerable<VideoFile> loadedFiles)
        {
            LogThis.Debug("Entering DeleteSubFolders()");

            try
            {
                if (loadedFiles == null || !loadedFiles.Any())
                {
                    LogThis.Info("No temporary folders were removed because no videos were loaded.");
                    return;
                }

                // Trailing separators are trimmed so "C:\Movies\" and "C:\Movies" compare equal.
                string normalizedSourceFolder = Path.GetFullPath(sourceFolder).TrimEnd(Path.DirectorySeparatorChar);
                var candidateFolders = loadedFiles
                    .Select(f => f.SourceFolder)
                    .Distinct(StringComparer.OrdinalIgnoreCase);

                foreach (string folder in candidateFolders)
                {
                    if (!Directory.Exists(folder))
                    {
                        LogThis.Warn($"Folder {folder} could not be found.");
                        continue;
                    }

                    string normalizedFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
                    if (string.Equals(normalizedFolder, normalizedSourceFolder, StringComparison.OrdinalIgnoreCase))
                    {
                        LogThis.Debug($"Skipping source folder: {folder}");
                        continue;
                    }

                    // Appending the separator stops a sibling such as "C:\Movies2" passing as
                    // inside "C:\Movies".
                    if (!normalizedFolder.StartsWith(normalizedSourceFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    {
                        LogThis.Warn($"Skipping folder outside source tree: {folder}");
                        continue;
                    }

                    // Files are grouped by the same normalised path, and their Status must be
                    // exactly "Rename Successful".
                    if (!loadedFiles.Where(f => string.Equals(Path.GetFullPath(f.SourceFolder).TrimEnd(Path.DirectorySeparatorChar), normalizedFolder, StringComparison.OrdinalIgnoreCase))
                                    .All(f => f.Status == "Rename Successful"))
                    {
                        LogThis.Info($"Folder {folder} was not deleted because not all files were renamed successfully.");
                        continue;
                    }

                    // Searches recursively, so a video in a nested folder keeps the whole folder;
                    // other file types do not prevent deletion.
                    var videoFilesRemaining = Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories).Where(IsVideoFile).ToList();
                    if (videoFilesRemaining.Any())
                    {
                        LogThis.Info($"Folder {folder} was not deleted because these video files remain:");
                        foreach (string file in videoFilesRemaining)
                        {
                            LogThis.Info($"    {Path.GetFileName(file)}");
                        }

                        continue;
                    }

                    try
                    {
                        // Recursive delete also removes non-video files and nested folders still
                        // present.
                        Directory.Delete(folder, true);
                        LogThis.Info($"Deleted folder {folder}.");
                    }
                    catch (Exception ex)
                    {
                        LogThis.Error($"Unable to delete folder {folder}.", ex);
                    }
                }

                LogThis.Info($"Finished processing temporary folders under {sourceFolder}.");
            }
            catch (Exception ex)
            {
                LogThis.Error("Error deleting subfolders.", ex);
            }
        }
    }
}
