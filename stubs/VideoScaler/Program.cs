// Stand-in for VideoScaler, the other product that MovieRenamer starts (Utilities.VideoScaler). It reads the
// Args.in beside it (one video path a line) and appends what it was given to VideoScaler.log beside it.
namespace VideoScaler
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string argsIn = Path.Combine(folder, "Args.in");
            string[] files = File.Exists(argsIn) ? File.ReadAllLines(argsIn) : [];
            File.AppendAllLines(Path.Combine(folder, "VideoScaler.log"),
                new[] { $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} started with {files.Length} files from Args.in, arguments: {string.Join(" ", args)}" }
                .Concat(files.Select(f => (File.Exists(f) ? "  found: " : "  missing: ") + f)));
        }
    }
}
