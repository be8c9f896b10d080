/*
 * Supplies a quick toggle button that selects everything in the band it is shown for. GetButtons
 * records the component and builds the button on the first call only. The click handler calls
 * SelectAll on that stored component as a band, marks the current page unselected, and refreshes
 * only the selection display.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows;

namespace ObtaFen.QuickButtons
{
    public sealed class StiCloudSelectAllQuickButton : StiCloudQuickButton
    {
        public StiCloudSelectAllQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }

        public override string Name
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditSelectAll"));
            }
        }

        public override RibbonCategoryQuickToggleButton GetButtons(StiComponent comp)
        {
            component = comp;
            // The button is built once and then reused, but component is reassigned before this
            // check, so a reused button acts on the component passed last.
            if (this.button != null) return this.button;
            
            button = new RibbonCategoryQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = StiDesignerWpfImages.QuickButtons.SelectAll().ToDesignerBitmapImage(),
                ImagePressed = StiDesignerWpfImages.QuickButtons.SelectAllPressed().ToDesignerBitmapImage(),
                Tag = this
            };
            button.Click += new RoutedEventHandler(buttonClick);
            return button;
        }

        private void buttonClick(object sender, RoutedEventArgs e)
        {            
            e.Handled = true;
            var comp = component as StiBand;
            comp.SelectAll();
            // After the band's SelectAll, the current page itself is marked not selected.
            designerControl.Report.GetCurrentPage().IsSelected = false;
            StiVisualUpdater.SimpleUpdateOnlySelection(designerControl);
        }
    }
}
