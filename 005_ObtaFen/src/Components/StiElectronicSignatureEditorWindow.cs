using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Report.Components;
using ObtaFen.Designer;
using ObtaFen.Helpers;

namespace ObtaFen.Components
{
    /// <summary>
    /// The in-place editor of an electronic signature: its mode (typed or drawn), the typed full name, initials and
    /// style, and the drawn strokes, text and loaded image. The controls hold the edits; OK saves an undo point,
    /// writes them into the signature and redraws the designer.
    /// </summary>
    public sealed class StiElectronicSignatureEditorWindow : StiWpfInplaceToolWindow
    {
        #region Fields
        private readonly StiDesignerControl designerControl;
        private readonly StiElectronicSignature signature;

        private readonly TabControl tabControl = new TabControl();
        private readonly TabItem pageType = new TabItem();
        private readonly TabItem pageDraw = new TabItem();
        private readonly TextBox textBoxFullName = new TextBox();
        private readonly TextBox textBoxInitials = new TextBox();
        private readonly ComboBox comboBoxStyle = new ComboBox();
        private readonly InkCanvas inkCanvasDraw = new InkCanvas { Width = 370, Height = 110, Background = Brushes.White };
        private readonly TextBox textBoxDrawText = new TextBox();
        private readonly Button buttonInsertImage = new Button();
        private readonly Button buttonClear = new Button();
        private readonly Button buttonOK = new Button { IsDefault = true };
        private readonly Button buttonCancel = new Button { IsCancel = true };

        /// <summary>The loaded image of the drawn signature, written to Image.Image on OK.</summary>
        private byte[] imageBytes;

        /// <summary>True once the drawn part was cleared: on OK the old drawing is dropped unless new strokes stand.</summary>
        private bool drawCleared;
        #endregion

        #region Properties
        /// <summary>The window fits its content and keeps no saved size.</summary>
        public override bool AllowResize => false;
        #endregion

        #region Methods
        public override void Localize()
        {
            Title = StiLocalization.Get("Components", "StiElectronicSignature");
            pageType.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeType");
            pageDraw.Header = StiLocalization.Get("PropertyEnum", "StiSignatureTypeDraw");
            buttonInsertImage.Content = StiLocalization.Get("Signature", "InsertImage");
            buttonClear.Content = StiLocalization.Get("Gui", "monthcalendar_clearbutton");
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private static UIElement Row(string label, Control control)
        {
            var panel = new DockPanel { Margin = new Thickness(0, 4, 0, 0) };
            var text = new TextBlock { Text = label, Width = 90, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(text, Dock.Left);
            panel.Children.Add(text);
            panel.Children.Add(control);
            return panel;
        }

        private void BuildLayout()
        {
            var typePanel = new StackPanel { Margin = new Thickness(6) };
            typePanel.Children.Add(Row(StiLocalization.Get("PropertyMain", "FullName"), textBoxFullName));
            typePanel.Children.Add(Row(StiLocalization.Get("PropertyMain", "Initials"), textBoxInitials));
            typePanel.Children.Add(Row(StiLocalization.Get("ChartRibbon", "Style"), comboBoxStyle));
            pageType.Content = typePanel;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 4, 0, 0) };
            buttonInsertImage.Margin = new Thickness(0, 0, 4, 0);
            buttons.Children.Add(buttonInsertImage);
            buttons.Children.Add(buttonClear);

            var drawPanel = new StackPanel { Margin = new Thickness(6) };
            drawPanel.Children.Add(new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = inkCanvasDraw });
            drawPanel.Children.Add(Row(StiLocalization.Get("PropertyMain", "Text"), textBoxDrawText));
            drawPanel.Children.Add(buttons);
            pageDraw.Content = drawPanel;

            tabControl.Items.Add(pageType);
            tabControl.Items.Add(pageDraw);

            buttonOK.Width = buttonCancel.Width = 80;
            buttonOK.Margin = new Thickness(0, 0, 4, 0);
            var okPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            okPanel.Children.Add(buttonOK);
            okPanel.Children.Add(buttonCancel);
            DockPanel.SetDock(okPanel, Dock.Bottom);

            var root = new DockPanel { Margin = new Thickness(8) };
            root.Children.Add(okPanel);
            root.Children.Add(tabControl);
            Content = root;
        }

        private void Build()
        {
            tabControl.SelectedIndex = signature.Mode == StiSignatureMode.Draw ? 1 : 0;

            textBoxFullName.Text = signature.Type.FullName;
            textBoxInitials.Text = signature.Type.Initials;
            comboBoxStyle.ItemsSource = Enum.GetValues(typeof(StiSignatureStyle));
            comboBoxStyle.SelectedItem = signature.Type.Style;

            textBoxDrawText.Text = signature.Text.Text;
            imageBytes = signature.Image.Image;
            SetDrawBackground(signature.Draw.Image);
        }

        /// <summary>Shows the stored drawing under the canvas; new strokes are drawn over it.</summary>
        private void SetDrawBackground(byte[] bytes)
        {
            inkCanvasDraw.Background = Brushes.White;
            if (bytes == null) return;
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = new MemoryStream(bytes);
                bitmap.EndInit();
                inkCanvasDraw.Background = new ImageBrush(bitmap);
            }
            catch
            {
                // An image that does not decode is left out of the canvas and kept in the signature.
            }
        }

        /// <summary>Renders the canvas (the stored drawing and the new strokes) to PNG bytes.</summary>
        private byte[] GetDrawImageBytes()
        {
            var width = (int)inkCanvasDraw.Width;
            var height = (int)inkCanvasDraw.Height;
            inkCanvasDraw.Measure(new Size(width, height));
            inkCanvasDraw.Arrange(new Rect(0, 0, width, height));

            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(inkCanvasDraw);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        private void Apply()
        {
            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiElectronicSignature"), true);

            signature.Mode = tabControl.SelectedIndex == 1 ? StiSignatureMode.Draw : StiSignatureMode.Type;

            signature.Type.FullName = textBoxFullName.Text;
            signature.Type.Initials = textBoxInitials.Text;
            if (comboBoxStyle.SelectedItem is StiSignatureStyle style)
                signature.Type.Style = style;

            signature.Text.Text = textBoxDrawText.Text;
            signature.Image.Image = imageBytes;
            if (inkCanvasDraw.Strokes.Count > 0)
                signature.Draw.Image = GetDrawImageBytes();
            else if (drawCleared)
                signature.Draw.Image = null;

            designerControl.Refresh();
            designerControl.SimpleRedraw();
        }
        #endregion

        #region Handlers
        private void ButtonInsertImage_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif|*.*|*.*" };
            if (dialog.ShowDialog(this) == true)
                imageBytes = File.ReadAllBytes(dialog.FileName);
        }

        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            inkCanvasDraw.Strokes.Clear();
            SetDrawBackground(null);
            textBoxDrawText.Text = string.Empty;
            imageBytes = null;
            drawCleared = true;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Apply();
            Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }
        #endregion

        public StiElectronicSignatureEditorWindow(StiDesignerControl designerControl, StiElectronicSignature signature)
        {
            this.designerControl = designerControl;
            this.signature = signature;

            Icon = StiDesignerIconHelper.Get();
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;

            BuildLayout();
            Localize();
            Build();

            buttonInsertImage.Click += ButtonInsertImage_Click;
            buttonClear.Click += ButtonClear_Click;
            buttonOK.Click += ButtonOK_Click;
            buttonCancel.Click += ButtonCancel_Click;
        }
    }
}
