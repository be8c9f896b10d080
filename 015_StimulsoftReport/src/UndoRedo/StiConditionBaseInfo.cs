using System.ComponentModel;

using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Snapshot of one condition of a component, kept in undo/redo history. It holds its own copy of
    /// the condition, so later edits of the live condition do not change the recorded step.
    /// </summary>
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiConditionBaseInfo
    {
        #region Fields
        public StiBaseCondition Condition;
        #endregion

        #region Methods
        /// <summary>
        /// Snapshots every condition of the collection in order; an empty collection gives null.
        /// </summary>
        public static StiConditionBaseInfo[] ConvertTo(StiConditionsCollection conditions)
        {
            if (conditions == null || conditions.Count == 0) return null;

            var list = new StiConditionBaseInfo[conditions.Count];
            var index = 0;
            foreach (StiBaseCondition condition in conditions)
            {
                list[index++] = new StiConditionBaseInfo(condition);
            }

            return list;
        }

        /// <summary>
        /// Returns a new copy of the recorded condition on each call.
        /// </summary>
        public StiBaseCondition ConvertFrom()
        {
            return this.Condition?.Clone() as StiBaseCondition;
        }
        #endregion

        #region Constructors
        static StiConditionBaseInfo()
        {
            LicenseManager.Validate(typeof(StiConditionBaseInfo));
        }

        public StiConditionBaseInfo(StiBaseCondition condition)
        {
            this.Condition = condition?.Clone() as StiBaseCondition;
        }
        #endregion
    }
}
