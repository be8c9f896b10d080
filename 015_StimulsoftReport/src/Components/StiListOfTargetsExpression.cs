using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Events;
using System.ComponentModel;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Represents a class-container that stores an expression and allows to set the expression from the program and get it.
    /// </summary>
    [TypeConverter(typeof(StiListOfTargetsExpressionConverter))]
    public class StiListOfTargetsExpression : StiExpression
    {
        #region Properties
        /// <summary>
        /// Gets a value indicating whether the format will be applied.
        /// </summary>
        [Browsable(false)]
        public override bool ApplyFormat => false;
        #endregion Properties

        #region Methods
        /// <summary>
        /// Supplies a get-list-of-targets event, so this expression is bound to the event that
        /// yields a list of targets rather than a single one.
        /// </summary>
        public override StiEvent GetDefaultEvent()
        {
            return new StiGetListOfTargetsEvent();
        }

        /// <summary>
        /// Unlike the single-target expression, this one is fully converted.
        /// </summary>
        public override bool FullConvert => true;
        #endregion Methods

        #region this
        /// <summary>
        /// An empty expression is the starting value until one is assigned.
        /// </summary>
        public StiListOfTargetsExpression() : this(string.Empty)
        {
        }

        public StiListOfTargetsExpression(string value) : base(value)
        {
        }
        #endregion this
    }
}
