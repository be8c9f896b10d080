/*
 * Stores a band's height limits, page number reset flag and vertical alignment, and rebuilds a
 * component from them.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoStaticBandInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        public bool ResetPageNumber;
        public double MinHeight;
        public double MaxHeight;
        public Stimulsoft.Base.Drawing.StiVertAlignment VertAlignment;
		#endregion

		#region Methods

        public override StiComponent ConvertFrom()
        {
            // The band created here is an StiOverlayBand, and this snapshot is passed to its
            // SetUndoRedoState.
            StiComponent newComponent = new StiOverlayBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
		#endregion

        #region Constructors
        static StiUndoRedoStaticBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoStaticBandInfo));
        }
        #endregion
    }
}
