using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.ContextTools
{
    /// <summary>
    /// Base for one context menu contribution; a service gives a menu item, a top panel button, or
    /// neither by returning null.
    /// </summary>
    public abstract class StiCTService
    {
        #region Properties

        /// <summary>
        /// Gets the page type supported by this context menu item.
        /// </summary>
        public abstract StiPageType PageType { get; }

        /// <summary>
        /// Gets the category to which this context tool service belongs.
        /// </summary>
        public abstract StiCTServiceID GroupCategory { get; }

        /// <summary>
        /// Indicates whether this tool should appear on the top context panel.
        /// </summary>
        public virtual bool AllowTopPanel { get { return false; } }

        #endregion

        #region Fields

        /// <summary>
        /// The designer control that this context tool service operates on.
        /// </summary>
        protected StiDesignerControl designer;

        #endregion

        /// <summary>
        /// Gets the required component interface type for this service.
        /// </summary>
        public virtual Type GetInterfaceType()
        {
            // Null means no interface is required for the service.
            return null;
        }

        #region Methods

        /// <summary>
        /// Creates a context menu item associated with this context tool service.
        /// </summary>
        /// <param name="designer">The designer control for which the menu item is being created.</param>
        /// <returns>Null by default. Override to provide a specific menu item.</returns>
        public virtual StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            return null;
        }

        /// <summary>
        /// Creates the top panel button associated with this context tool service.
        /// </summary>
        /// <param name="designer">The designer control for which the button is being created.</param>
        /// <returns>A StiButton2 instance or null if the service is not available for the given designer.</returns>
        public virtual StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            return null;
        }

        #endregion
    }
}
