/*
 * Edits a pen-style property as a row of seven checked buttons (Solid, Dash, DashDot, DashDotDot,
 * Dot, Double and None) that behave as one radio group. CreateEditor builds the buttons, marks the
 * one matching the current value through SetDefaultValue, and routes all seven Click events to one
 * shared handler. That handler records the chosen style in defaultValue. SetNewValue then writes
 * it by reflection to every selected object and asks the report to update. The property name and
 * the three update flags come from the caller, so the same editor serves any StiPenStyle property.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Reflection;

    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.SL.PropertyGrid;
    using Stimulsoft.Report.SLDesign;

    public class StiStyleProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Holds the style last picked with a button. It starts as None and is never loaded from
        /// the object, so it only holds the real choice after a click.
        /// </summary>
        private StiPenStyle defaultValue = StiPenStyle.None;
        private PropertyGridCheckedButton btSolid;
        private PropertyGridCheckedButton btDash;
        private PropertyGridCheckedButton btDashDot;
        private PropertyGridCheckedButton btDashDotDot;
        private PropertyGridCheckedButton btDot;
        private PropertyGridCheckedButton btDouble;
        private PropertyGridCheckedButton btNone;
        #endregion

        #region EventHandler
        /// <summary>
        /// All seven buttons share this handler, and sender tells which one was clicked.
        /// </summary>
        private void btSolid_Click(object sender, RoutedEventArgs e)
        {
            // An unchecked sender is checked again and the handler stops, so in that case no value
            // is written.
            if (!((PropertyGridCheckedButton)sender).IsChecked)
            {
                ((PropertyGridCheckedButton)sender).IsChecked = true;
                return;
            }

            // Clears the whole group first, then checks only the sender, so exactly one button
            // ends up checked.
            this.btSolid.IsChecked = false;
            this.btDash.IsChecked = false;
            this.btDashDot.IsChecked = false;
            this.btDashDotDot.IsChecked = false;
            this.btDot.IsChecked = false;
            this.btDouble.IsChecked = false;
            this.btNone.IsChecked = false;

            if (sender == this.btSolid)
            {
                this.defaultValue = StiPenStyle.Solid;
                this.btSolid.IsChecked = true;
            }
            else if (sender == this.btDash)
            {
                this.defaultValue = StiPenStyle.Dash;
                this.btDash.IsChecked = true;
            }
            else if (sender == this.btDashDot)
            {
                this.defaultValue = StiPenStyle.DashDot;
                this.btDashDot.IsChecked = true;
            }
            else if (sender == this.btDashDotDot)
            {
                this.defaultValue = StiPenStyle.DashDotDot;
                this.btDashDotDot.IsChecked = true;
            }
            else if (sender == this.btDot)
            {
                this.defaultValue = StiPenStyle.Dot;
                this.btDot.IsChecked = true;
            }
            else if (sender == this.btDouble)
            {
                this.defaultValue = StiPenStyle.Double;
                this.btDouble.IsChecked = true;
            }
            else if (sender == this.btNone)
            {
                this.defaultValue = StiPenStyle.None;
                this.btNone.IsChecked = true;
            }

            // The argument is ignored, because SetNewValue takes the value from defaultValue.
            // Example: clicking Dash with two objects selected sets defaultValue to Dash and
            // writes Dash to both.
            this.SetNewValue(null);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ignores value and writes defaultValue to the property named propertyName on each
        /// selected object. The property is looked up on each object's own runtime type, so a type
        /// without that property leaves info null and SetValue throws.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            int index = -1;
            while (++index < this.objs.Length)
            {
                Type type = this.objs[index].GetType();
                PropertyInfo info = type.GetProperty(this.propertyName);
                info.SetValue(this.objs[index], this.defaultValue, null);
            }

            this.UpdateReport(false, true, false, false);
        }

        /// <summary>
        /// Marks the button matching the current value, but only for a single selection; with
        /// several objects no button starts checked. Any value other than the six named styles
        /// checks None.
        /// </summary>
        private void SetDefaultValue()
        {
            if (this.objs.Length == 1)
            {
                Type type = this.objs[0].GetType();
                PropertyInfo info = type.GetProperty(this.propertyName);
                // This is a direct unboxing cast, so the property must be of type StiPenStyle.
                StiPenStyle style = (StiPenStyle)info.GetValue(this.objs[0], null);

                if (style == StiPenStyle.Solid)
                {
                    this.btSolid.IsChecked = true;
                }
                else if (style == StiPenStyle.Dash)
                {
                    this.btDash.IsChecked = true;
                }
                else if (style == StiPenStyle.DashDot)
                {
                    this.btDashDot.IsChecked = true;
                }
                else if (style == StiPenStyle.DashDotDot)
                {
                    this.btDashDotDot.IsChecked = true;
                }
                else if (style == StiPenStyle.Dot)
                {
                    this.btDot.IsChecked = true;
                }
                else if (style == StiPenStyle.Double)
                {
                    this.btDouble.IsChecked = true;
                }
                else
                {
                    this.btNone.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Every button is 20 by 16. Only Solid gets a left margin of 4; the rest get 1 on each
        /// side.
        /// </summary>
        private void CreateEditor(Grid rootGrid)
        {
            var panel = new StackPanel();
            panel.SetValue(Grid.ColumnProperty, 1);
            panel.Orientation = Orientation.Horizontal;

            this.btSolid = new PropertyGridCheckedButton();
            this.btSolid.Content = this.propertyGrid.GetImageControl(Report.SL.PropertyGrid.StiPropertyGridImage.PenSolid);
            this.btSolid.Width = 20;
            this.btSolid.Height = 16;
            this.btSolid.Margin = new Thickness(4, 0, 1, 0);

            this.btDash = new PropertyGridCheckedButton();
            this.btDash.Content = this.propertyGrid.GetImageControl(Report.SL.PropertyGrid.StiPropertyGridImage.PenDash);
            this.btDash.Width = 20;
            this.btDash.Height = 16;
            this.btDash.Margin = new Thickness(1, 0, 1, 0);

            this.btDashDot = new PropertyGridCheckedButton();
            this.btDashDot.Content = this.propertyGrid.GetImageControl(Report.SL.PropertyGrid.StiPropertyGridImage.PenDashDot);
            this.btDashDot.Width = 20;
            this.btDashDot.Height = 16;
            this.btDashDot.Margin = new Thickness(1, 0, 1, 0);

            this.btDashDotDot = new PropertyGridCheckedButton();
            this.btDashDotDot.Content = this.propertyGrid.GetImageControl(Report.SL.PropertyGrid.StiPropertyGridImage.PenDashDotDot);
            this.btDashDotDot.Width = 20;
            this.btDashDotDot.Height = 16;
            this.btDashDotDot.Margin = new Thickness(1, 0, 1, 0);

            this.btDot = new PropertyGridCheckedButton();
            this.btDot.Content = this.propertyGrid.GetImageControl(Report.SL.PropertyGrid.StiPropertyGridImage.PenDot);
            this.btDot.Width = 20;
            this.btDot.Height = 16;
            this.btDot.Margin = new Thickness(1, 0, 1, 0);

            this.btDouble = new PropertyGridCheckedButton();
            this.btDouble.Content = this.propertyGrid.GetImageControl(Report.SL.PropertyGrid.StiPropertyGridImage.PenDouble);
            this.btDouble.Width = 20;
            this.btDouble.Height = 16;
            this.btDouble.Margin = new Thickness(1, 0, 1, 0);

            this.btNone = new PropertyGridCheckedButton();
            this.btNone.Content = this.propertyGrid.GetImageControl(Report.SL.PropertyGrid.StiPropertyGridImage.PenNone);
            this.btNone.Width = 20;
            this.btNone.Height = 16;
            this.btNone.Margin = new Thickness(1, 0, 1, 0);

            // Must run after every button exists, since it dereferences all seven, and it runs
            // before the Click handlers are attached.
            this.SetDefaultValue();

            this.btSolid.Click += this.btSolid_Click;
            this.btDash.Click += this.btSolid_Click;
            this.btDashDot.Click += this.btSolid_Click;
            this.btDashDotDot.Click += this.btSolid_Click;
            this.btDot.Click += this.btSolid_Click;
            this.btDouble.Click += this.btSolid_Click;
            // All seven buttons subscribe to the same handler, which tells them apart by
            // reference.
            this.btNone.Click += this.btSolid_Click;

            panel.Children.Add(this.btSolid);
            panel.Children.Add(this.btDash);
            panel.Children.Add(this.btDashDot);
            panel.Children.Add(this.btDashDotDot);
            panel.Children.Add(this.btDot);
            panel.Children.Add(this.btDouble);
            panel.Children.Add(this.btNone);

            rootGrid.Children.Add(panel);
        }
        
        private void Initialize()
        {
            var rootGrid = this.CreateGrid(22);

            this.CreateEditor(rootGrid);

            // The grid filled by CreateEditor becomes this row's content.
            base.Content = rootGrid;
        }
        #endregion

        #region Class Methods
        public StiStyleProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.Initialize();
        }
        #endregion
    }
}
