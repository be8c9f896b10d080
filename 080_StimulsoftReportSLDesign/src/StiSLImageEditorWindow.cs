using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's image window, opened at the asked tab: the image (loaded from a file through the open
    /// file dialog, or removed), the data column, the image data expression and the image URL expression. OK writes
    /// them into the image component; the caller reads DialogResult and image when it closes.
    /// </summary>
    public class StiSLImageEditorWindow : StiWindow
    {
        #region enum StartTab
        public enum StartTab
        {
            Image,
            DataColumn,
            ImageData,
            ImageURL
        }
        #endregion

        #region Fields
        public StiImage image;
        private System.Drawing.Image newImage;
        private readonly TextBlock tbImage = new TextBlock { Margin = new Thickness(4) };
        private readonly TextBox tbDataColumn = new TextBox { Margin = new Thickness(4) };
        private readonly TextBox tbImageData = new TextBox { Margin = new Thickness(4) };
        private readonly TextBox tbImageURL = new TextBox { Margin = new Thickness(4) };
        #endregion

        #region Methods
        private void ShowImageState()
        {
            tbImage.Text = newImage == null
                ? "[" + StiLocalization.Get("Report", "NotAssigned") + "]"
                : "(" + StiLocalization.Get("Components", "StiImage") + ")";
        }

        private UIElement CreateImageTab()
        {
            var open = new Button { Content = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", ""), Margin = new Thickness(4) };
            open.Click += (sender, e) =>
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.emf;*.wmf|*.*|*.*" };
                if (dialog.ShowDialog() != true) return;
                newImage = System.Drawing.Image.FromFile(dialog.FileName);
                ShowImageState();
            };
            var remove = new Button { Content = StiLocalization.Get("Buttons", "Delete").Replace("&", ""), Margin = new Thickness(4) };
            remove.Click += (sender, e) =>
            {
                newImage = null;
                ShowImageState();
            };

            var panel = new StackPanel();
            panel.Children.Add(tbImage);
            panel.Children.Add(open);
            panel.Children.Add(remove);
            return panel;
        }

        private void AddButton(StackPanel panel, string text, bool result)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += (sender, e) =>
            {
                if (result && image != null)
                {
                    image.Image = newImage;
                    image.DataColumn = tbDataColumn.Text;
                    image.ImageData.Value = tbImageData.Text;
                    image.ImageURL.Value = tbImageURL.Text;
                }
                DialogResult = result;
            };
            panel.Children.Add(button);
        }
        #endregion

        public StiSLImageEditorWindow(StiImage image, StartTab startTab)
        {
            this.image = image;
            Title = StiLocalization.Get("FormTitles", "ImageEditorForm");
            Width = 400;
            Height = 300;

            newImage = image?.Image;
            tbDataColumn.Text = image?.DataColumn ?? string.Empty;
            tbImageData.Text = image?.ImageData?.Value ?? string.Empty;
            tbImageURL.Text = image?.ImageURL?.Value ?? string.Empty;
            ShowImageState();

            var tabControl = new TabControl();
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "Image"), Content = CreateImageTab() });
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "DataColumn"), Content = tbDataColumn });
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "ImageData"), Content = tbImageData });
            tabControl.Items.Add(new TabItem { Header = StiLocalization.Get("PropertyMain", "ImageURL"), Content = tbImageURL });
            tabControl.SelectedIndex = (int)startTab;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), true);
            AddButton(buttons, StiLocalization.Get("Buttons", "Cancel"), false);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(tabControl);
            Content = root;
        }
    }
}
