/*
 * Adds a 26-by-26 top-menu button on every page type. When clicked, the button closes the context
 * menu it sits in and calls SelectPanel on the designer's properties panel service. The designer
 * is captured when the button is built so the click handler can reach it later.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.ContextTools
{
    public sealed class StiPropertiesCTService : StiCTService
    {
        public override StiPageType PageType => StiPageType.All;

        public override bool AllowTopPanel => false;

        public override StiCTServiceID GroupCategory => StiCTServiceID.Properties;

        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            // Kept in the inherited field because the click handler runs after this method
            // returns, so this must run before any click.
            this.designer = designer;

            var button = new StiButton2
            {
                Width = 26,
                Height = 26,
                Content = StiDesignerWpfImages.Actions.Properties().ToInteractiveImage(),
                ToolTip = StiLocalization.Get("Panels", "Properties"),
            };
            button.Click += ButtonProperties_Click;
            return button;
        }

        private void ButtonProperties_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            // Expects the button's Tag to hold the OfficeContextMenu that hosts it, or the cast
            // fails. The menu is closed before the panel is selected.
            var contextMenu = (OfficeContextMenu)button.Tag;
            contextMenu.IsOpen = false;

            designer.PropertiesPanelService.SelectPanel();
        }
    }
}
