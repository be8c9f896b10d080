/*
 * Edits the Hyperlink expression of a StiInteraction, split into a link type and a text. The
 * stored value marks the type with a prefix: "#" for a bookmark, "##" for a tag, and no prefix for
 * an external document. The constructor picks the type from the prefix and shows the text without
 * it. Save puts the prefix for the selected type back in front of the text.
 */
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    /// <summary>
    /// Interaction logic for StiInteractionHyperlinkControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiInteractionHyperlinkControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Interaction that edit in control.
        /// </summary>
        private StiInteraction interaction;

        /// <summary>
        /// Creates new instance.
        /// </summary>
        public StiInteractionHyperlinkControl(StiWpfDesignerControl designerControl, StiInteraction interaction)
        {
            this.InitializeComponent();

            // In the XAML designer there is no interaction or report, so setup stops here.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.interaction = interaction;
            this.textBoxExpression.Report = designerControl.Report;
            this.textBoxExpression.Text = this.interaction.Hyperlink.Value;

            this.Localize();

            var getText = this.interaction.Hyperlink.Value;
            // "##" must be checked before "#", because a tag value also starts with "#". For
            // example, "##Sales" selects index 1 with text "Sales", while "#Sales" selects index
            // 0.
            if (getText.StartsWith("##"))
            {
                this.comboBoxType.SelectedIndex = 1;
                this.textBoxExpression.Text = getText.Remove(0, 2);
            }
            else if (getText.StartsWith("#"))
            {
                this.comboBoxType.SelectedIndex = 0;
                this.textBoxExpression.Text = getText.Remove(0, 1);
            }
            else
            {
                this.comboBoxType.SelectedIndex = 2;
                this.textBoxExpression.Text = getText;
            }

            this.textBoxExpression.Init(designerControl.Report, StiCodeEditorMode.EditorExpression);
            this.textBoxExpression.dictionaryControl.Build(designerControl.Report, false);
            // The text is set again after Init and the dictionary build, with the same prefix
            // stripped. Index 1 removes 2 characters, index 0 removes 1, and index 2 removes none.
            this.textBoxExpression.Text = getText.Remove(0, this.comboBoxType.SelectedIndex == 1 ? 2 : this.comboBoxType.SelectedIndex == 0 ? 1 : 0);

            this.textBoxExpression.editor.Focus();
        }

        /// <summary>
        /// Localizes control.
        /// </summary>
        public void Localize()
        {
            this.groupBoxHyperlink.Header = Base.Localization.StiLocalization.Get("PropertyMain", "Hyperlink");

            var index = this.comboBoxType.SelectedIndex;
            // Before a type is chosen, the external-document entry (index 2) is used as the
            // default, so the combo box always has a selection.
            if (index == -1) index = 2;

            this.comboBoxType.Items.Clear();
            this.comboBoxType.Items.Add(Base.Localization.StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionBookmark"));
            this.comboBoxType.Items.Add(Base.Localization.StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionTag"));
            this.comboBoxType.Items.Add(Base.Localization.StiLocalization.Get("FormInteraction", "HyperlinkExternalDocuments"));
            this.comboBoxType.SelectedIndex = index;
        }
        /// <summary>
        /// Saves a component.
        /// </summary>
        public void Save()
        {
            // This reverses the prefix parsing in the constructor. The combo index decides which
            // prefix goes in front of the edited text.
            switch (this.comboBoxType.SelectedIndex)
            {
                case 0:
                    this.interaction.Hyperlink.Value = "#" + this.textBoxExpression.Text;
                    break;

                case 1:
                    this.interaction.Hyperlink.Value = "##" + this.textBoxExpression.Text;
                    break;

                case 2:
                    this.interaction.Hyperlink.Value = this.textBoxExpression.Text;
                    break;
            }
        }
    }
}
