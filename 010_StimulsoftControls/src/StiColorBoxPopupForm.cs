using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// The drop-down of the property grid's color editor (the designer's StiColorEditor makes it by name):
    /// the palette of theme and standard colors with "more colors". A chosen color is kept in
    /// SelectedColor, which the editor reads, and closes the drop-down.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColorBoxPopupForm : Form
    {
        #region Fields
        /// <summary>
        /// The color the drop-down opened with until one is chosen.
        /// </summary>
        public Color SelectedColor;

        private readonly IWindowsFormsEditorService editorService;
        private readonly StiSignatureColorSelectionControlUX colorControl;
        #endregion

        #region Methods
        private void ColorControl_ColorChanged(object sender, EventArgs e)
        {
            SelectedColor = colorControl.SelectedColor;
            editorService?.CloseDropDown();
        }
        #endregion

        public StiColorBoxPopupForm(Color color, IWindowsFormsEditorService editorService)
        {
            this.SelectedColor = color;
            this.editorService = editorService;

            // The editor service hosts the form as a control of its drop-down.
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;

            colorControl = new StiSignatureColorSelectionControlUX(color)
            {
                Location = new Point(StiScaleUI.I1, StiScaleUI.I1),
                Width = StiScaleUI.YYI(163)
            };
            colorControl.ColorChanged += ColorControl_ColorChanged;
            Controls.Add(colorControl);

            ClientSize = new Size(colorControl.Width + StiScaleUI.I2, colorControl.GetHeight() + StiScaleUI.I2);
            BackColor = colorControl.BackColor;
        }
    }
}
