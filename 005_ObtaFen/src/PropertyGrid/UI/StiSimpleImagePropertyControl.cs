/*
 * Shows whether an Image property is set on the selected objects and lets the user replace it
 * through a modal image editor. The constructor reads the shared value by reflection into
 * oldValue. Both the row's text and the editor's starting image come from oldValue. When the
 * editor is accepted, the new image is written to every selected object, the designer shell is
 * asked to update and is told about the change, and oldValue moves forward to the new image.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Controls;
using Image = System.Drawing.Image;
using Label = Stimulsoft.Controls.Wpf.ControlsV3.StiLabel;
#endregion

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiSimpleImagePropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;

        /// <summary>
        /// Last image read or applied. Null means either no image or a selection whose objects hold
        /// different images.
        /// </summary>
        private Image oldValue;
        #endregion

        #region Methods
        private Image GetActualValue()
        {
            // Reads the property by name through reflection, so objs must hold at least one object
            // and each must expose a property called property.Name.
            var actualValue = (Image)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    var value = (Image)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    // Compares references, not pixels. Two separate Image instances count as
                    // different even if they look the same, and the method then returns null.
                    if (actualValue != value)
                        return null;
                }
            }
            return actualValue;
        }

        private void ApplyNewValue(Image newValue)
        {
            // Choosing the very same instance again is a no-op: nothing is written, updated or
            // notified.
            if (oldValue == newValue) return;

            foreach (object obj in objs)
            {
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);
            }

            this.propertyState.Shell.UpdateReport(false, true, false, false, false);

            this.propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, newValue);

            // Advanced only after the notification, so OnGlobalChangeValue still receives the
            // previous image as its old value.
            this.oldValue = newValue;
        }

        private void UpdateText()
        {
            // A mixed selection also shows the not-assigned text, because GetActualValue returns
            // null for it.
            this.textBox.Text = oldValue != null ? $"({StiLocalization.Get("Components", "StiImage")})" : $"[{StiLocalization.Get("Report", "NotAssigned")}]";
        }
        #endregion

        #region Handlers.Events
        private void ButtonOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var window = new StiSimpleImageEditorWindow(propertyState.Shell.designerControl, oldValue)
            {
                Owner = propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };
            if (window.ShowDialog() == true)
            {
                this.ApplyNewValue(window.Image);
                UpdateText();
            }
            // Runs whether the dialog was accepted or cancelled.
            propertyState.Shell.DesignerResetFocus();
        }
        #endregion

        #region Constructors
        public StiSimpleImagePropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // Must run before UpdateText, which builds its text from oldValue.
            this.oldValue = GetActualValue();

            UpdateText();

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, this.propertyState.Shell);
        }
        #endregion
    }
}
