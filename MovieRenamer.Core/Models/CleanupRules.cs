/*
 * Holds the list of strings that are stripped from parsed titles.
 */
namespace MovieRenamer.Core.Models
{
    public class CleanupRules
    {
        public List<string> Rules { get; set; } = new();
    }
}
