// Stand-in for Microsoft.Toolkit.Uwp.Notifications' ToastContentBuilder and AdaptiveTextStyle: only what
// MovieRenamer calls. Windows' notification centre is not here: Show() appends the toast's arguments and texts
// to notifications.txt in the entry program's folder under LocalApplicationData (MovieRenamer: its log folder).
namespace Microsoft.Toolkit.Uwp.Notifications
{
    public enum AdaptiveTextStyle
    {
        Default,
        Title,
        Body
    }

    public class ToastContentBuilder
    {
        private readonly List<string> _arguments = [];
        private readonly List<string> _texts = [];

        public ToastContentBuilder AddArgument(string key, string value)
        {
            _arguments.Add(key + "=" + value);
            return this;
        }

        public ToastContentBuilder AddArgument(string key, int value) => AddArgument(key, value.ToString());

        public ToastContentBuilder AddText(string text, AdaptiveTextStyle? hintStyle = null)
        {
            _texts.Add($"[{hintStyle ?? AdaptiveTextStyle.Default}] {text}");
            return this;
        }

        public void Show()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "Notifications");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "notifications.txt"),
                $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} toast ({string.Join(";", _arguments)})" + Environment.NewLine
                + string.Join(Environment.NewLine, _texts) + Environment.NewLine);
        }
    }
}
