/*
 * Runs a tray-resident window that controls a separate renamer service process and shows its
 * status. Start, stop and restart go through ServiceProcessManager. Status reads and live interval
 * changes go through ServicePipeClient. Each successful action, and a timer every five seconds,
 * calls RefreshStatusAsync, which fills the labels and enables the buttons that match the current
 * state. When the service process is not running, a new scan interval is written to a settings
 * file instead. A user close only hides the window; the Exit tray item sets _allowExit so the
 * close goes through.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using MovieRenamer.Core;
using MovieRenamer.Tray.Helpers;

namespace MovieRenamer.Tray
{
    /// <summary>
    /// The tray menu items reuse the window's button handlers, so a menu action and a button click
    /// follow the same path.
    /// </summary>
    public class MainForm : Form
    {
        private StatusStrip statusStrip;
        private ToolStripStatusLabel lblStatus;
        private NotifyIcon notifyIcon;
        private ContextMenuStrip trayContextMenu;
        private ToolStripMenuItem mnuOpen;
        private ToolStripMenuItem mnuStart;
        private ToolStripMenuItem mnuStop;
        private ToolStripMenuItem mnuRestart;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuExit;
        private TableLayoutPanel tblMain;
        private PictureBox btnStop;
        private PictureBox btnRestart;
        private Label lblStart;
        private Label lblStop;
        private Label lblRestart;
        private PictureBox btnStart;
        private PictureBox btnApply;
        private TextBox txtScanInterval;
        private Label lblApply;
        private Label lblStatusHeading;
        private Label lblServiceState;
        private Label lblServiceStateValue;
        private Label lblScanHeading;
        private Label lblNextScan;
        private Label lblNextScanValue;
        private Label lblLastScan;
        private Label lblLastScanValue;
        private Label lblScanInterval;
        private Label lblScanIntervalValue;
        private Label lblFilesProcessed;
        private Label lblFilesProcessedValue;
        private Label lblFilesSkipped;
        private Label lblFilesSkippedValue;
        private Label lblSettingsHeading;
        private Label lblScanIntervalSetting;
        private Label lblControlsHeading;

        private IContainer components;
        private TableLayoutPanel tblStatus;
        private TableLayoutPanel tblSettings;
        private TableLayoutPanel tblButtons;

        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        public static extern int DwmSetWindowAttribute(nint hwnd, int attr, ref int attrValue, int attrSize);

        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType!);

        /// <summary>
        /// Shared by the button, menu and timer handlers for the lifetime of the form.
        /// </summary>
        private readonly ServicePipeClient _pipeClient = new ServicePipeClient();
        private readonly ServiceProcessManager _processManager = new ServiceProcessManager();
        /// <summary>
        /// A WinForms timer raises Tick on the UI thread, so its handler can update labels
        /// directly.
        /// </summary>
        private readonly System.Windows.Forms.Timer _statusTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Stays false until Exit is chosen; while it is false, a user close only hides the window.
        /// </summary>
        private bool _allowExit = false;

        public MainForm()
        {
            // Must run first because it creates notifyIcon, trayContextMenu and the controls set
            // up below. The values set afterwards override the designer's, so the 11.25 pt font
            // becomes 9 pt and the window becomes 650 by 430.
            this.InitializeComponent();

            // Set the tray icon from the form icon
            this.notifyIcon.Icon = this.Icon;
            this.notifyIcon.Visible = true;
            this.trayContextMenu.Renderer = new MovieRenamerMenuRenderer();

            // Setup timer for status updates
            this._statusTimer.Interval = 5000; // 5 seconds
            // The timer is not started here; MainForm_Load starts it.
            this._statusTimer.Tick += this.statusTimer_Tick;

            this.StartPosition = FormStartPosition.CenterScreen;
            this.Size = new Size(650, 430);
            this.MinimumSize = new Size(600, 400);
            this.BackColor = Color.SlateGray;
            this.ForeColor = Color.White;
            this.Font = new Font("Segoe UI", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The colour call runs only on Windows 11. Any exception is logged and swallowed,
                // so a failure here does not stop the timer start below.
                if (Utilities.Check_Windows11())
                {
                    var titleBarColor = 0x00B48246; // COLORREF = BGR   // 70, 130, 180
                    DwmSetWindowAttribute(Handle, 35, ref titleBarColor, Marshal.SizeOf(titleBarColor));
                }
            }
            catch (Exception ex)
            {
                LogThis.Error($"Error setting window color: {ex.Message}");
            }

            this._statusTimer.Start();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close from Exit (through _allowExit), or one the user did not start, such as a
            // shutdown, falls through and closes normally.
            if (this._allowExit || e.CloseReason != CloseReason.UserClosing) return;

            // Cancelling and hiding keeps the form, the timer and the tray icon alive, so the
            // window can be reopened from the tray.
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// Shared by the four picture-box buttons; a sunken border serves as their hover feedback.
        /// </summary>
        private void button_MouseHover(object sender, EventArgs e)
        {
            if (sender is PictureBox pb)
                pb.BorderStyle = BorderStyle.Fixed3D;
        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox pb)
                pb.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// This is an async void event handler, so exceptions are caught here, since there is no
        /// caller to catch them. The status text shows progress before the await and the outcome
        /// after it. The display is refreshed only when StartAsync reports success.
        /// </summary>
        private async void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblStatus.Text = "Starting MovieRenamer Service...";

                var started = await this._processManager.StartAsync();

                if (started)
                {
                    this.lblStatus.Text = "MovieRenamer Service started.";
                    await this.RefreshStatusAsync();
                }
                else
                {
                    this.lblStatus.Text = "Service failed to start or respond.";
                }
            }
            catch (Exception ex)
            {
                LogThis.Error("Error starting MovieRenamer Service.", ex);
                this.lblStatus.Text = "Error starting Service.";
            }
        }

        /// <summary>
        /// Same pattern as btnStart_Click; the refresh runs only when StopAsync returns true.
        /// </summary>
        private async void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblStatus.Text = "Stopping MovieRenamer Service...";

                var stopped = await this._processManager.StopAsync();

                if (stopped)
                {
                    this.lblStatus.Text = "MovieRenamer Service stopped.";
                    await this.RefreshStatusAsync();
                }
                else
                {
                    this.lblStatus.Text = "Unable to stop MovieRenamer Service.";
                }
            }
            catch (Exception ex)
            {
                LogThis.Error("Error stopping MovieRenamer Service.", ex);
                this.lblStatus.Text = "Error stopping Service.";
            }
        }

        /// <summary>
        /// Same pattern again; the refresh runs only when RestartAsync returns true.
        /// </summary>
        private async void btnRestart_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblStatus.Text = "Restarting MovieRenamer Service...";

                var restarted = await this._processManager.RestartAsync();

                if (restarted)
                {
                    this.lblStatus.Text = "MovieRenamer Service restarted.";
                    await this.RefreshStatusAsync();
                }
                else
                {
                    this.lblStatus.Text = "Unable to restart MovieRenamer Service.";
                }
            }
            catch (Exception ex)
            {
                LogThis.Error("Error restarting MovieRenamer Service.", ex);
                this.lblStatus.Text = "Error restarting Service.";
            }
        }

        private async void btnApply_Click(object sender, EventArgs e)
        {
            // Rejects non-numbers, zero and negatives. "abc", "0" and "-5" show the warning and
            // reselect the text, while "90" goes on as 90 minutes.
            if (!int.TryParse(this.txtScanInterval.Text, out var intervalMinutes) || intervalMinutes <= 0)
            {
                MessageBox.Show("Please enter a valid scan interval greater than zero.", "Invalid Scan Interval", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.txtScanInterval.Focus();
                this.txtScanInterval.SelectAll();
                return;
            }

            try
            {
                // If the service is running, update it live via pipe (no restart needed)
                if (this._processManager.IsServiceProcessRunning())
                {
                    // The service's reply message is shown whether or not the call succeeded. The
                    // refresh follows only on success, so on failure the interval label keeps its
                    // old value.
                    var response = await this._pipeClient.SetScanIntervalAsync(intervalMinutes);
                    this.lblStatus.Text = response.Message;

                    if (response.Success)
                        await this.RefreshStatusAsync();
                }
                else
                {
                    // Service is stopped - save directly to settings.xml so
                    // it picks up the interval on next start
                    var settingsPath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "MovieRenamer", "settings.xml");

                    // The file is loaded before the change, so the save starts from the stored
                    // settings; the migration result is discarded.
                    var sm = new Core.Configuration.SettingsManager(settingsPath);
                    sm.LoadAndMigrate(out _);
                    sm.Settings.ScanIntervalMinutes = intervalMinutes;
                    sm.Save();

                    this.lblStatus.Text = $"Scan interval saved: {intervalMinutes} minutes. It will take effect when the Service starts.";
                    // No running service can report the new value back, so the interval label is
                    // set here directly rather than through RefreshStatusAsync.
                    this.lblScanIntervalValue.Text = $"{intervalMinutes} minutes";
                }
            }
            catch (Exception ex)
            {
                LogThis.Error("Error updating scan interval.", ex);
                this.lblStatus.Text = "Error updating scan interval.";
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            this.Show();
            // Restores the window in case it was minimized, then brings it to the front.
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        private async void mnuStart_Click(object sender, EventArgs e)
        {
            // Not awaited: btnStart_Click is async void and handles its own errors, so this call
            // returns at that handler's first await.
            this.btnStart_Click(sender, e);
        }

        private async void mnuStop_Click(object sender, EventArgs e)
        {
            // Delegates to btnStop_Click in the same way.
            this.btnStop_Click(sender, e);
        }

        private async void mnuRestart_Click(object sender, EventArgs e)
        {
            // Delegates to btnRestart_Click in the same way.
            this.btnRestart_Click(sender, e);
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Must be set before Close so that MainForm_FormClosing lets the close through instead
            // of hiding the window. The tray icon is hidden and the timer stopped so neither
            // outlives the window.
            this._allowExit = true;
            this.notifyIcon.Visible = false;
            this._statusTimer.Stop();
            this.Close();
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            mnuOpen_Click(sender, e);
        }

        private async Task RefreshStatusAsync()
        {
            // A failed call or a null Status is shown as a stopped service rather than reported as
            // an error.
            var response = await this._pipeClient.GetStatusAsync();

            if (response.Success && response.Status != null)
            {
                this.UpdateStatusDisplay(response.Status);
            }
            else
            {
                // Service may be stopped
                this.UpdateServiceStoppedDisplay();
            }
        }

        private async void statusTimer_Tick(object? sender, EventArgs e)
        {
            // Stopped during the await so that a slow pipe call cannot overlap the next tick. The
            // finally block restarts it even if the refresh throws, so the next tick comes 5
            // seconds after each refresh ends.
            this._statusTimer.Stop();
            try
            {
                await this.RefreshStatusAsync();
            }
            finally
            {
                this._statusTimer.Start();
            }
        }

        private void UpdateStatusDisplay(MovieRenamer.Protocol.Models.ServiceStatus status)
        {
            this.lblServiceStateValue.Text = status.State.ToString();
            // Null times show placeholders: a null LastScanTime reads "Not yet scanned" and a null
            // NextScanTime shows a dash. The "g" format gives the short date plus the short time.
            this.lblLastScanValue.Text = status.LastScanTime?.ToString("g") ?? "Not yet scanned";
            this.lblNextScanValue.Text = status.NextScanTime?.ToString("g") ?? "—";
            this.lblScanIntervalValue.Text = $"{status.ScanIntervalMinutes} minutes";
            this.lblFilesProcessedValue.Text = status.FilesProcessed.ToString();
            this.lblFilesSkippedValue.Text = status.FilesSkipped.ToString();

            // The buttons follow IsRunning. When it is true, Start is disabled and Stop and
            // Restart are enabled; when it is false, the reverse.
            this.btnStart.Enabled = !status.IsRunning;
            this.btnStop.Enabled = status.IsRunning;
            this.btnRestart.Enabled = status.IsRunning;
        }

        private void UpdateServiceStoppedDisplay()
        {
            // Only the state and the next scan are reset; the last scan, the interval and the file
            // counts keep the last values received.
            this.lblServiceStateValue.Text = "Stopped";
            this.lblNextScanValue.Text = "—";

            this.btnStart.Enabled = true;
            this.btnStop.Enabled = false;
            this.btnRestart.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            // notifyIcon and trayContextMenu were created with components, so disposing it
            // disposes them as well.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tblMain stacks four auto-sized rows: the status grid, the settings row, the control
        /// buttons, and then the status strip. The picture boxes act as buttons and share the hover
        /// handlers. The tray menu items and the notifyIcon double-click are wired to the form's
        /// own handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(MainForm));
            this.tblMain = new TableLayoutPanel();
            this.tblStatus = new TableLayoutPanel();
            this.lblStatusHeading = new Label();
            this.lblServiceState = new Label();
            this.lblServiceStateValue = new Label();
            this.lblScanHeading = new Label();
            this.lblNextScan = new Label();
            this.lblNextScanValue = new Label();
            this.lblLastScan = new Label();
            this.lblLastScanValue = new Label();
            this.lblScanInterval = new Label();
            this.lblScanIntervalValue = new Label();
            this.lblFilesProcessed = new Label();
            this.lblFilesProcessedValue = new Label();
            this.lblFilesSkipped = new Label();
            this.lblFilesSkippedValue = new Label();
            this.tblSettings = new TableLayoutPanel();
            this.lblSettingsHeading = new Label();
            this.lblScanIntervalSetting = new Label();
            this.txtScanInterval = new TextBox();
            this.btnApply = new PictureBox();
            this.lblApply = new Label();
            this.tblButtons = new TableLayoutPanel();
            this.lblControlsHeading = new Label();
            this.btnStart = new PictureBox();
            this.btnStop = new PictureBox();
            this.btnRestart = new PictureBox();
            this.lblStart = new Label();
            this.lblStop = new Label();
            this.lblRestart = new Label();
            this.statusStrip = new StatusStrip();
            this.lblStatus = new ToolStripStatusLabel();
            this.notifyIcon = new NotifyIcon(this.components);
            this.trayContextMenu = new ContextMenuStrip(this.components);
            this.mnuOpen = new ToolStripMenuItem();
            this.mnuStart = new ToolStripMenuItem();
            this.mnuStop = new ToolStripMenuItem();
            this.mnuRestart = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.mnuExit = new ToolStripMenuItem();
            this.tblMain.SuspendLayout();
            this.tblStatus.SuspendLayout();
            this.tblSettings.SuspendLayout();
            ((ISupportInitialize)this.btnApply).BeginInit();
            this.tblButtons.SuspendLayout();
            ((ISupportInitialize)this.btnStart).BeginInit();
            ((ISupportInitialize)this.btnStop).BeginInit();
            ((ISupportInitialize)this.btnRestart).BeginInit();
            this.statusStrip.SuspendLayout();
            this.trayContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblMain
            // 
            this.tblMain.BackColor = Color.SlateGray;
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.tblStatus, 0, 0);
            this.tblMain.Controls.Add(this.tblSettings, 0, 1);
            this.tblMain.Controls.Add(this.tblButtons, 0, 2);
            this.tblMain.Controls.Add(this.statusStrip, 0, 3);
            this.tblMain.Dock = DockStyle.Fill;
            this.tblMain.Location = new Point(0, 0);
            this.tblMain.Margin = new Padding(0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 4;
            this.tblMain.RowStyles.Add(new RowStyle());
            this.tblMain.RowStyles.Add(new RowStyle());
            this.tblMain.RowStyles.Add(new RowStyle());
            this.tblMain.RowStyles.Add(new RowStyle());
            this.tblMain.Size = new Size(668, 336);
            this.tblMain.TabIndex = 0;
            // 
            // tblStatus
            // 
            this.tblStatus.AutoSize = true;
            this.tblStatus.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tblStatus.ColumnCount = 4;
            this.tblStatus.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tblStatus.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tblStatus.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tblStatus.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tblStatus.Controls.Add(this.lblStatusHeading, 0, 0);
            this.tblStatus.Controls.Add(this.lblServiceState, 0, 1);
            this.tblStatus.Controls.Add(this.lblServiceStateValue, 1, 1);
            this.tblStatus.Controls.Add(this.lblScanHeading, 2, 0);
            this.tblStatus.Controls.Add(this.lblNextScan, 2, 1);
            this.tblStatus.Controls.Add(this.lblNextScanValue, 3, 1);
            this.tblStatus.Controls.Add(this.lblLastScan, 0, 2);
            this.tblStatus.Controls.Add(this.lblLastScanValue, 1, 2);
            this.tblStatus.Controls.Add(this.lblScanInterval, 2, 2);
            this.tblStatus.Controls.Add(this.lblScanIntervalValue, 3, 2);
            this.tblStatus.Controls.Add(this.lblFilesProcessed, 0, 3);
            this.tblStatus.Controls.Add(this.lblFilesProcessedValue, 1, 3);
            this.tblStatus.Controls.Add(this.lblFilesSkipped, 2, 3);
            this.tblStatus.Controls.Add(this.lblFilesSkippedValue, 3, 3);
            this.tblStatus.Dock = DockStyle.Fill;
            this.tblStatus.Font = new Font("Segoe UI", 11.25F, FontStyle.Underline);
            this.tblStatus.Location = new Point(3, 3);
            this.tblStatus.Name = "tblStatus";
            this.tblStatus.Padding = new Padding(5);
            this.tblStatus.RowCount = 4;
            this.tblStatus.RowStyles.Add(new RowStyle());
            this.tblStatus.RowStyles.Add(new RowStyle());
            this.tblStatus.RowStyles.Add(new RowStyle());
            this.tblStatus.RowStyles.Add(new RowStyle());
            this.tblStatus.Size = new Size(662, 93);
            this.tblStatus.TabIndex = 0;
            // 
            // lblStatusHeading
            // 
            this.lblStatusHeading.AutoSize = true;
            this.tblStatus.SetColumnSpan(this.lblStatusHeading, 2);
            this.lblStatusHeading.Dock = DockStyle.Fill;
            this.lblStatusHeading.Location = new Point(8, 5);
            this.lblStatusHeading.Name = "lblStatusHeading";
            this.lblStatusHeading.Size = new Size(319, 20);
            this.lblStatusHeading.TabIndex = 0;
            this.lblStatusHeading.Text = "Service Status";
            this.lblStatusHeading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblServiceState
            // 
            this.lblServiceState.AutoSize = true;
            this.lblServiceState.Dock = DockStyle.Fill;
            this.lblServiceState.Font = new Font("Segoe UI", 9F);
            this.lblServiceState.Location = new Point(8, 28);
            this.lblServiceState.Margin = new Padding(3);
            this.lblServiceState.Name = "lblServiceState";
            this.lblServiceState.Size = new Size(124, 15);
            this.lblServiceState.TabIndex = 2;
            this.lblServiceState.Text = "Service State:";
            this.lblServiceState.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblServiceStateValue
            // 
            this.lblServiceStateValue.AutoSize = true;
            this.lblServiceStateValue.Dock = DockStyle.Fill;
            this.lblServiceStateValue.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblServiceStateValue.Location = new Point(138, 28);
            this.lblServiceStateValue.Margin = new Padding(3);
            this.lblServiceStateValue.Name = "lblServiceStateValue";
            this.lblServiceStateValue.Size = new Size(189, 15);
            this.lblServiceStateValue.TabIndex = 3;
            this.lblServiceStateValue.Text = "Starting";
            this.lblServiceStateValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblScanHeading
            // 
            this.lblScanHeading.AutoSize = true;
            this.tblStatus.SetColumnSpan(this.lblScanHeading, 2);
            this.lblScanHeading.Dock = DockStyle.Fill;
            this.lblScanHeading.Font = new Font("Segoe UI", 11.25F, FontStyle.Underline);
            this.lblScanHeading.Location = new Point(333, 5);
            this.lblScanHeading.Name = "lblScanHeading";
            this.lblScanHeading.Size = new Size(321, 20);
            this.lblScanHeading.TabIndex = 1;
            this.lblScanHeading.Text = "Scan Information";
            this.lblScanHeading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblNextScan
            // 
            this.lblNextScan.AutoSize = true;
            this.lblNextScan.Dock = DockStyle.Fill;
            this.lblNextScan.Font = new Font("Segoe UI", 9F);
            this.lblNextScan.Location = new Point(333, 28);
            this.lblNextScan.Margin = new Padding(3);
            this.lblNextScan.Name = "lblNextScan";
            this.lblNextScan.Size = new Size(124, 15);
            this.lblNextScan.TabIndex = 4;
            this.lblNextScan.Text = "Next Scan:";
            this.lblNextScan.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblNextScanValue
            // 
            this.lblNextScanValue.AutoSize = true;
            this.lblNextScanValue.Dock = DockStyle.Fill;
            this.lblNextScanValue.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblNextScanValue.Location = new Point(463, 28);
            this.lblNextScanValue.Margin = new Padding(3);
            this.lblNextScanValue.Name = "lblNextScanValue";
            this.lblNextScanValue.Size = new Size(191, 15);
            this.lblNextScanValue.TabIndex = 5;
            this.lblNextScanValue.Text = "—";
            this.lblNextScanValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblLastScan
            // 
            this.lblLastScan.AutoSize = true;
            this.lblLastScan.Dock = DockStyle.Fill;
            this.lblLastScan.Font = new Font("Segoe UI", 9F);
            this.lblLastScan.Location = new Point(8, 49);
            this.lblLastScan.Margin = new Padding(3);
            this.lblLastScan.Name = "lblLastScan";
            this.lblLastScan.Size = new Size(124, 15);
            this.lblLastScan.TabIndex = 6;
            this.lblLastScan.Text = "Last Scan:";
            this.lblLastScan.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblLastScanValue
            // 
            this.lblLastScanValue.AutoSize = true;
            this.lblLastScanValue.Dock = DockStyle.Fill;
            this.lblLastScanValue.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblLastScanValue.Location = new Point(138, 49);
            this.lblLastScanValue.Margin = new Padding(3);
            this.lblLastScanValue.Name = "lblLastScanValue";
            this.lblLastScanValue.Size = new Size(189, 15);
            this.lblLastScanValue.TabIndex = 7;
            this.lblLastScanValue.Text = "Not yet scanned";
            this.lblLastScanValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblScanInterval
            // 
            this.lblScanInterval.AutoSize = true;
            this.lblScanInterval.Dock = DockStyle.Fill;
            this.lblScanInterval.Font = new Font("Segoe UI", 9F);
            this.lblScanInterval.Location = new Point(333, 49);
            this.lblScanInterval.Margin = new Padding(3);
            this.lblScanInterval.Name = "lblScanInterval";
            this.lblScanInterval.Size = new Size(124, 15);
            this.lblScanInterval.TabIndex = 8;
            this.lblScanInterval.Text = "Interval:";
            this.lblScanInterval.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblScanIntervalValue
            // 
            this.lblScanIntervalValue.AutoSize = true;
            this.lblScanIntervalValue.Dock = DockStyle.Fill;
            this.lblScanIntervalValue.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblScanIntervalValue.Location = new Point(463, 49);
            this.lblScanIntervalValue.Margin = new Padding(3);
            this.lblScanIntervalValue.Name = "lblScanIntervalValue";
            this.lblScanIntervalValue.Size = new Size(191, 15);
            this.lblScanIntervalValue.TabIndex = 9;
            this.lblScanIntervalValue.Text = "60 minutes";
            this.lblScanIntervalValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFilesProcessed
            // 
            this.lblFilesProcessed.AutoSize = true;
            this.lblFilesProcessed.Dock = DockStyle.Fill;
            this.lblFilesProcessed.Font = new Font("Segoe UI", 9F);
            this.lblFilesProcessed.Location = new Point(8, 70);
            this.lblFilesProcessed.Margin = new Padding(3);
            this.lblFilesProcessed.Name = "lblFilesProcessed";
            this.lblFilesProcessed.Size = new Size(124, 15);
            this.lblFilesProcessed.TabIndex = 10;
            this.lblFilesProcessed.Text = "Files Processed:";
            this.lblFilesProcessed.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFilesProcessedValue
            // 
            this.lblFilesProcessedValue.AutoSize = true;
            this.lblFilesProcessedValue.Dock = DockStyle.Fill;
            this.lblFilesProcessedValue.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblFilesProcessedValue.Location = new Point(138, 70);
            this.lblFilesProcessedValue.Margin = new Padding(3);
            this.lblFilesProcessedValue.Name = "lblFilesProcessedValue";
            this.lblFilesProcessedValue.Size = new Size(189, 15);
            this.lblFilesProcessedValue.TabIndex = 11;
            this.lblFilesProcessedValue.Text = "0";
            this.lblFilesProcessedValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFilesSkipped
            // 
            this.lblFilesSkipped.AutoSize = true;
            this.lblFilesSkipped.Dock = DockStyle.Fill;
            this.lblFilesSkipped.Font = new Font("Segoe UI", 9F);
            this.lblFilesSkipped.Location = new Point(333, 70);
            this.lblFilesSkipped.Margin = new Padding(3);
            this.lblFilesSkipped.Name = "lblFilesSkipped";
            this.lblFilesSkipped.Size = new Size(124, 15);
            this.lblFilesSkipped.TabIndex = 12;
            this.lblFilesSkipped.Text = "Files Skipped:";
            this.lblFilesSkipped.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFilesSkippedValue
            // 
            this.lblFilesSkippedValue.AutoSize = true;
            this.lblFilesSkippedValue.Dock = DockStyle.Fill;
            this.lblFilesSkippedValue.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.lblFilesSkippedValue.Location = new Point(463, 70);
            this.lblFilesSkippedValue.Margin = new Padding(3);
            this.lblFilesSkippedValue.Name = "lblFilesSkippedValue";
            this.lblFilesSkippedValue.Size = new Size(191, 15);
            this.lblFilesSkippedValue.TabIndex = 13;
            this.lblFilesSkippedValue.Text = "0";
            this.lblFilesSkippedValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tblSettings
            // 
            this.tblSettings.AutoSize = true;
            this.tblSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tblSettings.ColumnCount = 3;
            this.tblSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.529411F));
            this.tblSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 41.17647F));
            this.tblSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.294117F));
            this.tblSettings.Controls.Add(this.lblSettingsHeading, 0, 0);
            this.tblSettings.Controls.Add(this.lblScanIntervalSetting, 0, 1);
            this.tblSettings.Controls.Add(this.txtScanInterval, 1, 1);
            this.tblSettings.Controls.Add(this.btnApply, 2, 1);
            this.tblSettings.Controls.Add(this.lblApply, 2, 2);
            this.tblSettings.Dock = DockStyle.Fill;
            this.tblSettings.Location = new Point(3, 102);
            this.tblSettings.Name = "tblSettings";
            this.tblSettings.Padding = new Padding(5);
            this.tblSettings.RowCount = 3;
            this.tblSettings.RowStyles.Add(new RowStyle());
            this.tblSettings.RowStyles.Add(new RowStyle());
            this.tblSettings.RowStyles.Add(new RowStyle());
            this.tblSettings.Size = new Size(662, 95);
            this.tblSettings.TabIndex = 1;
            // 
            // lblSettingsHeading
            // 
            this.lblSettingsHeading.AutoSize = true;
            this.tblSettings.SetColumnSpan(this.lblSettingsHeading, 3);
            this.lblSettingsHeading.Dock = DockStyle.Fill;
            this.lblSettingsHeading.Font = new Font("Segoe UI", 11.25F, FontStyle.Underline, GraphicsUnit.Point, 0);
            this.lblSettingsHeading.Location = new Point(8, 5);
            this.lblSettingsHeading.Name = "lblSettingsHeading";
            this.lblSettingsHeading.Size = new Size(646, 20);
            this.lblSettingsHeading.TabIndex = 0;
            this.lblSettingsHeading.Text = "Service Settings";
            this.lblSettingsHeading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblScanIntervalSetting
            // 
            this.lblScanIntervalSetting.AutoSize = true;
            this.lblScanIntervalSetting.Dock = DockStyle.Fill;
            this.lblScanIntervalSetting.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblScanIntervalSetting.Location = new Point(8, 25);
            this.lblScanIntervalSetting.Name = "lblScanIntervalSetting";
            this.lblScanIntervalSetting.Size = new Size(147, 50);
            this.lblScanIntervalSetting.TabIndex = 1;
            this.lblScanIntervalSetting.Text = "Scan Interval (minutes):";
            this.lblScanIntervalSetting.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtScanInterval
            // 
            this.txtScanInterval.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtScanInterval.Location = new Point(161, 36);
            this.txtScanInterval.Name = "txtScanInterval";
            this.txtScanInterval.Size = new Size(262, 27);
            this.txtScanInterval.TabIndex = 2;
            this.txtScanInterval.Text = "60";
            this.txtScanInterval.TextAlign = HorizontalAlignment.Center;
            // 
            // btnApply
            // 
            this.btnApply.Dock = DockStyle.Fill;
            this.btnApply.Image = Properties.Resources.save;
            this.btnApply.Location = new Point(429, 28);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(225, 44);
            this.btnApply.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnApply.TabIndex = 3;
            this.btnApply.TabStop = false;
            this.btnApply.Click += this.btnApply_Click;
            this.btnApply.MouseLeave += this.button_MouseLeave;
            this.btnApply.MouseHover += this.button_MouseHover;
            // 
            // lblApply
            // 
            this.lblApply.AutoSize = true;
            this.lblApply.Dock = DockStyle.Fill;
            this.lblApply.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblApply.Location = new Point(429, 75);
            this.lblApply.Name = "lblApply";
            this.lblApply.Size = new Size(225, 15);
            this.lblApply.TabIndex = 4;
            this.lblApply.Text = "Apply";
            this.lblApply.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tblButtons
            // 
            this.tblButtons.AutoSize = true;
            this.tblButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tblButtons.ColumnCount = 3;
            this.tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33F));
            this.tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33F));
            this.tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.34F));
            this.tblButtons.Controls.Add(this.lblControlsHeading, 0, 0);
            this.tblButtons.Controls.Add(this.btnStart, 0, 1);
            this.tblButtons.Controls.Add(this.btnStop, 1, 1);
            this.tblButtons.Controls.Add(this.btnRestart, 2, 1);
            this.tblButtons.Controls.Add(this.lblStart, 0, 2);
            this.tblButtons.Controls.Add(this.lblStop, 1, 2);
            this.tblButtons.Controls.Add(this.lblRestart, 2, 2);
            this.tblButtons.Dock = DockStyle.Fill;
            this.tblButtons.Location = new Point(3, 203);
            this.tblButtons.Name = "tblButtons";
            this.tblButtons.Padding = new Padding(5);
            this.tblButtons.RowCount = 3;
            this.tblButtons.RowStyles.Add(new RowStyle());
            this.tblButtons.RowStyles.Add(new RowStyle());
            this.tblButtons.RowStyles.Add(new RowStyle());
            this.tblButtons.Size = new Size(662, 99);
            this.tblButtons.TabIndex = 2;
            // 
            // lblControlsHeading
            // 
            this.lblControlsHeading.AutoSize = true;
            this.tblButtons.SetColumnSpan(this.lblControlsHeading, 3);
            this.lblControlsHeading.Dock = DockStyle.Fill;
            this.lblControlsHeading.Font = new Font("Segoe UI", 11.25F, FontStyle.Underline, GraphicsUnit.Point, 0);
            this.lblControlsHeading.Location = new Point(8, 5);
            this.lblControlsHeading.Name = "lblControlsHeading";
            this.lblControlsHeading.Size = new Size(646, 20);
            this.lblControlsHeading.TabIndex = 0;
            this.lblControlsHeading.Text = "Service Controls";
            this.lblControlsHeading.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnStart
            // 
            this.btnStart.Anchor = AnchorStyles.None;
            this.btnStart.Image = Properties.Resources.start_25;
            this.btnStart.Location = new Point(91, 30);
            this.btnStart.Margin = new Padding(5);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(44, 44);
            this.btnStart.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnStart.TabIndex = 1;
            this.btnStart.TabStop = false;
            this.btnStart.Click += this.btnStart_Click;
            this.btnStart.MouseLeave += this.button_MouseLeave;
            this.btnStart.MouseHover += this.button_MouseHover;
            // 
            // btnStop
            // 
            this.btnStop.Anchor = AnchorStyles.None;
            this.btnStop.Image = Properties.Resources.cancel25;
            this.btnStop.Location = new Point(308, 30);
            this.btnStop.Margin = new Padding(5);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(44, 44);
            this.btnStop.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnStop.TabIndex = 2;
            this.btnStop.TabStop = false;
            this.btnStop.Click += this.btnStop_Click;
            this.btnStop.MouseLeave += this.button_MouseLeave;
            this.btnStop.MouseHover += this.button_MouseHover;
            // 
            // btnRestart
            // 
            this.btnRestart.Anchor = AnchorStyles.None;
            this.btnRestart.Image = Properties.Resources.reload25;
            this.btnRestart.Location = new Point(526, 30);
            this.btnRestart.Margin = new Padding(5);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new Size(44, 44);
            this.btnRestart.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnRestart.TabIndex = 3;
            this.btnRestart.TabStop = false;
            this.btnRestart.Click += this.btnRestart_Click;
            this.btnRestart.MouseLeave += this.button_MouseLeave;
            this.btnRestart.MouseHover += this.button_MouseHover;
            // 
            // lblStart
            // 
            this.lblStart.Anchor = AnchorStyles.Top;
            this.lblStart.AutoSize = true;
            this.lblStart.Font = new Font("Segoe UI", 9F);
            this.lblStart.Location = new Point(98, 79);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new Size(31, 15);
            this.lblStart.TabIndex = 4;
            this.lblStart.Text = "Start";
            this.lblStart.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblStop
            // 
            this.lblStop.Anchor = AnchorStyles.Top;
            this.lblStop.AutoSize = true;
            this.lblStop.Font = new Font("Segoe UI", 9F);
            this.lblStop.Location = new Point(315, 79);
            this.lblStop.Name = "lblStop";
            this.lblStop.Size = new Size(31, 15);
            this.lblStop.TabIndex = 5;
            this.lblStop.Text = "Stop";
            this.lblStop.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblRestart
            // 
            this.lblRestart.Anchor = AnchorStyles.Top;
            this.lblRestart.AutoSize = true;
            this.lblRestart.Font = new Font("Segoe UI", 9F);
            this.lblRestart.Location = new Point(526, 79);
            this.lblRestart.Margin = new Padding(0);
            this.lblRestart.Name = "lblRestart";
            this.lblRestart.Size = new Size(43, 15);
            this.lblRestart.TabIndex = 6;
            this.lblRestart.Text = "Restart";
            this.lblRestart.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = Color.SteelBlue;
            this.statusStrip.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.lblStatus });
            this.statusStrip.Location = new Point(0, 311);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new Padding(1, 0, 16, 0);
            this.statusStrip.Size = new Size(668, 25);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = Color.White;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(50, 20);
            this.lblStatus.Text = "Ready";
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.trayContextMenu;
            this.notifyIcon.Icon = (Icon)resources.GetObject("notifyIcon.Icon");
            this.notifyIcon.Text = "MovieRenamer Service Control";
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += this.notifyIcon_DoubleClick;
            // 
            // trayContextMenu
            // 
            this.trayContextMenu.Items.AddRange(new ToolStripItem[] { this.mnuOpen, this.mnuStart, this.mnuStop, this.mnuRestart, this.toolStripSeparator1, this.mnuExit });
            this.trayContextMenu.Name = "trayContextMenu";
            this.trayContextMenu.RenderMode = ToolStripRenderMode.Professional;
            this.trayContextMenu.Size = new Size(157, 120);
            // 
            // mnuOpen
            // 
            this.mnuOpen.BackColor = Color.SteelBlue;
            this.mnuOpen.ForeColor = Color.White;
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new Size(156, 22);
            this.mnuOpen.Text = "Service Settings";
            this.mnuOpen.Click += this.mnuOpen_Click;
            // 
            // mnuStart
            // 
            this.mnuStart.BackColor = Color.SteelBlue;
            this.mnuStart.ForeColor = Color.White;
            this.mnuStart.Name = "mnuStart";
            this.mnuStart.Size = new Size(156, 22);
            this.mnuStart.Text = "Start Service";
            this.mnuStart.Click += this.mnuStart_Click;
            // 
            // mnuStop
            // 
            this.mnuStop.BackColor = Color.SteelBlue;
            this.mnuStop.ForeColor = Color.White;
            this.mnuStop.Name = "mnuStop";
            this.mnuStop.Size = new Size(156, 22);
            this.mnuStop.Text = "Stop Service";
            this.mnuStop.Click += this.mnuStop_Click;
            // 
            // mnuRestart
            // 
            this.mnuRestart.BackColor = Color.SteelBlue;
            this.mnuRestart.ForeColor = Color.White;
            this.mnuRestart.Name = "mnuRestart";
            this.mnuRestart.Size = new Size(156, 22);
            this.mnuRestart.Text = "Restart Service";
            this.mnuRestart.Click += this.mnuRestart_Click;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.BackColor = Color.SteelBlue;
            this.toolStripSeparator1.ForeColor = SystemColors.Control;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(153, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.BackColor = Color.SteelBlue;
            this.mnuExit.ForeColor = Color.White;
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new Size(156, 22);
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += this.mnuExit_Click;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.SlateGray;
            this.ClientSize = new Size(668, 336);
            this.Controls.Add(this.tblMain);
            this.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ForeColor = Color.White;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Service Control";
            this.FormClosing += this.MainForm_FormClosing;
            this.Load += this.MainForm_Load;
            this.tblMain.ResumeLayout(false);
            this.tblMain.PerformLayout();
            this.tblStatus.ResumeLayout(false);
            this.tblStatus.PerformLayout();
            this.tblSettings.ResumeLayout(false);
            this.tblSettings.PerformLayout();
            ((ISupportInitialize)this.btnApply).EndInit();
            this.tblButtons.ResumeLayout(false);
            this.tblButtons.PerformLayout();
            ((ISupportInitialize)this.btnStart).EndInit();
            ((ISupportInitialize)this.btnStop).EndInit();
            ((ISupportInitialize)this.btnRestart).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.trayContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
