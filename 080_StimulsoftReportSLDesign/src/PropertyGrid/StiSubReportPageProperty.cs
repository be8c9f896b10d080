/*
 * Shows which page a sub-report uses. A read-only box displays the page name in brackets, or the
 * localized "not assigned" text, and a button opens a page-selection window for the first selected
 * object as a StiSubReport. When that window closes with an accepted result, the caption is
 * rebuilt by reading the property again. In every case focus then returns to the designer.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Reflection;
    using Stimulsoft.Controls.SL;
    using Stimulsoft.Report.Components;
    
    using Stimulsoft.Report.SL.PropertyGrid;
    using LocStrings = Stimulsoft.Base.Localization.StiLocalization;

    public class StiSubReportPageProperty : StiProperty
    {
        /// <summary>
        /// Kept as a field so the Closed handler can rewrite its caption after the window closes.
        /// </summary>
        private PropertyGridTextBox textBox;

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Only objs[0] is passed, and a first object that is not a StiSubReport arrives as
            // null.
            var subReportPageSelectWindow = new StiSubReportPageSelectWindow(this.objs[0] as StiSubReport);
            subReportPageSelectWindow.Closed += this.subReportPageSelectWindow_Closed;
            subReportPageSelectWindow.Show();
        }

        private void subReportPageSelectWindow_Closed(object sender, EventArgs e)
        {
            var window = (StiWindow)sender;
            if (window.DialogResult)
            {
                var title = string.Empty;
                // The title starts empty, and CheckValue leaves it unchanged on failure, so the
                // fallback replaces it. For example, a multi-selection or an unassigned page shows
                // "[" plus the NotAssigned string plus "]".
                if (!CheckValue(ref title))
                {
                    title = LocStrings.Get("Report", "NotAssigned");
                }
                this.textBox.Text = string.Format("[{0}]", title);
            }

            // Runs whether or not the dialog was accepted.
            this.DesignerResetFocus();
        }

        /// <summary>
        /// Sets title to the page name only when a single object is selected and the value read is
        /// a StiPage; otherwise the title is left as it was and false is returned.
        /// </summary>
        private bool CheckValue(ref string title)
        {
            if (this.objs.Length == 1)
            {
                Type type = this.objs[0].GetType();
                PropertyInfo info = type.GetProperty(this.propertyName);
                StiPage val = info.GetValue(this.objs[0], null) as StiPage;

                if (val != null)
                {
                    // The value is the assigned page itself.
                    title = val.Name;
                    return true;
                }
            }

            return false;
        }

        private void Initialize()
        {
            var rootGrid = this.CreateGrid(22);

            this.textBox = new PropertyGridTextBox();
            this.textBox.Margin = new Thickness(3, 0, 2, 0);
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            this.textBox.IsReadOnly = true;

            var button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += this.btn_Click;
            // Uses the same caption rule as the Closed handler: the page name when one object has
            // a page, otherwise the not-assigned text.
            var title = string.Empty;
            if (!CheckValue(ref title))
            {
                title = LocStrings.Get("Report", "NotAssigned");
            }
            this.textBox.Text = string.Format("[{0}]", title);

            rootGrid.Children.Add(this.textBox);
            rootGrid.Children.Add(button);

            base.Content = rootGrid;
        }

        public StiSubReportPageProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "SubReportPage")
        {
            this.Initialize();
        }
    }
}
