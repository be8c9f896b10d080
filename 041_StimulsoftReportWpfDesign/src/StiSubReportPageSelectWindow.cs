/*
 * Lets the user choose where a sub-report gets its content and edit the parameters passed to it,
 * then writes the choice back to the component when OK is pressed. Build fills the page list, the
 * file path or the URL expression from the component's current settings and picks the matching
 * tab. The parameter list box and the working parameter collection are kept in the same order, so
 * item index N always matches parameter N. Selecting a list item loads its name and expression
 * into the editors, and typing in them writes straight to that parameter. ButtonOkClick decides
 * the source from the active tab, inferring it on the Parameters tab.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiSubReportPageSelectWindow : StiWindow
    {
        #region Fields
        private StiSubReport component;
        /// <summary>
        /// Pages offered in lbPanels, in the same order but shifted by one, because list item 0 is
        /// the "not assigned" entry.
        /// </summary>
        private List<StiPage> datas;

        internal StiParametersCollection Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                // Setting the collection always rebuilds the list box, so assigning it in Build
                // also fills the list.
                this.parameters = value;
                BuildParameters();
            }
        }

        private StiParametersCollection parameters;
        #endregion

        public StiSubReportPageSelectWindow(StiSubReport component)
        {
            this.HelpUrl = StiHelpProvider.Report.SubReports;
            this.Name = StiWindowHelper.GetName(this);

            this.component = component;

            // InitializeComponent must run first, because DoScaling, Build and Localize all use
            // the named controls it creates.
            InitializeComponent();
            DoScaling();
            Build();
            Localize();

            // Restores the saved size and position, with 650x400 as the default; Window_Closing
            // saves it with the same default.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);
            this.lbPanels.Focus();
        }

        public void Localize()
        {
            Title = StiLocalization.Get("Components", "StiSubReport");
            labelName.Text = StiLocalization.Get("Report", "LabelName");
            labelExpression.Text = StiLocalization.Get("Report", "LabelExpression");
            labelFileName.Text = StiLocalization.Get("Cloud", "labelFileName");
            textBlockSelectPage.Text = StiLocalization.Get("Components", "StiPage");
            textBlockFile.Text = StiLocalization.Get("PropertyMain", "File");
            textBlockURL.Text = StiLocalization.Get("PropertyMain", "Hyperlink");
            textBlockParameters.Text = StiLocalization.Get("PropertyMain", "Parameters");
            buttonAdd.Content = StiLocalization.Get("Buttons", "Add");
            // WPF marks access keys with an underscore, so an ampersand in the localized button
            // text becomes one.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.SubReportPage(), this.pageSelectPageImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.SubReportFile(), this.pageFileImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.SubReportParameters(), this.pageParametersImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.SubReportHyperlink(), this.pageURLImage);

            this.buttonRemove.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove());
            this.buttonMoveUp.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.MoveUp());
            this.buttonMoveDown.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.MoveDown());

            this.buttonExpression.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function());
        }

        private void Build()
        {
            lbPanels.Items.Clear();
            lbPanels.Items.Add("[" + StiLocalization.Get("Report", "NotAssigned") + "]");
            // The "not assigned" entry stays selected unless the loop finds the page the
            // sub-report already uses.
            lbPanels.SelectedIndex = 0;

            datas = new List<StiPage>();

            this.codeEditorURL.Init(this.component.Report, StiCodeEditorMode.EditorExpression);
            this.codeEditorURL.dictionaryControl.Build(this.component.Report, false);

            foreach (StiPage page in this.component.Report.Pages)
            {
                // The page that holds the sub-report is skipped, so the sub-report cannot point at
                // its own page. Example: pages Page1 (holding it), Page2, Page3 give datas =
                // [Page2, Page3] and the list [not assigned, Page2, Page3].
                if (page != component.Page)
                {
                    datas.Add(page);
                    lbPanels.Items.Add(page.Name);
                    if (page == component.SubReportPage)
                    {
                        lbPanels.SelectedIndex = lbPanels.Items.Count - 1;
                    }
                }
            }

            // A file hyperlink is checked before the general non-empty case, so a file reference
            // opens the File tab and any other URL opens the URL tab as an expression.
            if (StiHyperlinkProcessor.IsFileHyperlink(component.SubReportUrl))
            {
                this.buttonEditFilePath.Text = StiHyperlinkProcessor.GetFileNameFromHyperlink(component.SubReportUrl);
                this.tabControl.SelectedItem = pageFile;
            }
            else if (!string.IsNullOrEmpty(this.component.SubReportUrl))
            {
                this.codeEditorURL.Text =
                    StiExpressionPacker.PackExpression(this.component.SubReportUrl, this.component.Report.Designer, true);
                this.tabControl.SelectedItem = pageURL;
            }

            // The window edits the collection returned by Clone; it is assigned to the component
            // only in ButtonOkClick.
            this.Parameters = this.component.Parameters.Clone() as StiParametersCollection;
        }

        private void BuildParameters()
        {
            this.listBoxParameters.Items.Clear();

            foreach (StiParameter parameter in this.parameters)
            {
                AddParameter(parameter);
            }

            if (this.listBoxParameters.Items.Count > 0)
            {
                // Selecting the first item raises ListBoxParametersSelectionChanged, which loads
                // that parameter into the editors.
                this.listBoxParameters.SelectedIndex = 0;
            }
        }

        private void AddParameter(StiParameter parameter)
        {
            var item = new StiListBoxItem
            {
                Height = 26,
                Content = GetItemHeaderParameter(parameter),
                VerticalContentAlignment = VerticalAlignment.Center,
                Padding = new Thickness(4, 0, 0, 0),
                Tag = parameter
            };

            this.listBoxParameters.Items.Add(item);
        }

        private StackPanel GetItemHeaderParameter(StiParameter parameter)
        {
            var panel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };

            var text = new TextBlock();

            // A null name leaves the text empty instead of assigning null.
            if (parameter.Name != null)
            {
                text.Text = parameter.Name;
            }

            text.VerticalAlignment = VerticalAlignment.Center;

            // The image goes in first and the text second; TextBoxNameTextChanged relies on the
            // text being child 1.
            panel.Children.Add(StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataParameter()));
            panel.Children.Add(text);

            return panel;
        }

        private void CheckStates()
        {
            var index = this.listBoxParameters.SelectedIndex;

            if (index == -1)
            {
                this.buttonRemove.IsEnabled = false;
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
            else
            {
                this.buttonRemove.IsEnabled = true;

                // Example with 3 items: index 0 enables only Move Down, index 2 only Move Up,
                // index 1 both; with a single item both stay disabled.
                if (this.listBoxParameters.Items.Count > 1)
                {
                    this.buttonMoveUp.IsEnabled = index > 0;
                    this.buttonMoveDown.IsEnabled = index < this.listBoxParameters.Items.Count - 1;
                }
                else
                {
                    this.buttonMoveUp.IsEnabled = false;
                    this.buttonMoveDown.IsEnabled = false;
                }
            }

            // The name and expression editors are hidden while no parameter is selected.
            if (index == -1)
            {
                this.gridProperties.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.gridProperties.Visibility = Visibility.Visible;
            }
        }

        #region Events
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }

        private void ButtonEditFilePathRunClick(object sender, RoutedEventArgs e)
        {
            using (var dlg = new System.Windows.Forms.OpenFileDialog())
            {
                dlg.Filter =
                    StiLocalization.Get("FileFilters", "ReportFiles") + "|" +
                    StiLocalization.Get("FileFilters", "DocumentFiles") + "|" +
                    StiLocalization.Get("FileFilters", "PackedDocumentFiles") + "|" +
                    StiLocalization.Get("FileFilters", "PackedReportFiles");
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                dlg.RestoreDirectory = true;

                // Cancelling or an empty file name keeps the path already shown.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                    !string.IsNullOrEmpty(dlg.FileName))
                {
                    this.buttonEditFilePath.Text = dlg.FileName;
                }
            }
        }

        private void ListBoxPanelsMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on a page commits the dialog at once with whichever tab is active.
            this.ButtonOkClick(sender, new RoutedEventArgs());
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            var selectedIndex = this.tabControl.SelectedIndex;

            // Indices 0, 1 and 2 are the page, file and URL tabs, as the switch uses them. On a
            // later tab the source is inferred only when exactly one of the three is filled.
            // Example: Page3 chosen and file and URL empty gives count 1 and selectedIndex 0. With
            // zero or several filled, selectedIndex stays 3 or more, no case matches, and the
            // source is left as it was.
            if (selectedIndex >= 3)
            {
                int count = 0;
                if (lbPanels.SelectedIndex > 0) count++;
                if (!string.IsNullOrEmpty(buttonEditFilePath.Text)) count++;
                if (!string.IsNullOrEmpty(codeEditorURL.Text)) count++;

                if (count == 1)
                {
                    if (lbPanels.SelectedIndex > 0) selectedIndex = 0;
                    else if (!string.IsNullOrEmpty(buttonEditFilePath.Text)) selectedIndex = 1;
                    else if (!string.IsNullOrEmpty(codeEditorURL.Text)) selectedIndex = 2;
                }
            }

            switch (selectedIndex)
            {
                case 0:
                    // List index minus one gives the datas index; index 0 ("not assigned") clears
                    // the page. Choosing a page always clears the URL.
                    this.component.SubReportPage = this.lbPanels.SelectedIndex > 0 ? this.datas[this.lbPanels.SelectedIndex - 1] : null;
                    this.component.SubReportUrl = string.Empty;
                    break;
                case 1:
                    this.component.SubReportUrl =
                        !string.IsNullOrEmpty(this.buttonEditFilePath.Text) ?
                            StiHyperlinkProcessor.CreateFileName(this.buttonEditFilePath.Text) : string.Empty;
                    // The page is cleared only when a URL was actually produced; an empty path
                    // clears the URL but keeps any page already set.
                    if (!string.IsNullOrEmpty(this.component.SubReportUrl))
                    {
                        this.component.SubReportPage = null;
                    }
                    break;
                case 2:
                    this.component.SubReportUrl =
                        !string.IsNullOrEmpty(this.codeEditorURL.Text) ?
                            StiExpressionPacker.UnPackExpression(this.codeEditorURL.Text, this.component.Report.Designer, true) : string.Empty;
                    if (!string.IsNullOrEmpty(this.component.SubReportUrl))
                    {
                        this.component.SubReportPage = null;
                    }
                    break;
            }

            // Parameters are written back on every OK, whatever source was chosen.
            this.component.Parameters = this.parameters;

            this.DialogResult = true;
        }

        private void ButtonAddClick(object sender, RoutedEventArgs e)
        {
            // The collection may be null here, so one is created before the first add.
            if (this.parameters == null) this.parameters = new StiParametersCollection();

            var parameter = new StiParameter();
            parameter.Name = StiLocalization.Get("PropertyMain", "Parameter");

            this.parameters.Add(parameter);
            AddParameter(parameter);

            ((ListBoxItem)this.listBoxParameters.Items[this.listBoxParameters.Items.Count - 1]).IsSelected = true;
        }

        private void ButtonRemoveClick(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxParameters.SelectedItem as ListBoxItem;
            var parameter = item.Tag as StiParameter;

            // The parameter is removed from both the collection and the list, keeping them in
            // step.
            this.parameters.Remove(parameter);
            this.listBoxParameters.Items.Remove(item);

            if (this.listBoxParameters.Items.Count > 0)
            {
                ((ListBoxItem)this.listBoxParameters.Items[0]).IsSelected = true;
            }
        }

        private void ButtonMoveUpClick(object sender, RoutedEventArgs e)
        {
            var index = this.listBoxParameters.SelectedIndex;

            if (index > 0)
            {
                var item = this.listBoxParameters.Items[index];
                // The collection is indexed with the list index, which is valid only because both
                // stay in the same order.
                var parameter = this.parameters[index];

                this.listBoxParameters.Items.RemoveAt(index);
                this.parameters.RemoveAt(index);

                // Example: index 2 is removed from both and reinserted at 1, then item 1 is
                // selected again.
                index--;
                this.listBoxParameters.Items.Insert(index, item);
                this.parameters.Insert(index, parameter);

                this.listBoxParameters.SelectedIndex = index;
            }

            CheckStates();
        }

        private void ButtonMoveDownClick(object sender, RoutedEventArgs e)
        {
            var index = this.listBoxParameters.SelectedIndex;

            if (index >= 0)
            {
                var item = this.listBoxParameters.Items[index];
                var parameter = this.parameters[index];

                this.listBoxParameters.Items.RemoveAt(index);
                this.parameters.RemoveAt(index);

                // The item and its parameter are reinserted one place lower in both the list and
                // the collection.
                index++;
                this.listBoxParameters.Items.Insert(index, item);
                this.parameters.Insert(index, parameter);

                this.listBoxParameters.SelectedIndex = index;
            }

            CheckStates();
        }

        private void ListBoxParametersSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var item = this.listBoxParameters.SelectedItem as ListBoxItem;

            if (item != null)
            {
                var parameter = item.Tag as StiParameter;
                this.textBoxName.Text = parameter.Name;
                // A parameter without an expression shows an empty box.
                this.textBoxExpression.Text = parameter.Expression?.Value;
            }

            CheckStates();
        }

        private void TextBoxNameTextChanged(object sender, TextChangedEventArgs e)
        {
            var item = this.listBoxParameters.SelectedItem as ListBoxItem;
            var parameter = item.Tag as StiParameter;
            // Runs on each keystroke and when the selection handler loads a name; the new name
            // goes to the parameter and to its list header.
            parameter.Name = this.textBoxName.Text;

            var headerPanel = item.Content as StackPanel;
            // Child 1 is the TextBlock added by GetItemHeaderParameter after the image.
            var text = headerPanel.Children[1] as TextBlock;

            if (text != null)
            {
                text.Text = this.textBoxName.Text;
            }
        }

        private void TextBoxExpressionTextChanged(object sender, TextChangedEventArgs e)
        {
            var item = this.listBoxParameters.SelectedItem as ListBoxItem;
            var parameter = item.Tag as StiParameter;
            // The expression text is stored on every change, so the parameter always holds what
            // the box shows.
            parameter.Expression = this.textBoxExpression.Text;
        }

        private void ButtonExpressionClick(object sender, RoutedEventArgs e)
        {
            var text = this.textBoxExpression.Text;
            // The editor works on a local copy passed by ref; the text box changes only when
            // EditText returns true, and that change reaches the parameter through
            // TextBoxExpressionTextChanged.
            var result = StiWpfTextEditor.EditText(this.component.Report, ref text, StiCodeEditorMode.EditorCode, null, true);
            if (result)
            {
                this.textBoxExpression.Text = text;
            }
        }
        #endregion
    }
}
