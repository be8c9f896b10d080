/*
 * Applies one font property (name, size, bold or italic) to the designer's selection. Each action
 * records an undo step, calls SetFont, then reloads the style from the components and raises the
 * selected-objects change so the toolbars refresh. Any exception is shown through
 * StiWpfExceptionProvider and not passed to the caller.
 */
using System;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {
        #region Class Font
        public sealed partial class Font
        {
            #region Methods.Static.Invoke
            public static void InvokeFontName(StiWpfDesignerControl designer, string fontName)
            {
                try
                {
                    // The undo step is recorded before SetFont, so one undo reverts the font
                    // change.
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"), true);
                    // Each action sets a different one of SetFont's first four flags and fills
                    // only the matching value argument: the name here, the size as the eighth
                    // argument, and the bold or italic value as the ninth or tenth; the others
                    // stay null, 0 or false.
                    SetFont(designer, true, false, false, false, false, false, fontName, 0, false, false, false);

                    // The style is read back only after SetFont has run, so the toolbar shows the
                    // font the components now have.
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeFontSize(StiWpfDesignerControl designer, float fontSize)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"), true);
                    SetFont(designer, false, true, false, false, false, false, null, fontSize, false, false, false);

                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeBold(StiWpfDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleBold"), true);
                    SetFont(designer, false, false, true, false, false, false, null, 0, value, false, false);

                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeItalic(StiWpfDesignerControl designer, bool value)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "FontStyleItalic"), true);
                    // Italic sets the fourth flag and passes its value as the tenth argument.
                    SetFont(designer, false, false, false, true, false, false, null, 0, false, value, false);

                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
