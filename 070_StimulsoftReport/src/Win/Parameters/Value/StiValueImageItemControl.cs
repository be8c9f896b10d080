/*
 * Lets a user choose an image value for a report variable. A picture box shows the current image,
 * an open button loads one from disk, a remove button clears it, and a drop-down offers images
 * taken from the variable's dialog info items. The picture box's Image is the control's only value
 * state: Value and IsValueSpecified read it, and the handlers and the initial selection write it.
 * The constructor builds the child controls, loads and orders the items, hides the open and remove
 * buttons when user values are not allowed, and then applies the variable's selection mode.
 * FilterValues later narrows the drop-down to items whose bindings match a selected object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Report.Win.Parameters.Controls;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    [ToolboxItem(false)]
    public class StiValueImageItemControl : UserControl, IStiValueItemControl, IStiVariableControl, IStiControlTheme
    {
        #region IStiControlTheme
        private StiControlTheme? controlTheme = null;
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                // Icons are rebuilt and the control repainted only when the theme actually
                // changes.
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    DoScaling();
                    Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public System.Drawing.Color? ControlAccentColor { get; set; }
        #endregion

        #region Fields
        private IContainer components;
        private StiToolButton btOpen;
        private StiToolButton btRemove;
        internal PictureBox pictureBox;
        private StiParameterDropDownButtonV2 dropDownButton;
        private Panel panel1;
        private Panel panel2;
        private Panel panelDropDown;
        #endregion

        #region IStiValueItemControl
        /// <summary>
        /// True whenever an image is shown, whether it came from the drop-down, a file or the
        /// initial selection.
        /// </summary>
        public bool IsValueSpecified { get { return (this.pictureBox.Image != null); } }

        public object Value { get { return this.pictureBox.Image; } }
        #endregion

        #region IStiVariableControl
        public StiVariable Variable { get; }

        public event EventHandler SelectedValue;

        /// <summary>
        /// Writes the shown image, or null, into the report variable. The private overload below
        /// only raises SelectedValue and does not touch the variable.
        /// </summary>
        public void InvokeSelectedValue()
        {
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }

        /// <summary>
        /// The chosen value, not this control, is passed as the event sender.
        /// </summary>
        private void InvokeSelectedValue(object sender)
        {
            SelectedValue?.Invoke(sender, EventArgs.Empty);
        }
        #endregion

        public StiReport Report { get; }

        /// <summary>
        /// Rebuilds the drop-down from only those items with a value binding that matches the
        /// selected object. The keys set makes an item appear once, with its first matching
        /// binding. The shown image is left as it is.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var list = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);
            var keys = new HashSet<Image>();
            var keyValues = new List<StiDialogInfoValue>();
            var newSelectedObject = StiVariableBindingHelper.GetArray(selectedObject);
            foreach (StiImageDialogInfoItem item in list)
            {
                var valueBindings = item.ValueBinding;
                foreach (var param in valueBindings)
                {
                    if (StiVariableBindingHelper.IsEqualBinding(param, newSelectedObject) && !keys.Contains(item.Key))
                    {
                        keys.Add(item.Key);
                        keyValues.Add(new StiDialogInfoValue(item.Key, item.Value, param, AllowUserValues));
                    }
                }
            }

            this.dropDownButton.ListValues = keyValues;            
        }
        #region Properties
        private bool AllowUserValues
        {
            get
            {
                return Variable.DialogInfo.AllowUserValues;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Clearing does not update the variable or raise SelectedValue, so the report sees the
        /// change only when InvokeSelectedValue is called.
        /// </summary>
        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            this.pictureBox.Image = null;
            this.btRemove.Enabled = false;
        }

        /// <summary>
        /// Errors such as an unreadable file are shown by StiExceptionProvider instead of being
        /// thrown. Because the assignment never runs, the previous image stays.
        /// </summary>
        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = StiFileDialogHelper.GetImageFilter();
                    ofd.RestoreDirectory = true;
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        this.pictureBox.Image = StiImageHelper.FromFile(ofd.FileName);
                        this.btRemove.Enabled = true;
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
            Focus();
            // A value that is not an Image becomes null, which clears the picture and disables the
            // remove button.
            this.pictureBox.Image = e.NewValue as Image;
            this.btRemove.Enabled = (this.pictureBox.Image != null);
            InvokeSelectedValue(e.NewValue);
        }
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void PictureBox_Paint(object sender, PaintEventArgs e)
        {
            var borderRect = new Rectangle(0, 0, this.pictureBox.Width, this.pictureBox.Height);

            // Draws the input border over the picture box's whole client area.
            StiButtonHelper.DrawButtonBorder(
                e.Graphics, borderRect, StiUX.InputBorder, false, false, false, DashStyle.Solid, null);
        }

        /// <summary>
        /// Button icons depend on ControlTheme, so this runs again on every theme change. The
        /// remove icon reads Report's icon set, so Report must be set before the first call.
        /// </summary>
        private void DoScaling()
        {
            this.btOpen.Image = StiReportViewerImages.Viewer.Open(StiImageSize.Small, true, null, this.ControlTheme);
            this.btRemove.Image = StiReportViewerImages.Editor.Remove(StiImageSize.Small, true, this.Report.PreviewToolBarOptions.ReportIconSet, this.ControlTheme);
        }

        /// <summary>
        /// First takes the first drop-down image when there is one. FromVariable layers its
        /// sources, and later ones win: the report's current value, then the evaluated expression
        /// for expression-initialised variables, then the entry in variablesCurrentValues. Any
        /// other mode leaves the picture empty.
        /// </summary>
        private void SetVariableSelection(List<StiDialogInfoValue> listValues, Hashtable variablesCurrentValues)
        {
            switch (this.Variable.Selection)
            {
                case StiSelectionMode.First:
                    if (listValues.Count > 0)
                    {
                        this.pictureBox.Image = listValues[0].Key as Image;
                    }
                    break;
                case StiSelectionMode.FromVariable:
                    Image image = this.Report[this.Variable.Name] as Image;
                    if (image != null)
                    {
                        this.pictureBox.Image = image;
                    }

                    if (this.Variable.InitBy == StiVariableInitBy.Expression)
                    {
                        try
                        {
                            object val = this.Report[this.Variable.Name];
                            // The expression is evaluated only when the report holds no value. The
                            // text is wrapped in braces so it is parsed as an expression.
                            if (val == null)
                            {
                                var text = StiParameterHelper.CreateExpressionParserText(this.Report);
                                val = StiScriptHelper.ParseTextValue("{" + this.Variable.Value + "}", text);
                            }

                            if (val is Image)
                            {
                                this.pictureBox.Image = val as Image;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Having the key is enough: a null or non-image value stored under it clears
                    // the picture.
                    if (variablesCurrentValues.ContainsKey(this.Variable.Name)) 
                        this.pictureBox.Image = variablesCurrentValues[this.Variable.Name] as Image;

                    break;
                default:
                    break;
            }
        }

        
        /// <summary>
        /// Entries made here carry no binding, unlike those built in FilterValues.
        /// </summary>
        private List<StiDialogInfoValue> ConvertItems(List<StiDialogInfoItem> list)
        {
            var listValues = new List<StiDialogInfoValue>();
            foreach (StiImageDialogInfoItem item in list)
            {
                listValues.Add(new StiDialogInfoValue(item.Key, item.Value, null, AllowUserValues));
            }

            return listValues;
        }

        /// <summary>
        /// Right-docked controls are laid out from the last added outwards. From the right edge
        /// this gives the drop-down, a 4-pixel spacer, remove, a spacer, open, a spacer, and then
        /// the picture box filling the rest, matching the Location values 170, 166, 142, 138, 114
        /// and 110.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox = new PictureBox();
            this.btRemove = new StiToolButton();
            this.btOpen = new StiToolButton();
            this.dropDownButton = new StiParameterDropDownButtonV2();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panelDropDown = new Panel();
            ((ISupportInitialize)this.pictureBox).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = DockStyle.Fill;
            this.pictureBox.Location = new Point(2, 2);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(108, 24);
            this.pictureBox.TabIndex = 1;
            this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox.TabStop = false;
            this.pictureBox.Paint += new PaintEventHandler(this.PictureBox_Paint);
            // 
            // btRemove
            // 
            this.btRemove.AutoSize = false;
            this.btRemove.BackgroundImageLayout = ImageLayout.None;
            this.btRemove.Dock = DockStyle.Right;
            this.btRemove.DrawBorder = true;
            this.btRemove.Location = new Point(142, 2);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new Size(24, 24);
            this.btRemove.TabIndex = 3;
            this.btRemove.Click += new EventHandler(this.ButtonRemove_Click);
            // 
            // btOpen
            // 
            this.btOpen.AutoSize = false;
            this.btOpen.BackgroundImageLayout = ImageLayout.None;
            this.btOpen.Dock = DockStyle.Right;
            this.btOpen.DrawBorder = true;
            this.btOpen.Location = new Point(114, 2);
            this.btOpen.Name = "btOpen";
            this.btOpen.Size = new Size(24, 24);
            this.btOpen.TabIndex = 2;
            this.btOpen.Click += new EventHandler(this.ButtonOpen_Click);
            // 
            // dropDownButton
            // 
            this.dropDownButton.AutoSize = false;
            this.dropDownButton.Dock = DockStyle.Right;
            this.dropDownButton.DrawBorder = true;
            this.dropDownButton.InputBorder = true;
            this.dropDownButton.Location = new Point(170, 2);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Size = new Size(20, 24);
            this.dropDownButton.TabIndex = 4;
            this.dropDownButton.ItemChanged += new StiParameterInfoValueEventHandlers(this.DropDownButton_ItemChanged);
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Right;
            this.panel1.Location = new Point(138, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(4, 24);
            this.panel1.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.Dock = DockStyle.Right;
            this.panel2.Location = new Point(110, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(4, 24);
            this.panel2.TabIndex = 7;
            // 
            // panelDropDown
            // 
            this.panelDropDown.Dock = DockStyle.Right;
            this.panelDropDown.Location = new Point(166, 2);
            this.panelDropDown.Name = "panelDropDown";
            this.panelDropDown.Size = new Size(4, 24);
            this.panelDropDown.TabIndex = 8;
            // 
            // StiValueImageItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btOpen);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btRemove);
            this.Controls.Add(this.panelDropDown);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiValueImageItemControl";
            this.Padding = new Padding(2);
            this.Size = new Size(192, 28);
            ((ISupportInitialize)this.pictureBox).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Report is assigned before InitializeComponent and DoScaling because DoScaling reads it.
        /// Variable is assigned before anything that uses it.
        /// </summary>
        public StiValueImageItemControl(StiVariable variable, StiReport report, Hashtable variablesCurrentValues)
        {
            this.Report = report;

            InitializeComponent();
            DoScaling();

			// A positive ParameterWidth is scaled for the UI. Zero or a negative value falls back
			// to the default width.
			this.Width = report.ParameterWidth > 0 ? (int)StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
			this.Height = StiUX.DefaultParameterHeight;
			this.Variable = variable;
			
			var list = variable.DialogInfo.GetAndParseDialogInfoItems(typeof(System.Drawing.Image), null, null, report);
            list = variable.DialogInfo.OrderBy(list);

            var listValues = this.ConvertItems(list);
            this.dropDownButton.ListValues = listValues;

            // With no items, both the drop-down and its spacer are hidden.
            this.dropDownButton.Visible = panelDropDown.Visible = listValues.Count != 0;
            
            // When user values are not allowed, only the drop-down can change the image.
            if (!AllowUserValues)
            {
                this.btOpen.Visible = false;
                this.btRemove.Visible = false;
            }
            
            SetVariableSelection(listValues, variablesCurrentValues);

            // Remove starts enabled only if the initial selection produced an image.
            this.btRemove.Enabled = this.pictureBox.Image != null;
            // The final width is handed to the helper together with the variable, which may change
            // it.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
        }
    }
}
