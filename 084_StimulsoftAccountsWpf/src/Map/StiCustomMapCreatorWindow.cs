/*
 * Builds or edits a custom map package that holds a name, JSON map data and six PNG icons at fixed
 * pixel sizes, and outputs it as indented JSON. All edits go into the single mapInfo object, and
 * the widgets are only a view of it. When the constructor gets file data, the window runs as a
 * tool dialog: OK puts the JSON in ResultJson and closes with a true result. Without file data, OK
 * asks for a .map path and writes the JSON there. Map data comes from a chosen .json file or from
 * the generator window, which edits data already loaded.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Maps;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf.Map
{
    /// <summary>
    /// Interaction logic for StiCustomMapCreatorWindow.xaml
    /// </summary>
    public partial class StiCustomMapCreatorWindow : Controls.StiWindow, IStiCustomMapCreatorWindow
    {
        #region Fields
        /// <summary>
        /// The single model that every handler writes into; OK serializes it. The constructor
        /// replaces it with a fresh instance if the incoming data fails to load.
        /// </summary>
        private StiCustomMapInfo mapInfo = new StiCustomMapInfo();
        /// <summary>
        /// Set once in the constructor when file data is supplied. It picks the OK label in
        /// Localize and decides whether OK returns JSON or writes a file.
        /// </summary>
        private bool isToolWindow;

        /// <summary>
        /// Filled only in tool-window mode, just before DialogResult is set, so callers should read
        /// it only after ShowDialog returns true.
        /// </summary>
        public string ResultJson { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Makes a native window handle the owner so the modal dialog stays above a non-WPF parent,
        /// then shows it modally.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            helper.Owner = intPtr;
            return ShowDialog();
        }
        #endregion

        #region IStiReportEditorControl
        /// <summary>
        /// A non-null fileData switches on tool-window mode and is read as a serialized map
        /// package; null opens an empty standalone editor.
        /// </summary>
        public StiCustomMapCreatorWindow(string fileData = null)
        {
            InitializeComponent();

            // Restores the saved window state before content is set; This_Closed stores the state
            // again.
            StiWindowHelper.LoadStateWindow(this);

            if (fileData != null)
            {
                isToolWindow = true;
                ShowInTaskbar = false;

                try
                {
                    // Fills the existing mapInfo in place, so any property missing from fileData
                    // keeps its default.
                    JsonConvert.PopulateObject(fileData, mapInfo, StiJsonHelper.DefaultSerializerSettings);

                    textBoxName.Text = mapInfo.Name;
                    if (mapInfo.JsonData != null)
                    { 
                        // Stored data has no source file to show, so the box gets a localized
                        // placeholder instead of a path.
                        textBoxData.Text = StiLocalization.Get("PropertyMain", "Resource");
                        // Editing is offered only once JSON data exists, because the generator
                        // window starts from that data.
                        buttonEdit.IsEnabled = true;
                    }

                    InitIcon(mapInfo.Icon16_100, label16_100, image16_100);
                    InitIcon(mapInfo.Icon16_150, label16_150, image16_150);
                    InitIcon(mapInfo.Icon16_200, label16_200, image16_200);
                    InitIcon(mapInfo.Icon32_100, label32_100, image32_100);
                    InitIcon(mapInfo.Icon32_150, label32_150, image32_150);
                    InitIcon(mapInfo.Icon32_200, label32_200, image32_200);
                }
                catch
                {
                    // Any failure to parse or show icons resets the data label, the edit button
                    // and every icon slot, and replaces mapInfo so no half-loaded value reaches
                    // OK.
                    Clear();
                    mapInfo = new StiCustomMapInfo();
                }
            }

            // The x1 scale uses the normal image and any other scale uses the double-size one.
            // Both are drawn in the fixed 16×16 box below, so the button looks the same size on
            // every scale.
            var content = StiScale.Id == SystemScaleID.x1 ? "/Stimulsoft.Accounts.Wpf;component/Images/Maps/Edit.png": "/Stimulsoft.Accounts.Wpf;component/Images/Maps/Edit_x2.png";
            buttonEdit.Content = new System.Windows.Controls.Image()
            {
                Width = 16, 
                Height = 16,
                IsHitTestVisible = false,
                Stretch = Stretch.Uniform,
                Source = new BitmapImage(new Uri(content, UriKind.RelativeOrAbsolute))
            };

            Localize();
        }

        private void Localize()
        {
            labelName.Text = StiLocalization.Get("PropertyMain", "Name");
            labelData.Text = StiLocalization.Get("PropertyMain", "Data");
            labelIcon16.Text = StiLocalization.Get("PropertyMain", "Icon") + " 16x16";
            labelIcon32.Text = StiLocalization.Get("PropertyMain", "Icon") + " 32x32";

            // WPF marks access keys with an underscore, so the ampersand in the localized text is
            // swapped for it. The Save text used outside tool mode is shown as it is.
            buttonOk.Content = isToolWindow ? StiLocalization.Get("Buttons", "Ok").Replace("&", "_") : StiLocalization.Get("Buttons", "Save");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Decodes the bytes at EndInit, so PixelWidth and PixelHeight can be read right away.
        /// Bytes that are not a valid image throw here, and callers catch that.
        /// </summary>
        private BitmapImage LoadIcon(byte[] buffer)
        {
            var imageSource = new BitmapImage();

            imageSource.BeginInit();
            imageSource.StreamSource = new MemoryStream(buffer);
            imageSource.EndInit();

            return imageSource;
        }

        /// <summary>
        /// A null buffer leaves the slot as it is, with its placeholder label still showing.
        /// </summary>
        private void InitIcon(byte[] buffer, System.Windows.Controls.TextBlock label, System.Windows.Controls.Image image)
        {
            if (buffer != null)
            {
                var bitmapImage = LoadIcon(buffer);

                // The label and the image share one slot. Each image slot works like this: a
                // loaded image hides the label, and Clear shows it again.
                label.Visibility = Visibility.Collapsed;
                image.Source = bitmapImage;
            }
        }

        /// <summary>
        /// Resets only the widgets. mapInfo and the name box are not touched, so the caller must
        /// replace the model itself.
        /// </summary>
        private void Clear()
        {
            buttonEdit.IsEnabled = false;
            textBoxData.Text = string.Empty;

            label16_100.Visibility = Visibility.Visible;
            image16_100.Source = null;
            label16_150.Visibility = Visibility.Visible;
            image16_150.Source = null;
            label16_200.Visibility = Visibility.Visible;
            image16_200.Source = null;
            label32_100.Visibility = Visibility.Visible;
            image32_100.Source = null;
            label32_150.Visibility = Visibility.Visible;
            image32_150.Source = null;
            label32_200.Visibility = Visibility.Visible;
            image32_200.Source = null;
        }
        #endregion
        
        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes on first run, so the name box gets focus only when the window first
            // loads and not on later Loaded events.
            this.Loaded -= this.This_Loaded;
            textBoxName.Focus();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed click as handled so it does not bubble up to parent elements; every
            // handler here does the same.
            e.Handled = true;
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Both checks return without a message and only move focus to the field that is
            // missing, so nothing is saved until a name and map data exist.
            if (string.IsNullOrEmpty(this.textBoxName.Text))
            {
                this.textBoxName.Focus();
                return;
            }
            if (mapInfo.JsonData == null)
            {
                textBoxData.Focus();
                return;
            }

            // The name is copied from the text box only here. Edits to the box before OK never
            // reach mapInfo.
            mapInfo.Name = textBoxName.Text;

            if (isToolWindow)
            {
                ResultJson = JsonConvert.SerializeObject(mapInfo, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
                // Setting DialogResult closes the modal window and makes ShowDialog return true.
                DialogResult = true;
            }
            else
            {
                // The default file name is taken from the map name. Cancelling the dialog saves
                // nothing, and the window stays open in both cases.
                var dialog = new SaveFileDialog() { FileName = textBoxName.Text, Filter = "Custom Map (*.map)|*.map" };
                var res = dialog.ShowDialog();
                if (res == true)
                {
                    var json = JsonConvert.SerializeObject(mapInfo, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
                    File.WriteAllText(dialog.FileName, json);
                }
            }
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Turns the stored bytes back into a JSON string with StiGZipHelper, the inverse of
            // the call that stored them. The generator's result replaces the data only when it
            // closes with true.
            var window = new StiCustomMapGeneratorWindow(StiGZipHelper.ConvertByteArrayToString(mapInfo.JsonData)) { Owner = this };
            var res = window.ShowDialog();
            if (res == true)
            {
                mapInfo.JsonData = StiGZipHelper.ConvertStringToByteArray(window.ResultJson);
            }
        }

        private void ButtonData_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // A file that parses is kept as its raw text, turned into bytes, and its path is
            // shown. If parsing fails, an error is shown and mapInfo keeps its old data.
            var dialog = new OpenFileDialog() { Filter = "Custom map (*.json)|*.json" };
            var res = dialog.ShowDialog();
            if (res == true)
            {
                try
                {
                    var json = File.ReadAllText(dialog.FileName);
                    var mapData = new StiMapSvgContainer();
                    // This parse only checks that the file fits StiMapSvgContainer; mapData is then
                    // discarded. The raw JSON text, not the parsed object, is what gets stored.
                    JsonConvert.PopulateObject(json, mapData, StiJsonHelper.DefaultSerializerSettings); //check correct file

                    mapInfo.JsonData = StiGZipHelper.ConvertStringToByteArray(json);

                    textBoxData.Text = dialog.FileName;
                    buttonEdit.IsEnabled = true;
                }
                catch (Exception)
                {
                    Stimulsoft.Accounts.Wpf.ControlsV2.ErrorProviderHelper.ShowError(textBoxData, this, "Json file is not correct");
                }
            }
        }

        /// <summary>
        /// Each icon slot needs a square PNG whose side is the base size times the scale suffix
        /// divided by 100. This slot needs 16×16, and a 20×20 file is rejected with an error.
        /// </summary>
        private void Button16_100_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var dlg = new OpenFileDialog() { Filter = "Image (*.png)|*.png" };
            var res = dlg.ShowDialog();
            if (res == true)
            {
                try
                {
                    var buffer = File.ReadAllBytes(dlg.FileName);
                    var imageSource = LoadIcon(buffer);
                    if (imageSource.PixelWidth != 16 || imageSource.PixelHeight != 16)
                    {
                        Stimulsoft.Accounts.Wpf.ControlsV2.ErrorProviderHelper.ShowError(button16_100, this, "Image size is not correct");
                        return;
                    }
                    // The buffer is stored only after the size check passes, so a wrong-size file
                    // leaves the earlier icon in place.
                    label16_100.Visibility = Visibility.Collapsed;
                    mapInfo.Icon16_100 = buffer;
                    image16_100.Source = imageSource;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 16 × 150 / 100 = 24, so this slot accepts only a 24×24 image.
        /// </summary>
        private void Button16_150_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var dlg = new OpenFileDialog() { Filter = "Image (*.png)|*.png" };
            var res = dlg.ShowDialog();
            if (res == true)
            {
                try
                {
                    var buffer = File.ReadAllBytes(dlg.FileName);
                    var imageSource = LoadIcon(buffer);
                    if (imageSource.PixelWidth != 24 || imageSource.PixelHeight != 24)
                    {
                        Stimulsoft.Accounts.Wpf.ControlsV2.ErrorProviderHelper.ShowError(button16_150, this, "Image size is not correct");
                        return;
                    }
                    label16_150.Visibility = Visibility.Collapsed;
                    mapInfo.Icon16_150 = buffer;
                    image16_150.Source = imageSource;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 16 × 200 / 100 = 32. The size matches the 32_100 slot, but the image is stored in
        /// Icon16_200.
        /// </summary>
        private void Button16_200_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var dlg = new OpenFileDialog() { Filter = "Image (*.png)|*.png" };
            var res = dlg.ShowDialog();
            if (res == true)
            {
                try
                {
                    var buffer = File.ReadAllBytes(dlg.FileName);
                    var imageSource = LoadIcon(buffer);
                    if (imageSource.PixelWidth != 32 || imageSource.PixelHeight != 32)
                    {
                        Stimulsoft.Accounts.Wpf.ControlsV2.ErrorProviderHelper.ShowError(button16_200, this, "Image size is not correct");
                        return;
                    }
                    label16_200.Visibility = Visibility.Collapsed;
                    mapInfo.Icon16_200 = buffer;
                    image16_200.Source = imageSource;
                }
                catch
                { }
            }
        }


        /// <summary>
        /// 32 × 100 / 100 = 32, so this base-size slot for the larger icon needs a 32×32 image.
        /// </summary>
        private void Button32_100_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var dlg = new OpenFileDialog() { Filter = "Image (*.png)|*.png" };
            var res = dlg.ShowDialog();
            if (res == true)
            {
                try
                {
                    var buffer = File.ReadAllBytes(dlg.FileName);
                    var imageSource = LoadIcon(buffer);
                    if (imageSource.PixelWidth != 32 || imageSource.PixelHeight != 32)
                    {
                        Stimulsoft.Accounts.Wpf.ControlsV2.ErrorProviderHelper.ShowError(button32_100, this, "Image size is not correct");
                        return;
                    }
                    label32_100.Visibility = Visibility.Collapsed;
                    mapInfo.Icon32_100 = buffer;
                    image32_100.Source = imageSource;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 32 × 150 / 100 = 48, so a 48×48 image is required and any other size shows an error on
        /// this button.
        /// </summary>
        private void Button32_150_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var dlg = new OpenFileDialog() { Filter = "Image (*.png)|*.png" };
            var res = dlg.ShowDialog();
            if (res == true)
            {
                try
                {
                    var buffer = File.ReadAllBytes(dlg.FileName);
                    var imageSource = LoadIcon(buffer);
                    if (imageSource.PixelWidth != 48 || imageSource.PixelHeight != 48)
                    {
                        Stimulsoft.Accounts.Wpf.ControlsV2.ErrorProviderHelper.ShowError(button32_150, this, "Image size is not correct");
                        return;
                    }
                    label32_150.Visibility = Visibility.Collapsed;
                    mapInfo.Icon32_150 = buffer;
                    image32_150.Source = imageSource;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 32 × 200 / 100 = 64, the largest slot. As with the others, a failed read or decode
        /// leaves it unchanged with no message.
        /// </summary>
        private void Button32_200_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var dlg = new OpenFileDialog() { Filter = "Image (*.png)|*.png" };
            var res = dlg.ShowDialog();
            if (res == true)
            {
                try
                {
                    var buffer = File.ReadAllBytes(dlg.FileName);
                    var imageSource = LoadIcon(buffer);
                    if (imageSource.PixelWidth != 64 || imageSource.PixelHeight != 64)
                    {
                        Stimulsoft.Accounts.Wpf.ControlsV2.ErrorProviderHelper.ShowError(button32_200, this, "Image size is not correct");
                        return;
                    }
                    label32_200.Visibility = Visibility.Collapsed;
                    mapInfo.Icon32_200 = buffer;
                    image32_200.Source = imageSource;
                }
                catch
                { }
            }
        }
        #endregion
    }
}
