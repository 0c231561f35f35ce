/*
 * Describes one rename attempt: an outcome category, the source and new paths, the movie or TV id
 * and an error message, with the strings defaulting to empty.
 */
namespace MovieRenamer.Core.Models
{
    public enum RenameOutcome
    {
        Success,
        AlreadyInTargetLocation,
        ManualMoveRequired,
        SourceMissing,
        Failed
    }

    public class RenameResult
    {
        public RenameOutcome Outcome { get; set; }
        public string SourcePath { get; set; } = "";
        public string NewPath { get; set; } = "";
        public string MovieId { get; set; } = "";
        public string MazeTVId { get; set; } = "";
        public string ErrorMessage { get; set; } = "";
    }
}
