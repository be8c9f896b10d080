using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// Puts the text of a radio button and an info icon after it, shown (with the help text as its
    /// tool tip) only while the pointer is over the button; as StiCheckBoxInfoCreator does for check
    /// boxes.
    /// </summary>
    internal sealed class StiRadioButtonInfoCreator
    {
        #region Fields
        private Image imageInfo;
        #endregion

        #region Methods
        public static void Do(RadioButton button, string text, string header, string body)
        {
            var creator = new StiRadioButtonInfoCreator();

            button.PointerEntered += creator.Button_PointerEntered;
            button.PointerExited += creator.Button_PointerExited;

            var content = new TextBlock
            {
                Text = text.Replace("&", "_").Replace(":", ""),
                FontSize = 11,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new global::Avalonia.Thickness(0, 0, 8, 0)
            };

            creator.imageInfo = StiReportViewerImages.SystemParts.Information().ToImage();
            creator.imageInfo.Opacity = 0;

            var panel = new StackPanel
            {
                Background = Brushes.Transparent,
                Orientation = Orientation.Horizontal
            };
            panel.Children.Add(content);
            panel.Children.Add(creator.imageInfo);

            button.Content = panel;
            button.Tag = creator;

            if (header == null && body == null)
                return;

            ToolTip.SetTip(creator.imageInfo, StiToolTipContentCreator.Get(header, body, 300));
        }

        private void Button_PointerEntered(object sender, PointerEventArgs e)
        {
            imageInfo.Opacity = 1;
        }

        private void Button_PointerExited(object sender, PointerEventArgs e)
        {
            imageInfo.Opacity = 0;
        }
        #endregion
    }
}
