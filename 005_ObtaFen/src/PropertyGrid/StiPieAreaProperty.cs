/*
 * Builds the WPF editor panel for a pie chart area, reading the first object in Objs as a
 * StiPieArea and setting a new StackPanel as Content. Brush and BorderColor editors appear only
 * while AllowApplyStyle is false. The check box's AllowApplyStyleChanged callback reruns
 * Initialize, so the panel is rebuilt with or without them. ShowShadow is always shown.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    #region StiPieAreaProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiPieAreaProperty : StiProperty
    {
        #region Methods

        private void Initialize()
        {
            var area = (StiPieArea)this.Objs[0];

            var mainStackPanel = new StackPanel();

            AddCheckBox(ref mainStackPanel, area, "AllowApplyStyle", area.AllowApplyStyle, AllowApplyStyleChanged);

            if (!area.AllowApplyStyle)
            {
                AddBrushControl(ref mainStackPanel, area, "Brush", area.Brush, null);
                AddColorButton(ref mainStackPanel, area, "BorderColor", area.BorderColor.ToWpfColor(), null);
            }
            AddCheckBox(ref mainStackPanel, area, "ShowShadow", area.ShowShadow, null);

            this.Content = mainStackPanel;
        }

        /// <summary>
        /// Calls Initialize again instead of hiding controls, so the new panel reads every value
        /// from the area afresh.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }
        #endregion

        #region Properties
        #endregion

        public StiPieAreaProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "Area", false, true, false)
		{
            this.Initialize();
		}
    }
    #endregion
}
