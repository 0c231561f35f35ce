// Stand-in for Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase (not in Debian's Mono):
// only what ApplicationController uses. Single instance is real: the first instance listens on a named pipe;
// a later start sends its command line there, the first raises StartupNextInstance, and the later one returns.
using System.Collections.ObjectModel;
using System.IO.Pipes;

namespace Microsoft.VisualBasic.ApplicationServices
{
    public delegate void StartupNextInstanceEventHandler(object sender, StartupNextInstanceEventArgs e);

    public class StartupNextInstanceEventArgs : EventArgs
    {
        public StartupNextInstanceEventArgs(ReadOnlyCollection<string> args, bool bringToForegroundFlag)
        {
            CommandLine = args;
            BringToForeground = bringToForegroundFlag;
        }

        public ReadOnlyCollection<string> CommandLine { get; }
        public bool BringToForeground { get; set; }
    }

    public class WindowsFormsApplicationBase
    {
        private NamedPipeServerStream _server;

        public event StartupNextInstanceEventHandler StartupNextInstance;

        protected bool IsSingleInstance { get; set; }

        protected Form MainForm { get; set; }

        protected virtual void OnCreateMainForm()
        {
        }

        public void Run(string[] commandLine)
        {
            string pipeName = "WFAB_" + Environment.UserName + "_" + System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
            if (IsSingleInstance && SignalFirstInstance(pipeName, commandLine))
                return;

            // Unlike the real class, whose Run also calls OnInitialize and OnStartup before
            // OnCreateMainForm, this stub goes straight to creating the main form.
            OnCreateMainForm();
            if (IsSingleInstance)
                Listen(pipeName);
            // Unlike the real class, which throws NoStartupFormException when OnCreateMainForm
            // leaves MainForm null, this stub makes no check before Application.Run.
            Application.Run(MainForm);
        }

        private static bool SignalFirstInstance(string pipeName, string[] commandLine)
        {
            try
            {
                using var client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out);
                client.Connect(500);
                using var writer = new StreamWriter(client);
                writer.Write(string.Join("\n", commandLine));
                return true;
            }
            catch (Exception ex) when (ex is TimeoutException or IOException)
            {
                return false;
            }
        }

        private void Listen(string pipeName)
        {
            _server = new NamedPipeServerStream(pipeName, PipeDirection.In, 1);
            var thread = new Thread(() =>
            {
                while (true)
                {
                    string text;
                    try
                    {
                        _server.WaitForConnection();
                        using (var reader = new StreamReader(_server, System.Text.Encoding.UTF8, false, 1024, true))
                            text = reader.ReadToEnd();
                        _server.Disconnect();
                    }
                    catch (IOException)
                    {
                        if (_server.IsConnected) _server.Disconnect();
                        continue;
                    }
                    var args = new ReadOnlyCollection<string>(text.Length == 0 ? [] : text.Split('\n'));
                    MainForm.BeginInvoke(new Action(() =>
                    {
                        var e = new StartupNextInstanceEventArgs(args, true);
                        StartupNextInstance?.Invoke(this, e);
                        if (e.BringToForeground)
                            MainForm.Activate();
                    }));
                }
            }) { IsBackground = true };
            thread.Start();
        }
    }
}
