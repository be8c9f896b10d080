namespace ObtaFen
{
    /// <summary>
    /// The colour and brush conversions that the designer's files call as extensions without importing
    /// Stimulsoft.Controls.Wpf (the brush control, the shape, image and bar code editors, the page thumbnails); they hand
    /// on to the Controls.Wpf extensions. In this namespace they come before a file's imports, so a
    /// file that imports both Report.Wpf and Controls.Wpf finds one match.
    /// </summary>
    public static class StiWpfDrawingExt
    {
        public static System.Windows.Media.Color ToWpfColor(this System.Drawing.Color color)
        {
            return Stimulsoft.Controls.Wpf.Extensions.ToWpfColor(color);
        }

        public static System.Drawing.Color ToNetColor(this System.Windows.Media.Color color)
        {
            return Stimulsoft.Controls.Wpf.Extensions.ToNetColor(color);
        }

        public static System.Windows.Media.Brush ToWpfBrush(this Stimulsoft.Base.Drawing.StiBrush brush, bool nullIfTransparent = false)
        {
            return Stimulsoft.Controls.Wpf.Helpers.StiBrushHelper.ToWpfBrush(brush, nullIfTransparent);
        }
    }
}
