/*
 * Immutable decimal width and height pair; the grid also uses it to return an item's X and Y
 * position.
 */
using System.Diagnostics;

namespace Stimulsoft.Form.Layout
{
    [DebuggerDisplay("Width = {Width}, Height = {Height}")]
    public struct StiSizeD
    {
        public decimal Width { get; }
        
        public decimal Height { get; }

        public StiSizeD(decimal width, decimal height)
        {
            Width = width;
            
            Height = height;
        }
    }
}
