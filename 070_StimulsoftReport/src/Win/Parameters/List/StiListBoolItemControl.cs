/*
 * Shows one boolean list entry as a check box with a remove button to its right. The constructor
 * keeps the owning button info and the report, builds the child controls, applies theme colors and
 * the remove icon, and sizes itself from the report's parameter width. It then sets the check
 * state from a boolean dialog item and the caption from the item's value. Value reads the check
 * box state. Changing ControlTheme reloads the icon and repaints. Resizing moves the button to the
 * right edge and gives the check box the remaining width.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Win.Images;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    public class StiListBoolItemControl : UserControl, IStiListItemControl, IStiVisualThemeControl, Stimulsoft.Controls.IStiControlTheme
    {
        #region Fields
        private StiButtonListInfo buttonInfo;
        private StiReport report;
        #endregion

        #region StiSkins.IStiVisualThemeControl
        public virtual void RefreshThemeColors()
        {
            this.BackColor = StiUX.InputBackground;
        }
        #endregion

        #region Control Theme
        private Base.Drawing.StiControlTheme? controlTheme;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual Base.Drawing.StiControlTheme? ControlTheme
        {
            get
            {
                return controlTheme;
            }
            set
            {
                // Only a real change reloads the icon through DoScaling and repaints, so assigning
                // the same theme again does nothing.
                if (controlTheme != value)
                {
                    controlTheme = value;
                    this.DoScaling();
                    this.Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color? ControlAccentColor { get; set; }
        #endregion

        #region Properties.IStiListItemControl
        public string GetValueStr()
        {
            // Value is a boxed bool, so this gives the bool's string form, "True" or "False".
            return this.Value.ToString();
        }

        public object Value
        {
            get
            {
                return this.checkBox.Checked;
            }
        }

        public void SetFocus()
        {
            checkBox.Focus();
        }
        #endregion

        #region Control Handlers
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // The entry does not remove itself; it asks the list control reached through
            // buttonInfo to drop it.
            this.buttonInfo.Control.RemoveItem(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Docking is cleared first because the designer docks the button to the right, and
            // docking would override SetBounds. With width 228 and a 28-pixel button, the button's
            // left edge lands at 200 and a check box at left 0 becomes 200 wide.
            this.buttonRemove.Dock = DockStyle.None;
            this.buttonRemove.SetBounds(this.Width - this.buttonRemove.Width, this.checkBox.Top, this.buttonRemove.Width, this.checkBox.Height);
            this.checkBox.Width = this.buttonRemove.Left - this.checkBox.Left;
        }
        #endregion

        #region Methods
        private void DoScaling()
        {
            // Reads this.report, so report must be assigned before this runs, as the constructor
            // does.
            this.buttonRemove.Image = StiReportViewerImages.Editor.Remove(StiImageSize.Small, true, this.report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        public StiListBoolItemControl(StiButtonListInfo buttonInfo, StiDialogInfoItem infoItem, StiReport report)
        {
            this.buttonInfo = buttonInfo;
            this.report = report;
            this.InitializeComponent();
            this.RefreshThemeColors();
            DoScaling();
            // A positive report width is scaled for the UI; zero or less falls back to the default
            // width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            // Only a StiBoolDialogInfoItem supplies a state, parsed from its Key; any other item,
            // or null, leaves the box unchecked.
            if (infoItem is StiBoolDialogInfoItem) this.checkBox.Checked = StiValueHelper.TryToBool(((StiBoolDialogInfoItem)infoItem).Key);
            else this.checkBox.Checked = false;

            // A null item or a null value gives an empty caption instead of the designer text.
            this.checkBox.Text = infoItem?.Value != null ? infoItem.Value : "";

            // The button sits 3 pixels after the check box, and the control ends 3 pixels past the
            // button before the variable's width processing.
            this.buttonRemove.Left = this.checkBox.Right + 3;
            this.Width = this.buttonRemove.Right + 3;
            this.Width = (int)StiParameterHelper.NewRequestProcessing(buttonInfo.Variable, this.Width);
        }
        #endregion

        #region Methods.Override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiCheckBox checkBox;
        private Stimulsoft.Controls.StiToolButton buttonRemove;

        private void InitializeComponent()
        {
            this.checkBox = new Stimulsoft.Controls.StiCheckBox();
            this.buttonRemove = new Stimulsoft.Controls.StiToolButton();
            this.SuspendLayout();
            this.checkBox.BackFill = Stimulsoft.Controls.StiFill.Back;
            this.checkBox.FixedHeight = false;
            this.checkBox.Location = new System.Drawing.Point(0, 2);
            this.checkBox.Name = "checkBox";
            this.checkBox.Size = new System.Drawing.Size(194, 24);
            this.checkBox.TabIndex = 7;
            this.checkBox.Text = "checkBox1";
            this.buttonRemove.AutoSize = false;
            this.buttonRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonRemove.Dock = DockStyle.Right;
            this.buttonRemove.Location = new System.Drawing.Point(200, 0);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(28, 28);
            this.buttonRemove.TabIndex = 6;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.buttonRemove);
            this.Name = "StiListBoolItemControl";
            this.Size = new System.Drawing.Size(228, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
