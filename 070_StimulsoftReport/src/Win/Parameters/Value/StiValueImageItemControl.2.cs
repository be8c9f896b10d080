/*
 * A WinForms parameter editor that holds an image value for a report variable. The constructor
 * loads the variable's dialog items as images, orders them, turns them into drop-down entries,
 * hides the open and remove buttons when user values are not allowed, and then picks a starting
 * image. The picture box image is the one piece of state: IsValueSpecified and Value read it,
 * while the open, remove and drop-down handlers write it. InvokeSelectedValue copies it into the
 * report variable. Choosing a drop-down entry raises SelectedValue, and FilterValues rebuilds the
 * drop-down from bindings that match a selected object.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Win.Images;
using Stimulsoft.Report.Win.Parameters.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    [ToolboxItem(false)]
    public class StiValueImageItemControl : UserControl, IStiValueItemControl, IStiVariableControl, IStiControlTheme
    {
        #region IStiValueItemControl
        /// <summary>
        /// Gets a value indicating whether a value is specified inside the current UserControl.
        /// </summary>
        public bool IsValueSpecified => pictureBox.Image != null;

        /// <summary>
        /// Returns the real selected value.
        /// </summary>
        public object Value => pictureBox.Image;
        #endregion

        #region IStiVariableControl
        /// <summary>
        /// Writes the image now shown, which may be null, into the report variable; unlike the
        /// overload that takes an argument, it raises no event.
        /// </summary>
        public void InvokeSelectedValue()
        {
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }
        #endregion

        /// <summary>
        /// Reads through Variable, so it can only run after the constructor has assigned Variable;
        /// ConvertItems depends on this order.
        /// </summary>
        private bool AllowUserValues => this.Variable.DialogInfo.AllowUserValues;

        /// <summary>
        /// Clears the value and disables remove, as there is nothing left to remove; no
        /// SelectedValue event is raised here.
        /// </summary>
        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            pictureBox.Image = null;

            btRemove.Enabled = false;
        }

        /// <summary>
        /// Any exception from the dialog or from loading the file is shown through
        /// StiExceptionProvider, and the image shown before stays in place.
        /// </summary>
        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dialog = new OpenFileDialog())
                {
                    dialog.Filter = StiFileDialogHelper.GetImageFilter();
                    dialog.RestoreDirectory = true;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        pictureBox.Image = StiImageHelper.FromFile(dialog.FileName, 100, 100);

                        btRemove.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void DropDownButton_ItemChanged(object sender, StiParameterInfoValueEventArgs e)
        {
            this.Focus();
            // A new value that is not an Image becomes null through the cast, which also leaves
            // remove disabled.
            pictureBox.Image = e.NewValue as Image;

            btRemove.Enabled = pictureBox.Image != null;

            InvokeSelectedValue(e.NewValue);
        }

        /// <summary>
        /// Draws the input border over the picture box edges so that the image area matches the
        /// other parameter inputs.
        /// </summary>
        private void PictureBox_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, pictureBox.Width, pictureBox.Height);
            StiButtonHelper.DrawButtonBorder(e.Graphics, rect, StiUX.InputBorder);
        }

        /// <summary>
        /// Only First and FromVariable set an image; any other mode leaves the picture empty.
        /// </summary>
        private void SetVariableSelection(List<StiDialogInfoValue> listValues, Hashtable variablesCurrentValues)
        {
            switch (Variable.Selection)
            {
                case StiSelectionMode.First:
                    if (listValues.Count > 0)
                    {
                        pictureBox.Image = listValues[0].Key as Image;
                    }
                    break;

                // The steps run in order and each later hit overrides an earlier one, so a stored
                // current value beats an expression result, which beats the variable's own value.
                case StiSelectionMode.FromVariable:
                    var image = this.Report[Variable.Name] as System.Drawing.Image;
                    if (image != null)
                    {
                        pictureBox.Image = image;
                    }
                    if (Variable.InitBy == StiVariableInitBy.Expression)
                    {
                        try
                        {
                            var val = this.Report[Variable.Name];
                            // Only when the variable has no value is its expression wrapped in
                            // braces and parsed; any parse failure is swallowed and the earlier
                            // image is kept.
                            if (val == null)
                            {
                                var textComp = StiParameterHelper.CreateExpressionParserText(Report);
                                val = StiScriptHelper.ParseTextValue("{" + ((StiExpression)Variable).Value + "}", textComp);
                            }
                            if (val is Image)
                            {
                                pictureBox.Image = val as System.Drawing.Image;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // A stored entry wins even when it is null or not an image, and in that case
                    // the cast clears the picture.
                    if (variablesCurrentValues.ContainsKey(Variable.Name))
                    {
                        pictureBox.Image = variablesCurrentValues[Variable.Name] as Image;
                    }
                    break;
            }
        }

        /// <summary>
        /// The foreach casts each item to StiImageDialogInfoItem, so an item of any other type
        /// throws InvalidCastException. Entries carry no binding value.
        /// </summary>
        private List<StiDialogInfoValue> ConvertItems(List<StiDialogInfoItem> list)
        {
            var newList = new List<StiDialogInfoValue>();

            foreach (StiImageDialogInfoItem item in list)
            {
                newList.Add(new StiDialogInfoValue(item.Key, item.Value, null, AllowUserValues));
            }

            return newList;
        }

        /// <summary>
        /// Keeps only the items with a binding equal to the selected object, and the set keeps each
        /// image key once. For example, if an item has bindings A and B and both match, one entry
        /// is added, holding A. The picture box and the drop-down visibility are left unchanged.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var list = Variable.DialogInfo.GetDialogInfoItems(Variable.Type);
            var set = new HashSet<Image>();
            var newValues = new List<StiDialogInfoValue>();
            var currSelectedObjects = StiVariableBindingHelper.GetArray(selectedObject);

            foreach (StiImageDialogInfoItem item in list)
            {
                foreach (object value in item.ValueBinding)
                {
                    if (StiVariableBindingHelper.IsEqualBinding(value, currSelectedObjects) && !set.Contains(item.Key))
                    {
                        set.Add(item.Key);
                        newValues.Add(new StiDialogInfoValue(item.Key, item.Value, value, AllowUserValues));
                    }
                }
            }

            this.dropDownButton.ListValues = newValues;
        }

        #region IStiVariableControl
        public Dictionary.StiVariable Variable { get; }

        public StiReport Report { get; }
        #endregion

        /// <summary>
        /// Report is assigned before DoScaling because DoScaling reads
        /// Report.PreviewToolBarOptions.
        /// </summary>
        public StiValueImageItemControl(Dictionary.StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            this.Report = report;
            InitializeComponent();

            DoScaling();

            // A positive report ParameterWidth is scaled for DPI; zero or a negative value falls
            // back to the default width.
            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;

            this.Variable = variable;

            var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(Image), null, null, report);
            list = variable.DialogInfo.OrderBy(list);

            var newList = ConvertItems(list);

            this.dropDownButton.ListValues = newList;

            // When there are no items, the drop-down and its spacer panel are both hidden.
            this.dropDownButton.Visible = this.panelDropDown.Visible = newList.Count != 0;

            if (!AllowUserValues)
            {
                this.btOpen.Visible = false;
                this.btRemove.Visible = false;
            }

            SetVariableSelection(newList, variablesCurrentValues);

            // Set after the starting selection so that remove is enabled only when an image was
            // chosen.
            this.btRemove.Enabled = pictureBox.Image != null;

            // The helper gets the final say on width, after everything else has been set up.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
        }

        #region Designer
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual StiControlTheme? ControlTheme
        {
            get
            {
                return controlTheme;
            }
            set
            {
                // Setting the same theme again does nothing; a new theme reloads the button icons
                // and repaints.
                if (controlTheme != value)
                {
                    controlTheme = value;
                    DoScaling();
                    Invalidate();
                }
            }
        }
        private StiControlTheme? controlTheme = null;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Color? ControlAccentColor { get; set; }

        /// <summary>
        /// The button icons depend on the theme and the report icon set, so Report must not be null
        /// when this runs.
        /// </summary>
        private void DoScaling()
        {
            btOpen.Image = StiReportViewerImages.Viewer.Open(default, true, null, this.ControlTheme);
            btRemove.Image = StiReportViewerImages.Editor.Remove(item: default, isDpiScaled: true, uiIconSet: this.Report.PreviewToolBarOptions.ReportIconSet, controlTheme: this.ControlTheme);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private StiToolButton btOpen;
        private StiToolButton btRemove;
        internal PictureBox pictureBox;
        private IContainer components;
        private StiParameterDropDownButtonV2 dropDownButton;
        private Panel panel1;
        private Panel panel2;
        private Panel panelDropDown;

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.btRemove = new Stimulsoft.Controls.StiToolButton();
            this.btOpen = new Stimulsoft.Controls.StiToolButton();
            this.dropDownButton = new Stimulsoft.Report.Win.Parameters.Controls.StiParameterDropDownButtonV2();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelDropDown = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Location = new System.Drawing.Point(2, 2);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(108, 24);
            this.pictureBox.TabIndex = 1;
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabStop = false;
            this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBox_Paint);
            // 
            // btRemove
            // 
            this.btRemove.AutoSize = false;
            this.btRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btRemove.Dock = System.Windows.Forms.DockStyle.Right;
            this.btRemove.DrawBorder = true;
            this.btRemove.Location = new System.Drawing.Point(142, 2);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(24, 24);
            this.btRemove.TabIndex = 3;
            this.btRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // btOpen
            // 
            this.btOpen.AutoSize = false;
            this.btOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btOpen.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOpen.DrawBorder = true;
            this.btOpen.Location = new System.Drawing.Point(114, 2);
            this.btOpen.Name = "btOpen";
            this.btOpen.Size = new System.Drawing.Size(24, 24);
            this.btOpen.TabIndex = 2;
            this.btOpen.Click += new System.EventHandler(this.ButtonOpen_Click);
            // 
            // dropDownButton
            // 
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new System.Drawing.Point(170, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new System.Drawing.Size(20, 24);
            this.dropDownButton.TabIndex = 4;
            this.dropDownButton.ItemChanged += new Stimulsoft.Report.Win.Parameters.Controls.StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(138, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(4, 24);
            this.panel1.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(110, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(4, 24);
            this.panel2.TabIndex = 7;
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDropDown.Location = new System.Drawing.Point(166, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new System.Drawing.Size(4, 24);
            this.panelDropDown.TabIndex = 8;
            // 
            // StiValueImageItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btOpen);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btRemove);
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiValueImageItemControl";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(192, 28);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public event EventHandler SelectedValue;
        /// <summary>
        /// The sender passed to subscribers is the chosen value, not this control.
        /// </summary>
        private void InvokeSelectedValue(object sender)
        {
            this.SelectedValue?.Invoke(sender, EventArgs.Empty);
        }
    }
}
