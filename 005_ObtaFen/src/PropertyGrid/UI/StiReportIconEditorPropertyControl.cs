/*
 * Edits a byte-array image property on one or more selected objects from the property grid. The
 * constructor reads the shared value into oldValue and shows a placeholder label rather than the
 * image itself. The edit button opens an icon editor seeded with oldValue. When that editor is
 * accepted, ApplyNewValue writes the result to every object through reflection, refreshes the
 * report and raises a global change notification before storing the new value.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiReportIconEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Last value read or written. It seeds the editor, is passed as the old value in change
        /// notifications, and decides which label the text box shows.
        /// </summary>
        private byte[] oldValue;
        #endregion

        public StiReportIconEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.oldValue = GetActualValue();
            // Only whether a shared value exists is shown. A non-null array gives the localized
            // image label in parentheses; null, whether unset or differing across objects, gives
            // the not-assigned label in brackets.
            this.textBox.Text = this.oldValue != null ? "(" + StiLocalization.Get("Components", "StiImage") + ")" : "[" + StiLocalization.Get("Report", "NotAssigned") + "]";

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, this.property, this.propertyState.Shell);
        }

        #region Methods
        private byte[] GetActualValue()
        {
            // The property is looked up by the stored name on each object's runtime type and read
            // via reflection.
            byte[] value = objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]) as byte[];

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    byte[] newValue = objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index]) as byte[];
                    // The != on arrays compares references, so any object holding a different
                    // array instance makes the shared value null. With a single object the loop is
                    // skipped and its value is returned.
                    if (value != newValue) return null;
                }
            }

            return value;
        }

        private void ApplyNewValue(byte[] newValue)
        {
            // Reference comparison: handing back the same array as before writes nothing and
            // raises no notification.
            if (this.oldValue == newValue) return;

            foreach (object obj in objs)
            {
                // The same array instance is assigned to every selected object.
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }
            this.propertyState.Shell.UpdateReport(this.propertyState, false);
            // The notification uses oldValue before the next line overwrites it, so the previous
            // and new values both reach the shell.
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);
            this.oldValue = newValue;
        }
        #endregion

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The editor starts from the current value, and the root window is set as owner for
            // the modal dialog.
            var window = new StiIconEditorWindow(this.propertyState.Shell.designerControl, this.oldValue)
            {
                Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };
            if (window.ShowDialog() == true)
            {
                this.ApplyNewValue(window.Image);
                this.propertyState.Shell.designerControl.Report.IsModified = true;
                // The label is recomputed from oldValue, which ApplyNewValue has just updated.
                this.textBox.Text = this.oldValue == null ? "[" + StiLocalization.Get("Report", "NotAssigned") + "]" : "(" + StiLocalization.Get("Components", "StiImage") + ")";

                // Only the first selected object is checked; when it is a page, the builder
                // redraws that page so the new icon appears.
                if (this.objs[0] is StiPage)
                {
                    this.propertyState.Shell.designerControl.Builder.UpdatePage((StiPage)this.objs[0]);
                }
            }
        }
    }
}
