using System.IO;
using System.Text.RegularExpressions;

namespace MovieRenamer.Core.Parser
{
    public static class VideoNameParser
    {
        // The TV pattern that RenameService uses: name, SxxEyy.
        private static readonly Regex TVPattern = new(
            @"^(?<Series>.+?)[ ._-]*S(?<Season>\d{1,2})E(?<Episode>\d{1,2}).*$",
            RegexOptions.IgnoreCase);

        public static string Get_VideoType(string fileName)
        {
            return TVPattern.IsMatch(Path.GetFileNameWithoutExtension(fileName)) ? "TV" : "Movie";
        }
    }
}
