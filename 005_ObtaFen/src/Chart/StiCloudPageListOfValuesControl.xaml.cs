/*
 * Edits a two-column DataTable of argument and value pairs as two parallel stacks of text boxes,
 * one stack for arguments and one for values. FillTable rebuilds both stacks from DTPoints, so
 * DTPoints must be set before FillTable or either button is used. The add and remove buttons
 * append or drop the last pair in both panels and in the table at once, keeping the i-th box of
 * each panel tied to row i. Text edits are written back into the row with the same index. After
 * every change a bubbling ValuesChanged event carries both columns as semicolon-joined text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Packaging;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Controls;
using ObtaFen.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;
using StiTextBox = Stimulsoft.Report.Wpf.ControlsV2.StiTextBox;

namespace ObtaFen.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudPageListOfValuesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudPageListOfValuesControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Column 0 holds the argument and column 1 the value; row i matches the i-th text box in
        /// each panel.
        /// </summary>
        private DataTable dtPoints;
        /// <summary>
        /// The event args' Source is the two-element StringBuilder array from GetValues: arguments
        /// first, values second.
        /// </summary>
        public static readonly RoutedEvent ValuesChangedEvents = EventManager.RegisterRoutedEvent("ValuesChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiCloudPageListOfValuesControl));
        #endregion

        #region Properties

        public DataTable DTPoints
        {
            get
            {
                return this.dtPoints;
            }
            set
            {
                this.dtPoints = value;
            }
        }
        #endregion

        public StiCloudPageListOfValuesControl()
		{
            this.InitializeComponent();            
            // In the designer only the XAML is loaded; localization, images and text handlers are
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Localize();
            this.DoScale();
            // Handlers on the panels catch TextChanged bubbling up from every child box, including
            // boxes added later, so no box needs its own subscription.
            this.panelArguments.AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent, new TextChangedEventHandler(this.tbArgument_TextChanged));
            this.panelValues.AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent, new TextChangedEventHandler(this.tbValue_TextChanged));
        }

        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.imageAddValues, StiDesignerWpfImages.ChartActions.Add(), false);
            StiDesignerWpfImages.InitImage(this.imageRemoveValue, StiDesignerWpfImages.ChartActions.Remove(), false);
        }

        private void Localize()
        {
            this.labelAddValue.Text = StiLocalization.Get("Buttons", "Add");
            this.labelRemoveValue.Text = StiLocalization.Get("Buttons", "Remove");         
        }

        /// <summary>
        /// Text is set before each box joins its panel, so the panel handlers do not see these
        /// first values. The remove button is always enabled here; FillTable and the remove handler
        /// set the final state afterwards.
        /// </summary>
        private void AddItem(string argument, string value)
        {            
            var textBoxArgument = new StiTextBox { Margin = new Thickness(2) };
            textBoxArgument.Text = argument;
            this.panelArguments.Children.Add(textBoxArgument);

            var textBoxValue = new StiTextBox { Margin = new Thickness(2) };
            textBoxValue.Text = value;
            this.panelValues.Children.Add(textBoxValue);

            this.buttonRemoveValues.IsEnabled = true;
        }

        internal void FillTable()
        {
            // Both panels are cleared first so a rebuild never keeps boxes from an earlier table.
            this.panelArguments.Children.Clear();
            this.panelValues.Children.Clear();
            foreach (DataRow row in this.dtPoints.Rows)
            {                                
                this.AddItem(row[0].ToString(), row[1].ToString());
            }
            // Removing is allowed only while more than one pair exists, so at least one pair
            // stays: one row leaves the button disabled, two rows enable it.
            this.buttonRemoveValues.IsEnabled = this.panelArguments.Children.Count > 1;
        }

        /// <summary>
        /// Joins the box texts of each panel with ';' and no trailing separator, for example boxes
        /// "A" and "B" give "A;B", and an empty panel gives an empty string. Every child of both
        /// panels is expected to be a StiTextBox.
        /// </summary>
        private StringBuilder[] GetValues()
        {
            var sbArguments = new StringBuilder();
            var sbValues = new StringBuilder();

            int index = 0;
            foreach (StiTextBox panelArguments in this.panelArguments.Children)
            {
                sbArguments.Append(panelArguments.Text);
                if (index != this.panelArguments.Children.Count - 1)
                    sbArguments.Append(";");

                index++;                
            }

            index = 0;
            foreach (StiTextBox panelValues in this.panelValues.Children)
            {
                sbValues.Append(panelValues.Text);
                if (index != this.panelValues.Children.Count - 1)
                    sbValues.Append(";");

                index++;
            }

            return new StringBuilder[] { sbArguments, sbValues };
        }

        public event RoutedEventHandler ValuesChanged { add { AddHandler(ValuesChangedEvents, value); } remove { RemoveHandler(ValuesChangedEvents, value); } }

        #region Methods.Events
        private void buttonAddValuesClick(object sender, RoutedEventArgs e)
        {
            // A new pair starts with an empty argument and the value 0, shown as "0"; the boxes
            // and the table row are both appended at the end, so their indices stay equal.
            DataRow row = dtPoints.NewRow();
            row[0] = "";
            row[1] = 0;
            this.AddItem(row[0].ToString(), row[1].ToString());

            this.dtPoints.Rows.Add(row);

            var newargs = new RoutedEventArgs(ValuesChangedEvents, this.GetValues());
            this.RaiseEvent(newargs);            
        }

        private void buttonRemoveValuesClick(object sender, RoutedEventArgs e)
        {
            // The last box of each panel and the last table row are removed together so the index
            // pairing between boxes and rows holds.
            this.panelArguments.Children.RemoveAt(this.panelArguments.Children.Count - 1);
            this.panelValues.Children.RemoveAt(this.panelValues.Children.Count - 1);

            this.dtPoints.Rows.RemoveAt(this.dtPoints.Rows.Count - 1);

            this.buttonRemoveValues.IsEnabled = this.panelArguments.Children.Count > 1;

            var newargs = new RoutedEventArgs(ValuesChangedEvents, this.GetValues());
            this.RaiseEvent(newargs);
        }

        private void tbArgument_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The edited box's position in the argument panel is its row index; -1 means the
            // source is not a direct child, and then only the event is raised.
            int index = this.panelArguments.Children.IndexOf(e.OriginalSource as UIElement);
            if (index != -1)
            {                
                (this.dtPoints.Rows[index])[0] = (e.OriginalSource as TextBox).Text;
            }

            var newargs = new RoutedEventArgs(ValuesChangedEvents, this.GetValues());
            this.RaiseEvent(newargs);            
        }

        private void tbValue_TextChanged(object sender, TextChangedEventArgs e)
        {          
            int index = this.panelValues.Children.IndexOf(e.OriginalSource as UIElement);
            RoutedEventArgs newargs;

            double val;
            // The value is stored only when the text parses as a double: "12.5" stores 12.5, while
            // "abc" leaves the row's previous number but the event still carries "abc" as typed.
            if (index != -1 && double.TryParse((e.OriginalSource as TextBox).Text, out val))
            {                
                (this.dtPoints.Rows[index])[1] = val;
            }

            newargs = new RoutedEventArgs(ValuesChangedEvents, this.GetValues());
            this.RaiseEvent(newargs);
        }

        #endregion

    }
}
