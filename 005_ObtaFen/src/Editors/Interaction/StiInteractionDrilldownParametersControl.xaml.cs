/*
 * Edits up to ten drill-down parameters of a report interaction as a list of name and expression
 * pairs. The constructor fills the list from the interaction's non-default parameter slots. The
 * two text boxes edit whichever list item is selected, and selection changes reload those boxes.
 * The interaction's slots are only rewritten when Save is called. An edit button opens the
 * expression text editor, and its result goes back into the value box.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Controls;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionDrilldownParametersControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Supplies the editor window's owner and parameters when the expression editor is
        /// launched.
        /// </summary>
        private StiDesignerControl designerControl;
        private StiInteraction interaction;
        /// <summary>
        /// Its Report is passed to the expression editor as the report context.
        /// </summary>
        private StiComponent comp;
        /// <summary>
        /// Set while a selection change loads the text boxes, so TextChanged does not write
        /// half-loaded values into the newly selected parameter.
        /// </summary>
        private bool locked;

        internal string NoSelection => "[" + Loc.Get("Report", "NotAssigned") + "]";

        /// <summary>
        /// Mixes two sources: the text boxes, which hold unsaved edits, and the interaction's ten
        /// slots as they were last saved. List items that were added and then deselected only count
        /// once Save has written them.
        /// </summary>
        internal bool IsNotEmpty =>
            !string.IsNullOrWhiteSpace(textBoxName.Text) ||
            !string.IsNullOrWhiteSpace(textBoxValue.Text) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter1.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter2.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter3.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter4.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter5.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter6.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter7.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter8.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter9.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter10.Name) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter1.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter2.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter3.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter4.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter5.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter6.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter7.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter8.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter9.Expression.Value) ||
            !string.IsNullOrWhiteSpace(interaction.DrillDownParameter10.Expression.Value);
        #endregion

        public StiInteractionDrilldownParametersControl(StiDesignerControl designerControl, StiComponent comp, StiInteraction interaction)
        {
            InitializeComponent();
            // Under the WPF designer no interaction is supplied, so everything after
            // InitializeComponent is skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.comp = comp;
            this.interaction = interaction;

            textBoxValue.Text = this.interaction.Bookmark.Value;

            Localize();
            DoScaling();

            // The list holds the results of Clone, not the interaction's own slot objects. Default
            // slots are skipped, so the list has at most ten items and no gaps.
            listBoxParameters.Items.Clear();
            if (!interaction.DrillDownParameter1.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter1.Clone());
            if (!interaction.DrillDownParameter2.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter2.Clone());
            if (!interaction.DrillDownParameter3.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter3.Clone());
            if (!interaction.DrillDownParameter4.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter4.Clone());
            if (!interaction.DrillDownParameter5.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter5.Clone());
            if (!interaction.DrillDownParameter6.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter6.Clone());
            if (!interaction.DrillDownParameter7.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter7.Clone());
            if (!interaction.DrillDownParameter8.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter8.Clone());
            if (!interaction.DrillDownParameter9.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter9.Clone());
            if (!interaction.DrillDownParameter10.IsDefault) listBoxParameters.Items.Add(interaction.DrillDownParameter10.Clone());
            
            // Selects the first parameter, if any, so the text boxes have an item to edit.
            if (listBoxParameters.Items.Count > 0) listBoxParameters.SelectedIndex = 0;

            RefreshUI();
        }

        public void Localize()
        {
            // The colon is stripped from the localized captions.
            labelName.Text = Loc.GetCleaned("Report", "LabelName").Replace(":", "");
            labelValue.Text = Loc.GetCleaned("Report", "LabelValue").Replace(":", "");
            buttonAddParameter.Content = StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew");
        }

        private void DoScaling()
        {
            buttonEditValue.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());
        }

        /// <summary>
        /// Clears all ten slots first, then fills them in list order. The slot counter advances
        /// only for non-default items, so defaults leave no holes. For example, a list [A, default,
        /// B] gives slot 1 = A and slot 2 = B, and slots 3 to 10 keep the reset state. The switch
        /// has no case above 10, so any further items are dropped. RefreshUI keeps the list at or
        /// below ten through the add button.
        /// </summary>
        public void Save()
        {
            interaction.ResetParametersToDefaultState();

            var i = 1;
            foreach (StiDrillDownParameter parameter in listBoxParameters.Items)
            {
                if (!parameter.IsDefault)
                {
                    switch (i)
                    {
                        case 1:
                            interaction.DrillDownParameter1 = parameter;
                            break;

                        case 2:
                            interaction.DrillDownParameter2 = parameter;
                            break;

                        case 3:
                            interaction.DrillDownParameter3 = parameter;
                            break;

                        case 4:
                            interaction.DrillDownParameter4 = parameter;
                            break;

                        case 5:
                            interaction.DrillDownParameter5 = parameter;
                            break;

                        case 6:
                            interaction.DrillDownParameter6 = parameter;
                            break;

                        case 7:
                            interaction.DrillDownParameter7 = parameter;
                            break;

                        case 8:
                            interaction.DrillDownParameter8 = parameter;
                            break;

                        case 9:
                            interaction.DrillDownParameter9 = parameter;
                            break;

                        case 10:
                            interaction.DrillDownParameter10 = parameter;
                            break;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// The text box travels as the Tag argument. RunExpressionEditor_Closed reads it back from
        /// editor.Tag to know where to put the result.
        /// </summary>
        private void RunExpressionEditor(Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox textBox)
        {
            StiModalDialogLauncher.RunTextEditorWindow(
                designerControl,
                comp.Report,
                textBox.Text,
                StiCodeEditorMode.EditorInteraction,
                designerControl.Parameters.GetRootWindow(),
                RunExpressionEditor_Closed,
                textBox,
                Visibility.Collapsed);
        }

        private void RunExpressionEditor_Closed(object sender, EventArgs e)
        {
            var editor = (StiTextEditorWindow)sender;

            // When ResDialogResult is false, the text box keeps its old text.
            if (editor.ResDialogResult)
            {
                var textBox = (Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox)editor.Tag;
                textBox.Text = editor.TextValue;
                textBox.Focus();
                // Places the caret at the start with nothing selected.
                textBox.Select(0, 0);
            }
        }

        #region Methods
        internal void RefreshUI()
        {
            // Ten matches the ten DrillDownParameter slots that Save can fill.
            buttonAddParameter.IsEnabled = listBoxParameters.Items.Count < 10;
            // With no parameters there is nothing to edit, so the name and value area is disabled.
            panelTop.IsEnabled = listBoxParameters.Items.Count > 0;
        }
        #endregion

        #region EventHandlers
        private void ButtonEditValue_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RunExpressionEditor(textBoxValue);
        }

        private void ButtonAddParameter_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Picks the first free name in the series "Name", "Name2", "Name3", and so on. No
            // "Name1" is ever produced. For example, if "Name" and "Name2" exist, n = 1 and n = 2
            // are taken, so the new name is "Name3".
            int n = 1;
            string name = "Name";
            while (true)
            {
                name = n == 1 ? "Name" : $"Name{n}";
                if (!listBoxParameters.Items.Cast<StiDrillDownParameter>().Any(p => p.Name == name)) break;
                n++;
            }

            listBoxParameters.Items.Add(new StiDrillDownParameter(name));
            // Selecting the new item loads its name into the boxes through the selection handler.
            // The name box then gets focus so it can be renamed.
            listBoxParameters.SelectedIndex = listBoxParameters.Items.Count - 1;

            RefreshUI();
            textBoxName.Focus();
        }

        /// <summary>
        /// Both fields are written from both boxes on every change, so the selected parameter
        /// always mirrors the two boxes.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Without this guard, setting textBoxName during a selection change would store the
            // previous item's value text in the newly selected parameter.
            if (locked) return;
            if (!(listBoxParameters.SelectedItem is StiDrillDownParameter parameter)) return;

            parameter.Name = textBoxName.Text;
            parameter.Expression.Value = textBoxValue.Text;
        }

        private void ListBoxParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no selection, the boxes keep their previous text.
            if (!(listBoxParameters.SelectedItem is StiDrillDownParameter parameter)) return;

            locked = true;
            textBoxName.Text = parameter.Name;
            textBoxValue.Text = parameter.Expression.Value;
            locked = false;
        }
        #endregion
    }
}
