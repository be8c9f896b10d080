using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Components
{
    /// <summary>
    /// The editor of an icon kept as the bytes of an image file (the report's and a page's icon): a preview, a button
    /// that loads the icon from a file and one that removes it; OK keeps the result in Image.
    /// </summary>
    public class StiIconEditorWindow : Window
    {
        #region Fields
        private readonly Image preview;
        #endregion

        #region Properties
        /// <summary>The icon as the bytes of its image file, or null when it is removed.</summary>
        public byte[] Image { get; private set; }
        #endregion

        #region Methods
        private void ShowPreview()
        {
            this.preview.Source = null;
            if (this.Image == null) return;

            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = new MemoryStream(this.Image);
                bitmap.EndInit();
                this.preview.Source = bitmap;
            }
            catch (NotSupportedException)
            {
                // A file kind WPF does not decode (for example an icon in a vector format) is kept without a preview.
            }
        }

        private static Button CreateButton(string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text, MinWidth = 80, Margin = new Thickness(4, 0, 0, 0) };
            button.Click += click;
            return button;
        }
        #endregion

        public StiIconEditorWindow(StiDesignerControl designerControl, byte[] image)
        {
            this.Image = image;
            this.Title = StiLocalization.Get("PropertyMain", "Icon");
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowInTaskbar = false;

            this.preview = new Image { Width = 64, Height = 64, Margin = new Thickness(8) };

            var fileButtons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            fileButtons.Children.Add(CreateButton(StiLocalization.Get("Buttons", "Open"), (s, e) =>
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Images|*.png;*.ico;*.jpg;*.jpeg;*.bmp;*.gif;*.svg|*.*|*.*" };
                if (dialog.ShowDialog(this) != true) return;

                this.Image = File.ReadAllBytes(dialog.FileName);
                this.ShowPreview();
            }));
            fileButtons.Children.Add(CreateButton(StiLocalization.Get("Buttons", "Remove"), (s, e) =>
            {
                this.Image = null;
                this.ShowPreview();
            }));

            var dialogButtons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4, 8, 4, 4) };
            var buttonOk = CreateButton(StiLocalization.Get("Buttons", "Ok"), (s, e) => this.DialogResult = true);
            buttonOk.IsDefault = true;
            var buttonCancel = CreateButton(StiLocalization.Get("Buttons", "Cancel"), (s, e) => this.DialogResult = false);
            buttonCancel.IsCancel = true;
            dialogButtons.Children.Add(buttonOk);
            dialogButtons.Children.Add(buttonCancel);

            var content = new StackPanel { Margin = new Thickness(8) };
            content.Children.Add(this.preview);
            content.Children.Add(fileButtons);
            content.Children.Add(dialogButtons);
            this.Content = content;

            this.ShowPreview();
        }
    }
}
