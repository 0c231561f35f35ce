/*
 * A plain holder for update data: project, version, optional minimum version and base URL.
 */
namespace Helpers
{

    public class AppUpdateInfo
    {
        public string? MinVersion { get; set; }
        public string Project { get; set; } = "";
        public string Version { get; set; } = "";
        public string BaseUrl { get; set; } = "";
    }
}
