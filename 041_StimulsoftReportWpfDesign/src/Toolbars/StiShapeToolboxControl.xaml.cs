/*
 * Fills a toolbox panel with shape buttons grouped by category. The constructor stores the
 * designer and the caller's handlers, optionally adds a drop shadow, fetches the
 * category-to-components map and calls Build. Build creates one titled group per category,
 * skipping the basic shapes category when showBaseShapes is false. Each component gets a 26 by 26
 * button whose Tag is that component and whose content comes from GetImageShape. The caller's
 * click and mouse-move handlers are attached to every button, so a handler can read the component
 * from the button's Tag.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Maps;
using System;
using System.ComponentModel;
using System.Windows.Input;
#endregion

namespace Stimulsoft.Report.WpfDesign.Toolbars
{
    [DesignTimeVisible(false)]
    public partial class StiShapeToolboxControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Starts false, but the constructor always overwrites it from a parameter that defaults to
        /// true.
        /// </summary>
        private bool showBaseShapes = false;

        private RoutedEventHandler click;
        private MouseEventHandler mouseEvent;
        private StiWpfDesignerControl designer;

        private FrameworkElement yContainer;

        private Dictionary<string, List<StiComponent>> shapes;
        #endregion

        public StiShapeToolboxControl(StiWpfDesignerControl designer, FrameworkElement yContainer, RoutedEventHandler click, MouseEventHandler mouseEvent, bool shadowMode = false, bool showBaseShapes = true)
        {
            this.InitializeComponent();
            this.designer = designer;
            this.yContainer = yContainer;
            this.click = click;
            this.mouseEvent = mouseEvent;
            this.showBaseShapes = showBaseShapes;
            // Shadow mode widens the control by 12 units and adds a 1-unit border. The shadow gets
            // a 5-unit margin and a translucent black color with alpha 121 of 255.
            if (shadowMode)
            {
                this.Width += 12;
                this.shadow.Margin = new Thickness(5);
                this.shadow.Color = System.Windows.Media.Color.FromArgb(121, 0, 0, 0);
                this.border.BorderThickness = new Thickness(1);
            }
            this.shapes = StiToolboxHelper.GetShapesToolboxItems();
            this.Build();
        }

        #region Methods
        private void Build()
        {
            foreach (var shape in this.shapes)
            {
                // A category is built unless its key is exactly "BasicShapes" and base shapes are
                // turned off.
                if (!shape.Key.Equals("BasicShapes") || this.showBaseShapes)
                {
                    var list = new WrapPanel { Margin = new Thickness(4, 0, 0, 4) };
                    // The group header is the category key looked up in the "Shapes" localization
                    // category.
                    var group = new StiGroupBox { Header = StiLocalization.Get("Shapes", shape.Key.ToString()), Content = list };
                    this.rootPanel.Children.Add(group);
                    foreach (var component in shape.Value)
                    {
                        var image = new StiButton2
                        {
                            Tag = component,
                            Width = 26,
                            Height = 26,
                            Content = GetImageShape(component)
                        };
                        // Null handlers are skipped, so the toolbox can be built for display only.
                        if (this.click != null)
                        {
                            image.Click += (this.click);
                        }
                        if (this.mouseEvent != null)
                        {
                            image.PreviewMouseMove += (this.mouseEvent);
                        }
                        list.Children.Add(image);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a toolbox image by name: shapes use their shape-type class name and primitives
        /// their component class name. Any other component returns null, which leaves its button
        /// without content.
        /// </summary>
        private Image GetImageShape(StiComponent element)
        {
            var image = (Image)null;
            if (element is StiShape)
            {
                var shape = (StiShape)element;
                var arrowShape = shape.ShapeType as StiArrowShapeType;
                var result = shape.ShapeType.GetType().Name;
                // Arrow images are named per direction, except Up, which uses the bare type name.
                // An arrow pointing Down looks up its type name followed by "Down".
                if (arrowShape != null && arrowShape.Direction != StiShapeDirection.Up)
                {
                    result += arrowShape.Direction.ToString();
                }
                image = StiControlsWpfImages.Toolbox.GetByName(result).ToImage();
                image.VerticalAlignment = VerticalAlignment.Center;
                // The shape's tooltip is its shape type's service name.
                image.ToolTip = shape.ShapeType.ServiceName;
            }
            else if (element is StiPrimitive)
            {
                image = StiControlsWpfImages.Toolbox.GetByName(element.GetType().Name).ToImage();
                image.VerticalAlignment = VerticalAlignment.Center;
                // Primitives get the designer's cloud toolbox tooltip instead of a plain
                // service-name tooltip.
                this.designer.ToolTipService.SetCloudToolboxToolTip(image, element, image, false);
            }
            return image;
        }
        #endregion
    }
}
