/*
 * Edits a report shape through a window that works on a clone of it: each control writes its
 * change into the clone and redraws a preview bitmap, and only OK copies the clone's values back
 * onto the original shape and marks the report modified. While the window is open, the designer's
 * properties panel is locked and shows the clone's shape type, so edits made there also reach the
 * clone. The constructor locks the panel, the Loaded handler subscribes to property grid changes,
 * and the Closed handler undoes both on every way out, whether OK, Cancel or Escape.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using ObtaFen.Controls;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using ObtaFen.Toolbars;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Image = System.Windows.Controls.Image;


namespace ObtaFen.Components
{
    public sealed partial class StiCloudShapeEditorWindow : StiWindow 
    {
        #region Fields
        private StiCloudBrushControl brushControl;
        /// <summary>
        /// Panel state returned by the designer's Lock call in the constructor, kept so the Closed
        /// handler can pass it back to Unlock.
        /// </summary>
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;
        /// <summary>
        /// The shape being edited; nothing is written to it until OK is clicked.
        /// </summary>
        private StiShape shape;
        /// <summary>
        /// Working copy that every control edits and the preview draws; if the window closes
        /// without OK it is simply dropped.
        /// </summary>
        private StiShape tempShape;
        private StiCloudShapeToolboxControl shapeControl;
        private bool resDialogResult;
        #endregion

        #region Properties
        /// <summary>
        /// Setting this also closes the window, so assigning it must be the last step of a confirm
        /// path; Cancel and Escape close without setting it, leaving it false.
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
        /// <summary>
        /// In design mode the constructor returns right after InitializeComponent, leaving every
        /// field unset.
        /// </summary>
        public StiCloudShapeEditorWindow(StiDesignerControl designerControl, StiShape shape)
        {
            this.InitializeComponent();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.designerControl = designerControl;
            this.shape = shape;
            this.tempShape = (StiShape)this.shape.Clone();

            this.textBoxText.Text = this.tempShape.Text.Value;
            this.colorBoxBackgroundColor.SelectedColor = this.tempShape.BackgroundColor.ToWpfColor();
            this.colorBoxForeColor.SelectedColor = this.tempShape.ForeColor.ToWpfColor();
            this.colorBoxBorderColor.SelectedColor = this.tempShape.BorderColor.ToWpfColor();
            this.textBoxSize.Text = this.tempShape.Size.ToString();
            // List positions follow the StiPenStyle values, except that None is shown at position
            // 5; the selection handler maps back by turning a cast result of Double into None.
            this.listBoxPenStyles.SelectedIndex = this.tempShape.Style == StiPenStyle.None ? 5 : (int)this.tempShape.Style;

            // Locks the designer panels while the window is open; IsMainPropertyGrid is cleared so
            // the grid can show this window's object, and both are undone in the Closed handler.
            windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;
            
            brushControl = new StiCloudBrushControl();
            brushControl.Brush = tempShape.Brush;
            // Brush edits reach the clone only through this handler, which then redraws the
            // preview.
            brushControl.BrushChanged += new RoutedEventHandler(this.BrushChanged);
            this.groupBoxSelectColor.Children.Add(brushControl);

            // Tags hold the property names that the tooltip handler uses as localization keys.
            this.labelSize.Tag = "Size";
            this.labelBorderColor.Tag = "BorderColor";
            this.labelStyle.Tag = "Style";

            // An empty tooltip is set so WPF raises ToolTipOpening, where the real tooltip is
            // built on first use.
            this.labelSize.ToolTip = string.Empty;
            this.labelBorderColor.ToolTip = string.Empty;
            this.labelStyle.ToolTip = string.Empty;
            this.labelSize.ToolTipOpening += Labels_ToolTipOpening;
            this.labelBorderColor.ToolTipOpening += Labels_ToolTipOpening;
            this.labelStyle.ToolTipOpening += Labels_ToolTipOpening;

            this.DoScale();
            this.Localize();
            
            // Picks in the shape drop-down are routed to ButtonType_Click, which changes the
            // clone's shape type.
            shapeControl = new StiCloudShapeToolboxControl(designerControl, shapeControl, new RoutedEventHandler(this.ButtonType_Click), null);
            this.buttonType.DropDownContent = shapeControl;

            RefreshButtonType();
            RefreshButtonBorderStyle();
        }

        /// <summary>
        /// Localized captions have their "&amp;" accelerator marks or trailing ":" removed before
        /// they are shown.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiShape");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelSolid.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid").Replace(":", "");
            this.labelDash.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash").Replace(":", "");
            this.labelDashDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot").Replace(":", "");
            this.labelDashDotDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot").Replace(":", "");
            this.labelDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot").Replace(":", "");
            this.labelNone.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone").Replace(":", "");

            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type").Replace(":", "");
            this.labelStyle.Text = StiLocalization.Get("PropertyMain", "Style").Replace(":", "");
            this.labelSize.Text = StiLocalization.Get("PropertyMain", "Size").Replace(":", "");
            this.labelBorderColor.Text = StiLocalization.Get("PropertyMain", "BorderColor").Replace(":", "");
            this.labelBrush.Text = StiLocalization.Get("PropertyMain", "Brush").Replace(":", "");
            this.labelText.Text = StiLocalization.Get("PropertyMain", "Text");
            this.labelForeColor.Text = StiLocalization.Get("PropertyMain", "ForeColor");
            this.labelFont.Text = StiLocalization.Get("PropertyMain", "Font");
            this.buttonFont.Content = StiLocalization.Get("PropertyMain", "Font");
        }

        /// <summary>
        /// Loads the color box icons and the pen style images shown in the style list.
        /// </summary>
        private void DoScale()
        {
            this.colorBoxBorderColor.Icon = StiDesignerWpfImages.Editor.Brush().ToDesignerImage();
            this.colorBoxBackgroundColor.Icon = StiDesignerWpfImages.Editor.Fill().ToDesignerImage();
            this.colorBoxForeColor.Icon = StiDesignerWpfImages.Editor.BrushFont().ToDesignerImage();

            StiDesignerWpfImages.InitImage(this.imageSolid, StiDesignerWpfImages.BorderStyle.Solid(), false);
            StiDesignerWpfImages.InitImage(this.imageDash, StiDesignerWpfImages.BorderStyle.Dash(), false);
            StiDesignerWpfImages.InitImage(this.imageDashDot, StiDesignerWpfImages.BorderStyle.DashDot(), false);
            StiDesignerWpfImages.InitImage(this.imageDashDotDot, StiDesignerWpfImages.BorderStyle.DashDotDot(), false);
            StiDesignerWpfImages.InitImage(this.imageDot, StiDesignerWpfImages.BorderStyle.Dot(), false);
            StiDesignerWpfImages.InitImage(this.imageNone, StiDesignerWpfImages.BorderStyle.None(), false);

        }

        /// <summary>
        /// Picks a 16-pixel toolbox image by type name; only StiShape and StiPrimitive get one, and
        /// any other component returns null.
        /// </summary>
        private Image GetImageShape(StiComponent element)
        {
            if (element is StiShape)
            {
                var shape = element as StiShape;
                StiArrowShapeType arrowShape = shape.ShapeType as StiArrowShapeType;
                string name = shape.ShapeType.GetType().Name;
                // Arrow shapes pointing any way except Up get their direction appended to the
                // name, so an arrow pointing Down looks up its type name followed by "Down".
                if (arrowShape != null && arrowShape.Direction != StiShapeDirection.Up) name += arrowShape.Direction.ToString();
                var image = StiDesignerWpfImages.Toolbox16.GetByName(name).ToDesignerImage();
                image.VerticalAlignment = VerticalAlignment.Center;
                image.Margin = new Thickness(0, 0, 0, 0);
                image.IsHitTestVisible = true;
                image.ToolTip = shape.ShapeType.ServiceName;
                return image;
            }
            else if (element is StiPrimitive)
            {
                var image = StiDesignerWpfImages.Toolbox16.GetByName(element.GetType().Name).ToDesignerImage();
                image.VerticalAlignment = VerticalAlignment.Center;
                image.Margin = new Thickness(0, 0, 0, 0);
                designerControl.ToolTipService.SetCloudToolboxToolTip(image, element, image);
                return image;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the type drop-down header from the clone's current shape type: its image
        /// followed by its service name.
        /// </summary>
        private void RefreshButtonType()
        {
            StackPanel st = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            var img = this.GetImageShape(this.tempShape);
            img.Margin = new Thickness(0, 0, 4, 0);
            st.Children.Add(img);

            TextBlock textBlock = new TextBlock { Text = this.tempShape.ShapeType.ServiceName };
            st.Children.Add(textBlock);
            this.buttonType.Header = st;
        }

        /// <summary>
        /// Rebuilds the border style header from the clone's pen style; for Dash the image is found
        /// by the name "Dash" and the caption by the key "StiPenStyleDash".
        /// </summary>
        private void RefreshButtonBorderStyle()
        {
            StackPanel st = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            Image img = StiDesignerWpfImages.BorderStyle.GetByName(tempShape.Style.ToString()).ToDesignerImage();
            img.Margin = new Thickness(0, 0, 4, 0);
            st.Children.Add(img);
            TextBlock textBlock = new TextBlock { Text = StiLocalization.Get("PropertyEnum", string.Format("StiPenStyle{0}", tempShape.Style)) };
            st.Children.Add(textBlock);
            this.buttonBorderStyle.Header = st;
        }

        /// <summary>
        /// Renders the clone to a GDI+ bitmap and shows it in the preview image; every edit handler
        /// calls this after changing the clone.
        /// </summary>
        private void UpdateSample()
        {
            // The bitmap grows with the scale factor while the displayed image stays 180 units: at
            // factor 1.5 it is 270 by 270 pixels, and the drawing rectangle is 5,5,260,260,
            // leaving a 5-pixel margin.
            int imageWidth = (int)(180 * StiScale.Factor);
            int imageHeight = (int)(180 * StiScale.Factor);

            var rect = new RectangleD(5, 5, imageWidth - 10, imageHeight - 10);

            using (Bitmap image = new Bitmap(imageWidth, imageHeight))
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // The shape outline and fill are painted first, and the text is drawn on top by
                // the GDI shape painter with the same rectangle.
                tempShape.ShapeType.Paint(graphics, tempShape, rect.ToRectangleF(), (float)StiScale.Factor);

                var painter = (StiShapeGdiPainter)StiPainter.GetPainter(typeof(StiShape), StiGuiMode.Gdi);
                painter.DrawText(graphics, tempShape, rect);

                this.imageSample.Width = 180;
                this.imageSample.Height = 180;

                imageSample.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(image);
            }
        }
        #endregion

        #region Handlers
        private void BrushChanged(object sender, RoutedEventArgs e)
        {
            tempShape.Brush = brushControl.Brush;
            UpdateSample();
        }

        /// <summary>
        /// The clicked toolbox button carries a sample shape in its Tag; its shape type is cloned
        /// so the clone does not share an instance with the toolbox sample.
        /// </summary>
        private void ButtonType_Click(object sender, RoutedEventArgs e)
        {
            var b = sender as Button;
            if (b != null)
            {
                var shape = b.Tag as StiShape;
                this.tempShape.ShapeType = shape.ShapeType.Clone() as StiShapeTypeService;

                UpdateSample();
                RefreshButtonType();
            }
            // The drop-down is closed even when the sender is not a button.
            this.buttonType.ClosePopup();
        }

        /// <summary>
        /// Runs once, because it unsubscribes itself first, then waits 30 ms before subscribing to
        /// grid value changes and showing the clone's shape type in the grid.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= This_Loaded;

            await Task.Delay(30);
            designerControl.PropertiesPanelService.propertyGridShell.ValueChanged += PropertyGrid_GlobalChangeValue;
            // The grid edits the clone's shape type object directly, so later type picks replace
            // the object it shows.
            designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = this.tempShape.ShapeType;
        }

        /// <summary>
        /// Undoes the constructor and the Loaded handler: unsubscribes from the grid, makes it the
        /// main grid again, and restores the saved panel state.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            designerControl.PropertiesPanelService.propertyGridShell.ValueChanged -= PropertyGrid_GlobalChangeValue;
            designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = true;
            designerControl.Unlock(windowState);
        }

        /// <summary>
        /// Escape closes the window without copying anything to the original shape.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Builds the label tooltip once, on its first opening, and then unsubscribes so later
        /// openings reuse it.
        /// </summary>
        private void Labels_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            e.Handled = true;
            TextBlock textBlock = (TextBlock)sender;
            textBlock.ToolTipOpening -= Labels_ToolTipOpening;

            var t = typeof(StiShape);
            string name = (string)textBlock.Tag;
            // Looks up a description under StiShape, then under each base type in turn, stopping
            // at object or at the first match.
            string localize = StiLocalization.Get(t.Name, name, false);

            if (localize == null)
            {
                Type tp = t;
                while (true)
                {
                    tp = tp.BaseType;
                    if (tp == null || tp == typeof(object))
                        break;

                    localize = StiLocalization.Get(tp.Name, name, false);
                    if (localize != null) break;
                }
            }

            string loc = PropertyGridV2Helper.GetLocalizeProperty(name);
            // With no description found, the tooltip is just the localized property name;
            // otherwise it shows the name as a header above the wrapped description, at most 350
            // wide.
            if (localize == null)
            {
                textBlock.ToolTip = loc;
                return;
            }

            TextBlock header = new TextBlock
            {
                Margin = new Thickness(4),
                FontWeight = FontWeights.SemiBold,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = loc
            };

            TextBlock description = new TextBlock
            {
                Margin = new Thickness(4),
                TextWrapping = TextWrapping.WrapWithOverflow,
                HorizontalAlignment = HorizontalAlignment.Left,
                Text = localize,
            };

            StackPanel panel = new StackPanel
            {
                IsHitTestVisible = false,
                MaxWidth = 350
            };
            panel.Children.Add(header);
            panel.Children.Add(description);

            textBlock.ToolTip = panel;
        }

        /// <summary>
        /// Copies nine edited properties from the clone onto the original; shape type, brush and
        /// font are assigned as the clone's own instances.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (designerControl.Report != null) designerControl.Report.IsModified = true;

            this.shape.BackgroundColor = this.tempShape.BackgroundColor;
            this.shape.BorderColor = this.tempShape.BorderColor;
            this.shape.Size = this.tempShape.Size;
            this.shape.Style = this.tempShape.Style;
            this.shape.Brush = this.tempShape.Brush;
            this.shape.ShapeType = this.tempShape.ShapeType;
            this.shape.Text = this.tempShape.Text;
            this.shape.ForeColor = this.tempShape.ForeColor;
            this.shape.Font = this.tempShape.Font;
            // This assignment closes the window, which runs the Closed handler and unlocks the
            // panels before the designer is redrawn.
            this.ResDialogResult = true;
            designerControl.SimpleRedraw();

        }
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        
        /// <summary>
        /// Any value changed in the properties grid redraws the preview.
        /// </summary>
        private void PropertyGrid_GlobalChangeValue(object sender, PropertyGridValueArgs e)
        {
            this.UpdateSample();
        }

        /// <summary>
        /// The radio button's Tag holds a shape type, which is cloned before it is assigned so the
        /// clone gets its own instance.
        /// </summary>
        private void ButtonType_Checked(object sender, RoutedEventArgs e)
        {
            CloudRadioButton btn = (CloudRadioButton)sender;
            this.tempShape.ShapeType = (StiShapeTypeService)((StiShapeTypeService)btn.Tag).Clone();
            this.UpdateSample();
        }
        private void ListBoxPenStyles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            // The list position is cast straight to StiPenStyle; the cast result Double is treated
            // as the None entry.
            var style = (StiPenStyle)this.listBoxPenStyles.SelectedIndex;
            if (style == StiPenStyle.Double) style = StiPenStyle.None;

            this.tempShape.Style = style;

            this.RefreshButtonBorderStyle();
            this.UpdateSample();
            // Both the header and the preview are refreshed before the style drop-down is closed.
            this.buttonBorderStyle.ClosePopup();
        }
        private void ColorBoxBorderColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            this.tempShape.BorderColor = this.colorBoxBorderColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }
        /// <summary>
        /// Applies the size only when Enter is pressed; text that fails to parse in the current
        /// culture becomes 0, so it sets the size to 0.
        /// </summary>
        private void TextBoxSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                float value;
                float.TryParse(this.textBoxSize.Text, out value);
                // The preview is redrawn only when the parsed size differs from the current one.
                if (this.tempShape.Size != value)
                {
                    this.tempShape.Size = value;
                    this.UpdateSample();
                }
            }
        }
        /// <summary>
        /// Every keystroke updates the clone's text and redraws the preview.
        /// </summary>
        private void TextBoxText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            this.tempShape.Text = this.textBoxText.Text;
            this.UpdateSample();
        }
        private void ColorBoxForeColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            this.tempShape.ForeColor = this.colorBoxForeColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }
        private void ColorBoxBackgroundColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            this.tempShape.BackgroundColor = this.colorBoxBackgroundColor.SelectedColor.ToNetColor();
            this.UpdateSample();
        }
        /// <summary>
        /// Uses the Windows Forms font dialog, since the clone's font is a System.Drawing font;
        /// cancelling leaves the font unchanged.
        /// </summary>
        private void ButtonFont_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            using (System.Windows.Forms.FontDialog dialog = new System.Windows.Forms.FontDialog())
            {
                dialog.Font = this.tempShape.Font;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.tempShape.Font = dialog.Font;
                    this.UpdateSample();
                }
            }
        }
        
        /// <summary>
        /// Same parsing as the Enter key handler, so leaving the box applies the size too, and
        /// unparsable text still gives 0.
        /// </summary>
        private void TextBoxSizeLostFocus(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            float value;
            float.TryParse(this.textBoxSize.Text, out value);
            if (this.tempShape.Size != value)
            {
                this.tempShape.Size = value;
                this.UpdateSample();
            }
        }
        #endregion
    }
}
