/*
 * Abstract base for designer services: Init stores the designer control, Dispose clears it, and
 * the Report, CurrentPage and Info properties all read through that stored designer, while
 * ApplyStyle and Localize are empty hooks that subclasses can override.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace ObtaFen
{
    public abstract class StiDesignerInitService : StiService
    {
        #region StiService
        /// <summary>
        /// The category name is looked up in the localization tables, so it follows the active UI
        /// language.
        /// </summary>
        public override string ServiceCategory => Loc.Get("Services", "categoryDesigner");
        #endregion

        #region Properties
        public virtual StiDesignerControl Designer { get; set; }

        public virtual StiReport Report
        {
            get => this.Designer?.Report;
            set => this.Designer.Report = value;
        }

        /// <summary>
        /// Unlike the Report getter, this dereferences Designer without a null check, so it needs
        /// Init to have run.
        /// </summary>
        public StiPage CurrentPage => this.Designer.Report.GetCurrentPage();

        public StiDesignerInfo Info => this.Report?.Info;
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
            this.Designer = designer;
        }

        public virtual void Dispose()
        {
            // After this, Report and Info return null, while CurrentPage and the Report setter
            // need another Init.
            this.Designer = null;
        }
        #endregion
    }
}
