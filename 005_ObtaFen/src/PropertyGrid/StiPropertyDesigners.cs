/*
 * Provides three property-grid editors for the report designer, each built as a StiProperty whose
 * constructor calls Initialize to set the control's Content. The signature editor shows an icon
 * beside a Design button, which opens the cloud electronic signature designer on the first
 * selected object. The two heatmap editors show an expander and build their inner editors in its
 * ExpandedChanged handler, reading settings from the first selected object cast to StiMapStyle.
 * The grouped variant keeps those settings in a field, so its colors button can later open a
 * collection editor on the same object.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;


namespace ObtaFen.PropertyGrid
{
    #region StiSignatureEditorProperty
    
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiSignatureEditorProperty : StiProperty
    {
        /// <summary>
        /// Builds a two-column layout: a fixed 40-pixel column for the icon and a star column that
        /// gives the remaining width to the Design button.
        /// </summary>
        private void Initialize()
        {
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new System.Windows.GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            Image image = StiControlsWpfImages.Toolbox.ElectronicSignature().ToImage();
            image.HorizontalAlignment = HorizontalAlignment.Left;

            StiButton button = new StiButton
            {
                Margin = new Thickness(0, 4, 0, 4),
                Height = 28,
                Content = StiLocalization.Get("Buttons", "Design")
            };
            // Only the button is moved to column 1; the image has no column set and stays in
            // column 0.
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += OnEditorClick;

            grid.Children.Add(image);
            grid.Children.Add(button);

            Content = grid;
        }

        #region Methods
        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // Marking the routed click as handled stops it from bubbling further up the visual
            // tree.
            e.Handled = true;
            // Only Objs[0] is edited, so with several selected objects the rest are ignored; the
            // cast throws if that object is not a StiComponent.
            new StiCloudElectronicSignatureDesigner(Shell.designerControl).OnDoubleClick((StiComponent)Objs[0]);
        }
        #endregion

        #region Constructors

        public StiSignatureEditorProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid) 
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            // Initialize runs after the base constructor has received the grid, objects and
            // property name.
            this.Initialize();
        }
        #endregion
    }
    #endregion

    #region StiHeatmapProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiHeatmapProperty : StiProperty
    {
        private void Initialize()
        {
            // The -4 horizontal margins let the expander extend 4 pixels past each side of its
            // slot; the header is the localized property name.
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(PropertyName),
            };
            expander.ExpandedChanged += OnExpandedChanged;

            Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // The handler detaches itself on its first call, and IsBuild separately guards against
            // the panel being built twice.
            expander.ExpandedChanged -= OnExpandedChanged;

            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            // The cast throws if the first selected object is not a StiMapStyle; only that
            // object's Heatmap is edited.
            var defaultValue = ((StiMapStyle)Objs[0]).Heatmap;

            var panel = new StackPanel { Margin = new Thickness(0, 2, 2, 2) };

            // Each helper gets the heatmap object and a property name, so edits go to that
            // sub-object; colors are converted to WPF colors for display.
            AddColorButton(ref panel, defaultValue, "Color", defaultValue.Color.ToWpfColor());
            AddColorButton(ref panel, defaultValue, "ZeroColor", defaultValue.ZeroColor.ToWpfColor());
            AddComboBoxEnum(ref panel, defaultValue, "Mode", typeof(StiHeatmapFillMode), defaultValue.Mode);

            expander.Content = panel;
        }

        #region Constructors

        public StiHeatmapProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Heatmap", false, true, false)
        {
            this.Initialize();
        }
        #endregion
    }
    #endregion
    
    #region StiHeatmapWithGroup

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiHeatmapWithGroupProperty : StiProperty
    {
        /// <summary>
        /// Null until the expander's panel is built; after that, the colors dialog opened by
        /// OnEditorClick edits this same object.
        /// </summary>
        StiHeatmapWithGroupStyleData defaultValue;

        private void Initialize()
        {
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(PropertyName),
            };
            expander.ExpandedChanged += OnExpandedChanged;

            Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnExpandedChanged;

            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            this.defaultValue = ((StiMapStyle)Objs[0]).HeatmapWithGroup;

            var panel = new StackPanel { Margin = new Thickness(0, 2, 2, 2) };

            this.AddColorsButton(panel);
            this.AddColorButton(ref panel, this.defaultValue, "ZeroColor", this.defaultValue.ZeroColor.ToWpfColor());
            this.AddComboBoxEnum(ref panel, this.defaultValue, "Mode", typeof(StiHeatmapFillMode), this.defaultValue.Mode);

            expander.Content = panel;
        }

        private void AddColorsButton(StackPanel panel)
        {
            // The text box in column 1 is read-only and shows only a bracketed category label, so
            // the Colors list is edited solely through the dialog.
            var grid = this.AddGridEx("HeatmapWithGroup", this.defaultValue, 32);

            var button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "...",
            };
            button.Click += this.OnEditorClick;

            var textBox = new StiTextBox
            {
                AdditionalData = button,
                IsReadOnly = true,
                VerticalAlignment = VerticalAlignment.Center,
                Text = $"[{StiLocalization.Get("PropertyCategory", "ColorsCategory")}]"
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            grid.Children.Add(textBox);
            panel.Children.Add(grid);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Opens a modal editor on the Colors property of the stored settings; ShowDialog
            // blocks until it closes, and the owner keeps it above the designer's root window.
            var collectionWindow = new StiColorCollectionEditorWindow(Shell.designerControl, this.defaultValue, "Colors")
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            collectionWindow.ShowDialog();
        }

        #region Constructors

        public StiHeatmapWithGroupProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "HeatmapWithGroup", false, true, false)
        {
            this.Initialize();
        }
        #endregion
    }
    #endregion
}
