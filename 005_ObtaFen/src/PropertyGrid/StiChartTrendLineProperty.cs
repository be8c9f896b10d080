/*
 * Builds a WPF property-grid editor for a chart trend line: the constructor runs Initialize once.
 * Initialize stacks a color button, a line style combo box, a width text box and a shadow checkbox
 * into one StackPanel, and sets that panel as Content.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using System.ComponentModel;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiChartTrendLineProperty : StiProperty
    {
		#region Methods
        private void Initialize()
        {
            // Only the first object in Objs supplies the values shown, and this cast throws if
            // that object is not an IStiTrendLine.
            var obj = (IStiTrendLine)Objs[0];

            var panel = new StackPanel();

            AddColorButton(ref panel, obj, "LineColor", obj.LineColor.ToWpfColor(), null);
            AddComboBoxEnum(ref panel, obj, "LineStyle", obj.LineStyle.GetType(), obj.LineStyle, null);
            AddTextBoxFloat(ref panel, obj, "LineWidth", obj.LineWidth, null);
            AddCheckBox(ref panel, obj, "ShowShadow", obj.ShowShadow, null);

            Content = panel;
        }
		#endregion

		#region Properties
		#endregion

        public StiChartTrendLineProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "TrendLine", false, true, false)
        {
            this.Initialize();
        }
    }
}
