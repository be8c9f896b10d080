/*
 * Builds the WPF editor panel for a chart area, reading the first object in Objs as a
 * StiRibbonArea. Initialize fills a new StackPanel and sets it as Content, adding Brush and
 * BorderColor only while AllowApplyStyle is false. The AllowApplyStyle check box's
 * AllowApplyStyleChanged callback reruns Initialize, so changing it rebuilds the panel.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    #region StiRibbonColumnAreaProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiRibbonColumnAreaProperty : StiProperty
    {
        #region Methods

        private void Initialize()
        {
            var area = (StiRibbonArea)this.Objs[0];

            var mainStackPanel = new StackPanel();

            AddCheckBox(ref mainStackPanel, area, "AllowApplyStyle", area.AllowApplyStyle, AllowApplyStyleChanged);

            if (!area.AllowApplyStyle)
            {
                AddBrushControl(ref mainStackPanel, area, "Brush", area.Brush, null);
                AddColorButton(ref mainStackPanel, area, "BorderColor", area.BorderColor.ToWpfColor(), null);
            }

            AddCheckBox(ref mainStackPanel, area, "ColorEach", area.ColorEach, null);
            // ReverseHor and ReverseVert are plain check boxes with no callback, so changing them
            // does not rebuild the panel.
            AddCheckBox(ref mainStackPanel, area, "ReverseHor", area.ReverseHor, null);
            AddCheckBox(ref mainStackPanel, area, "ReverseVert", area.ReverseVert, null);
            AddCheckBox(ref mainStackPanel, area, "ShowShadow", area.ShowShadow, null);

            this.Content = mainStackPanel;
        }

        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }
        #endregion

        #region Properties
        #endregion

        public StiRibbonColumnAreaProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "Area", false, true, false)
		{
            this.Initialize();
		}
    }
    #endregion
}
