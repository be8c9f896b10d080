/*
 * Applies and edits the text formats of the designer selection, and reports whether the format
 * controls are enabled. The dialog method edits the first selected component whose format object
 * is a text format, or failing that a number format, and pushes the result to the current page.
 * The one-click methods build a fresh format service and pass it to InvokeTextFormat. The States
 * class reads the current page's format service and enables its controls only when both a report
 * and a service exist.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Events;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components.TextFormats.Design;
using Stimulsoft.Report.Export;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed class TextFormat
        {
            #region Methods
            public static void InvokeTextFormatDialog(StiDesignerControl designer)
            {
                try
                {
                    // An undo point is recorded before the dialog opens, so it exists even when
                    // the user then cancels.
                    designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "TextFormat"), true);

                    // Picks the first selected component whose first format object implements
                    // IStiTextFormat. With no match, the number-format branch below is taken.
                    var textFormat = designer
                        .GetSelected()
                        .ToList()
                        .Where(c => c.GetFirstFormatObject() is Stimulsoft.Report.Components.IStiTextFormat)
                        .Select(c => c.GetFirstFormatObject())
                        .FirstOrDefault() as Stimulsoft.Report.Components.IStiTextFormat;

                    if (textFormat != null)
                    {
                        using (var form = new Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditorForm(textFormat, designer))
                        {
                            designer?.AddOwnedForm(form);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                // On OK, a further undo point is saved, the report is marked
                                // modified, and the edited TextFormat is applied through the
                                // current page.
                                designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Duplicate"));
                                designer.Report.IsModified = true;
                                designer.Report.GetCurrentPage().SetTextFormat(textFormat.TextFormat);

                                designer.Refresh();
                                designer.InvokeSelectedObjectsChanged();
                            }
                        }

                        // The builder is redrawn after the form closes, whether or not it was
                        // accepted.
                        designer.Builder.Redraw();
                    }

                    else
                    {
                        // Same search as above, but for IStiNumberFormat; its ValueFormat is what
                        // gets applied on OK.
                        var numberFormat = designer
                            .GetSelected()
                            .ToList()
                            .Where(c => c.GetFirstFormatObject() is Stimulsoft.Report.Components.IStiNumberFormat)
                            .Select(c => c.GetFirstFormatObject())
                            .FirstOrDefault() as Stimulsoft.Report.Components.IStiNumberFormat;

                        using (var form = new Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditorForm(numberFormat, designer))
                        {
                            designer?.AddOwnedForm(form);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Duplicate"));
                                designer.Report.IsModified = true;
                                designer.Report.GetCurrentPage().SetNumberFormat(numberFormat.ValueFormat);

                                designer.Refresh();
                                designer.InvokeSelectedObjectsChanged();
                            }
                        }

                        designer.Builder.Redraw();
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeGeneralTextFormat(StiDesignerControl designer)
            {
                // Each shortcut builds a new service of its kind on every call and defers to
                // InvokeTextFormat; the six after this one differ only in the service type.
                InvokeTextFormat(designer, new StiGeneralFormatService());
            }

            public static void InvokeNumberTextFormat(StiDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiNumberFormatService());
            }

            public static void InvokeCurrencyTextFormat(StiDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiCurrencyFormatService());
            }

            public static void InvokeDateTextFormat(StiDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiDateFormatService());
            }

            public static void InvokeTimeTextFormat(StiDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiTimeFormatService());
            }

            public static void InvokePercentageTextFormat(StiDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiPercentageFormatService());
            }

            public static void InvokeBooleanTextFormat(StiDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiBooleanFormatService());
            }

            /// <summary>
            /// Sets the given service on the current page without any dialog, after recording an
            /// undo point labelled with the localized TextFormat text. Any exception is caught and
            /// shown.
            /// </summary>
            public static void InvokeTextFormat(StiDesignerControl designer, StiFormatService service)
            {
                try
                {
                    designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "TextFormat"), true);
                    designer.Report.GetCurrentPage().SetTextFormat(service);

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            /// <summary>
            /// Toolbar states for the text format controls. Each one-argument method reads the
            /// service once and delegates to the overload that takes it.
            /// </summary>
            public sealed class States
            {
                #region TextFormat
                public static string GetTextFormatString(StiDesignerControl designer)
                {
                    // With no report, the null-conditional chain yields null and the generic
                    // caption is returned.
                    var service = designer.Report?.GetCurrentPage().GetTextFormat();

                    return GetTextFormatString(designer, service);
                }

                public static string GetTextFormatString(StiDesignerControl designer, StiFormatService service)
                {
                    // A null service shows the localized toolbar caption; otherwise the service's
                    // ServiceName is the label.
                    return service == null ? Stimulsoft.Base.Localization.StiLocalization.Get("Toolbars", "ToolbarTextFormat") : service.ServiceName;
                }

                public static bool GetTextFormatEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var service = designer.Report?.GetCurrentPage().GetTextFormat();

                    return GetTextFormatEnabled(designer, service);
                }

                /// <summary>
                /// The report check is repeated so this overload gives the same answer when called
                /// directly with a cached service.
                /// </summary>
                public static bool GetTextFormatEnabled(StiDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null)
                        return false;

                    return service != null;
                }
                #endregion

                #region DateTimeFormat
                public static bool GetDateTimeFormatEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var service = designer.Report?.GetCurrentPage().GetTextFormat();

                    return GetDateTimeFormatEnabled(designer, service);
                }

                /// <summary>
                /// Any non-null service enables this control, whatever its kind; a general or
                /// currency format counts as well.
                /// </summary>
                public static bool GetDateTimeFormatEnabled(StiDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null)
                        return false;

                    return service != null;
                }
                #endregion

                #region CurrencySymbol
                public static bool GetCurrencySymbolEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var service = designer.Report?.GetCurrentPage().GetTextFormat();

                    return GetCurrencySymbolEnabled(designer, service);
                }

                /// <summary>
                /// Same rule as the text format state: a loaded report and any format service,
                /// without regard to its type.
                /// </summary>
                public static bool GetCurrencySymbolEnabled(StiDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null)
                        return false;

                    return service != null;
                }
                #endregion
            }
        }
    }
}
