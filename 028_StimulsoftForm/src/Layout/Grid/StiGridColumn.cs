/*
 * Holds a grid column's computed width, its minimum width, and its share of proportional
 * stretching.
 */
using System.Diagnostics;

namespace Stimulsoft.Form.Layout.Grid
{
    [DebuggerDisplay("Width = {Width}, MinWidth = {MinWidth}, Share = {WidthShare}")]
    internal class StiGridColumn
    {
        internal decimal Width;

        internal decimal MinWidth;

        internal decimal WidthShare = decimal.One;
    }
}
