/*
 * Shows a VertAlignment editor row of three image buttons (top, center and bottom) and stores the
 * chosen StiVertAlignment by reflection in every selected object. CreateEditor creates the buttons
 * and marks the one matching a lone selected object's value. It then routes all three Click events
 * to topAlignment_Click, which keeps the clicked button as the only checked one and passes its
 * value to SetNewValue. SetNewValue writes the property on each object before one UpdateReport
 * call and a change notification to the property grid.
 */
using System.Windows;
using Stimulsoft.Report.SL.PropertyGrid;
using System.Windows.Media;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiVertAlignmentProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Together these form a hand-managed radio group; topAlignment_Click keeps them
        /// consistent.
        /// </summary>
        private PropertyGridCheckedButton topAlignment;
        private PropertyGridCheckedButton centerAlignment;
        private PropertyGridCheckedButton bottomAlignment;
       #endregion

        #region Methods
        /// <summary>
        /// Shared Click handler for the three buttons; the sender comparison decides which
        /// alignment is written.
        /// </summary>
        private void topAlignment_Click(object sender, RoutedEventArgs e)
        {
            // If the clicked button reads IsChecked false when the event arrives, it is re-checked
            // and the method returns without writing anything, so the clicked button always ends
            // up checked.
            if (((PropertyGridCheckedButton)sender).IsChecked == false)
            {
                ((PropertyGridCheckedButton)sender).IsChecked = true;
                return;
            }

            // Every button is unchecked, then the sender alone is checked. For example, clicking
            // bottom while center is shown leaves bottom checked and writes
            // StiVertAlignment.Bottom.
            topAlignment.IsChecked = false;
            centerAlignment.IsChecked = false;
            bottomAlignment.IsChecked = false;

            if (sender == topAlignment)
            {
                topAlignment.IsChecked = true;
                SetNewValue(StiVertAlignment.Top);
            }
            else if (sender == centerAlignment)
            {
                centerAlignment.IsChecked = true;
                SetNewValue(StiVertAlignment.Center);
            }
            else if (sender == bottomAlignment)
            {
                bottomAlignment.IsChecked = true;
                SetNewValue(StiVertAlignment.Bottom);
            }
        }

        protected override void SetNewValue(object value)
        {
            var val = (StiVertAlignment)value;

            for (int index = 0; index < this.objs.Length; index++)
            {
                var objType = this.objs[index].GetType();
                // VertAlignment is a fixed name here; propertyName is not used because the
                // constructor gives the base null for it.
                var objProperty = objType.GetProperty("VertAlignment");
                objProperty.SetValue(this.objs[index], val, null);
            }

            // The report update and grid notification happen once, after all objects hold the new
            // value.
            UpdateReport(false, true, false);
            propertyGrid.OnChangeValue();
        }

        private void SetDefaultValue()
        {
            // No button starts checked when zero or several objects are selected, or when the
            // value is none of Top, Center or Bottom.
            if (this.objs.Length == 1)
            {
                var objType = this.objs[0].GetType();
                var objProperty = objType.GetProperty("VertAlignment");
                var objPropertyValue = (StiVertAlignment)objProperty.GetValue(this.objs[0], null);

                if (objPropertyValue == StiVertAlignment.Top)
                    topAlignment.IsChecked = true;

                else if (objPropertyValue == StiVertAlignment.Center)
                    centerAlignment.IsChecked = true;

                else if (objPropertyValue == StiVertAlignment.Bottom)
                    bottomAlignment.IsChecked = true;
            }
        }

        private StackPanel CreateEditor()
        {
            var stackPanel = new StackPanel();
            stackPanel.Margin = new Thickness(3, 0, 2, 0);
            stackPanel.Orientation = Orientation.Horizontal;
            stackPanel.SetValue(Grid.ColumnProperty, 1);

            topAlignment = new PropertyGridCheckedButton()
            {
                Width = 20,
                Height = 16,
                Content = new Image()
                {
                    Stretch = Stretch.None,
                    Source = propertyGrid.GetImage(StiPropertyGridImage.VertTop)
                },
                Margin = new Thickness(0, 0, 1, 0)
            };

            centerAlignment = new PropertyGridCheckedButton()
            {
                Width = 20,
                Height = 16,
                Margin = new Thickness(1, 0, 1, 0),
                Content = new Image()
                {
                    Stretch = Stretch.None,
                    Source = propertyGrid.GetImage(StiPropertyGridImage.VertCenter)
                },
            };

            bottomAlignment = new PropertyGridCheckedButton()
            {
                Width = 20,
                Height = 16,
                Content = new Image()
                {
                    Stretch = Stretch.None,
                    Source = propertyGrid.GetImage(StiPropertyGridImage.VertBottom)
                },
                Margin = new Thickness(1, 0, 1, 0)
            };

            stackPanel.Children.Add(topAlignment);
            stackPanel.Children.Add(centerAlignment);
            stackPanel.Children.Add(bottomAlignment);

            // Placed after the buttons exist because it sets their IsChecked; the handlers are
            // subscribed only after the initial state is set.
            SetDefaultValue();

            topAlignment.Click += new RoutedEventHandler(topAlignment_Click);
            centerAlignment.Click += new RoutedEventHandler(topAlignment_Click);
            bottomAlignment.Click += new RoutedEventHandler(topAlignment_Click);

            return stackPanel;
        }

        private void Initialize()
        {
            // A localized label from the PropertyMain group is used when the grid localizes,
            // otherwise the raw name VertAlignment.
            var grid = CreateGrid(this.propertyGrid.IsLocalizePropertyGrid ? StiLocalization.Get("PropertyMain", "VertAlignment") : "VertAlignment");
            grid.Children.Add(CreateEditor());
        }

        #endregion

        #region this
        /// <summary>
        /// The base gets null for label and property name and false for its three flags; this row
        /// chooses its own label and property.
        /// </summary>
        public StiVertAlignmentProperty(StiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null, null, false, false, false)
        {
            Initialize();
        }
        #endregion
    }
}
