/*
 * Holds a column footer band's state as plain fields. It extends the container snapshot with the
 * band's page-number, height, page and column break, keep-together, even/odd page and
 * print-on-all-pages settings. ConvertFrom creates a new StiColumnFooterBand and passes this
 * object to the band's SetUndoRedoState, which applies the stored values. Each call yields a
 * separate band.
 */
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoColumnFooterBandInfo: StiUndoRedoContainerInfo
    {
        #region Methods
        /// <summary>
        /// Overrides the base method, which throws, so that a stored column footer can be turned
        /// back into a component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override StiComponent ConvertFrom()
        {
            var band = new StiColumnFooterBand();
            band.SetUndoRedoState(this);
            return band;
        }
        #endregion

        static StiUndoRedoColumnFooterBandInfo()
        {
            LicenseManager.Validate(typeof(StiUndoRedoColumnFooterBandInfo));
        }

        #region Fields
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
        #endregion
    }
}
