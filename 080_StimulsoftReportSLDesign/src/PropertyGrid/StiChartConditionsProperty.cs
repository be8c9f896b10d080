/*
 * Shows a chart series' Conditions collection as read-only bracketed text, and opens a collection
 * window to edit it. CheckValue reads the collection from the single selected object into coll and
 * reports whether there is nothing to show, which picks the no-conditions caption; otherwise the
 * other localized caption is used. The button gives the window the report, the first object cast
 * to StiSeries, and coll. After the window closes with a positive result, the caption is
 * recomputed.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.SLDesign.Chart.Design;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiChartConditionsProperty : StiProperty
    {
        #region Fields
        private PropertyGridTextBox textBox;
        /// <summary>
        /// Set by CheckValue and handed to the window. Initialize runs CheckValue before the button
        /// exists, so the field is filled by the time it is clicked; with several objects selected
        /// it stays null.
        /// </summary>
        private StiChartConditionsCollection coll;
        #endregion

        #region Handlers
        private void ButtonOpenEditorClick(object sender, RoutedEventArgs e)
        {
            StiChartConditionsCollectionWindow window = new StiChartConditionsCollectionWindow(propertyGrid.DesignerControl.Report, (StiSeries)objs[0], coll);
            window.Closed += WindowClosed;
            window.Show();
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            if (!((StiWindow)sender).DialogResult) return;
            // Recomputing also reads coll from the object again before choosing the caption.
            string title = CheckValue() ? StiLocalization.Get("FormConditions", "NoConditions") : StiLocalization.Get("FormConditions", "title");
            this.textBox.Text = "[" + title + "]";
        }
        #endregion

        #region Methods
        /// <summary>
        /// True means there are no conditions to show: more than one object is selected, the value
        /// is null or not a StiChartConditionsCollection, or the collection is empty. False means a
        /// single object holds at least one condition.
        /// </summary>
        private bool CheckValue()
        {
            if (objs.Length == 1)
            {
                Type type = objs[0].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);

                coll = pi.GetValue(objs[0], null) as StiChartConditionsCollection;
                if (coll != null && coll.Count > 0)
                {
                    return false;
                }
            }
            return true;
        }

        private void Initialize()
        {
            Grid rootGrid = CreateGrid(22);

            this.textBox = new PropertyGridTextBox();
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.IsReadOnly = true;

            string title = CheckValue() ? StiLocalization.Get("FormConditions", "NoConditions") : StiLocalization.Get("FormConditions", "title");
            this.textBox.Text = "[" + title + "]";

            PropertyGridButton rbOpenEditor = new PropertyGridButton();
            rbOpenEditor.SetValue(Grid.ColumnProperty, 1);
            rbOpenEditor.Click += ButtonOpenEditorClick;


            rootGrid.Children.Add(this.textBox);
            rootGrid.Children.Add(rbOpenEditor);
        }
        #endregion

        public StiChartConditionsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Conditions")
        {
            this.Initialize();
        }
    }
}
