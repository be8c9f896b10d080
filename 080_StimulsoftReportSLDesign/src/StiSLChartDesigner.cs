/*
 * Opens the series editor window for a chart component after saving an undo point labelled with
 * the localized "Series" text. When that window closes, the focus of the report's designer control
 * is reset.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.SLDesign.Chart;
#endregion

namespace Stimulsoft.Report.SLDesign
{
    public class StiSLChartDesigner : StiComponentDesigner
    {
        #region Methods
        public override void Design(StiComponent component)
        {
            // The undo point is recorded before the window is opened, so it holds the chart as it
            // was before any series edits.
            component.Report.Designer.UndoRedoSave(StiLocalization.Get("Chart", "Series"), true);

            StiChart chart = (StiChart)component;

            var window = new StiSeriesEditorWindow(chart);
            // The chart is stored in Tag so that the static Closed handler can reach its report's
            // designer.
            window.Tag = chart;
            window.Closed += new EventHandler(SeriesEditorWindowClosed);
            window.Show();
        }

        private static void SeriesEditorWindowClosed(object sender, EventArgs e)
        {
            StiSeriesEditorWindow window = (StiSeriesEditorWindow)sender;
            var chart = (StiChart)window.Tag;
            // The cast throws if Designer is a different type; a null designer passes through the
            // cast and is checked below.
            StiSLDesignerControl designer = (StiSLDesignerControl)chart.Report.Designer;

            if (designer != null)
                designer.ResetFocus();
        }
        #endregion

        #region Constructors
        public StiSLChartDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion
    }
}
