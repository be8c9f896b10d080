/*
 * Delegate type for handlers that receive a sender and a StiDictionaryDoubleClickArgs.
 */
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Panels {
    public delegate void StiDictionaryDoubleClick(object sender, StiDictionaryDoubleClickArgs e);
}
