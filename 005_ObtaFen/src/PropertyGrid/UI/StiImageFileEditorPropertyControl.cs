/*
 * Shows the string value of an image-file property across the selected objects and hands editing
 * to the cloud image editor, which opens on its File tab for the first object as a StiImage. The
 * control never writes the property itself. When the editor closes with a positive result,
 * UpdateHeader reads every object again so the box reflects whatever the editor changed.
 */
using System.Windows;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    #region StiImageFileEditorPropertyControl

    /// <summary>
    /// Interaction logic for StiImageFileEditorPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiImageFileEditorPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;
        #endregion

        public StiImageFileEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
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
        /// Shows the path only when every object holds the same string; the loop stops at the first
        /// mismatch, so emptyCounter counts nulls only up to that point.
        /// </summary>
        private void UpdateHeader()
        {
            var emptyCounter = 0;
            var actualValue = objs[0].GetType().GetProperty(this.property.Name).GetValue(objs[0]) as string;
            if (actualValue == null) emptyCounter++;

            if (objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    var value = objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index]) as string;

                    if (value == null) emptyCounter++;
                    // Both operands are strings, so this compares text. For example, "a.png" and
                    // "a.png" keep "a.png", while "a.png" and null set the value to null and end
                    // the loop.
                    if (actualValue != value)
                    {
                        actualValue = null;
                        break;
                    }
                }
            }

            // The all-null case and the mixed case both produce an empty box.
            if (emptyCounter == this.objs.Length) this.textBox.Text = "";
            else if (actualValue == null) this.textBox.Text = "";
            else this.textBox.Text = actualValue;
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Window_Closed is passed as the callback, so the header refresh happens only once the
            // editor window closes.
            StiModalDialogLauncher.RunImageEditorWindow(this.propertyState.Shell.designerControl, objs[0] as StiImage, null, this.Window_Closed, StiCloudImageEditorWindow.StartTab.File);
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            var window = (StiCloudImageEditorWindow)sender;

            if (window.ResDialogResult)
            {
                this.UpdateHeader();
            }
            // Focus returns to the designer whether the editor was accepted or cancelled.
            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion
    }
    #endregion
}
