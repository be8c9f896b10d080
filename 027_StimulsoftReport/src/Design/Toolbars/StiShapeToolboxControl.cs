/*
 * Builds a WinForms toolbox of shape and primitive buttons, grouped under localized category
 * labels, with a fixed scaled width. The constructor loads the grouped toolbox items and estimates
 * a size. The first OnPaint runs Build, which creates one root panel holding a label and a flow
 * panel of buttons for each group. Every button carries its component in Tag and forwards mouse
 * events to the caller's handlers. Each paint then reapplies theme colors and draws the background
 * and border.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Maps;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Toolbars
{
    [ToolboxItem(false)]
    public class StiShapeToolboxControl : Control, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl
        /// <summary>
        /// rootPanel is null until Build runs, so the check lets this be called before the first
        /// paint.
        /// </summary>
        public void RefreshThemeColors()
        {
            if (rootPanel != null) 
            {
                rootPanel.BackColor = StiUX.ItemBackground;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Read once at construction; sets the 22-unit button cell and the 178-unit width.
        /// </summary>
        private double scaleStep = StiScaleUI.Factor;
        private bool showBaseShapes;
        private bool showBorder;
        private MouseEventHandler mouseDown;
        private MouseEventHandler mouseMove;
        private StiDesignerControl designer;
        private bool isBuild;
        private Dictionary<string, List<StiComponent>> shapes;
        private Panel rootPanel;
        private IContainer components;
        #endregion

        public StiShapeToolboxControl(StiDesignerControl designer, MouseEventHandler mouseDown, MouseEventHandler mouseMove, bool showBaseShapes,
            bool showBorder = false)
        {
            InitializeComponent();
           
            this.designer = designer;
            this.mouseDown = mouseDown;
            this.mouseMove = mouseMove;
            this.showBaseShapes = showBaseShapes;
            this.showBorder = showBorder;

            shapes = StiToolboxHelper.GetShapesToolboxItems();

            Width = (int)Math.Ceiling(178 * scaleStep);
            // Estimated height in 19-unit and 22-unit rows; at scale 1 this gives 95+154=249 with
            // base shapes and 76+132=208 without. Build later replaces it.
            Height = this.showBaseShapes 
                ? 5 * (int)Math.Ceiling(19 * StiScaleUI.Y) + 7 * (int)Math.Ceiling(22 * scaleStep) 
                : 4 * (int)Math.Ceiling(19 * StiScaleUI.Y) + 6 * (int)Math.Ceiling(22 * scaleStep);

            // The extra 2*Step matches the inset of one Step on each side that Build gives
            // rootPanel.
            if (this.showBorder) 
            {
                Width += (int)(2 * StiScaleUI.Step);
                Height += (int)(2 * StiScaleUI.Step);
            }
        }

        /// <summary>
        /// Creates fresh controls on each call, so OnPaint calls it only while isBuild is false.
        /// </summary>
        public void Build()
        {
            Graphics g = StiReport.GlobalMeasureGraphics;

            int height = 0;

            rootPanel = new Panel
            {
                Padding = new Padding(1)
                , BackColor = StiUX.ItemBackground
            };

            if (showBorder) 
            {
                rootPanel.Left = (int)StiScaleUI.Step;
                rootPanel.Top = (int)StiScaleUI.Step;

                rootPanel.Width = Width - (int)(2 * StiScaleUI.Step);
                rootPanel.Height = Height - (int)(2 * StiScaleUI.Step);
            }
            else 
            {
                rootPanel.Dock = DockStyle.Fill;
            }

            foreach (var kvp in shapes)
            {
                // The "BasicShapes" group is left out unless the constructor asked for base
                // shapes.
                if (kvp.Key.Equals("BasicShapes") && !showBaseShapes)
                    continue;

                
                var label = new StiToolboxLabel(StiLocalization.Get("Shapes", kvp.Key.ToString()));
                rootPanel.Controls.Add(label);
                height += label.Height;
                                                
                var shapeList = kvp.Value;
                // Despite its name, this is a pixel height: buttons per row = floor(Width / cell),
                // rows = ceil(count / perRow), times cell. At scale 1, 178/22 gives 8 per row, so
                // 10 shapes need 2 rows, or 44 px.
                double numOfRows = Math.Ceiling(shapeList.Count / Math.Floor((double)Width / (double)(int)Math.Ceiling(22 * scaleStep))) * (int)Math.Ceiling(22 * scaleStep);
                var flowPanel = new FlowLayoutPanel()
                {
                    Dock = DockStyle.Top,
                    Height = (int)numOfRows,
                    BackColor = Color.Transparent
                };

                foreach (var shape in shapeList)
                {
                    var button = new StiToolboxButton()
                    {
                        Icon = GetImageShape(shape),
                        Margin = new Padding(0),
                        Tag = shape
                    };

                    // Primitives get the designer's full component tooltip, and shapes a
                    // header-only one named by their shape type. With no designer, buttons get no
                    // tooltip.
                    if (shape is StiPrimitive)
                    {
                        designer?.SetComponentToolTip(button, shape);
                    }
                    else if (shape is StiShape)
                    {
                        var stiShape = shape as StiShape;
                        designer?.SetToolTipOnlyHeaderAutoSize(button, g, stiShape.ShapeType.ServiceName,
                            StiHelpProvider.Designer.Toolbox);
                    }

                    // The handlers identify the chosen component through the button's Tag.
                    button.MouseDown += mouseDown;
                    button.MouseMove += mouseMove;
                    flowPanel.Controls.Add(button);
                }

                rootPanel.Controls.Add(flowPanel);
                height += flowPanel.Height;
                base.Controls.Add(rootPanel);
            }
            // Keeps the width but sets the height to the summed label and flow panel heights.
            base.SetBounds(Location.X, Location.Y, Width, height);

            isBuild = true;
        }

        /// <summary>
        /// A shape's image name is its shape type's class name, with a non-Up arrow direction
        /// appended, so a Down arrow adds "Down". A primitive uses its own class name. Other
        /// components get null.
        /// </summary>
        private Image GetImageShape(StiComponent element)
        {
            if (element is StiShape)
            {
                var shape = element as StiShape;
                var imgName = shape.ShapeType.GetType().Name;

                if (shape.ShapeType is StiArrowShapeType shapeArrow && shapeArrow.Direction != StiShapeDirection.Up) 
                {
                    imgName += shapeArrow.Direction.ToString();
                }
                return StiReportImages.GetToolboxImage(imgName);
            }
            if (element is StiPrimitive)
                return StiReportImages.GetToolboxImage(element.GetType().Name);

            return null;
        }

        /// <summary>
        /// Builds lazily on the first paint, then refreshes theme colors and fills and borders the
        /// whole client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!isBuild) Build();

            RefreshThemeColors();

            var g = e.Graphics;
            var clientRect = base.ClientRectangle;

            StiDrawing.FillRectangle(g, StiUX.ItemBackground, base.ClientRectangle);

            StiButtonHelper.DrawButtonBorder(g, clientRect, StiUX.ItemBorder);
        }
        #region Methods.IDisposable
        /// <summary>
        /// Releases the container created in InitializeComponent before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
