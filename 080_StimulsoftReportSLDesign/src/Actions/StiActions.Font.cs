using System;
using System.Drawing;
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
        /// The font commands of the ribbon over the current page's selection: name, size, bold, italic, underline,
        /// grow and shrink, the text colour and clearing the contents. The engine's page sets the parts asked for
        /// on each selected component that has a font and is not locked.
        /// </summary>
        public sealed class Font
        {
            #region Methods
            private static void Run(StiSLDesignerControl designer, string undoName, Action<StiPage> action)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                try
                {
                    designer.UndoRedoSave(undoName, true);
                    action(page);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            private static System.Drawing.Font CurrentFont(StiPage page)
            {
                return page.GetFont() as System.Drawing.Font ?? new System.Drawing.Font("Arial", 8);
            }

            public static void InvokeFontName(StiSLDesignerControl designer, string fontName)
            {
                if (string.IsNullOrWhiteSpace(fontName)) return;
                Run(designer, StiLocalization.Get("PropertyMain", "Font"), page =>
                {
                    var font = CurrentFont(page);
                    page.SetFont(new System.Drawing.Font(fontName, font.Size, font.Style, font.Unit), true, false, false, false, false, false);
                });
            }

            public static void InvokeFontSize(StiSLDesignerControl designer, float size)
            {
                if (size <= 0) return;
                Run(designer, StiLocalization.Get("PropertyMain", "Size"), page =>
                {
                    var font = CurrentFont(page);
                    page.SetFont(new System.Drawing.Font(font.FontFamily, size, font.Style, font.Unit), false, true, false, false, false, false);
                });
            }

            private static void SetStyle(StiSLDesignerControl designer, string key, FontStyle part, bool isChecked,
                bool bold, bool italic, bool underline)
            {
                Run(designer, StiLocalization.Get("Toolbars", key), page =>
                {
                    var font = CurrentFont(page);
                    var style = isChecked ? font.Style | part : font.Style & ~part;
                    page.SetFont(new System.Drawing.Font(font.FontFamily, font.Size, style, font.Unit), false, false, bold, italic, underline, false);
                });
            }

            public static void InvokeBold(StiSLDesignerControl designer, bool isChecked) =>
                SetStyle(designer, "FontStyleBold", FontStyle.Bold, isChecked, true, false, false);

            public static void InvokeItalic(StiSLDesignerControl designer, bool isChecked) =>
                SetStyle(designer, "FontStyleItalic", FontStyle.Italic, isChecked, false, true, false);

            public static void InvokeUnderline(StiSLDesignerControl designer, bool isChecked) =>
                SetStyle(designer, "FontStyleUnderline", FontStyle.Underline, isChecked, false, false, true);

            public static void InvokeGrowFont(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("Toolbars", "FontGrow"), page => page.GrowFont());

            public static void InvokeShrinkFont(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("Toolbars", "FontShrink"), page => page.ShrinkFont());

            public static void InvokeTextBrush(StiSLDesignerControl designer, MediaColor color) =>
                Run(designer, StiLocalization.Get("PropertyMain", "TextBrush"), page =>
                    page.SetTextBrush(new StiSolidBrush(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B))));

            public static void InvokeClearContents(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("MainMenu", "menuEditClearContents"), page => page.ClearContents());
            #endregion

            #region States
            public sealed class States
            {
                private static bool HasFont(StiSLDesignerControl designer, object font)
                {
                    return designer?.Report != null && font is System.Drawing.Font;
                }

                public static bool GetFontNameEnabled(StiSLDesignerControl designer, object font) => HasFont(designer, font);

                public static bool GetFontSizeEnabled(StiSLDesignerControl designer, object font) => HasFont(designer, font);

                public static bool GetFontBoldEnabled(StiSLDesignerControl designer, object font) => HasFont(designer, font);

                public static bool GetFontItalicEnabled(StiSLDesignerControl designer, object font) => HasFont(designer, font);

                public static bool GetFontUnderlineEnabled(StiSLDesignerControl designer, object font) => HasFont(designer, font);

                public static bool GetFontGrowEnabled(StiSLDesignerControl designer, object font) => HasFont(designer, font);

                /// <summary>
                /// A font of one point is not made smaller.
                /// </summary>
                public static bool GetFontShrinkEnabled(StiSLDesignerControl designer, object font)
                {
                    return HasFont(designer, font) && ((System.Drawing.Font)font).Size > 1;
                }

                /// <summary>
                /// Contents are cleared from a selection of components (the ones with a font hold text).
                /// </summary>
                public static bool GetClearContentsEnabled(StiSLDesignerControl designer, object font)
                {
                    return HasFont(designer, font) && designer.SelectedComponentsOnPage.Count > 0;
                }

                public static string GetFontName(StiSLDesignerControl designer, object font)
                {
                    return (font as System.Drawing.Font)?.Name ?? string.Empty;
                }

                public static float GetFontSize(StiSLDesignerControl designer, object font)
                {
                    return (font as System.Drawing.Font)?.Size ?? 0f;
                }

                public static bool GetFontBoldChecked(StiSLDesignerControl designer, object font) => (font as System.Drawing.Font)?.Bold == true;

                public static bool GetFontItalicChecked(StiSLDesignerControl designer, object font) => (font as System.Drawing.Font)?.Italic == true;

                public static bool GetFontUnderlineChecked(StiSLDesignerControl designer, object font) => (font as System.Drawing.Font)?.Underline == true;

                public static bool GetTextBrushEnabled(StiSLDesignerControl designer, StiBrush brush)
                {
                    return designer?.Report != null && brush != null;
                }

                /// <summary>
                /// The colour of the text brush (black where there is none).
                /// </summary>
                public static MediaColor GetTextBrush(StiSLDesignerControl designer, StiBrush brush)
                {
                    var color = brush != null ? StiBrush.ToColor(brush) : System.Drawing.Color.Black;
                    return MediaColor.FromArgb(color.A, color.R, color.G, color.B);
                }
            }
            #endregion
        }
    }
}
