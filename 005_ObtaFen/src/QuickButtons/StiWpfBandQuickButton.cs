/*
 * Supplies a designer quick button that opens the band settings dialog for a selected component.
 * GetButtons stores the component it is given and builds one toggle button, reusing it on later
 * calls. Clicking the button records an undo step and then shows the band window modally, opened
 * on its data source tab and owned by the designer's root window.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Loc = Stimulsoft.Base.Localization.StiLocalization;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfBandQuickButton : StiWpfQuickButton
    {
        public override string Name => Loc.Get("FormBand", "title");

        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;
            // Later calls only retarget the cached button to the new component; the click handler
            // is attached once, so it is never wired twice.
            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.Band()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.BandPressed()),
                Tag = this
            };
            this.button.Click += new RoutedEventHandler(this.Button_Click);

            return this.button;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The undo step is saved before the dialog opens, so any edits made in the dialog can
            // be rolled back together.
            this.designerControl.UndoRedoSave(Loc.Get("FormBand", "title"), true);

            var formBand = new StiBandWindow(this.designerControl, this.component, StiDataSelectionControl.StartTab.DataSource) { Owner = this.designerControl.Parameters.GetRootWindow() };
            formBand.ShowDialog();
        }

        public StiWpfBandQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }
    }
}
