/*
 * Base for designer services: Init stores the designer control, Report reads its report through it
 * and returns null when none is set, Dispose clears that reference, and ApplyStyle and Localize do
 * nothing here.
 */
using Stimulsoft.Report;

namespace ObtaFen.Services
{
    public abstract class StiCloudDesignerInitService
    {
        public StiDesignerControl Designer;

        public StiReport Report
        {
            get
            {
                if (Designer == null) return null;
                return Designer.Report;
            }
        }

        public virtual void ApplyStyle(StiGuiStandardStyle style) { }

        public virtual void Localize() { }

        public virtual void Init(StiDesignerControl designer)
        {
            Designer = designer;
        }

        public virtual void Dispose()
        {
            Designer = null;
        }
    }
}
