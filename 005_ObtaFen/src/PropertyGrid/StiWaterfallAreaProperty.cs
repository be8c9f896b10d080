/*
 * Builds a fixed WPF editor panel for a waterfall chart area, reading the first object in Objs as
 * a StiWaterfallArea. The constructor sets the panel as Content once.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    #region StiWaterfallAreaProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiWaterfallAreaProperty : StiProperty
    {
        #region Methods

        private void Initialize()
        {
            var area = (StiWaterfallArea)this.Objs[0];

            var mainStackPanel = new StackPanel();

            // There is no AllowApplyStyle check box here, so Brush and BorderColor are always
            // shown and the panel is never rebuilt.
            AddBrushControl(ref mainStackPanel, area, "Brush", area.Brush, null);
            AddColorButton(ref mainStackPanel, area, "BorderColor", area.BorderColor.ToWpfColor(), null);
            AddCheckBox(ref mainStackPanel, area, "ShowShadow", area.ShowShadow, null);

            this.Content = mainStackPanel;
        }
        #endregion

        #region Properties
        #endregion

        public StiWaterfallAreaProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "Area", false, true, false)
		{
            this.Initialize();
		}
    }
    #endregion
}
