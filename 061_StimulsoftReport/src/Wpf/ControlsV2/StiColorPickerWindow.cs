using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The colour picker of the V2 colour buttons and palettes: it opens Controls.Wpf's colour picker window (HSV square,
    /// hue slider, RGB sliders, hex) on SelectedColor, and takes the colour chosen there when the user confirms it.
    /// </summary>
    public sealed class StiColorPickerWindow
    {
        #region Properties
        /// <summary>
        /// The colour the window opens with and, after a confirmed ShowDialog, the chosen colour.
        /// </summary>
        public Color SelectedColor { get; set; } = Colors.White;

        public Window Owner { get; set; }

        /// <summary>
        /// The result of the last ShowDialog: true when the user confirmed a colour.
        /// </summary>
        public bool? DialogResult { get; private set; }
        #endregion

        #region Methods
        public bool? ShowDialog()
        {
            var window = new Stimulsoft.Controls.Wpf.ControlsV3.StiColorPickerWindow(SelectedColor);
            if (Owner != null)
                window.Owner = Owner;

            DialogResult = window.ShowDialog();
            if (DialogResult == true)
                SelectedColor = window.SelectedColor;

            return DialogResult;
        }
        #endregion
    }
}
