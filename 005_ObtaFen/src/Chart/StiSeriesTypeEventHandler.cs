/*
 * Delegate type for handlers that receive a sender and a StiSeriesTypeEventArgs.
 */
namespace ObtaFen.Chart {
    public delegate void StiSeriesTypeEventHandler(object sender, StiSeriesTypeEventArgs e);
}
