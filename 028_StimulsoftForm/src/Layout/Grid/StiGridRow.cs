/*
 * Holds a grid row's computed height, its minimum height, and its share of proportional
 * stretching.
 */
using System.Diagnostics;

namespace Stimulsoft.Form.Layout.Grid
{
    [DebuggerDisplay("Height = {Height}, MinHeight = {MinHeight}, Share = {HeightShare}")]
    internal class StiGridRow
    {
        internal decimal Height;

        internal decimal MinHeight;

        internal decimal HeightShare = decimal.One;
    }
}
