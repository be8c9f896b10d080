/*
 * A dialog for choosing a color with four ARGB sliders, a hue spectrum slider, an HSV picker and a
 * hex text box. The sliders hold the current color: SelectedColor reads and writes them, and each
 * source of change pushes its value into the others, after which UpdateExample refreshes the hex
 * text and the preview. The lockInit, lockRGBChange and lockHsvChange flags stop these updates
 * from echoing back, because setting a slider or the HSV picker raises its own change event. Hex
 * input is applied on Enter or when focus leaves after an edit; text that cannot be parsed is
 * replaced by the current color's hex.
 */
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ColorConverter = System.Drawing.ColorConverter;

using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Interaction logic for StiColorPickerWindow.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColorPickerWindow : StiWindow
    {
        #region StiWindow
        private void Localization()
        {
            // Any ampersand in the localized text is shown as an underscore in the title.
            Title = StiLocalization.Get("Export", "Color").Replace("&", "_");
        }

        private void DoScaling()
        {
            transparentBrush.ImageSource = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Editor.Transparent());
        }
        #endregion

        #region Properties
        public Color SelectedColor
        {
            get
            {
                return GetRGBColor();
            }
            set
            {
                UpdateRgbColors(value);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Stays true until the constructor finishes, so slider events raised while the initial
        /// color is loaded do nothing.
        /// </summary>
        bool lockInit = true;
        /// <summary>
        /// Records whether the hex text was edited since the box last got focus.
        /// </summary>
        bool isHexChanged;
        /// <summary>
        /// Set while the spectrum slider drives an update, so the HSV picker's change handler does
        /// not apply the color a second time.
        /// </summary>
        bool lockHsvChange;
        /// <summary>
        /// Set while the HSV side writes the sliders, so the slider handlers do not push the color
        /// back into the HSV picker.
        /// </summary>
        bool lockRGBChange;
        #endregion

        #region Methods
        public StiColorPickerWindow(Color color)
        {
            this.InitializeComponent();

            Icon = StiAppIconHelper.Get();

            this.Localization();
            this.DoScaling();

            // Order matters: the sliders are set first, the preview then reads them, the HSV
            // picker is synced last, and only then is lockInit cleared.
            UpdateRgbColors(color);
            UpdateExample();
            UpdateHsvControlColor(color);

            lockInit = false;
        }

        private Color GetRGBColor()
        {
            // The casts drop any fractional part of the slider values.
            var color = Color.FromArgb((byte)sliderValueA.Value, (byte)sliderValueR.Value, (byte)sliderValueG.Value, (byte)sliderValueB.Value);

            return color;
        }

        private Color GetHsvColor()
        {
            var color = hsvControl.SelectedColor;

            // Alpha always comes from the alpha slider, replacing whatever the picker returned.
            color.A = (byte)sliderValueA.Value;

            return color;
        }

        private Color GetRgbColor()
        {
            return Color.FromArgb((byte)sliderValueA.Value, (byte)sliderValueR.Value, (byte)sliderValueG.Value, (byte)sliderValueB.Value);
        }

        private void UpdateRgbColors(Color newColor)
        {
            sliderValueR.Value = newColor.R;
            sliderValueG.Value = newColor.G;
            sliderValueB.Value = newColor.B;
            // Each assignment can raise that slider's ValueChanged handler unless lockInit or
            // lockRGBChange is set.
            sliderValueA.Value = newColor.A;
        }

        private void UpdateHsvControlHue(double hue)
        {
            hsvControl.Hue = hue;
        }

        private void UpdateExample()
        {
            var color = GetRGBColor();

            textBoxHex.Text = StiColorHelper.ToHex(color, false);
            borderExample.Fill = new SolidColorBrush(color);
        }

        private void UpdateHsvControlColor(Color newColor)
        {
            double hue;
            double sat;
            double val;

            ColorHelper.ConvertRgbToHsv(newColor, out hue, out sat, out val);

            // Hue is undefined for grays and black, so the picker keeps its previous hue; e.g. for
            // black (val 0) only the saturation and value are set.
            if (sat != 0 && val != 0)
            {
                hsvControl.Hue = hue;
            }

            hsvControl.Saturation = sat;
            hsvControl.Value = val;
            // Keeps the spectrum slider on the picker's hue, which may be the one kept from
            // before.
            spectrumSlider.Hue = hsvControl.Hue;
        }

        private void ApplyNewHexColor()
        {
            try
            {
                string newColor = textBoxHex.Text;

                // Text is accepted with or without a leading #; e.g. FF0000 is parsed as #FF0000.
                if (!newColor.StartsWith("#"))
                    newColor = "#" + newColor;

                // FromHtml throws on text it cannot parse; the catch below then rewrites the box
                // with the hex of the current slider color.
                var drawingColor = System.Drawing.ColorTranslator.FromHtml(newColor);
                // Only the sliders are set here; with the locks off, their handlers refresh the
                // preview and the HSV picker.
                UpdateRgbColors(drawingColor.ToWpfColor());
            }
            catch
            {
                var color = GetRGBColor();

                textBoxHex.Text = StiColorHelper.ToHex(color, false);
            }
        }
        #endregion

        #region Handlers
        private void TextBoxHex_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.ApplyNewHexColor();
            }
        }

        private void TextBoxHex_GotFocus(object sender, RoutedEventArgs e)
        {
            isHexChanged = false;
            // TextChanged is listened to only while the box has focus, so text that UpdateExample
            // writes is not counted as an edit.
            textBoxHex.TextChanged += TextBoxHex_TextChanged;
        }

        private void TextBoxHex_TextChanged(object sender, TextChangedEventArgs e)
        {
            isHexChanged = true;
        }

        private void TextBoxHex_LostFocus(object sender, RoutedEventArgs e)
        {
            textBoxHex.TextChanged -= TextBoxHex_TextChanged;

            // The text is applied only if it was edited, so just tabbing through the box does not
            // parse it again.
            if (isHexChanged)
                this.ApplyNewHexColor();

            isHexChanged = false;
        }

        private void SpectrumSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Both locks are set: the picker's own change event, raised by setting its hue, is
            // ignored, and the slider handlers do not write back into the picker.
            lockHsvChange = true;
            lockRGBChange = true;

            var hue = ((SpectrumSlider)sender).Hue;

            this.UpdateHsvControlHue(hue);

            Color newColor = this.GetHsvColor();

            this.UpdateRgbColors(newColor);
            this.UpdateExample();

            lockRGBChange = false;
            lockHsvChange = false;
        }

        private void HsvControl_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
            // Skipped while the spectrum slider is already driving the update.
            if (lockHsvChange)
                return;

            lockRGBChange = true;

            var newColor = this.GetHsvColor();

            this.UpdateRgbColors(newColor);
            this.UpdateExample();

            lockRGBChange = false;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void SliderValueR_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lockInit || lockRGBChange || sliderValueR is null)
                return;

            // Refreshes the hex text and preview from all four sliders, then moves the HSV picker
            // to match.
            UpdateExample();

            var newColor = this.GetRgbColor();
            this.UpdateHsvControlColor(newColor);
        }

        private void SliderValueG_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lockInit || lockRGBChange || sliderValueG is null)
                return;

            UpdateExample();

            var newColor = this.GetRgbColor();
            this.UpdateHsvControlColor(newColor);
        }

        private void SliderValueB_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lockInit || lockRGBChange || sliderValueB is null)
                return;

            UpdateExample();

            var newColor = this.GetRgbColor();
            this.UpdateHsvControlColor(newColor);
        }

        private void SliderValueA_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lockInit || lockRGBChange || sliderValueA is null)
                return;

            UpdateExample();

            // A change in alpha alone also resyncs the HSV picker from the full slider color.
            var newColor = this.GetRgbColor();
            this.UpdateHsvControlColor(newColor);
        }
        #endregion
    }
}
