/*
 * Base class for designer services bound to a StiWpfDesignerControl. Its category name is looked
 * up in localization, and its Report property reaches through the bound designer, giving null
 * while none is bound.
 */
#region Using directives

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

#endregion

namespace Stimulsoft.Report.WpfDesign
{
    public abstract class StiWpfDesignerInitService : StiService
    {
        #region Properties
        private StiWpfDesignerControl designer;
        public virtual StiWpfDesignerControl Designer
        {
            get
            {
                return this.designer;
            }
            set
            {
                this.designer = value;
            }
        }

        public override string ServiceCategory
        {
            get
            {
                return StiLocalization.Get("Services", "categoryDesigner");
            }
        }

        public virtual StiReport Report
        {
            get
            {
                if (this.Designer == null)
                    return null;

                return this.Designer.Report;
            }
            set
            {
                this.Designer.Report = value;
            }
        }
        #endregion

        #region Methods
        public virtual void ApplyStyle(StiGuiStandardStyle style)
        {

        }

        public virtual void Localize()
        {

        }

        /// <summary>
        /// Dispose runs with the field already holding the new designer and then clears it through
        /// the Designer setter. The field is assigned again afterwards; without that last step the
        /// service would end up unbound.
        /// </summary>
        public virtual void Init(StiWpfDesignerControl designer)
        {
            this.designer = designer;
            this.Dispose();
            this.designer = designer;
        }

        /// <summary>
        /// Clears the designer through the virtual property rather than the field, so an override
        /// of the Designer setter also sees the reset.
        /// </summary>
        public virtual void Dispose()
        {
            this.Designer = null;
        }
        #endregion
    }
}
