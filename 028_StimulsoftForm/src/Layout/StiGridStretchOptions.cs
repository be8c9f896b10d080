/*
 * Describes which grid row or column takes up extra space: a non-negative index picks one item,
 * while the sentinels -1 and -3 select the StretchLast and ProportionalStretching modes. Instances
 * compare by that single integer.
 */
using System;

namespace Stimulsoft.Form.Layout
{
    public class StiGridStretchOptions : IEquatable<StiGridStretchOptions>
    {
        public static readonly StiGridStretchOptions StretchLast = new StiGridStretchOptions(-1);
        public static readonly StiGridStretchOptions ProportionalStretching = new StiGridStretchOptions(-3);

        private readonly int indexOfItemToStretch;
        
        /// <summary>
        /// Returns undefined number for StretchLast & ProportionalStretching
        /// </summary>
        internal int IndexOfItemToStretch => indexOfItemToStretch;
        
        /// <summary>
        /// Stretches row/column with given index.
        /// </summary>
        public static StiGridStretchOptions StretchItemWithIndex(int indexOfItemToStretch)
        {
            // Rejecting negatives keeps caller indexes from colliding with the sentinels -1 and
            // -3, so equality on the integer alone tells the modes apart.
            if (indexOfItemToStretch < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(indexOfItemToStretch), $"Grid cannot stretch row/column with negative index.");
            }

            return new StiGridStretchOptions(indexOfItemToStretch);
        }
        
        public bool Equals(StiGridStretchOptions other)
        {
            return
                !(other is null) &&
                indexOfItemToStretch == other.indexOfItemToStretch;
        }

        public override bool Equals(object obj) => Equals(obj as StiGridStretchOptions);

        /// <summary>
        /// Hashing the index itself matches Equals, which compares only that field.
        /// </summary>
        public override int GetHashCode() => indexOfItemToStretch;

        public static bool operator ==(StiGridStretchOptions left, StiGridStretchOptions right)
        {
            return 
		    !(left is null) && !(right is null) &&
            left.indexOfItemToStretch == right.indexOfItemToStretch;
        }

        public static bool operator !=(StiGridStretchOptions left, StiGridStretchOptions right) => !(left == right);
            
        /// <summary>
        /// Private, so every instance comes from one of the two sentinels or from the checked
        /// factory.
        /// </summary>
        private StiGridStretchOptions(int indexOfItemToStretch) => this.indexOfItemToStretch = indexOfItemToStretch;
    }
}
