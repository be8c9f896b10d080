/*
 * Dialog that edits the name and type of one data column inside a list of columns. The constructor
 * puts the column's name in the text box, fills the type combo with six TypeItem entries and
 * selects the one whose CLR type equals the column's type, falling back to the first entry. On OK,
 * the name must be non-empty and unused by any other column in the list. Only when both checks
 * pass are the name and type written back into the passed column object and DialogResult set to
 * OK. The combo is owner-drawn, painting a type icon before each entry's name.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Metro;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiEditColumnDbUserSourceForm : StiForm
    {
        #region Fields
        /// <summary>
        /// The list searched for duplicate names; the edited column may be in it and is skipped by
        /// reference in the check.
        /// </summary>
        private List<StiDataColumn> allColumns;

        /// <summary>
        /// The column object that is changed in place on OK; Cancel leaves it as it was.
        /// </summary>
        private StiDataColumn column;
        #endregion

        #region Methods
        public StiEditColumnDbUserSourceForm(List<StiDataColumn> allColumns, StiDataColumn column)
        {
            StiFormExt.InitializeNetCoreFont(this);

            DoubleBuffered = true;
            this.InitializeComponent();

            this.Icon = Report.StiOptions.Designer.DesignerIcon != null
                ? Report.StiOptions.Designer.DesignerIcon
                : (DesignMode ? this.Icon : Report.StiAppIcons.GetIcon());

            this.allColumns = allColumns;
            this.column = column;
            this.textBoxName.Text = column.Name;

            // Each entry pairs a display name, an apps column type and the CLR type stored into
            // the column; the list is typed as object so it feeds AddRange and IndexOf directly.
            var types = new List<object>
            {
                new TypeItem("string", StiAppsColumnType.String, typeof(string)),
                new TypeItem("double", StiAppsColumnType.Float, typeof(double)),
                new TypeItem("decimal", StiAppsColumnType.Money, typeof(decimal)),
                new TypeItem("datetime", StiAppsColumnType.DateTime, typeof(DateTime)),
                new TypeItem("int", StiAppsColumnType.Int, typeof(int)),
                new TypeItem("bool", StiAppsColumnType.Boolean, typeof(bool))
            };
            this.comboBoxType.Items.AddRange(types.ToArray());

            // Matching is by CLR type: a column whose Type is typeof(long) matches no entry, so
            // index 0 ("string") is selected, and pressing OK would then store string.
            var selectedItem = types.FirstOrDefault(x => ((TypeItem)x).Type == column.Type);
            var selectedItemIndex = selectedItem != null ? types.IndexOf(selectedItem) : 0;
            this.comboBoxType.SelectedIndex = selectedItemIndex;

            Localize();
        }

        private void Localize()
        {
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
            this.labelType.Text = Loc.GetCleaned("Report", "LabelType");

            this.buttonOk.Text = Loc.Get("Buttons", "Ok");
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // Clears the error mark from an earlier click so a name that is now valid shows no
            // stale error.
            this.errorProvider.SetError(this.textBoxName, "");

            if (this.textBoxName.Text.Length == 0)
            {
                this.errorProvider.SetError(this.textBoxName, string.Format(Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), Base.Localization.StiLocalization.Get("PropertyMain", "Name")));
                this.textBoxName.Focus();
                // Narrows the text box to end a scaled 48 pixels short of the form width, leaving
                // room beside it for the error provider's icon.
                this.textBoxName.Width = this.Width - this.textBoxName.Left - StiScaleUI.I(48);
                return;
            }

            // String == is ordinal and case-sensitive, so "Name" and "name" do not count as
            // duplicates.
            var sameColumn = allColumns.FirstOrDefault(x => x != column && x.Name == this.textBoxName.Text);
            if (sameColumn != null)
            {
                this.errorProvider.SetError(this.textBoxName, "A column with the specified name already exists.");
                this.textBoxName.Focus();
                this.textBoxName.Width = this.Width - this.textBoxName.Left - StiScaleUI.I(48);
                return;
            }

            this.column.Name = this.textBoxName.Text;
            this.column.Type = ((TypeItem)this.comboBoxType.SelectedItem).Type;

            // Setting DialogResult closes the modal dialog; the early returns above keep it open
            // for correction.
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            // The Cancel button also carries DialogResult.Cancel, which is what ShowDialog returns
            // here.
            this.Close();
        }

        private void ComboBoxType_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 comes with no item to draw, such as an empty selection.
            if (e.Index == -1)
                return;

            var selectedValue = comboBoxType.Items[e.Index] as TypeItem;
            var selectedItem = comboBoxType.Items[e.Index] as StiType;

            var type = selectedValue != null ? selectedValue.Type : selectedItem.Type;
            var rect = e.Bounds;
            // Nullable types are unwrapped so that, for example, int? gets the same icon as int.
            if (Nullable.GetUnderlyingType(type) != null) type = Nullable.GetUnderlyingType(type);

            var g = e.Graphics;

            this.comboBoxType.PaintItemBackground(g, e.State, rect);

            var image = StiComboBoxTypeItemPainter.GetImageFromType(type, StiDictionaryType.Variable);
            if (image != null)
            {
                // A 16-pixel icon placed 4 pixels in and centred vertically: for a 24-pixel row at
                // 100% scale the top offset is (24 - 16) / 2 = 4.
                var iconRect = new System.Drawing.Rectangle(rect.X + StiScaleUI.I4, rect.Y + (rect.Height - StiScaleUI.I16) / 2, StiScaleUI.I16, StiScaleUI.I16);
                g.DrawImage(image, iconRect);
            }

            // Text begins 22 scaled pixels in, after the 4-pixel margin, the 16-pixel icon and a
            // 2-pixel gap.
            var textRect = new System.Drawing.Rectangle(rect.X + StiScaleUI.I(22), rect.Top, rect.Width - StiScaleUI.I(22), rect.Height);
            this.comboBoxType.PaintItemText(e, textRect, selectedValue.Name);
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            // The components container owns errorProvider and toolTip1, so disposing it releases
            // both.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            controlContainerItem2 = new ControlContainerItem();
            errorProvider = new ErrorProvider(components);
            toolTip1 = new ToolTip(components);
            buttonOk = new StiButton();
            buttonCancel = new StiButton();
            groupButtons = new StiButtonPanel();
            stiToolButton1 = new StiToolButton();
            separatorButtons = new StiToolButton();
            panelMain = new StiPanel();
            panelType = new StiPanel();
            comboBoxType = new StiComboBox();
            labelType = new StiLabel();
            panelName = new StiPanel();
            textBoxName = new StiTextBox();
            labelName = new StiLabel();
            ((ISupportInitialize) errorProvider).BeginInit();
            groupButtons.SuspendLayout();
            panelMain.SuspendLayout();
            panelType.SuspendLayout();
            panelName.SuspendLayout();
            SuspendLayout();

            controlContainerItem2.AllowItemResize = false;
            controlContainerItem2.GlobalItem = false;
            controlContainerItem2.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerItem2.Name = "controlContainerItem2";
            controlContainerItem2.ThemeAware = true;

            errorProvider.ContainerControl = this;
            errorProvider.DataMember = "";
            errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");

            buttonOk.Dock = DockStyle.Right;
            buttonOk.Location = new System.Drawing.Point(208, 12);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(75, 26);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "Ok";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += This_OkClick;

            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Dock = DockStyle.Right;
            buttonCancel.Location = new System.Drawing.Point(291, 12);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 26);
            buttonCancel.TabIndex = 0;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += This_CancelClick;

            groupButtons.Controls.Add(stiToolButton1);
            groupButtons.Controls.Add(buttonOk);
            groupButtons.Controls.Add(separatorButtons);
            groupButtons.Controls.Add(buttonCancel);
            groupButtons.Dock = DockStyle.Bottom;
            groupButtons.Location = new System.Drawing.Point(0, 79);
            groupButtons.Name = "groupButtons";
            groupButtons.Size = new System.Drawing.Size(378, 50);
            groupButtons.TabIndex = 1;

            stiToolButton1.Dock = DockStyle.Right;
            stiToolButton1.Location = new System.Drawing.Point(200, 12);
            stiToolButton1.Name = "stiToolButton1";
            stiToolButton1.Size = new System.Drawing.Size(8, 26);
            stiToolButton1.Style = StiToolBarButtonStyle.RunningMan;
            stiToolButton1.TabIndex = 13;

            separatorButtons.Dock = DockStyle.Right;
            separatorButtons.Location = new System.Drawing.Point(283, 12);
            separatorButtons.Name = "separatorButtons";
            separatorButtons.Size = new System.Drawing.Size(8, 26);
            separatorButtons.Style = StiToolBarButtonStyle.RunningMan;
            separatorButtons.TabIndex = 11;

            panelMain.Controls.Add(panelType);
            panelMain.Controls.Add(panelName);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new System.Drawing.Point(0, 0);
            panelMain.Name = "panelMain";
            panelMain.Size = new System.Drawing.Size(378, 79);
            panelMain.TabIndex = 0;

            panelType.Controls.Add(comboBoxType);
            panelType.Controls.Add(labelType);
            panelType.Dock = DockStyle.Top;
            panelType.Location = new System.Drawing.Point(0, 42);
            panelType.Name = "panelType";
            panelType.Size = new System.Drawing.Size(378, 36);
            panelType.TabIndex = 1;

            comboBoxType.DrawMode = DrawMode.OwnerDrawFixed;
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.Location = new System.Drawing.Point(129, 6);
            comboBoxType.MaxDropDownItems = 30;
            comboBoxType.Name = "comboBoxType";
            comboBoxType.Size = new System.Drawing.Size(159, 24);
            comboBoxType.TabIndex = 1;
            comboBoxType.DrawItem += ComboBoxType_DrawItem;

            labelType.Location = new System.Drawing.Point(12, 6);
            labelType.Name = "labelType";
            labelType.Size = new System.Drawing.Size(115, 25);
            labelType.TabIndex = 0;
            labelType.Text = "Type";
            labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labelType.UseCompatibleTextRendering = true;

            panelName.Controls.Add(textBoxName);
            panelName.Controls.Add(labelName);
            panelName.Dock = DockStyle.Top;
            panelName.Location = new System.Drawing.Point(0, 0);
            panelName.Name = "panelName";
            panelName.Size = new System.Drawing.Size(378, 42);
            panelName.TabIndex = 0;

            textBoxName.Location = new System.Drawing.Point(129, 12);
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new System.Drawing.Size(237, 24);
            textBoxName.TabIndex = 1;

            labelName.Location = new System.Drawing.Point(12, 12);
            labelName.Name = "labelName";
            labelName.Size = new System.Drawing.Size(115, 25);
            labelName.TabIndex = 0;
            labelName.Text = "Name";
            labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            AcceptButton = buttonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(378, 129);
            Controls.Add(panelMain);
            Controls.Add(groupButtons);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StiEditColumnDbUserSourceForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit column";
            ((ISupportInitialize) errorProvider).EndInit();
            groupButtons.ResumeLayout(false);
            groupButtons.PerformLayout();
            panelMain.ResumeLayout(false);
            panelType.ResumeLayout(false);
            panelName.ResumeLayout(false);
            ResumeLayout(false);
        }
        private IContainer components;
        private ErrorProvider errorProvider;
        private ControlContainerItem controlContainerItem2;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel groupButtons;
        private ToolTip toolTip1;
        private StiToolButton separatorButtons;
        private StiPanel panelMain;
        private StiPanel panelName;
        private StiLabel labelName;
        private StiPanel panelType;
        private StiComboBox comboBoxType;
        private StiLabel labelType;
        private StiToolButton stiToolButton1;
        private StiTextBox textBoxName;
        #endregion

        #region Classes
        /// <summary>
        /// Combo entry; ToString returns Name, so the combo uses the display name wherever it turns
        /// an item into text.
        /// </summary>
        private class TypeItem
        {
            public TypeItem(string name, StiAppsColumnType columnType, Type type)
            {
                this.Name = name;
                this.ColumnType = columnType;
                this.Type = type;
            }
            public override string ToString()
            {
                return this.Name;
            }

            public string Name { get; }

            public StiAppsColumnType ColumnType { get; }

            public Type Type { get; }

        }
        #endregion
    }
}
