/*
 * Stores AppSettings as XML at the path given to the constructor, and uses a named mutex so that
 * only one caller at a time in any process of the session reads or writes the file. Load,
 * LoadAndMigrate and Save each take the mutex through AcquireMutex, do their work through LoadCore
 * or SaveCore, and release the mutex in finally only if they took it. LoadCore replaces Settings
 * with the deserialized object and fills in blank format templates. SaveCore writes a .tmp file
 * and then swaps it in. Settings starts as a new AppSettings and keeps those defaults until a load
 * succeeds.
 */
using MovieRenamer.Core.Models;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace MovieRenamer.Core.Configuration
{
    public class SettingsManager
    {
        private readonly string _settingsPath;

        /// <summary>
        /// The Local\ prefix puts the named mutex in the current Windows session, so instances in
        /// every process of that session wait on the same lock.
        /// </summary>
        private const string SettingsMutexName = "Local\\MovieRenamer_SettingsFile";
        /// <summary>
        /// After this wait, Load and LoadAndMigrate return false, and Save throws.
        /// </summary>
        private static readonly TimeSpan MutexTimeout = TimeSpan.FromSeconds(10);

        public AppSettings Settings { get; private set; }

        public SettingsManager(string settingsPath)
        {
            _settingsPath = settingsPath;
            Settings = new AppSettings();
        }

        /// <summary>
        /// Returns false on a timeout, a missing file or a caught exception, and reports failure
        /// through the return value instead of throwing.
        /// </summary>
        public bool Load()
        {
            using var mutex = new Mutex(false, SettingsMutexName);
            bool acquired = false;
            try
            {
                acquired = AcquireMutex(mutex);
                // Because of the short-circuit, LoadCore runs only while the mutex is held.
                return acquired && LoadCore();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Calling ReleaseMutex on a mutex this thread does not own throws, which is why
                // the flag is checked first.
                if (acquired) mutex.ReleaseMutex();
            }
        }

        // Loads the settings and, when the file lacks the <ScanIntervalMinutes>
        // element, rewrites it in the current format.
        public bool LoadAndMigrate(out bool migrated)
        {
            migrated = false;
            using var mutex = new Mutex(false, SettingsMutexName);
            bool acquired = false;
            try
            {
                acquired = AcquireMutex(mutex);
                if (!acquired) return false;

                if (!File.Exists(_settingsPath)) return false;

                // The raw XML is checked before deserializing because XmlSerializer fills a
                // missing element with its default, so the absence shows only in the document
                // itself.
                bool missingScanInterval =
                    XDocument.Load(_settingsPath).Root?.Element("ScanIntervalMinutes") == null;

                if (!LoadCore()) return false;

                if (missingScanInterval)
                {
                    // The settings mutex is already held here.
                    migrated = SaveCore();
                }
                // Returns true once the load succeeds; migrated is true only if SaveCore actually
                // rewrote the file.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (acquired) mutex.ReleaseMutex();
            }
        }

        public void Save()
        {
            using var mutex = new Mutex(false, SettingsMutexName);
            bool acquired = false;
            try
            {
                acquired = AcquireMutex(mutex);
                // The catch below wraps this, so callers receive an Exception whose inner
                // exception is the TimeoutException.
                if (!acquired)
                    throw new TimeoutException("Could not acquire the settings file lock.");
                // The bool result is not checked, so blank folders leave the file unchanged and
                // raise no error.
                SaveCore();
            }
            catch (Exception ex)
            {
                throw new Exception("Error saving settings file.", ex);
            }
            finally
            {
                if (acquired) mutex.ReleaseMutex();
            }
        }

        // The caller must hold the settings mutex.
        private bool LoadCore()
        {
            try
            {
                // If the file is missing, this returns false before Settings is reassigned.
                if (!File.Exists(_settingsPath)) return false;
                var serializer = new XmlSerializer(typeof(AppSettings));
                using (var stream = new FileStream(_settingsPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Settings is assigned only after Deserialize returns, so a parse error keeps
                    // the previous object.
                    Settings = (AppSettings)serializer.Deserialize(stream)!;
                }
                // Blank templates in older or hand-edited files are replaced by these defaults.
                if (string.IsNullOrWhiteSpace(Settings.MovieFormat))
                    Settings.MovieFormat = "{n} ({y})";
                if (string.IsNullOrWhiteSpace(Settings.TVFormat))
                    Settings.TVFormat = "{n}/{'Season ' + s}/{n}.{s00e00}.{t}";
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // The caller must hold the settings mutex.
        // Returns false when a folder is empty and nothing is written.
        private bool SaveCore()
        {
            // Nothing is written unless all three folders are non-blank.
            if (string.IsNullOrWhiteSpace(Settings.SourceFolder)
                || string.IsNullOrWhiteSpace(Settings.TargetFolder)
                || string.IsNullOrWhiteSpace(Settings.TargetTVFolder))
                return false;

            var serializer = new XmlSerializer(typeof(AppSettings));
            // The temporary file sits next to the target, so Replace or Move stays on the same
            // volume.
            string tempPath = _settingsPath + ".tmp";
            using (var stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                serializer.Serialize(stream, Settings);
                // Flush(true) pushes the operating system buffers to disk before the swap.
                stream.Flush(true); // Force flush to disk
            }

            // File.Replace requires the destination to exist, so a first save uses Move.
            if (File.Exists(_settingsPath))
            {
                // Atomic replace — no window where the file is absent
                File.Replace(tempPath, _settingsPath, destinationBackupFileName: null);
            }
            else
            {
                File.Move(tempPath, _settingsPath);
            }
            return true;
        }

        // An abandoned mutex is handed to this thread, so it counts as acquired;
        // a timeout returns false.
        private static bool AcquireMutex(Mutex mutex)
        {
            try
            {
                // WaitOne with a timeout returns false when the time runs out.
                return mutex.WaitOne(MutexTimeout);
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
        }
    }
}
