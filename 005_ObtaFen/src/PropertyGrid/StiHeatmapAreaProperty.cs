/*
 * Builds a WPF editor panel for an area object of the selected items, with controls for its brush,
 * AllowApplyStyle, border color and ShowShadow settings, stacked into one panel that becomes the
 * editor's content.
 */
using Stimulsoft.Report.Chart;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiHeatmapAreaProperty : StiProperty
    {
        /// <summary>
        /// Reads only the first object and casts it to StiTreemapArea, so a different type throws
        /// InvalidCastException. The StackPanel stacks the four controls vertically in call order.
        /// The border color is converted with ToWpfColor before being passed in.
        /// </summary>
        private void Initialize()
        {
            var area = (StiTreemapArea) Objs[0];
            var sp = new StackPanel();
            AddBrushControl(ref sp, area, "Brush", area.Brush, null);
            AddCheckBox(ref sp, area, "AllowApplyStyle", area.AllowApplyStyle, null);
            AddColorButton(ref sp, area, "BorderColor", area.BorderColor.ToWpfColor(), null);
            AddCheckBox(ref sp, area, "ShowShadow", area.ShowShadow, null);
            Content = sp;
        }

        /// <summary>
        /// Initialize runs after the base constructor has received objs, under the fixed name Area.
        /// </summary>
        public StiHeatmapAreaProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs) : base(propertyGrid, objs, "Area", false, true, false)
        {
            this.Initialize();
        }
    }
}
