using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiCrossGroupHeaderBand component.
    /// </summary>
    public class StiUndoRedoCrossGroupHeaderBandInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets the value which indicates whether to reset page number when printing header breakage.
        /// </summary>
        public bool ResetPageNumber;

        /// <summary>
        /// Gets or sets the minimum height of the component.
        /// </summary>
        public double MinHeight;

        /// <summary>
        /// Gets or sets the maximum height of the component.
        /// </summary>
        public double MaxHeight;

        /// <summary>
        /// Gets or sets the value which indicates whether to place the band at the bottom of the page.
        /// </summary>
        public bool PrintAtBottom;

        /// <summary>
        /// Gets or sets the value which indicates whether to start new page before printing of the band.
        /// </summary>
        public bool NewPageBefore;

        /// <summary>
        /// Gets or sets the value which indicates whether to start new page after printing of the band.
        /// </summary>
        public bool NewPageAfter;

        /// <summary>
        /// Gets or sets the value which indicates whether to start new column before printing of the band.
        /// </summary>
        public bool NewColumnBefore;

        /// <summary>
        /// Gets or sets the value which indicates whether to start new column after printing of the band.
        /// </summary>
        public bool NewColumnAfter;

        /// <summary>
        /// Gets or sets a value which indicates whether the component should be rendered on the first page.
        /// </summary>
        public bool SkipFirst;

        /// <summary>
        /// Gets or sets a value which indicates when the band can begin the breaking.
        /// </summary>
        public float BreakIfLessThan;

        /// <summary>
        /// Gets or sets the value which indicates whether the header and the first object of group will try to
        /// print on the page together.
        /// </summary>
        public bool KeepGroupHeaderTogether;

        /// <summary>
        /// Gets or sets the value which indicates whether the header and one first group will try to print 
        /// on the page together. 
        /// </summary>
        public bool KeepGroupTogether;

        /// <summary>
        /// Gets or sets the value which indicates whether the component will break the page if a
        /// header band will not fit at the rest of the previous page.
        /// </summary>
        public bool StartNewPage;

        /// <summary>
        /// Gets or sets the value which indicates in what sort direction the components will be printed.
        /// </summary>
        public Components.StiGroupSortDirection SortDirection;


        /// <summary>
        /// Gets or sets the value which indicates in what sort direction the components will be printed.
        /// </summary>
        public Components.StiGroupSortDirection SummarySortDirection;
        /// <summary>
        /// Gets or sets a value which indicates in what summary type the component will be printed.
        /// </summary>
        public Components.StiGroupSummaryType SummaryType;

        /// <summary>
        /// Gets or sets a value which indicates whether the summary component should be printed on all pages
        /// while using buffer report.
        /// </summary>
        public bool PrintOnAllPages;

        /// <summary>
        /// Gets or sets a value which indicates in what row the value will be shown.
        /// </summary>
        public int Line;

        /// <summary>
        /// Gets or sets value which defines row separation value.
        /// </summary>
        public string Condition;

        /// <summary>
        /// Gets or sets summary expression.
        /// </summary>
        public string SummaryExpression;

        /// <summary>
        /// Expression to calculate the value which indicates whether the component will be shown in 
        /// collapsed state in the process of report document viewing.
        /// </summary>
        public string Collapsed;

        /// <summary>
        /// Gets or sets the minimum width of the component.
        /// </summary>
        public double MinWidth;

        /// <summary>
        /// Gets or sets the maximum width of the component.
        /// </summary>
        public double MaxWidth;
        #endregion

        /// <summary>
        /// Rebuilds a new cross group header band from this snapshot, so each undo or redo step
        /// gets its own instance rather than reusing one held elsewhere.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            // The band is built first so that its constructor defaults are in place before the
            // saved values are applied over them.
            StiCrossGroupHeaderBand component = new StiCrossGroupHeaderBand();
            // Applying the state after construction means the snapshot's values, such as
            // MinHeight, MaxHeight, SortDirection and Condition, replace the defaults; reversing
            // these two steps would leave the defaults in place.
            component.SetUndoRedoState(this);

            // The caller receives a component that is not yet attached to any page or container.
            return component;
        }
    }
}
