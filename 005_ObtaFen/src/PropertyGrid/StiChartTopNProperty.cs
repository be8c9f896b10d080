/*
 * Builds editors for count, mode, others-text and show-others on a top-N setting, and defers the
 * build to the first Loaded event. The edited object is the first selected object itself when it
 * implements IStiSeriesTopN. Otherwise it is the value of that object's property named "TopN",
 * read by reflection.
 */
using System;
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
    /// Represents a properties grid used for displaying a ChartTopN component properties.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartTopNProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            IStiSeriesTopN topn;
            // When Objs[0] is itself an IStiSeriesTopN it is edited directly, and no reflection is
            // needed.
            if (Objs[0] is IStiSeriesTopN retTopN)
                topn = retTopN;

            else 
            {
                var propInfo = Objs[0].GetType().GetProperty(PropertyName);
                // The rows below read topn's members directly, so this lookup must yield an
                // IStiSeriesTopN. A missing property or a value of another type gives null.
                topn = propInfo?.GetValue(Objs[0]) as IStiSeriesTopN;
            }

            var panel = new StackPanel();

            this.AddTextBoxInt(ref panel, topn, "Count", topn.Count);
            this.AddComboBoxEnum(ref panel, topn, "Mode", typeof(StiTopNMode), topn.Mode);
            this.AddTextBoxString(ref panel, topn, "OthersText", topn.OthersText);
            this.AddCheckBox(ref panel, topn, "ShowOthers", topn.ShowOthers);

            Content = panel;
        }
        
        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps the panel from being rebuilt on later Loaded events.
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }
        #endregion
        #endregion

        public StiChartTopNProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "TopN")
        {
            this.Loaded += this.This_Loaded;
        }
    }
}
