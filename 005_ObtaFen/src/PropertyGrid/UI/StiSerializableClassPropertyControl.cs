/*
 * Shows a property whose value is itself an object as an expander and fills it with that value's
 * own properties when it is first expanded. The header is the localized property name. On
 * expansion, the nested values are gathered from every selected object and passed to the grid
 * helpers to build categories.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSerializableClassPropertyControl : UserControl
    {
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;

        public StiSerializableClassPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.expander.Header = PropertyGridV2Helper.GetLocalizeProperty(property.Name, property.ParenthesizePropertyName);
        }

        private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself at once, so the nested properties are built only on the
            // first expansion change.
            this.expander.ExpandedChanged -= this.Expander_ExpandedChanged;
            var propertyObjs = new object[objs.Length];
            for (int index = 0; index < objs.Length; index++)
                propertyObjs[index] = objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index]);

            var categories = PropertyGridV2Helper.GetProperties(this.propertyState.Shell, propertyObjs, false);
            if (categories == null) return;

            this.expander.Shell = this.propertyState.Shell;
            this.expander.Objs = propertyObjs;
            // Only the first category returned is expanded into the expander.
            PropertyGridV2Helper.ExpandCategory(this.expander, categories[0]);
        }
    }
}
