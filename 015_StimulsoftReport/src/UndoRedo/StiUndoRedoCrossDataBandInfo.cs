/*
 * Captures a cross data band's settings in public fields, from layout and paging flags through
 * data source, relation, filter, sort, column and style names. ConvertFrom is the only method: it
 * makes a new StiCrossDataBand and passes this snapshot to SetUndoRedoState. The license check in
 * the static constructor runs before the first use of the type.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoCrossDataBandInfo : StiUndoRedoContainerInfo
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
        public bool StartNewPage;
        public float StartNewPageIfLessThan;
        public bool KeepGroupTogether;
        public bool KeepHeaderTogether;
        public bool KeepFooterTogether;
        public bool KeepChildTogether;
        public StiKeepDetails KeepDetails;
        /// <summary>
        /// Arrays and strings default to null, so a snapshot that never set Sort, the names or
        /// Filters carries null rather than an empty value.
        /// </summary>
        public string[] Sort;
        public bool PrintOnAllPages;
        public bool PrintIfDetailEmpty;
        public string DataSourceName;
        public string BusinessObjectGuid;
        public string DataRelationName;
        public StiFilterMode FilterMode;
        public StiFilterEngine FilterEngine;
        /// <summary>
        /// Only the array reference is held; this class makes no copy of the array, so later
        /// changes to its elements through another reference show up here too.
        /// </summary>
        public StiFilterInfo[] Filters;
        public bool FilterOn;
        public string EvenStyle;
        public string OddStyle;
        public bool RightToLeft;
        public double ColumnGaps;
        public double ColumnWidth;
        public int Columns;
        public int MinRowsInColumn;
        public StiColumnDirection ColumnDirection;
        public int LineThrough;
        public int Line;
        public int SelectedLine;
        public bool ResetDataSource;
        public bool CalcInvisible;
        public int CountData;
        public double MinWidth;
        public double MaxWidth;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiComponent newComponent = new StiCrossDataBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        static StiUndoRedoCrossDataBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoCrossDataBandInfo));
        }
        #endregion
    }
}
