/*
 * Stores a cross footer band's settings as public fields and rebuilds the band from them:
 * ConvertFrom instantiates StiCrossFooterBand and gives this object to SetUndoRedoState. The
 * license is validated once in the static constructor, before any member is reached.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoCrossFooterBandInfo : StiUndoRedoContainerInfo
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
        public bool KeepFooterTogether;
        public bool StartNewPage;
        public float StartNewPageIfLessThan;
        public bool PrintIfEmpty;
        public StiPrintOnEvenOddPagesType PrintOnEvenOddPages;
        public bool PrintOnAllPages;
        /// <summary>
        /// Width limits sit next to the height limits, and nothing here checks that a minimum stays
        /// at or below its maximum.
        /// </summary>
        public double MinWidth;
        public double MaxWidth;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiComponent newComponent = new StiCrossFooterBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        static StiUndoRedoCrossFooterBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoCrossFooterBandInfo));
        }
        #endregion
    }
}
