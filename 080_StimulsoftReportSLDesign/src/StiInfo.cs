/*
 * Holds one component together with a rectangle given as Left, Top, Width and Height, and compares
 * two such records.
 */
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    public class StiInfo : System.IEquatable<StiInfo>
    {
        #region System.IEquatable<StiInfo>
        public StiComponent Component;
        public double Left;
        public double Top;
        public double Width;
        public double Height;

        /// <summary>
        /// Equal when other is non-null, refers to the same component instance, and all four
        /// doubles match exactly, with no tolerance.
        /// </summary>
        public bool Equals(StiInfo other)
        {
            var o = other;
            if (o == null) return false;
            if (!ReferenceEquals(Component, o.Component)) return false;
            if (Left != o.Left) return false;
            if (Top != o.Top) return false;
            if (Width != o.Width) return false;
            if (Height != o.Height) return false;

            return true;
        }
        #endregion
    }
}
