/*
 * Holds a group footer band's height limits, page number reset flag and keep-together flag.
 * ConvertFrom returns a new StiGroupFooterBand after calling its SetUndoRedoState with this
 * snapshot.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoGroupFooterBandInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        public bool ResetPageNumber;
        public double MinHeight;
        public double MaxHeight;
        public bool KeepGroupFooterTogether;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiComponent newComponent = new StiGroupFooterBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// LicenseManager.Validate runs once here, before the first instance is created or a static
        /// member is used.
        /// </summary>
        static StiUndoRedoGroupFooterBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoGroupFooterBandInfo));
        }
        #endregion
    }
}
