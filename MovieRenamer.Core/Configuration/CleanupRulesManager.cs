using MovieRenamer.Core.Models;
using System.Xml.Serialization;

namespace MovieRenamer.Core.Configuration
{
    public class CleanupRulesManager
    {
        private readonly string _folder;
        private readonly string _filename;

        public CleanupRules Rules { get; private set; }

        /// <summary>
        /// Nothing is read from disk here; Rules holds a fresh CleanupRules until Load is called.
        /// </summary>
        public CleanupRulesManager(string cleanupRulesPath)
        {
            _folder = cleanupRulesPath;
            _filename = Path.Combine(_folder, "CleanupRules.xml");
            Rules = new CleanupRules();
        }

        public void Load()
        {
            try
            {
                if (!Directory.Exists(_folder))
                {
                    Directory.CreateDirectory(_folder);
                }
                if (!File.Exists(_filename))
                {
                    // A missing file is seeded with the defaults and written out, so later loads
                    // read it back.
                    RestoreDefaults();
                    Save();
                    return;
                }

                var serializer = new XmlSerializer(typeof(CleanupRules));
                using (var stream = new FileStream(_filename, FileMode.Open))
                {
                    Rules = (CleanupRules)serializer.Deserialize(stream)!;
                }
            }
            catch
            {
                // Any failure, including a malformed file, falls back to the defaults in memory
                // only; the file on disk is left as is.
                RestoreDefaults();
            }
        }

        public void Save()
        {
            if (!Directory.Exists(_folder))
            {
                Directory.CreateDirectory(_folder);
            }
            var serializer = new XmlSerializer(typeof(CleanupRules));
            // FileMode.Create truncates an existing file, so Save always replaces the whole
            // contents.
            using (var stream = new FileStream(_filename, FileMode.Create))
            {
                serializer.Serialize(stream, Rules);
            }
        }

        public void RestoreDefaults()
        {
            // Replaces the object rather than clearing it, so references held to the old Rules
            // keep the old list.
            Rules = new CleanupRules();
            Rules.Rules.AddRange(new[]
            {
                "1080p", "720p", "2160p", "480p", "4K",
                "BluRay", "BDRip", "BRRip", "BR-DISK", "WEBRip", "WEB-DL", "WEB",
                "HDRip", "DVDRip", "DVD", "HDTV", "REMUX",
                "x264", "x265", "h264", "h265", "HEVC", "AVC", "XviD", "DivX",
                "AAC", "AAC2.0", "AAC5.1", "AC3", "DD", "DD2.0", "DD5.1", "DDP", "DDP5.1",
                "DTS", "DTS-HD", "TrueHD", "Atmos", "FLAC",
                "HDR", "HDR10", "HDR10+", "DV", "Dolby Vision",
                "YIFY", "RARBG", "FGT", "EVO", "GalaxyRG", "PSA", "QxR",
                "NTb", "ION10", "CtrlHD", "Tigole",
                "[rarbg]", "[YTS]", "[x265]", "[1080p]"
            });
        }
    }
}
