/*
 * Collects a bug report or feature request and sends it by mail through Utilities.Send_Mail. On
 * load, the form fills read-only labels with the running executable's product name and file
 * version and with the user's name and email from Cryptography.Get_UserData. It then selects Bug
 * and focuses the description. Clicking the attachment label picks an optional file, and
 * attachmentPath and attachmentIncluded carry that choice to Send_Email. Submit refuses an empty
 * description; otherwise it builds the message, sends it, clears the form and reports success in
 * the status strip.
 */
using log4net;
using MovieRenamer.Core;

using System;
using System.Net.Mail;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MovieRenamer
{
    public partial class ReportIssue : Form
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// True only after the file dialog returned OK. Send_Email passes attachmentPath to the
        /// mailer only while this is set.
        /// </summary>
        private bool attachmentIncluded;
        private string attachmentPath = "";

        /// <summary>
        /// The DwmSetWindowAttribute function sets the value of the specified dwm window attribute for the given window.
        /// </summary>
        /// <param name="hwnd">System.IntPtr | int. A pointer to the window whose attribute value is to be set.</param>
        /// <param name="attr">System.Int32. A flag describing which value to set, specified as a value of the DWMWINDOWATTRIBUTE enumeration.</param>
        /// <param name="attrValue">ref System.Int32. A pointer to an object containing the new attribute value.</param>
        /// <param name="attrSize">System.Int32. The size, in bytes, of the attribute value being set via the pvAttribute parameter.</param>
        /// <returns>0 on success; otherwise an HRESULT error code.</returns>
        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReportIssue()
        {
            InitializeComponent();
            // Lets the form see key events before the focused child control does.
            KeyPreview = true;
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Sizing runs once the form is shown. It then logs the resulting client size and DPI
            // scale; for example, DpiX 144 logs Scale=1.50.
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.ReportIssue);

            using Graphics graphics = CreateGraphics();
            LogThis.Debug($"FORM AFTER SIZING: {GetType().Name}, " +
                      $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                      $"DPI={graphics.DpiX}, Scale={graphics.DpiX / 96.0:F2}");
        }

        private void ReportIssueForm_Load(object sender, EventArgs e)
        {
            if (Utilities.win11)
            {
                // On Windows 11 only, sets DWM window attribute 35 to this fixed value. The size
                // argument is Marshal.SizeOf of an int, which is 4 bytes.
                int attribute = 11829830;
                DwmSetWindowAttribute(Handle, 35, ref attribute, Marshal.SizeOf(attribute));
            }

            // The read-only labels are filled before the default selection, focus and the "Ready"
            // status are set.
            Get_ProductVersion();

            Load_userData();

            rbBug.Checked = true;
            tbDescription.Focus();

            using Graphics graphics = CreateGraphics();
            LogThis.Debug($"FORM: {GetType().Name}, " +
                      $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                      $"DPI={graphics.DpiX}, Scale={graphics.DpiX / 96.0:F2}");

            Display_Msg("Ready");
        }
        private void Get_ProductVersion()
        {
            FileVersionInfo FVI = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            string productName = FVI.ProductName;
            string productVersion = FVI.ProductVersion;

            LogThis.Info("Product Name: " + productName);
            LogThis.Info("Product Version: " + productVersion);

            lblProductName.Text = productName;
            // The label shows FileVersion, while the ProductVersion read above goes only to the
            // log.
            lblBuildNo.Text = FVI.FileVersion;
        }
        private void Load_userData()
        {
            // The list is read by index: element 2 is the name and element 0 the email. It must
            // hold at least three entries, or indexing throws ArgumentOutOfRangeException.
            List<string> userData = Cryptography.Get_UserData();
            lblFullName.Text = userData[2];

            // For these two placeholder names the email label shows "N/A" instead of element 0.
            if (lblFullName.Text == "Anonymous" || lblFullName.Text == "Trial User")
            {
                lblEmailAddress.Text = "N/A";
            }
            else
            {
                lblEmailAddress.Text = userData[0];
            }
        }
        private void button_MouseHover(object sender, EventArgs e)
        {
            if (sender is PictureBox pic)
            {
                pic.BorderStyle = BorderStyle.Fixed3D;
            }
        }
        private void button_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox pic)
            {
                pic.BorderStyle = BorderStyle.None;
            }
        }
        private void Attach_Work()
        {
            // Each call first drops any earlier attachment, so cancelling the dialog leaves no
            // attachment rather than the old one.
            attachmentPath = "";
            lblAttachedFile.Text = string.Empty;

            using OpenFileDialog open = new OpenFileDialog
            {
                Title = "Select an attachment",
            };
            if (open.ShowDialog(this) == DialogResult.OK)
            {
                attachmentPath = open.FileName;
                lblAttachedFile.Text = Path.GetFileName(open.FileName);
                toolTips.SetToolTip(lblAttachedFile, lblAttachedFile.Text);
                attachmentIncluded = true;
                // Repaints the label at once instead of waiting for the next paint cycle.
                lblAttachedFile.Update();
            }

            // The path is still "" only when the dialog was cancelled, so the flag is cleared to
            // match.
            if (attachmentPath == "")
            {
                attachmentIncluded = false;
            }
        }
        private void lblAttachedFile_Click(object sender, EventArgs e)
        {
            Attach_Work();
            btnSubmit.Focus();
        }
        private void Cancel_Work()
        {
            Clear_Form();
            Display_Msg("Form has been cleared.");
            tbDescription.Focus();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Work();
        }
        private void Submit_Work()
        {
            // Both buttons stay disabled while the report is handled and are re-enabled on the
            // early-return path as well as after sending.
            btnSubmit.Enabled = false;
            btnCancel.Enabled = false;

            // A description made only of whitespace counts as empty and produces a red status
            // message.
            if (string.IsNullOrWhiteSpace(tbDescription.Text))
            {
                Display_Msg("Fill in Description before submitting.", "Red");
                tbDescription.Focus();
                btnSubmit.Enabled = true;
                btnCancel.Enabled = true;
                return;
            }

            // Send_Email runs on the UI thread, so the empty status stays until it returns. After
            // that the form is cleared and the success message is shown.
            Display_Msg("");
            Send_Email();
            Clear_Form();
            tbDescription.Focus();
            Display_Msg("Report was submitted to Support successfully.");
            btnSubmit.Enabled = true;
            btnCancel.Enabled = true;
        }
        private void Send_Email()
        {
            string subject;

            if (rbBug.Checked)
            {
                subject = "Bug Report";
            }
            else
            {
                subject = "Feature Request";
            }

            // For example, the body reads "Customer Email: a@b\nCustomer Name: Jo\n\nProduct:
            // P\nBuild: 1.0\n\n" followed by the description text.
            string msgBody = "Customer Email: " + lblEmailAddress.Text + "\n";
            msgBody += "Customer Name: " + lblFullName.Text + "\n\n";
            msgBody += "Product: " + lblProductName.Text + "\n";
            msgBody += "Build: " + lblBuildNo.Text + "\n\n";
            msgBody += tbDescription.Text;

            if (attachmentIncluded)
            {
                // The only difference between the two calls is the last argument: the chosen path,
                // or null when no file is attached.
                Utilities.Send_Mail(subject, false, msgBody, attachmentPath);
            }
            else
            {
                Utilities.Send_Mail(subject, false, msgBody, null);
            }
        }
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            Submit_Work();
        }
        private void Display_Msg(string msg, string colour = null)
        {
            // Only the exact string "Red" gives a red background. Null or any other value gives a
            // transparent one, and the text is always white.
            if (colour == "Red")
            {
                lblStatus.BackColor = System.Drawing.Color.Red;
            }
            else
            {
                lblStatus.BackColor = System.Drawing.Color.Transparent;
            }
            lblStatus.ForeColor = System.Drawing.Color.White;
            lblStatus.Text = msg;
        }
        private void Clear_Form()
        {
            // Resets only the description and the attachment state. The name, email, product,
            // build and radio selection keep their values.
            tbDescription.Text = string.Empty;
            lblAttachedFile.Text = string.Empty;
            attachmentPath = "";
            attachmentIncluded = false;
        }
    }
}
