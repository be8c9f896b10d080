/*
 * Shows one entry of a color list as a numbered label, the color's name and a filled swatch, and
 * lets the user replace that color. Setting Index or SelectedColor redraws all three parts through
 * Build. A mouse press on the root grid creates a hidden color button once and checks it; the
 * color picked there flows back into SelectedColor and so into the display.
 */
using Stimulsoft.Controls.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows.Input;

namespace ObtaFen.Components
{
    [DesignTimeVisible(false)]
    public partial class StiCloudColorCollectionZoneControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Created on the first mouse press only, then reused.
        /// </summary>
        RibbonColorButtonV2 colorBox;
        int index;
        System.Drawing.Color selectedColor;

        #endregion

        #region Properties

        public int Index
        {
            get 
            {
                return index;
            }
            // Each assignment redraws the labels and swatch at once.
            set
            {
                this.index = value;
                Build();
            }
        }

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

        public StiCloudColorCollectionZoneControl(int index, System.Drawing.Color color)
        {            
            InitializeComponent();

            // In the designer the fields keep their defaults and Build is skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.index = index;
            this.selectedColor = color;            
            Build();
        }

        public void Build()
        {
            // Index 3 gives the text "3. ".
            this.labelNamber.Text = this.index + ". ";
            this.labelNameColor.Text = this.selectedColor.Name;            
            this.border.Fill = new System.Windows.Media.SolidColorBrush(StiColorHelper.ColorToWpfColor(selectedColor));
        }

        public void CreateColorBox()
        {
            // The null check keeps one button and one handler per control, however often the grid
            // is clicked.
            if (colorBox == null)
            {
                // Opacity 0 makes the button invisible while it still stretches over column 3.
                colorBox = new RibbonColorButtonV2 { SelectedColor = StiColorHelper.ColorToWpfColor(SelectedColor), Opacity = 0, HorizontalAlignment = HorizontalAlignment.Stretch };
                colorBox.SetValue(Grid.ColumnProperty, 3);
                colorBox.SelectedColorChanged += ColorBoxSelectedBrush;
                this.rootGrid.Children.Add(colorBox);
            }
        }

        private void ColorBoxSelectedBrush(object sender, RoutedEventArgs e)
        {
            // Assigning the property, not the field, makes Build run with the new color.
            this.SelectedColor = colorBox.SelectedColor.ToGdiColor();
        }

        private void rootGridMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops it from reaching parent elements.
            e.Handled = true;
            CreateColorBox();            
            this.colorBox.IsChecked = true;
        }
    }
}
