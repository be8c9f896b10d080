/*
 * Adds a text-format button to the designer's context tools on report pages. CreateTopMenuButton
 * stores the designer and returns the button only when some selected component is IStiText;
 * otherwise it returns null. Clicking the button closes the hosting context menu, records an undo
 * step, and opens the format editor on the first selected IStiTextFormat component. When the
 * dialog is accepted, the edited format is copied to every selected component that has a format,
 * and the designer redraws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;
using ObtaFen.Components.TextFormats;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;

namespace ObtaFen.ContextTools
{
    /// <summary>
    /// Contains methods for the contextual service for the text format of the text component.
    /// </summary>
    public sealed class StiCloudTextFormatCTService : StiCloudCTService
    {
        #region Properties
        /// <summary>
        /// Limits the service to report pages.
        /// </summary>
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Report;
            }
        }

        public override bool AllowTopPanel => true;
        
        /// <summary>
        /// Places the service in the Tools group.
        /// </summary>
        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Tools;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the type of the component with which this service works.
        /// </summary>
        public override Type GetInterfaceType()
        {
            // Tells the base class which components this service serves: those implementing
            // IStiText.
            return typeof(IStiText);
        }

        /// <summary>
        /// Creates the top menu button for the text format editor.
        /// </summary>
        /// <param name="designer">The designer instance<see cref="StiDesignerControl"/>.</param>
        public override RibbonSmallButton CreateTopMenuButton(StiDesignerControl designer)
        {
            // Stored in the inherited field, where the click handler reads it later.
            this.designer = designer;
            var components = designer.GetSelected();
            StiComponent component = null;
            foreach (StiComponent comp in components)
            {
                if (comp is IStiText)
                {
                    component = comp;
                    break;
                }
            }
            // Returning null means no button is offered when no selected component is IStiText.
            if (component != null)
            {
                // The tooltip drops '&' entirely, since a tooltip has no access key.
                var menuButton = new RibbonSmallButton
                {
                    MinWidth = 22,
                    Width = 22,
                    Height = 22,
                    Content = StiDesignerWpfImages.TextFormat16.Format().ToDesignerImage(),
                    ToolTip = StiLocalization.Get("MainMenu", "menuContextTextFormat").Replace("&", string.Empty)
                };
                menuButton.Click += ButtonTextFormat_Click;
                return menuButton;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Handles the event 'Click' of the button to call the editor of the text format.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The event data.</param>
        private void ButtonTextFormat_Click(object sender, RoutedEventArgs e)
        {
            var jobMenuItem = (RibbonSmallButton)sender;
            // The button's Tag must hold the CloudContextMenu that hosts it, or the cast throws.
            // The menu is closed before the modal editor opens.
            var menuItem = (CloudContextMenu)jobMenuItem.Tag;
            menuItem.IsOpen = false;

            // The undo point is recorded before the editor runs, so an undo restores the formats
            // from before this click.
            designer.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);

            var components = designer.GetSelected();
            StiComponent component = null;
            foreach (StiComponent comp in components)
            {
                if (comp is IStiTextFormat)
                {
                    component = comp;
                    break;
                }
            }

            // The editor works on the first selected IStiTextFormat component. It is owned by the
            // designer's root window, so it stays above that window.
            var form = new StiCloudTextFormatEditorWindow(designer, component as IStiTextFormat)
            {
                Owner = designer.Parameters.GetRootWindow()
            };

            // ShowDialog returns bool?, so only an explicit true applies the change; false or null
            // leaves the components untouched.
            if (form.ShowDialog() == true)
            {
                foreach (StiComponent comp in components)
                {
                    var formatComp = comp as IStiTextFormat;
                    if (formatComp != null)
                    {
                        // Each component that has a format, including the edited one, receives the
                        // result of Clone() on the edited format, cast to StiFormatService.
                        formatComp.TextFormat = (StiFormatService)((IStiTextFormat)component).TextFormat.Clone();
                    }
                }
                designer.Refresh();
            }
        }
        #endregion
    }
}
