/*
 * Keeps an empty band's settings, including even and odd style names and a size mode, in public
 * fields; ConvertFrom builds a new StiEmptyBand and applies them by passing this object to
 * SetUndoRedoState.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoEmptyBandInfo : StiUndoRedoContainerInfo
    {
        #region Fields
        public bool ResetPageNumber;
        public double MinHeight;
        public double MaxHeight;
        /// <summary>
        /// Style names are plain strings and stay null when left unset.
        /// </summary>
        public string EvenStyle;
        public string OddStyle;
        public StiEmptySizeMode SizeMode;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiComponent newComponent = new StiEmptyBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        static StiUndoRedoEmptyBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoEmptyBandInfo));
        }
        #endregion
    }
}
