/*
 * Edits the ten drill-down parameters of a StiInteraction through a single pair of Name and
 * Expression text boxes. A list box selects which parameter the text boxes show, with list index 0
 * to 9 mapped to DrillDownParameter1 to DrillDownParameter10. The field lastIndex remembers which
 * parameter the text boxes currently belong to. Each selection change first writes the text boxes
 * into that parameter, then loads the newly selected one. Save runs the same handler directly, so
 * text typed for the current parameter reaches the interaction without a further selection change.
 */
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    /// <summary>
    /// Interaction logic for StiInteractionDrilldownParametersControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiInteractionDrilldownParametersControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Designer control.
        /// </summary>
        private StiWpfDesignerControl designerControl;

        /// <summary>
        /// Interaction that edit in control.
        /// </summary>
        private StiInteraction interaction;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets last edited index.
        /// </summary>
        private int lastIndex = -1;
        #endregion

        /// <summary>
        /// Creates new instance.
        /// </summary>
        public StiInteractionDrilldownParametersControl(StiWpfDesignerControl designerControl, StiInteraction interaction)
        {
            this.InitializeComponent();

            // In the XAML designer there is no interaction, so setup stops before any parameter is
            // touched.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.interaction = interaction;

            this.Localize();
        }

        /// <summary>
        /// Localizes control.
        /// </summary>
        public void Localize()
        {
            this.labelName.Text = Base.Localization.StiLocalization.Get("Report", "LabelName");
            this.labelExpression.Text = Base.Localization.StiLocalization.Get("Report", "LabelExpression");

            // The selection is kept across re-localization. On the first call nothing is selected
            // yet, so the first parameter is chosen.
            var index = this.listBoxParameters.SelectedIndex;
            if (index == -1) index = 0;

            this.listBoxParameters.Items.Clear();

            // Only five parameter labels are read directly from localization. Labels 6 to 10 are
            // made by replacing "1" in the first label. For example, "Parameter 1" becomes
            // "Parameter 6". Every "1" in that text is replaced, not only the last one.
            string[] namesRus = new[]
            {
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter1"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter2"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter3"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter4"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter5"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter1").Replace("1", "6"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter1").Replace("1", "7"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter1").Replace("1", "8"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter1").Replace("1", "9"),
                Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownParameter1").Replace("1", "10")
            };

            // One list item is added per label, so list index i always stands for
            // DrillDownParameter(i+1).
            foreach (var name in namesRus)
            {
                var item = new Stimulsoft.Controls.Wpf.ControlsV3.StiListBoxItem
                {
                    Height = 26,
                    Padding = new System.Windows.Thickness(7, 0, 4, 0),
                    Content = name
                };
                this.listBoxParameters.Items.Add(item);
            }

            // Setting the selection raises the selection-changed handler, and that handler fills
            // the text boxes for this index.
            this.listBoxParameters.SelectedIndex = index;
        }
        /// <summary>
        /// Saves a component.
        /// </summary>
        public void Save()
        {
            // The handler is called with null arguments to push the text box contents into the
            // parameter at lastIndex. It then reloads the text boxes from the selected parameter.
            this.listBoxParametersSelectionChanged(null, null);
            // lastIndex now equals the list selection, so this reloads the text boxes from the
            // same parameter the handler has just written. When lastIndex is -1, no case matches
            // and nothing happens.
            switch (this.lastIndex)
            {
                case 0:
                    this.textBoxName.Text = this.interaction.DrillDownParameter1.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter1.Expression.Value;
                    break;

                case 1:
                    this.textBoxName.Text = this.interaction.DrillDownParameter2.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter2.Expression.Value;
                    break;

                case 2:
                    this.textBoxName.Text = this.interaction.DrillDownParameter3.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter3.Expression.Value;
                    break;

                case 3:
                    this.textBoxName.Text = this.interaction.DrillDownParameter4.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter4.Expression.Value;
                    break;

                case 4:
                    this.textBoxName.Text = this.interaction.DrillDownParameter5.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter5.Expression.Value;
                    break;

                case 5:
                    this.textBoxName.Text = this.interaction.DrillDownParameter6.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter6.Expression.Value;
                    break;

                case 6:
                    this.textBoxName.Text = this.interaction.DrillDownParameter7.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter7.Expression.Value;
                    break;

                case 7:
                    this.textBoxName.Text = this.interaction.DrillDownParameter8.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter8.Expression.Value;
                    break;

                case 8:
                    this.textBoxName.Text = this.interaction.DrillDownParameter9.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter9.Expression.Value;
                    break;

                case 9:
                    this.textBoxName.Text = this.interaction.DrillDownParameter10.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter10.Expression.Value;
                    break;
            }
        }

        #region Handler Events
        private void listBoxParametersSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // e is null when Save calls the handler, so the event is only marked handled for real
            // selection changes.
            if (e != null) e.Handled = true;

            // First step: the text boxes still hold the values of the previously selected
            // parameter. They are stored back there before the selection moves on. While lastIndex
            // is -1, for example before any selection, nothing is written.
            switch (this.lastIndex)
            {
                // Case n writes to DrillDownParameter(n+1). The same mapping holds in every switch
                // of this class.
                case 0:
                    this.interaction.DrillDownParameter1.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter1.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 1:
                    this.interaction.DrillDownParameter2.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter2.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 2:
                    this.interaction.DrillDownParameter3.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter3.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 3:
                    this.interaction.DrillDownParameter4.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter4.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 4:
                    this.interaction.DrillDownParameter5.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter5.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 5:
                    this.interaction.DrillDownParameter6.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter6.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 6:
                    this.interaction.DrillDownParameter7.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter7.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 7:
                    this.interaction.DrillDownParameter8.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter8.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 8:
                    this.interaction.DrillDownParameter9.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter9.Expression.Value = this.textBoxExpression.Text;
                    break;

                case 9:
                    this.interaction.DrillDownParameter10.Name = this.textBoxName.Text;
                    this.interaction.DrillDownParameter10.Expression.Value = this.textBoxExpression.Text;
                    break;
            }

            // Only after the old values are saved does lastIndex move to the new selection.
            // Swapping these steps would write the old text into the newly selected parameter.
            this.lastIndex = this.listBoxParameters.SelectedIndex;
            // With no selection the text boxes keep their current text, and the next change will
            // not write it anywhere.
            if (this.lastIndex == -1) return;

            // Second step: the text boxes are loaded from the newly selected parameter. For
            // example, selecting index 3 shows the name and expression of DrillDownParameter4.
            switch (this.lastIndex)
            {
                case 0:
                    this.textBoxName.Text = this.interaction.DrillDownParameter1.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter1.Expression.Value;
                    break;

                case 1:
                    this.textBoxName.Text = this.interaction.DrillDownParameter2.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter2.Expression.Value;
                    break;

                case 2:
                    this.textBoxName.Text = this.interaction.DrillDownParameter3.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter3.Expression.Value;
                    break;

                case 3:
                    this.textBoxName.Text = this.interaction.DrillDownParameter4.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter4.Expression.Value;
                    break;

                case 4:
                    this.textBoxName.Text = this.interaction.DrillDownParameter5.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter5.Expression.Value;
                    break;

                case 5:
                    this.textBoxName.Text = this.interaction.DrillDownParameter6.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter6.Expression.Value;
                    break;

                case 6:
                    this.textBoxName.Text = this.interaction.DrillDownParameter7.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter7.Expression.Value;
                    break;

                case 7:
                    this.textBoxName.Text = this.interaction.DrillDownParameter8.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter8.Expression.Value;
                    break;

                case 8:
                    this.textBoxName.Text = this.interaction.DrillDownParameter9.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter9.Expression.Value;
                    break;

                case 9:
                    this.textBoxName.Text = this.interaction.DrillDownParameter10.Name;
                    this.textBoxExpression.Text = this.interaction.DrillDownParameter10.Expression.Value;
                    break;
            }
        }
        #endregion
    }
}
