/*
 * Provides the designer panel that edits a report component's interaction settings: bookmark,
 * tooltip, tag, hyperlink, and, for band and cross-header interactions, their collapsing and
 * selection flags. The constructor localizes the controls, sets their images, and then loads
 * values from the interaction through ReadInteraction; nothing is written back until a caller
 * invokes WriteInteraction. Expression text is converted with StiExpressionPacker both ways, using
 * the report's designer. The hyperlink's kind is held by a combo box and encoded as a "#" or "##"
 * prefix on the stored value. The tag box adds a lazily built menu of tag definitions that inserts
 * snippets at the caret.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using StiCheckBox = Stimulsoft.Controls.StiCheckBox;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Controls;
using System.Drawing;

#pragma warning disable 1591

namespace Stimulsoft.Report.Design.Interaction
{
    [ToolboxItem(false)]
    public class StiInteractionMainControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The interaction being edited; it is read on construction and written only by
        /// WriteInteraction.
        /// </summary>
        private StiInteraction interaction;
        /// <summary>
        /// Same object as interaction when it is a band interaction, otherwise null; null hides and
        /// skips all band-specific controls.
        /// </summary>
        private StiBandInteraction bandInteraction;
        /// <summary>
        /// Same object as interaction when it is a cross-header interaction, otherwise null; null
        /// hides and skips the cross-header group.
        /// </summary>
        private StiCrossHeaderInteraction crossHeaderInteraction;
        private StiComponent comp;
        /// <summary>
        /// Tag menu, built on the first ShowTagMenu call and reused afterwards.
        /// </summary>
        private StiContextMenuBarX menuBarTag;

        private IContainer components;
        private StiComboBox comboBoxHyperlinkType;
        private StiHeaderPanel groupBoxHyperlink;
        private StiEditBox textBoxHyperlink;
        private StiLabel labelHyperlink;
        private StiLabel labelToolTip;
        private StiLabel labelTag;
        private StiEditBox textBoxToolTip;
        private StiMultiEditBox textBoxTag;
        private StiLabel labelBookmark;
        private StiEditBox textBoxBookmark;
        private StiHeaderPanel groupBoxBand;
        private StiCheckBox checkBoxSelectionEnabled;
        private StiCheckBox checkBoxCollapsingEnabled;
        private StiCheckBox checkBoxCollapseGroupFooter;
        private StiEditBox textBoxCollapsingExpression;
        private StiHeaderPanel groupBoxCrossHeader;
        private StiCheckBox checkBoxCrossHeaderCollapsingEnabled;
        private StiGroupLine stiGroupLine1;
        private StiLabel labelCollapsingExpression;
        #endregion

        #region Constructors
        public StiInteractionMainControl(StiComponent comp, StiInteraction interaction)
        {
            InitializeComponent();

            // In design mode the control is only laid out; comp and interaction stay unset and
            // nothing is read.
            if (this.DesignMode) return;

            this.comp = comp;
            this.interaction = interaction;
            this.bandInteraction = this.interaction as StiBandInteraction;
            this.crossHeaderInteraction = this.interaction as StiCrossHeaderInteraction;

            // Localize must run before ReadInteraction, because it fills the hyperlink combo whose
            // SelectedIndex ReadHyperlink then sets; an empty combo could not take index 0 to 2.
            Localize();
            DoScaling();
            ReadInteraction();

            this.textBoxBookmark.Focus();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Designer context passed to every expression pack and unpack call; it needs comp and its
        /// Report to be non-null.
        /// </summary>
        private IStiDesignerBase Designer => comp.Report.Designer;

        /// <summary>
        /// Exposes the bookmark box to the hosting code; hidden from designer serialization like
        /// the other control properties below.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiEditBox BookmarkTextBox
        {
            get
            {
                return this.textBoxBookmark;
            }
            set
            {
                this.textBoxBookmark = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiEditBox ToolTipTextBox
        {
            get
            {
                return this.textBoxToolTip;
            }
            set
            {
                this.textBoxToolTip = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiMultiEditBox TagTextBox
        {
            get
            {
                return this.textBoxTag;
            }
            set
            {
                this.textBoxTag = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiEditBox HyperlinkTextBox
        {
            get
            {
                return this.textBoxHyperlink;
            }
            set
            {
                this.textBoxHyperlink = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiEditBox CollapsingExpressionTextBox
        {
            get
            {
                return this.textBoxCollapsingExpression;
            }
            set
            {
                this.textBoxCollapsingExpression = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiCheckBox CollapsingEnabledCheckBox
        {
            get
            {
                return this.checkBoxCollapsingEnabled;
            }
            set
            {
                this.checkBoxCollapsingEnabled = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiCheckBox CrossHeaderCollapsingEnabledCheckBox
        {
            get
            {
                return this.checkBoxCrossHeaderCollapsingEnabled;
            }
            set
            {
                this.checkBoxCrossHeaderCollapsingEnabled = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiCheckBox SelectionEnabledCheckBox
        {
            get
            {
                return this.checkBoxSelectionEnabled;
            }
            set
            {
                this.checkBoxSelectionEnabled = value;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.groupBoxBand.Text = StiLocalization.Get("Report", "Bands");
            this.groupBoxCrossHeader.Text = StiLocalization.Get("Components", "StiCrossHeaderBand");

            this.labelBookmark.Text = Loc.GetCleaned("PropertyMain", "Bookmark");
            this.labelHyperlink.Text = Loc.GetCleaned("PropertyMain", "Hyperlink");
            this.labelToolTip.Text = Loc.GetCleaned("PropertyMain", "ToolTip");
            this.labelTag.Text = Loc.GetCleaned("PropertyMain", "Tag");
            this.labelCollapsingExpression.Text = Loc.GetMain("Expression");
            this.checkBoxCollapsingEnabled.Text = StiLocalization.Get("PropertyMain", "CollapsingEnabled");
            this.checkBoxCollapseGroupFooter.Text = StiLocalization.Get("PropertyMain", "CollapseGroupFooter");

            // Each hint is the first tip text for that expression kind, or null when the helper
            // returns none.
            this.textBoxHyperlink.Hint = StiExpressionTipHelper.Get(StiExpressionTip.Hyperlink).FirstOrDefault();
            this.textBoxBookmark.Hint = StiExpressionTipHelper.Get(StiExpressionTip.Bookmark).FirstOrDefault();
            this.textBoxTag.Hint = StiExpressionTipHelper.Get(StiExpressionTip.Tag).FirstOrDefault();
            this.textBoxToolTip.Hint = StiExpressionTipHelper.Get(StiExpressionTip.ToolTip).FirstOrDefault();
            this.textBoxCollapsingExpression.Hint = StiExpressionTipHelper.Get(StiExpressionTip.CollapsingExpression).FirstOrDefault();

            this.comboBoxHyperlinkType.BeginUpdate();
            // The current selection is kept so that calling Localize again rebuilds the item texts
            // without losing the chosen hyperlink kind; with nothing selected yet (-1, as on
            // construction) index 2, external documents, is chosen.
            int hyperlinkTypeSelectedIndex = this.comboBoxHyperlinkType.SelectedIndex;
            if (hyperlinkTypeSelectedIndex == -1) hyperlinkTypeSelectedIndex = 2;

            // Item order matters: ReadHyperlink and WriteHyperlink map index 0 to a "#" prefix, 1
            // to "##", and 2 to no prefix.
            this.comboBoxHyperlinkType.Items.Clear();
            this.comboBoxHyperlinkType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionBookmark"));
            this.comboBoxHyperlinkType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionTag"));
            this.comboBoxHyperlinkType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkExternalDocuments"));

            this.comboBoxHyperlinkType.SelectedIndex = hyperlinkTypeSelectedIndex;
            this.comboBoxHyperlinkType.EndUpdate();

            this.checkBoxCrossHeaderCollapsingEnabled.Text = StiLocalization.Get("PropertyMain", "CollapsingEnabled");
            this.checkBoxSelectionEnabled.Text = StiLocalization.Get("PropertyMain", "SelectionEnabled");
        }
        private void ReadInteraction()
        {
            this.textBoxBookmark.Text = StiExpressionPacker.PackExpression(interaction.Bookmark.Value, this.Designer, true);
            this.textBoxToolTip.Text = StiExpressionPacker.PackExpression(interaction.ToolTip.Value, this.Designer, true);
            this.textBoxTag.Text = StiExpressionPacker.PackExpression(interaction.Tag.Value, this.Designer, true);
            // The hyperlink box is set here from the bookmark, but ReadHyperlink below assigns it
            // again in every branch, so its value is what the box shows.
            this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(interaction.Bookmark.Value, this.Designer, true);

            ReadHyperlink();
            ReadBandInteraction();
            ReadCrossHeaderInteraction();

            // Called explicitly because setting Checked to a value it already has raises no
            // CheckedChanged, so the enabled state of the expression controls might otherwise not
            // match the loaded flag.
            RefreshCollapsingExpression();

            // Band and cross-header groups are shown only for the matching interaction subtype.
            this.groupBoxBand.Visible = this.bandInteraction != null;
            this.groupBoxCrossHeader.Visible = this.crossHeaderInteraction != null;
        }
        private void ReadCrossHeaderInteraction()
        {
            if (crossHeaderInteraction == null) return;

            this.checkBoxCrossHeaderCollapsingEnabled.Checked = crossHeaderInteraction.CollapsingEnabled;
        }
        private void ReadBandInteraction()
        {
            if (bandInteraction == null) return;

            this.checkBoxSelectionEnabled.Checked = bandInteraction.SelectionEnabled;
            this.checkBoxCollapsingEnabled.Checked = bandInteraction.CollapsingEnabled;
            this.checkBoxCollapseGroupFooter.Checked = bandInteraction.CollapseGroupFooter;

            this.textBoxCollapsingExpression.Text = StiExpressionPacker.PackExpression(bandInteraction.Collapsed.Value, this.Designer, true);
        }
        private void ReadHyperlink()
        {
            var text = interaction.Hyperlink.Value;
            if (text.StartsWith("##"))
            {
                this.comboBoxHyperlinkType.SelectedIndex = 1;
                this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(text.Remove(0, 2), this.Designer, true);
            }
            else if (text.StartsWith("#"))
            {
                this.comboBoxHyperlinkType.SelectedIndex = 0;
                this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(text.Remove(0, 1), this.Designer, true);
            }
            else
            {
                this.comboBoxHyperlinkType.SelectedIndex = 2;
                this.textBoxHyperlink.Text = StiExpressionPacker.PackExpression(text, this.Designer, true);
            }
        }
        private void DoScaling()
        {
            this.textBoxBookmark.Image = StiReportDesignImages.Actions.EditSmall();
            this.textBoxToolTip.Image = StiReportDesignImages.Actions.EditSmall();
            this.textBoxHyperlink.Image = StiReportDesignImages.Actions.EditSmall();
            // The multi-line tag box takes its edit image through ButtonBitmap2 rather than Image.
            this.textBoxTag.ButtonBitmap2 = StiReportDesignImages.Actions.EditSmall();
            this.textBoxCollapsingExpression.Image = StiReportDesignImages.Actions.EditSmall();
        }
        /// <summary>
        /// Commits the edited values into the interaction; band and cross-header settings are
        /// written only when the interaction is of that subtype.
        /// </summary>
        public void WriteInteraction()
        {
            this.interaction.Bookmark.Value = StiExpressionPacker.UnPackExpression(this.textBoxBookmark.Text, this.Designer, true);
            this.interaction.ToolTip.Value = StiExpressionPacker.UnPackExpression(this.textBoxToolTip.Text, this.Designer, true);
            this.interaction.Tag.Value = StiExpressionPacker.UnPackExpression(this.textBoxTag.Text, this.Designer, true);
            WriteHyperlink();
            WriteBandInteraction();
            WriteCrossHeaderInteraction();
        }
        private void WriteCrossHeaderInteraction()
        {
            if (crossHeaderInteraction == null) return;

            this.crossHeaderInteraction.CollapsingEnabled = this.checkBoxCrossHeaderCollapsingEnabled.Checked;
        }

        private void WriteBandInteraction()
        {
            if (bandInteraction == null) return;

            this.bandInteraction.SelectionEnabled = this.checkBoxSelectionEnabled.Checked;
            this.bandInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.Checked;
            this.bandInteraction.CollapseGroupFooter = this.checkBoxCollapseGroupFooter.Checked;

            this.bandInteraction.Collapsed.Value = StiExpressionPacker.UnPackExpression(this.textBoxCollapsingExpression.Text, this.Designer, true);
        }
        private void WriteHyperlink()
        {
            // Reverses ReadHyperlink: the unpacked text gets "#" for index 0, "##" for index 1,
            // and no prefix otherwise, so a value read and written back without edits keeps its
            // prefix.
            string link = StiExpressionPacker.UnPackExpression(this.textBoxHyperlink.Text, this.Designer, true);
            switch (this.comboBoxHyperlinkType.SelectedIndex)
            {
                case 0:
                    this.interaction.Hyperlink.Value = "#" + link;
                    break;

                case 1:
                    this.interaction.Hyperlink.Value = "##" + link;
                    break;

                default:
                    this.interaction.Hyperlink.Value = link;
                    break;
            }
        }
        private void RefreshCollapsingExpression()
        {
            // Only band interactions have collapsing controls to toggle.
            if (bandInteraction == null) return;

            // The expression label, the expression box, and the collapse-group-footer box are
            // enabled only while collapsing is checked; this runs on load and on every
            // CheckedChanged.
            this.labelCollapsingExpression.Enabled = this.checkBoxCollapsingEnabled.Checked;
            this.textBoxCollapsingExpression.Enabled = this.checkBoxCollapsingEnabled.Checked;
            this.checkBoxCollapseGroupFooter.Enabled = this.checkBoxCollapsingEnabled.Checked;
        }
        private void ShowTagMenu()
        {
            // The menu is built once from the tag definitions and cached in menuBarTag, so later
            // calls only show it again.
            if (this.menuBarTag == null)
            {
                this.menuBarTag = new StiContextMenuBarX
                {
                    AntiAlias = true,
                    Stretch = true,
                    Style = global::Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Metro
                };
                var menu = new StiButtonItemX("TagMenu");
                this.menuBarTag.Items.Add(menu);

                // Definitions are grouped by their category name, and groups whose category is
                // null or empty are dropped, so such tags never appear in the menu.
                var items = StiTagHelper
                    .GetTagDefinitions()
                    .GroupBy(tag => StiTagHelper.GetCategory(tag.Name))
                    .Where(group => !string.IsNullOrEmpty(group.Key))
                    .ToList();
                
                foreach (var group in items)
                {
                    var groupItem = new StiButtonItemX
                    {
                        Text = group.Key,
                        ForeColor = SystemColors.ControlText,
                        ImagePaddingHorizontal = StiScaleUI.I16,
                        ImagePaddingVertical = StiScaleUI.I12,
                        IgnoreImage = true
                    };

                    foreach (StiTagDefinition tag in group)
                    {
                        // Each item carries its StiTagDefinition in Tag, which
                        // ItemTagDefinition_Click reads back to know what to insert.
                        var ti = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem
                        {
                            Text = tag.MenuText,
                            BeginGroup = tag.BeginGroup,
                            ForeColor = SystemColors.ControlText,
                            ImagePaddingHorizontal = 16,
                            ImagePaddingVertical = 12,
                            Image = StiTagHelper.GetImage(tag.Name),
                            Tooltip = StiTagHelper.GetDescription(tag.Name),
                            Tag = tag
                        };

                        ti.Click += ItemTagDefinition_Click;

                        groupItem.SubItems.Add(ti);
                    }

                    menu.SubItems.Add(groupItem);
                }
            }

            var rootMenu = this.menuBarTag.Items[0] as StiButtonItemX;
            // With no categorized tags the root has no sub-items and no popup is shown.
            if (rootMenu.SubItems.Count > 0)
            {
                // The popup is anchored at the tag box's bottom-right corner, one scaled pixel
                // below it; in left-handed layout it is moved left by the popup width once that
                // width is known, so it opens toward the box.
                var poi = new Point(textBoxTag.Width, textBoxTag.Height + StiScaleUI.I1);
                if (StiLeftRightHandedHelper.IsLeftHanded)
                {
                    if (rootMenu.PopupSize.Width > 0)
                        poi.X -= rootMenu.PopupSize.Width;
                }
                poi = this.textBoxTag.PointToScreen(poi);

                rootMenu.Popup(poi);
            }
        }
        /// <summary>
        /// Inserts the tag's InsertText at the caret, adding separating semicolons as needed, then
        /// places the caret CaretOffsetFromEnd characters before the end of the inserted text.
        /// </summary>
        private void InsertTagAtCaret(StiTagDefinition tag)
        {
            var text = this.textBoxTag.Text ?? string.Empty;
            var len = this.textBoxTag.SelectionStart;

            var left  = text.Substring(0, len);
            var right = text.Substring(len);

            var appendText = tag.InsertText;

            // WCAG tags require the text to start with "wcag:" (case-insensitive); if it does not,
            // "wcag: " is prefixed and len grows by its 6 characters so the split stays at the
            // same spot in the original text.
            if (tag.IsWCAG && !StringExt.StartsWithInvariantIgnoreCase(text, "wcag:"))
            {
                text = "wcag: " + text;
                len += 6;
                left = text.Substring(0, len);
                right = text.Substring(len);
            }

            // A semicolon is added on a side only when the neighbouring character exists and is
            // neither ';' nor whitespace. Example: text "ab", caret 1, InsertText "k", offset 0
            // gives left "a", right "b", appendText ";k;", and new text "a;k;b".
            var needLeadingSemicolon = left.Length > 0 && left[left.Length - 1] != ';' && !char.IsWhiteSpace(left[left.Length - 1]);
            var needTrailingSemicolon = right.Length > 0 && right[0] != ';' && !char.IsWhiteSpace(right[0]);
            if (needLeadingSemicolon)
                appendText = ";" + appendText;
            if (needTrailingSemicolon)
                appendText = appendText + ";";

            var newText = left + appendText + right;
            this.textBoxTag.Text = newText;

            // Continuing the example, 1 + 3 - 0 = 4, and the trailing-semicolon decrement gives 3,
            // just after "k", so the offset is counted from the end of the tag text and not the
            // added semicolon.
            var newCaret = len + appendText.Length - tag.CaretOffsetFromEnd;
            if (needTrailingSemicolon)
                newCaret--;
            // The caret is clamped into the range from 0 to the new text length in case
            // CaretOffsetFromEnd exceeds the inserted length.
            if (newCaret < 0) newCaret = 0;
            if (newCaret > newText.Length) newCaret = newText.Length;

            this.textBoxTag.SelectionStart = newCaret;
            this.textBoxTag.SelectionLength = 0;
            this.textBoxTag.Focus();
        }
        #endregion

        #region Handlers
        private void ItemTagDefinition_Click(object sender, EventArgs e)
        {
            // Only menu items carrying a tag definition insert anything; other senders are
            // ignored.
            if (sender is Stimulsoft.Controls.Win.DotNetBar.ButtonItem item && item.Tag is StiTagDefinition tag)
                InsertTagAtCaret(tag);
        }
        private void TextBoxHyperlink_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditTextExpression(this.comp.Report, this.textBoxHyperlink, StiExpressionTip.Hyperlink, false);
        }
        private void TextBoxToolTip_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditTextExpression(this.comp.Report, this.textBoxToolTip, StiExpressionTip.ToolTip, false);
        }
        /// <summary>
        /// The tag box's main button opens the tag snippet menu rather than an expression editor.
        /// </summary>
        private void TextBoxTag_ButtonClick(object sender, EventArgs e)
        {
            ShowTagMenu();
        }
        /// <summary>
        /// The second button opens the keys tag editor on the current text; the form is owned by
        /// the designer control when one is reachable, and the text is replaced only when the
        /// dialog returns OK.
        /// </summary>
        private void TextBoxTag_ButtonClick2(object sender, EventArgs e)
        {
            using (var form = new StiKeysTagEditorForm(this.textBoxTag.Text))
            {
                comp?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                
                    this.textBoxTag.Text = form.EditorText;
            }
        }
        private void TextBoxBookmark_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditTextExpression(this.comp.Report, this.textBoxBookmark, StiExpressionTip.Bookmark, false);
        }
        /// <summary>
        /// Unlike the other editors, this call passes true and the bool type, matching the
        /// collapsing condition the expression holds.
        /// </summary>
        private void TextBoxCollapsingExpression_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditTextExpression(this.comp.Report, this.textBoxCollapsingExpression, StiExpressionTip.CollapsingExpression, true, typeof(bool));
        }
        /// <summary>
        /// Keeps the collapsing expression controls enabled only while collapsing is on.
        /// </summary>
        private void CheckBoxCollapsingEnabled_CheckedChanged(object sender, EventArgs e)
        {
            RefreshCollapsingExpression();
        }
        #endregion

        #region IDisposable override
        /// <summary>
        /// Disposes the designer components container, when present, before the base control
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer-generated layout. The three panels all dock to Top and are added cross-header,
        /// band, hyperlink, so the last-added hyperlink panel sits at the top, then band, then
        /// cross-header.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxHyperlinkType = new StiComboBox();
            this.groupBoxHyperlink = new StiHeaderPanel();
            this.textBoxHyperlink = new StiEditBox();
            this.textBoxTag = new StiMultiEditBox();
            this.textBoxToolTip = new StiEditBox();
            this.textBoxBookmark = new StiEditBox();
            this.labelBookmark = new StiLabel();
            this.labelToolTip = new StiLabel();
            this.labelTag = new StiLabel();
            this.labelHyperlink = new StiLabel();
            this.groupBoxBand = new StiHeaderPanel();
            this.stiGroupLine1 = new StiGroupLine();
            this.labelCollapsingExpression = new StiLabel();
            this.checkBoxCollapsingEnabled = new StiCheckBox();
            this.checkBoxCollapseGroupFooter = new StiCheckBox();
            this.textBoxCollapsingExpression = new StiEditBox();
            this.checkBoxSelectionEnabled = new StiCheckBox();
            this.groupBoxCrossHeader = new StiHeaderPanel();
            this.checkBoxCrossHeaderCollapsingEnabled = new StiCheckBox();
            this.groupBoxHyperlink.SuspendLayout();
            this.groupBoxBand.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            this.groupBoxCrossHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxHyperlinkType
            // 
            this.comboBoxHyperlinkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHyperlinkType.FormattingEnabled = true;
            this.comboBoxHyperlinkType.Location = new System.Drawing.Point(306, 280);
            this.comboBoxHyperlinkType.Margin = new System.Windows.Forms.Padding(6);
            this.comboBoxHyperlinkType.Name = "comboBoxHyperlinkType";
            this.comboBoxHyperlinkType.Size = new System.Drawing.Size(472, 48);
            this.comboBoxHyperlinkType.TabIndex = 4;
            // 
            // groupBoxHyperlink
            // 
            this.groupBoxHyperlink.Controls.Add(this.textBoxHyperlink);
            this.groupBoxHyperlink.Controls.Add(this.textBoxTag);
            this.groupBoxHyperlink.Controls.Add(this.textBoxToolTip);
            this.groupBoxHyperlink.Controls.Add(this.textBoxBookmark);
            this.groupBoxHyperlink.Controls.Add(this.labelBookmark);
            this.groupBoxHyperlink.Controls.Add(this.labelToolTip);
            this.groupBoxHyperlink.Controls.Add(this.labelTag);
            this.groupBoxHyperlink.Controls.Add(this.comboBoxHyperlinkType);
            this.groupBoxHyperlink.Controls.Add(this.labelHyperlink);
            this.groupBoxHyperlink.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxHyperlink.HeaderHeight = 0;
            this.groupBoxHyperlink.Location = new System.Drawing.Point(0, 0);
            this.groupBoxHyperlink.Margin = new System.Windows.Forms.Padding(6);
            this.groupBoxHyperlink.Name = "groupBoxHyperlink";
            this.groupBoxHyperlink.Size = new System.Drawing.Size(1000, 352);
            this.groupBoxHyperlink.TabIndex = 0;
            this.groupBoxHyperlink.TabStop = false;
            // 
            // textBoxHyperlink
            // 
            this.textBoxHyperlink.AllowDrop = true;
            this.textBoxHyperlink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHyperlink.Location = new System.Drawing.Point(306, 216);
            this.textBoxHyperlink.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxHyperlink.Name = "textBoxHyperlink";
            this.textBoxHyperlink.Size = new System.Drawing.Size(672, 48);
            this.textBoxHyperlink.TabIndex = 3;
            this.textBoxHyperlink.ButtonClick += new System.EventHandler(this.TextBoxHyperlink_ButtonClick);
            // 
            // textBoxTag
            // 
            this.textBoxTag.AllowDrop = true;
            this.textBoxTag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTag.Location = new System.Drawing.Point(306, 152);
            this.textBoxTag.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxTag.Name = "textBoxTag";
            this.textBoxTag.Size = new System.Drawing.Size(672, 48);
            this.textBoxTag.TabIndex = 2;
            this.textBoxTag.ButtonClick2 += TextBoxTag_ButtonClick2;
            this.textBoxTag.ButtonClick += new System.EventHandler(this.TextBoxTag_ButtonClick);
            // 
            // textBoxToolTip
            // 
            this.textBoxToolTip.AllowDrop = true;
            this.textBoxToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxToolTip.Location = new System.Drawing.Point(306, 88);
            this.textBoxToolTip.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxToolTip.Name = "textBoxToolTip";
            this.textBoxToolTip.Size = new System.Drawing.Size(672, 48);
            this.textBoxToolTip.TabIndex = 1;
            this.textBoxToolTip.ButtonClick += new System.EventHandler(this.TextBoxToolTip_ButtonClick);
            // 
            // textBoxBookmark
            // 
            this.textBoxBookmark.AllowDrop = true;
            this.textBoxBookmark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBookmark.Location = new System.Drawing.Point(306, 24);
            this.textBoxBookmark.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxBookmark.Name = "textBoxBookmark";
            this.textBoxBookmark.Size = new System.Drawing.Size(672, 48);
            this.textBoxBookmark.TabIndex = 0;
            this.textBoxBookmark.ButtonClick += new System.EventHandler(this.TextBoxBookmark_ButtonClick);
            // 
            // labelBookmark
            // 
            this.labelBookmark.Location = new System.Drawing.Point(24, 28);
            this.labelBookmark.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelBookmark.Name = "labelBookmark";
            this.labelBookmark.Size = new System.Drawing.Size(272, 40);
            this.labelBookmark.TabIndex = 5;
            this.labelBookmark.Text = "Bookmark";
            this.labelBookmark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelToolTip
            // 
            this.labelToolTip.Location = new System.Drawing.Point(24, 92);
            this.labelToolTip.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelToolTip.Name = "labelToolTip";
            this.labelToolTip.Size = new System.Drawing.Size(272, 40);
            this.labelToolTip.TabIndex = 6;
            this.labelToolTip.Text = "ToolTip";
            this.labelToolTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTag
            // 
            this.labelTag.Location = new System.Drawing.Point(24, 156);
            this.labelTag.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelTag.Name = "labelTag";
            this.labelTag.Size = new System.Drawing.Size(272, 40);
            this.labelTag.TabIndex = 7;
            this.labelTag.Text = "Tag";
            this.labelTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHyperlink
            // 
            this.labelHyperlink.Location = new System.Drawing.Point(24, 220);
            this.labelHyperlink.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelHyperlink.Name = "labelHyperlink";
            this.labelHyperlink.Size = new System.Drawing.Size(272, 40);
            this.labelHyperlink.TabIndex = 8;
            this.labelHyperlink.Text = "Hyperlink";
            this.labelHyperlink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxBand
            // 
            this.groupBoxBand.Controls.Add(this.stiGroupLine1);
            this.groupBoxBand.Controls.Add(this.checkBoxSelectionEnabled);
            this.groupBoxBand.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxBand.Location = new System.Drawing.Point(0, 352);
            this.groupBoxBand.Margin = new System.Windows.Forms.Padding(6);
            this.groupBoxBand.Name = "groupBoxBand";
            this.groupBoxBand.Size = new System.Drawing.Size(1000, 386);
            this.groupBoxBand.TabIndex = 1;
            this.groupBoxBand.TabStop = false;
            this.groupBoxBand.Text = "Band";
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.labelCollapsingExpression);
            this.stiGroupLine1.Controls.Add(this.checkBoxCollapsingEnabled);
            this.stiGroupLine1.Controls.Add(this.checkBoxCollapseGroupFooter);
            this.stiGroupLine1.Controls.Add(this.textBoxCollapsingExpression);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 140);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(1000, 246);
            this.stiGroupLine1.TabIndex = 1;
            // 
            // labelCollapsingExpression
            // 
            this.labelCollapsingExpression.Location = new System.Drawing.Point(24, 156);
            this.labelCollapsingExpression.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelCollapsingExpression.Name = "labelCollapsingExpression";
            this.labelCollapsingExpression.Size = new System.Drawing.Size(272, 40);
            this.labelCollapsingExpression.TabIndex = 3;
            this.labelCollapsingExpression.Text = "Expression";
            this.labelCollapsingExpression.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxCollapsingEnabled
            // 
            this.checkBoxCollapsingEnabled.Location = new System.Drawing.Point(306, 24);
            this.checkBoxCollapsingEnabled.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxCollapsingEnabled.Name = "checkBoxCollapsingEnabled";
            this.checkBoxCollapsingEnabled.Size = new System.Drawing.Size(672, 48);
            this.checkBoxCollapsingEnabled.TabIndex = 0;
            this.checkBoxCollapsingEnabled.Text = "Collapsing Enabled";
            this.checkBoxCollapsingEnabled.CheckedChanged += new System.EventHandler(this.CheckBoxCollapsingEnabled_CheckedChanged);
            // 
            // checkBoxCollapseGroupFooter
            // 
            this.checkBoxCollapseGroupFooter.Location = new System.Drawing.Point(306, 88);
            this.checkBoxCollapseGroupFooter.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxCollapseGroupFooter.Name = "checkBoxCollapseGroupFooter";
            this.checkBoxCollapseGroupFooter.Size = new System.Drawing.Size(672, 48);
            this.checkBoxCollapseGroupFooter.TabIndex = 1;
            this.checkBoxCollapseGroupFooter.Text = "Collapse Group Footer";
            // 
            // textBoxCollapsingExpression
            // 
            this.textBoxCollapsingExpression.AllowDrop = true;
            this.textBoxCollapsingExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCollapsingExpression.Location = new System.Drawing.Point(306, 152);
            this.textBoxCollapsingExpression.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxCollapsingExpression.Name = "textBoxCollapsingExpression";
            this.textBoxCollapsingExpression.Size = new System.Drawing.Size(672, 48);
            this.textBoxCollapsingExpression.TabIndex = 2;
            this.textBoxCollapsingExpression.ButtonClick += new System.EventHandler(this.TextBoxCollapsingExpression_ButtonClick);
            // 
            // checkBoxSelectionEnabled
            // 
            this.checkBoxSelectionEnabled.Location = new System.Drawing.Point(306, 72);
            this.checkBoxSelectionEnabled.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxSelectionEnabled.Name = "checkBoxSelectionEnabled";
            this.checkBoxSelectionEnabled.Size = new System.Drawing.Size(672, 48);
            this.checkBoxSelectionEnabled.TabIndex = 0;
            this.checkBoxSelectionEnabled.Text = "Selection Enabled";
            // 
            // groupBoxCrossHeader
            // 
            this.groupBoxCrossHeader.Controls.Add(this.checkBoxCrossHeaderCollapsingEnabled);
            this.groupBoxCrossHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxCrossHeader.Location = new System.Drawing.Point(0, 738);
            this.groupBoxCrossHeader.Margin = new System.Windows.Forms.Padding(6);
            this.groupBoxCrossHeader.Name = "groupBoxCrossHeader";
            this.groupBoxCrossHeader.Size = new System.Drawing.Size(1000, 142);
            this.groupBoxCrossHeader.TabIndex = 2;
            this.groupBoxCrossHeader.TabStop = false;
            this.groupBoxCrossHeader.Text = "Cross-Header";
            // 
            // checkBoxCrossHeaderCollapsingEnabled
            // 
            this.checkBoxCrossHeaderCollapsingEnabled.Location = new System.Drawing.Point(306, 72);
            this.checkBoxCrossHeaderCollapsingEnabled.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxCrossHeaderCollapsingEnabled.Name = "checkBoxCrossHeaderCollapsingEnabled";
            this.checkBoxCrossHeaderCollapsingEnabled.Size = new System.Drawing.Size(672, 48);
            this.checkBoxCrossHeaderCollapsingEnabled.TabIndex = 0;
            this.checkBoxCrossHeaderCollapsingEnabled.Text = "Collapsing Enabled";
            // 
            // StiInteractionMainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxCrossHeader);
            this.Controls.Add(this.groupBoxBand);
            this.Controls.Add(this.groupBoxHyperlink);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiInteractionMainControl";
            this.Size = new System.Drawing.Size(1000, 884);
            this.groupBoxHyperlink.ResumeLayout(false);
            this.groupBoxBand.ResumeLayout(false);
            this.stiGroupLine1.ResumeLayout(false);
            this.groupBoxCrossHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
