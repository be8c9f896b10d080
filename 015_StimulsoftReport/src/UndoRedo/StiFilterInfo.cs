using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// The constructor of StiFilterInfo (the rest of the class is in StiShapeFormInfo.cs): copies
    /// every setting of one filter into the snapshot.
    /// </summary>
    public partial class StiFilterInfo
    {
        #region Constructors
        public StiFilterInfo(StiFilter filter)
        {
            this.Condition = filter.Condition;
            this.DataType = filter.DataType;
            this.Column = filter.Column;
            this.Item = filter.Item;
            this.Value1 = filter.Value1;
            this.Value2 = filter.Value2;
            this.Expression = filter.Expression;
        }
        #endregion
    }
}
