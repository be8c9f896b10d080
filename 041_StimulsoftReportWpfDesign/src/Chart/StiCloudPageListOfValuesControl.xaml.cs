/*
 * Edits a two-column DataTable of chart points, with arguments in column 0 and numeric values in
 * column 1, as pairs of text boxes. Row i of DTPoints lines up with child i of panelArguments and
 * of panelValues. Adding, removing and typing all keep the three in step, and each one raises the
 * bubbling ValuesChanged event. DTPoints must be assigned before FillTable or any button or typing
 * handler runs, because each of them dereferences it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Text;
using System.Data;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudPageListOfValuesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudPageListOfValuesControl : UserControl
    {
        #region ValuesChanged Event

        /// <summary>
        /// The payload is passed as the event args' Source: a two-element StringBuilder array
        /// holding the semicolon-joined arguments and then the values.
        /// </summary>
        public static readonly RoutedEvent ValuesChangedEvents = EventManager.RegisterRoutedEvent("ValuesChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiCloudPageListOfValuesControl));

        public event RoutedEventHandler ValuesChanged
        {
            add { AddHandler(ValuesChangedEvents, value); }
            remove { RemoveHandler(ValuesChangedEvents, value); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Column 0 holds the argument text and column 1 a number; a new row stores 0 in column 1.
        /// </summary>
        public DataTable DTPoints { get; set; }

        #endregion

        public StiCloudPageListOfValuesControl()
        {
            this.InitializeComponent();

            // Inside the XAML designer the constructor stops here, so no localization is done and
            // no text handlers are attached.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Localize();

            // Handlers are attached to the panels rather than to each box, so boxes added later
            // are covered through the bubbling TextChanged event.
            this.panelArguments.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(tbArgument_TextChanged));
            this.panelValues.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(tbValue_TextChanged));
        }

        private void Localize()
        {
            buttonAddValues.Content = StiLocalization.Get("Buttons", "Add");
            buttonRemoveValues.Content = StiLocalization.Get("Buttons", "Remove");
        }

        /// <summary>
        /// Only builds the UI pair and never touches DTPoints, so each caller must add the matching
        /// table row itself.
        /// </summary>
        private void AddItem(string argument, string value)
        {
            // Text is set before the box is placed in the panel, so setting it does not reach the
            // panel handlers and does not write back to the table.
            StiTextBox tbArgument = new StiTextBox
            {
                Text = argument,
                Margin = new Thickness(0, 3, 0, 3)
            };
            panelArguments.Children.Add(tbArgument);

            StiTextBox tbValue = new StiTextBox
            {
                Text = value,
                Margin = new Thickness(0, 3, 0, 3),
            };
            panelValues.Children.Add(tbValue);

            buttonRemoveValues.IsEnabled = true;
        }

        /// <summary>
        /// Rebuilds both panels from DTPoints; thanks to how AddItem works, this raises no
        /// ValuesChanged.
        /// </summary>
        internal void FillTable()
        {
            this.panelArguments.Children.Clear();
            this.panelValues.Children.Clear();

            foreach (DataRow dr in DTPoints.Rows)
            {
                AddItem(dr[0].ToString(), dr[1].ToString());
            }

            // Removing is allowed only while more than one pair is left, so the user cannot delete
            // the last row; with one row the button is disabled.
            buttonRemoveValues.IsEnabled = panelArguments.Children.Count > 1;
        }

        /// <summary>
        /// Example: arguments "A" and "B" with values "1" and "2" give "A;B" and "1;2". The
        /// separator goes between items only, and empty panels give empty strings.
        /// </summary>
        private StringBuilder[] GetValues()
        {
            var argumentsValue = new StringBuilder();
            var valuesValue = new StringBuilder();

            var itr1 = 0;
            foreach (TextBox textBox in this.panelArguments.Children)
            {
                argumentsValue.Append(textBox.Text);

                if (itr1 != this.panelArguments.Children.Count - 1)
                {
                    argumentsValue.Append(";");
                }
                itr1++;
            }

            var itr2 = 0;
            foreach (TextBox textBox in this.panelValues.Children)
            {
                valuesValue.Append(textBox.Text);

                if (itr2 != this.panelValues.Children.Count - 1)
                {
                    valuesValue.Append(";");
                }
                itr2++;
            }

            return [argumentsValue, valuesValue];
        }

        private void buttonAddValuesClick(object sender, RoutedEventArgs e)
        {
            // A new row starts with an empty argument and the value 0, which its text box shows as
            // "0".
            var row = this.DTPoints.NewRow();
            row[0] = "";
            row[1] = 0;

            this.AddItem(row[0].ToString(), row[1].ToString());

            // The row is appended after the UI pair, so both end up at the same last index.
            this.DTPoints.Rows.Add(row);

            var routedEvent = new RoutedEventArgs(ValuesChangedEvents, GetValues());
            RaiseEvent(routedEvent);
        }

        private void buttonRemoveValuesClick(object sender, RoutedEventArgs e)
        {
            // Always drops the last pair and the last table row, keeping the index alignment.
            this.panelArguments.Children.RemoveAt(this.panelArguments.Children.Count - 1);
            this.panelValues.Children.RemoveAt(this.panelValues.Children.Count - 1);

            this.DTPoints.Rows.RemoveAt(this.DTPoints.Rows.Count - 1);
            this.buttonRemoveValues.IsEnabled = panelArguments.Children.Count > 1;

            var routedEvent = new RoutedEventArgs(ValuesChangedEvents, GetValues());
            RaiseEvent(routedEvent);
        }

        private void tbArgument_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The index of the edited box in its panel is also its row index in DTPoints; it is -1
            // when the source is not a direct child.
            var index = this.panelArguments.Children.IndexOf(e.OriginalSource as UIElement);

            if (index != -1)
            {
                this.DTPoints.Rows[index][0] = ((TextBox)e.OriginalSource).Text;
            }

            var routedEvent = new RoutedEventArgs(ValuesChangedEvents, GetValues());
            RaiseEvent(routedEvent);
        }

        private void tbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var index = this.panelValues.Children.IndexOf(e.OriginalSource as UIElement);

            // The value is stored only if the text parses as a double in the current culture. For
            // "1.5x" the row keeps its old number, but the event still carries the raw text.
            if (index != -1 && double.TryParse(((TextBox)e.OriginalSource).Text, out var value))
            {
                this.DTPoints.Rows[index][1] = value;
            }

            var routedEvent = new RoutedEventArgs(ValuesChangedEvents, GetValues());
            RaiseEvent(routedEvent);
        }
    }
}
