/*
 * Fills an About dialog with usage text, the registered user's details and the license state, and
 * opens policy and attribution pages on request. The Load handler sets the title-bar attribute on
 * Windows 11, builds the commentary text, then reads user and license lists from Cryptography.
 * OnShown runs after Load and resizes the form through ChildFormSizing. All three link handlers go
 * through UrlStartInfo, which chooses how to launch a URL for the current platform.
 */
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using log4net;
using MovieRenamer.Core;

namespace MovieRenamer
{
    public partial class About : Form
    {
        // Fields...
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Called only from the Load handler, and only when Utilities.win11 is set; the returned
        /// result code is discarded there.
        /// </summary>
        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(nint hwnd, int attr, ref int attrValue, int attrSize);

        private static byte[] newBytes = { 194, 169 };
        string copyRight = Encoding.UTF8.GetString(newBytes, 0, newBytes.Length);

        // Constructors...
        public About()
        {
            InitializeComponent();
        }



        /// <summary>
        /// base.OnShown raises Shown before resizing; sizing here happens after Load has filled the
        /// controls.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Apply your responsive sizing using the enum
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.About);

            // Log the final sizing results (optional but useful for troubleshooting)
            using Graphics graphics = this.CreateGraphics();
            // Scale is DpiX over 96, so a 144 DPI screen logs 1.50; compare this with the Load log
            // to see the sizing change.
            LogThis.Debug($"FORM AFTER SIZING: {this.GetType().Name}, " +
                $"ClientSize={this.ClientSize.Width}x{this.ClientSize.Height}, " +
                $"DPI={graphics.DpiX}, Scale={graphics.DpiX / 96.0:F2}");
        }

        // Events...
        private void tsAbout_Load(object sender, EventArgs e)
        {
            // Other systems skip the window attribute call and keep the default title bar.
            if (Utilities.win11)
            {
                int attributeValue = 0xB48246;
                _ = DwmSetWindowAttribute(this.Handle, 35, ref attributeValue, Marshal.SizeOf(attributeValue));
            }

            // The first line assigns rather than appends, so the text is rebuilt from scratch if
            // Load runs again.
            tbCommentary.Text  = "MovieRenamer was built to rename movies and later TV shows.\r\n\r\n";
            tbCommentary.Text += "MovieRenamer renames and moves local files into target folders. ";
            tbCommentary.Text += "The app is designed as a 2-step wizard to make it easy to use.\r\n\r\n";
            tbCommentary.Text += "Step 1:  click 'Find' and it will find either Movies or TV shows in the source folder (check Settings). ";
            tbCommentary.Text += "The number of files that can be processed in one batch is Batch Size (check Settings).\r\n\r\n";
            tbCommentary.Text += "Step 2:  You can rename selected files, renumber TV show series number if incorrect, or you may return to ";
            tbCommentary.Text += "the previous step by using the Back button.\r\n\r\n";
            tbCommentary.Text += "You can repeat steps 1-2 until all files in the source folder have been renamed and moved to their target folders.\r\n\r\n";
            tbCommentary.Text += "Tuning:  Adjust the batch size to process more or less files at the same time - watch the CPU ";
            tbCommentary.Text += "and RAM utilization and adjust batch size so the app runs without maxing out your PC.\r\n\r\n";
            tbCommentary.Text += copyRight + " Northwind Labs.";

            // Item 0 is shown as the email and item 2 as the name; a null or empty list leaves the
            // designer's placeholder text.
            List<string> userData = Cryptography.Get_UserData();
            if (!(userData is null) && userData.Count > 0)
            {
                lblEmail.Text = userData[0];
                lblUserName.Text = userData[2];
            }

            List<string> license = Cryptography.Get_LicenseData();
            if (!(license is null) && license.Count > 0)
            {
                // license[2] is parsed as a date with the current culture, and license[0] is the
                // key shown.
                int daysLeft = Utilities.Days_LeftInLicense(DateTime.Parse(license[2]));
                if (daysLeft > 0)
                {
                    // A value of 1 gives "1 day", 30 gives "30 days", and 0 or below falls to the
                    // expired text; N0 adds group separators, as in 1,200.
                    if (daysLeft == 1)
                        lblLicenseKey.Text = license[0] + "  (License expires in: " + daysLeft.ToString("N0") + " day)";
                    else
                        lblLicenseKey.Text = license[0] + "  (License expires in: " + daysLeft.ToString("N0") + " days)";
                }
                else
                    lblLicenseKey.Text = license[0] + "  (License is expired)";
            }

            using Graphics graphics = this.CreateGraphics();
            // Logs the size before OnShown resizes the form.
            LogThis.Debug($"FORM: {this.GetType().Name}, " +
                $"ClientSize={this.ClientSize.Width}x{this.ClientSize.Height}, " +
                $"DPI={graphics.DpiX}, Scale={graphics.DpiX / 96.0:F2}");
        }

        // Mono cannot open a URL through the shell on Linux: there the desktop's URL opener, xdg-open, gets it.
        private static ProcessStartInfo UrlStartInfo(string url) => Environment.OSVersion.Platform == PlatformID.Unix
            ? new ProcessStartInfo("xdg-open", url) { UseShellExecute = false }
            : new ProcessStartInfo(url) { UseShellExecute = true };

        /// <summary>
        /// Opens a fixed policy page through UrlStartInfo.
        /// </summary>
        private void linkPrivacy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(UrlStartInfo("https://web.vendor.example/home/PrivacyPolicy.html"));
        }
        private void linkTerms_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(UrlStartInfo("https://web.vendor.example/home/TermsAndConditions.html"));
        }
        /// <summary>
        /// Shared by the three attribution links; each takes its address from the Tag string set in
        /// the designer.
        /// </summary>
        private void LinkAttribution_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (sender is LinkLabel clickedLink)
            {
                // A Tag that is missing, not a string, or blank opens nothing.
                if (clickedLink.Tag is string url && !string.IsNullOrWhiteSpace(url))
                {
                    Process.Start(UrlStartInfo(url));
                }
            }
        }
    }
}
