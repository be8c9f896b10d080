/*
 * Shows the four corner radii of a StiCornerRadius property in one property-grid row.
 * GetDefaultValue reduces the selection to one shared value. Initialize then lays out TopLeft,
 * TopRight, BottomRight and BottomLeft side by side once the row is loaded.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiCornerRadiusProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// Returns the value shared by all selected objects, or a new StiCornerRadius as soon as
        /// one differs by Equals. Two equal radii give that value; one differing object gives the
        /// new instance. Null values are ignored, and at least one non-null value is required
        /// because the first entry is read directly.
        /// </summary>
        private StiCornerRadius GetDefaultValue()
        {
            var valueList = new List<StiCornerRadius>();
            foreach (object obj in this.Objs)
            {
                PropertyInfo property = obj.GetType().GetProperty(this.PropertyName);
                var dist = property.GetValue(obj, null) as StiCornerRadius;
                if (dist != null)
                    valueList.Add(dist);
            }

            var value = valueList[0];
            if (valueList.Count > 1)
            {
                for (int index = 1; index < valueList.Count; index++)
                {
                    StiCornerRadius val = valueList[index];
                    if (!value.Equals(val))
                    {
                        value = new StiCornerRadius();
                        break;
                    }
                }
            }

            return value;
        }

        private void Initialize()
        {
            var grid = CreateGrid(null, 32);
            var val = this.GetDefaultValue();

            var panel = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            panel.SetValue(Grid.ColumnProperty, 1);

            // Clockwise from top-left; each call gets the whole value, the member name and that
            // corner's current number.
            AddTextWithImage(ref panel, val, "TopLeft", val.TopLeft, null);
            AddTextWithImage(ref panel, val, "TopRight", val.TopRight, null);
            AddTextWithImage(ref panel, val, "BottomRight", val.BottomRight, null);
            AddTextWithImage(ref panel, val, "BottomLeft", val.BottomLeft, null);

            (panel.Children[0] as StiTextBox).Margin = new Thickness(0, 0, 3, 0);
            (panel.Children[1] as StiTextBox).Margin = new Thickness(0, 0, 3, 0);
            (panel.Children[2] as StiTextBox).Margin = new Thickness(0, 0, 3, 0);

            // The first three children get a right margin of 3 beforehand, so the fourth ends
            // flush.
            grid.Children.Add(panel);
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so the inputs are built only once, on the first Loaded event.
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        // Конструктор
        public StiCornerRadiusProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName) : base(propertyGrid, objs, propertyName)
        {
            this.Loaded += This_Loaded;
        }
    }
}
