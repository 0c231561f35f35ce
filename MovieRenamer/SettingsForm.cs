/*
 * Lets the user edit the application settings held by the injected SettingsManager and writes them
 * back through its Save method. On load, Load_Settings fills the combo boxes, adjusts the batch
 * size for the licence type, saves that adjustment, and then copies each setting into its control.
 * The two filename-format combo boxes write into the settings object as soon as their selection
 * changes, while the other values are copied across only in Save_Settings. Both the Save button
 * and any other way of closing the form go through Save_Settings. If the three folder paths fail
 * FoldersAreValid, the form stays open with a red status message.
 */
using MovieRenamer.Core.Configuration;
using MovieRenamer.Core.Services;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Security;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;

namespace MovieRenamer
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// The logger is named after the declaring type, so log entries from this form carry the
        /// SettingsForm class name.
        /// </summary>
        private static readonly log4net.ILog LogThis = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the shared settings object that every load, edit and save in this form reads or
        /// mutates in place.
        /// </summary>
        private readonly SettingsManager _settingsManager;

        #region Constructors-and-Destructors

        /// <summary>
        /// The controls are built before the manager is stored; nothing reads the manager until the
        /// Load event runs Load_Settings.
        /// </summary>
        public SettingsForm(SettingsManager settingsManager)
        {
            InitializeComponent();
            _settingsManager = settingsManager;
        }

        #endregion

        //! --------------------------------------------------------------------------
        //! Event Handlers
        //! --------------------------------------------------------------------------

        #region Events

        #region FormEvents

        [System.Runtime.InteropServices.DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Sizing is applied after the form is first shown rather than in Load, and the resulting
        /// client size is logged afterwards.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.Settings);
            using Graphics graphics = CreateGraphics();
            // The scale is DpiX divided by 96 and printed to two decimals; for example, 144 DPI
            // logs as Scale=1.50.
            LogThis.Debug($"FORM AFTER SIZING: {GetType().Name}, " +

                          $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +

                          $"DPI={graphics.DpiX}, Scale={graphics.DpiX / 96.0:F2}");
        }

        private void SettingsForm_Load(object sender, EventArgs e)

        {
            // A failure while setting the caption colour is only logged, so the settings still
            // load and the form still opens.
            try

            {
                // Check for Windows 11
                if (MovieRenamer.Core.Utilities.Check_Windows11())

                {
                    // Set the caption colour
                    int value = 0x00B48246;

                    DwmSetWindowAttribute(Handle, 35, ref value, System.Runtime.InteropServices.Marshal.SizeOf(value));

                    Utilities.win11 = true;
                }

                else

                {
                    Utilities.win11 = false;
                }
            }

            catch (Exception ex)

            {
                LogThis.Error("Error setting window color: " + ex.Message);
            }

            // Loading runs after the Windows 11 check, so the combo boxes are filled and selected
            // before the "Ready" message appears.
            Load_Settings();
            using Graphics graphics = CreateGraphics();
            LogThis.Debug($"FORM: {GetType().Name}, " +
                         
                          $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                         
                          $"DPI={graphics.DpiX}, Scale={graphics.DpiX / 96.0:F2}");
            Display_Msg("Ready");

        }

        /// <summary>
        /// This runs for every close path, including the title-bar close button, so leaving the
        /// form always tries to save.
        /// </summary>
        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btnSave_Click sets OK before calling Close, and returning here stops that save from
            // being done a second time.
            if (DialogResult == DialogResult.OK)
            {
                return;
            }

            // A failed save cancels the close so the user can correct the folders that the red
            // status message points to.
            if (Save_Settings())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // Do not exit form.
                e.Cancel = true;
            }
        }

        #endregion

        #region ControlEvents

        private void BtnBrowseSourceFolder_Click(object sender, EventArgs e)
        {
            Display_Msg("");
            var FBD = new FolderBrowserDialog();
            FBD.Description = "Select the Source folder";
            // Starts the dialog at the current path when one is set; otherwise the dialog opens at
            // its default location.
            if (tbSourceFolder.Text != "")
            {
                FBD.SelectedPath = tbSourceFolder.Text;
            }

            // The text box changes only when the dialog returns OK, so cancelling leaves the
            // previous path in place.
            if (FBD.ShowDialog(this) == DialogResult.OK)
            {
                tbSourceFolder.Text = FBD.SelectedPath;
                tbSourceFolder.Update();
            }

            FBD.Dispose();
        }

        /// <summary>
        /// Wired to the Click of the read-only movie folder text box and follows the same pattern
        /// as the source folder browser.
        /// </summary>
        private void BtnBrowseTargetFolder_Click(object sender, EventArgs e)
        {
            Display_Msg("");
            var FBD = new FolderBrowserDialog();
            FBD.Description = "Select the Default Movie folder";
            if (tbDefaultMovieFolder.Text != "")
            {
                FBD.SelectedPath = tbDefaultMovieFolder.Text;
            }

            if (FBD.ShowDialog(this) == DialogResult.OK)
            {
                tbDefaultMovieFolder.Text = FBD.SelectedPath;
                tbDefaultMovieFolder.Update();
            }

            FBD.Dispose();
        }

        /// <summary>
        /// Wired to the Click of the TV folder text box, which, unlike the other two folder boxes,
        /// is not read-only.
        /// </summary>
        private void btnBrowseTargetTVFolder_Click(object sender, EventArgs e)
        {
            Display_Msg("");
            var FBD = new FolderBrowserDialog();
            FBD.Description = "Select the Default TV folder";
            if (tbDefaultTVFolder.Text != "")
            {
                FBD.SelectedPath = tbDefaultTVFolder.Text;
            }

            if (FBD.ShowDialog(this) == DialogResult.OK)
            {
                tbDefaultTVFolder.Text = FBD.SelectedPath;
                tbDefaultTVFolder.Update();
            }

            FBD.Dispose();
        }

        /// <summary>
        /// This handler is attached in code by Load_DropdownLists, not by the designer, so it fires
        /// whenever the log level selection changes.
        /// </summary>
        private void DdlDebugLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            Display_Msg("");

            if (ddlDebugLevel.SelectedItem == null)
            {
                return;
            }

            // The new level takes effect at once, before the form saves; DebugLevel itself is
            // persisted only in Save_Settings.
            Utilities.SetLoggingLevel(ddlDebugLevel.SelectedItem.ToString());
        }

        /// <summary>
        /// DialogResult must be set to OK before Close so that SettingsForm_FormClosing returns
        /// early instead of saving again.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!Save_Settings())
            {
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Shared by both PictureBox buttons; the sender cast assumes it is attached only to
        /// PictureBox controls.
        /// </summary>
        private void button_MouseHover(object sender, EventArgs e)
        {
            PictureBox btn = (PictureBox)sender;
            btn.BorderStyle = BorderStyle.Fixed3D;
        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            PictureBox btn = (PictureBox)sender;
            btn.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Attached to all three folder text boxes; an empty or whitespace path cancels validation,
        /// which keeps focus in that box.
        /// </summary>
        private void Folder_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(((TextBox)sender).Text))
            {
                Display_Msg("A folder must be selected.", "Red");
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Writes the chosen format straight into the settings object, which is why Save_Settings
        /// never copies MovieFormat or TVFormat. This also runs when Load_Settings sets the
        /// selections.
        /// </summary>
        private void Format_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender == ddlTargetMovieFormat)
            {
                _settingsManager.Settings.MovieFormat = ddlTargetMovieFormat.Text;
            }
            else if (sender == ddlTargetTvFormat)
            {
                _settingsManager.Settings.TVFormat = ddlTargetTvFormat.Text;
            }
        }

        /// <summary>
        ///    Open the Cleanup Rules form to add or remove filename rules
        /// </summary>
        private void btnCleanupRules_Click(object sender, EventArgs e)
        {
            // Opened modally with this form as owner, and disposed as soon as it closes.
            using (var cleanupRules = new CleanupRulesForm())
            {
                cleanupRules.ShowDialog(this);
            }
        }

        #endregion

        #region CustomDisplayAndRetrievalMethods

        /// <summary>
        /// Only the exact string "Red" gives a red background; null or any other value resets it to
        /// transparent. The text is always white.
        /// </summary>
        private void Display_Msg(string msg, string colour = null)
        {
            if (colour == "Red")
            {
                lblStatus.BackColor = Color.Red;
            }
            else
            {
                lblStatus.BackColor = Color.Transparent;
            }

            lblStatus.ForeColor = Color.White;
            lblStatus.Text = msg;
        }

        /// <summary>
        /// Comparisons ignore case, so "D:\Movies" and "d:\movies" count as the same folder and
        /// fail the check.
        /// </summary>
        private bool FoldersAreValid()
        {
            // All three folder paths must be non-empty, non-whitespace, and unique
            if (string.IsNullOrWhiteSpace(tbSourceFolder.Text) ||
                string.IsNullOrWhiteSpace(tbDefaultMovieFolder.Text) ||
                string.IsNullOrWhiteSpace(tbDefaultTVFolder.Text) ||
                string.Equals(tbSourceFolder.Text, tbDefaultMovieFolder.Text, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(tbSourceFolder.Text, tbDefaultTVFolder.Text, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(tbDefaultMovieFolder.Text, tbDefaultTVFolder.Text, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        #endregion

        #endregion

        #region AdditionalMethods

        /// <summary>
        ///    Populate combo boxes on form
        /// </summary>
        private void Load_DropdownLists()
        {
            LogThis.Debug("Entering Load_DropDownLists().");

            // ======================================================
            // File Extensions
            // ======================================================
            ddlExtensions.Items.Clear();

            ddlExtensions.Items.Add("*.*");

            // The second entry joins every supported extension into one comma-separated pattern in
            // the collection's own order, with each extension prefixed by an asterisk.
            ddlExtensions.Items.Add(string.Join(
                ",",

                FileSystemService.SupportedVideoExtensions.Select(e => "*" + e)));

            // After the combined entry, each extension is also offered on its own, sorted, with
            // the same asterisk prefix.
            foreach (string ext in
                     FileSystemService.SupportedVideoExtensions.OrderBy(e => e))
            {
                ddlExtensions.Items.Add("*" + ext);
            }

            // ======================================================
            // Default Log Level
            // ======================================================
            ddlDebugLevel.SelectedIndexChanged -=
                DdlDebugLevel_SelectedIndexChanged;

            // The handler is detached while the items are rebuilt and reattached afterwards, so
            // only a later selection, such as the one made in Load_Settings, changes the logging
            // level.
            ddlDebugLevel.Items.Clear();
            ddlDebugLevel.Items.Add("Info");
            ddlDebugLevel.Items.Add("Debug");
            ddlDebugLevel.Items.Add("Warn");
            ddlDebugLevel.Items.Add("Error");
            ddlDebugLevel.Items.Add("Fatal");

            ddlDebugLevel.SelectedIndexChanged +=
                DdlDebugLevel_SelectedIndexChanged;

            // ======================================================
            // Movie Rename Format
            // ======================================================
            /*
             * {n} = Movie Name
             * {y} = Movie Year
             * {vc} = video codec
             * {vf} = video format
             */
            ddlTargetMovieFormat.Items.Clear();
            // These strings are the exact values stored as MovieFormat; a saved value that matches
            // none of them leaves the box unselected when it is loaded.
            ddlTargetMovieFormat.Items.Add("{n} ({y})");
            ddlTargetMovieFormat.Items.Add("{n}");
            ddlTargetMovieFormat.Items.Add("{n} ({y}) [{vf}]");
            ddlTargetMovieFormat.Items.Add("{n} ({y}) [{vf}] [{vc}]");

            // ======================================================
            // TV Show Rename Format
            // ======================================================
            /*
             * {n} = TV Show Name
             * {t} = Episode Title
             * {s} = Season Number
             */
            ddlTargetTvFormat.Items.Clear();
            // Each entry is stored verbatim as TVFormat, and the slashes separate the show folder,
            // the season folder and the file name.
            ddlTargetTvFormat.Items.Add(
                @"{n}/Season {s}/{n}.S{s00e00}.{t}");

            ddlTargetTvFormat.Items.Add(
                @"{n}/Season {s.pad(2)}/{n}.S{s00e00}.{t}");

            ddlTargetTvFormat.Items.Add(
                @"{n}/{'Season ' + s}/{n}.{s00e00}.{t}");

            ddlTargetTvFormat.Items.Add(
                @"{n}/{'Season ' + s.pad(2)}/{n}.{s00e00}.{t}");

            ddlTargetTvFormat.Items.Add(
                @"{n}/Season {s}/{s00e00} - {t}");

            ddlTargetTvFormat.Items.Add(
                @"{n}/Season {s.pad(2)}/{s00e00} - {t}");

            ddlTargetTvFormat.Items.Add(
                @"{n}/{n}.{s00e00}.{t}");

            ddlTargetTvFormat.Items.Add(
                @"{n}/Season {s}/{n} - {s00e00} - {t}");

            ddlTargetTvFormat.Items.Add(
                @"{n}/Season {s.pad(2)}/{n} - {s00e00} - {t}");

            // ======================================================
            // Batch Size
            // ======================================================
            ddlBatchSize.Items.Clear();

            // The trial licence offers only "1", matching the forced batch size of 1 in
            // Load_Settings and Save_Settings.
            if (Utilities.licenseType == "Trial")
            {
                ddlBatchSize.Items.Add("1");
            }
            else
            {
                // The list runs from 1 to one less than the processor count, with at least one
                // entry; 8 processors give "1" to "7", and 1 processor gives just "1".
                for (int i = 1;
                     i <= Math.Max(1, Environment.ProcessorCount - 1);
                     i++)
                {
                    ddlBatchSize.Items.Add(i.ToString());
                }
            }

            LogThis.Debug("Exiting Load_DropDownLists().");
        }

        private void Load_Settings()
        {
            // The lists must be filled first, because the selections made below only match items
            // that already exist.
            Load_DropdownLists();
            tbSourceFolder.Text = _settingsManager.Settings.SourceFolder;

            // Licensing changes
            if (Utilities.licenseType == "Trial")
            {
                // A stored batch size of 1 under a full licence is replaced by the processor count
                // minus one, so 8 processors give 7.
                _settingsManager.Settings.BatchSize = 1;
            }
            else if (_settingsManager.Settings.BatchSize == 1)
            {
                // This is a normal app so default to processor count -1 if batch size == 1
                _settingsManager.Settings.BatchSize = Math.Max(1, Environment.ProcessorCount - 1);
            }

            // Persists the licence-based batch size at once. The selection below is then clamped
            // to the list length, so a stored 12 on 4 processors selects "3".
            _settingsManager.Save();

            // Settings
            ddlBatchSize.SelectedItem = Math.Min(_settingsManager.Settings.BatchSize, ddlBatchSize.Items.Count).ToString();
            ddlExtensions.SelectedItem = _settingsManager.Settings.FileExtensions;
            tbDefaultMovieFolder.Text = _settingsManager.Settings.TargetFolder;
            tbDefaultTVFolder.Text = _settingsManager.Settings.TargetTVFolder;
            cbDeleteFolder.Checked = _settingsManager.Settings.DeleteFolderFlag;
            // Setting this selection fires DdlDebugLevel_SelectedIndexChanged, which applies the
            // stored logging level during load.
            ddlDebugLevel.SelectedItem = _settingsManager.Settings.DebugLevel;
            cbNotifications.Checked = _settingsManager.Settings.EnableNotifications;
            ddlTargetMovieFormat.SelectedItem = _settingsManager.Settings.MovieFormat;
            ddlTargetTvFormat.SelectedItem = _settingsManager.Settings.TVFormat;
        }

        private bool Save_Settings()
        {
            // Nothing is written unless all three folders are set and no two are the same, so a
            // rejected save leaves the stored folders untouched.
            if (!FoldersAreValid())
            {
                Display_Msg("All folder paths are required and must all be different.", "Red");
                return false;
            }

            // The version string is stamped on every successful save, whatever value was loaded.
            _settingsManager.Settings.Version = "1.9";
            _settingsManager.Settings.SourceFolder = tbSourceFolder.Text;
            // Reads the selected items of the extension, batch size and log level boxes, so each
            // of these is expected to hold a selection.
            _settingsManager.Settings.FileExtensions = ddlExtensions.SelectedItem.ToString();

            // Licensing changes
            _settingsManager.Settings.BatchSize = Utilities.licenseType == "Trial"
                ? 1
                :int.Parse(ddlBatchSize.SelectedItem.ToString());


            _settingsManager.Settings.TargetFolder = tbDefaultMovieFolder.Text;
            _settingsManager.Settings.TargetTVFolder = tbDefaultTVFolder.Text;
            _settingsManager.Settings.DeleteFolderFlag = cbDeleteFolder.Checked;
            // The scaler path comes from Utilities, not from any control on this form.
            _settingsManager.Settings.VrPath = Utilities.VideoScalerPath;
            _settingsManager.Settings.DebugLevel = ddlDebugLevel.SelectedItem.ToString();
            _settingsManager.Settings.EnableNotifications = cbNotifications.Checked;

            Display_Msg("");
            // Clears any earlier red error message before saving, so a successful save leaves an
            // empty status line.
            _settingsManager.Save();
            return true;
        }
        #endregion



    }
}
