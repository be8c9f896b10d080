/*
 * Shows whether the selected component has sort rules, as a read-only label built from the
 * localized Sort or NoSort string in square brackets. A button next to it opens the band window on
 * its Sort tab. After that window closes with a true DialogResult, the label is recomputed from
 * the property, so edits made there show at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSortProperty : StiProperty
    {
        #region Fields

        /// <summary>
        /// Kept as a field so bandWindow_Closed can update the label after editing.
        /// </summary>
        PropertyGridTextBox textBox;
        #endregion

        #region Event Process

        /// <summary>
        /// Only objs[0], cast to StiComponent, is passed to the window.
        /// </summary>
        private void rbOpenEditor_Click(object sender, RoutedEventArgs e)
        {
            StiBandWindow bandWindow = new StiBandWindow(objs[0] as StiComponent, 
                StiDataSelectionControl.StartTab.Sort);

            bandWindow.Closed += bandWindow_Closed;
            bandWindow.Show();
        }

        private void bandWindow_Closed(object sender, EventArgs e)
        {
            StiBandWindow bandWindow = (StiBandWindow)sender;

            // A false DialogResult leaves the label as it is; focus is returned to the designer in
            // both cases.
            if (bandWindow.DialogResult)
            {
                string operation = CheckValue() ?
                    StiLocalization.Get("PropertyMain", "Sort") :
                    StiLocalization.Get("FormBand", "NoSort");

                this.textBox.Text = "[" + operation + "]";
            }

            DesignerResetFocus();
        }

        /// <summary>
        /// True only for exactly one selected object whose property holds a string array with at
        /// least one entry. Null, an empty array, a value that is not an array, or several selected
        /// objects all give false.
        /// </summary>
        private bool CheckValue()
        {
            if (objs.Length == 1)
            {
                Type type = objs[0].GetType();
                PropertyInfo property = type.GetProperty(propertyName);

                var value = property.GetValue(objs[0], null) as string[];

                if (value != null)
                {
                    if (value.Length > 0)
                        return true;
                }
            }

            return false;
        }

        #endregion

        #region Methods

        private void Initialize()
        {
            Grid mainGrid = CreateGrid(22);

            this.textBox = new PropertyGridTextBox();
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.IsReadOnly = true;

            string operation = CheckValue() ?
                StiLocalization.Get("PropertyMain", "Sort") :
                StiLocalization.Get("FormBand", "NoSort");

            this.textBox.Text = "[" + operation + "]";

            var button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += rbOpenEditor_Click;

            mainGrid.Children.Add(this.textBox);
            mainGrid.Children.Add(button);
        }

        #endregion

        public StiSortProperty(Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Sort")
        {
            Initialize();
        }
    }
}
