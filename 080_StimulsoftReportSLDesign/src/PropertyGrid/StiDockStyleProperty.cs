/*
 * Shows a DockStyle value as a row of six image toggle buttons, one for each StiDockStyle member,
 * and writes the chosen member to every selected object through reflection. Initialize builds the
 * buttons and checks the one that matches the current value. It then wires all six to one click
 * handler, which makes them act as a radio group. The handler stores the clicked button's Tag as
 * the new value, so each Tag must hold its own enum member. When more than one object is selected,
 * no button starts checked.
 */
using System;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiDockStyleProperty
    /// <summary>
    /// Represents a property of element with the StiDockStyle type.
    /// </summary>
    public class StiDockStyleProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// These six buttons are created in Initialize and used by SetDefaultValue and the click
        /// handler, so Initialize must build them before either of those runs.
        /// </summary>
        private PropertyGridCheckedButton cbFill = null;
        private PropertyGridCheckedButton cbNone = null;
        private PropertyGridCheckedButton cbTop = null;
        private PropertyGridCheckedButton cbLeft = null;
        private PropertyGridCheckedButton cbBottom = null;
        private PropertyGridCheckedButton cbRight = null;
        #endregion
        
        #region Handlers
        /// <summary>
        /// One Click handler serves all six buttons. If the clicked button reports unchecked here,
        /// it is checked again and no value is written, so one button stays checked. Otherwise
        /// every button is cleared, the sender is re-checked and its Tag is written; for example,
        /// clicking the Top button writes StiDockStyle.Top.
        /// </summary>
        private void cbFillClick(object sender, RoutedEventArgs e)
        {
            PropertyGridCheckedButton cb = (PropertyGridCheckedButton)sender;
            if (!cb.IsChecked) cb.IsChecked = true;
            else
            {
                //radio manager
                cbFill.IsChecked = false;
                cbNone.IsChecked = false;
                cbTop.IsChecked = false;
                cbLeft.IsChecked = false;
                cbBottom.IsChecked = false;
                cbRight.IsChecked = false;
                cb.IsChecked = true;
                SetNewValue(cb.Tag);
            }
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Finds the property by name on each object through reflection and writes the value to it.
        /// The report is refreshed once, after the loop, and true is passed as UpdateReport's
        /// fourth argument where StiEnumProperty passes false.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(objs[index], value, null);
            }
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// With several objects selected it returns at once and leaves every button unchecked. With
        /// one object, any value that fails the first five tests checks the Right button.
        /// </summary>
        private void SetDefaultValue()
        {
            //only single value property
            if (objs.Length != 1) return;

            Type type = objs[0].GetType();
            PropertyInfo pi = type.GetProperty(propertyName);
            StiDockStyle enumValue = (StiDockStyle)pi.GetValue(objs[0], null);
            if (enumValue == StiDockStyle.Fill) cbFill.IsChecked = true;
            else if (enumValue == StiDockStyle.None) cbNone.IsChecked = true;
            else if (enumValue == StiDockStyle.Top) cbTop.IsChecked = true;
            else if (enumValue == StiDockStyle.Left) cbLeft.IsChecked = true;
            else if (enumValue == StiDockStyle.Bottom) cbBottom.IsChecked = true;
            else cbRight.IsChecked = true;
        }

        private void Initialize()
        {
            Grid grdRoot = CreateGrid(22);
            StackPanel sp = new StackPanel()
            {
                Margin = new Thickness(3, 0, 2, 0),
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            // The button row goes into column 1 of the grid returned by CreateGrid(22).
            sp.SetValue(Grid.ColumnProperty, 1);

            // Each button's Tag carries the StiDockStyle member that the click handler writes.
            // Width 20, height 16 and a 1-pixel right margin space out the row.
            cbFill = new PropertyGridCheckedButton
            {
                Tag = StiDockStyle.Fill,
                Width = 20,
                Height = 16,
                Content = propertyGrid.GetImageControl(SL.PropertyGrid.StiPropertyGridImage.DockStyleFill),
                Margin = new Thickness(0, 0, 1, 0)
            };
            cbNone = new PropertyGridCheckedButton
            {
                Tag = StiDockStyle.None,
                Width = 20,
                Height = 16,
                Content = propertyGrid.GetImageControl(SL.PropertyGrid.StiPropertyGridImage.DockStyleNone),
                Margin = new Thickness(0, 0, 1, 0)
            };
            cbTop = new PropertyGridCheckedButton
            {
                Tag = StiDockStyle.Top,
                Width = 20,
                Height = 16,
                Content = propertyGrid.GetImageControl(SL.PropertyGrid.StiPropertyGridImage.DockStyleTop),
                Margin = new Thickness(0, 0, 1, 0)
            };
            cbLeft = new PropertyGridCheckedButton
            {
                Tag = StiDockStyle.Left,
                Width = 20,
                Height = 16,
                Content = propertyGrid.GetImageControl(SL.PropertyGrid.StiPropertyGridImage.DockStyleLeft),
                Margin = new Thickness(0, 0, 1, 0)
            };
            cbBottom = new PropertyGridCheckedButton
            {
                Tag = StiDockStyle.Bottom,
                Width = 20,
                Height = 16,
                Content = propertyGrid.GetImageControl(SL.PropertyGrid.StiPropertyGridImage.DockStyleBottom),
                Margin = new Thickness(0, 0, 1, 0)
            };
            cbRight = new PropertyGridCheckedButton
            {
                Tag = StiDockStyle.Right,
                Width = 20,
                Height = 16,
                Content = propertyGrid.GetImageControl(SL.PropertyGrid.StiPropertyGridImage.DockStyleRight),
                Margin = new Thickness(0, 0, 1, 0)
            };
            
            sp.Children.Add(cbFill);
            sp.Children.Add(cbNone);
            sp.Children.Add(cbTop);
            sp.Children.Add(cbLeft);
            sp.Children.Add(cbBottom);
            sp.Children.Add(cbRight);

            // Must run after all six buttons exist, because it dereferences them. It sets
            // IsChecked directly, and the Click handlers are attached only afterwards.
            SetDefaultValue();

            cbFill.Click += new RoutedEventHandler(cbFillClick);
            cbNone.Click += new RoutedEventHandler(cbFillClick);
            cbTop.Click += new RoutedEventHandler(cbFillClick);
            cbLeft.Click += new RoutedEventHandler(cbFillClick);
            cbBottom.Click += new RoutedEventHandler(cbFillClick);
            cbRight.Click += new RoutedEventHandler(cbFillClick);

            grdRoot.Children.Add(sp);
        }
        #endregion
       
        #region Constructors
        /// <summary>
        /// The property name is fixed to "DockStyle". The three flags sit in the positions that
        /// StiDoubleProperty fills with updatePage, updateOnlyComponents and updatePropertyGrid,
        /// and here they are false, true, false.
        /// </summary>
        public StiDockStyleProperty(SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "DockStyle", false, true, false)
        {
            Initialize();
        }
        #endregion
    }
    #endregion
}
