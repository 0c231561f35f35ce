namespace MovieRenamer.Protocol.Models
{
    /// <summary>
    /// One request on the service's pipe: a single line of JSON, answered by one line of JSON (PipeResponse).
    /// </summary>
    public class PipeRequest
    {
        public const string PipeName = "MovieRenamerServicePipe";
        public const string GetStatus = "GetStatus";
        public const string SetScanInterval = "SetScanInterval";

        public string Command { get; set; } = GetStatus;

        public int ScanIntervalMinutes { get; set; }
    }

    public class PipeResponse
    {
        public bool Success { get; set; }

        public string Message { get; set; } = "";

        public ServiceStatus? Status { get; set; }
    }
}
