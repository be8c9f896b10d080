/*
 * Builds three property-grid rows that each show a small toolbox icon next to a Design button,
 * which opens an editor for the first selected object. The shape row passes a StiShape to a cloud
 * shape designer, the sub-report row opens a modal sub-report editor, and the text row opens the
 * system text editor along with the designer's current report. The shape and sub-report rows build
 * their content in the constructor. The text row waits for its first Loaded event.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Editor;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace ObtaFen.PropertyGrid
{
    #region StiShapeEditorProperty
    [DesignTimeVisible(false)]
    public sealed class StiShapeEditorProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// Makes a two-column grid: a fixed 40-pixel column keeps the icon at the left, and the
        /// second column takes the remaining width for the button. The grid then becomes the
        /// property's Content.
        /// </summary>
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var image = StiControlsWpfImages.Toolbox.Shape(StiImageSize.Small).ToImage();
            image.HorizontalAlignment = HorizontalAlignment.Left;

            var button = new StiButton
            {
                Margin = new Thickness(0, 4, 0, 4),
                Height = 28,
                Content = StiLocalization.Get("Buttons", "Design") + "..."
            };
            // Puts the button in the second column. Without this, both children sit in column 0
            // and the button covers the icon.
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += OnDesignClick;

            grid.Children.Add(image);
            grid.Children.Add(button);
            Content = grid;
        }

        private void OnDesignClick(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops the routed event from bubbling up to the grid's
            // ancestor elements.
            e.Handled = true;
            // Only the first selected object is edited, even if several are selected. The direct
            // cast throws if that object is not a StiShape.
            new StiCloudShapeDesigner(Shell.designerControl).OnDoubleClick((StiShape)Objs[0]);
        }
        #endregion

        public StiShapeEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null, false, true, false)
        {
            Initialize();
        }
    }
    #endregion

    #region StiSubReportEditorProperty
    [DesignTimeVisible(false)]
    public sealed class StiSubReportEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var image = StiControlsWpfImages.Toolbox.SubReport(StiImageSize.Small).ToImage();
            image.HorizontalAlignment = HorizontalAlignment.Left;

            var button = new StiButton
            {
                Margin = new Thickness(0, 4, 0, 4),
                Height = 28,
                Content = StiLocalization.Get("Buttons", "Design") + "..."
            };
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += OnDesignClick;

            grid.Children.Add(image);
            grid.Children.Add(button);
            Content = grid;
        }

        private void OnDesignClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The `as` cast hands the launcher null, rather than throwing, when the first selected
            // object is not a StiSubReport.
            StiModalDialogLauncher.RunSubReportEditorWindow(Shell.designerControl, Objs[0] as StiSubReport, null, null);
        }
        #endregion

        public StiSubReportEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "SubReportPage")
        {
            Initialize();
        }
    }
    #endregion

    #region StiTextEditorProperty
    [DesignTimeVisible(false)]
    public sealed class StiTextEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var image = StiControlsWpfImages.Toolbox.Text(StiImageSize.Small).ToImage();
            image.HorizontalAlignment = HorizontalAlignment.Left;
            
            var button = new StiButton
            {
                Margin = new Thickness(0, 4, 0, 4),
                Height = 28, 
                Content = StiLocalization.Get("Buttons", "Design")
            };
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += OnDesignClick;

            grid.Children.Add(image);
            grid.Children.Add(button);
            Content = grid;
        }

        private void OnDesignClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The designer's current report is passed together with the text component. The direct
            // cast throws if the first selected object is not a StiText.
            StiModalDialogLauncher.RunSystemTextEditorWindow(Shell.designerControl, Shell.designerControl.Report, (StiText)Objs[0], null, null);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing before building means a later Loaded event does not run Initialize
            // again. This matters because Loaded can fire again when the element re-enters the
            // visual tree, and a second run would build a new grid to replace the content.
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        public StiTextEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null)
        {
            // The grid is built on the first Loaded event, not in the constructor, so the row
            // stays empty until it is loaded.
            Loaded += This_Loaded;
        }
    }
    #endregion
}
