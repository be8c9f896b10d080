using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        /// <summary>
        /// The commands of the font and the text of the selected components: name, size, style, color, bigger or
        /// smaller font, clear contents.
        /// </summary>
        public sealed class Font
        {
            #region Methods
            public static void InvokeFontName(StiDesignerControl designer, string fontName)
            {
                SetFont(designer, StiLocalization.Get("PropertyMain", "FontName"), font => new System.Drawing.Font(fontName, font.Size, font.Style, font.Unit));
            }

            public static void InvokeFontSize(StiDesignerControl designer, float fontSize)
            {
                if (fontSize <= 0) return;
                SetFont(designer, StiLocalization.Get("PropertyMain", "FontSize"), font => new System.Drawing.Font(font.FontFamily, fontSize, font.Style, font.Unit));
            }

            public static void InvokeBold(StiDesignerControl designer, bool value) => SetStyle(designer, FontStyle.Bold, value, "FontStyleBold");

            public static void InvokeItalic(StiDesignerControl designer, bool value) => SetStyle(designer, FontStyle.Italic, value, "FontStyleItalic");

            public static void InvokeUnderline(StiDesignerControl designer, bool value) => SetStyle(designer, FontStyle.Underline, value, "FontStyleUnderline");

            public static void InvokeStrikeout(StiDesignerControl designer, bool value) => SetStyle(designer, FontStyle.Strikeout, value, "FontStyleStrikeout");

            /// <summary>
            /// Makes the fonts of the selected components one point bigger.
            /// </summary>
            public static void InvokeGrowFont(StiDesignerControl designer)
            {
                SetFont(designer, StiLocalization.Get("Toolbars", "FontGrow"), font => new System.Drawing.Font(font.FontFamily, font.Size + 1, font.Style, font.Unit));
            }

            /// <summary>
            /// Makes the fonts of the selected components one point smaller (not below one point).
            /// </summary>
            public static void InvokeShrinkFont(StiDesignerControl designer)
            {
                SetFont(designer, StiLocalization.Get("Toolbars", "FontShrink"), font => new System.Drawing.Font(font.FontFamily, Math.Max(1, font.Size - 1), font.Style, font.Unit));
            }

            /// <summary>
            /// Gives the texts of the selected components the color.
            /// </summary>
            public static void InvokeTextBrush(StiDesignerControl designer, Color color)
            {
                Apply<IStiTextBrush>(designer, StiLocalization.Get("PropertyMain", "TextBrush"), c => c.TextBrush = new StiSolidBrush(color));
            }

            public static void InvokeClearContents(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null) return;

                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"));
                    designer.Report.GetCurrentPage().ClearContents();
                    designer.Report.IsModified = true;
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            private static void SetStyle(StiDesignerControl designer, FontStyle style, bool value, string undoKey)
            {
                SetFont(designer, StiLocalization.Get("Toolbars", undoKey), font =>
                    new System.Drawing.Font(font.FontFamily, font.Size, value ? font.Style | style : font.Style & ~style, font.Unit));
            }

            private static void SetFont(StiDesignerControl designer, string undoName, Func<System.Drawing.Font, System.Drawing.Font> change)
            {
                Apply<IStiFont>(designer, undoName, c => c.Font = change(c.Font));
            }

            /// <summary>
            /// Changes the selected components of the kind (not the locked ones), after a state for undo.
            /// </summary>
            internal static void Apply<T>(StiDesignerControl designer, string undoName, Action<T> change) where T : class
            {
                try
                {
                    if (designer.Report == null) return;

                    var comps = designer.Report.GetCurrentPage().GetSelectedComponents().ToList().Where(c => !c.Locked).OfType<T>().ToList();
                    if (comps.Count == 0) return;

                    designer.UndoRedoSave(undoName, true);
                    comps.ForEach(change);
                    designer.Report.IsModified = true;

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion
        }
    }
}
