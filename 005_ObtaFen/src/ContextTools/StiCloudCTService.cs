/*
 * Abstract base for context-tool services: each one reports a page type and a grouping category,
 * and contributes a menu item, a top-panel button, or nothing (null) to the designer's context
 * menu.
 */
using System;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public abstract class StiCloudCTService
    {
        #region Properties
        public abstract StiPageType PageType { get; }

        /// <summary>
        /// False by default, which puts a service's item into the menu body instead of the top
        /// button row.
        /// </summary>
        public virtual bool AllowTopPanel
        {
            get
            {
                return false;
            }
        }

        public abstract StiCTServiceID GroupCategory { get; }
        #endregion

        #region Methods
        public virtual Type GetInterfaceType()
        {
            return null;
        }

        public virtual StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            return null;
        }

        public virtual RibbonSmallButton CreateTopMenuButton(StiDesignerControl designer)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Subclasses set this when they build their item, so their later click handlers can reach
        /// the designer.
        /// </summary>
        protected StiDesignerControl designer;
    }
}
