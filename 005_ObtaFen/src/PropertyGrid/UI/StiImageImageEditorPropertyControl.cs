/*
 * Shows whether a System.Drawing.Image property is set on the selected objects and hands editing
 * to the cloud image editor, which opens on its Image tab for the first object as a StiImage. The
 * control writes nothing itself. When the editor closes with a positive result, UpdateHeader reads
 * all objects again. The box shows the image itself only as the localized property name.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    #region StiImageImageEditorPropertyControl

    /// <summary>
    /// Interaction logic for StiImageImageEditorPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiImageImageEditorPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;
        #endregion

        public StiImageImageEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.UpdateHeader();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #region Methods
        /// <summary>
        /// Looks for one image shared by every object; the loop stops at the first mismatch, so
        /// emptyCounter counts nulls only up to that point.
        /// </summary>
        private void UpdateHeader()
        {
            var emptyCounter = 0;
            var actualValue = objs[0].GetType().GetProperty(this.property.Name).GetValue(objs[0]) as System.Drawing.Image;
            if (actualValue == null) emptyCounter++;

            if (objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    var value = objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index]) as System.Drawing.Image;

                    if (value == null) emptyCounter++;
                    // Image is compared by reference here, so two objects holding distinct but
                    // identical-looking images count as a mixed selection and leave the box empty.
                    if (actualValue != value)
                    {
                        actualValue = null;
                        break;
                    }
                }
            }

            // For example, two objects both without an image show the bracketed "not assigned"
            // text, one with an image and one without show an empty box, and both sharing one
            // instance show the property's localized name.
            if (emptyCounter == this.objs.Length) this.textBox.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
            else if (actualValue == null) this.textBox.Text = "";
            else this.textBox.Text = PropertyGridV2Helper.GetLocalizeProperty(this.property.Name, true);
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Window_Closed runs once the editor closes, whatever the user chose.
            StiModalDialogLauncher.RunImageEditorWindow(this.propertyState.Shell.designerControl, objs[0] as StiImage, null, this.Window_Closed, StiCloudImageEditorWindow.StartTab.Image);
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            var window = (StiCloudImageEditorWindow)sender;

            if (window.ResDialogResult)
            {
                this.UpdateHeader();
            }
            // Focus returns to the designer after both accepted and cancelled edits.
            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion
    }
    #endregion
}
