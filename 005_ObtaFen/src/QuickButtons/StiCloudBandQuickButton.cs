/*
 * Supplies a band quick button for the designer ribbon. The toggle button is built once and
 * reused, and a click saves an undo point and opens a modal band window for the current component.
 */
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows;

namespace ObtaFen.QuickButtons
{
	public sealed class StiCloudBandQuickButton : StiCloudQuickButton
	{
        #region Properties
        public override string Name => StiLocalization.Get("FormBand", "title");
        #endregion

        public StiCloudBandQuickButton(StiDesignerControl designerControl) : base(designerControl)
        {
        }

        #region Methods
        public override RibbonCategoryQuickToggleButton GetButtons(StiComponent comp)
        {
            // The component is stored before the cache check, so a reused button acts on the
            // latest component passed in.
            this.component = comp;
            if (this.button != null)
                return this.button;

            var bi = StiDesignerWpfImages.ToDesignerBitmapImage(StiDesignerWpfImages.QuickButtons.Band());
            var biPressed = StiDesignerWpfImages.ToDesignerBitmapImage(StiDesignerWpfImages.QuickButtons.BandPressed());
            this.button = new RibbonCategoryQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = bi,
                ImagePressed = biPressed,
                Tag = this
            };
            // The handler is attached only when the button is created, so reuse never subscribes
            // it twice.
            this.button.Click += buttonClick;

            return this.button;
        }

        private void buttonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Saves undo state before the dialog can change the component.
            this.designerControl.UndoRedoSave(StiLocalization.Get("FormBand", "title"), true);

            var window = new StiCloudBandWindow(this.designerControl, this.component, StiCloudDataSelectionControl.StartTab.DataSource)
            {
                Owner = this.designerControl.Parameters.GetRootWindow()
            };
            // Blocks until the window closes.
            window.ShowDialog();
        }
        #endregion
    }
}
