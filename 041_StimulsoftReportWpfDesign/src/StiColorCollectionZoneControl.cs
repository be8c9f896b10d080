/*
 * Displays one numbered color row: a number label, the color's name, and a border painted with the
 * color. Setting Index or SelectedColor stores the value and calls Build, which rewrites all three
 * from the fields. A color picker button is created on the first mouse down on the root grid,
 * placed invisibly in grid column 3, and checked; when its color changes, the handler writes it
 * back through SelectedColor so the row redraws.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Represents the class that describes the zone of the color control.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColorCollectionZoneControl : System.Windows.Controls.UserControl, IComponentConnector
    {
        #region Fields
        /// <summary>
        /// Stays null until the row is first clicked; CreatColorBox creates it once.
        /// </summary>
        private StiColorButton colorBox;
        private int index;
        private System.Drawing.Color selectedColor;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
                Build();
            }
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public System.Drawing.Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }
            set
            {
                this.selectedColor = value;
                Build();
            }
        }
        #endregion

        /// <summary>
        /// Refreshes a control.
        /// </summary>
        public void Build()
        {
            // E.g. index 3 shows "3. ".
            tbNamber.Text = this.index + ". ";
            tbNameColor.Text = selectedColor.Name;

            this.border.Background = new SolidColorBrush(StiColorHelper.ColorToWpfColor(selectedColor));
        }

        public void CreatColorBox()
        {
            // The null check stops repeated clicks from adding more pickers to the grid.
            if (this.colorBox == null)
            {
                this.colorBox = new StiColorButton();
                // Opacity 0 hides the picker while it still stretches over column 3.
                this.colorBox.Opacity = 0;
                this.colorBox.SelectedColor = StiColorHelper.ColorToWpfColor(this.SelectedColor);
                this.colorBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                this.colorBox.SetValue(Grid.ColumnProperty, 3);
                this.colorBox.SelectedColorChanged += ColorBoxSelectedBrush;
                this.rootGrid.Children.Add(this.colorBox);
            }
        }

        #region EventHandlers
        private void ColorBoxSelectedBrush(object sender, RoutedEventArgs e)
        {
            // Assigning through the property rather than the field makes Build repaint the swatch
            // and name.
            this.SelectedColor = StiColorHelper.WpfColorToColor(this.colorBox.SelectedColor);
        }

        private void rootGridMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.CreatColorBox();
            // The picker is created on the first click and checked on every click.
            this.colorBox.IsChecked = true;
        }
        #endregion

        public StiColorCollectionZoneControl(int index, System.Drawing.Color color, Window window)
        {
            this.InitializeComponent();
            // In the designer the fields are left at their defaults and nothing is built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // The fields are set directly so that Build runs once here, not once per property
            // setter.
            this.index = index;
            this.selectedColor = color;
            this.Build();
        }
    }
}
