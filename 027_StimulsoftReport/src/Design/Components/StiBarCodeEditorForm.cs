/*
 * Edits a barcode component in place in the report designer. The constructor copies the
 * component's values into the controls, fills a popup menu of barcode types, points the designer's
 * property grid at the barcode type and locks refreshing of the properties panel. Most handlers
 * check lockInit, then write their control's value straight back to the component and redraw the
 * designer. On load the last undo key is saved; on close without an OK result the designer undoes
 * to that key, and in every case the grid is pointed back at the barcode. Which panels show
 * depends on the barcode type, and their visibility sets the window height.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.Help;

#endregion

namespace Stimulsoft.Report.Design.Components
{
    public partial class StiBarCodeEditorForm : StiInplaceToolForm
    {
        #region Structs
        /// <summary>
        /// Sample struct.
        /// </summary>
        public struct StiSampleInfo
        {
            public Bitmap Bitmap { get; set; }

            public StiBarCodeTypeService BarCodeType { get; set; }

            /// <summary>
            /// Image width in pixels.
            /// </summary>
            public int ImageWidth { get; set; }

            /// <summary>
            /// Image height in pixels.
            /// </summary>
            public int ImageHeight { get; set; }

            public int X { get; set; }

            public int Y { get; set; }

            public int Width { get; set; }

            /// <summary>
            /// Sample height.
            /// </summary>
            public int Height { get; set; }

            /// <summary>
            /// Arguments are stored unchanged; note that x, y, width and height come before
            /// imageWidth and imageHeight, so callers must keep that order.
            /// </summary>
            public StiSampleInfo(Bitmap bitmap, StiBarCodeTypeService barCodeType, int x, int y, int width, int height, int imageWidth, int imageHeight)
            {
                this.Bitmap = bitmap;
                this.BarCodeType = barCodeType;
                this.X = x;
                this.Y = y;
                this.Width = width;
                this.Height = height;
                this.ImageWidth = imageWidth;
                this.ImageHeight = imageHeight;
            }
        }
        #endregion

        #region Struct
        /// <summary>
        /// Cached barcode info
        /// </summary>
        private struct StiBarCodeInfo
        {
            #region Properties
            public string Code { get; }

            public int Width { get; }
            #endregion

            #region Methods
            /// <summary>
            /// Both properties are get-only, so this constructor is the only place a code and width
            /// can be set.
            /// </summary>
            public StiBarCodeInfo(string code, int width)
            {
                this.Code = code;
                this.Width = width;
            }
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// Undo key taken in This_Load; closing without OK undoes to it, which discards every
        /// change made through the form.
        /// </summary>
        private string cancelUndoRedoKey;
        /// <summary>
        /// True while code fills controls, so the guarded handlers return early instead of writing
        /// the filled values back to the barcode.
        /// </summary>
        private bool lockInit;
        #endregion

        #region Properties
        /// <summary>
        /// The size is computed by CalculateWindowHeight from the visible panels rather than set by
        /// the user.
        /// </summary>
        public override bool AllowResize => false;

	    private StiBarCode BarCode { get; set; }

        /// <summary>
        /// Null when no barcode is set, which in turn leaves Designer null.
        /// </summary>
        private StiReport Report => this.BarCode?.Report;

        private StiDesignerControl Designer { get; set; }

        /// <summary>
        /// Looked up from the designer on each access rather than cached.
        /// </summary>
        private StiReportPropertyGrid PropertyGrid => StiPropertiesPanelHelper.GetPropertyGrid(this.Designer);
        #endregion

        #region Constructors
        /// <summary>
        /// The order matters: Designer must be set before ReadPropertiesFromComponent, which packs
        /// the code expression with it, and Localize fills the angle list only after the
        /// component's values are read. The refreshing lock taken here is released in OnFormClosed.
        /// </summary>
        public StiBarCodeEditorForm(StiBarCode barCode)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            InitializeComponent();

            if (this.DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.BarCode = barCode;
            // Null when the report has no designer or its control is not a StiDesignerControl.
            this.Designer = this.Report?.Designer?.DesignerControl as StiDesignerControl;

            this.ReadPropertiesFromComponent();
            this.ShowIcon = false;
            this.Localize();
            this.DoScaling();
            this.Build();

            // The grid shows the barcode type's own settings, so type-specific options are edited
            // there while this form holds the shared ones.
            StiPropertiesPanelHelper.ActivatePanel(this.Designer, this.BarCode.BarCodeType);
            this.PropertyGrid.PropertyValueChanged += this.PropertyGrid_PropertyValueChanged;
            StiPropertiesPanelService.LockRefreshing(this.Designer);

            this.CheckState();
        }
        #endregion

        #region Methods
        public override void Localize()
        {
            this.Text = StiLocalization.Get("Components", "StiBarCode");
            // Removes the "&" mnemonic markers from the button captions.
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type");
            this.labelCode.Text = StiLocalization.Get("PropertyMain", "Code");
            this.labelAngle.Text = StiLocalization.Get("PropertyMain", "Angle");
            this.buttonFont.Text = StiLocalization.Get("PropertyMain", "Font");
            this.labelFont.Text = StiLocalization.Get("PropertyMain", "Font");
            this.labelForeColor.Text = StiLocalization.Get("PropertyMain", "ForeColor");
            this.labelBackColor.Text = StiLocalization.Get("PropertyMain", "BackColor");
            this.checkBoxAutoScale.Text = StiLocalization.Get("PropertyMain", "AutoScale");
            this.checkBoxShowLabelText.Text = StiLocalization.Get("PropertyMain", "ShowLabelText");
            this.checkBoxShowQuietZones.Text = StiLocalization.Get("PropertyMain", "ShowQuietZones");

            // Prevents ComboBoxAngle_SelectedIndexChanged from writing to the barcode while the
            // items are rebuilt.
            this.lockInit = true;

            // Keeps the current choice when Localize runs again; on the first call nothing is
            // selected (-1), so the index is the angle's integer value divided by 90, e.g. 180
            // gives 2, the third item.
            int angleIndex = this.comboBoxAngle.SelectedIndex;
            if (angleIndex == -1)
                angleIndex = (int)this.BarCode.Angle / 90;

            // Items must stay in this order to match the switch in
            // ComboBoxAngle_SelectedIndexChanged.
            this.comboBoxAngle.BeginUpdate();
            this.comboBoxAngle.Items.Clear();
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle0"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle90"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle180"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle270"));
            this.comboBoxAngle.SelectedIndex = angleIndex;
            this.comboBoxAngle.EndUpdate();

            this.lockInit = false;

            // Header text of the properties panel; OnFormClosed sets it back to null.
            StiPropertiesPanelService.SetDisplayValue(this.Designer, this.BarCode.Name + " : " + Loc.Get("Components", "StiBarCode"));
        }
        
        public override void DoScaling()
        {
            this.textBoxCode.Image = StiReportDesignImages.Actions.EditSmall();
        }

        /// <summary>
        /// Puts the form next to the barcode on screen: the display rectangle is converted to
        /// screen coordinates, and the form goes to its right unless that would pass the primary
        /// screen's right edge, in which case it goes to its left.
        /// </summary>
        private void UpdateFormPosition()
        {
            if (this.Designer == null)
                return;

            var fs = Size;
            var ob = StiConvert.RectangleToScreen(this.Designer, this.BarCode.GetDisplayRectangle());
            ob = this.Designer.PageView.GetCurrentPageView().View.RectangleToScreen(ob);

            bool rightSpace = ob.Right + StiInplaceEditor.ButtonMargin + StiInplaceEditor.ButtonSize > Screen.PrimaryScreen.Bounds.Right;

            Point p = (rightSpace) ? new Point(ob.Left - fs.Width - StiScaleUI.I2, ob.Top) :
                                    new Point(ob.Right + StiScaleUI.I2, ob.Top);

            // Pulls the form up if it would run off the bottom, e.g. a 400-high form whose top is
            // 900 on a 1080-high screen gives 1300 > 1080, so Y becomes 1080 - I(40) - 400.
            if (p.Y + fs.Height > Screen.PrimaryScreen.Bounds.Bottom)
                p.Y = Screen.PrimaryScreen.Bounds.Bottom - StiScaleUI.I(40) - fs.Height;

            Location = p;
        }

	    /// <summary>
	    /// Width is fixed; height is the padding correction plus the heights of the visible
	    /// top-level controls. At designer sizes the six come to 52+34+108+83+83+50 = 410, and
	    /// hiding panelFont drops that to 327.
	    /// </summary>
	    protected override void CalculateWindowHeight()
	    {
	        ClientSize = new Size(StiScaleUI.XXI(337d), this.PaddingCorrection + this.Controls.Cast<Control>().Where(c => c.Visible).Sum(c => c.Height));
	    }

	    /// <summary>
	    /// Hides the font settings for the listed types and the code panel for SSCC18, then resizes
	    /// the form; called from the constructor, on load and after each type change.
	    /// </summary>
	    private void CheckState()
	    {
	        var barcodeType = this.BarCode.BarCodeType;

	        this.panelFont.Visible = !(barcodeType is StiDataMatrixBarCodeType || 
	                                  barcodeType is StiAztecBarCodeType ||
	                                  barcodeType is StiQRCodeBarCodeType ||
	                                  barcodeType is StiMicroQRCodeBarCodeType ||
	                                  barcodeType is StiMaxicodeBarCodeType ||
	                                  barcodeType is StiPdf417BarCodeType ||
	                                  barcodeType is StiPdf417MacroBarCodeType);

	        this.panelCode.Visible = !(barcodeType is StiSSCC18BarCodeType);
			
	        this.CalculateWindowHeight();
	    }

        /// <summary>
        /// Shows the current type's image, run through StiImageResizer, and its service name on the
        /// type button.
        /// </summary>
        private void RefreshButtonBarCodeType()
        {
            this.buttonBarcodeTypes.Image = StiImageResizer.GetImage(this.GetBarCodeImage(this.BarCode.BarCodeType), true, 2d);
            this.buttonBarcodeTypes.Text = this.BarCode.BarCodeType.ServiceName;
        }

	    /// <summary>
	    /// Runs once from the constructor; FillBarCodeItems appends without clearing, so a second
	    /// call would add duplicate menu items.
	    /// </summary>
	    private void Build()
	    {
	        this.FillBarCodeItems(this.buttonBarcodeTypes);
	        this.RefreshButtonBarCodeType();
        }

	    /// <summary>
	    /// The code is packed for display here and unpacked again in TextBoxCode_TextChanged. The
	    /// angle is not read here because Localize selects it.
	    /// </summary>
	    private void ReadPropertiesFromComponent()
        {
            this.lockInit = true;

            this.textBoxCode.Text = StiExpressionPacker.PackExpression(this.BarCode.Code.Value, this.Designer, true);

            this.checkBoxAutoScale.Checked = this.BarCode.AutoScale;
            this.colorBoxForeColor.SelectedColor = this.BarCode.ForeColor;
            this.colorBoxBackColor.SelectedColor = this.BarCode.BackColor;
            this.checkBoxShowLabelText.Checked = this.BarCode.ShowLabelText;
            this.checkBoxShowQuietZones.Checked = this.BarCode.ShowQuietZones;

            this.lockInit = false;
        }
        
        /// <summary>
        /// Builds a two-level menu: one category item per toolbox entry, and under it one item per
        /// barcode type in the entry's Tag list, each carrying its type instance in Tag for
        /// ButtonBarCodeType_Click. An entry whose Tag is not such a list gets an empty category.
        /// </summary>
        private void FillBarCodeItems(ButtonX categoryButton)
        {
            StiInfographicsToolboxInfo[] items = StiToolboxHelper.GetBarCodesToolboxItems();
            
            foreach (StiInfographicsToolboxInfo item in items)
            {
                var button = new StiButtonItemX
                {
                    Image = StiReportDesignImages.GetBarCodeImage(item.Icon, StiImageSize.Small),
                    Text = item.LocName,
                    AutoExpandOnClick = true
                };

                categoryButton.SubItems.Add(button);

                // Fill barcodes types
                var barCodeList = item.Tag as List<StiBarCodeTypeService>;
                if (barCodeList != null)
                {
                    foreach (var barcodeType in barCodeList)
                    {
                        var button1 = new StiButtonItemX
                        {
                            Image = this.GetBarCodeImage(barcodeType),
                            Text = barcodeType.ServiceName,
                            Tag = barcodeType,
                            BeginGroup = item.BeginGroup
                        };
                        
                        button1.Click += this.ButtonBarCodeType_Click;
                        
                        button.SubItems.Add(button1);
                    }
                }
            }
        }

        /// <summary>
        /// Both calls are null-conditional, so nothing happens when the form has no designer.
        /// </summary>
        public void RefreshElementView()
        {
            this.Designer?.Refresh();
            this.Designer?.Builder.Redraw();
        }

        /// <summary>
        /// The image is looked up by the type's class name; any exception falls back to the
        /// pharmacode image, so every menu item still gets an icon.
        /// </summary>
        private Image GetBarCodeImage(StiBarCodeTypeService barcodeType)
        {
            try
            {
                return StiReportDesignImages.GetBarCodeImage(barcodeType.GetType().Name);
            }
            catch
            {
                return StiReportDesignImages.GetBarCodeImage("StiPharmacodeBarCodeType");
            }
        }
        
        /// <summary>
        /// The font changes only when the dialog returns OK; cancelling leaves the barcode as it
        /// was.
        /// </summary>
        private void ButtonFont_Click(object sender, EventArgs e)
        {
            using (StiFontEditorForm form = new StiFontEditorForm(this.BarCode.Font, this.BarCode.Report))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.BarCode.Font = form.SelectedFont;
                    this.RefreshElementView();
                }
            }
        }
        
        /// <summary>
        /// Has no lockInit check, so it runs on every edit and also when code sets the text, as in
        /// ReadPropertiesFromComponent and ButtonBarCodeType_Click.
        /// </summary>
        private void TextBoxCode_TextChanged(object sender, EventArgs e)
        {
            this.BarCode.Code.Value = StiExpressionPacker.UnPackExpression(this.textBoxCode.Text, this.Designer, true);
            this.RefreshElementView();
        }

        private void ComboBoxAngle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lockInit)
                return;

            // Any other index, such as -1, leaves Angle unchanged but still redraws.
            switch (this.comboBoxAngle.SelectedIndex)
            {
                case 0:
                    this.BarCode.Angle = StiAngle.Angle0;
                    break;

                case 1:
                    this.BarCode.Angle = StiAngle.Angle90;
                    break;

                case 2:
                    this.BarCode.Angle = StiAngle.Angle180;
                    break;

                case 3:
                    this.BarCode.Angle = StiAngle.Angle270;
                    break;
            }

            this.RefreshElementView();
        }

        /// <summary>
        /// Reads Checked after the click has toggled it; the other checkbox handlers below work the
        /// same way.
        /// </summary>
        private void CheckBoxAutoScale_Click(object sender, EventArgs e)
        {
            if (this.lockInit)
                return;

            this.BarCode.AutoScale = this.checkBoxAutoScale.Checked;
            this.RefreshElementView();
        }
       
        private void ColorBoxForeColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (this.lockInit)
                return;

            this.BarCode.ForeColor = this.colorBoxForeColor.SelectedColor;
            this.RefreshElementView();
        }
        
        private void ColorBoxBackColor_SelectedColorChanged(object sender, EventArgs e)
        {
            if (this.lockInit)
                return;

            this.BarCode.BackColor = this.colorBoxBackColor.SelectedColor;
            this.RefreshElementView();
        }
       
        private void CheckBoxShowLabelText_Click(object sender, EventArgs e)
        {
            if (this.lockInit)
                return;

            this.BarCode.ShowLabelText = this.checkBoxShowLabelText.Checked;
            this.RefreshElementView();
        }

        private void CheckBoxShowQuietZones_Click(object sender, EventArgs e)
        {
            if (this.lockInit)
                return;

            this.BarCode.ShowQuietZones = this.checkBoxShowQuietZones.Checked;
            this.RefreshElementView();
        }

	    /// <summary>
	    /// Redraws the barcode as soon as a type-specific value is changed in the property grid.
	    /// </summary>
	    private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
	    {
	        this.RefreshElementView();
	    }

        private void ButtonBarCodeType_Click(object sender, EventArgs e)
        {
            var item = sender as StiButtonItemX;
            // Checked before the type changes: if the code is still the old type's default, it is
            // replaced with the new type's default, while code the user typed is kept.
            bool defaultValue = this.BarCode.Code.Value == this.BarCode.BarCodeType.DefaultCodeValue;
            // The instance in Tag comes from FillBarCodeItems, so picking the same menu item twice
            // assigns the same object.
            this.BarCode.BarCodeType = item.Tag as StiBarCodeTypeService;
            this.PropertyGrid.SelectedObject = this.BarCode.BarCodeType;

            if (defaultValue)
            {
                // Setting the text already fires TextBoxCode_TextChanged; the next line then sets
                // the value directly.
                this.textBoxCode.Text = this.BarCode.BarCodeType.DefaultCodeValue;
                this.BarCode.Code.Value = this.BarCode.BarCodeType.DefaultCodeValue;
            }

            this.RefreshButtonBarCodeType();
            this.RefreshElementView();
			// The new type may hide or show the font or code panel, so visibility and height are
			// recomputed last.
			this.CheckState();
		}

        private void TextBoxExpression_ButtonClick(object sender, EventArgs e)
        {
            // The editor works on textBoxCode itself, so its result reaches the barcode through
            // TextBoxCode_TextChanged.
            StiTextEditor.EditTextExpression(this.BarCode.Report, this.textBoxCode);
        }

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.BarCodes);
        }

        #region Overrides
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Repositions the form after each size change, including the ones made by
            // CalculateWindowHeight.
            this.UpdateFormPosition();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
	    {
	        base.OnFormClosed(e);

            // The display value is cleared and refreshing unlocked on every call; the IsFormClosed
            // check after that makes the undo and grid reset run only once.
            lock (StiInplaceEditorForm.FormClosingObject)
            {
                StiPropertiesPanelService.SetDisplayValue(this.Designer, null);
                StiPropertiesPanelService.UnlockRefreshing(this.Designer);

                if (this.IsFormClosed)
                    return;

                this.IsFormClosed = true;

                if (this.DialogResult != DialogResult.OK)
                {
                    // The grid goes back to the barcode before the undo runs.
                    this.PropertyGrid.SelectedObject = this.BarCode;
                    StiActions.Clipboard.InvokeUndoToSpecificKey(this.Designer, this.cancelUndoRedoKey, false);
                }
                else
                {
                    this.PropertyGrid.SelectedObject = this.BarCode;
                }

                this.PropertyGrid.PropertyValueChanged -= this.PropertyGrid_PropertyValueChanged;
                this.Designer.Refresh();
            }
        }
        #endregion

        #endregion

        #region Handlers
        private void This_CancelClick(object sender, EventArgs e)
        {
            // DialogResult comes from the buttons' designer settings and decides in OnFormClosed
            // whether the edits are undone.
            this.Close();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void This_Load(object sender, EventArgs e)
        {
            // Saves the state to return to if the form is cancelled.
            this.cancelUndoRedoKey = this.Designer.UndoRedo.GetLastUndoKey();
			this.CheckState();
        }
        #endregion
    }
}
