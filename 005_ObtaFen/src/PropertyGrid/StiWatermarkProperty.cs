/*
 * Shows a watermark icon beside a button that opens the page setup window on its watermark page
 * for the first selected object, which is cast to StiPage. Initialize builds this layout in the
 * constructor. The button's click shows the window modally and reports any exception through the
 * WPF exception provider.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.Images;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.PropertyGrid;
using Image = System.Windows.Controls.Image;
using StiButton = Stimulsoft.Controls.Wpf.ControlsV3.StiButton;

#endregion

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiWatermarkProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            // A fixed 40-pixel column holds the icon, and the second column takes the remaining
            // width for the button.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var image = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Layout.Watermark(StiImageSize.Large));
            image.HorizontalAlignment = HorizontalAlignment.Left;
            image.Margin = new Thickness(1, 0, 0, 0);
            
            var button = new StiButton
            {
                Margin = new Thickness(0, 4, 0, 4),
                Height = 28,
                Content = StiLocalization.Get("PropertyMain", "Watermark") + "...",
            };
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += new RoutedEventHandler(OnDesignClick);

            grid.Children.Add(image);
            grid.Children.Add(button);

            this.Content = grid;
        }

        private void OnDesignClick(object sender, RoutedEventArgs e)
        {
            // Handled is set first, so the click does not travel on to parent elements even when
            // opening the window fails.
            e.Handled = true;
            
            try
            {
                // The window edits the page itself; this property holds no value of its own and
                // writes nothing back.
                var window = new StiPageSetupWindow(Shell.designerControl, (StiPage)Objs[0], StiPageSetupWindow.StartPage.Watermark);
                // The owner is the window that contains the designer control, which keeps the
                // dialog above it.
                window.Owner = StiWindowHelper.FindWindow(Shell.designerControl);
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }
        #endregion

        public StiWatermarkProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Watermark")
        {
            Initialize();
        }
    }
}
