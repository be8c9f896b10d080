using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Toolbars;

namespace Stimulsoft.Report.Design.Components
{
    /// <summary>
    /// The shape's editor beside it in the designer: its type (one of the shapes of the toolbox), border style, border size
    /// and color and its brush, edited on a copy of the shape over a sample of it. OK puts these five into the shape;
    /// Cancel and Escape leave it as it was.
    /// </summary>
    public class StiShapeEditorForm : StiInplaceToolForm
    {
        #region Fields
        private static readonly StiPenStyle[] PenStyles =
        {
            StiPenStyle.Solid, StiPenStyle.Dash, StiPenStyle.DashDot, StiPenStyle.DashDotDot, StiPenStyle.Dot, StiPenStyle.None
        };

        private readonly StiShape shape;
        private readonly StiShape tempShape;
        private readonly StiDesignerControl designer;
        private StiPopup popupType;
        #endregion

        #region Controls
        private StiLabel labelType;
        private StiLabel labelStyle;
        private StiLabel labelSize;
        private StiLabel labelBorderColor;
        private StiLabel labelBrush;
        private StiButton buttonType;
        private ComboBox comboBoxStyle;
        private TextBox textBoxSize;
        private StiColorBox colorBoxBorderColor;
        private StiColorBox colorBoxBrush;
        private Panel panelSample;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        #endregion

        #region Properties.override
        public override bool AllowResize => false;
        #endregion

        #region Methods
        public override void Localize()
        {
            Text = StiLocalization.Get("Components", "StiShape");
            buttonOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            labelType.Text = StiLocalization.Get("PropertyMain", "Type");
            labelStyle.Text = StiLocalization.Get("PropertyMain", "Style");
            labelSize.Text = StiLocalization.Get("PropertyMain", "Size");
            labelBorderColor.Text = StiLocalization.Get("PropertyMain", "BorderColor");
            labelBrush.Text = StiLocalization.Get("PropertyMain", "Brush");

            comboBoxStyle.Items.Clear();
            foreach (var style in PenStyles)
                comboBoxStyle.Items.Add(StiLocalization.Get("PropertyEnum", $"StiPenStyle{style}"));
        }

        private void RefreshButtonType()
        {
            buttonType.Text = tempShape.ShapeType.ServiceName;
        }

        private void UpdateSample()
        {
            panelSample.Invalidate();
        }

        /// <summary>
        /// Takes the size typed in its box; text that is no number gives a border of no size.
        /// </summary>
        private void ApplySize()
        {
            float.TryParse(textBoxSize.Text, out var size);
            if (tempShape.Size != size)
            {
                tempShape.Size = size;
                UpdateSample();
            }
        }
        #endregion

        #region Handlers
        private void PanelSample_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(Color.White);
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;

            var rect = new RectangleF(5, 5, panelSample.ClientSize.Width - 10, panelSample.ClientSize.Height - 10);
            tempShape.ShapeType.Paint(g, tempShape, rect, 1);
        }

        private void ButtonType_Click(object sender, EventArgs e)
        {
            if (popupType == null)
                popupType = new StiPopup(new StiShapeToolboxControl(designer, ShapeToolbox_MouseDown, null, false));

            popupType.Show(buttonType, new Point(0, buttonType.Height));
        }

        /// <summary>
        /// A shape picked in the toolbox gives the copy a clone of its type.
        /// </summary>
        private void ShapeToolbox_MouseDown(object sender, MouseEventArgs e)
        {
            if ((sender as Control)?.Tag is StiShape picked)
            {
                tempShape.ShapeType = picked.ShapeType.Clone() as StiShapeTypeService;
                RefreshButtonType();
                UpdateSample();
            }
            popupType?.Close();
        }

        private void ComboBoxStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxStyle.SelectedIndex < 0) return;

            tempShape.Style = PenStyles[comboBoxStyle.SelectedIndex];
            UpdateSample();
        }

        private void TextBoxSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;

            e.Handled = true;
            e.SuppressKeyPress = true;
            ApplySize();
        }

        private void TextBoxSize_Leave(object sender, EventArgs e)
        {
            ApplySize();
        }

        private void ColorBoxBorderColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            tempShape.BorderColor = colorBoxBorderColor.SelectedColor;
            UpdateSample();
        }

        private void ColorBoxBrush_SelectedIndexChanged(object sender, EventArgs e)
        {
            tempShape.Brush = new StiSolidBrush(colorBoxBrush.SelectedColor);
            UpdateSample();
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            ApplySize();

            if (designer?.Report != null)
                designer.Report.IsModified = true;

            // Only these five go back to the shape; whatever else changed on the copy is dropped.
            shape.BorderColor = tempShape.BorderColor;
            shape.Size = tempShape.Size;
            shape.Style = tempShape.Style;
            shape.Brush = tempShape.Brush;
            shape.ShapeType = tempShape.ShapeType;

            DialogResult = DialogResult.OK;
            Close();
            designer?.Refresh();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                popupType?.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Constructors
        public StiShapeEditorForm(StiShape shape)
        {
            InitializeComponent();

            this.shape = shape;
            // The form edits a copy, so Cancel leaves the shape untouched.
            tempShape = (StiShape)shape.Clone();
            designer = shape.Report?.Designer?.DesignerControl as StiDesignerControl;

            Localize();

            textBoxSize.Text = tempShape.Size.ToString();
            colorBoxBorderColor.SelectedColor = tempShape.BorderColor;
            colorBoxBrush.SelectedColor = StiBrush.ToColor(tempShape.Brush);
            comboBoxStyle.SelectedIndex = Array.IndexOf(PenStyles, tempShape.Style == StiPenStyle.Double ? StiPenStyle.None : tempShape.Style);
            RefreshButtonType();

            comboBoxStyle.SelectedIndexChanged += ComboBoxStyle_SelectedIndexChanged;
            colorBoxBorderColor.SelectedIndexChanged += ColorBoxBorderColor_SelectedIndexChanged;
            colorBoxBrush.SelectedIndexChanged += ColorBoxBrush_SelectedIndexChanged;
        }

        private void InitializeComponent()
        {
            labelType = new StiLabel();
            labelStyle = new StiLabel();
            labelSize = new StiLabel();
            labelBorderColor = new StiLabel();
            labelBrush = new StiLabel();
            buttonType = new StiButton();
            comboBoxStyle = new ComboBox();
            textBoxSize = new TextBox();
            colorBoxBorderColor = new StiColorBox();
            colorBoxBrush = new StiColorBox();
            panelSample = new Panel();
            buttonOk = new StiButton();
            buttonCancel = new StiButton();
            SuspendLayout();

            var top = 12;
            foreach (var label in new[] { labelType, labelStyle, labelSize, labelBorderColor, labelBrush })
            {
                label.AutoSize = false;
                label.Location = new Point(12, top + 3);
                label.Size = new Size(100, 20);
                top += 30;
            }

            buttonType.Location = new Point(116, 12);
            buttonType.Size = new Size(170, 24);
            buttonType.TextAlign = ContentAlignment.MiddleLeft;
            buttonType.Click += ButtonType_Click;

            comboBoxStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxStyle.Location = new Point(116, 42);
            comboBoxStyle.Size = new Size(170, 24);

            textBoxSize.Location = new Point(116, 72);
            textBoxSize.Size = new Size(170, 24);
            textBoxSize.KeyDown += TextBoxSize_KeyDown;
            textBoxSize.Leave += TextBoxSize_Leave;

            colorBoxBorderColor.Location = new Point(116, 102);
            colorBoxBorderColor.Size = new Size(170, 24);

            colorBoxBrush.Location = new Point(116, 132);
            colorBoxBrush.Size = new Size(170, 24);

            panelSample.Location = new Point(298, 12);
            panelSample.Size = new Size(200, 190);
            panelSample.Paint += PanelSample_Paint;

            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(332, 214);
            buttonOk.Size = new Size(80, 26);
            buttonOk.Click += ButtonOk_Click;

            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(418, 214);
            buttonCancel.Size = new Size(80, 26);
            buttonCancel.Click += ButtonCancel_Click;

            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(510, 252);
            Controls.AddRange(new Control[]
            {
                labelType, labelStyle, labelSize, labelBorderColor, labelBrush, buttonType, comboBoxStyle, textBoxSize,
                colorBoxBorderColor, colorBoxBrush, panelSample, buttonOk, buttonCancel
            });
            Name = "StiShapeEditorForm";
            ResumeLayout(false);
        }
        #endregion
    }
}
