/*
 * Captures a group header band's settings as public fields, among them sort directions, summary
 * type, and the Condition and SummaryExpression text. ConvertFrom makes a new StiGroupHeaderBand
 * and passes this object to SetUndoRedoState. The static constructor validates the license before
 * the class is first used.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoGroupHeaderBandInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        public bool ResetPageNumber;
        public double MinHeight;
        public double MaxHeight;
        public bool PrintAtBottom;
        public bool NewPageBefore;
        public bool NewPageAfter;
        public bool NewColumnBefore;
        public bool NewColumnAfter;
        public bool SkipFirst;
        public float BreakIfLessThan;
        public bool KeepGroupHeaderTogether;
        public bool KeepGroupTogether;
        public bool StartNewPage;
        public StiGroupSortDirection SortDirection;
        /// <summary>
        /// SummarySortDirection shares the StiGroupSortDirection type with SortDirection but is
        /// kept as a separate field.
        /// </summary>
        public StiGroupSortDirection SummarySortDirection;
        public StiGroupSummaryType SummaryType;
        public bool PrintOnAllPages;
        public int Line;
        /// <summary>
        /// Condition, SummaryExpression and Collapsed are stored as raw strings; this class neither
        /// parses nor checks them.
        /// </summary>
        public string Condition;
        public string SummaryExpression;
        public string Collapsed;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiComponent newComponent = new StiGroupHeaderBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        static StiUndoRedoGroupHeaderBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoGroupHeaderBandInfo));
        }
        #endregion
    }
}
