/*
 * Shows a filters property as a bracketed, localized label that says only whether filters exist,
 * and opens a band window on its Filters tab to edit them. This class writes no value itself.
 * After the window closes with a positive result, it only recomputes the label.
 */
using System;
using System.Windows.Controls;
using System.Reflection;
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region StiFilterProperty
    /// <summary>
    /// Represents a property of element with the StiFiltersCollection type.
    /// </summary>
    public class StiFilterProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox textBox = null;
        #endregion
        
        #region Handlers
        /// <summary>
        /// Only the first object is passed to the window, cast with as to StiComponent.
        /// </summary>
        private void rbOpenEditor_Click(object sender, RoutedEventArgs e)
        {
            StiBandWindow window = new StiBandWindow(objs[0] as StiComponent, StiDataSelectionControl.StartTab.Filters);
            window.Closed += new EventHandler(bandWindow_Closed);
            window.Show();
        }

        /// <summary>
        /// The label becomes the Filters text in brackets when filters exist, otherwise the
        /// NoFilters text in brackets. Focus goes back to the designer either way.
        /// </summary>
        private void bandWindow_Closed(object sender, EventArgs e)
        {
            StiBandWindow window = (StiBandWindow)sender;
            if (window.DialogResult)
            {
                string showValue = CheckValue()
                    ? StiLocalization.Get("PropertyMain", "Filters")
                    : StiLocalization.Get("FormBand", "NoFilters");
                textBox.Text = "[" + showValue + "]";
            }
            DesignerResetFocus();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true only for exactly one object whose collection is non-null and has at least
        /// one entry. Several objects always give false, which shows the no-filters label.
        /// </summary>
        private bool CheckValue()
        {
            //only single value property
            if (objs.Length == 1)
            {
                Type type = objs[0].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                StiFiltersCollection value = pi.GetValue(objs[0], null) as StiFiltersCollection;
                if (value != null && value.Count > 0) return true;
            }
            return false;
        }

        private void Initialize()
        {
            Grid grdRoot = CreateGrid(22);

            textBox = new PropertyGridTextBox()
            {
                Margin = new Thickness(3, 0, 2, 0),
                IsReadOnly = true
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            string showValue = CheckValue()
                ? StiLocalization.Get("PropertyMain", "Filters")
                : StiLocalization.Get("FormBand", "NoFilters");
            textBox.Text = "[" + showValue + "]";

            PropertyGridButton btn = new PropertyGridButton();
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Click += new RoutedEventHandler(rbOpenEditor_Click);

            grdRoot.Children.Add(textBox);
            grdRoot.Children.Add(btn);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Uses the base constructor that takes only the property name, "Filters".
        /// </summary>
        public StiFilterProperty(SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Filters")
        {
            Initialize();
        }
        #endregion

    }
    #endregion
}
