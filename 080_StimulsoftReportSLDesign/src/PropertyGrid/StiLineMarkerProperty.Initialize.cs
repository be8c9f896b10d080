using System.Windows;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The other half of the LineMarker row: it takes the first selected series' line marker and shows the row's
    /// expander, whose sub-rows are built on the first opening.
    /// </summary>
    public partial class StiLineMarkerProperty
    {
        private void Initialize()
        {
            this.defaultValue = this.objs[0].GetType().GetProperty(this.propertyName)?.GetValue(this.objs[0], null) as IStiLineMarker;

            var expander = new PropertyGridExpander
            {
                Margin = new Thickness(0, 2, 2, 2),
                Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName)
            };
            expander.ExpandedChanged += this.expander_ExpandedChanged;
            this.Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
    }
}
