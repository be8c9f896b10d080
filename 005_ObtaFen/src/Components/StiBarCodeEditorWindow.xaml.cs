/*
 * Edits a report bar code component in place while showing a live preview of it. The constructor
 * clones the bar code, fills the controls under LockInit, locks the designer's panels and takes
 * over its property grid. Each control handler writes straight to the live bar code and redraws it
 * through UpdateSample. Picking an entry from the type menu, which is built on first open, swaps
 * BarCodeType and points the property grid at the new type. On close the designer is unlocked, and
 * unless OK set ResDialogResult, the clone is put back into the page in place of the edited
 * component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Editors;
using ObtaFen.Visuals;
using ObtaFen.PropertyGrid;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Components
{
	/// <summary>
	/// Interaction logic for StiBarCodeEditorWindow.xaml
	/// </summary>
	public sealed partial class StiBarCodeEditorWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// Panel state returned by designerControl.Lock in the constructor and handed back to
		/// Unlock in This_Closed to restore the designer.
		/// </summary>
		private StiPanelsState windowState;

        private StiDesignerControl designerControl;
        private StiBarCode barCode;
        /// <summary>
        /// Clone taken before any edit. If the window is dismissed, it replaces barCode at the same
        /// index in the page's component list, which undoes every change made here.
        /// </summary>
        private StiBarCode tempBarCode;

        /// <summary>
        /// Set while controls are filled from code, so their change handlers return early and don't
        /// write back into the bar code or redraw it.
        /// </summary>
        private bool LockInit;
        private bool resDialogResult;
        #endregion

        #region Properties
        public bool ResDialogResult
		{
			get
			{
				return this.resDialogResult;
			}
			set
			{
				// The field is assigned before Close, so This_Closed, which runs from Close,
				// already sees the new value when it decides whether to roll back.
				this.resDialogResult = value;
				this.Close();
			}
		}
		#endregion

		#region Methods
		public void Localize()
		{
            this.Title = StiLocalization.Get("Components", "StiBarCode");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type");
			this.labelCode.Text = StiLocalization.Get("PropertyMain", "Code").Replace(":", "");
			this.labelAngle.Text = StiLocalization.Get("PropertyMain", "Angle").Replace(":", "");
			this.checkBoxAutoScale.Content = StiLocalization.Get("PropertyMain", "AutoScale").Replace(":", "");
            this.labelForeColor.Text = StiLocalization.Get("PropertyMain", "ForeColor").Replace(":", "");
            this.labelBackColor.Text = StiLocalization.Get("PropertyMain", "BackColor").Replace(":", "");

            this.checkBoxShowQuietZones.Content = StiLocalization.Get("PropertyMain", "ShowQuietZones").Replace(":", "");

            this.LockInit = true;
            // Keeps the current angle selection when the items are rebuilt. On the first call the
            // index is -1 and is taken from the bar code as the angle's int value divided by 90;
            // for example, a value of 270 gives 3, the fourth item added below.
            int selectedIndex = this.comboBoxAngle.SelectedIndex;
            if (selectedIndex == -1)
            {
                selectedIndex = (int)this.barCode.Angle / 90;
            }
            // Clearing and reselecting would raise SelectionChanged, and LockInit stops that from
            // overwriting the bar code's angle.
            this.comboBoxAngle.Items.Clear();
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle0"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle90"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle180"));
            this.comboBoxAngle.Items.Add(StiLocalization.Get("PropertyEnum", "StiAngleAngle270"));
            this.comboBoxAngle.SelectedIndex = selectedIndex;
            this.LockInit = false;
		}

        private void DoScaling()
        {
            this.buttonExpression.Content = StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonExpression.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
        }

        private void CheckState()
        {
            // The flag is true for the SSCC18 type, and in that case the code label and text box
            // are collapsed; every other type shows them.
            bool visible = this.barCode.BarCodeType is StiSSCC18BarCodeType;

            this.labelCode.Visibility = this.textBoxCode.Visibility =
                visible ? Visibility.Collapsed : Visibility.Visible;
        }

        private void RefreshButtonBarCodeType()
        {
            // Finds the small icon by the type's class name and shows the type's service name
            // beside it.
            StiDesignerWpfImages.BarCode
                .GetByName(this.barCode.BarCodeType.GetType().Name, StiImageSize.Small)
                .InitImage(this.buttonTypeImage);

            this.buttonTypeLabel.Text = this.barCode.BarCodeType.ServiceName;
        }
        
        /// <summary>
        /// Builds a two-level menu with one entry per toolbox group and, under it, one clickable
        /// entry per bar code type from the group's Tag list. A group whose Tag is not such a list
        /// gets no children. Each type instance is stored in Tag for ButtonBarCodeType_Click.
        /// </summary>
        private void FillBarCodeItems(ItemCollection itemCollection)
        {
            var toolboxInfoes = StiToolboxHelper.GetBarCodesToolboxItems();
            foreach (var toolboxInfo in toolboxInfoes)
            {
                var typeItem = new StiMenuItem
                {
                    Header = toolboxInfo.LocName,
                    Icon = StiDesignerWpfImages.BarCode.GetByName(toolboxInfo.Icon).ToImage()
                };
                itemCollection.Add(typeItem);

                if (toolboxInfo.Tag is List<StiBarCodeTypeService> list)
                {
                    foreach (var barCodeType in list)
                    {
                        var codeItem = new StiMenuItem
                        {
                            Icon = StiDesignerWpfImages.BarCode.GetByName(barCodeType.GetType().Name).ToImage(),
                            Header = barCodeType.ServiceName,
                            Tag = barCodeType
                        };
                        codeItem.Click += ButtonBarCodeType_Click;
                        typeItem.Items.Add(codeItem);
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the preview of the live bar code in the designer; every edit path ends here.
        /// </summary>
        private void UpdateSample()
		{
            StiVisualUpdater.SimpleUpdate(this.designerControl, this.barCode);
		}
		#endregion

		#region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The handler detaches itself, so this setup runs only once even if Loaded is raised
            // again.
            this.Loaded -= This_Loaded;

            this.UpdateSample();
            this.RefreshButtonBarCodeType();
            this.CheckState();

            // Edits made to the type's own properties in the shared grid now refresh the preview
            // too.
            this.designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged += PropertyGridGlobal_ChangeValue;
            this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.barCode.BarCodeType;
        }

		private void This_Closed(object sender, EventArgs e)
		{
			// Detaching the handler and restoring IsMainPropertyGrid undo what Loaded and the
			// constructor set up.
			this.designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged -= PropertyGridGlobal_ChangeValue;

			this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;

			this.designerControl.Unlock(this.windowState);

			// Cancel, Escape or closing the window leave ResDialogResult false. The edited
			// component is then swapped for the clone at the same position. If it is no longer in
			// its page's list, nothing is restored.
			if (!this.ResDialogResult)
			{
				StiPage page = this.barCode.Page;
				int index = page.Components.IndexOf(this.barCode);
				if (index != -1)
				{
					page.Components.RemoveAt(index);
					page.Components.Insert(index, this.tempBarCode);
				}
			}
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonBarCodeType_Click(object sender, RoutedEventArgs e)
        {
            var codeItem = sender as StiMenuItem;
            // This is checked against the old type's default before switching. A code the user
            // never changed then follows the new type's default, while a custom code is kept.
            var isDefaultCode = this.barCode.Code.Value == this.barCode.BarCodeType.DefaultCodeValue;
            this.barCode.BarCodeType = codeItem.Tag as StiBarCodeTypeService;
            // The grid now edits the new type instance instead of the replaced one.
            this.designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.barCode.BarCodeType;
            if (isDefaultCode)
            {
                this.barCode.Code.Value = this.barCode.BarCodeType.DefaultCodeValue;
            }
            this.RefreshButtonBarCodeType();
            this.UpdateSample();
            this.CheckState();
        }
        
		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
            e.Handled = true;
            if (this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            // Each property is read and written back unchanged, which passes every value through
            // its setter once more before the window closes.
            this.barCode.BarCodeType = this.barCode.BarCodeType;
            this.barCode.Angle = this.barCode.Angle;
            this.barCode.Code.Value = this.barCode.Code.Value;
            this.barCode.AutoScale = this.barCode.AutoScale;
            this.barCode.ForeColor = this.barCode.ForeColor;
            this.barCode.BackColor = this.barCode.BackColor;
            this.barCode.ShowLabelText = this.barCode.ShowLabelText;
            this.barCode.ShowQuietZones = this.barCode.ShowQuietZones;
            this.barCode.Font = this.barCode.Font;
            // Setting this closes the window, and This_Closed keeps the edits because the value is
            // true. The redraw runs after Close returns.
            this.ResDialogResult = true;
            this.designerControl.SimpleRedraw();
        }

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Raised for edits in the property grid, which shows the bar code type's properties while
		/// this window is open.
		/// </summary>
		private void PropertyGridGlobal_ChangeValue(object sender, PropertyGridValueArgs e)
		{
			this.UpdateSample();
		}

        private void CheckBoxShowQuietZones_Checked(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;
            // IsChecked is nullable, and comparing with true maps an indeterminate null to false.
            this.barCode.ShowQuietZones = this.checkBoxShowQuietZones.IsChecked == true;
            this.UpdateSample();
        }

        private void ColorBoxBackColor_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            if (this.LockInit) return;
            // The WPF color from the picker is converted to the color type the bar code stores.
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
            this.barCode.AutoScale = this.checkBoxAutoScale.IsChecked == true;
            this.UpdateSample();
        }

        private void ComboBoxAngle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.LockInit) return;
            // The index follows the order of items added in Localize. Any other index, such as -1
            // with no selection, matches no case, and the preview is still redrawn.
            switch (this.comboBoxAngle.SelectedIndex)
            {
                case 0:
                    this.barCode.Angle = StiAngle.Angle0;
                    break;

                case 1:
                    this.barCode.Angle = StiAngle.Angle90;
                    break;

                case 2:
                    this.barCode.Angle = StiAngle.Angle180;
                    break;

                case 3:
                    this.barCode.Angle = StiAngle.Angle270;
                    break;
            }
            this.UpdateSample();
        }

        private void TextBoxCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the typed code at once. Otherwise the code is taken only on LostFocus
            // or from the expression editor. The comparison skips a redraw when the text is
            // unchanged.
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
            if (this.barCode.Code.Value != this.textBoxCode.Text)
            {
                this.barCode.Code.Value = this.textBoxCode.Text;
                this.UpdateSample();
            }
        }

        private void ButtonType_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // The menu is filled on first open only; after unsubscribing, later openings reuse the
            // items. Clear drops whatever the menu held before.
            this.buttonType.SubmenuOpened -= ButtonType_SubmenuOpened;
            this.buttonType.Items.Clear();

            FillBarCodeItems(this.buttonType.Items);
        }

        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            // The text is packed with the report's designer before editing and unpacked the same
            // way in WindowExpression_Closed, which receives the editor's result.
            var str = StiExpressionPacker.PackExpression(this.textBoxCode.Text, this.barCode.Report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(designerControl, barCode.Report, str,
                StiCodeEditorMode.EditorExpression, null, WindowExpression_Closed, null, Visibility.Collapsed);
        }

        private void WindowExpression_Closed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            // Only an accepted editor result is used. The unpacked text goes to the box and then
            // into Code, but only if it differs.
            if (window.ResDialogResult)
            {
                this.textBoxCode.Text = StiExpressionPacker.UnPackExpression(window.TextValue, this.barCode.Report.Designer, false);
                if (this.barCode.Code.Value != this.textBoxCode.Text)
                {
                    this.barCode.Code.Value = this.textBoxCode.Text;
                    this.UpdateSample();
                }
            }
        }
        #endregion

        #region Constructors
        public StiBarCodeEditorWindow(StiDesignerControl designerControl, StiBarCode barCode)
        {
            InitializeComponent();

            // In the XAML designer the constructor stops here, leaving the bar code and designer
            // fields null.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            this.barCode = barCode;
            // The clone is made before any control can change the bar code, so it holds the state
            // to restore on cancel.
            this.tempBarCode = (StiBarCode)this.barCode.Clone();

            // LockInit keeps these initial assignments from firing handlers that would write the
            // same values back and redraw.
            this.LockInit = true;
            this.textBoxCode.Text = this.barCode.Code.Value;
            this.checkBoxAutoScale.IsChecked = this.barCode.AutoScale;
            this.colorBoxForeColor.SelectedColor = this.barCode.ForeColor.ToWpfColor();
            this.colorBoxBackColor.SelectedColor = this.barCode.BackColor.ToWpfColor();
            this.checkBoxShowQuietZones.IsChecked = this.barCode.ShowQuietZones;
            this.LockInit = false;

            // Locks the designer with the Properties panel options and keeps the returned state
            // for Unlock in This_Closed. The grid is marked non-main while this window drives it.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            this.DoScaling();
            // Localize runs after barCode is assigned, because it reads barCode.Angle when the
            // angle combo box has no selection yet.
            this.Localize();
        }
        #endregion
    }
}
