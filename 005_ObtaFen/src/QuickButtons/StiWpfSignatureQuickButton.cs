/*
 * Quick button for signature components that shows a themed context menu next to the button when
 * it is clicked.
 */
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Exceptions;
using ObtaFen.Images;
using ObtaFen.Dictionary;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfSignatureQuickButton : StiWpfQuickButton
    {
        #region Properties
        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiSignature");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Built on the first call with the image quick-button icons and then cached; later calls
        /// only replace the target component.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;
            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton()
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.Image()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.ImagePressed()),
                Tag = this
            };
            this.button.Click += new RoutedEventHandler(buttonClick);

            return this.button;
        }

        public StiWpfSignatureQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {   
        }

        /// <summary>
        /// The menu's Tag holds the current component, and the theme is applied before the menu
        /// opens at the right of the button. Any exception thrown while building or opening the
        /// menu is shown through the WPF exception provider instead of leaving the click handler.
        /// </summary>
        void buttonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var contextMenu = new StiContextMenu() { Tag = this.component };

                StiWpfV3ThemeHelper.InitTheme(contextMenu);

                contextMenu.PlacementTarget = this.button;
                contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                contextMenu.IsOpen = true;
            }
            catch (System.Exception ex)
            {
                Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(ex);
            }
        }
        #endregion
    }
}
