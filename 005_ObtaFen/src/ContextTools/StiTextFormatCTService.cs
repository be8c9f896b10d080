/*
 * Supplies a top-panel tools button for dashboard pages that opens the text format editor and
 * applies the chosen format to the selected components that support one. CreateTopMenuButton
 * stores the designer that the click handler later uses. It offers the button only when the
 * selection holds a component that is both IStiText and IStiTextFormat. The click handler closes
 * the context menu held in the button's Tag and saves an undo point. It then edits the first
 * format-capable component's format in a modal dialog and, on OK, assigns that format to each
 * format-capable component in the selection.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Components.TextFormats;
using ObtaFen.Images;
using ObtaFen;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components.TextFormats;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.ContextTools
{
    public sealed class StiTextFormatCTService : StiCTService
    {
        #region StiCTService

        public override StiPageType PageType => StiPageType.Dashboard;

        public override bool AllowTopPanel => true;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Tools;

        public override Type GetInterfaceType()
        {
            return typeof(IStiText);
        }

        /// <summary>
        /// Returns no button unless at least one selected component implements IStiText and
        /// IStiTextFormat.
        /// </summary>
        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            // The designer kept here is the one the click handler reads, so the button must be
            // created before it can be clicked.
            this.designer = designer;
            var components = designer.GetSelected();
            StiComponent component = null;
            foreach (StiComponent itemComponent in components)
            {
                if (itemComponent is IStiText && itemComponent is IStiTextFormat)
                {
                    component = itemComponent;
                    break;
                }
            }

            if (component != null)
            {
                var button = new StiButton2
                {
                    Width = 26,
                    Height = 26,
                    Content = StiDesignerWpfImages.Actions.TextFormat().ToInteractiveImage(),
                    ToolTip = StiLocalization.Get("MainMenu", "menuContextTextFormat").Replace("&", string.Empty)
                };
                button.Click += ButtonTextFormat_Click;

                return button;
            }
            return null;
        }

        #endregion

        #region Methods

        private void ButtonTextFormat_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            // The button's Tag must already hold the OfficeContextMenu that contains it, or the
            // cast throws; the menu is closed before the modal editor opens.
            var contextMenu = (OfficeContextMenu)button.Tag;
            contextMenu.IsOpen = false;
            this.designer.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);
            var components = this.designer.GetSelected();
            StiComponent component = null;
            // This search requires only IStiTextFormat, so the template may differ from the
            // component that made the button appear; if nothing matches, the editor receives null.
            foreach (StiComponent itemComponent in components)
            {
                if (itemComponent is IStiTextFormat)
                {
                    component = itemComponent;
                    break;
                }
            }

            // The dialog is owned by the designer's root window and blocks until it closes.
            var win = new StiTextFormatEditorWindow(this.designer, component as IStiTextFormat) { Owner = this.designer.Parameters.GetRootWindow() };
            // Nothing is applied and no refresh happens unless the dialog returns true; the undo
            // point saved above remains either way.
            if (win.ShowDialog() == true)
            {
                foreach (StiComponent itemComponent in components)
                {
                    var textComponent = itemComponent as IStiTextFormat;
                    if (textComponent != null)
                        textComponent.TextFormat = (StiFormatService)((component as IStiTextFormat).TextFormat).Clone();
                }

                this.designer.Refresh();
            }
        }
        #endregion
    }
}
