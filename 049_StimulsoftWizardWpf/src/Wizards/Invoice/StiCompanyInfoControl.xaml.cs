/*
 * Builds an invoice-wizard page with one labelled, multi-line text box for each company-info
 * variable that the report defines. If the report has an image resource named "Logo", the page
 * also gets an image editor. The form is built once, on the first Loaded event. Starting values
 * come from invoiceWindow.VaribleValues when it holds the name, otherwise from the variable
 * itself. OnNext copies the text box values back into VaribleValues and stores the logo bytes in
 * invoiceWindow.Logo if the editor reports a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;

namespace Stimulsoft.Wizard.Wpf.Wizards.Invoice
{
    /// <summary>
    /// Description for CompanyInfoControl.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCompanyInfoControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Wizard window that holds values shared across pages; it is read when the form is built
        /// and written by OnNext.
        /// </summary>
        private IStiInvoiceInfoWizardWindow invoiceWindow;

        private StiReport report;

        /// <summary>
        /// Stays null when the report has no image resource named "Logo", and OnNext then leaves
        /// the logo alone.
        /// </summary>
        private StiImageEditorControl imageEditor;

        /// <summary>
        /// Text boxes in creation order; each Tag holds its StiVariable, which OnNext uses for the
        /// key.
        /// </summary>
        private List<StiTextBox> textBoxs = new List<StiTextBox>();

        /// <summary>
        /// The first text box created, which receives focus once the form is built.
        /// </summary>
        private StiTextBox focusedTextBox;
        #endregion

        #region Constructors

        public StiCompanyInfoControl(IStiInvoiceInfoWizardWindow invoiceWindow, StiReport report)
        {
            InitializeComponent();
            this.invoiceWindow = invoiceWindow;
            this.report = report;

            // Building waits for Loaded.
            this.Loaded += This_Loaded;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Searches the variables.
        /// </summary>
        /// <param name="variables">The variables.</param>
        /// <param name="name">The name.</param>
        /// <param name="locName">The localized name.</param>
        /// <param name="row">The row.</param>
        private void FindVariable(List<StiVariable> variables, string name, string locName, ref int row)
        {
            // Only the first variable with this name is used; if there is none, no row is added
            // and row is left unchanged.
            var item = variables.FirstOrDefault(x => x.Name == name);
            if (item != null)
            {
                // Rows size to their content between 34 and 80 pixels, so a multi-line value can
                // grow its row only up to that limit.
                RowDefinition rowDef = new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto), MinHeight = 34, MaxHeight = 80 };
                panelVariables.RowDefinitions.Add(rowDef);

                var label = new StiLabel()
                {
                    Text = locName,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Margin = new Thickness(4)
                };
                // The label stays in the grid's first column and the text box goes in column 2, on
                // the same row.
                label.SetValue(Grid.RowProperty, row);

                var textBox = new StiTextBox()
                {
                    Tag = item,
                    VerticalAlignment = VerticalAlignment.Center,
                    AcceptsReturn = true,
                    Height = double.NaN,
                    MaxHeight = 60,
                    Margin = new Thickness(4, 3, 4, 3),
                    Text = invoiceWindow.VaribleValues.ContainsKey(name) ? invoiceWindow.VaribleValues[name] : item.Value
                };
                textBox.SetValue(Grid.RowProperty, row);
                textBox.SetValue(Grid.ColumnProperty, 2);
                // Only the first text box created is kept for focus.
                if (focusedTextBox == null)
                {
                    focusedTextBox = textBox;
                }
                textBoxs.Add(textBox);

                panelVariables.Children.Add(label);
                panelVariables.Children.Add(textBox);

                // row advances only when a row was added, so the rows stay contiguous.
                row++;
            }
        }

        /// <summary>
        /// Called when when the user leaves the control.
        /// </summary>
        public void OnNext()
        {
            #region Textbox Values
            // Remove then Add replaces an existing key, where Add alone would throw on a
            // duplicate.
            foreach (StiTextBox textBox in textBoxs)
            {
                var variable = (StiVariable)textBox.Tag;
                if (invoiceWindow.VaribleValues.ContainsKey(variable.Name))
                {
                    invoiceWindow.VaribleValues.Remove(variable.Name);
                }

                invoiceWindow.VaribleValues.Add(variable.Name, textBox.Text);
            }
            #endregion

            #region Logo
            // The logo is copied only if the editor exists and reports a change; otherwise
            // invoiceWindow.Logo keeps its value.
            if (this.imageEditor != null && this.imageEditor.IsChanged)
                invoiceWindow.Logo = this.imageEditor.ImageBytes;
            #endregion
        }
        #endregion

        #region Event handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooked at once so that a later Loaded, such as after the control is re-added to
            // the tree, does not build the rows a second time.
            this.Loaded -= This_Loaded;

            #region Variables
            // Rows follow the order of GetCompanyInfoVariables, not the dictionary's order.
            if (this.report.Dictionary.Variables.Count > 0)
            {
                // Copied into a list once, so FindVariable searches it for each name without
                // touching the dictionary again.
                var vars = this.report.Dictionary.Variables.ToList();
                int row = 0;
                foreach (var varInfo in StiVariableNames.GetCompanyInfoVariables())
                {
                    FindVariable(vars, varInfo.Name, varInfo.LocName, ref row);
                }
            }
            #endregion

            #region Logo
            // Only the first image resource named "Logo" gets an editor, which is placed at the
            // front of panelLogo.
            foreach (StiResource var in this.report.Dictionary.Resources)
            {
                if ((var.Type == StiResourceType.Image) && (var.Name == "Logo"))
                {
                    imageEditor = new StiImageEditorControl(var, invoiceWindow.Logo)
                    {
                        VerticalAlignment = VerticalAlignment.Top,
                        Margin = new Thickness(20, 4, 0, 0)
                    };
                    panelLogo.Children.Insert(0, imageEditor);
                    break;
                }
            }
            #endregion

            // Focus is given only after every row exists, and only if at least one variable
            // matched.
            if (focusedTextBox != null)
            {
                focusedTextBox.Focus();
            }
        }
        #endregion
    }
}
