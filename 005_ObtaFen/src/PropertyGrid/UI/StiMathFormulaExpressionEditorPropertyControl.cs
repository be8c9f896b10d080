/*
 * Shows a math formula's expression text as a header and opens a formula designer on the first
 * selected object. The constructor stores the property state, property details and selected
 * objects, then builds the header. The button handler runs the designer and rebuilds the header
 * afterwards, so edits made there show up.
 */
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ObtaFen;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiMathFormulaExpressionEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        #region Methods
        /// <summary>
        /// Reads the property by reflection from each object's runtime type. If every value is
        /// null, the box shows a localized not-assigned placeholder in brackets. If the values
        /// differ, the box is empty; otherwise it shows the shared string. For objects holding "x"
        /// and "y", str becomes null at index 1 and the box is cleared.
        /// </summary>
        private void UpdateHeader()
        {
            int emptyCount = 0;

            string str = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]) as string;
            if (str == null) emptyCount++;

            if (this.objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    var newValue = this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]) as string;
                    if (newValue == null) emptyCount++;

                    // The loop stops at the first mismatch, so emptyCount can only reach the
                    // object count when every value is null.
                    if (str != newValue)
                    {
                        str = null;
                        break;
                    }
                }
            }

            if (emptyCount == this.objs.Length)
                this.textBox.Text = "[" + Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned") + "]";
            else if (str == null)
                this.textBox.Text = "";
            else
                this.textBox.Text = str;
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var editor = new StiCloudMathFormulaDesigner(this.propertyState.Shell.designerControl);
            // Only the first object is designed, and the header is refreshed after the call
            // returns.
            editor.DesignComponent(this.objs[0] as StiMathFormula);
            this.UpdateHeader();
            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion

        public StiMathFormulaExpressionEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.UpdateHeader();

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, propertyState.Shell);
        }
    }
}
