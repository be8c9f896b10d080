using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.SL.PropertyGrid;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The brush box of a brush row: a check "Empty" (no fill) and the fill's colour; a picked colour gives a solid
    /// brush of it. Brush tells the brush and BrushChanged each change.
    /// </summary>
    public class PropertyGridBrushControl : StackPanel
    {
        #region Fields
        private readonly IStiPropertyGrid propertyGrid;
        private readonly PropertyGridCheckBox checkBoxEmpty = new PropertyGridCheckBox { Content = "Empty", Margin = new Thickness(3, 2, 2, 2) };
        private readonly PropertyGridColorButton colorButton = new PropertyGridColorButton { Height = 18, Margin = new Thickness(3, 2, 2, 2) };
        private StiBrush brush = new StiEmptyBrush();
        private bool isUpdating;
        #endregion

        #region Properties
        public IStiPropertyGrid PropertyGrid => propertyGrid;

        public StiBrush Brush
        {
            get { return brush; }
            set
            {
                brush = value ?? new StiEmptyBrush();
                isUpdating = true;
                checkBoxEmpty.IsChecked = brush is StiEmptyBrush;
                colorButton.SelectedBrush = new System.Windows.Media.SolidColorBrush(StiBrush.ToColor(brush).ToWpfColor());
                isUpdating = false;
            }
        }
        #endregion

        #region Events
        public event RoutedEventHandler BrushChanged;

        private void OnBrushChanged(StiBrush value)
        {
            Brush = value;
            BrushChanged?.Invoke(this, new RoutedEventArgs());
        }
        #endregion

        public PropertyGridBrushControl(IStiPropertyGrid propertyGrid)
        {
            this.propertyGrid = propertyGrid;
            checkBoxEmpty.CheckedChanged += (s, e) =>
            {
                if (isUpdating) return;
                OnBrushChanged(s.IsChecked ? new StiEmptyBrush() : new StiSolidBrush(StiBrush.ToColor(brush)));
            };
            colorButton.SelectedColorChanged += (s, e) => OnBrushChanged(new StiSolidBrush(e.Color.ToGdiColor()));
            Children.Add(checkBoxEmpty);
            Children.Add(colorButton);
        }
    }
}
