/*
 * Holds a child band's settings as plain public fields and turns them back into a component:
 * ConvertFrom builds a fresh StiChildBand and passes this object to its SetUndoRedoState. A static
 * constructor validates the license once, before the type is first used.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    [System.ComponentModel.LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiUndoRedoChildBandInfo : StiUndoRedoContainerInfo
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
        public bool KeepChildTogether;
        public bool PrintIfParentDisabled;
        #endregion

        #region Methods
        public override StiComponent ConvertFrom()
        {
            StiComponent newComponent = new StiChildBand();
            newComponent.SetUndoRedoState(this);
            return newComponent;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// If Validate throws here, the type initializer fails, and every later use of this class
        /// fails with it.
        /// </summary>
        static StiUndoRedoChildBandInfo()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(StiUndoRedoChildBandInfo));
        }
        #endregion
    }
}
