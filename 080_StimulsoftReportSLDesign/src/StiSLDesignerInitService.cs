using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// Base of the SL designer's services (panels, toolbars, undo/redo): the designer that a service's copy is
    /// joined to by Init, and what it says when the language changes.
    /// </summary>
    public abstract class StiSLDesignerInitService : StiService
    {
        #region Properties
        private StiSLDesignerControl designer;
        public virtual StiSLDesignerControl Designer
        {
            get { return designer; }
            set { designer = value; }
        }

        public override string ServiceCategory => StiLocalization.Get("Services", "categoryDesigner");

        public virtual StiReport Report => Designer?.Report;
        #endregion

        #region Methods
        public virtual void Localize()
        {
        }

        public virtual void Init(StiSLDesignerControl desControl)
        {
            Dispose();
            designer = desControl;
        }

        public virtual void Dispose()
        {
            designer = null;
        }
        #endregion
    }
}
