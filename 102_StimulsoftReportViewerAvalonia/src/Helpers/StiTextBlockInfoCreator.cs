using Avalonia.Controls;
using Avalonia.Input;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// Gives a setup window's label its text and the info icon after it, which shows (with the help
    /// text as its tool tip) only while the pointer is over the label's panel.
    /// </summary>
    internal sealed class StiTextBlockInfoCreator
    {
        #region Fields
        private Image imageInfo;
        #endregion

        #region Methods
        public static void Do(Panel panel, TextBlock label, Image imageInfo, string text, string header, string body)
        {
            label.Text = text.Replace("&", "").Replace(":", "");

            if (imageInfo == null)
                return;

            var creator = new StiTextBlockInfoCreator { imageInfo = imageInfo };

            imageInfo.Source = StiReportViewerImages.SystemParts.Information().Bitmap;
            // The icon keeps its place while hidden, so showing it never moves the label.
            imageInfo.Opacity = 0;

            if (panel != null)
            {
                panel.Background ??= global::Avalonia.Media.Brushes.Transparent;
                panel.PointerEntered += creator.Panel_PointerEntered;
                panel.PointerExited += creator.Panel_PointerExited;
                panel.Tag ??= creator;
            }

            if (header == null && body == null)
                return;

            ToolTip.SetTip(imageInfo, StiToolTipContentCreator.Get(header, body, 300));
        }

        private void Panel_PointerEntered(object sender, PointerEventArgs e)
        {
            imageInfo.Opacity = 1;
        }

        private void Panel_PointerExited(object sender, PointerEventArgs e)
        {
            imageInfo.Opacity = 0;
        }
        #endregion
    }
}
