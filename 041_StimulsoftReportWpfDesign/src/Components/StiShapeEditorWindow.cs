/*
 * Provides a dialog that edits a report shape's type, border style, border width, border color and
 * fill brush. The constructor clones the shape into a working copy, and every control handler
 * changes only that copy and then redraws a preview bitmap through UpdateSample. Pressing OK
 * copies the five edited properties back onto the original shape, marks the report as modified,
 * closes the window and refreshes the shape in the designer. Cancel and Escape close the window
 * without touching the original shape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.WpfDesign.Controls;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.WpfDesign.Toolbars;
using Image = System.Windows.Controls.Image;

namespace Stimulsoft.Report.WpfDesign.Components
{
    /// <summary>
    /// Interaction logic for StiShapeEditorWindow.xaml
    /// </summary>
    public sealed partial class StiShapeEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Created in the constructor rather than in markup, and placed inside groupBoxSelectColor;
        /// its BrushChanged event feeds the working copy.
        /// </summary>
        private Stimulsoft.Report.WpfDesign.Controls.StiWpfBrushControl brushControl;
        private StiWpfDesignerControl designerControl;
        /// <summary>
        /// The shape being edited; it is written only in buttonOKClick.
        /// </summary>
        private StiShape shape;
        /// <summary>
        /// Working clone of shape that all controls read and write, so discarded edits never reach
        /// the original.
        /// </summary>
        private StiShape tempShape;
        private StiShapeToolboxControl shapeControl;
        private bool resDialogResult;
        #endregion

        #region Properties
        /// <summary>
        /// True only after OK; Cancel and Escape close the window without setting it, so it keeps
        /// its default of false.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            set
            {
                // Setting the value also closes the window, so assigning it is how the OK path
                // ends the dialog.
                this.resDialogResult = value;
                this.Close();
            }
        }

        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiShape");
            // The localized button captions can contain '&' access-key markers, which are removed
            // before display.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type");
            this.labelStyle.Text = StiLocalization.Get("PropertyMain", "Style");
            this.labelSize.Text = StiLocalization.Get("PropertyMain", "Size");
            this.labelBorderColor.Text = StiLocalization.Get("PropertyMain", "BorderColor");
            this.labelBrush.Text = StiLocalization.Get("PropertyMain", "Brush");
        }

        /// <summary>
        /// Makes scaling of all buttons
        /// </summary>
        private void DoScaling()
        {
            this.itemPenSolid.Content = this.CreatePenContent(StiDesignerWpfImages.BorderStyle.Solid(), StiLocalization.Get("PropertyEnum", "StiPenStyleSolid"));
            this.itemPenDash.Content = this.CreatePenContent(StiDesignerWpfImages.BorderStyle.Dash(), StiLocalization.Get("PropertyEnum", "StiPenStyleDash"));
            this.itemPenDashDot.Content = this.CreatePenContent(StiDesignerWpfImages.BorderStyle.DashDot(), StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot"));
            this.itemPenDashDotDot.Content = this.CreatePenContent(StiDesignerWpfImages.BorderStyle.DashDotDot(), StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot"));
            this.itemPenDot.Content = this.CreatePenContent(StiDesignerWpfImages.BorderStyle.Dot(), StiLocalization.Get("PropertyEnum", "StiPenStyleDot"));
            this.itemPenNone.Content = this.CreatePenContent(StiDesignerWpfImages.BorderStyle.None(), StiLocalization.Get("PropertyEnum", "StiPenStyleNone"));
        }

        /// <summary>
        /// Builds a pen-style list item as an icon followed by a caption indented 4 units.
        /// </summary>
        private StackPanel CreatePenContent(StiScaleImage scaleImage, string text)
        {
            var textBlok = new TextBlock();
            textBlok.VerticalAlignment = VerticalAlignment.Center;
            textBlok.Margin = new Thickness(4, 0, 0, 0);
            textBlok.Text = text;

            // The panel ignores hit testing so mouse clicks reach the list item that hosts it.
            var stack = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };
            stack.Children.Add(scaleImage.ToImage());
            stack.Children.Add(textBlok);

            return stack;
        }

        /// <summary>
        /// Looks up the small toolbox icon by type name; arrow shapes append their direction, so
        /// each arrow direction gets its own icon. Any component that is neither a shape nor a
        /// primitive yields null.
        /// </summary>
        private Image GetImageShape(StiComponent element)
        {
            Image image = null;

            if (element is StiShape)
            {
                var shape = element as StiShape;
                var arrowShape = shape.ShapeType as StiArrowShapeType;

                string shapeName = shape.ShapeType.GetType().Name;
                if (arrowShape != null)
                    shapeName += arrowShape.Direction.ToString();

                image = StiControlsWpfImages.Toolbox.GetByName(shapeName, StiImageSize.Small).ToImage();
                image.VerticalAlignment = VerticalAlignment.Center;
                image.IsHitTestVisible = true;
                image.ToolTip = shape.ShapeType.ServiceName;
            }

            else if (element is StiPrimitive)
            {
                string elementName = element.GetType().Name;
                image = StiControlsWpfImages.Toolbox.GetByName(elementName, StiImageSize.Small).ToImage();
                image.VerticalAlignment = VerticalAlignment.Center;
                image.IsHitTestVisible = true;
                this.designerControl.ToolTipService.SetCloudToolboxToolTip(image, element, image, false);
            }
            return image;
        }

        /// <summary>
        /// Shows the current shape type's icon and service name in the type drop-down header; this
        /// must be rerun whenever tempShape.ShapeType changes.
        /// </summary>
        private void RefreshButtonType()
        {
            var sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;

            var image = GetImageShape(this.tempShape);
            image.Margin = new Thickness(0, 0, 4, 0);
            var labelName = new TextBlock { Text = this.tempShape.ShapeType.ServiceName };
            sp.Children.Add(image);
            sp.Children.Add(labelName);
            this.buttonType.Header = sp;
        }

        private void RefreshButtonBorderStyle()
        {
            var sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;

            // The icon and the localization key are both built from the enum's name, for example
            // Dash gives the key StiPenStyleDash.
            var image = StiDesignerWpfImages.BorderStyle.GetByName(this.tempShape.Style.ToString()).ToImage();
            image.Margin = new Thickness(0, 0, 4, 0);
            var labelName = new TextBlock { Text = StiLocalization.Get("PropertyEnum", $"StiPenStyle{this.tempShape.Style}") };
            sp.Children.Add(image);
            sp.Children.Add(labelName);
            this.buttonBorderStyle.Header = sp;
        }

        /// <summary>
        /// Draws the working shape at scale 1 onto a 200 by 190 bitmap. The drawing rectangle
        /// starts at (5, 5) and is 190 wide and 180 tall (190 - 10), leaving a 5-pixel margin. The
        /// bitmap is then converted for the WPF preview image.
        /// </summary>
        private void UpdateSample()
        {
            int height = 190;
            if (this.tempShape.ShapeType is StiComplexArrowShapeType)
            {
                height = 190;
            }
            RectangleF rect = new RectangleF(5, 5, 185 + 5, height - 10);
            using (Bitmap bitmap = new Bitmap(200, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                this.tempShape.ShapeType.Paint(g, this.tempShape, rect, 1);
                this.imageSample.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bitmap);
            }
        }

        /// <summary>
        /// Returns the localized property caption, falling back to the raw property name when no
        /// translation exists.
        /// </summary>
        private static string GetLocalizeProperty(string propertyName)
        {
            string localize = StiLocalization.Get("PropertyMain", propertyName, false);
            if (localize == null) localize = propertyName;
            return localize;
        }
        #endregion

        #region Handlers
        private void BrushChanged(object sender, RoutedEventArgs e)
        {
            this.tempShape.Brush = this.brushControl.Brush;
            this.UpdateSample();
        }

        /// <summary>
        /// Each toolbox button's Tag carries a sample StiShape. Its shape type is cloned so the
        /// working copy never shares an instance with the toolbox. The popup closes even when the
        /// sender is not a button.
        /// </summary>
        private void ButtonType_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null)
            {
                var obj = button.Tag as StiShape;
                this.tempShape.ShapeType = obj.ShapeType.Clone() as StiShapeTypeService;
                this.UpdateSample();
                this.RefreshButtonType();
            }
            this.buttonType.ClosePopup();
        }

        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Builds the tooltip lazily the first time it is about to open, then unsubscribes so the
        /// work happens once per label. The constructor sets an empty ToolTip so this event can
        /// fire at all.
        /// </summary>
        private void Labels_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            e.Handled = true;
            var label = (TextBlock)sender;
            label.ToolTipOpening -= this.Labels_ToolTipOpening;
            string name = typeof(StiShape).Name;
            string propName = (string)label.Tag;
            string toolTip = StiLocalizationExt.Get(name, propName, false);
            if (toolTip == null)
            {
                Type type = typeof(StiShape);
                // If StiShape has no description for the property, the lookup walks up the base
                // types until one does or it reaches object.
                do
                {
                    type = type.BaseType;
                    if (type == null || type == typeof(object)) break;

                    toolTip = StiLocalizationExt.Get(type.Name, propName, false);
                }
                while (toolTip == null);
            }

            string text = GetLocalizeProperty(propName);

            // Without a description the tooltip is just the caption; with one it becomes a bold
            // header over wrapped text limited to 350 units wide.
            if (toolTip == null)
            {
                label.ToolTip = text;
            }
            else
            {
                var textHeader = new TextBlock();
                textHeader.Margin = new Thickness(4);
                textHeader.FontWeight = FontWeights.SemiBold;
                textHeader.HorizontalAlignment = HorizontalAlignment.Left;
                textHeader.Text = text;

                var textDescription = new TextBlock();
                textDescription.Margin = new Thickness(4);
                textDescription.TextWrapping = TextWrapping.WrapWithOverflow;
                textDescription.HorizontalAlignment = HorizontalAlignment.Left;
                textDescription.Text = toolTip;

                var stack = new StackPanel();
                stack.IsHitTestVisible = false;
                stack.MaxWidth = 350;
                stack.Children.Add(textHeader);
                stack.Children.Add(textDescription);

                label.ToolTip = stack;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Copies the edited values back onto the original shape. The type object itself is
        /// assigned, not cloned, so the original takes over the instance the working copy held.
        /// </summary>
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (designerControl.Report != null)
            {
                designerControl.Report.IsModified = true;
            }
            this.shape.BorderColor = this.tempShape.BorderColor;
            this.shape.Size = this.tempShape.Size;
            this.shape.Style = this.tempShape.Style;
            this.shape.Brush = this.tempShape.Brush;
            this.shape.ShapeType = this.tempShape.ShapeType;

            // This closes the window before the designer refresh on the next line runs.
            this.ResDialogResult = true;
            StiWpfUpdater.SimpleUpdate(designerControl, this.shape);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void ListBoxPenStylesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // The list position is cast straight to the enum, so the order of items in the list
            // must match StiPenStyle's value order.
            var style = (Stimulsoft.Base.Drawing.StiPenStyle)this.listBoxPenStyles.SelectedIndex;

            // A Double selection is stored as None.
            if (style == StiPenStyle.Double) style = StiPenStyle.None;

            this.tempShape.Style = style;
            this.RefreshButtonBorderStyle();
            this.UpdateSample();
            this.buttonBorderStyle.ClosePopup();
        }

        private void ColorBoxBorderColorSelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            this.tempShape.BorderColor = this.colorBoxBorderColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }

        /// <summary>
        /// Enter applies the typed width. Text that fails to parse leaves sizeValue at 0, which is
        /// then applied like any other number. The preview is redrawn only when the value actually
        /// changes.
        /// </summary>
        private void TextBoxSizeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                float sizeValue;
                float.TryParse(this.textBoxSize.Text, out sizeValue);
                if (this.tempShape.Size != sizeValue)
                {
                    this.tempShape.Size = sizeValue;
                    this.UpdateSample();
                }
            }
        }

        /// <summary>
        /// Applies the same width parsing as the Enter key when the text box loses focus, so a
        /// typed value is kept even without pressing Enter.
        /// </summary>
        private void textBoxSizeLostFocus(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            float sizeValue;
            float.TryParse(this.textBoxSize.Text, out sizeValue);
            if (this.tempShape.Size != sizeValue)
            {
                this.tempShape.Size = sizeValue;
                this.UpdateSample();
            }
        }
        #endregion

        #region Constructors
        public StiShapeEditorWindow(StiWpfDesignerControl designerControl, StiShape shape) : base()
        {
            InitializeComponent();

            // In the XAML designer only the markup is loaded; none of the fields below are set
            // there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.shape = shape;
            // Every edit after this point goes to the clone until OK is pressed.
            this.tempShape = (StiShape)this.shape.Clone();

            this.colorBoxBorderColor.SelectedColor = this.tempShape.BorderColor.ToWpfColor();
            this.textBoxSize.Text = this.tempShape.Size.ToString();
            // Assigning the index can raise SelectionChanged, which writes the style back to the
            // working copy and refreshes the border-style header.
            this.listBoxPenStyles.SelectedIndex = (int)this.tempShape.Style;
            this.brushControl = new StiWpfBrushControl
            {
                Brush = this.tempShape.Brush
            };
            this.brushControl.BrushChanged += BrushChanged;

            this.groupBoxSelectColor.Children.Add(brushControl);

            // The tags hold the property names that Labels_ToolTipOpening uses to look up
            // localized descriptions.
            this.labelSize.Tag = "Size";
            this.labelBorderColor.Tag = "BorderColor";
            this.labelStyle.Tag = "Style";

            this.labelSize.ToolTip = string.Empty;
            this.labelBorderColor.ToolTip = string.Empty;
            this.labelStyle.ToolTip = string.Empty;

            this.labelSize.ToolTipOpening += Labels_ToolTipOpening;
            this.labelBorderColor.ToolTipOpening += Labels_ToolTipOpening;
            this.labelStyle.ToolTipOpening += Labels_ToolTipOpening;

            this.Localize();

            // The toolbox reports clicks through ButtonType_Click and becomes the type drop-down's
            // content.
            shapeControl = new StiShapeToolboxControl(designerControl, shapeControl, this.ButtonType_Click, null, false, false);
            this.buttonType.DropDownContent = shapeControl;
            
            // Pen-style item contents and both drop-down headers are built only after Localize, so
            // they use the localized texts.
            DoScaling();
            RefreshButtonType();

            RefreshButtonBorderStyle();
        }
        #endregion
    }
}
