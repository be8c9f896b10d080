/*
 * Serves as the base for designer-hosted services: Init stores the designer control, Dispose
 * clears it, and the Report, CurrentPage and Info properties all reach the report through that
 * stored designer. ApplyStyle and Localize do nothing here and are left for derived services to
 * override.
 */
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
    public abstract class StiDesignerInitService : StiService
    {
        #region Properties

        public override string ServiceCategory
        {
            get
            {
                return Base.Localization.Loc.Get("Services", "categoryDesigner");
            }
        }

        public virtual StiDesignerControl Designer { get; set; }


        public virtual StiReport Report
        {
            get
            {
                // Yields null until Init has supplied a designer, so Info is null then too.
                return Designer?.Report;
            }
            set
            {
                Designer.Report = value;
            }
        }

        public StiPage CurrentPage => Designer.Report.GetCurrentPage();
        public StiDesignerInfo Info => Report?.Info;
        #endregion

        #region Methods
        public virtual void ApplyStyle()
        {
        }

        public virtual void Localize()
        {
        }

        public virtual void Init(StiDesignerControl designer)
        {
            Designer = designer;
        }

        public virtual void Dispose()
        {
            Designer = null;
        }
        #endregion
    }
}
