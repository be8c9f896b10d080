/*
 * Delegate type for handlers that receive a sender and a StiCheckStatusEventArgs.
 */
using Stimulsoft.Report.Check;

namespace ObtaFen.Components
{
    public delegate void StiCheckStatusEventHandler(object sender, StiCheckStatusEventArgs e);
}
