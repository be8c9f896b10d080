/*
 * Presents a drop-down property editor for content alignment: a 3x3 grid of clickable cells, each
 * showing where content would sit, plus buttons to insert, edit or remove an expression bound to
 * the property. EditValue builds a panel holding the grid control, an optional label with the
 * current expression, and the buttons, then shows it through the editor obtained from the
 * provider. The click handlers only set local flags or clear Cancel and close the drop-down. Once
 * the drop-down is closed, those flags decide the result. Removing or editing an expression
 * returns the original value, a grid click returns the picked alignment, and anything else is a
 * cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Adds the alignment grid to the drop-down and localizes the names of the enum values.
    /// Expression handling and the inherited Cancel and Editor members come from the base enum
    /// editor.
    /// </summary>
    public class StiContentAlignmentEditor : StiExpressionEnumEditor
    {
        #region StiContentAlignmentEditorControl

        /// <summary>
        /// Custom-painted 3x3 grid where each cell stands for one alignment and previews it as a
        /// filled block placed inside the cell.
        /// </summary>
        public class StiContentAlignmentEditorControl : Control
        {
            #region Fields

            /// <summary>
            /// The order is row-major and matches the cell layout: row is index / 3 and column is
            /// index % 3. For example, index 5 is MiddleRight, at row 1, column 2.
            /// </summary>
            private static readonly StiContentAlignment[] alignments =
            [
                StiContentAlignment.TopLeft,
                StiContentAlignment.TopCenter,
                StiContentAlignment.TopRight,
                StiContentAlignment.MiddleLeft,
                StiContentAlignment.MiddleCenter,
                StiContentAlignment.MiddleRight,
                StiContentAlignment.BottomLeft,
                StiContentAlignment.BottomCenter,
                StiContentAlignment.BottomRight
            ];

            /// <summary>
            /// Index of the cell under the mouse, or -1 when the pointer is outside every cell.
            /// </summary>
            private int hotIndex = -1;

            private StiContentAlignment alignment = StiContentAlignment.MiddleCenter;

            private readonly ToolTip toolTip = new ToolTip();

            #endregion

            #region Properties

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public int CellSize { get; set; } = StiScaleUI.I(44);

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public int CellSpacing { get; set; } = StiScaleUI.I(8);

            /// <summary>
            /// Defaults to 0, so the first cell starts at the control's top-left corner.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public int OuterPadding { get; set; }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public StiContentAlignment Alignment
            {
                get
                {
                    return alignment;
                }
                // Only repaints when the value really changes. Setting it in code never raises
                // AlignmentChanged; only a mouse click does.
                set
                {
                    if (alignment != value)
                    {
                        alignment = value;
                        Invalidate();
                    }
                }
            }

            #endregion

            #region Event

            /// <summary>
            /// Raised from OnMouseDown after any click that hits a cell, even when that cell's
            /// alignment was already selected.
            /// </summary>
            public event EventHandler AlignmentChanged;

            #endregion

            #region Constructors

            /// <summary>
            /// These styles give double-buffered, fully custom painting. The size is computed once
            /// from the property defaults, so changing CellSize, CellSpacing or OuterPadding later
            /// does not resize the control by itself.
            /// </summary>
            public StiContentAlignmentEditorControl()
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
                SetStyle(ControlStyles.UserPaint, true);
                BackColor = StiUX.ItemBackground;
                Size = GetPreferredSize(Size.Empty);
            }

            #endregion

            #region Methods

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);

                if (hotIndex != -1)
                {
                    hotIndex = -1;
                    UpdateToolTip();
                    Invalidate();
                }
            }

            /// <summary>
            /// Repaints and updates the tooltip only when the hovered cell changes, and that
            /// includes moving into the spacing between cells (index -1).
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                int index = GetIndexFromPoint(e.Location);
                if (hotIndex != index)
                {
                    hotIndex = index;
                    UpdateToolTip();
                    Invalidate();
                }
            }

            /// <summary>
            /// Any mouse button selects a cell. Clicks in the gaps between cells are ignored.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);

                int index = GetIndexFromPoint(e.Location);
                if (index < 0)
                    return;

                Alignment = alignments[index];
                AlignmentChanged?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>
            /// Each cell gets a background that reflects its selected and hover state, a border,
            /// and a content block positioned by that cell's own alignment.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                Graphics g = e.Graphics;
                g.Clear(StiUX.ItemBackground);

                using Pen borderPen = new Pen(StiUX.Separator);
                using SolidBrush contentBrush = new SolidBrush(StiUX.Foreground);

                for (int i = 0; i < alignments.Length; i++)
                {
                    Rectangle cellRect = GetCellRectangle(i);
                    bool isSelected = alignments[i] == Alignment;
                    bool isHot = i == hotIndex;

                    Color background = StiControlPaint.GetItemBackground(isSelected, isHot, false);
                    using SolidBrush backgroundBrush = new SolidBrush(background);
                    g.FillRectangle(backgroundBrush, cellRect);
                    // DrawRectangle draws one pixel past the cell's right and bottom edges, which
                    // the +1 in GetPreferredSize leaves room for.
                    g.DrawRectangle(borderPen, cellRect);

                    Rectangle contentRect = GetContentRectangle(cellRect, alignments[i]);
                    g.FillRectangle(contentBrush, contentRect);
                }
            }

            /// <summary>
            /// Ignores proposedSize. With OuterPadding 0, CellSize 44 and CellSpacing 8, both sides
            /// are 0 + 132 + 16 + 1 = 149.
            /// </summary>
            public override Size GetPreferredSize(Size proposedSize)
            {
                return new Size(OuterPadding * 2 + CellSize * 3 + CellSpacing * 2 + 1,
                                OuterPadding * 2 + CellSize * 3 + CellSpacing * 2 + 1);
            }

            /// <summary>
            /// Looks up the localized text under a key such as "ContentAlignmentTopLeft" and falls
            /// back to the raw enum name when the lookup returns null.
            /// </summary>
            private string GetAlignmentToolTip(StiContentAlignment alignment)
            {
                string name = alignment.ToString();
                return StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "ContentAlignment" + name, false) ?? name);
            }

            /// <summary>
            /// Sets an empty string when no cell is hovered, so no tooltip text is shown outside
            /// the cells.
            /// </summary>
            private void UpdateToolTip()
            {
                toolTip.SetToolTip(this, hotIndex >= 0 ? GetAlignmentToolTip(alignments[hotIndex]) : string.Empty);
            }

            /// <summary>
            /// For example, index 7 gives column 1 and row 2. With padding 0, size 44 and spacing
            /// 8, that puts the cell at x = 52 and y = 104.
            /// </summary>
            private Rectangle GetCellRectangle(int index)
            {
                int column = index % 3;
                int row = index / 3;
                int x = OuterPadding + column * (CellSize + CellSpacing);
                int y = OuterPadding + row * (CellSize + CellSpacing);

                return new Rectangle(x, y, CellSize, CellSize);
            }

            /// <summary>
            /// Linear hit test over the nine cells. A point that lies in the spacing or the padding
            /// returns -1.
            /// </summary>
            private int GetIndexFromPoint(Point point)
            {
                for (int i = 0; i < alignments.Length; i++)
                {
                    if (GetCellRectangle(i).Contains(point))
                        return i;
                }

                return -1;
            }

            /// <summary>
            /// Shrinks the cell, then makes the block half the inner width and a third of the inner
            /// height, each with a scaled minimum. Left and Top cases match no switch branch and
            /// keep the inner rectangle's left or top edge.
            /// </summary>
            private static Rectangle GetContentRectangle(Rectangle previewRect, StiContentAlignment alignment)
            {
                previewRect = Rectangle.Inflate(previewRect, -StiScaleUI.I3, -StiScaleUI.I3);
                int width = Math.Max(StiScaleUI.I10, previewRect.Width / 2);
                int height = Math.Max(StiScaleUI.I8, previewRect.Height / 3);
                int x = previewRect.Left;
                int y = previewRect.Top;

                switch (alignment)
                {
                    case StiContentAlignment.TopCenter:
                    case StiContentAlignment.MiddleCenter:
                    case StiContentAlignment.BottomCenter:
                        x += (previewRect.Width - width) / 2;
                        break;

                    case StiContentAlignment.TopRight:
                    case StiContentAlignment.MiddleRight:
                    case StiContentAlignment.BottomRight:
                        x = previewRect.Right - width;
                        break;
                }

                switch (alignment)
                {
                    case StiContentAlignment.MiddleLeft:
                    case StiContentAlignment.MiddleCenter:
                    case StiContentAlignment.MiddleRight:
                        y += (previewRect.Height - height) / 2;
                        break;

                    case StiContentAlignment.BottomLeft:
                    case StiContentAlignment.BottomCenter:
                    case StiContentAlignment.BottomRight:
                        y = previewRect.Bottom - height;
                        break;
                }

                return new Rectangle(x, y, width, height);
            }

            /// <summary>
            /// The tooltip is owned by this control, so it is released together with it.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    toolTip.Dispose();

                base.Dispose(disposing);
            }

            #endregion
        }

        #endregion

        #region Properties

        /// <summary>
        /// Built from the localized "Remove" button text followed by the base class's expression
        /// caption.
        /// </summary>
        private string LocRemoveExpression => Loc.Get("Buttons", "Remove") + " " + LocExpression;

        #endregion

        #region Methods

        /// <summary>
        /// Returns null when there is no context, instance or provider, and otherwise builds and
        /// shows the drop-down and maps the outcome to a return value.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            // Starts as cancelled, so closing the drop-down any way other than a grid click leaves
            // the value unchanged.
            Cancel = true;
            Editor = GetEditor(provider);

            string propName = context.PropertyDescriptor.Name;
            object obj = context.Instance;
            Type type = context.PropertyDescriptor.PropertyType;
            string[] names = GetNames(type);

            bool expressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(obj, propName);
            string expressionValue = StiAppExpressionHelper.GetExpressionValue(obj, propName);

            bool editExpression = false;
            bool removeExpression = false;

            const int innerPadding = 0;
            int buttonHeight = StiUX.DefaultButtonHeight;
            int removeButtonHeight = StiUX.DefaultButtonHeight;
            int outerPadding = StiScaleUI.I6;
            int buttonSpacing = StiScaleUI.I6;
            int groupSpacing = StiScaleUI.I8;

            // Any value that is not a StiContentAlignment, null included, opens the grid with
            // MiddleCenter selected.
            StiContentAlignment currentAlignment = value is StiContentAlignment alignment ? alignment : StiContentAlignment.MiddleCenter;
            var alignmentEditorControl = new StiContentAlignmentEditorControl
            {
                Alignment = currentAlignment,
                Location = new Point(outerPadding, outerPadding),
                Margin = new Padding(innerPadding)
            };
            // The only path that clears Cancel, which makes a grid pick the result once the
            // drop-down closes.
            alignmentEditorControl.AlignmentChanged += (_, _) =>
            {
                Cancel = false;
                Editor.CloseDropDown();
            };

            // Everything below the grid shares its width and is stacked downward, with currentTop
            // tracking the next free y position.
            int formWidth = alignmentEditorControl.Width;
            int currentTop = alignmentEditorControl.Bottom + groupSpacing;
            Label expressionLabel = null;

            // The label showing the current expression text appears only when an expression is
            // set, and long text is cut off with an ellipsis.
            if (expressionSpecified)
            {
                expressionLabel = new Label
                {
                    AutoEllipsis = true,
                    Height = StiScaleUI.I(22),
                    Width = formWidth,
                    ForeColor = StiUX.Foreground,
                    Text = expressionValue,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Location = new Point(outerPadding, currentTop)
                };
                currentTop = expressionLabel.Bottom + buttonSpacing;
            }

            // Its caption switches between edit and insert depending on whether an expression
            // already exists.
            var expressionButton = new StiButton
            {
                Height = buttonHeight,
                Width = formWidth,
                Text = expressionSpecified ? LocEditExpression : LocInsertExpression,
                Location = new Point(outerPadding, currentTop),
                Margin = new Padding(innerPadding)
            };
            expressionButton.Click += (_, _) =>
            {
                editExpression = true;
                Editor.CloseDropDown();
            };
            currentTop = expressionButton.Bottom;

            StiButton removeExpressionButton = null;
            if (expressionSpecified)
            {
                currentTop += buttonSpacing;
                removeExpressionButton = new StiButton
                {
                    Height = removeButtonHeight,
                    Width = formWidth,
                    Text = LocRemoveExpression,
                    Location = new Point(outerPadding, currentTop),
                    Margin = new Padding(innerPadding)
                };
                removeExpressionButton.Click += (_, _) =>
                {
                    removeExpression = true;
                    Editor.CloseDropDown();
                };
                currentTop = removeExpressionButton.Bottom;
            }

            // The width adds padding on both sides of the grid. The height adds bottom padding
            // below the last stacked control.
            var panel = new Panel
            {
                BackColor = StiUX.ItemBackground,
                Width = formWidth + outerPadding * 2,
                Height = currentTop + outerPadding,
                Padding = new Padding(innerPadding)
            };
            panel.Controls.Add(alignmentEditorControl);
            if (expressionLabel != null)
                panel.Controls.Add(expressionLabel);
            panel.Controls.Add(expressionButton);
            if (removeExpressionButton != null)
                panel.Controls.Add(removeExpressionButton);

            // The flags below are read after this call returns, once the drop-down has closed.
            Editor.DropDownControl(panel);

            // Removal is checked first. It deletes the expression, reprocesses the object's
            // expressions and refreshes the designer, but returns the value unchanged.
            if (removeExpression)
            {
                StiAppExpressionHelper.RemoveExpression(obj, propName);
                StiAppParser.ProcessExpressions(obj);

                var report = GetReport(context);
                report?.Designer?.Refresh();
                return value;
            }

            // Opens the expression text editor with the alignment names as hints. The expression
            // is stored and reprocessed only when that editor reports success, and the property
            // value itself is returned unchanged either way.
            if (editExpression)
            {
                var report = GetReport(context);
                if (StiTextEditor.EditExpression(report, ref expressionValue, StiExpressionTip.ContentAlignment,
                    Enum.GetNames(typeof(StiContentAlignment)), null))
                {
                    StiAppExpressionHelper.SetExpression(obj, propName, expressionValue);
                    StiAppParser.ProcessExpressions(obj);

                    report?.Designer?.Refresh();
                }
                return value;
            }

            // No grid cell was clicked, so the original value is returned.
            if (Cancel)
                return value;

            // Picking a fixed alignment drops any expression bound to the property, so the chosen
            // value takes effect.
            StiAppExpressionHelper.RemoveExpression(obj, propName);
            return alignmentEditorControl.Alignment;
        }

        /// <summary>
        /// When the property grid is localizable, enum names for content alignment are translated
        /// using the same key scheme as the tooltips, falling back to the raw name. Other types use
        /// the base behavior.
        /// </summary>
        protected override string[] GetNames(Type type)
        {
            if (type == typeof(StiContentAlignment) && StiPropertyGridOptions.Localizable)
            {
                return Enum.GetNames(type).Select(n =>
                    StiLocalization.Get("PropertyEnum", "ContentAlignment" + n, false) ?? n
                ).ToArray();
            }

            return base.GetNames(type);
        }

        #endregion
    }
}
