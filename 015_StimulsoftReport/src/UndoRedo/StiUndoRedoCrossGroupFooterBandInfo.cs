/*
 * Small snapshot of a cross group footer band: height and width limits, one keep-together flag and
 * the page number reset flag. ConvertFrom creates a StiCrossGroupFooterBand and hands it this
 * object through SetUndoRedoState.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoCrossGroupFooterBandInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        public bool ResetPageNumber;
        public double MinHeight;
        public double MaxHeight;
        public bool KeepGroupFooterTogether;
        public double MinWidth;
        public double MaxWidth;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiComponent newComponent = new StiCrossGroupFooterBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        static StiUndoRedoCrossGroupFooterBandInfo()
        {
            // A failed validation here surfaces as a type initialization error on the first use of
            // the class.
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoCrossGroupFooterBandInfo));
        }
        #endregion
    }
}
