using System.Diagnostics;

namespace MovieRenamer.Tray.Helpers
{
    /// <summary>
    /// Starts MovieRenamer.Service.exe from the Tray's folder and finds it through its pipe, whoever started
    /// it: the status tells its process id (under Mono every managed process is named "mono").
    /// </summary>
    public class ServiceProcessManager
    {
        private readonly ServicePipeClient _pipeClient = new ServicePipeClient();

        public bool IsServiceProcessRunning()
        {
            // Blocks the calling thread for up to the pipe's one-second connect timeout.
            return this.GetServiceProcessIdAsync().GetAwaiter().GetResult() > 0;
        }

        public async Task<bool> StartAsync()
        {
            // A service that already answers is not started a second time.
            if (await this.GetServiceProcessIdAsync() > 0) return true;

            var folder = AppDomain.CurrentDomain.BaseDirectory;
            using var process = Process.Start(new ProcessStartInfo
            {
                FileName = Path.Combine(folder, "MovieRenamer.Service.exe"),
                WorkingDirectory = folder,
                UseShellExecute = false
            });

            // Started once the pipe answers.
            for (var i = 0; i < 20 && !process!.HasExited; i++)
            {
                // At most 20 tries, 500 ms apart: about 10 seconds plus connect time. The loop
                // stops early if the new process exits.
                if (await this.GetServiceProcessIdAsync() > 0) return true;
                await Task.Delay(500);
            }
            return false;
        }

        public async Task<bool> StopAsync()
        {
            var processId = await this.GetServiceProcessIdAsync();
            // No answer means there is nothing to stop.
            if (processId == 0) return true;

            // The id comes from the service's own status, so this works whoever started it.
            using (var process = Process.GetProcessById(processId))
                process.Kill();

            // Stopped once the pipe no longer answers (Mono cannot wait for a process that it did not start).
            for (var i = 0; i < 10; i++)
            {
                if (await this.GetServiceProcessIdAsync() == 0) return true;
                await Task.Delay(500);
            }
            return false;
        }

        public async Task<bool> RestartAsync()
        {
            // Start is tried only if the stop succeeded.
            return await this.StopAsync() && await this.StartAsync();
        }

        private async Task<int> GetServiceProcessIdAsync()
        {
            // No return to the caller's context: IsServiceProcessRunning waits on this from the window's thread.
            var response = await this._pipeClient.GetStatusAsync().ConfigureAwait(false);
            // 0 stands for not running or not answering.
            return response.Success && response.Status != null ? response.Status.ProcessId : 0;
        }
    }
}
