/*
 * A WPF tool window edits a report shape component live inside the designer. The editing handlers
 * write each change straight into the shape and call UpdateSample, which refreshes and redraws the
 * designer. The constructor clones the shape before filling the controls, locks the designer's
 * panels and marks the property grid as not the main one, and This_Closed undoes both. Unless OK
 * set ResDialogResult, This_Closed puts the clone back in the shape's place in its parent, which
 * discards the edits. After load, the property grid shows the shape's ShapeType, and value changes
 * in the grid also redraw.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Controls;
using ObtaFen.Designer;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using ObtaFen.Toolbars;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using WForms = System.Windows.Forms;

namespace ObtaFen.Components
{
    /// <summary>
    /// Interaction logic for StiShapeEditorWindow.xaml
    /// </summary>
    public sealed partial class StiShapeEditorWindow : StiWpfInplaceToolWindow
    {
        #region Fields

        /// <summary>
        /// Created in the constructor with the shape's current brush; its BrushChanged event copies
        /// the brush back into the shape.
        /// </summary>
        StiBrushControl brushControl;

        /// <summary>
        /// Panel state returned by designerControl.Lock in the constructor; This_Closed hands it
        /// back to Unlock so the designer restores its panels.
        /// </summary>
        private StiPanelsState windowState;

        private readonly StiDesignerControl designerControl;
        /// <summary>
        /// The live component being edited, so the designer shows every change before OK is
        /// pressed.
        /// </summary>
        private readonly StiShape shape;
        /// <summary>
        /// Snapshot of the shape taken before any control is filled; This_Closed puts it back when
        /// the window closes without OK.
        /// </summary>
        private readonly StiShape cloneShape;

        /// <summary>
        /// Drop-down content of buttonType; its items report clicks to ButtonType_Click.
        /// </summary>
        private readonly StiCloudShapeToolboxControl shapeControl;

        #endregion

        #region Properties

        /// <summary>
        /// Set to true only by ButtonOK_Click, just before closing; Cancel and Escape close with it
        /// still false, so This_Closed discards the edits.
        /// </summary>
        public bool ResDialogResult { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to LocalizeInternal, which the constructor also calls directly.
        /// </summary>
        public override void Localize()
        {
            LocalizeInternal();
        }

        private void LocalizeInternal()
        {
            Title = StiLocalization.Get("Components", "StiShape");
            // Button captions drop '&' and most labels drop ':', while the text, color and font
            // labels keep the localized string unchanged.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            labelSolid.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid").Replace(":", "");
            labelDash.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash").Replace(":", "");
            labelDashDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot").Replace(":", "");
            labelDashDotDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot").Replace(":", "");
            labelDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot").Replace(":", "");
            labelNone.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone").Replace(":", "");

            labelType.Text = StiLocalization.Get("PropertyMain", "Type").Replace(":", "");
            labelStyle.Text = StiLocalization.Get("PropertyMain", "Style").Replace(":", "");
            labelSize.Text = StiLocalization.Get("PropertyMain", "Size").Replace(":", "");
            labelBorderColor.Text = StiLocalization.Get("PropertyMain", "BorderColor").Replace(":", "");
            labelBrush.Text = StiLocalization.Get("PropertyMain", "Brush").Replace(":", "");
            labelText.Text = StiLocalization.Get("PropertyMain", "Text");
            labelForeColor.Text = StiLocalization.Get("PropertyMain", "ForeColor");
            labelBackColor.Text = StiLocalization.Get("PropertyMain", "BackColor");
            labelFont.Text = StiLocalization.Get("PropertyMain", "Font");
            buttonFont.Content = StiLocalization.Get("PropertyMain", "Font");
        }

        /// <summary>
        /// Every edit path reaches this through UpdateSample: Refresh and then SimpleRedraw make
        /// the designer surface show the shape's current values.
        /// </summary>
        public void RefreshElementView()
        {
            designerControl?.Refresh();
            designerControl.SimpleRedraw();
        }

        /// <summary>
        /// Loads the expression button image and one image for each of the six pen-style entries in
        /// the list.
        /// </summary>
        private void DoScaling()
        {
            buttonExpression.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());

            StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.Solid(), imageSolid);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.Dash(), imageDash);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.DashDot(), imageDashDot);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.DashDotDot(), imageDashDotDot);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.Dot(), imageDot);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.BorderStyle.None(), imageNone);
        }

        /// <summary>
        /// Returns null for components that are neither a shape nor a primitive.
        /// </summary>
        private Image GetImageShape(Stimulsoft.Report.Components.StiComponent element)
        {
            #region StiShape
            if (element is StiShape)
            {
                var shape = (element as StiShape);

                // The toolbox image is looked up by the shape type's class name; for an arrow type
                // the Direction value is appended, so an arrow with direction D looks up
                // "StiArrowShapeType" followed by D.
                var arrowComponent = shape.ShapeType as StiArrowShapeType;
                var serviceName = shape.ShapeType.GetType().Name;
                if (arrowComponent != null)
                    serviceName += arrowComponent.Direction;

                var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.GetByName(serviceName));
                image.VerticalAlignment = VerticalAlignment.Center;
                image.Margin = new Thickness(0, 0, 0, 0);
                image.IsHitTestVisible = true;
                image.ToolTip = shape.ShapeType.ServiceName;

                return image;
            }
            #endregion

            #region StiPrimitive
            if (element is Stimulsoft.Report.Components.StiPrimitive)
            {
                var image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.GetByName(element.GetType().Name));
                image.VerticalAlignment = VerticalAlignment.Center;
                image.Margin = new Thickness(0, 0, 0, 0);
                // Primitives get their tooltip from the designer's tooltip service rather than a
                // plain ServiceName string.
                designerControl.ToolTipService.SetCloudToolboxToolTip(image, element, image, false);
                return image;
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Always passes a StiShape to GetImageShape, so the image is never null here; the header
        /// shows that image followed by the type's ServiceName.
        /// </summary>
        private void RefreshButtonType()
        {
            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            var image = GetImageShape(shape);
            image.Margin = new Thickness(0, 0, 4, 0);
            var label = new TextBlock { Text = shape.ShapeType.ServiceName };
            stackPanel.Children.Add(image);
            stackPanel.Children.Add(label);

            buttonType.Header = stackPanel;
        }

        private void RefreshButtonBorderStyle()
        {
            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            // The image name and the localization key are both built from the enum name of
            // shape.Style, e.g. a Style of Dash gives the key "StiPenStyleDash".
            var image = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.GetByName(shape.Style.ToString()));
            image.Margin = new Thickness(0, 0, 4, 0);
            var label = new TextBlock { Text = StiLocalization.Get("PropertyEnum", $"StiPenStyle{shape.Style}") };
            stackPanel.Children.Add(image);
            stackPanel.Children.Add(label);

            buttonBorderStyle.Header = stackPanel;
        }

        private void UpdateSample()
        {
            RefreshElementView();
        }

        private void BrushChanged(object sender, RoutedEventArgs e)
        {
            shape.Brush = brushControl.Brush;
            UpdateSample();
        }

        #endregion

        #region Handlers
        /// <summary>
        /// The button's Tag holds a sample shape from the toolbox. Its ShapeType is cloned, so the
        /// edited shape does not share an instance with the sample. The property grid is then
        /// pointed at the new ShapeType so its settings can be edited there.
        /// </summary>
        private void ButtonType_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null)
            {
                var shape = button.Tag as StiShape;
                this.shape.ShapeType = shape.ShapeType.Clone() as StiShapeTypeService;
                designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.shape.ShapeType;
                UpdateSample();
                RefreshButtonType();
            }
            // Runs even when the sender is not a Button, so the drop-down always closes.
            buttonType.ClosePopup();
        }

        /// <summary>
        /// Removes itself, so it runs only on the first load. After a 30 ms delay it hooks the
        /// property grid's ValueChanged, which This_Closed unhooks, and shows the shape's type in
        /// the grid.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            Loaded -= This_Loaded;

            await Task.Delay(30);

            designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged += PropertyGrid_GlobalChangeValue;

            designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = this.shape.ShapeType;
        }

        /// <summary>
        /// Undoes the constructor's designer changes: the grid handler is removed, the grid becomes
        /// the main one again and the locked panels are released.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged -= PropertyGrid_GlobalChangeValue;
            designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            designerControl.Unlock(windowState);

            if (!ResDialogResult)
            {
                // Putting the clone in at the old index keeps the component order. A shape without
                // a parent is left as edited, but the designer is still redrawn.
                var container = this.shape.Parent;
                if (container != null)
                {
                    var index = container.Components.IndexOf(this.shape);
                    container.Components.RemoveAt(index);
                    container.Components.Insert(index, cloneShape);
                }

                designerControl.Refresh();
                designerControl.SimpleRedraw();
                StiVisualUpdater.Update(designerControl, false);
            }
        }

        /// <summary>
        /// Escape closes without setting ResDialogResult, so the edits are rolled back.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The report is marked modified only on OK, and ResDialogResult is set before Close so
            // This_Closed keeps the edits.
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            ResDialogResult = true;
            Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        private void PropertyGrid_GlobalChangeValue(object sender, PropertyGridValueArgs e)
        {
            UpdateSample();
        }

        private void ListBoxPenStyles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            // The list index is cast straight to StiPenStyle, so the list items must follow the
            // enum's order; an index that maps to Double becomes None.
            var penStyle = (StiPenStyle)listBoxPenStyles.SelectedIndex;
            if (penStyle == StiPenStyle.Double)
                penStyle = StiPenStyle.None;

            shape.Style = penStyle;

            RefreshButtonBorderStyle();
            UpdateSample();

            buttonBorderStyle.ClosePopup();
        }

        private void ColorBoxBorderColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            shape.BorderColor = colorBoxBorderColor.SelectedColor.ToNetColor();
            UpdateSample();
        }

        private void TextBoxText_TextChanged(object sender, TextChangedEventArgs e)
        {
            shape.Text = textBoxText.Text;
            UpdateSample();
        }

        private void ColorBoxForeColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            shape.ForeColor = colorBoxForeColor.SelectedColor.ToNetColor();
            UpdateSample();
        }

        private void ColorBoxBackgroundColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            shape.BackgroundColor = colorBoxBackColor.SelectedColor.ToNetColor();
            UpdateSample();
        }

        private void ButtonFont_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // A WinForms font dialog, seeded with the current font and disposed by the using
            // block; the font changes only when the dialog returns OK.
            using (var dialog = new WForms.FontDialog()
            {
                Font = shape.Font
            })
            {
                if (dialog.ShowDialog() == WForms.DialogResult.OK)
                {
                    shape.Font = dialog.Font;
                    UpdateSample();
                }
            }
        }

        private void TextBoxSize_ValueChanged(object sender, RoutedEventArgs e)
        {
            // The numeric box value is narrowed to float for the shape's Size.
            shape.Size = (float)textBoxSize.Value;
            UpdateSample();
        }

        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Opens the code text editor on the current text; the result arrives in
            // TextBoxText_WindowClosed.
            StiModalDialogLauncher.RunTextEditorWindow(
                designerControl, 
                designerControl.Report, 
                textBoxText.Text, 
                StiCodeEditorMode.EditorCode, 
                null, TextBoxText_WindowClosed);
        }

        private void TextBoxText_WindowClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            // The text box is updated only when the editor was accepted and its text actually
            // differs.
            if (window.ResDialogResult && textBoxText.Text != window.TextValue)
            {
                textBoxText.Text = window.TextValue;
                UpdateSample();
            }
        }
        #endregion

        public StiShapeEditorWindow(StiDesignerControl designerControl, StiShape shape)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops after InitializeComponent, so no shape or
            // designer is needed there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            this.shape = shape;
            // The clone is taken before the controls are filled, so it reflects the shape exactly
            // as it was passed in.
            cloneShape = (StiShape)shape.Clone();

            textBoxText.Text = this.shape.Text.Value;
            colorBoxBackColor.SelectedColor = this.shape.BackgroundColor.ToWpfColor();
            colorBoxForeColor.SelectedColor = this.shape.ForeColor.ToWpfColor();
            colorBoxBorderColor.SelectedColor = this.shape.BorderColor.ToWpfColor();
            textBoxSize.Value = this.shape.Size;
            listBoxPenStyles.SelectedIndex = (int)this.shape.Style;

            // Locks the designer panels with the Properties panel selected and marks the grid as
            // non-main; This_Closed reverses both.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            //brush control
            brushControl = new StiBrushControl { Brush = this.shape.Brush };
            brushControl.BrushChanged += BrushChanged;
            groupBoxSelectColor.Content = brushControl;

            DoScaling();
            LocalizeInternal();

            //shape control
            shapeControl = new StiCloudShapeToolboxControl(designerControl, shapeControl, ButtonType_Click, null);
            buttonType.DropDownContent = shapeControl;
            RefreshButtonType();
            RefreshButtonBorderStyle();
        }
    }
}
