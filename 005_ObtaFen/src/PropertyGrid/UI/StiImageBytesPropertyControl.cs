/*
 * Edits a byte-array image property through a modal image editor and shows only a localized
 * placeholder, never the bytes. The constructor reads the property from the first selected object,
 * and the text shows whether an image is present. ButtonOpen_Click passes the first object's
 * current bytes to the editor. If the dialog is accepted, ApplyNewValue writes the returned array
 * to every selected object by reflection and notifies the shell.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows;

namespace ObtaFen.PropertyGrid.UI
{
    #region StiImageBytesPropertyControl

    /// <summary>
    /// Interaction logic for StiImageBytesPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiImageBytesPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;

        /// <summary>
        /// Array last read from or written to the first object; a mixed selection is not detected,
        /// because only objs[0] is consulted.
        /// </summary>
        private byte[] oldValue;
        #endregion

        public StiImageBytesPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = this.GetActualValue();
            var text = this.oldValue != null ? StiLocalization.Get("Components", "StiImage") : StiLocalization.Get("Report", "NotAssigned");
            this.textBox.Text = "(" + text + ")";

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #region Methods
        private byte[] GetActualValue()
        {
            return this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]) as byte[];
        }

        private void ApplyNewValue(byte[] newValue)
        {
            // This is a reference comparison, so writing null over null, or the same array
            // instance, is skipped, while a fresh array with identical bytes still counts as a
            // change.
            if (oldValue == newValue) return;

            foreach (var obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }

            this.propertyState.Shell.UpdateReport(false, true, false, false, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);

            this.oldValue = newValue;
            // Refreshes the placeholder so it reflects whether an image is now assigned.
            this.textBox.Text = this.oldValue != null ? StiLocalization.Get("Components", "StiImage") : StiLocalization.Get("Report", "NotAssigned");
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The bytes are read again from the first object rather than taken from oldValue, so
            // the editor starts from the property's value at the moment of the click.
            var settingsForm = new StiSimpleImageEditorWindow(this.propertyState.Shell.designerControl, objs[0].GetType().GetProperty(this.property.Name).GetValue(objs[0]) as byte[]);
            settingsForm.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
            // ShowDialog returns a nullable bool, and only an explicit true applies the result.
            if (settingsForm.ShowDialog() == true)
            {
                this.ApplyNewValue(settingsForm.ImageBytes);
            }
        }
        #endregion
    }
    #endregion
}
