/*
 * Holds the application's configuration, which is serialized to XML under a root element named
 * Settings. Each property starts with its default value, so a value that a loaded settings file
 * leaves out keeps that default.
 */
using System.Xml.Serialization;

namespace MovieRenamer.Core.Models
{
    [XmlRoot("Settings")]
    public class AppSettings
    {
        public string Version { get; set; } = "1.9";

        public string SourceFolder { get; set; } = "";

        public string TargetFolder { get; set; } = "";

        public bool DeleteFolderFlag { get; set; } = true;

        public string FileExtensions { get; set; } = "*.avi,*.mkv,*.mp4,*.wmv";

        public string TargetTVFolder { get; set; } = "";

        public bool EnableNotifications { get; set; }

        public string DebugLevel { get; set; } = "Info";

        public int BatchSize { get; set; } = 1;

        public int ScanIntervalMinutes { get; set; } = 60;

        /// <summary>
        /// The default path is built under the current user's local application-data folder when
        /// the object is created.
        /// </summary>
        public string VrPath { get; set; } =
            Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData),
                "VideoScaler",
                "VideoScaler.exe");

        public string MovieFormat { get; set; } = "{n} ({y})";

        /// <summary>
        /// Uses the token syntax that RenameService.ExpandTokens replaces. Each '/' separates a
        /// folder level from the file name.
        /// </summary>
        public string TVFormat { get; set; } = "{n}/{'Season ' + s}/{n}.{s00e00}.{t}";
    }
}
