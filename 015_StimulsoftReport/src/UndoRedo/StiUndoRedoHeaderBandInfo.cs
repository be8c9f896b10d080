/*
 * Records a header band's settings in public fields: height limits, page and column break flags,
 * start-new-page rules and print options. ConvertFrom creates a StiHeaderBand and applies this
 * snapshot through SetUndoRedoState.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoHeaderBandInfo : StiUndoRedoContainerInfo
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
        /// <summary>
        /// BreakIfLessThan and StartNewPageIfLessThan are float, while the height limits are
        /// double.
        /// </summary>
        public float BreakIfLessThan;
        public bool KeepHeaderTogether;
        public bool StartNewPage;
        public float StartNewPageIfLessThan;
        public bool PrintIfEmpty;
        public bool PrintOnAllPages;
        public StiPrintOnEvenOddPagesType PrintOnEvenOddPages;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiHeaderBand newComponent = new StiHeaderBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        static StiUndoRedoHeaderBandInfo()
        {
            // Any use of the class triggers this check first; a LicenseException thrown here
            // reaches callers wrapped in a TypeInitializationException.
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoHeaderBandInfo));
        }
        #endregion
    }
}
