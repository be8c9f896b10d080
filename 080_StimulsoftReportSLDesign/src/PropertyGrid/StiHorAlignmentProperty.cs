/*
 * Shows a HorAlignment editor row of three image buttons (left, center and right) and writes the
 * chosen StiHorAlignment by reflection to every selected object. CreateEditor builds the buttons
 * and checks the one matching a single selected object. It then wires all three to one Click
 * handler, which leaves only the clicked button checked and calls SetNewValue. SetNewValue writes
 * the property on each object, then calls UpdateReport once and notifies the property grid.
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
    public class StiHorAlignmentProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The three buttons behave as one radio group, kept consistent by hand in
        /// leftAlignment_Click.
        /// </summary>
        private PropertyGridCheckedButton leftAlignment;
        private PropertyGridCheckedButton centerAlignment;
        private PropertyGridCheckedButton rightAlignment;
        #endregion

        #region Methods
        /// <summary>
        /// Handles Click for all three buttons and tells them apart by comparing sender with the
        /// fields.
        /// </summary>
        private void leftAlignment_Click(object sender, RoutedEventArgs e)
        {
            // A button whose IsChecked is false when its Click arrives is set back to true and
            // nothing is written. A click therefore never leaves the clicked button cleared.
            if (((PropertyGridCheckedButton)sender).IsChecked == false)
            {
                ((PropertyGridCheckedButton)sender).IsChecked = true;
                return;
            }

            // All three are cleared and only the sender is checked again. For example, clicking
            // right while left is shown leaves right alone checked and writes
            // StiHorAlignment.Right.
            leftAlignment.IsChecked = false;
            centerAlignment.IsChecked = false;
            rightAlignment.IsChecked = false;

            if (sender == leftAlignment)
            {
                leftAlignment.IsChecked = true;
                SetNewValue(StiHorAlignment.Left);
            }
            else if (sender == centerAlignment)
            {
                centerAlignment.IsChecked = true;
                SetNewValue(StiHorAlignment.Center);
            }
            else if (sender == rightAlignment)
            {
                rightAlignment.IsChecked = true;
                SetNewValue(StiHorAlignment.Right);
            }
        }

        protected override void SetNewValue(object value)
        {
            var val = (StiHorAlignment)value;

            for (int index = 0; index < this.objs.Length; index++)
            {
                var objType = this.objs[index].GetType();
	            // The property name is fixed here rather than taken from propertyName, which the
	            // constructor passes as null.
	            var objProperty = objType.GetProperty("HorAlignment");
                objProperty.SetValue(this.objs[index], val, null);
            }

            // Runs once after every object has been written, not once per object, followed by the
            // grid's change notification.
            UpdateReport(false, true, false);
            propertyGrid.OnChangeValue();
        }

        private void SetDefaultValue()
        {
            // With zero or several objects, or a value other than Left, Center or Right, no button
            // starts checked.
            if (this.objs.Length == 1)
            {
                var objType = this.objs[0].GetType();
                var objProperty = objType.GetProperty("HorAlignment");
                var objPropertyValue = (StiHorAlignment)objProperty.GetValue(this.objs[0], null);

                if (objPropertyValue == StiHorAlignment.Left)
                    leftAlignment.IsChecked = true;

                else if (objPropertyValue == StiHorAlignment.Center)
                    centerAlignment.IsChecked = true;

                else if (objPropertyValue == StiHorAlignment.Right)
                    rightAlignment.IsChecked = true;
            }
            
        }

        private StackPanel CreateEditor()
        {
            var stackPanel = new StackPanel();
            stackPanel.Margin = new Thickness(3, 0, 2, 0);
            stackPanel.Orientation = Orientation.Horizontal;
            stackPanel.SetValue(Grid.ColumnProperty, 1);

            leftAlignment = new PropertyGridCheckedButton()
            {
                Width = 20,
                Height = 16,
                Content = new Image()
                {
                    Stretch = Stretch.None,
                    Source = propertyGrid.GetImage(StiPropertyGridImage.HorLeft)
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
                    Source = propertyGrid.GetImage(StiPropertyGridImage.HorCenter)
                },
            };

            rightAlignment = new PropertyGridCheckedButton()
            {
                Width = 20,
                Height = 16,
                Content = new Image()
                {
                    Stretch = Stretch.None,
                    Source = propertyGrid.GetImage(StiPropertyGridImage.HorRight)
                },
                Margin = new Thickness(1, 0, 1, 0)
            };

            stackPanel.Children.Add(leftAlignment);
            stackPanel.Children.Add(centerAlignment);
            stackPanel.Children.Add(rightAlignment);

            // Must follow the creation of the three buttons because it sets their IsChecked; the
            // Click handlers are attached only afterwards.
            SetDefaultValue();

            leftAlignment.Click += new RoutedEventHandler(leftAlignment_Click);
            centerAlignment.Click += new RoutedEventHandler(leftAlignment_Click);
            rightAlignment.Click += new RoutedEventHandler(leftAlignment_Click);

            return stackPanel;
        }

        private void Initialize()
        {
            // The label comes from the PropertyMain localization group when the grid localizes,
            // otherwise it is the plain property name.
            var grid = CreateGrid(this.propertyGrid.IsLocalizePropertyGrid ? StiLocalization.Get("PropertyMain", "HorAlignment") : "HorAlignment");
            grid.Children.Add(CreateEditor());
        }

        #endregion

        #region this
        /// <summary>
        /// Passes null for the label and property name and false for the three flags; Initialize
        /// supplies its own label and SetNewValue its own property name.
        /// </summary>
        public StiHorAlignmentProperty(StiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null, null, false, false, false)
        {
            Initialize();
        }
        #endregion
    }
}
