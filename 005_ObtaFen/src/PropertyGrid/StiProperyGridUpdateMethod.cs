/*
 * Callback type that takes no parameters and returns nothing.
 */
using Stimulsoft.Base;
using ObtaFen.PropertyGrid;
using Stimulsoft.Report;

namespace ObtaFen.PropertyGrid
{
    public delegate void PropertyGridV2UpdateDelegate();

}
