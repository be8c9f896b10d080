/*
 * Implements the font and alignment commands of the WPF report designer and the queries that
 * decide whether their toolbar items appear checked or enabled. Each Invoke method saves an undo
 * step under a localized caption, changes components through the current page (cast to
 * StiContainer, or to StiComponent for ClearContents), then asks the designer to reread styles,
 * redraw or raise its selection-changed notice. Any exception in these methods is caught and shown
 * through StiWpfExceptionProvider rather than passed back to the caller. SetFont, SetRotateAngle
 * and SetLineSpacing are the helpers that do the component changes. The States classes come in
 * overload pairs: one form fetches the value from the current page and the other judges a value
 * the caller already holds, so a caller can fetch a value once and test it many times.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {
        public sealed partial class Font
        {
            /// <summary>
            /// Invokes Underline action.
            /// </summary>
            public static void InvokeUnderline(StiWpfDesignerControl designer, bool value)
            {
                // The whole action is guarded, so an exception from the undo save, the font change
                // or the refresh is shown to the user by StiWpfExceptionProvider and does not
                // reach the caller.
                try
                {
                    // The undo state is saved before SetFont runs, so the saved state is the one
                    // from before the change; the caption is the FontStyleUnderline string from
                    // the Toolbars localization group.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "FontStyleUnderline"), true);
                    // Only the underline flag is true, so underline is the one aspect marked for
                    // the page's SetFont to apply. The other arguments are placeholders: a null
                    // name becomes Arial and size 0 becomes 1 inside SetFont, with bold and italic
                    // off. With value true the composed style is Underline; with value false it is
                    // Regular.
                    SetFont(designer,
                        false,
                        false,
                        false,
                        false,
                        true,
                        false,
                        null,
                        0,
                        false,
                        false,
                        value);

                    // Styles are reread from the components first and the selection-changed notice
                    // is raised after that, so anything reacting to the notice sees the new
                    // underline state.
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    // The exception is shown and swallowed; the method returns normally either
                    // way.
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes TextBrush action.
            /// </summary>
            public static void InvokeTextBrush(StiWpfDesignerControl designer, Color textColor)
            {
                // Same guarded shape as the other actions: undo save, page change, refresh, all
                // inside one try block.
                try
                {
                    // The caption comes from the PropertyMain group rather than Toolbars.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("PropertyMain", "TextColor"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetTextBrush(new Base.Drawing.StiSolidBrush(textColor));

                    // Styles are reread before the redraw. Unlike InvokeUnderline, this action
                    // never calls InvokeSelectedObjectsChanged, so the color change raises no
                    // selection-changed notice here.
                    designer.GetStyleFromComponents();

                    // Refresh is the only redraw step; no RefreshDesigner call is made, unlike the
                    // SetFont path.
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes GrowFont action.
            /// </summary>
            public static void InvokeGrowFont(StiWpfDesignerControl designer)
            {
                try
                {
                    // No font is built here: the page container's GrowFont decides the new sizes
                    // itself.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "FontGrow"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).GrowFont();

                    // Only a refresh follows; styles are not reread after growing the font, unlike
                    // InvokeUnderline and InvokeTextBrush.
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes ShrinkFont action.
            /// </summary>
            public static void InvokeShrinkFont(StiWpfDesignerControl designer)
            {
                try
                {
                    // Mirrors InvokeGrowFont with the FontShrink caption; the container's
                    // ShrinkFont decides the new sizes.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "FontShrink"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).ShrinkFont();

                    // As with GrowFont, no GetStyleFromComponents call follows.
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes ClearContents action.
            /// </summary>
            public static void InvokeClearContents(StiWpfDesignerControl designer)
            {
                try
                {
                    // Here the page is cast to StiComponent rather than StiContainer, since
                    // ClearContents is reached through the component type.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("MainMenu", "menuEditClearContents"), true);

                    ((StiComponent)designer.Report.GetCurrentPage()).ClearContents();

                    // The refresh after clearing is the only follow-up; no selection-changed
                    // notice is raised.
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    // A failure while clearing is shown to the user and not rethrown.
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Sets the standard font to the selected report objects.
            /// </summary>
            public static void SetFont(StiWpfDesignerControl designer,
                bool setFontFamily,
                bool setSize,
                bool setStyleBold,
                bool setStyleItalic,
                bool setStyleUnderline,
                bool setStyleStrikeout,
                string fontName, 
                float fontSize,
                bool valueOfBold,
                bool valueOfItalic,
                bool valueOfUnderline)
            {
                // The style starts as Regular, which has no bits set, and each requested flag is
                // ORed in. Example: valueOfBold true and valueOfUnderline true give Bold |
                // Underline. No argument supplies a strikeout value, so the composed style never
                // has Strikeout; setStyleStrikeout is only forwarded to the container.
                var style = FontStyle.Regular;
                if (valueOfBold) style |= FontStyle.Bold;
                if (valueOfItalic) style |= FontStyle.Italic;
                if (valueOfUnderline) style |= FontStyle.Underline;

                // A null or empty name falls back to Arial, so CreateFont always gets a family
                // name; callers that change only style flags pass null.
                if (string.IsNullOrEmpty(fontName)) fontName = "Arial";
                // Only an exact zero is replaced, by 1; other values, negative ones included, pass
                // through unchanged. InvokeUnderline passes 0 because it does not set the size.
                if (fontSize == 0) fontSize = 1;

                // CorrectStyle is given the family name together with the composed style, and its
                // result, not the raw style, is what CreateFont receives.
                var font = Base.StiFontCollection.CreateFont(fontName, fontSize, Base.Drawing.StiFontUtils.CorrectStyle(fontName, style));

                ((StiContainer)designer.Report.GetCurrentPage()).SetFont(
                    font,
                    setFontFamily,
                    setSize,
                    setStyleBold,
                    setStyleItalic,
                    setStyleUnderline,
                    setStyleStrikeout);

                // RefreshDesigner(false) runs after every SetFont call; InvokeUnderline
                // additionally rereads styles and raises the selection notice after this returns.
                designer.Builder.RefreshDesigner(false);
            }

            /// <summary>
            /// Toolbar state queries. Each query has one form that fetches the value from the
            /// current page and one that takes the value directly. Most forms return false when the
            /// designer has no report, and they never change the report.
            /// </summary>
            public sealed class States
            {
                /// <summary>
                /// Gets state of the FontBold item.
                /// </summary>
                public static bool GetFontBoldChecked(StiWpfDesignerControl designer)
                {
                    // Without a report there is no page to read, so the item is unchecked;
                    // returning here also keeps GetCurrentPage from being called on a null report.
                    if (designer.Report == null) return false;

                    // GetFont returns an untyped object that may be null; the overload below
                    // treats null as unchecked.
                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    // The fetched value is handed to the overload so the test itself lives in one
                    // place.
                    return GetFontBoldChecked(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontBold item.
                /// </summary>
                public static bool GetFontBoldChecked(StiWpfDesignerControl designer, object fontObject)
                {
                    // The report check is repeated because callers may call this overload directly
                    // with a font they fetched earlier.
                    if (designer.Report == null) return false;

                    // A null font object, for instance when the page gives no font, means
                    // unchecked rather than an error.
                    if (fontObject == null) return false;

                    // The object must be a System.Drawing.Font; any other type throws
                    // InvalidCastException, which nothing here catches.
                    var font = (System.Drawing.Font)fontObject;
                    // Bitwise test of the Bold flag: for a font styled Bold | Italic the masked
                    // value is Bold, which is greater than 0, so the item is checked.
                    return ((font.Style & FontStyle.Bold) > 0);
                }

                /// <summary>
                /// Gets state of the FontItalic item.
                /// </summary>
                public static bool GetFontItalicChecked(StiWpfDesignerControl designer)
                {
                    // Same pattern as the bold query: no report means unchecked.
                    if (designer.Report == null) return false;

                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    // Delegates to the overload that tests the Italic bit.
                    return GetFontItalicChecked(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontItalic item.
                /// </summary>
                public static bool GetFontItalicChecked(StiWpfDesignerControl designer, object fontObject)
                {
                    // The report check is repeated for callers that supply the font themselves.
                    if (designer.Report == null) return false;

                    if (fontObject == null) return false;

                    // Same cast rule as the bold query: only a System.Drawing.Font is accepted.
                    var font = (System.Drawing.Font)fontObject;
                    // True only when the Italic bit is set; Bold or Underline alone give false.
                    return (font.Style & FontStyle.Italic) > 0;
                }

                /// <summary>
                /// Gets state of the FontUnderline item.
                /// </summary>
                public static bool GetFontUnderlineChecked(StiWpfDesignerControl designer)
                {
                    // No report means unchecked, as for bold and italic.
                    if (designer.Report == null) return false;

                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    // Delegates to the overload that tests the Underline bit.
                    return GetFontUnderlineChecked(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontUnderline item.
                /// </summary>
                public static bool GetFontUnderlineChecked(StiWpfDesignerControl designer, object fontObject)
                {
                    if (designer.Report == null) return false;

                    if (fontObject == null) return false;

                    // Same cast rule as the other checked queries.
                    var font = (System.Drawing.Font)fontObject;
                    // Underline bit test; this is the state that InvokeUnderline changes through
                    // SetFont.
                    return ((font.Style & FontStyle.Underline) > 0);
                }

                /// <summary>
                /// Gets state of the FontName item.
                /// </summary>
                public static string GetFontName(StiWpfDesignerControl designer)
                {
                    // Unlike the checked queries there is no early report check; the conditional
                    // yields null when the report is missing, and the overload turns null into an
                    // empty string.
                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    return GetFontName(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontName item.
                /// </summary>
                public static string GetFontName(StiWpfDesignerControl designer, object fontObject)
                {
                    // Empty string, not null, is the result when no font is available, so callers
                    // can use the result without a null test.
                    if (fontObject == null) return string.Empty;

                    var font = (System.Drawing.Font)fontObject;
                    // Only the family name is returned; size and style come from other queries.
                    return font.FontFamily.Name;
                }

                /// <summary>
                /// Gets current size of the font.
                /// </summary>
                public static float GetFontSize(StiWpfDesignerControl designer)
                {
                    // As with GetFontName, a missing report becomes a null font object instead of
                    // an early return.
                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    // The fetched object, possibly null, goes to the overload that applies the
                    // default size.
                    return GetFontSize(designer, fontObject);
                }

                /// <summary>
                /// Gets current size of the font.
                /// </summary>
                public static float GetFontSize(StiWpfDesignerControl designer, object fontObject)
                {
                    // With no font object the size is 8, so callers always get a positive number
                    // rather than 0.
                    if (fontObject == null) return 8;

                    var font = (System.Drawing.Font)fontObject;
                    // Size is returned as the Font stores it, with no rounding.
                    return font.Size;
                }

                /// <summary>
                /// Gets current font color.
                /// </summary>
                public static Color GetTextBrush(StiWpfDesignerControl designer)
                {
                    // The as cast yields null both when there is no report and when GetTextBrush
                    // returns something that is not a StiBrush, so both cases end in the same
                    // default.
                    var textBrush = designer.Report != null
                        ? ((StiContainer)designer.Report.GetCurrentPage()).GetTextBrush() as Base.Drawing.StiBrush
                        : null;

                    // The possibly null brush is passed on; the overload picks the default color.
                    return GetTextBrush(designer, textBrush);
                }

                /// <summary>
                /// Gets current font color.
                /// </summary>
                public static Color GetTextBrush(StiWpfDesignerControl designer, Base.Drawing.StiBrush textBrush)
                {
                    // A null brush maps to Color.White; otherwise StiBrush.ToColor reduces the
                    // brush to a single color.
                    if (textBrush != null)
                        return Base.Drawing.StiBrush.ToColor(textBrush);
                    else
                        return Color.White;
                }

                /// <summary>
                /// Gets state of the FontBold item.
                /// </summary>
                public static bool GetFontBoldEnabled(StiWpfDesignerControl designer)
                {
                    // Enabled queries follow the checked pattern: no report means disabled.
                    if (designer.Report == null) return false;

                    // Only whether GetFont returns something matters for this query; its style
                    // bits are ignored.
                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    // Passes the fetched object to the overload that does the null test.
                    return GetFontBoldEnabled(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontBold item.
                /// </summary>
                public static bool GetFontBoldEnabled(StiWpfDesignerControl designer, object fontObject)
                {
                    // Repeated for callers that pass their own font object.
                    if (designer.Report == null) return false;

                    // Enabled exactly when a font object exists; bold, italic and the other flags
                    // play no part.
                    return fontObject != null;
                }

                /// <summary>
                /// Gets state of the FontItalic item.
                /// </summary>
                public static bool GetFontItalicEnabled(StiWpfDesignerControl designer)
                {
                    // No report means the italic item is disabled.
                    if (designer.Report == null) return false;

                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    return GetFontItalicEnabled(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontItalic item.
                /// </summary>
                public static bool GetFontItalicEnabled(StiWpfDesignerControl designer, object fontObject)
                {
                    // Same report check as the other enabled overloads.
                    if (designer.Report == null) return false;

                    // Enabled whenever a font object is present, regardless of its style.
                    return fontObject != null;
                }

                /// <summary>
                /// Gets state of the FontUnderline item.
                /// </summary>
                public static bool GetFontUnderlineEnabled(StiWpfDesignerControl designer)
                {
                    // No report means the underline item is disabled.
                    if (designer.Report == null) return false;

                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    return GetFontUnderlineEnabled(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontUnderline item.
                /// </summary>
                public static bool GetFontUnderlineEnabled(StiWpfDesignerControl designer, object fontObject)
                {
                    if (designer.Report == null) return false;

                    // Same null test as the bold and italic enabled queries.
                    return fontObject != null;
                }

                /// <summary>
                /// Gets state of the FontName item.
                /// </summary>
                public static bool GetFontNameEnabled(StiWpfDesignerControl designer)
                {
                    // The font name item is disabled without a report.
                    if (designer.Report == null) return false;

                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    return GetFontNameEnabled(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontName item.
                /// </summary>
                public static bool GetFontNameEnabled(StiWpfDesignerControl designer, object fontObject)
                {
                    if (designer.Report == null) return false;

                    // Enabled when a font exists; the font name is not checked.
                    return fontObject != null;
                }

                /// <summary>
                /// Gets state of the FontSize item.
                /// </summary>
                public static bool GetFontSizeEnabled(StiWpfDesignerControl designer)
                {
                    // The font size item is disabled without a report.
                    if (designer.Report == null) return false;

                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    return GetFontSizeEnabled(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontSize item.
                /// </summary>
                public static bool GetFontSizeEnabled(StiWpfDesignerControl designer, object fontObject)
                {
                    if (designer.Report == null) return false;

                    // Enabled when a font exists, whatever its size.
                    return fontObject != null;
                }

                /// <summary>
                /// Gets state of the FontGrow item.
                /// </summary>
                public static bool GetFontGrowEnabled(StiWpfDesignerControl designer)
                {
                    // GrowFont follows the same rule as the other font items.
                    if (designer.Report == null) return false;

                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    return GetFontGrowEnabled(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontGrow item.
                /// </summary>
                public static bool GetFontGrowEnabled(StiWpfDesignerControl designer, object fontObject)
                {
                    if (designer.Report == null) return false;

                    // The grow item depends on a font object being present, not on the current
                    // size.
                    return fontObject != null;
                }

                /// <summary>
                /// Gets state of the FontShrink item.
                /// </summary>
                public static bool GetFontShrinkEnabled(StiWpfDesignerControl designer)
                {
                    // ShrinkFont follows the same rule.
                    if (designer.Report == null) return false;

                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    return GetFontShrinkEnabled(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the FontShrink item.
                /// </summary>
                public static bool GetFontShrinkEnabled(StiWpfDesignerControl designer, object fontObject)
                {
                    if (designer.Report == null) return false;

                    // Enabled when a font exists; the current size is not tested, so a font of
                    // size 1 still enables shrink.
                    return fontObject != null;
                }

                /// <summary>
                /// Gets state of the ClearContents item.
                /// </summary>
                public static bool GetClearContentsEnabled(StiWpfDesignerControl designer)
                {
                    // No report means ClearContents is disabled.
                    if (designer.Report == null) return false;

                    // ClearContents is enabled by the same font test as the font items, so it is
                    // disabled whenever GetFont returns null.
                    var fontObject = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetFont() : null;

                    return GetClearContentsEnabled(designer, fontObject);
                }

                /// <summary>
                /// Gets state of the ClearContents item.
                /// </summary>
                public static bool GetClearContentsEnabled(StiWpfDesignerControl designer, object fontObject)
                {
                    if (designer.Report == null) return false;

                    // Only the font object decides; the contents themselves are not inspected.
                    return fontObject != null;
                }

                /// <summary>
                /// Gets state of the TextBrush item.
                /// </summary>
                public static bool GetTextBrushEnabled(StiWpfDesignerControl designer)
                {
                    // No report means the text color item is disabled.
                    if (designer.Report == null) return false;

                    // The as cast maps a non-StiBrush result to null, which disables the item.
                    var textBrush = designer.Report != null
                        ? ((StiContainer)designer.Report.GetCurrentPage()).GetTextBrush() as Base.Drawing.StiBrush
                        : null;

                    return GetTextBrushEnabled(designer, textBrush);
                }

                /// <summary>
                /// Gets state of the TextBrush item.
                /// </summary>
                public static bool GetTextBrushEnabled(StiWpfDesignerControl designer, Base.Drawing.StiBrush textBrush)
                {
                    if (designer.Report == null) return false;

                    // Enabled exactly when a StiBrush was obtained.
                    return textBrush != null;
                }
            }
        }

        public sealed partial class ContentAlignment
        {
            /// <summary>
            /// Invokes AlignLeft action.
            /// </summary>
            public static void InvokeAlignLeft(StiWpfDesignerControl designer)
            {
                // Each alignment action has the same shape: undo save, setters on the current
                // page, Refresh, then the selection-changed notice.
                try
                {
                    // Left is applied through three setters: text alignment, general horizontal
                    // alignment and cross-tab alignment, so all three horizontal alignment kinds
                    // become Left together.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "AlignLeft"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetTextHorAlign(Base.Drawing.StiTextHorAlignment.Left);
                    ((StiContainer)designer.Report.GetCurrentPage()).SetHorAlign(Base.Drawing.StiHorAlignment.Left);
                    ((StiContainer)designer.Report.GetCurrentPage()).SetCrossHorAlign(CrossTab.StiCrossHorAlignment.Left);

                    // Refresh redraws before the notice is raised; no GetStyleFromComponents call
                    // follows alignment changes, unlike the rotate actions.
                    designer.Refresh();

                    // The selection-changed notice comes last, after the redraw.
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    // Any exception from the three setters or the refresh is shown and swallowed.
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes AlignCenter action.
            /// </summary>
            public static void InvokeAlignCenter(StiWpfDesignerControl designer)
            {
                try
                {
                    // Center uses the same three setters as Left, each with its Center value.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "AlignCenter"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetTextHorAlign(Base.Drawing.StiTextHorAlignment.Center);
                    ((StiContainer)designer.Report.GetCurrentPage()).SetHorAlign(Base.Drawing.StiHorAlignment.Center);
                    ((StiContainer)designer.Report.GetCurrentPage()).SetCrossHorAlign(CrossTab.StiCrossHorAlignment.Center);

                    // Redraw first, then the selection-changed notice, as in AlignLeft.
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes AlignRight action.
            /// </summary>
            public static void InvokeAlignRight(StiWpfDesignerControl designer)
            {
                try
                {
                    // Right uses the same three setters as Left, each with its Right value.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "AlignRight"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetTextHorAlign(Base.Drawing.StiTextHorAlignment.Right);
                    ((StiContainer)designer.Report.GetCurrentPage()).SetHorAlign(Base.Drawing.StiHorAlignment.Right);
                    ((StiContainer)designer.Report.GetCurrentPage()).SetCrossHorAlign(CrossTab.StiCrossHorAlignment.Right);

                    // Same order of follow-up steps as the other horizontal alignments.
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes AlignWidth action.
            /// </summary>
            public static void InvokeAlignWidth(StiWpfDesignerControl designer)
            {
                try
                {
                    // Width sets only the text and cross-tab alignment; SetHorAlign is not called,
                    // so the general horizontal alignment keeps its previous value.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "AlignWidth"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetTextHorAlign(Base.Drawing.StiTextHorAlignment.Width);
                    ((StiContainer)designer.Report.GetCurrentPage()).SetCrossHorAlign(CrossTab.StiCrossHorAlignment.Width);

                    // Redraw and notice follow as for the other alignments.
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes AlignTop action.
            /// </summary>
            public static void InvokeAlignTop(StiWpfDesignerControl designer)
            {
                try
                {
                    // Vertical alignment uses a single setter; horizontal settings are not
                    // touched.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "AlignTop"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetVertAlign(Base.Drawing.StiVertAlignment.Top);

                    // Same follow-up order as the horizontal alignment actions.
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes AlignMiddle action.
            /// </summary>
            public static void InvokeAlignMiddle(StiWpfDesignerControl designer)
            {
                try
                {
                    // The Middle action maps to StiVertAlignment.Center; GetAlignMiddleChecked
                    // tests for that same value.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "AlignMiddle"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetVertAlign(Base.Drawing.StiVertAlignment.Center);

                    // Redraw, then notice, as for the other vertical alignments.
                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes AlignBottom action.
            /// </summary>
            public static void InvokeAlignBottom(StiWpfDesignerControl designer)
            {
                try
                {
                    // Bottom is the third vertical value and, like Top and Middle, is set by one
                    // call.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("Toolbars", "AlignBottom"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetVertAlign(Base.Drawing.StiVertAlignment.Bottom);

                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes Rotate0 action.
            /// </summary>
            public static void InvokeRotate0(StiWpfDesignerControl designer)
            {
                try
                {
                    // The undo caption comes from the PropertyEnum group's angle names rather than
                    // Toolbars.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle0"), true);

                    // SetRotateAngle already runs both updaters; the steps below add a style
                    // reread, a redraw and the notice on top.
                    SetRotateAngle(designer, 0);

                    // Styles are reread after rotation, which the plain alignment actions do not
                    // do.
                    designer.GetStyleFromComponents();

                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes Rotate45 action.
            /// </summary>
            public static void InvokeRotate45(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle45"), true);

                    // 45 reaches IStiTextOptions components only; the switch in SetRotateAngle has
                    // no 45 case, so IStiEnumAngle components keep their current angle.
                    SetRotateAngle(designer, 45);

                    designer.GetStyleFromComponents();

                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes Rotate90 action.
            /// </summary>
            public static void InvokeRotate90(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle90"), true);

                    // 90 matches a switch case, so both text-options and enum-angle components are
                    // updated.
                    SetRotateAngle(designer, 90);

                    designer.GetStyleFromComponents();

                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes Rotate180 action.
            /// </summary>
            public static void InvokeRotate180(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle180"), true);

                    // 180 likewise updates both kinds of component.
                    SetRotateAngle(designer, 180);

                    designer.GetStyleFromComponents();

                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes Rotate270 action.
            /// </summary>
            public static void InvokeRotate270(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("PropertyEnum", "StiAngleAngle270"), true);

                    // 270 is the last angle with an enum case; any other angle would leave
                    // enum-angle components unchanged.
                    SetRotateAngle(designer, 270);

                    designer.GetStyleFromComponents();

                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes LineSpacing action.
            /// </summary>
            public static void InvokeLineSpacing(StiWpfDesignerControl designer, float value)
            {
                try
                {
                    // The value is passed as given; no range is checked before it reaches the
                    // components.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("PropertyMain", "LineSpacing"), true);

                    // Only StiText components in the selection take the value; see SetLineSpacing.
                    SetLineSpacing(designer, value);

                    // Since SetLineSpacing does no refresh of its own, the redraw here is what
                    // makes the change visible.
                    designer.GetStyleFromComponents();

                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Invokes WordWrap action.
            /// </summary>
            public static void InvokeWordWrap(StiWpfDesignerControl designer, bool wordWrap)
            {
                try
                {
                    // The undo caption uses the PropertyMain WordWrap string.
                    designer.UndoRedoSave(Base.Localization.StiLocalization.Get("PropertyMain", "WordWrap"), true);

                    ((StiContainer)designer.Report.GetCurrentPage()).SetWordWrap(wordWrap);
                    // Styles are reread right after the page setter and before the redraw.
                    designer.GetStyleFromComponents();

                    designer.Refresh();

                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Reads the selection from designer.SelectedComponentsOnPage, not the page's
            /// GetSelectedComponents used by SetRotateAngle. It performs no redraw or update
            /// itself; InvokeLineSpacing does that afterwards.
            /// </summary>
            private static void SetLineSpacing(StiWpfDesignerControl designer, float value)
            {
                #region Get selected components
                // An empty selection makes the loop below a no-op.
                var components = designer.SelectedComponentsOnPage;
                #endregion

                #region Change the appearance of components
                // The foreach casts each item to StiComponent, so every element must be a
                // component.
                foreach (StiComponent comp in components)
                {
                    // Components that are not StiText are skipped silently.
                    var text = comp as StiText;
                    if (text != null)
                    {
                        text.LineSpacing = value;
                    }
                }
                #endregion
            }

            /// <summary>
            /// Public, so it can be called outside the Invoke actions; it then still runs both
            /// updaters but leaves undo saving and the style reread to the caller.
            /// </summary>
            public static void SetRotateAngle(StiWpfDesignerControl designer, float angle)
            {
                #region Get selected components
                // The selection is read from the current page itself.
                var components = ((StiContainer)designer.Report.GetCurrentPage()).GetSelectedComponents();
                #endregion

                #region Change the appearance of components
                foreach (StiComponent comp in components)
                {
                    // Text-options components take the angle as given, any float, so 45 or 30 both
                    // land here.
                    if (comp is IStiTextOptions)
                    {
                        ((IStiTextOptions)comp).TextOptions.Angle = angle;
                    }

                    // A component may implement both interfaces; this test is independent of the
                    // one above, so such a component gets both angles set.
                    if (comp is IStiEnumAngle)
                    {
                        // The float is truncated to int before matching, so 90.7 picks case 90;
                        // values other than 0, 90, 180 and 270 match no case and leave the enum
                        // angle untouched.
                        switch ((int)angle)
                        {
                            case 0:
                                ((IStiEnumAngle)comp).Angle = StiAngle.Angle0;
                                break;

                            case 90:
                                ((IStiEnumAngle)comp).Angle = StiAngle.Angle90;
                                break;

                            case 180:
                                ((IStiEnumAngle)comp).Angle = StiAngle.Angle180;
                                break;

                            case 270:
                                ((IStiEnumAngle)comp).Angle = StiAngle.Angle270;
                                break;
                        }
                    }
                }

                // Both updaters run after the loop, once per call rather than once per component,
                // and they run even when nothing was selected.
                StiWpfUpdater.Update(designer, true);

                StiWpfDesignerUpdate.Update(designer);
                #endregion
            }

            public sealed partial class States
            {
                /// <summary>
                /// Gets value indicates if the style of vertical alignment is enabled.
                /// </summary>
                public static bool GetAlignTopChecked(StiWpfDesignerControl designer)
                {
                    // Vertical checked queries follow the same two-overload pattern as the font
                    // queries.
                    if (designer.Report == null) return false;

                    // GetVertAlignment returns an untyped object; null means there is no value to
                    // show.
                    var verticalAlignmentObj = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetVertAlignment() : null;

                    return GetAlignTopChecked(designer, verticalAlignmentObj);
                }

                /// <summary>
                /// Gets value indicates if the style of vertical alignment is enabled.
                /// </summary>
                public static bool GetAlignTopChecked(StiWpfDesignerControl designer, object verticalAlignmentObj)
                {
                    // Repeated for callers that pass the alignment themselves.
                    if (designer.Report == null) return false;

                    // A null alignment means unchecked.
                    if (verticalAlignmentObj == null) return false;

                    // Unboxing needs a boxed StiVertAlignment; any other boxed type throws
                    // InvalidCastException.
                    var verticalAlignment = (Base.Drawing.StiVertAlignment)verticalAlignmentObj;
                    // Checked only for an exact Top match.
                    return (verticalAlignment == Base.Drawing.StiVertAlignment.Top);
                }

                /// <summary>
                /// Gets value indicates if the style of vertical alignment is enabled.
                /// </summary>
                public static bool GetAlignMiddleChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    // Same fetch as the Top query; each vertical query reads the page separately.
                    var verticalAlignmentObj = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetVertAlignment() : null;

                    return GetAlignMiddleChecked(designer, verticalAlignmentObj);
                }

                /// <summary>
                /// Gets value indicates if the style of vertical alignment is enabled.
                /// </summary>
                public static bool GetAlignMiddleChecked(StiWpfDesignerControl designer, object verticalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    if (verticalAlignmentObj == null) return false;

                    var verticalAlignment = (Base.Drawing.StiVertAlignment)verticalAlignmentObj;
                    // Center here corresponds to the Middle action.
                    return (verticalAlignment == Base.Drawing.StiVertAlignment.Center);
                }

                /// <summary>
                /// Gets value indicates if the style of vertical alignment is enabled.
                /// </summary>
                public static bool GetAlignBottomChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    // Same fetch as the Top query.
                    var verticalAlignmentObj = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetVertAlignment() : null;

                    return GetAlignBottomChecked(designer, verticalAlignmentObj);
                }

                /// <summary>
                /// Gets value indicates if the style of vertical alignment is enabled.
                /// </summary>
                public static bool GetAlignBottomChecked(StiWpfDesignerControl designer, object verticalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    if (verticalAlignmentObj == null) return false;

                    var verticalAlignment = (Base.Drawing.StiVertAlignment)verticalAlignmentObj;
                    // Checked only for an exact Bottom match.
                    return (verticalAlignment == Base.Drawing.StiVertAlignment.Bottom);
                }

                /// <summary>
                /// Gets value indicates if the style of horizontal alignment is enabled.
                /// </summary>
                public static bool GetAlignLeftChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    // Text and general horizontal alignment are fetched here; the cross-tab value
                    // is fetched by the next overload.
                    var textHorizontalAlignmentObj = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetTextHorAlignment() : null;
                    var horizontalAlignmentObj = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetHorAlignment() : null;

                    // Passes both values to the three-argument overload.
                    return GetAlignLeftChecked(designer, textHorizontalAlignmentObj, horizontalAlignmentObj);
                }

                /// <summary>
                /// Gets value indicates if the style of horizontal alignment is enabled.
                /// </summary>
                public static bool GetAlignLeftChecked(StiWpfDesignerControl designer, object textHorizontalAlignmentObj, object horizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    // Reads the cross-tab alignment from the current page and passes all three
                    // values on to the four-argument form.
                    var crossHorizontalAlignmentObj = ((StiContainer)designer.Report.GetCurrentPage()).GetCrossHorAlignment();

                    return GetAlignLeftChecked(designer, textHorizontalAlignmentObj, horizontalAlignmentObj, crossHorizontalAlignmentObj);
                }

                /// <summary>
                /// Gets value indicates if the style of horizontal alignment is enabled.
                /// </summary>
                public static bool GetAlignLeftChecked(StiWpfDesignerControl designer, object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    // Same report check as in the other overloads.
                    if (designer.Report == null) return false;

                    // Priority is text alignment, then general horizontal alignment, then
                    // cross-tab alignment. The first non-null value decides even when it is not
                    // Left: text Center with horizontal Left returns false.
                    if (textHorizontalAlignmentObj != null)
                    {
                        var textHorizontalAlignment = (Base.Drawing.StiTextHorAlignment)textHorizontalAlignmentObj;
                        return (textHorizontalAlignment == Base.Drawing.StiTextHorAlignment.Left);
                    }

                    // Reached only when the text alignment is null.
                    if (horizontalAlignmentObj != null)
                    {
                        var horizontalAlignment = (Base.Drawing.StiHorAlignment)horizontalAlignmentObj;
                        return (horizontalAlignment == Base.Drawing.StiHorAlignment.Left);
                    }

                    // Reached only when both earlier values are null.
                    if (crossHorizontalAlignmentObj != null)
                    {
                        var crossHorizontalAlignment = (CrossTab.StiCrossHorAlignment)crossHorizontalAlignmentObj;
                        return (crossHorizontalAlignment == CrossTab.StiCrossHorAlignment.Left);
                    }

                    // All three null means there is no alignment to show, so the item is
                    // unchecked.
                    return false;
                }

                /// <summary>
                /// Gets value indicates if the style of horizontal alignment is enabled.
                /// </summary>
                public static bool GetAlignCenterChecked(StiWpfDesignerControl designer)
                {
                    // Center query uses the same fetch-and-delegate chain as the Left query.
                    if (designer.Report == null) return false;

                    // As in the Left query, two values are fetched here and the cross-tab value in
                    // the next overload.
                    var textHorizontalAlignmentObj = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetTextHorAlignment() : null;
                    var horizontalAlignmentObj = designer.Report != null ? ((StiContainer)designer.Report.GetCurrentPage()).GetHorAlignment() : null;

                    return GetAlignCenterChecked(designer, textHorizontalAlignmentObj, horizontalAlignmentObj);
                }

                /// <summary>
                /// Gets value indicates if the style of horizontal alignment is enabled.
                /// </summary>
                public static bool GetAlignCenterChecked(StiWpfDesignerControl designer, object textHorizontalAlignmentObj, object horizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    // Cross-tab alignment is read from the current page here, as in the Left
                    // chain.
                    var crossHorizontalAlignmentObj = ((StiContainer)designer.Report.GetCurrentPage()).GetCrossHorAlignment();

                    // All three alignment values go on to the four-argument Center overload.
                    return GetAlignCenterChecked(designer, textHorizontalAlignmentObj, horizontalAlignmentObj, crossHorizontalAlignmentObj);
                }
            }
        }
    }
}
