namespace MovieRenamer.Protocol.Models
{
    public enum ServiceState
    {
        Stopped,
        Running,
        Scanning
    }

    /// <summary>
    /// The MovieRenamer Service's status, as it answers the Tray on the pipe.
    /// </summary>
    public class ServiceStatus
    {
        public ServiceState State { get; set; }

        public DateTime? LastScanTime { get; set; }

        public DateTime? NextScanTime { get; set; }

        public int ScanIntervalMinutes { get; set; }

        public int FilesProcessed { get; set; }

        public int FilesSkipped { get; set; }

        public bool IsRunning { get; set; }

        /// <summary>
        /// The service's process id, so that it can be stopped where no process can be found by name.
        /// </summary>
        public int ProcessId { get; set; }
    }
}
