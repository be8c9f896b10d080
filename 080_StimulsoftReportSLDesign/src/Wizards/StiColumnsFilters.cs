using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SLDesign.Wizards
{
    /// <summary>
    /// The filters of a component: an expression a line (and an empty line for the next), whether they are joined by
    /// And or Or, and whether they are on.
    /// </summary>
    public class StiColumnsFilters : UserControl
    {
        #region Fields
        internal readonly ListBox listBoxFilters = new ListBox();
        internal readonly StiCheckBox checkBoxFilterOn = new StiCheckBox();
        internal readonly StiRadioButton radioButtonAnd = new StiRadioButton { GroupName = "FilterMode" };
        internal readonly StiRadioButton radioButtonOr = new StiRadioButton { GroupName = "FilterMode" };
        #endregion

        #region Properties
        public StiBusinessObject BusinessObject { get; set; }
        #endregion

        #region Methods
        private void AddLine(string expression)
        {
            var textBox = new TextBox { Text = expression ?? string.Empty, MinWidth = 250 };
            textBox.TextChanged += (sender, e) =>
            {
                if (listBoxFilters.Items.IndexOf(textBox) == listBoxFilters.Items.Count - 1 && textBox.Text.Length > 0)
                    AddLine(null);
            };
            listBoxFilters.Items.Add(textBox);
        }

        public void BuildFilters(Stimulsoft.Report.Components.StiFiltersCollection filters)
        {
            listBoxFilters.Items.Clear();
            foreach (Stimulsoft.Report.Components.StiFilter filter in filters)
                AddLine(filter.Expression);
            AddLine(null);
        }

        /// <summary>
        /// Writes the lines that hold an expression into the filters (those before are replaced).
        /// </summary>
        public void FillFilters(Stimulsoft.Report.Components.StiFiltersCollection filters)
        {
            filters.Clear();
            foreach (TextBox textBox in listBoxFilters.Items)
                if (textBox.Text.Trim().Length > 0)
                    filters.Add(new Stimulsoft.Report.Components.StiFilter(textBox.Text.Trim()));
        }
        #endregion

        public StiColumnsFilters()
        {
            checkBoxFilterOn.Content = StiLocalization.Get("PropertyMain", "FilterOn");
            radioButtonAnd.Content = StiLocalization.Get("PropertyEnum", "StiFilterModeAnd");
            radioButtonOr.Content = StiLocalization.Get("PropertyEnum", "StiFilterModeOr");

            var options = new StackPanel { Orientation = Orientation.Horizontal };
            options.Children.Add(checkBoxFilterOn);
            options.Children.Add(radioButtonAnd);
            options.Children.Add(radioButtonOr);

            var root = new DockPanel();
            DockPanel.SetDock(options, Dock.Top);
            root.Children.Add(options);
            root.Children.Add(listBoxFilters);
            Content = root;
        }
    }
}
