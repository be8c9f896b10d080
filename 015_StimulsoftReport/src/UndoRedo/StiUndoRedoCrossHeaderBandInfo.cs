using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiCrossHeaderBand component.
    /// </summary>
    public class StiUndoRedoCrossHeaderBandInfo : StiUndoRedoContainerInfo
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
        /// Gets or sets a value which indicates whether the header and a first object will try to print 
        /// on the page together.
        /// </summary>
        public bool KeepHeaderTogether;

        /// <summary>
        /// Gets or sets a value which indicates whether the component will break the page if a
        /// header band will not fit at the rest of the previous page.
        /// </summary>
        public bool StartNewPage;

        /// <summary>
        /// Gets or sets a value which indicates how much free space on a page is required
        /// to avoid starting a new page.
        /// </summary>
        public float StartNewPageIfLessThan;

        /// <summary>
        /// Gets or sets a value which indicates whether the component will be printed as empty
        /// if its content is empty.
        /// </summary>
        public bool PrintIfEmpty;

        /// <summary>
        /// Gets or sets a value which indicates whether the component should be printed on all pages
        /// while using buffer report.
        /// </summary>
        public bool PrintOnAllPages;

        /// <summary>
        /// Gets or sets the value which determines the parity of the pages, on which the component will be displayed.
        /// </summary>
        public Components.StiPrintOnEvenOddPagesType PrintOnEvenOddPages;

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
        /// Rebuilds a new band from this snapshot on every call, so repeated undo and redo steps
        /// never share one instance.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            StiHeaderBand component = new StiCrossHeaderBand();
            // The saved settings are applied only after the band exists, so they override whatever
            // the constructor set.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
