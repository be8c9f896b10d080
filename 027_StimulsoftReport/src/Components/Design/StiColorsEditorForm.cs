using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// The dialog that edits a list of colors (the colors of series): add, remove, move up and
    /// down, and the color of the selected entry. Colors holds the list in its order once OK is
    /// pressed.
    /// </summary>
    public class StiColorsEditorForm : StiForm
    {
        #region Fields
        private ListBox listBoxColors;
        private StiButton buttonAdd;
        private StiButton buttonRemove;
        private StiButton buttonMoveUp;
        private StiButton buttonMoveDown;
        private StiButton buttonColor;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        #endregion

        #region Properties
        public Color[] Colors { get; private set; }
        #endregion

        #region Handlers
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            listBoxColors.Items.Add(Color.White);
            listBoxColors.SelectedIndex = listBoxColors.Items.Count - 1;
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            var index = listBoxColors.SelectedIndex;
            if (index == -1) return;

            listBoxColors.Items.RemoveAt(index);
            // The entry that takes the removed one's place is selected, else the new last one.
            listBoxColors.SelectedIndex = Math.Min(index, listBoxColors.Items.Count - 1);
            RefreshButtons();
        }

        private void ButtonMove_Click(object sender, EventArgs e)
        {
            var index = listBoxColors.SelectedIndex;
            var newIndex = sender == buttonMoveUp ? index - 1 : index + 1;
            if (index == -1 || newIndex < 0 || newIndex >= listBoxColors.Items.Count) return;

            var color = listBoxColors.Items[index];
            listBoxColors.Items.RemoveAt(index);
            listBoxColors.Items.Insert(newIndex, color);
            listBoxColors.SelectedIndex = newIndex;
        }

        private void ButtonColor_Click(object sender, EventArgs e)
        {
            var index = listBoxColors.SelectedIndex;
            if (index == -1) return;

            using (var dialog = new ColorDialog { Color = (Color)listBoxColors.Items[index], FullOpen = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    listBoxColors.Items[index] = dialog.Color;
            }
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            this.Colors = listBoxColors.Items.Cast<Color>().ToArray();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each entry shows its number, a swatch and the name of its color.
        /// </summary>
        private void ListBoxColors_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0) return;

            var color = (Color)listBoxColors.Items[e.Index];
            var swatch = new Rectangle(e.Bounds.X + 28, e.Bounds.Y + 2, 24, e.Bounds.Height - 4);

            TextRenderer.DrawText(e.Graphics, (e.Index + 1).ToString(), e.Font, new Rectangle(e.Bounds.X + 2, e.Bounds.Y, 24, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter);
            using (var brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(Pens.Gray, swatch);
            TextRenderer.DrawText(e.Graphics, color.IsNamedColor ? color.Name : $"{color.R}, {color.G}, {color.B}", e.Font,
                new Rectangle(swatch.Right + 6, e.Bounds.Y, e.Bounds.Width - swatch.Right - 6, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter);
        }
        #endregion

        #region Methods
        private void RefreshButtons()
        {
            var index = listBoxColors.SelectedIndex;
            buttonRemove.Enabled = buttonColor.Enabled = index != -1;
            buttonMoveUp.Enabled = index > 0;
            buttonMoveDown.Enabled = index != -1 && index < listBoxColors.Items.Count - 1;
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("FormStyleDesigner", "ColorCollectionEditor");
            this.buttonAdd.Text = StiLocalization.Get("Buttons", "Add");
            this.buttonRemove.Text = StiLocalization.Get("Buttons", "Remove");
            this.buttonMoveUp.Text = StiLocalization.Get("Buttons", "MoveUp");
            this.buttonMoveDown.Text = StiLocalization.Get("Buttons", "MoveDown");
            this.buttonColor.Text = StiLocalization.Get("PropertyMain", "Color");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private static StiButton CreateButton(int y, EventHandler click)
        {
            var button = new StiButton { Location = new Point(232, y), Size = new Size(100, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            this.listBoxColors = new ListBox
            {
                Location = new Point(8, 8),
                Size = new Size(216, 300),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                DrawMode = DrawMode.OwnerDrawFixed,
                ItemHeight = 20,
                IntegralHeight = false
            };
            this.listBoxColors.DrawItem += ListBoxColors_DrawItem;
            this.listBoxColors.SelectedIndexChanged += (s, e) => RefreshButtons();
            this.listBoxColors.DoubleClick += ButtonColor_Click;

            this.buttonAdd = CreateButton(8, ButtonAdd_Click);
            this.buttonRemove = CreateButton(36, ButtonRemove_Click);
            this.buttonMoveUp = CreateButton(72, ButtonMove_Click);
            this.buttonMoveDown = CreateButton(100, ButtonMove_Click);
            this.buttonColor = CreateButton(136, ButtonColor_Click);

            this.buttonOk = new StiButton { Location = new Point(176, 318), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            this.buttonOk.Click += ButtonOk_Click;
            this.buttonCancel = new StiButton { Location = new Point(257, 318), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };

            this.Controls.AddRange(new Control[] { listBoxColors, buttonAdd, buttonRemove, buttonMoveUp, buttonMoveDown, buttonColor, buttonOk, buttonCancel });

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(340, 349);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        #endregion

        public StiColorsEditorForm(Color[] colors)
        {
            InitializeComponent();

            this.listBoxColors.Items.AddRange(colors.Cast<object>().ToArray());
            // The last entry is selected, as after an add.
            if (this.listBoxColors.Items.Count > 0)
                this.listBoxColors.SelectedIndex = this.listBoxColors.Items.Count - 1;

            RefreshButtons();
            Localize();
        }
    }
}
