/*
 * Shows a style-conditions collection property as a read-only bracketed header and opens a modal
 * editor for it. UpdateHeader picks the localized "title" text only when exactly one object is
 * selected and its collection is not empty. In every other case it shows "NoConditions". The
 * button passes the first object's collection to the editor window, owned by the designer's root
 * window. The header is refreshed when the dialog returns true. The control never assigns the
 * property; it hands the collection object itself to the editor.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Styles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiStyleConditionsEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        #region ctor
        public StiStyleConditionsEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.UpdateHeader();

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, propertyState.Shell);
        }
        #endregion

        #region Methods
        private bool CheckActualValue()
        {
            // A multi-selection always produces the "NoConditions" header, even when every object
            // has conditions.
            if (objs.Length == 1)
            {
                PropertyInfo prop = objs[0].GetType().GetProperty(property.Name);
                if (prop.GetValue(objs[0], null) is StiStyleConditionsCollection conditions)
                {
                    if (conditions.Count > 0)
                        return true;
                }
            }

            return false;
        }

        private void UpdateHeader()
        {
            var key = CheckActualValue() ? "title" : "NoConditions";
            this.textBox.Text = "[" + StiLocalization.Get("FormConditions", key) + "]";
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // "as" yields null when the value is not a StiStyleConditionsCollection. Only objs[0]
            // is used, even with several objects selected.
            var conditions = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0], null) as StiStyleConditionsCollection;

            var editor = new StiStyleConditionsEditorWindow(this.propertyState.Shell.designerControl, conditions)
            {
                Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };
            // ShowDialog returns a nullable bool, so cancelling or closing the dialog (false or
            // null) leaves the header as it was.
            if (editor.ShowDialog() == true)
            {
                this.UpdateHeader();
            }
        }
        #endregion
    }
}
