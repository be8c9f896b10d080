/*
 * Builds the property-grid entry named "Area" for a box-and-whisker chart area. The constructor
 * passes the grid, the selected objects and that name to the base StiProperty, then calls
 * Initialize, which reads the first selected object and sets the control's content to a new
 * StackPanel.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Represents a properties grid used for displaying a BoxAndWhiskerArea component properties.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiBoxAndWhiskerAreaProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            // Objs[0] must be a StiBoxAndWhiskerArea, because any other type makes this cast throw
            // InvalidCastException.
            var chart = (StiBoxAndWhiskerArea)Objs[0];
            var panel = new StackPanel();

            Content = panel;
        }
        #endregion

        public StiBoxAndWhiskerAreaProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Area")
        {
            Initialize();
        }
    }
}
