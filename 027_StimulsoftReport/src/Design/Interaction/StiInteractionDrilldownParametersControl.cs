/*
 * Lets a designer edit up to ten drill-down parameters of a component's interaction. The
 * constructor fills the list box with the Clone() results of the interaction's non-default
 * parameter slots, and edits are made on those list items. Save later resets every slot and writes
 * the non-default items back into slots 1 onward. Selecting an item loads its name and expression
 * into the two text boxes, and typing in either box writes both back to the selected item; the
 * locked flag stops the load from echoing back. Add Parameter appends a uniquely named item, and
 * RefreshUI enables the button and the editor panel from the item count.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Interaction
{
	[ToolboxItem(false)]
	public partial class StiInteractionDrilldownParametersControl : UserControl
    {
        /// <summary>
        /// Set only outside design mode, together with comp; every handler and Save read it.
        /// </summary>
        private StiInteraction interaction;
        private StiComponent comp;
        /// <summary>
        /// True only while ListBoxParameters_SelectedIndexChanged fills the text boxes, so
        /// TextBox_TextChanged ignores those programmatic changes.
        /// </summary>
        private bool locked;

        public StiInteractionDrilldownParametersControl(StiComponent comp, StiInteraction interaction)
        {
            this.InitializeComponent();

            // In design mode the control stops here, leaving comp and interaction null and the
            // list empty.
            if (this.DesignMode) return;

            this.comp = comp;
            this.interaction = interaction;

            this.textBoxValue.Text = this.interaction.Bookmark.Value;
            Localize();
            DoScaling();

            this.listBoxParameters.Editor = this;
            this.listBoxParameters.Items.Clear();

            // Only slots whose IsDefault is false are listed, so gaps close up: with slots 1 and 3
            // set, the list holds two items at indexes 0 and 1.
            if (!this.interaction.DrillDownParameter1.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter1.Clone());
            if (!this.interaction.DrillDownParameter2.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter2.Clone());
            if (!this.interaction.DrillDownParameter3.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter3.Clone());
            if (!this.interaction.DrillDownParameter4.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter4.Clone());
            if (!this.interaction.DrillDownParameter5.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter5.Clone());
            if (!this.interaction.DrillDownParameter6.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter6.Clone());
            if (!this.interaction.DrillDownParameter7.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter7.Clone());
            if (!this.interaction.DrillDownParameter8.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter8.Clone());
            if (!this.interaction.DrillDownParameter9.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter9.Clone());
            if (!this.interaction.DrillDownParameter10.IsDefault)
                this.listBoxParameters.Items.Add(this.interaction.DrillDownParameter10.Clone());

            // Selecting the first item lets the selection handler load its name and expression
            // into the text boxes before the UI state is refreshed.
            if (this.listBoxParameters.Items.Count > 0)
                this.listBoxParameters.SelectedIndex = 0;

            RefreshUI();
        }

	    internal string NoSelection => "[" + Loc.Get("Report", "NotAssigned") + "]";

	    /// <summary>
	    /// False whenever the list is empty. Otherwise it checks the two text boxes and the
	    /// interaction's saved slots, not the list items, so unsaved edits count only through what
	    /// the boxes show.
	    /// </summary>
	    internal bool IsNotEmpty
        {
            get
            {
                if (this.listBoxParameters.Items.Count == 0)
                    return false;

                return !string.IsNullOrWhiteSpace(this.textBoxName.Text) ||
                       !string.IsNullOrWhiteSpace(this.textBoxValue.Text) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter1.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter2.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter3.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter4.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter5.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter6.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter7.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter8.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter9.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter10.Name) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter1.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter2.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter3.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter4.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter5.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter6.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter7.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter8.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter9.Expression.Value) ||
                       !string.IsNullOrWhiteSpace(this.interaction.DrillDownParameter10.Expression.Value);
            }
        }

        public void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelValue.Text = Loc.GetCleaned("Report", "LabelValue");

            // Both labels get the wider measured text width plus padding, so the two boxes start
            // at the same x. For example, widths 40 and 52 make both labels 52 + I10 wide.
            var sizeName = System.Windows.Forms.TextRenderer.MeasureText(this.labelName.Text, this.labelName.Font);
            var sizeValue = System.Windows.Forms.TextRenderer.MeasureText(this.labelValue.Text, this.labelValue.Font);
            int width = (sizeName.Width > sizeValue.Width ? sizeName.Width : sizeValue.Width) + StiScaleUI.I10;
            this.labelName.Width = width;
            this.labelValue.Width = width;

            this.textBoxName.Left = this.labelName.Width + StiScaleUI.I12;
            this.textBoxValue.Left = this.labelValue.Width + StiScaleUI.I12;

            // Each box stretches from its left edge to 12 scaled units short of the panel's right
            // edge.
            this.textBoxName.Width = this.panelTop.Width - StiScaleUI.I12 - this.textBoxName.Left;
            this.textBoxValue.Width = this.panelTop.Width - StiScaleUI.I12 - this.textBoxValue.Left;

            this.buttonAddParameter.Text = StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew");
        }

        private void DoScaling()
        {
            // Edit button
            this.textBoxValue.Image = StiReportDesignImages.Actions.EditSmall();
        }

        /// <summary>
        /// Call after editing to copy the list into the interaction's ten fixed slots.
        /// </summary>
        public void Save()
        {
            // All slots are reset first, so a slot left over from before and not refilled below
            // returns to default.
            this.interaction.ResetParametersToDefaultState();

            // n advances only for non-default items, so with items [A, default, B], A goes to slot
            // 1 and B to slot 2. An n above 10 matches no case.
            var n = 1;
            foreach (StiDrillDownParameter ddp in this.listBoxParameters.Items)
            {
                if (!ddp.IsDefault)
                {
                    switch (n)
                    {
                        case 1: this.interaction.DrillDownParameter1 = ddp; break;
                        case 2: this.interaction.DrillDownParameter2 = ddp; break;
                        case 3: this.interaction.DrillDownParameter3 = ddp; break;
                        case 4: this.interaction.DrillDownParameter4 = ddp; break;
                        case 5: this.interaction.DrillDownParameter5 = ddp; break;
                        case 6: this.interaction.DrillDownParameter6 = ddp; break;
                        case 7: this.interaction.DrillDownParameter7 = ddp; break;
                        case 8: this.interaction.DrillDownParameter8 = ddp; break;
                        case 9: this.interaction.DrillDownParameter9 = ddp; break;
                        case 10: this.interaction.DrillDownParameter10 = ddp; break;
                    }
                    n++;
                }
            }
        }

        internal void RefreshUI()
        {
            // The limit of 10 equals the number of parameter slots Save can fill; the editor panel
            // stays disabled while there is nothing to edit.
            this.buttonAddParameter.Enabled = this.listBoxParameters.Items.Count < 10;
            this.panelTop.Enabled = this.listBoxParameters.Items.Count > 0;
        }

        private void ListBoxParameters_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var parameter = this.listBoxParameters.SelectedParameter;
            if (parameter == null) return;

            // Without the lock, setting the name box would raise TextChanged and write the new
            // name together with the previous item's value text into this parameter.
            this.locked = true;
            this.textBoxName.Text = parameter.Name;
            this.textBoxValue.Text = parameter.Expression.Value;
            this.locked = false;
        }

        private void TextBoxValue_ButtonClick(object sender, System.EventArgs e)
        {
            // Opens the expression editor for the value box against the component's report,
            // offering data type and function tips.
            StiTextEditor.EditExpression(this.comp.Report, this.textBoxValue, StiExpressionTip.DataType | StiExpressionTip.Function);
        }

        private void ButtonAddParameter_Click(object sender, System.EventArgs e)
        {
            // Finds the first free name in the sequence Name, Name2, Name3 and so on. With items
            // Name and Name2 present, n = 1 and n = 2 are taken and the loop stops at Name3. The
            // comparison is exact and case-sensitive.
            var n = 1;
            string name = "Name";
            while (true)
            {
                name = n == 1 ? "Name" : $"Name{n}";
                if (!this.listBoxParameters.Items.Cast<StiDrillDownParameter>().Any(p => p.Name == name)) break;
                n++;
            }

            this.listBoxParameters.Items.Add(new StiDrillDownParameter(name));
            // Selecting the new item loads it into the text boxes; RefreshUI then disables the
            // button once the tenth item exists.
            this.listBoxParameters.SelectedIndex = this.listBoxParameters.Items.Count - 1;
            RefreshUI();

            // Focus goes to the name box so the generated name can be typed over at once.
            this.textBoxName.Focus();
        }

        /// <summary>
        /// Shared by both text boxes; each change rewrites both the name and the expression of the
        /// selected item from the current box contents.
        /// </summary>
        private void TextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (this.locked) return;

            var parameter = this.listBoxParameters.SelectedParameter;
            // Does nothing when no item is selected, for example while the list is empty.
            if (parameter == null) return;

            parameter.Name = this.textBoxName.Text;
            parameter.Expression.Value = this.textBoxValue.Text;
        }
    }
}
