/*
 * Immutable rectangle of decimal position and size, passed as the space given to a layout item's
 * Arrange.
 */
using System.Diagnostics;

namespace Stimulsoft.Form.Layout
{
    [DebuggerDisplay("X = {X}, Y = {Y}, Width = {Width}, Height = {Height}")]
    public struct StiRectangleD
    {
        public decimal X { get; }

        public decimal Y { get; }

        public decimal Width { get; }

        public decimal Height { get; }

        /// <summary>
        /// No values are checked, so a negative width or height is stored as given.
        /// </summary>
        public StiRectangleD(decimal x, decimal y, decimal width, decimal height)
        {
            X = x;
            
            Y = y;
            
            Width = width;
            
            Height = height;
        }
    }
}
