/*
 * A modal editor for one barcode component in the report designer. It works on a clone,
 * tempBarCode, so every control, the shared designer property grid and the font and expression
 * dialogs change only the clone. Each change redraws a preview bitmap through UpdateSample. The
 * constructor locks the designer and fills the controls under LockInit. The Loaded handler then
 * points the property grid at the clone's barcode type, and the Closed handler undoes the lock and
 * the grid hookup. Only the OK button copies the edited properties back onto the original barcode;
 * Escape and Cancel just close the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Editors;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using Stimulsoft.Report.Maps;

namespace ObtaFen.Components
{
    public sealed partial class StiCloudBarCodeEditorWindow : StiWindow
    {
        #region fields
        /// <summary>
        /// Panel state returned by designerControl.Lock in the constructor and passed back to
        /// Unlock when the window closes, so the designer returns to how it was.
        /// </summary>
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;

        /// <summary>
        /// The component being edited. It is written only in buttonOKClick, and its Report supplies
        /// the designer for the expression editor.
        /// </summary>
        private StiBarCode barCode;
        /// <summary>
        /// Working copy that every control edits and that the preview draws. Its alignment is
        /// forced to center so the sample sits in the middle of the preview bitmap.
        /// </summary>
        private StiBarCode tempBarCode;
        /// <summary>
        /// True while code fills controls itself. The change handlers return early then, so loading
        /// values does not write them back into tempBarCode or trigger redraws.
        /// </summary>
        private bool LockInit;

        private bool resDialogResult;
        #endregion

        #region properties
        /// <summary>
        /// Setting this property also closes the window, so assigning true in buttonOKClick both
        /// records the result and ends the dialog. Escape and Cancel close without setting it,
        /// leaving it false.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            set
            {
                this.resDialogResult = value;
                this.Close();
            }
        }
        #endregion

        #region struct BarCodeInfo
        private struct BarCodeInfo
        {
            public string Code;
            public int Width;

            public BarCodeInfo(string code, int width)
            {
                this.Code = code;
                this.Width = width;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the barcode's current values into the controls, locks the designer and attaches
        /// lazy tooltips to the property labels. The property grid is not pointed at the barcode
        /// type here; OnWindowLoaded does that.
        /// </summary>
        public StiCloudBarCodeEditorWindow(StiDesignerControl designerControl, StiBarCode barCode)
        {
            this.InitializeComponent();

            // In the XAML designer there is no barcode or designer control, so setup stops after
            // building the visual tree.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.barCode = barCode;
            this.tempBarCode = (StiBarCode)this.barCode.Clone();
            this.tempBarCode.HorAlignment = StiHorAlignment.Center;
            this.tempBarCode.VertAlignment = StiVertAlignment.Center;

            // The control setters below can raise checked and color-changed events, so LockInit
            // makes those handlers skip until all values are loaded.
            this.LockInit = true;
            this.textBoxCode.Text = this.tempBarCode.Code.Value;
            this.checkBoxAutoScale.IsChecked = this.tempBarCode.AutoScale;
            this.colorBoxForeColor.SelectedColor = this.tempBarCode.ForeColor.ToWpfColor();
            this.colorBoxBackColor.SelectedColor = this.tempBarCode.BackColor.ToWpfColor();
            this.checkBoxShowLabelText.IsChecked = this.tempBarCode.ShowLabelText;
            this.checkBoxShowQuietZones.IsChecked = this.tempBarCode.ShowQuietZones;
            this.LockInit = false;

            // Keeps the returned state for OnWndClosed. The shared property grid is marked as not
            // the main grid while this window drives it; OnWndClosed sets it back to true.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;

            this.DoScale();
            this.Localize();

            // Each label's Tag holds the StiBarCode property name that labelsToolTipOpening looks
            // up for its tooltip text.
            this.labelCode.Tag = "Code";
            this.labelAngle.Tag = "Angle";
            this.labelAutoScale.Tag = "AutoScale";
            this.labelForeColor.Tag = "ForeColor";
            this.labelBackColor.Tag = "BackColor";
            this.labelFont.Tag = "Font";
            this.labelShowLabelText.Tag = "ShowLabelText";
            this.labelShowQuietZones.Tag = "ShowQuietZones";

            // A non-null ToolTip is needed for WPF to raise ToolTipOpening. The empty string is
            // only a placeholder until labelsToolTipOpening builds the real content.
            this.labelCode.ToolTip = string.Empty;
            this.labelAngle.ToolTip = string.Empty;
            this.labelAutoScale.ToolTip = string.Empty;
            this.labelForeColor.ToolTip = string.Empty;
            this.labelBackColor.ToolTip = string.Empty;
            this.labelFont.ToolTip = string.Empty;
            this.labelShowLabelText.ToolTip = string.Empty;
            this.labelShowQuietZones.ToolTip = string.Empty;

            this.labelCode.ToolTipOpening += this.labelsToolTipOpening;
            this.labelAngle.ToolTipOpening += this.labelsToolTipOpening;
            this.labelAutoScale.ToolTipOpening += this.labelsToolTipOpening;
            this.labelForeColor.ToolTipOpening += this.labelsToolTipOpening;
            this.labelBackColor.ToolTipOpening += this.labelsToolTipOpening;
            this.labelFont.ToolTipOpening += this.labelsToolTipOpening;
            this.labelShowLabelText.ToolTipOpening += this.labelsToolTipOpening;
            this.labelShowQuietZones.ToolTipOpening += this.labelsToolTipOpening;
        }

        /// <summary>
        /// Sets all captions from the current localization. The '&amp;' accelerator marks and ':'
        /// suffixes are stripped from the localized strings.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiBarCode");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.labelCode.Text = StiLocalization.Get("PropertyMain", "Code").Replace(":", "");
            this.labelAngle.Text = StiLocalization.Get("PropertyMain", "Angle").Replace(":", "");
            this.labelAutoScale.Text = StiLocalization.Get("PropertyMain", "AutoScale").Replace(":", "");
            this.labelFont.Text = StiLocalization.Get("PropertyMain", "Font").Replace(":", "");
            this.labelForeColor.Text = StiLocalization.Get("PropertyMain", "ForeColor").Replace(":", "");
            this.labelBackColor.Text = StiLocalization.Get("PropertyMain", "BackColor").Replace(":", "");
            this.labelShowLabelText.Text = StiLocalization.Get("PropertyMain", "ShowLabelText").Replace(":", "");
            this.labelShowQuietZones.Text = StiLocalization.Get("PropertyMain", "ShowQuietZones").Replace(":", "");

            // Rebuilding the angle items clears the selection, so the current index is saved first
            // and restored afterwards. LockInit keeps comboBoxAngleSelectionChanged from writing
            // the angle during the rebuild.
            this.LockInit = true;
            var idx = this.comboBoxAngle.SelectedIndex;
            // On the first call nothing is selected yet, so the index comes from the clone's angle
            // divided by 90. For example, if Angle holds 180, idx becomes 2, which is the third
            // item added below.
            if (idx == -1) idx = (int)this.tempBarCode.Angle / 90;

            this.comboBoxAngle.Items.Clear();
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle0"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle90"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle180"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle270"));

            this.comboBoxAngle.SelectedIndex = idx;
            this.LockInit = false;
        }

        /// <summary>
        /// Assigns the button and color-box icons from the designer image set.
        /// </summary>
        private void DoScale()
        {
            this.buttonExpression.Content = StiDesignerWpfImages.Actions.Edit().ToDesignerImage();
            this.buttonExpression.Content = StiDesignerWpfImages.Actions.EditSmall().ToDesignerImage();
            this.colorBoxForeColor.Icon = StiDesignerWpfImages.Editor.BrushFont().ToDesignerImage();
            this.colorBoxBackColor.Icon = StiDesignerWpfImages.Editor.Fill().ToDesignerImage();
        }

        /// <summary>
        /// For the SSCC18 type the code label and text box are collapsed, so no code can be typed
        /// for it here. Every other type shows them.
        /// </summary>
        private void CheckState()
        {
            var flag = this.tempBarCode.BarCodeType is StiSSCC18BarCodeType;
            this.labelCode.Visibility = this.textBoxCode.Visibility = flag ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Rebuilds the type button's content from the clone's current type: its icon, its service
        /// name and a small down arrow. It is called after load and after each type change.
        /// </summary>
        private void RefreshButtonBarCodeType()
        {
            var icon = StiDesignerWpfImages.BarCode.GetByName(this.tempBarCode.BarCodeType.ComponentId.ToString()).ToDesignerImage();
            icon.Margin = new Thickness(4, 0, 8, 0);
            icon.HorizontalAlignment = HorizontalAlignment.Left;

            var text = new TextBlock { Text = this.tempBarCode.BarCodeType.ServiceName, HorizontalAlignment = HorizontalAlignment.Left };

            // The path draws a 6-by-3 gray triangle pointing down, which marks the button as
            // opening a menu.
            var arrow = new System.Windows.Shapes.Path
            {
                Data = Geometry.Parse("M0,0 L3,3 L6,0 L0,0z"),
                Fill = System.Windows.Media.Brushes.Gray,
                Width = 6,
                Height = 3,
                Margin = new Thickness(0, 2, 4, 2),
                HorizontalAlignment = HorizontalAlignment.Right
            };

            // The DockPanel's last child, the arrow, takes the remaining width and sits at the
            // right because of its alignment. The icon and name stay on the left.
            var grid = new DockPanel { HorizontalAlignment = HorizontalAlignment.Stretch };
            grid.Children.Add(icon);
            grid.Children.Add(text);
            grid.Children.Add(arrow);

            this.buttonType.Content = grid;
        }

        /// <summary>
        /// Adds one top-level entry per barcode toolbox group. Groups whose Tag is a list of
        /// StiBarCodeTypeService get one sub-item per service, and each sub-item keeps its service
        /// in Tag for ButtonBarCodeType_Click. Groups without such a list get no children.
        /// </summary>
        private void FillBarCodeItems(StiContextMenu contextMenu)
        {
            var items = StiToolboxHelper.GetBarCodesToolboxItems();
            foreach (var item in items)
            {
                var menuItem = new StiToolboxMenuItemV2
                {
                    Header = item.LocName,
                    SubHeader = item.LocName,
                    Icon = StiDesignerWpfImages.BarCode.GetByName(item.Icon).ToDesignerImage(),
                    MinHeight = 24,
                    Width = 198,
                    Margin = new Thickness(0)
                };
                contextMenu.Items.Add(menuItem);

                var tags = item.Tag as List<StiBarCodeTypeService>;
                if (tags != null)
                {
                    foreach (var tag in tags)
                    {
                        var subItem = new StiToolboxMenuItemV2 { MinHeight = 24 };
                        subItem.Icon = StiDesignerWpfImages.BarCode.GetByName(tag.ComponentId.ToString()).ToDesignerImage();
                        subItem.Header = tag.ServiceName;
                        subItem.Tag = tag;
                        subItem.Click += this.ButtonBarCodeType_Click;
                        menuItem.Items.Add(subItem);
                    }
                }
            }
        }

        private static System.Windows.Controls.Image ConvertImageToWpfImage(Bitmap bmp)
        {
            var img = new System.Windows.Controls.Image
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    bmp.GetHbitmap(),
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions())
            };

            return img;
        }

        /// <summary>
        /// Draws the clone into a 300-by-200 bitmap scaled by StiScale, with the drawing rectangle
        /// inset 5 on every side (5 + 290 + 5 = 300, 5 + 190 + 5 = 200). The bitmap is then
        /// converted into the WPF image source.
        /// </summary>
        private void UpdateSample()
        {
            var sampleRect = new RectangleF((float)StiScale.XXI(5), (float)StiScale.YYI(5), (float)StiScale.XXI(290), (float)StiScale.YYI(190));
            using (var sampleImage = new Bitmap((int)StiScale.XXI(300), (int)StiScale.YYI(200)))
            {
                using (var graph = Graphics.FromImage(sampleImage))
                {
                    graph.CompositingQuality = CompositingQuality.HighQuality;
                    graph.SmoothingMode = SmoothingMode.AntiAlias;
                    graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                    // Height and Module are saved so the preview-only values below can be put back
                    // after drawing. Because of this, the clone that OK copies keeps the user's
                    // values.
                    var oldHeight = this.tempBarCode.BarCodeType.Height;
                    var oldModule = this.tempBarCode.BarCodeType.Module;
                    // EAN13 draws at height 0.6 and every other type at 1. ITF14, Code11 and QR
                    // codes also get fixed module sizes of 16, 12 and 35; the other types keep
                    // their own module.
                    this.tempBarCode.BarCodeType.Height = this.tempBarCode.BarCodeType is StiEAN13BarCodeType ? 0.6f : 1f;
                    if (this.tempBarCode.BarCodeType is StiITF14BarCodeType) this.tempBarCode.BarCodeType.Module = 16;
                    if (this.tempBarCode.BarCodeType is StiCode11BarCodeType) this.tempBarCode.BarCodeType.Module = 12;
                    if (this.tempBarCode.BarCodeType is StiQRCodeBarCodeType) this.tempBarCode.BarCodeType.Module = 35;
                    this.tempBarCode.BarCodeType.Draw(graph, this.tempBarCode, sampleRect, (float)StiScale.Factor);
                    this.imageSample.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(sampleImage);
                    this.tempBarCode.BarCodeType.Height = oldHeight;
                    this.tempBarCode.BarCodeType.Module = oldModule;
                }
            }
        }

        /// <summary>
        /// Runs once: it unsubscribes itself first. After the 50 ms await, the rest runs back on
        /// the UI thread. It hooks the grid's ValueChanged so grid edits redraw the sample, shows
        /// the clone's barcode type in the grid, and then draws the preview, the type button and
        /// the code visibility.
        /// </summary>
        private async void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.OnWindowLoaded;
            await System.Threading.Tasks.Task.Delay(50);

            this.designerControl.PropertiesPanelService.propertyGridShell.ValueChanged += this.propertyGridGlobalChangeValue;
            this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = this.tempBarCode.BarCodeType;
            this.UpdateSample();

            this.RefreshButtonBarCodeType();
            this.CheckState();
        }

        /// <summary>
        /// Reverses the setup from the constructor and the Loaded handler: it detaches the grid
        /// handler, gives the grid back its main role and unlocks the designer with the saved
        /// state.
        /// </summary>
        private void OnWndClosed(object sender, EventArgs e)
        {
            this.designerControl.PropertiesPanelService.propertyGridShell.ValueChanged -= this.propertyGridGlobalChangeValue;

            this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = true;
            this.designerControl.Unlock(this.windowState);
        }

        /// <summary>
        /// Escape closes without applying changes, because ResDialogResult is never set to true on
        /// this path.
        /// </summary>
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// The sub-item's Tag carries the chosen service. The grid is re-pointed at the new type so
        /// its properties are the ones being edited.
        /// </summary>
        private void ButtonBarCodeType_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as StiToolboxMenuItemV2;
            // Checked before the type is replaced. If the code still equals the old type's
            // default, it is swapped for the new type's default. For example, switching type while
            // the old default code is unchanged gives the new type's sample code. A code the user
            // typed is kept.
            var allowChangeExpression = this.tempBarCode.Code.Value == this.tempBarCode.BarCodeType.DefaultCodeValue;
            this.tempBarCode.BarCodeType = item.Tag as StiBarCodeTypeService;

            this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = this.tempBarCode.BarCodeType;
            if (allowChangeExpression) this.tempBarCode.Code.Value = this.tempBarCode.BarCodeType.DefaultCodeValue;
            this.RefreshButtonBarCodeType();
            this.UpdateSample();
            this.CheckState();
        }

        /// <summary>
        /// Builds a label's tooltip on its first opening and then unsubscribes, so the content is
        /// built once per label. Marking the event handled stops this first opening, so the built
        /// tooltip appears from the next hover on.
        /// </summary>
        private void labelsToolTipOpening(object sender, ToolTipEventArgs e)
        {
            e.Handled = true;
            var labelCtrl = (TextBlock)sender;
            labelCtrl.ToolTipOpening -= this.labelsToolTipOpening;

            var componentType = typeof(StiBarCode);
            var propertyName = (string)labelCtrl.Tag;

            // The description is looked up under StiBarCode first. If none is found, the base
            // types are tried in order up to, but not including, object, stopping at the first
            // match.
            string toolTip = StiLocalizationExt.Get(componentType.Name, propertyName, false);
            if (toolTip == null)
            {
                var t = componentType;
                while ((t = t.BaseType) != null && t != typeof(object))
                {
                    toolTip = StiLocalizationExt.Get(t.Name, propertyName, false);
                    if (toolTip != null)
                        break;
                }
            }

            var localizeProperty = PropertyGridV2Helper.GetLocalizeProperty(propertyName);
            // With no description, the tooltip is just the localized property name. Otherwise it
            // is a bold name above wrapped description text, limited to 350 units wide.
            if (toolTip == null)
            {
                labelCtrl.ToolTip = localizeProperty;
            }
            else
            {
                var tool = new TextBlock
                {
                    Margin = new Thickness(4, 4, 4, 4),
                    FontWeight = FontWeights.SemiBold,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Text = localizeProperty
                };

                var text = new TextBlock
                {
                    Margin = new Thickness(4, 4, 4, 4),
                    TextWrapping = TextWrapping.WrapWithOverflow,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Text = toolTip
                };

                var content = new StackPanel { IsHitTestVisible = false, MaxWidth = 350 };
                content.Children.Add(tool);
                content.Children.Add(text);

                labelCtrl.ToolTip = content;
            }

        }

        /// <summary>
        /// Marks the report modified, copies each edited property from the clone onto the real
        /// barcode, closes the window through ResDialogResult and then redraws the designer.
        /// </summary>
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            this.barCode.BarCodeType = this.tempBarCode.BarCodeType;
            this.barCode.Angle = this.tempBarCode.Angle;
            this.barCode.Code.Value = this.tempBarCode.Code.Value;
            this.barCode.AutoScale = this.tempBarCode.AutoScale;
            this.barCode.ForeColor = this.tempBarCode.ForeColor;
            this.barCode.BackColor = this.tempBarCode.BackColor;
            this.barCode.ShowLabelText = this.tempBarCode.ShowLabelText;
            this.barCode.ShowQuietZones = this.tempBarCode.ShowQuietZones;
            this.barCode.Font = this.tempBarCode.Font;
            this.ResDialogResult = true;
            this.designerControl.SimpleRedraw();
        }

        /// <summary>
        /// Closes without copying anything, so all edits made on the clone are dropped.
        /// </summary>
        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The grid edits tempBarCode.BarCodeType directly, so only the preview has to be redrawn
        /// here.
        /// </summary>
        private void propertyGridGlobalChangeValue(object sender, PropertyGridValueArgs e)
        {
            this.UpdateSample();
        }

        /// <summary>
        /// The font dialog opens with the clone's font. The font is applied and the preview redrawn
        /// only when the dialog returns OK.
        /// </summary>
        private void buttonFontClick(object sender, RoutedEventArgs e)
        {
            using (var fontDialog = new System.Windows.Forms.FontDialog())
            {
                fontDialog.Font = this.tempBarCode.Font;
                if (fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.tempBarCode.Font = fontDialog.Font;
                    this.UpdateSample();
                }
            }
        }

        private void checkBoxShowLabelTextChecked(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;
            // An indeterminate null check state counts as false.
            this.tempBarCode.ShowLabelText = this.checkBoxShowLabelText.IsChecked.GetValueOrDefault();
            this.UpdateSample();
        }

        private void checkBoxShowQuietZonesChecked(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;
            this.tempBarCode.ShowQuietZones = this.checkBoxShowQuietZones.IsChecked.GetValueOrDefault();
            this.UpdateSample();
        }

        private void ColorBoxBackColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;
            // The WPF color from the box is converted to a drawing color, which is what the
            // barcode properties hold.
            this.tempBarCode.BackColor = this.colorBoxBackColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }

        private void ColorBoxForeColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;
            this.tempBarCode.ForeColor = this.colorBoxForeColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }

        private void checkBoxAutoScaleChecked(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;
            this.tempBarCode.AutoScale = this.checkBoxAutoScale.IsChecked.GetValueOrDefault();
            this.UpdateSample();
        }

        /// <summary>
        /// Indexes 0 to 3 match the order of items added in Localize. Any other index, such as -1,
        /// leaves the angle unchanged, but the preview is still redrawn.
        /// </summary>
        private void comboBoxAngleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.LockInit) return;
            switch (this.comboBoxAngle.SelectedIndex)
            {
                case 0:
                    this.tempBarCode.Angle = StiAngle.Angle0;
                    break;
                case 1:
                    this.tempBarCode.Angle = StiAngle.Angle90;
                    break;
                case 2:
                    this.tempBarCode.Angle = StiAngle.Angle180;
                    break;
                case 3:
                    this.tempBarCode.Angle = StiAngle.Angle270;
                    break;
            }
            this.UpdateSample();
        }

        /// <summary>
        /// Typed code is committed on Enter or when focus leaves the box. In both cases the preview
        /// is redrawn only if the text actually differs from the clone's code.
        /// </summary>
        private void textBoxCodeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (this.tempBarCode.Code.Value != this.textBoxCode.Text)
                {
                    this.tempBarCode.Code.Value = this.textBoxCode.Text;
                    this.UpdateSample();
                }
            }
        }

        private void textBoxCodeLostFocus(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.tempBarCode.Code.Value != this.textBoxCode.Text)
            {
                this.tempBarCode.Code.Value = this.textBoxCode.Text;
                this.UpdateSample();
            }
        }

        /// <summary>
        /// The menu is refilled on every click and emptied when it closes, so each opening lists
        /// the items fresh. It opens just below the button, shifted 5 units up and left.
        /// </summary>
        private void ButtonType_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.buttonType.ContextMenu == null)
            {
                this.buttonType.ContextMenu = new StiContextMenu();
            }
            this.FillBarCodeItems((StiContextMenu)this.buttonType.ContextMenu);
            this.buttonType.ContextMenu.Closed += (sender2, e2) => {
                var cm = (StiContextMenu)sender2;
                cm.Items.Clear();
            };
            this.buttonType.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            this.buttonType.ContextMenu.PlacementTarget = this.buttonType;
            this.buttonType.ContextMenu.VerticalOffset = -5;
            this.buttonType.ContextMenu.HorizontalOffset = -5;
            this.buttonType.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// The box text is packed into expression form for the text editor, which calls
        /// OnExpressionClosed when it closes.
        /// </summary>
        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            var expression = StiExpressionPacker.PackExpression(this.textBoxCode.Text, this.barCode.Report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.barCode.Report, expression, StiCodeEditorMode.EditorExpression, null, this.OnExpressionClosed, null, null);
        }

        /// <summary>
        /// Only an OK result is applied. The unpacked expression replaces the box text and, if it
        /// differs from the clone's code, becomes the code and the preview is redrawn.
        /// </summary>
        private void OnExpressionClosed(object sender, EventArgs e)
        {
            var wnd = (StiCloudTextEditorWindow)sender;

            if (wnd.ResDialogResult)
            {
                this.textBoxCode.Text = StiExpressionPacker.UnPackExpression(wnd.TextValue, this.barCode.Report.Designer, false);
                if (this.tempBarCode.Code.Value != this.textBoxCode.Text)
                {
                    this.tempBarCode.Code.Value = this.textBoxCode.Text;
                    this.UpdateSample();
                }
            }
        }
        #endregion
    }
}
