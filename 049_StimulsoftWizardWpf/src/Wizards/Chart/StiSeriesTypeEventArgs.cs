using System;

namespace Stimulsoft.Wizard.Wpf.Wizards.Chart
{
    /// <summary>
    /// A method for processing the event on a change of type of the series.
    /// </summary>
    public delegate void StiSeriesTypeEventHandler(object sender, StiSeriesTypeEventArgs e);

    /// <summary>
    /// A method for processing the event on a change of index of the series.
    /// </summary>
    public delegate void StiSeriesLabelsEventHandler(object sender, int index);

    /// <summary>
    /// A method for processing the event on a change of style of diagram.
    /// </summary>
    /// <param name="Id">Index of the selected style.</param>
    public delegate void StiSeriesStylesEventHandler(object sender, Stimulsoft.Report.Chart.StiChartStyle Id);
}
