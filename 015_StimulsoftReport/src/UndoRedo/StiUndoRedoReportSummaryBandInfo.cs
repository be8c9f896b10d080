/*
 * Holds a report summary band's state. It extends the container snapshot with the page-number
 * reset, height limits, print-at-bottom flag, page and column breaks, skip-first flag, break
 * threshold, keep-together flag and print-if-empty setting.
 */
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoReportSummaryBandInfo: StiUndoRedoContainerInfo
    {
        #region Methods
        /// <summary>
        /// Creates a new StiReportSummaryBand and lets its SetUndoRedoState copy these fields in,
        /// so each call returns a distinct band. This replaces the throwing base method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override StiComponent ConvertFrom()
        {
            var band = new StiReportSummaryBand();
            band.SetUndoRedoState(this);
            return band;
        }
        #endregion

        static StiUndoRedoReportSummaryBandInfo()
        {
            LicenseManager.Validate(typeof(StiUndoRedoReportSummaryBandInfo));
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
        public bool KeepReportSummaryTogether;
        public bool PrintIfEmpty;
        #endregion
    }
}
