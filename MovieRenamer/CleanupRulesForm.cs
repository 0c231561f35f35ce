/*
 * Lets the user maintain the list of target strings held by a CleanupRulesManager. Load_Rules
 * copies the manager's rules into lstRules. Add, Edit and Delete then change only the list box
 * items, so the manager is not touched until Save copies the list back, saves and closes the form
 * with DialogResult.OK. Selecting a list item fills tbRule, which Add and Edit read, and
 * UpdateButtons enables Edit and Delete only while an item is selected. Display_Msg reports each
 * outcome on the status strip.
 */
using log4net;
using MovieRenamer.Core.Configuration;
using MovieRenamer.Properties;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MovieRenamer
{
    public partial class CleanupRulesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// One logger for the form, named after the declaring type.
        /// </summary>
        private static readonly ILog LogThis = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);
        /// <summary>
        /// Created once per form with the application data path; it is the only store that
        /// Load_Rules reads from and btnSave_Click writes to.
        /// </summary>
        private readonly CleanupRulesManager _cleanupRulesManager = new CleanupRulesManager(Utilities.appDataPath);
        public CleanupRulesForm()
        {
            InitializeComponent();
        }

        // After the first frame is drawn, adjust the size of the form if it had to be resized to fit or in case the DPI has changed
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The debug line reports the scale as DpiX divided by 96, so a 144 DPI screen logs
            // Scale=1.50.
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.CleanupRules);
            using Graphics graphics = CreateGraphics();
            LogThis.Debug($"FORM AFTER SIZING: {GetType().Name}, " +
                  $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                  $"DPI={graphics.DpiX}, Scale={graphics.DpiX / 96.0:F2}");
        }

        private void CleanupRulesForm_Load(object sender, EventArgs e)
        {
            // A failure here is only logged, and loading carries on so the rules still appear.
            try
            {   // Colour the title bar (needs Win11)
                if (Utilities.win11)
                {
                    int attr = 0x00B48246;
                    DwmSetWindowAttribute(this.Handle, 35, ref attr, Marshal.SizeOf(attr));
                }
            }
            catch (Exception ex)
            {
                LogThis.Error($"Error setting window color: {ex.Message}");
            }
            // Runs before the status is set to Ready, so a load that throws never shows that
            // message.
            Load_Rules();
            using Graphics graphics = CreateGraphics();
            LogThis.Debug($"FORM: {GetType().Name}, " +
                  $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                  $"DPI={graphics.DpiX}, Scale={graphics.DpiX / 96.0:F2}");
            Display_Msg("Ready");
        }

        private void Load_Rules()
        {
            _cleanupRulesManager.Load();

            lstRules.Items.Clear();
            // The list is rebuilt from whatever the manager holds after Load, which drops any
            // unsaved edits when Reload calls this.
            foreach (string rule in _cleanupRulesManager.Rules.Rules)
            {
                lstRules.Items.Add(rule);
            }

            UpdateButtons();
        }

        private void button_MouseHover(object sender, EventArgs e)
        {
            var btn = (PictureBox)sender;
            btn.BorderStyle = BorderStyle.Fixed3D;
        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            var btn = (PictureBox)sender;
            btn.BorderStyle = BorderStyle.None;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Clearing first and then copying in list order makes the saved rules match the list's
            // contents and order exactly; an empty list saves an empty rule set.
            _cleanupRulesManager.Rules.Rules.Clear();
            foreach (string rule in lstRules.Items)
            {
                _cleanupRulesManager.Rules.Rules.Add(rule);
            }

            _cleanupRulesManager.Save();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            Load_Rules();
            Display_Msg("Rules reloaded.");
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Trimming makes " sample " and "sample" the same rule, and input made only of spaces
            // counts as blank.
            string rule = tbRule.Text.Trim();
            if (string.IsNullOrEmpty(rule))
            {
                Display_Msg("Enter a rule first.", "Red");
                return;
            }

            // The duplicate check ignores case, so "SAMPLE" is rejected when "sample" is already
            // listed.
            if (lstRules.Items.Cast<string>().Any(r => r.Equals(rule, StringComparison.OrdinalIgnoreCase)))
            {
                Display_Msg("Rule already exists.", "Red");
                return;
            }

            lstRules.Items.Add(rule);
            tbRule.Clear();
            tbRule.Focus();
            Display_Msg("Rule added.");
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lstRules.SelectedIndex < 0)
            {
                Display_Msg("Select a rule first.", "Red");
                return;
            }

            string rule = tbRule.Text.Trim();
            if (string.IsNullOrEmpty(rule))
            {
                Display_Msg("Rule cannot be blank.", "Red");
                return;
            }

            // The item being edited is left out of the check, so changing only its case, such as
            // "xvid" to "XVID", is allowed; a match on any other item blocks the edit.
            if (lstRules.Items.Cast<string>().Where((r, i) => i != lstRules.SelectedIndex).Any(r => r.Equals(rule, StringComparison.OrdinalIgnoreCase)))
            {
                Display_Msg("Rule already exists.", "Red");
                return;
            }

            lstRules.Items[lstRules.SelectedIndex] = rule;
            Display_Msg("Rule updated.");
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstRules.SelectedIndex < 0)
            {
                Display_Msg("Select a rule to delete.");
                return;
            }

            // The text is read before removal so the message can still name the deleted rule.
            string deleted = lstRules.SelectedItem.ToString();
            lstRules.Items.RemoveAt(lstRules.SelectedIndex);
            tbRule.Clear();
            Display_Msg($"Deleted '{deleted}'.");
        }

        private void lstRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstRules.SelectedIndex >= 0)
            {
                // When the selection is cleared (index -1), tbRule keeps its last text.
                tbRule.Text = lstRules.SelectedItem.ToString();
            }
            UpdateButtons();
        }

        private void lstRules_DoubleClick(object sender, EventArgs e)
        {
            if (lstRules.SelectedIndex >= 0)
            {
                tbRule.Focus();
                tbRule.SelectAll();
            }
        }

        private void UpdateButtons()
        {
            // Called on load and on every selection change, so Edit and Delete follow the current
            // selection.
            bool itemSelected = lstRules.SelectedIndex >= 0;
            btnEdit.Enabled = itemSelected;
            btnDelete.Enabled = itemSelected;
        }

        private void Display_Msg(string msg, string colour = null)
        {
            // Only the exact string "Red" gives a red background; null or any other value leaves
            // it transparent.
            lblStatus.BackColor = colour == "Red" ? System.Drawing.Color.Red : System.Drawing.Color.Transparent;
            lblStatus.ForeColor = System.Drawing.Color.White;
            lblStatus.Text = msg;
        }
    }
}
