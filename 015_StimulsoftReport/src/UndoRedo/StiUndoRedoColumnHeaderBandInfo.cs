/*
 * Snapshot of a column header band's settings, kept in public fields that run no validation when
 * assigned. ConvertFrom creates a new StiColumnHeaderBand and calls its SetUndoRedoState with this
 * object, so the fields should be filled before that call. Unassigned fields stay false, zero or
 * their enum default.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoColumnHeaderBandInfo : StiUndoRedoContainerInfo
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
            // The local is typed as the concrete band, but the method still returns it as
            // StiComponent.
            StiColumnHeaderBand newComponent = new StiColumnHeaderBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Runs once, before the first instance is created or a static member is touched.
        /// </summary>
        static StiUndoRedoColumnHeaderBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoColumnHeaderBandInfo));
        }
        #endregion
    }
}
