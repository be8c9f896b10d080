/*
 * Defines the abstract base for designer context-menu tools. Each subclass reports the component
 * interface it applies to, its page type, group and position, and adds its own menu item in
 * CreateMenuItem. All subclasses register under one service type and one localized category.
 */
using System;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.ContextTools
{
    #region StiCTService

    [StiServiceCategoryBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Designer.ContextToolService.png", "Stimulsoft.Report.Design.ImagesDark.Designer.ContextToolService.png")]
    public abstract class StiCTService : StiService
    {
        #region Methods       
        public abstract Type GetInterfaceType();

        public abstract void CreateMenuItem(StiDesignerControl designer);


        public abstract StiPageType PageType { get; }

        public abstract string GroupCategory { get; }

        public abstract int Position { get; }
        #endregion

        #region Properties
        public sealed override string ServiceCategory
        {
            get
            {
                return StiLocalization.Get("Services", "categoryContextTools");
            }
        }

        public sealed override Type ServiceType
        {
            get
            {
                return typeof(StiCTService);
            }
        }

        /// <summary>
        /// Per-call state that subclasses set in CreateMenuItem and read later from their click
        /// handlers.
        /// </summary>
        protected StiComponent Component { get; set; }

        protected StiDesignerControl Designer { get; set; }
        #endregion
    }
    #endregion
}
