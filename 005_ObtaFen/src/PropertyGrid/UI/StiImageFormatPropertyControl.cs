/*
 * Edits an ImageFormat property through a combo box whose item positions map to fixed
 * System.Drawing formats. The constructor reads the shared format from all selected objects, or
 * null when they differ. It passes that value to the helper that fills the combo. Each later
 * selection is translated to a format and, if it differs from oldValue, written to every object by
 * reflection before the shell is notified.
 */
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    #region StiImageFormatPropertyControl

    /// <summary>
    /// Interaction logic for StiImageFormatPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiImageFormatPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;

        /// <summary>
        /// Format last read or committed for all objects; it is null when the selection holds
        /// differing formats.
        /// </summary>
        private ImageFormat oldValue;
        #endregion

        public StiImageFormatPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = this.GetActualValue();
            // Receives the current format, which is null for a mixed selection.
            StiEnumHelper.FillImageFormats(this.comboBox, this.oldValue);

            // The handler is attached only after the combo is filled, so a selection made while
            // filling is not written back to the objects.
            this.comboBox.SelectionChanged += this.ComboBox_SelectionChanged;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #region Methods
        /// <summary>
        /// Returns the first object's format, or null as soon as a later object's format differs
        /// from it.
        /// </summary>
        private ImageFormat GetActualValue()
        {
            var newValue = (ImageFormat)objs[0].GetType().GetProperty(this.property.Name).GetValue(objs[0]);
            if (this.objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    var obj = (ImageFormat)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
                    if (newValue != obj) return null;
                }
            }
            return newValue;
        }

        private void ApplyNewValue(ImageFormat newValue)
        {
            // Skips the write and the notifications when the chosen format equals the last
            // committed one.
            if (this.oldValue == newValue) return;
            foreach (var obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }

            this.propertyState.Shell.UpdateReport(this.propertyState, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);

            // Keeps the next comparison relative to what was just written.
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            ImageFormat newValue = null;

            // These indices must follow the order in which FillImageFormats adds items; for
            // example, index 1 gives Jpeg and index 5 gives Emf.
            switch (this.comboBox.SelectedIndex)
            {
                case 0:
                    newValue = System.Drawing.Imaging.ImageFormat.Png;
                    break;

                case 1:
                    newValue = System.Drawing.Imaging.ImageFormat.Jpeg;
                    break;

                case 2:
                    newValue = System.Drawing.Imaging.ImageFormat.Gif;
                    break;

                case 3:
                    newValue = System.Drawing.Imaging.ImageFormat.Bmp;
                    break;

                case 4:
                    newValue = System.Drawing.Imaging.ImageFormat.Tiff;
                    break;

                case 5:
                    newValue = System.Drawing.Imaging.ImageFormat.Emf;
                    break;

                case 6:
                    newValue = System.Drawing.Imaging.ImageFormat.Wmf;
                    break;

                case 7:
                    newValue = System.Drawing.Imaging.ImageFormat.Icon;
                    break;

                case 8:
                    newValue = System.Drawing.Imaging.ImageFormat.MemoryBmp;
                    break;
            }

            // An index outside 0 to 8, such as -1 after the selection is cleared, leaves newValue
            // null; that null is written to every object unless oldValue is already null.
            this.ApplyNewValue(newValue);
        }
        #endregion
    }
    #endregion
}
