namespace MovieRenamer.Core.Models
{
    /// <summary>
    /// Represents a rename operation to be performed by the core service.
    /// </summary>
    public class RenameRequest
    {
        /// <summary>
        /// Full source file path.
        /// </summary>
        public string SourcePath { get; set; } = "";

        /// <summary>
        /// Target folder for the renamed file.
        /// </summary>
        public string TargetFolder { get; set; } = "";

        /// <summary>
        /// Format used for movie filenames.
        /// </summary>
        public string MovieFormat { get; set; } = "";

        /// <summary>
        /// Format used for TV episode filenames.
        /// </summary>
        public string TVFormat { get; set; } = "";

        /// <summary>
        /// Cleanup rules used to sanitize filenames.
        /// </summary>
        public List<string> CleanupRules { get; set; } = new();

        /// <summary>
        /// File used to store rename history.
        /// </summary>
        public string HistoryFilePath { get; set; } = "";
    }
}
