/*
 * Edits the interaction settings of a report component: bookmark, tool tip, tag and hyperlink,
 * plus collapsing and selection flags when the interaction is a band or cross-header kind. The
 * constructor stores the designer, component and interaction, and derives the band and
 * cross-header views by type test. It then localizes the captions, sets the edit-button images and
 * copies the interaction's values into the controls. Edits stay in the controls until the host
 * calls WriteInteraction, which copies them back into the same interaction object. Each edit
 * button opens a modal expression editor, and a confirmed result replaces the matching text box's
 * text.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;

namespace ObtaFen.Editors.Interaction
{

    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiInteractionMainControl : UserControl
    {

        #region Properties
        /// <summary>
        /// Exposes the inner text boxes and check boxes to code outside this control; each getter
        /// returns the control built by InitializeComponent.
        /// </summary>
        public StiTextBox BookmarkTextBox
        {
            get
            {
                return this.textBoxBookmark;
            }
        }
        public StiTextBox ToolTipTextBox
        {
            get
            {
                return this.textBoxToolTip;
            }
        }
        public StiTextBox TagTextBox
        {
            get
            {
                return this.textBoxTag;
            }
        }
        public StiTextBox HyperlinkTextBox
        {
            get
            {
                return this.textBoxHyperlink;
            }
        }
        public StiTextBox CollapsingExpressionTextBox
        {
            get
            {
                return this.textBoxCollapsingExpression;
            }
        }
        public StiCheckBox CollapsingEnabledCheckBox
        {
            get
            {
                return this.checkBoxCollapsingEnabled;
            }

        }
        public StiCheckBox CrossHeaderCollapsingEnabledCheckBox
        {
            get
            {
                return this.checkBoxCrossHeaderCollapsingEnabled;
            }
        }
        public StiCheckBox SelectionEnabledCheckBox
        {
            get
            {
                return this.checkBoxSelectionEnabled;
            }
        }
        #endregion

        #region Methods
        #region Localize
        /// <summary>
        /// Sets the visible captions from the localization tables, stripping colons from the
        /// property labels. It can be run again later, because the hyperlink-type list keeps its
        /// selection across the refill.
        /// </summary>
        public void Localize()
        {
            this.groupBoxBand.Header = StiLocalization.Get("Report", "Bands");
            this.groupBoxCrossHeader.Header = StiLocalization.Get("Components", "StiCrossHeaderBand");

            this.labelBookmark.Text = Loc.GetCleaned("PropertyMain", "Bookmark").Replace(":", "");
            this.labelHyperlink.Text = Loc.GetCleaned("PropertyMain", "Hyperlink").Replace(":", "");
            this.labelToolTip.Text = Loc.GetCleaned("PropertyMain", "ToolTip").Replace(":", "");
            this.labelTag.Text = Loc.GetCleaned("PropertyMain", "Tag").Replace(":", "");


            this.labelCollapsingExpression.Text = Loc.GetMain("Expression").Replace(":", "");
            this.checkBoxCollapsingEnabled.Content = StiLocalization.Get("PropertyMain", "CollapsingEnabled");
            this.checkBoxCollapseGroupFooter.Content = StiLocalization.Get("PropertyMain", "CollapseGroupFooter");

            //comboBoxHyperlinkType
            this.comboBoxHyperlinkType.BeginInit();
            // The current choice is saved before Items.Clear so a repeated call keeps it; with
            // nothing selected yet (-1), index 2, the external-documents entry, is used. The three
            // items must stay in this order, since ReadHyperlink and WriteHyperlink map indexes 0,
            // 1 and 2 to the bookmark, tag and external forms.
            int selectedIndex = this.comboBoxHyperlinkType.SelectedIndex;
            if (selectedIndex == -1) selectedIndex = 2;
            this.comboBoxHyperlinkType.Items.Clear();
            this.comboBoxHyperlinkType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionBookmark"));
            this.comboBoxHyperlinkType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionTag"));
            this.comboBoxHyperlinkType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkExternalDocuments"));
            this.comboBoxHyperlinkType.SelectedIndex = selectedIndex;
            this.comboBoxHyperlinkType.EndInit();

            this.checkBoxCrossHeaderCollapsingEnabled.Content = StiLocalization.Get("PropertyMain", "CollapsingEnabled");

            this.checkBoxSelectionEnabled.Content = StiLocalization.Get("PropertyMain", "SelectionEnabled");

            this.labelSample.Text = Loc.Get("FormFormatEditor", "Sample").Replace(":", "");

        }
        #endregion

        /// <summary>
        /// Gives each edit button the same small edit image, converting it separately for each
        /// button.
        /// </summary>
        private void DoScaling()
        {
            this.buttonEditBookmark.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditToolTip.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditTag.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditHyperlink.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());
            this.buttonEditCollapsingExpression.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());
        }
        #region Read / Write
        /// <summary>
        /// Copies the interaction into the controls. The band and cross-header readers do nothing
        /// when the interaction is not of that kind. RefreshCollapsingExpression runs after
        /// ReadBandInteraction so the enabled state follows the loaded collapsing flag.
        /// </summary>
        private void ReadInteraction()
        {
            this.textBoxBookmark.Text = this.interaction.Bookmark.Value;
            this.textBoxToolTip.Text = this.interaction.ToolTip.Value;
            this.textBoxTag.Text = this.interaction.Tag.Value;
            this.textBoxHyperlink.Text = interaction.Bookmark.Value;
            this.ReadHyperlink();
            this.ReadBandInteraction();
            this.ReadCrossHeaderInteraction();
            this.RefreshCollapsingExpression();

            // The band and cross-header group boxes appear only when the constructor's type test
            // found that kind of interaction.
            this.groupBoxBand.Visibility = (this.bandInteraction != null).ToVisibility();
            this.groupBoxCrossHeader.Visibility = (this.crossHeaderInteraction != null).ToVisibility();

        }
        private void ReadCrossHeaderInteraction()
        {
            if (this.crossHeaderInteraction == null) return;

            this.checkBoxCrossHeaderCollapsingEnabled.IsChecked = this.crossHeaderInteraction.CollapsingEnabled;
        }
        /// <summary>
        /// Loads the selection, collapsing and group-footer flags and the text of the Collapsed
        /// expression.
        /// </summary>
        private void ReadBandInteraction()
        {
            if (this.bandInteraction == null) return;

            this.checkBoxSelectionEnabled.IsChecked = this.bandInteraction.SelectionEnabled;
            this.checkBoxCollapsingEnabled.IsChecked = this.bandInteraction.CollapsingEnabled;
            this.checkBoxCollapseGroupFooter.IsChecked = this.bandInteraction.CollapseGroupFooter;
            this.textBoxCollapsingExpression.Text = this.bandInteraction.Collapsed.Value;

        }
        /// <summary>
        /// Decodes the stored hyperlink by prefix: two hashes mean a link to an interaction tag,
        /// one hash a link to an interaction bookmark, anything else an external document. For
        /// example "##Total" selects index 1 and shows "Total", "#Top" selects index 0 and shows
        /// "Top", and "Report.pdf" selects index 2 and is shown unchanged.
        /// </summary>
        private void ReadHyperlink()
        {
            string rez = this.interaction.Hyperlink.Value;
            // The two-hash test must come first, because "##Total" also starts with a single hash
            // and would otherwise be read as bookmark "#Total".
            if (rez.StartsWith("##"))
            {
                this.comboBoxHyperlinkType.SelectedIndex = 1;
                this.textBoxHyperlink.Text = rez.Remove(0, 2);
                return;
            }
            else if (rez.StartsWith("#"))
            {
                this.comboBoxHyperlinkType.SelectedIndex = 0;
                this.textBoxHyperlink.Text = rez.Remove(0, 1);
                return;
            }
            else
            {
                this.comboBoxHyperlinkType.SelectedIndex = 2;
                this.textBoxHyperlink.Text = rez;
                return;
            }
        }

        /// <summary>
        /// Opens the expression editor for the given text box with the report dictionary shown. The
        /// text box is passed as callback state so the close handler knows where to put the result.
        /// </summary>
        private void RunExpressionEditor(StiTextBox textBox)
        {

            StiModalDialogLauncher.RunTextEditorWindow(
                this.designerControl,
                this.comp.Report,
                textBox.Text,
                StiCodeEditorMode.ShowDictionary | StiCodeEditorMode.Expression | StiCodeEditorMode.ShortLineTerminator | StiCodeEditorMode.WantTabs | StiCodeEditorMode.WantReturns | StiCodeEditorMode.IgnoreAskOnClosing,
                this.designerControl.Parameters.GetRootWindow(),
                RunExpressionEditor_Closed,
                textBox,
                Visibility.Collapsed
                );
        }
        /// <summary>
        /// Runs when the editor window closes; the sender is that window, and its Tag carries the
        /// text box handed to RunExpressionEditor.
        /// </summary>
        private void RunExpressionEditor_Closed(object sender, System.EventArgs e)
        {
            StiTextEditorWindow window = (StiTextEditorWindow)sender;
            // When the dialog result is false, the text box keeps its previous text.
            if (window.ResDialogResult)
            {
                StiTextBox textBox = (StiTextBox)window.Tag;
                textBox.Text = window.TextValue;
                textBox.Focus();
                // Puts the caret at the start with no selection after the new text is placed.
                textBox.Select(0, 0);
            }
        }
        /// <summary>
        /// Copies the controls back into the interaction; nothing is written while the user types,
        /// so the host must call this to keep the edits. Band and cross-header values are written
        /// only when the interaction is of that kind.
        /// </summary>
        public void WriteInteraction()
        {
            this.interaction.Bookmark.Value = this.textBoxBookmark.Text;
            this.interaction.ToolTip.Value = this.textBoxToolTip.Text;
            this.interaction.Tag.Value = this.textBoxTag.Text;
            this.WriteHyperlink();
            this.WriteBandInteraction();
            this.WriteCrossHeaderInteraction();
        }
        private void WriteCrossHeaderInteraction()
        {
            if (this.crossHeaderInteraction == null) return;

            // An indeterminate (null) check-box state is stored as false; the band writer below
            // does the same.
            this.crossHeaderInteraction.CollapsingEnabled = this.checkBoxCrossHeaderCollapsingEnabled.IsChecked.GetValueOrDefault();
        }
        private void WriteBandInteraction()
        {
            if (this.bandInteraction == null) return;

            this.bandInteraction.SelectionEnabled = this.checkBoxSelectionEnabled.IsChecked.GetValueOrDefault();
            this.bandInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.IsChecked.GetValueOrDefault();
            this.bandInteraction.CollapseGroupFooter = this.checkBoxCollapseGroupFooter.IsChecked.GetValueOrDefault();
            this.bandInteraction.Collapsed.Value = this.textBoxCollapsingExpression.Text;

        }
        /// <summary>
        /// Encodes the hyperlink with the prefix that ReadHyperlink expects, so reading then
        /// writing gives back the same string; e.g. index 0 with text "Top" stores "#Top".
        /// </summary>
        private void WriteHyperlink()
        {
            switch (this.comboBoxHyperlinkType.SelectedIndex)
            {
                case 0:
                    this.interaction.Hyperlink.Value = "#" + this.textBoxHyperlink.Text;
                    return;
                case 1:
                    this.interaction.Hyperlink.Value = "##" + this.textBoxHyperlink.Text;
                    return;
                case 2:
                    this.interaction.Hyperlink.Value = this.textBoxHyperlink.Text;
                    return;
                // With no selection (-1), the text is stored unprefixed, as for an external
                // document.
                default:
                    this.interaction.Hyperlink.Value = this.textBoxHyperlink.Text;
                    return;

            }
        }
        #endregion

        /// <summary>
        /// Enables the collapse expression box and the group-footer check box only while collapsing
        /// is switched on; an indeterminate check box counts as off.
        /// </summary>
        private void RefreshCollapsingExpression()
        {
            this.textBoxCollapsingExpression.IsEnabled = this.checkBoxCollapseGroupFooter.IsEnabled = this.checkBoxCollapsingEnabled.IsChecked.GetValueOrDefault();
        }

        #endregion

        #region Handlers
        private void ButtonEditBookmark_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click as handled so the routed event goes no further; the other
            // edit-button handlers do the same.
            e.Handled = true;
            this.RunExpressionEditor(this.textBoxBookmark);
        }

        private void ButtonEditToolTip_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.RunExpressionEditor(this.textBoxToolTip);
        }

        private void ButtonEditTag_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.RunExpressionEditor(this.textBoxTag);

        }

        private void ButtonEditHyperlink_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.RunExpressionEditor(this.textBoxHyperlink);
        }



        /// <summary>
        /// Re-evaluates the enabled state of the collapsing-dependent controls when the collapsing
        /// check box is checked.
        /// </summary>
        private void CheckBoxCollapsingEnabled_Checked(object sender, RoutedEventArgs e)
        {
            this.RefreshCollapsingExpression();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Supplies the parameters from which the expression editor gets its root window.
        /// </summary>
        private StiDesignerControl designerControl;

        Stimulsoft.Report.Components.StiInteraction interaction;
        /// <summary>
        /// This and the next field are null unless the edited interaction is of that more specific
        /// type; the readers and writers check this before touching their controls.
        /// </summary>
        Stimulsoft.Report.Components.StiBandInteraction bandInteraction;
        Stimulsoft.Report.CrossTab.StiCrossHeaderInteraction crossHeaderInteraction;
        Stimulsoft.Report.Components.StiComponent comp;
        #endregion

        /// <summary>
        /// The order matters: the type tests must come before ReadInteraction, and Localize must
        /// fill the hyperlink-type list before ReadHyperlink selects an index in it.
        /// </summary>
        public StiInteractionMainControl(StiDesignerControl designerControl, Stimulsoft.Report.Components.StiComponent comp, Stimulsoft.Report.Components.StiInteraction interaction)
        {
            InitializeComponent();
            // In the visual designer only the layout is built; the fields stay null and no data is
            // read.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            this.designerControl = designerControl;
            this.comp = comp;
            this.interaction = interaction;
            this.bandInteraction = this.interaction as Stimulsoft.Report.Components.StiBandInteraction;
            this.crossHeaderInteraction = this.interaction as Stimulsoft.Report.CrossTab.StiCrossHeaderInteraction;
            this.Localize();
            this.DoScaling();
            this.ReadInteraction();
            // Puts the initial focus on the bookmark box.
            this.textBoxBookmark.Focus();
        }
    }
}
