/*
 * Defines the common contract for context tools in the WPF report designer. Each subclass supplies
 * a page type, a group name, a position, a search type and a factory that builds its menu item for
 * a given designer. The category and the service type are sealed here, so every subclass registers
 * under this same base type and shares one localized category.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    [StiServiceCategoryBitmap(typeof(StiWpfCTService), "Stimulsoft.Report.WpfDesign.ImagesLight.Designer.ContextToolService.png", null,
        "Stimulsoft.Report.WpfDesign.ImagesDark.Designer.ContextToolService.png", null)]
    public abstract class StiWpfCTService : StiService
    {
        #region Properties
        public sealed override string ServiceCategory => StiLocalization.Get("Services", "categoryContextTools");

        public sealed override Type ServiceType => typeof(StiWpfCTService);

        public abstract StiPageType PageType { get; }

        public abstract string GroupCategory { get; }

        public abstract int Position { get; }
        #endregion

        #region Fields
        /// <summary>
        /// Subclasses set these fields in CreateMenuItem and read them later in their click
        /// handlers, so both fields hold the values from the most recent call.
        /// </summary>
        protected StiComponent component;
        protected StiWpfDesignerControl designer;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the type which is used to search a component.
        /// </summary>
        public abstract Type GetInterfaceType();
        #endregion

        #region Methods
        /// <summary>
        /// Returns menu item.
        /// </summary>
        /// <returns>Menu item.</returns>
        public abstract StiMenuItem CreateMenuItem(StiWpfDesignerControl designer);
        #endregion
    }
}
