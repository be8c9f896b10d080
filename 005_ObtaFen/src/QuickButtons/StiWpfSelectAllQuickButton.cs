/*
 * Quick button for bands that selects every component inside the band when clicked.
 */
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using ObtaFen.Dictionary;
using ObtaFen.Visuals;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfSelectAllQuickButton : StiWpfQuickButton
    {
        #region Properties
        public override string Name
        {
            get
            {
                // The tooltip text is the localized Select All caption passed through
                // StiHint.CreateHint.
                return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditSelectAll"));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the button once and reuses it. The component is replaced on every call, so the
        /// click targets the latest one.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;
            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton()
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.SelectAll()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.SelectAllPressed()),
                Tag = this
            };
            this.button.Click += new RoutedEventHandler(buttonClick);

            return this.button;
        }

        public StiWpfSelectAllQuickButton(StiDesignerControl designerControl):base (designerControl)
        {
        }

        /// <summary>
        /// The component must be a StiBand. The page is deselected after SelectAll so that only the
        /// band's contents stay selected, and then only the selection display is refreshed.
        /// </summary>
        void buttonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var selObject = this.component as StiBand;
            selObject.SelectAll();

            this.designerControl.Report.GetCurrentPage().IsSelected = false;
            StiVisualUpdater.SimpleUpdateOnlySelection(designerControl);
        }
        #endregion
    }
}
