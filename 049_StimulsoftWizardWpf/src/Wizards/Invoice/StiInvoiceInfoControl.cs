/*
 * Builds label and text-box rows for bill-to, ship-to and invoice-information report variables,
 * and copies the edited text back into the owning window's VaribleValues dictionary when the
 * wizard advances. Rows are created on the first Loaded event, not in the constructor. Each box
 * starts with a value already stored in VaribleValues and falls back to the report variable's own
 * value, so text captured earlier takes precedence over template defaults. Variables that the
 * report does not define are skipped, and the window must call OnNext before leaving the page or
 * edits are not captured.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;

namespace Stimulsoft.Wizard.Wpf.Wizards.Invoice
{
    /// <summary>
    /// Interaction logic for StiInvoiceInfoControl.xaml
    /// </summary>
    public partial class StiInvoiceInfoControl : UserControl
    {
        #region Fields
        private IStiInvoiceInfoWizardWindow wizardWindow;
        private StiReport report;
        /// <summary>
        /// Maps each variable name to the text box created for it, and OnNext walks this map to
        /// save edits. Dictionary.Add throws on a repeated key, so a name may appear only once
        /// across the three variable lists.
        /// </summary>
        private Dictionary<string, TextBox> textBoxHash = new Dictionary<string, TextBox>();
        /// <summary>
        /// Holds the first box created across all three panels; OnLoaded focuses it.
        /// </summary>
        private TextBox focusableTextBox;
        #endregion

        public StiInvoiceInfoControl(IStiInvoiceInfoWizardWindow wizardWindow, StiReport report)
        {
            this.InitializeComponent();

            this.wizardWindow = wizardWindow;
            this.report = report;
            this.Localize();

            this.Loaded += OnLoaded;
        }

        #region Methods
        private void Localize()
        {
            labelBillTo.Text = "Bill To:";
            labelShipTo.Text = "Ship To:";
        }

        private void FindVariable(string varName, TextBox textBox)
        {
            if (this.wizardWindow.VaribleValues.ContainsKey(varName))
            {
                textBox.Text = this.wizardWindow.VaribleValues[varName];
                return;
            }
            var variable = report.Dictionary.Variables[varName];
            textBox.Text = variable.Value;

        }

        /// <summary>
        /// Replaces any earlier entry with the box's current text. The Remove keeps Add from
        /// throwing when the key already exists, and the key is the report variable's own Name.
        /// </summary>
        private void ApplyVariable(string varName, TextBox textBox)
        {
            var variable = report.Dictionary.Variables[varName];            
            if (this.wizardWindow.VaribleValues.ContainsKey(variable.Name))
                this.wizardWindow.VaribleValues.Remove(variable.Name);

            this.wizardWindow.VaribleValues.Add(variable.Name, textBox.Text);
        }
                                
        public void OnNext()
        {
            foreach (KeyValuePair<string, TextBox> textBox in textBoxHash)
            {
                ApplyVariable(textBox.Key, textBox.Value);
            }
        }

        /// <summary>
        /// Adds one grid row for a variable, with a right-aligned label in column 0 and the text
        /// box in column 2, both placed at rowIndex, which is then advanced for the caller.
        /// Example: if three bill-to variables exist, they take rows 1, 2 and 3, and index ends at
        /// 4.
        /// </summary>
        private void CreateVariableControls(StiVariableNames.VariableInfo info, Grid panel, ref int rowIndex)
        {
            if (!report.Dictionary.Variables.Contains(info.Name))
                return;
            var value = this.wizardWindow.VaribleValues.ContainsKey(info.Name) ? 
                this.wizardWindow.VaribleValues[info.Name] : 
                report.Dictionary.Variables[info.Name].Value;
            panel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            var textBlock = new TextBlock
            {
                Margin = new Thickness(4),
                HorizontalAlignment = HorizontalAlignment.Right,
                Text = info.LocName,
                IsHitTestVisible = false,
            };
            textBlock.SetValue(Grid.RowProperty, rowIndex);
            var textBox = new TextBox
            {
                Text = value,
                Margin = new Thickness(4)
            };
            textBox.SetValue(Grid.RowProperty, rowIndex);
            textBox.SetValue(Grid.ColumnProperty, 2);
            panel.Children.Add(textBlock);
            panel.Children.Add(textBox);

            textBoxHash.Add(info.Name, textBox);
            if (focusableTextBox == null)
                focusableTextBox = textBox;
            rowIndex++;
        }
        #endregion

        #region Handlers
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again whenever the control re-enters the visual tree, for example when
            // its page is shown again. Unsubscribing prevents duplicate rows and duplicate
            // dictionary keys.
            this.Loaded -= this.OnLoaded;
            // Each panel numbers its own rows from 1, so index is reset before every group.
            var index = 1;
            foreach (var variable in StiVariableNames.GetBillToVariables())
            {
                CreateVariableControls(variable, this.panelBillTo, ref index);
            }
            index = 1;
            foreach (var variable in StiVariableNames.GetShipToVariables())
            {
                CreateVariableControls(variable, panelShipTo, ref index);
            }
            index = 1;
            foreach (var variable in StiVariableNames.GetInvoiceInformationVariables())
            {
                CreateVariableControls(variable, panelInvoiceInformation, ref index);
            }
            // Stays null when none of the listed variables exist in the report.
            if (focusableTextBox != null)
                focusableTextBox.Focus();
        }
        #endregion
    }
}
