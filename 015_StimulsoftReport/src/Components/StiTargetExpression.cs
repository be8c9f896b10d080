using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Events;
using System.ComponentModel;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Represents a class-container that stores an expression and allows to set the expression from the program and get it.
    /// </summary>
    [TypeConverter(typeof(StiTargetExpressionConverter))]
    public class StiTargetExpression : StiExpression
    {
        #region Properties
        /// <summary>
        /// Gets a value indicating whether the format will be applied.
        /// </summary>
        [Browsable(false)]
        public override bool ApplyFormat => false;

        /// <summary>
        /// Unlike the list-of-targets expression, this one is not fully converted.
        /// </summary>
        public override bool FullConvert => false;
        #endregion Properties

        #region Methods
        /// <summary>
        /// Supplies a get-target event, so this expression is bound to the event that yields one
        /// target value.
        /// </summary>
        public override StiEvent GetDefaultEvent()
        {
            return new StiGetTargetEvent();
        }
        #endregion Methods

        #region this
        /// <summary>
        /// Starts with an empty expression; the string constructor sets the real one.
        /// </summary>
        public StiTargetExpression() : this(string.Empty)
        {
        }

        public StiTargetExpression(string value) : base(value)
        {
        }
        #endregion this
    }
}
