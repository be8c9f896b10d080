/*
 * Replaces a CheckBox's content with a small label followed by an information icon, plus an
 * optional tooltip on the icon. The icon is visible only while the pointer is over the check box.
 * Do creates one private instance per check box; the instance holds the icon, handles the pointer
 * enter and exit events, and is stored in the check box's Tag.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    internal sealed class StiCheckBoxInfoCreator
    {
        #region Fields
        private global::Avalonia.Controls.Image imageInfo = null;
        #endregion

        #region Constructors
        private StiCheckBoxInfoCreator()
        {
        }
        #endregion

        #region Methods
        public static void Do(CheckBox button, string text, string header, string body)
        {
            var c = new StiCheckBoxInfoCreator();

            button.PointerEntered += c.Button_PointerEnter;
            button.PointerExited += c.Button_PointerExited;

            // Every '&' becomes '_' and every ':' is removed, so "&Save:" shows as "_Save".
            var cheсkBoxtContent = new TextBlock
            {
                Text = text.Replace("&", "_").Replace(":", ""),
                FontSize = 11,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new global::Avalonia.Thickness(0, 0, 8, 0)
            };

            c.imageInfo = StiReportViewerImages.SystemParts.Information().ToImage();
            // The icon is faded with Opacity instead of being removed, so it keeps its place in
            // the row and can still receive the pointer for its tooltip.
            c.imageInfo.Opacity = 0;
            c.imageInfo.IsHitTestVisible = true;

            var panel = new StackPanel
            {
                Background = Brushes.Transparent,
                Orientation = Orientation.Horizontal
            };
            panel.Children.Add(cheсkBoxtContent);
            panel.Children.Add(c.imageInfo);

            button.Content = panel;
            button.Tag = c;

            // The tooltip is skipped only when both header and body are null. If just one is
            // given, a tooltip is still created, with a width of 300.
            if (header == null && body == null) return;

            ToolTip.SetTip(c.imageInfo, StiToolTipContentCreator.Get(header, body, 300));
        }

        /// <summary>
        /// Shows the icon when the pointer enters anywhere on the check box; the exit handler below
        /// hides it again.
        /// </summary>
        private void Button_PointerEnter(object sender, PointerEventArgs e)
        {
            if (imageInfo != null)
                imageInfo.Opacity = 1;
        }

        private void Button_PointerExited(object sender, PointerEventArgs e)
        {
            if (imageInfo != null)
                imageInfo.Opacity = 0;
        }
        #endregion
    }
}
