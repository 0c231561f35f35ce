using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using MovieRenamer.Protocol.Models;

namespace MovieRenamer.Tray.Helpers
{
    /// <summary>
    /// Talks to MovieRenamer.Service.exe on its named pipe: one JSON line out, one JSON line back.
    /// </summary>
    public class ServicePipeClient
    {
        /// <summary>
        /// With no service listening, Connect gives up after one second and the caller gets a
        /// failed response.
        /// </summary>
        private const int ConnectTimeoutMs = 1000;

        public Task<PipeResponse> GetStatusAsync()
        {
            return SendAsync(new PipeRequest { Command = PipeRequest.GetStatus });
        }

        public Task<PipeResponse> SetScanIntervalAsync(int minutes)
        {
            return SendAsync(new PipeRequest { Command = PipeRequest.SetScanInterval, ScanIntervalMinutes = minutes });
        }

        /// <summary>
        /// Runs on the thread pool because the pipe calls block. It never faults: every error
        /// becomes Success = false.
        /// </summary>
        private static Task<PipeResponse> SendAsync(PipeRequest request)
        {
            return Task.Run(() =>
            {
                try
                {
                    using var pipe = new NamedPipeClientStream(".", PipeRequest.PipeName, PipeDirection.InOut);
                    pipe.Connect(ConnectTimeoutMs);
                    // No byte-order mark before the JSON, and the default serializer writes no
                    // line breaks, so one line is one message.
                    var writer = new StreamWriter(pipe, new UTF8Encoding(false)) { AutoFlush = true };
                    writer.WriteLine(JsonSerializer.Serialize(request));
                    // A null line, when the service closes without answering, fails in Deserialize
                    // and ends in the catch.
                    var line = new StreamReader(pipe, Encoding.UTF8).ReadLine();
                    return JsonSerializer.Deserialize<PipeResponse>(line!)!;
                }
                catch (Exception ex)
                {
                    return new PipeResponse { Success = false, Message = "MovieRenamer Service is not responding: " + ex.Message };
                }
            });
        }
    }
}
