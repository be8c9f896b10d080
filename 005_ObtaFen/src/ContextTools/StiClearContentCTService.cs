using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.ContextTools
{
    /// <summary>
    /// Context tool service that puts a Clear Contents button on the top panel of the context menu
    /// for text components.
    /// </summary>
    public class StiClearContentCTService : StiCTService
    {
        #region StiCTService override

        /// <summary>
        /// Gets the page type supported by this context tool service.
        /// </summary>
        public override StiPageType PageType { get { return StiPageType.Page; } }

        /// <summary>
        /// Indicates whether this tool should appear on the top context panel.
        /// </summary>
        public override bool AllowTopPanel { get { return true; } }

        /// <summary>
        /// Gets the category to which this context tool service belongs.
        /// </summary>
        public override StiCTServiceID GroupCategory { get { return StiCTServiceID.Tools; } }

        /// <summary>
        /// Gets the required component interface type for this service.
        /// </summary>
        public override System.Type GetInterfaceType()
        {
            // Only components that implement IStiText get this service offered.
            return typeof(IStiText);
        }

        /// <summary>
        /// Creates the top panel button for clearing content from a component.
        /// </summary>
        /// <param name="designer">The designer control for which the button is being created.</param>
        /// <returns>A StiButton2 instance with all properties initialized.</returns>
        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;

            var components = designer.GetSelected();

            // The button appears if any selected item is text-capable, not just the first one; a
            // selection with no IStiText item yields null and no button.
            StiComponent component = null;

            foreach (StiComponent comp in components)
            {
                if (comp is IStiText)
                {
                    component = comp;
                    break;
                }
            }

            if (component != null)
            {
                var button = new StiButton2
                {
                    Width = 26,
                    Height = 26,
                    Content = StiControlsWpfImages.Editor.ClearContent().ToInteractiveImage(),
                    ToolTip = StiLocalization.Get("MainMenu", "menuEditClearContents").Replace("&", "_")
                };
                button.Click += ButtonClearContents_Click;
                return button;
            }

            return null;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The menu helper stores the owning context menu in the button's Tag, so this handler
        /// fails with an invalid cast if the button is used outside that menu.
        /// </summary>
        private void ButtonClearContents_Click(object sender, System.EventArgs e)
        {
            var button = (System.Windows.Controls.Button)sender;
            var contextMenu = (OfficeContextMenu)button.Tag;

            // The menu is closed before the edit so it does not stay open over the refreshed page.
            contextMenu.IsOpen = false;
            // The undo snapshot is taken before clearing so the operation can be undone.
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            // Clears contents on the whole current page, not only on the selected components.
            designer.Report.GetCurrentPage().ClearContents();
            designer.Refresh();
        }

        #endregion
    }
}
