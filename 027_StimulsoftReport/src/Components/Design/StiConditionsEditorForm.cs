using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// The highlight conditions editor of components: one zone a condition (its test, and the font, colors, borders,
    /// style and switches it gives the component). It edits the given collection in place when OK is pressed; the
    /// conditions of other kinds in the collection keep their place.
    /// </summary>
    public class StiConditionsEditorForm : StiForm
    {
        #region Fields
        private StiReport report;
        private StiConditionsCollection conditions;
        private StiComponent component;
        #endregion

        #region Controls
        private StiZoneContainerControl zcConditions;
        private StiButton btOk;
        private StiButton btCancel;
        private StiButton tbAddCondition;
        private StiButtonPanel panelButtons;
        #endregion

        #region Methods
        private void Localize()
        {
            Text = StiLocalization.Get("FormConditions", "title");
            btOk.Text = StiLocalization.Get("Buttons", "Ok");
            btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            tbAddCondition.Text = StiLocalization.Get("FormConditions", "AddCondition");
        }

        private static string Enum(string prefix, object value)
        {
            return StiLocalization.Get("PropertyEnum", prefix + value);
        }

        private static T ParseEnum<T>(string prefix, string text, T defaultValue)
        {
            foreach (T value in System.Enum.GetValues(typeof(T)))
            {
                if (Enum(prefix, value) == text) return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Adds the zone of a condition at the top of the list (the zones stand in reverse order).
        /// </summary>
        public StiConditionZoneControl AddCondition(StiCondition condition)
        {
            var zone = new StiConditionZoneControl(this, report, true, component);
            zone.Tag = condition;
            zone.Dock = DockStyle.Top;
            zone.blockUpdateSample = true;

            var item = new StiConditionItemZoneControl(this, report);
            item.ConditionZoneControl = zone;
            item.Dock = DockStyle.Top;

            item.cbItem.Items.Add(Enum("StiFilterItem", StiFilterItem.Value));
            item.cbItem.Items.Add(Enum("StiFilterItem", StiFilterItem.Expression));
            foreach (StiFilterDataType dataType in System.Enum.GetValues(typeof(StiFilterDataType)))
                item.cbDataType.Items.Add(Enum("StiFilterDataType", dataType));

            item.cbDataType.Text = Enum("StiFilterDataType", condition.DataType);
            item.cbCondition.Text = Enum("StiFilterCondition", condition.Condition);
            item.cbItem.Text = Enum("StiFilterItem", condition.Item == StiFilterItem.Expression ? StiFilterItem.Expression : StiFilterItem.Value);
            item.cbColumn.Text = condition.Column;
            item.tbValue1.Text = condition.Value1;
            item.tbValue2.Text = condition.Value2;
            item.tbExpression.Text = condition.Expression;
            zone.panelConditions.Controls.Add(item);

            var permissions = condition.Permissions;
            zone.buttonItemAllowFontName.Checked = (permissions & StiConditionPermissions.FontName) > 0;
            zone.buttonItemAllowFontSize.Checked = (permissions & StiConditionPermissions.FontSize) > 0;
            zone.buttonItemAllowFontBold.Checked = (permissions & StiConditionPermissions.FontStyleBold) > 0;
            zone.buttonItemAllowFontItalic.Checked = (permissions & StiConditionPermissions.FontStyleItalic) > 0;
            zone.buttonItemAllowFontUnderline.Checked = (permissions & StiConditionPermissions.FontStyleUnderline) > 0;
            zone.buttonItemAllowFontStrikeout.Checked = (permissions & StiConditionPermissions.FontStyleStrikeout) > 0;
            zone.buttonItemAllowTextColor.Checked = (permissions & StiConditionPermissions.TextColor) > 0;
            zone.buttonItemAllowBackColor.Checked = (permissions & StiConditionPermissions.BackColor) > 0;
            zone.buttonItemAllowBorders.Checked = (permissions & StiConditionPermissions.Borders) > 0;

            zone.SelectedFont = condition.Font;
            zone.tbFontStyleBold.Pushed = condition.Font != null && condition.Font.Bold;
            zone.tbFontStyleItalic.Pushed = condition.Font != null && condition.Font.Italic;
            zone.tbFontStyleUnderline.Pushed = condition.Font != null && condition.Font.Underline;
            zone.tbFontStyleStrikeout.Pushed = condition.Font != null && condition.Font.Strikeout;
            zone.tbTextColor.SelectedColor = zone.SelectedTextColor = condition.TextColor;
            zone.tbBackColor.SelectedColor = zone.SelectedBackColor = condition.BackColor;
            zone.cbEnabled.Checked = condition.Enabled;
            zone.checkBoxBreakIfTrue.Checked = condition.BreakIfTrue;
            zone.checkBoxCanAssignExpression.Checked = condition.CanAssignExpression;
            zone.textBoxAssignExpression.Text = condition.AssignExpression;
            zone.SelectedStyle = string.IsNullOrEmpty(condition.Style) ? null : report?.Styles[condition.Style];

            zone.blockUpdateSample = false;
            zone.UpdateSample();

            zcConditions.Controls.Add(zone);
            zcConditions.Controls.SetChildIndex(zone, 0);
            return zone;
        }

        /// <summary>
        /// Writes the zones back into the collection, in the order they stand; a closed zone's condition is removed.
        /// </summary>
        public void FillConditions(StiConditionsCollection conditions)
        {
            for (var index = conditions.Count - 1; index >= 0; index--)
            {
                if (conditions[index] is StiCondition) conditions.RemoveAt(index);
            }

            for (var index = zcConditions.Controls.Count - 1; index >= 0; index--)
            {
                var zone = zcConditions.Controls[index] as StiConditionZoneControl;
                var condition = zone?.Tag as StiCondition;
                if (condition == null) continue;

                if (zone.panelConditions.Controls.Count > 0)
                {
                    var item = (StiConditionItemZoneControl)zone.panelConditions.Controls[0];
                    condition.Item = ParseEnum("StiFilterItem", item.cbItem.Text, StiFilterItem.Value);
                    condition.DataType = ParseEnum("StiFilterDataType", item.cbDataType.Text, StiFilterDataType.String);
                    condition.Condition = ParseEnum("StiFilterCondition", item.cbCondition.Text, StiFilterCondition.EqualTo);
                    condition.Column = item.cbColumn.Text;
                    condition.Value1 = item.tbValue1.Text;
                    condition.Value2 = item.tbValue2.Text;
                    condition.Expression = item.tbExpression.Text;
                }

                var permissions = StiConditionPermissions.None;
                if (zone.buttonItemAllowFontName.Checked) permissions |= StiConditionPermissions.FontName;
                if (zone.buttonItemAllowFontSize.Checked) permissions |= StiConditionPermissions.FontSize;
                if (zone.buttonItemAllowFontBold.Checked) permissions |= StiConditionPermissions.FontStyleBold;
                if (zone.buttonItemAllowFontItalic.Checked) permissions |= StiConditionPermissions.FontStyleItalic;
                if (zone.buttonItemAllowFontUnderline.Checked) permissions |= StiConditionPermissions.FontStyleUnderline;
                if (zone.buttonItemAllowFontStrikeout.Checked) permissions |= StiConditionPermissions.FontStyleStrikeout;
                if (zone.buttonItemAllowTextColor.Checked) permissions |= StiConditionPermissions.TextColor;
                if (zone.buttonItemAllowBackColor.Checked) permissions |= StiConditionPermissions.BackColor;
                if (zone.buttonItemAllowBorders.Checked) permissions |= StiConditionPermissions.Borders;
                condition.Permissions = permissions;

                var fontStyle = System.Drawing.FontStyle.Regular;
                if (zone.tbFontStyleBold.Pushed) fontStyle |= System.Drawing.FontStyle.Bold;
                if (zone.tbFontStyleItalic.Pushed) fontStyle |= System.Drawing.FontStyle.Italic;
                if (zone.tbFontStyleUnderline.Pushed) fontStyle |= System.Drawing.FontStyle.Underline;
                if (zone.tbFontStyleStrikeout.Pushed) fontStyle |= System.Drawing.FontStyle.Strikeout;
                var font = zone.SelectedFont ?? condition.Font;
                if (font != null) condition.Font = new System.Drawing.Font(font, fontStyle);

                condition.TextColor = zone.SelectedTextColor;
                condition.BackColor = zone.SelectedBackColor;
                condition.Enabled = zone.cbEnabled.Checked;
                condition.BreakIfTrue = zone.checkBoxBreakIfTrue.Checked;
                condition.CanAssignExpression = zone.checkBoxCanAssignExpression.Checked;
                condition.AssignExpression = zone.textBoxAssignExpression.Text;
                condition.Style = zone.SelectedStyle != null ? zone.SelectedStyle.Name : string.Empty;

                conditions.Add(condition);
            }
        }

        private void ButtonAddCondition_Click(object sender, EventArgs e)
        {
            AddCondition(new StiCondition());
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            FillConditions(conditions);
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.zcConditions = new StiZoneContainerControl();
            this.btOk = new StiButton();
            this.btCancel = new StiButton();
            this.tbAddCondition = new StiButton();
            this.panelButtons = new StiButtonPanel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            this.tbAddCondition.Dock = DockStyle.Top;
            this.tbAddCondition.Size = new System.Drawing.Size(113, 26);
            this.tbAddCondition.Click += new EventHandler(this.ButtonAddCondition_Click);

            this.zcConditions.AutoScroll = true;
            this.zcConditions.Dock = DockStyle.Fill;
            this.zcConditions.ShowBorder = true;

            this.btOk.Dock = DockStyle.Right;
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.Click += new EventHandler(this.ButtonOk_Click);

            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.Size = new System.Drawing.Size(75, 26);

            this.panelButtons.Controls.Add(this.btOk);
            this.panelButtons.Controls.Add(this.btCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Size = new System.Drawing.Size(640, 50);

            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(640, 472);
            this.Controls.Add(this.zcConditions);
            this.Controls.Add(this.tbAddCondition);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public StiConditionsEditorForm(StiReport report, StiConditionsCollection conditions, StiComponent component)
        {
            InitializeComponent();
            if (DesignMode) return;

            this.report = report;
            this.conditions = conditions;
            this.component = component;

            Localize();

            foreach (var condition in conditions)
            {
                if (condition is StiCondition highlight) AddCondition(highlight);
            }
        }
    }
}
