/*
 * Delegate type for handlers that receive a sender and a PropertyGridValueArgs.
 */
using Stimulsoft.Base;
using ObtaFen.PropertyGrid;
using Stimulsoft.Report;

namespace ObtaFen.PropertyGrid
{
    public delegate void PropertyGridValueChanged(object sender, PropertyGridValueArgs e);
}
