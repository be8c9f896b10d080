/*
 * Edits a barcode component in place: every change from the window's controls is written straight
 * to the live barcode and redrawn through StiWpfDesignerUpdate, so the designer shows a live
 * preview. The constructor takes a clone first. When the window closes without ResDialogResult set
 * to true, the clone replaces the edited barcode at the same index in its page's component list,
 * which undoes all edits. While code fills the controls, the LockInit flag makes the change
 * handlers do nothing. The menu of barcode types is built only the first time it is opened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiBarCodeEditorWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Target of every preview redraw; its report is marked modified on OK.
        /// </summary>
        private StiWpfDesignerControl designerControl;
        /// <summary>
        /// The live component; each handler changes it directly rather than a copy.
        /// </summary>
        private Report.BarCodes.StiBarCode barCode;
        /// <summary>
        /// Snapshot taken before any edit and put back on the page when the window closes
        /// unconfirmed.
        /// </summary>
        private Report.BarCodes.StiBarCode tempBarCode;

        /// <summary>
        /// True while controls are set from code; every change handler returns at once so that
        /// filling the controls does not write values back or redraw.
        /// </summary>
        private bool LockInit = false;

        private bool resDialogResult = false;

        /// <summary>
        /// Setting this closes the window. The value is stored first, so This_Closed already sees
        /// it and keeps the edits when it is true.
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

        #region Methods
        public void Localize()
        {
            base.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiBarCode");
            this.buttonOK.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelCode.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Code").Replace(":", "");
            this.labelAngle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Angle").Replace(":", "");
            this.checkBoxAutoScale.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "AutoScale").Replace(":", "");
            this.labelForeColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ForeColor").Replace(":", "");
            this.labelBackColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "BackColor").Replace(":", "");
            this.checkBoxShowQuietZones.Content = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ShowQuietZones").Replace(":", "");

            // The list is rebuilt below, which drops the selection, so the current index is kept;
            // if nothing is selected yet, it is taken from the barcode's angle by dividing its
            // numeric value by 90, for example 180 gives index 2, the Angle180 entry. The item
            // order must match the switch in ComboBoxAngle_SelectionChanged.
            this.LockInit = true;
            int p = this.comboBoxAngle.SelectedIndex;
            if (p == -1)
                p = (int)this.barCode.Angle / 90;

            this.comboBoxAngle.Items.Clear();
            this.comboBoxAngle.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle0"));
            this.comboBoxAngle.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle90"));
            this.comboBoxAngle.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle180"));
            this.comboBoxAngle.Items.Add(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle270"));
            this.comboBoxAngle.SelectedIndex = p;
            this.LockInit = false;
        }

        private void DoScaling()
        {
            this.buttonExpression.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonExpression.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
        }

        private void CheckState()
        {
            // Only the SSCC18 type hides the code label and box; all other types show them.
            if (this.barCode.BarCodeType is Report.BarCodes.StiSSCC18BarCodeType)
            {
                this.labelCode.Visibility = this.textBoxCode.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.labelCode.Visibility =  this.textBoxCode.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void RefreshButtonBarCodeType()
        {
            // The icon is looked up by the class name of the current type service.
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(
                Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.BarCode.GetByName(this.barCode.BarCodeType.GetType().Name, StiImageSize.Small),
                this.buttonTypeImage, StiScaleImageMode.Default, false);

            this.buttonTypeLabel.Text = this.barCode.BarCodeType.ServiceName;
        }

        private void FillBarCodeItems(ItemCollection itemCollection)
        {
            var items = Stimulsoft.Report.Maps.StiToolboxHelper.GetBarCodesToolboxItems();
            // Each toolbox group becomes a parent menu item; only groups whose Tag is a list of
            // barcode type services get child items.
            foreach (Toolbox.StiInfographicsToolboxInfo toolboxInfo in items)
            {
                var parentItem = new StiMenuItem()
                {
                    Header = toolboxInfo.LocName,
                    Icon = StiDesignerWpfImages.BarCode.GetByName(toolboxInfo.Icon, StiImageSize.Default).ToImage()
                };
                itemCollection.Add(parentItem);

                if (toolboxInfo.Tag is List<StiBarCodeTypeService> services)
                {
                    foreach (StiBarCodeTypeService service in services)
                    {
                        // The service is stored in Tag, where ButtonBarCodeType_Click reads it
                        // back to set the new type.
                        var item = new StiMenuItem()
                        {
                            Icon = StiDesignerWpfImages.BarCode.GetByName(service.GetType().Name, StiImageSize.Default).ToImage(),
                            Header = service.ServiceName,
                            Tag = service
                        };
                        item.Click += new RoutedEventHandler(this.ButtonBarCodeType_Click);
                        parentItem.Items.Add(item);
                    }
                }
            }
        }

        private void UpdateSample()
        {
            StiWpfDesignerUpdate.Update(this.designerControl, this.barCode);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Unsubscribing makes this run once. Controls were filled under LockInit, so this is
            // the first preview redraw.
            this.Loaded -= this.This_Loaded;

            this.UpdateSample();
            this.RefreshButtonBarCodeType();
            this.CheckState();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Cancel, Escape or closing the window all end here with a false result and roll back
            // the edits.
            if (!this.ResDialogResult)
            {
                var page = this.barCode.Page;
                // The clone goes back to the same index, so the component keeps its place in the
                // page order; if the barcode is no longer on the page, nothing is restored.
                int idx = page.Components.IndexOf(this.barCode);
                if (idx != -1)
                {
                    page.Components.RemoveAt(idx);
                    page.Components.Insert(idx, this.tempBarCode);
                }
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Closing here leaves ResDialogResult false, so This_Closed puts back the
                // snapshot.
                this.Close();
            }
        }

        private void ButtonBarCodeType_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as StiMenuItem;

            // This has to be checked before the type changes, since DefaultCodeValue is read from
            // the old type. A code still at the old default is replaced by the new type's default;
            // a code the user entered is kept.
            bool isDefaultCodeValue = this.barCode.Code.Value == this.barCode.BarCodeType.DefaultCodeValue;
            this.barCode.BarCodeType = item.Tag as Report.BarCodes.StiBarCodeTypeService;
            if (isDefaultCodeValue)
                this.barCode.Code.Value = this.barCode.BarCodeType.DefaultCodeValue;

            this.RefreshButtonBarCodeType();
            this.UpdateSample();
            this.CheckState();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Marks the report as changed, because the edits were already applied to the live
            // barcode.
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            this.barCode.BarCodeType = this.barCode.BarCodeType;
            this.barCode.Angle = this.barCode.Angle;
            this.barCode.Code.Value = this.barCode.Code.Value;
            this.barCode.AutoScale = this.barCode.AutoScale;
            this.barCode.ForeColor = this.barCode.ForeColor;
            this.barCode.BackColor = this.barCode.BackColor;
            this.barCode.ShowLabelText = this.barCode.ShowLabelText;
            this.barCode.ShowQuietZones = this.barCode.ShowQuietZones;
            this.barCode.Font = this.barCode.Font;
            // This closes the window; the designer is redrawn afterwards with the kept barcode.
            this.ResDialogResult = true;

            StiWpfDesignerUpdate.Update(this.designerControl, this.barCode);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Leaves ResDialogResult false, so This_Closed reverts the barcode.
            this.Close();
        }

        private void CheckBoxShowQuietZones_Checked(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;

            // A null IsChecked value counts as false.
            this.barCode.ShowQuietZones = this.checkBoxShowQuietZones.IsChecked.GetValueOrDefault();
            this.UpdateSample();
        }

        private void ColorBoxBackColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;

            // The WPF color is converted to the System.Drawing color the component stores.
            this.barCode.BackColor = this.colorBoxBackColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }

        private void ColorBoxForeColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;

            this.barCode.ForeColor = this.colorBoxForeColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }

        private void CheckBoxAutoScale_Checked(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;

            this.barCode.AutoScale = this.checkBoxAutoScale.IsChecked.GetValueOrDefault();
            this.UpdateSample();
        }

        private void ComboBoxAngle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.LockInit) return;

            // The cases follow the order in which Localize adds the items; an index of -1 matches
            // no case and keeps the angle, but the sample is still redrawn.
            switch (this.comboBoxAngle.SelectedIndex)
            {
                case 0:
                    this.barCode.Angle = Stimulsoft.Report.Components.StiAngle.Angle0;
                    break;

                case 1:
                    this.barCode.Angle = Stimulsoft.Report.Components.StiAngle.Angle90;
                    break;

                case 2:
                    this.barCode.Angle = Stimulsoft.Report.Components.StiAngle.Angle180;
                    break;

                case 3:
                    this.barCode.Angle = Stimulsoft.Report.Components.StiAngle.Angle270;
                    break;
            }

            this.UpdateSample();
        }

        private void TextBoxCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the typed code; the preview is redrawn only when the value actually
            // changed.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (this.barCode.Code.Value != this.textBoxCode.Text)
                {
                    this.barCode.Code.Value = this.textBoxCode.Text;
                    this.UpdateSample();
                }
            }
        }

        private void TextBoxCode_LostFocus(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Losing focus commits the text in the same way, so a code typed without Enter is
            // still applied.
            if (this.barCode.Code.Value != this.textBoxCode.Text)
            {
                this.barCode.Code.Value = this.textBoxCode.Text;
                this.UpdateSample();
            }
        }

        private void ButtonType_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means the menu is built only once, on first open, and Clear removes
            // any items it held before.
            this.buttonType.SubmenuOpened -= this.ButtonType_SubmenuOpened;
            this.buttonType.Items.Clear();
            this.FillBarCodeItems(this.buttonType.Items);
        }

        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            var form = new StiWpfTextEditorWindow(this.barCode.Report, this.textBoxCode.Text, StiCodeEditorMode.EditorExpression, true, null);
            if (this.barCode.Report != null && this.barCode.Report.Designer != null)
            {
                // The editor is owned by the designer's window when the barcode belongs to a
                // report with a designer.
                form.Owner = StiWindowHelper.FindWindow(this.barCode.Report.Designer.DesignerControl as StiWpfDesignerControl);
            }
            if (form.ShowDialog() == true)
            {
                // The edited expression is unpacked with the report's designer before it goes into
                // the box, then committed like typed text.
                this.textBoxCode.Text = StiExpressionPacker.UnPackExpression(form.TextValue, barCode.Report.Designer, false);
                if (this.barCode.Code.Value != this.textBoxCode.Text)
                {
                    this.barCode.Code.Value = this.textBoxCode.Text;
                    this.UpdateSample();
                }
            }
        }
        #endregion

        public StiBarCodeEditorWindow(StiWpfDesignerControl designerControl, Report.BarCodes.StiBarCode barCode)
        {
            this.InitializeComponent();
            // In the XAML designer there is no barcode, so setup stops here.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.barCode = barCode;
            // The clone is taken before any control can change the barcode, so it holds the
            // original state for rollback.
            this.tempBarCode = this.barCode.Clone() as Report.BarCodes.StiBarCode;

            // LockInit keeps the change handlers from writing these values back and redrawing
            // while the controls are filled.
            this.LockInit = true;
            this.textBoxCode.Text = this.barCode.Code.Value;
            this.checkBoxAutoScale.IsChecked = this.barCode.AutoScale;
            this.colorBoxForeColor.SelectedColor = this.barCode.ForeColor.ToWpfColor();
            this.colorBoxBackColor.SelectedColor = this.barCode.BackColor.ToWpfColor();
            this.checkBoxShowQuietZones.IsChecked = this.barCode.ShowQuietZones;
            this.LockInit = false;

            this.DoScaling();
            // Localize also fills the angle list and selects the entry matching the barcode's
            // angle.
            this.Localize();
        }
    }
}
