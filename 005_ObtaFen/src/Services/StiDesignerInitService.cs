/*
 * Base for services attached to a designer. Init stores the designer, Report reads the report
 * through it, and Dispose clears it. ApplyStyle and Localize do nothing unless overridden.
 */
using Stimulsoft.Report;

namespace ObtaFen.Services
{
    public abstract class StiDesignerInitService
	{
        #region Properties
        public StiReport Report
        {
            get
            {
                // Before Init or after Dispose the designer is null, so Report returns null
                // instead of throwing.
                if (this.Designer == null) return null;
                return this.Designer.Report;
            }
        }
		#endregion

        #region Fields
        public StiDesignerControl Designer;
        #endregion     

        #region Methods
        public virtual void ApplyStyle(StiGuiStandardStyle style)
        {
        }

        public virtual void Localize()
        {
        }

        public virtual void Init(StiDesignerControl designer)
        {
            this.Designer = designer;
        }

        public virtual void Dispose()
        {
            this.Designer = null;
        }
        #endregion
    }
}
