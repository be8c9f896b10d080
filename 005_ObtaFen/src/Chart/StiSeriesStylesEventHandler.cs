/*
 * Delegate type for handlers that receive a sender and an integer Id.
 */
namespace ObtaFen.Chart {
    public delegate void StiSeriesStylesEventHandler(object sender, int Id);
}
