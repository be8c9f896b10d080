/*
 * Delegate type for handlers that receive a sender and an integer index.
 */
namespace ObtaFen.Chart {
    public delegate void StiSeriesLabelsEventHandler(object sender, int index);
}
