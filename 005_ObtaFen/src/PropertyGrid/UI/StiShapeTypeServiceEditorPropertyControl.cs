/*
 * Shows the shape-type service name shared by the selected shapes and opens the shape designer
 * from a button. GetActualValue fills the text box once at construction.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiShapeTypeServiceEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        public StiShapeTypeServiceEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.textBox.Text = this.GetActualValue();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, this.property, this.propertyState.Shell);
        }

        #region Methods
        private string GetActualValue()
        {
            // The property is cast to a shape-type service, and only its ServiceName is compared
            // and shown.
            string value = ((StiShapeTypeService)objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0])).ServiceName;

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    string newValue = ((StiShapeTypeService)objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index])).ServiceName;
                    // Any differing name makes the shared value an empty string; with one object,
                    // its name is returned directly.
                    if (value != newValue) return string.Empty;
                }
            }

            return value;
        }
        #endregion

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Only the first selected object, cast to a shape, is handed to the shape designer.
            new StiCloudShapeDesigner(this.propertyState.Shell.designerControl).OnDoubleClick((StiShape)this.objs[0]);
        }
    }
}
