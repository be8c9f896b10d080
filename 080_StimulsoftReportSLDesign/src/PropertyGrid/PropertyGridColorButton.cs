using System;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The colour box of a property grid row: it shows the selected colour; a click asks for another one (the
    /// system's colour dialog) and raises SelectedColorChanged with it.
    /// </summary>
    public class PropertyGridColorButton : Button
    {
        #region Events
        public event EventHandler<StiColorChangedEventArgs> SelectedColorChanged;
        #endregion

        #region Properties
        public Brush SelectedBrush
        {
            get { return this.Background; }
            set { this.Background = value; }
        }
        #endregion

        #region Methods
        protected override void OnClick()
        {
            base.OnClick();

            var color = (SelectedBrush as SolidColorBrush)?.Color ?? Colors.Transparent;
            using (var dialog = new System.Windows.Forms.ColorDialog { FullOpen = true })
            {
                dialog.Color = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                var c = dialog.Color;
                color = Color.FromArgb(c.A, c.R, c.G, c.B);
            }

            SelectedBrush = new SolidColorBrush(color);
            SelectedColorChanged?.Invoke(this, new StiColorChangedEventArgs(color));
        }
        #endregion
    }
}
