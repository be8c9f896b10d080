using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using MediaColor = System.Windows.Media.Color;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The border and fill commands of the ribbon: the sides, shadow, colour and style of the borders of the
        /// selected components that have one and are not locked, and their fill colour.
        /// </summary>
        public sealed class Borders
        {
            #region Methods
            private static void ForEachBorder(StiSLDesignerControl designer, string undoName, Action<StiBorder> action)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                try
                {
                    designer.UndoRedoSave(undoName, true);
                    foreach (var comp in designer.SelectedComponentsOnPage.ToList().Where(c => !c.Locked).OfType<IStiBorder>())
                    {
                        var border = (StiBorder)(comp.Border?.Clone() ?? new StiBorder());
                        action(border);
                        comp.Border = border;
                    }
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            private static void SetSide(StiSLDesignerControl designer, StiBorderSides side, bool isChecked)
            {
                ForEachBorder(designer, StiLocalization.Get("PropertyMain", "Borders"), border =>
                    border.Side = isChecked ? border.Side | side : border.Side & ~side);
            }

            public static void InvokeBorderAll(StiSLDesignerControl designer) =>
                ForEachBorder(designer, StiLocalization.Get("Toolbars", "BorderAll"), border => border.Side = StiBorderSides.All);

            public static void InvokeBorderNone(StiSLDesignerControl designer) =>
                ForEachBorder(designer, StiLocalization.Get("Toolbars", "BorderNone"), border => border.Side = StiBorderSides.None);

            public static void InvokeBorderLeft(StiSLDesignerControl designer, bool isChecked) => SetSide(designer, StiBorderSides.Left, isChecked);

            public static void InvokeBorderRight(StiSLDesignerControl designer, bool isChecked) => SetSide(designer, StiBorderSides.Right, isChecked);

            public static void InvokeBorderTop(StiSLDesignerControl designer, bool isChecked) => SetSide(designer, StiBorderSides.Top, isChecked);

            public static void InvokeBorderBottom(StiSLDesignerControl designer, bool isChecked) => SetSide(designer, StiBorderSides.Bottom, isChecked);

            public static void InvokeBorderShadow(StiSLDesignerControl designer, bool isChecked) =>
                ForEachBorder(designer, StiLocalization.Get("PropertyMain", "DropShadow"), border => border.DropShadow = isChecked);

            public static void InvokeBorderColor(StiSLDesignerControl designer, MediaColor color) =>
                ForEachBorder(designer, StiLocalization.Get("PropertyMain", "BorderColor"), border =>
                    border.Color = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B));

            public static void InvokeBorderStyle(StiSLDesignerControl designer, StiPenStyle style) =>
                ForEachBorder(designer, StiLocalization.Get("PropertyMain", "Style"), border => border.Style = style);

            public static void InvokeFillBrush(StiSLDesignerControl designer, MediaColor color)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Brush"), true);
                    page.SetBrush(new StiSolidBrush(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B)));
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region States
            public sealed class States
            {
                public static bool GetBorderEnabled(StiSLDesignerControl designer, object border)
                {
                    return designer?.Report != null && border is StiBorder;
                }

                private static StiBorderSides Sides(object border) => (border as StiBorder)?.Side ?? StiBorderSides.None;

                public static bool GetBordersAllChecked(StiSLDesignerControl designer, object border) => border is StiBorder && Sides(border) == StiBorderSides.All;

                public static bool GetBordersNoneChecked(StiSLDesignerControl designer, object border) => border is StiBorder && Sides(border) == StiBorderSides.None;

                public static bool GetBordersLeftChecked(StiSLDesignerControl designer, object border) => (Sides(border) & StiBorderSides.Left) != 0;

                public static bool GetBordersRightChecked(StiSLDesignerControl designer, object border) => (Sides(border) & StiBorderSides.Right) != 0;

                public static bool GetBordersTopChecked(StiSLDesignerControl designer, object border) => (Sides(border) & StiBorderSides.Top) != 0;

                public static bool GetBordersBottomChecked(StiSLDesignerControl designer, object border) => (Sides(border) & StiBorderSides.Bottom) != 0;

                public static bool GetBordersShadowChecked(StiSLDesignerControl designer, object border) => (border as StiBorder)?.DropShadow == true;

                public static MediaColor GetBordersColor(StiSLDesignerControl designer, object border)
                {
                    var color = (border as StiBorder)?.Color ?? System.Drawing.Color.Gray;
                    return MediaColor.FromArgb(color.A, color.R, color.G, color.B);
                }

                /// <summary>
                /// The colour of the fill brush (transparent where there is none).
                /// </summary>
                public static MediaColor GetFillBrushColor(StiSLDesignerControl designer, StiBrush brush)
                {
                    var color = brush != null ? StiBrush.ToColor(brush) : System.Drawing.Color.Transparent;
                    return MediaColor.FromArgb(color.A, color.R, color.G, color.B);
                }

                public static StiPenStyle GetBordersStyle(object border)
                {
                    return (border as StiBorder)?.Style ?? StiPenStyle.Solid;
                }
            }
            #endregion
        }
    }
}
