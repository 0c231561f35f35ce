namespace MovieRenamer
{
    /// <summary>
    /// Fits a shown child form (Settings, Cleanup rules, About, Report issue) to its screen.
    /// </summary>
    public static class ChildFormSizing
    {
        private static readonly ILog LogThis = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public enum ChildFormType
        {
            Settings,
            CleanupRules,
            About,
            ReportIssue
        }

        /// <summary>
        /// Shrinks the form to the working area first, then clamps its position. A 1400-pixel form
        /// on a 1280-pixel area becomes 1280 wide at the area's left edge.
        /// </summary>
        public static void SizeChildForm(Form form, ChildFormType type)
        {
            Rectangle area = Screen.FromControl(form).WorkingArea;
            form.Size = new Size(Math.Min(form.Width, area.Width), Math.Min(form.Height, area.Height));
            form.Location = new Point(
                Math.Max(area.Left, Math.Min(form.Left, area.Right - form.Width)),
                Math.Max(area.Top, Math.Min(form.Top, area.Bottom - form.Height)));
            LogThis.Debug($"{type} form fitted to screen: {form.Bounds}.");
        }
    }
}
