/*
 * Holds an inclusive decimal range paired with a font icon, so a value can be tested against the
 * range and mapped to that icon.
 */
#region Using directives

using Stimulsoft.Report.Helpers;

#endregion

namespace Stimulsoft.Dashboard.Visuals.Indicator
{
    internal class StiIndicatorIconRangeValue
    {
        #region Properties
        public decimal Start { get; }


        public decimal End { get; }


        public StiFontIcons Icon { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Both ends are inclusive, so a value equal to Start or End counts as inside; Start
        /// greater than End matches nothing.
        /// </summary>
        public bool IsBetween(decimal value) => this.Start <= value && value <= this.End;
        #endregion

        public StiIndicatorIconRangeValue(decimal start, decimal end, StiFontIcons icon)
        {
            this.Start = start;
            this.End = end;
            this.Icon = icon;
        }
    }
}
