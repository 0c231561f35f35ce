namespace MovieRenamer.Tray.Helpers
{
    /// <summary>
    /// Draws the tray menu in the window's colours: SteelBlue items, SlateGray when selected.
    /// </summary>
    public class MovieRenamerMenuRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Fills the strip behind the items so no system colour shows between them.
        /// </summary>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using var brush = new SolidBrush(Color.SteelBlue);
            e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }

        /// <summary>
        /// The image column on the left is filled too, or it would keep the default gradient.
        /// </summary>
        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            using var brush = new SolidBrush(Color.SteelBlue);
            e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            using var pen = new Pen(Color.SlateGray);
            // Width - 1 and Height - 1 because DrawRectangle covers one pixel more than the size
            // it is given.
            e.Graphics.DrawRectangle(pen, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            using var brush = new SolidBrush(e.Item.Selected ? Color.SlateGray : Color.SteelBlue);
            // Item graphics start at the item's own corner, so Point.Empty covers the whole item.
            e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            var y = e.Item.Height / 2;
            using var brush = new SolidBrush(Color.SteelBlue);
            e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
            // A white line across the middle, 4 pixels in from each side: a 6-pixel-high separator
            // draws it at y = 3.
            e.Graphics.DrawLine(Pens.White, 4, y, e.Item.Width - 4, y);
        }
    }
}
