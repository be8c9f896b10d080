/*
 * Static command handlers and state queries for a WPF report designer, grouped by toolbar area:
 * borders and fill, text format, account, styles and dock style. Each state query comes in two
 * overloads. One takes only the designer and reads the value from the current page, cast to
 * StiContainer. The other takes a value that was already fetched, so a caller can read the page
 * once and evaluate several states. Most commands record an undo point first, then change the page
 * or the selection, then call Refresh and InvokeSelectedObjectsChanged. Exceptions thrown inside a
 * command are caught and shown through StiWpfExceptionProvider rather than passed to the caller.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Collections;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {
        #region Borders

        public sealed partial class Borders
        {
            #region States

            public sealed partial class States
            {
                #region Methods

                #region Get

                /// <summary>
                /// Reads the border from the current page and passes it to the overload below. When
                /// no report is loaded, the border is null and the result is White.
                /// </summary>
                public static Color GetBordersColor(StiWpfDesignerControl designer)
                {
                    // The conditional checks designer.Report first, so with no report loaded
                    // GetCurrentPage is never called.
                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersColor(designer, borderObject);
                }

                /// <summary>
                /// The border arrives typed as object so callers can pass what GetBorder returned.
                /// A non-null value is cast to StiBorder, and any other type makes the cast throw.
                /// Null maps to White rather than to the empty default Color.
                /// </summary>
                public static Color GetBordersColor(StiWpfDesignerControl designer, object borderObject)
                {
                    return borderObject == null ? System.Drawing.Color.White : ((StiBorder)borderObject).Color;
                }


                /// <summary>
                /// Same scheme as GetBordersColor, but for the page's brush: fetch here, convert in
                /// the overload below.
                /// </summary>
                public static Color GetFillBrushColor(StiWpfDesignerControl designer)
                {
                    // The "as" cast makes a GetBrush result that is not an StiBrush count as null,
                    // so it produces White instead of an exception.
                    var brush = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBrush() as StiBrush;

                    return GetFillBrushColor(designer, brush);
                }

                /// <summary>
                /// StiBrush.ToColor reduces the brush to one Color for display. A null brush gives
                /// White, matching the border color fallback.
                /// </summary>
                public static Color GetFillBrushColor(StiWpfDesignerControl designer, StiBrush brush)
                {
                    return brush == null ? System.Drawing.Color.White : StiBrush.ToColor(brush);
                }


                /// <summary>
                /// Every Get...Enabled pair in this group uses the same test: the designer-only
                /// overload fetches the border from the current page, and the two-argument overload
                /// returns true only when a report is loaded and the border is non-null. For
                /// example, with a report open and GetBorder returning null, the result is false.
                /// </summary>
                public static bool GetBordersAllEnabled(StiWpfDesignerControl designer)
                {
                    // Returning here stops the page lookup on the next line from running when no
                    // report is open.
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersAllEnabled(designer, borderObject);
                }

                /// <summary>
                /// The report is checked again because this overload can also be called directly
                /// with a border fetched earlier.
                /// </summary>
                public static bool GetBordersAllEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// The "none" state uses the same test as the other sides: it is enabled whenever a
                /// border object exists, not when the border has no sides.
                /// </summary>
                public static bool GetBordersNoneEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersNoneEnabled(designer, borderObject);
                }

                /// <summary>
                /// Identical to the other two-argument border checks; only the caller's intent
                /// differs.
                /// </summary>
                public static bool GetBordersNoneEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// Left side: enabled exactly when the current page yields a border.
                /// </summary>
                public static bool GetBordersLeftEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersLeftEnabled(designer, borderObject);
                }

                public static bool GetBordersLeftEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// Right side: the same border test as the left side.
                /// </summary>
                public static bool GetBordersRightEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersRightEnabled(designer, borderObject);
                }

                public static bool GetBordersRightEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// Top side: the same border test.
                /// </summary>
                public static bool GetBordersTopEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersTopEnabled(designer, borderObject);
                }

                public static bool GetBordersTopEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// Bottom side: the same border test.
                /// </summary>
                public static bool GetBordersBottomEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersBottomEnabled(designer, borderObject);
                }

                public static bool GetBordersBottomEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// Shadow: the same border test, so the shadow control follows the border's
                /// availability.
                /// </summary>
                public static bool GetBordersShadowEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersShadowEnabled(designer, borderObject);
                }

                public static bool GetBordersShadowEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// This fill-brush state is decided by the border value, not by GetBrush.
                /// GetFillBrushEnabled below is the variant that checks the brush.
                /// </summary>
                public static bool GetBordersFillBrushEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersFillBrushEnabled(designer, borderObject);
                }

                public static bool GetBordersFillBrushEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// Border color: enabled when a border object exists.
                /// </summary>
                public static bool GetBordersColorEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersColorEnabled(designer, borderObject);
                }

                public static bool GetBordersColorEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// Border style: enabled when a border object exists.
                /// </summary>
                public static bool GetBordersStyleEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var borderObject = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBorder();

                    return GetBordersStyleEnabled(designer, borderObject);
                }

                public static bool GetBordersStyleEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }


                /// <summary>
                /// Unlike the border queries, this one fetches the brush, with non-StiBrush results
                /// turned into null by the "as" cast.
                /// </summary>
                public static bool GetFillBrushEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var brush = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetBrush() as StiBrush;

                    return GetFillBrushEnabled(designer, brush);
                }

                /// <summary>
                /// True only when a report is loaded and the brush passed in is non-null.
                /// </summary>
                public static bool GetFillBrushEnabled(StiWpfDesignerControl designer, StiBrush brush)
                {
                    if (designer.Report == null) return false;

                    return brush != null;
                }


                /// <summary>
                /// A general border check with only the two-argument form, for callers that already
                /// hold the border value.
                /// </summary>
                public static bool GetBorderEnabled(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;

                    return borderObject != null;
                }

                #endregion
                #endregion
            }

            #endregion
        }

        #endregion

        #region TextFormat

        /// <summary>
        /// Text format commands and their toolbar states.
        /// </summary>
        public sealed class TextFormat
        {
            #region Methods

            /// <summary>
            /// Opens the format editor on the first selected component that implements
            /// IStiTextFormat. If the user confirms, the edited format is copied onto every
            /// selected component that implements the interface. Selected components without a text
            /// format are left untouched.
            /// </summary>
            public static void InvokeTextFormatDialog(StiWpfDesignerControl designer)
            {
                try
                {
                    // The undo point is taken before the dialog opens, so it is recorded whether
                    // or not the user confirms.
                    designer.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);

                    var selected = designer.GetSelected();

                    StiComponent component = null;
                    // The foreach casts each selected item to StiComponent, and the first
                    // IStiTextFormat match wins. For example, with one component lacking a text
                    // format selected first and then two that have one, the first of those two
                    // seeds the editor.
                    foreach (StiComponent obj in selected)
                    {
                        if (obj is IStiTextFormat)
                        {
                            component = obj;
                            break;
                        }
                    }
                    // The editor works on the found component's own format object, and its
                    // TextFormat is read back from that component after confirmation.
                    var window = new StiTextFormatEditorWindow(component as IStiTextFormat);
                    // The owner window is found through the component's report designer control,
                    // not through the designer argument.
                    window.Owner = StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);
                    // ShowDialog returns a nullable bool, and comparing with true treats both
                    // cancel (false) and null as "do not apply".
                    if (window.ShowDialog() == true)
                    {
                        foreach (StiComponent comp in selected)
                        {
                            var textFormat = comp as IStiTextFormat;
                            if (textFormat != null)
                            {
                                // Each target receives the result of Clone() on the edited format,
                                // cast to StiFormatService. The edited component is also in the
                                // selection, so it gets its own cloned value assigned back.
                                textFormat.TextFormat = (StiFormatService)((IStiTextFormat)component).TextFormat.Clone();
                            }
                        }
                        // Refresh runs only when changes were applied. A cancelled dialog leaves
                        // the view as it was.
                        designer.Refresh();
                    }
                }
                catch (Exception exception)
                {
                    StiWpfExceptionProvider.Show(exception);
                }
            }

            /// <summary>
            /// Each preset command builds a new format service with its default settings and passes
            /// it to InvokeTextFormat.
            /// </summary>
            public static void InvokeGeneralTextFormat(StiWpfDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiGeneralFormatService());
            }

            public static void InvokeNumberTextFormat(StiWpfDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiNumberFormatService());
            }

            public static void InvokeCurrencyTextFormat(StiWpfDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiCurrencyFormatService());
            }

            public static void InvokeDateTextFormat(StiWpfDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiDateFormatService());
            }

            public static void InvokeTimeTextFormat(StiWpfDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiTimeFormatService());
            }

            public static void InvokePercentageTextFormat(StiWpfDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiPercentageFormatService());
            }

            /// <summary>
            /// The boolean preset works like the others: a new StiBooleanFormatService with default
            /// settings.
            /// </summary>
            public static void InvokeBooleanTextFormat(StiWpfDesignerControl designer)
            {
                InvokeTextFormat(designer, new StiBooleanFormatService());
            }

            /// <summary>
            /// Applies a ready-made format service through the current page's SetTextFormat, with
            /// no dialog. It records an undo point, then redraws and raises the
            /// selected-objects-changed notification.
            /// </summary>
            public static void InvokeTextFormat(StiWpfDesignerControl designer, StiFormatService service)
            {
                try
                {
                    // The undo point is saved before SetTextFormat, so undo returns to the format
                    // in place before this call.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "TextFormat"), true);
                    ((StiContainer)designer.Report.GetCurrentPage()).SetTextFormat(service);

                    designer.Refresh();
                    // Raised after Refresh, so handlers run once the designer has been redrawn
                    // with the new format.
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception exception)
                {
                    StiWpfExceptionProvider.Show(exception);
                }
            }

            #endregion

            #region States

            /// <summary>
            /// State queries for the text format toolbar: the caption and which format controls are
            /// enabled.
            /// </summary>
            public sealed class States
            {
                #region Methods

                #region GetTextFormatString

                /// <summary>
                /// Fetches the current format service from the page and defers to the overload
                /// below for the caption.
                /// </summary>
                public static string GetTextFormatString(StiWpfDesignerControl designer)
                {
                    var service = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetTextFormat();

                    return GetTextFormatString(designer, service);
                }

                /// <summary>
                /// A null service gives the localized generic toolbar caption. Otherwise the
                /// caption is the service's ServiceName, for example the name of a number format
                /// service.
                /// </summary>
                public static string GetTextFormatString(StiWpfDesignerControl designer, StiFormatService service)
                {
                    return service == null ? StiLocalization.Get("Toolbars", "ToolbarTextFormat") : service.ServiceName;
                }


                /// <summary>
                /// The text format control is enabled when a report is loaded and the current page
                /// yields a format service.
                /// </summary>
                public static bool GetTextFormatEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var service = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetTextFormat();

                    return GetTextFormatEnabled(designer, service);
                }

                /// <summary>
                /// Same result as the designer-only overload, for callers that already fetched the
                /// service.
                /// </summary>
                public static bool GetTextFormatEnabled(StiWpfDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null) return false;

                    return service != null;
                }


                /// <summary>
                /// Date/time format options use the same test as the general control: they depend
                /// only on a service being present, not on its kind.
                /// </summary>
                public static bool GetDateTimeFormatEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var service = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetTextFormat();

                    return GetDateTimeFormatEnabled(designer, service);
                }

                /// <summary>
                /// True when a report is loaded and any non-null service is passed, whatever its
                /// type.
                /// </summary>
                public static bool GetDateTimeFormatEnabled(StiWpfDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null) return false;

                    return service != null;
                }


                /// <summary>
                /// Currency symbol controls follow the same presence test.
                /// </summary>
                public static bool GetCurrencySymbolEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var service = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetTextFormat();

                    return GetCurrencySymbolEnabled(designer, service);
                }

                /// <summary>
                /// Like the date/time check, any non-null service enables it, not only a currency
                /// service.
                /// </summary>
                public static bool GetCurrencySymbolEnabled(StiWpfDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null) return false;

                    return service != null;
                }

                #endregion
                #endregion
            }

            #endregion
        }

        #endregion

        #region Account

        /// <summary>
        /// States for the account related commands.
        /// </summary>
        public sealed class Account
        {
            #region States

            public sealed class States
            {
                #region Methods

                #region Get

                /// <summary>
                /// Share depends only on a report being loaded. The selection plays no part.
                /// </summary>
                public static bool GetShareEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                /// <summary>
                /// Publish uses the same test as share.
                /// </summary>
                public static bool GetPublishEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                #endregion
                #endregion
            }

            #endregion
        }

        #endregion

        #region Style

        /// <summary>
        /// Style commands: conditions editor, style designer and applying a chosen style to the
        /// selection.
        /// </summary>
        public sealed class Style
        {
            #region Methods

            /// <summary>
            /// Edits conditions for the selected components on the current page. When nothing is
            /// selected, it edits them for the page itself.
            /// </summary>
            public static void InvokeConditions(StiWpfDesignerControl designer)
            {
                try
                {
                    // With no report loaded there is nothing to edit, so the method returns before
                    // any dialog is built.
                    if (designer.Report == null) return;

                    StiComponentsCollection selectedComps;
                    // Falls back to a one-item collection holding the current page. This
                    // guarantees the collection has an element at index zero for the editor below.
                    if (designer.SelectedComponentsOnPage.Count > 0)
                        selectedComps = designer.SelectedComponentsOnPage;
                    else
                    {
                        selectedComps = new StiComponentsCollection();
                        selectedComps.Add(designer.Report.GetCurrentPage());
                    }

                    // GetConditions fills this hashtable through ref. The same table must be
                    // passed to SetConditions after the dialog, together with the same collection
                    // and conditions.
                    Hashtable hash = new Hashtable();
                    var conditions = Stimulsoft.Report.Helpers.StiConditionsHelper.GetConditions(selectedComps, ref hash);

                    // The editor gets the report, the gathered conditions and the first component
                    // of the collection.
                    var form = new Report.WpfDesign.Design.StiConditionsEditorWindow(designer.Report, conditions, selectedComps[0]);
                    form.Owner = StiWindowHelper.FindWindow(designer);

                    // Conditions are written back only on confirmation. A cancelled dialog
                    // discards whatever the editor changed.
                    if (form.ShowDialog() == true)
                    {
                        Stimulsoft.Report.Helpers.StiConditionsHelper.SetConditions(selectedComps, conditions, hash);
                    }

                    // Unlike the text format dialog, the refresh and selection notification run
                    // whether the dialog was confirmed or cancelled.
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception error)
                {
                    StiWpfExceptionProvider.Show(error);
                }
            }

            /// <summary>
            /// Convenience overload: passing null makes the owner window come from the designer
            /// itself.
            /// </summary>
            public static void InvokeStyleDesigner(StiWpfDesignerControl designer)
            {
                InvokeStyleDesigner(designer, null);
            }

            /// <summary>
            /// Opens the style designer on the report's Styles collection. When the user confirms,
            /// the styles are reapplied to the report and the view and property grid are updated.
            /// </summary>
            public static void InvokeStyleDesigner(StiWpfDesignerControl designer, Window ownerWindow)
            {
                try
                {
                    var form = new Styles.StiStyleDesigner(designer, designer.Report, designer.Report.Styles);
                    // An explicit owner takes precedence. Otherwise the window hosting the
                    // designer is used.
                    form.Owner = ownerWindow == null ? StiWindowHelper.FindWindow(designer) : ownerWindow;
                    if (form.ShowDialog() == true)
                    {
                        // The order matters: styles are applied to the report first, then the
                        // designer is redrawn, then the property grid is reloaded with the
                        // selection so it shows the restyled values.
                        designer.Report.ApplyStyles();
                        designer.Refresh();
                        designer.AddSelectedToPropertyGrid();
                    }
                }
                catch (Exception exception)
                {
                    StiWpfExceptionProvider.Show(exception);
                }

            }

            /// <summary>
            /// Applies one style to every selected component on the page, choosing how by component
            /// type. Charts, maps, gauges, cross-tabs and tables use their own style properties.
            /// Any other component gets ComponentStyle set to the style's name, or cleared when the
            /// style is null.
            /// </summary>
            public static void InvokeSelectStyle(StiWpfDesignerControl designer, StiBaseStyle style)
            {
                try
                {
                    if (designer.Report == null) return;
                    // The undo point comes before the loop, so all components changed below are
                    // undone together as one step.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Style"), true);

                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                    {
                        // For charts, a named StiChartStyle is applied through a custom style
                        // built from its name. Any other style is cast with "as" to IStiChartStyle
                        // and passed to ApplyStyle.
                        if (comp is StiChart)
                        {
                            StiChart mp = (StiChart)comp;
                            if (style is StiChartStyle)
                            {
                                mp.CustomStyleName = style.Name;
                                mp.Core.ApplyStyle(new StiCustomStyle(style.Name));
                            }
                            else
                                mp.Core.ApplyStyle((style as IStiChartStyle));
                        }

                        else if (comp is StiMap)
                        {
                            StiMap mp = (StiMap)comp;
                            // A StiMapStyleFX sets the built-in map style by its id and clears
                            // ComponentStyle so the two do not compete. Any other style is
                            // assigned by name.
                            if (style is StiMapStyleFX)
                            {
                                mp.MapStyle = ((StiMapStyleFX)style).StyleId;
                                mp.ComponentStyle = string.Empty;
                            }
                            else
                                mp.ComponentStyle = style.Name;

                        }
                        else if (comp is StiGauge)
                        {
                            StiGauge gauge = (StiGauge)comp;
                            // IStiGaugeStyle is tested first, so a style matching both branches is
                            // cloned into gauge.Style, and CustomStyleName is cleared. Only a
                            // StiGaugeStyle that is not an IStiGaugeStyle is linked by name.
                            if (style is IStiGaugeStyle)
                            {
                                gauge.Style = (IStiGaugeStyle)style.Clone();
                                gauge.CustomStyleName = null;
                            }
                            else if (style is StiGaugeStyle)
                                gauge.CustomStyleName = style.Name;
                        }
                        else if (comp is StiCrossTab)
                        {
                            StiCrossTab ct = (StiCrossTab)comp;
                            // A null style clears the cross-tab's named style.
                            if (style == null)
                            {
                                ct.CrossTabStyle = null;
                            }
                            else if (style is StiCrossTabStyle)
                            {
                                StiCrossTabStyle st = (StiCrossTabStyle)style;

                                // An unnamed cross-tab style is matched by color against
                                // StiOptions.Designer.CrossTab.StyleColors, and the first equal
                                // entry gives the index. For example, if st.Color equals
                                // colors[2], CrossTabStyleIndex becomes 2. With no match, nothing
                                // changes.
                                if (String.IsNullOrEmpty(st.Name))
                                {
                                    Color[] colors = StiOptions.Designer.CrossTab.StyleColors;
                                    for (int i = 0; i < colors.Length; i++)
                                        if (colors[i] == st.Color)
                                        {
                                            ct.CrossTabStyleIndex = i;
                                            break;
                                        }
                                }
                                else
                                    ct.CrossTabStyle = st.Name;
                            }
                        }

                        else if (comp is StiTable)
                        {
                            StiTable tab = (StiTable)comp;
                            // Tables accept only StiTableStyleFX, which is cloned through
                            // StiService. Other style types leave the table unchanged.
                            if (style is StiTableStyleFX)
                            {
                                tab.TableStyleFX = (StiTableStyleFX)((StiService)style).Clone();
                            }
                        }
                        else if (style == null)
                        {
                            comp.ComponentStyle = String.Empty;
                        }
                        else
                        {
                            // Any non-null style, whatever its type, is linked by name.
                            comp.ComponentStyle = style.Name;
                        }
                    }

                    // Redraw and notify once after the whole selection has been updated, not once
                    // per component.
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception exception)
                {
                    StiWpfExceptionProvider.Show(exception);
                }
            }

            #endregion

            #region States

            public sealed class States
            {
                #region Methods

                #region GetEnabled

                /// <summary>
                /// The style designer is enabled when a report is loaded and it is not in
                /// page-designer mode.
                /// </summary>
                public static bool GetStyleDesignerEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// Copy style uses the same test as the style designer.
                /// </summary>
                public static bool GetCopyStyleEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                /// <summary>
                /// False when the selection is null, when it is a single page or the report alone,
                /// or in page-designer mode. Otherwise true when at least one object is selected.
                /// For example, a page plus a text box gives Length 2, so it is enabled.
                /// </summary>
                public static bool GetStylesEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    // The single-item check excludes a lone page or report only. A page selected
                    // together with other objects passes through to the length test.
                    if (designer.SelectedObjects == null || ((designer.SelectedObjects.Length == 1) && ((designer.SelectedObjects[0] is StiPage) || (designer.SelectedObjects[0] is StiReport))) || designer.Report.IsPageDesigner)
                    {
                        return false;
                    }

                    return designer.SelectedObjects.Length > 0;
                }

                /// <summary>
                /// Same shape as GetStylesEnabled, but a lone page is allowed, which matches
                /// InvokeConditions falling back to the page. Only a lone report, a null selection
                /// or page-designer mode disable it.
                /// </summary>
                public static bool GetConditionsEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.SelectedObjects == null || ((designer.SelectedObjects.Length == 1) && (designer.SelectedObjects[0] is StiReport)) || designer.Report.IsPageDesigner)
                    {
                        return false;
                    }

                    return designer.SelectedObjects.Length > 0;
                }

                #endregion

                #endregion
            }

            #endregion
        }

        #endregion

        #region DockStyle

        public sealed partial class DockStyle
        {
            #region Methods

            /// <summary>
            /// Converts the flags into one StiDockStyle and applies it to the current page. When
            /// several flags are set, the first true one in the order bottom, top, left, right,
            /// fill wins. For example, left and top both true gives Top, and no flag set gives
            /// None.
            /// </summary>
            public static void SetDockStyle(StiWpfDesignerControl designer, bool fill, bool none, bool left, bool right, bool top, bool bottom)
            {
                try
                {
                    // With no report loaded the method returns before any dock style is computed
                    // or applied.
                    if (designer.Report == null) return;

                    // None is the starting value, so it is kept whenever none of the tested flags
                    // is true.
                    var ds = StiDockStyle.None;

                    if (bottom) ds = StiDockStyle.Bottom;
                    else if (top) ds = StiDockStyle.Top;
                    else if (left) ds = StiDockStyle.Left;
                    else if (right) ds = StiDockStyle.Right;
                    else if (fill) ds = StiDockStyle.Fill;

                    ((StiContainer)designer.Report.GetCurrentPage()).SetDockStyle(ds);
                    // Redraw first, then notify, so handlers see the updated layout.
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception exception)
                {
                    StiWpfExceptionProvider.Show(exception);
                }
            }

            /// <summary>
            /// Each dock command saves a localized undo point before SetDockStyle. The undo point
            /// is in the wrapper because SetDockStyle saves none itself.
            /// </summary>
            public static void InvokeDockStyleFill(StiWpfDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleFill"), true);
                SetDockStyle(designer, true, false, false, false, false, false);
            }

            public static void InvokeDockStyleNone(StiWpfDesignerControl designer)
            {
                // The None command sets only the none flag, and the cascade then keeps the default
                // None.
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleNone"), true);
                SetDockStyle(designer, false, true, false, false, false, false);
            }

            public static void InvokeDockStyleTop(StiWpfDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleTop"), true);
                SetDockStyle(designer, false, false, false, false, true, false);
            }

            public static void InvokeDockStyleLeft(StiWpfDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleLeft"), true);
                SetDockStyle(designer, false, false, true, false, false, false);
            }

            public static void InvokeDockStyleBottom(StiWpfDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleBottom"), true);
                SetDockStyle(designer, false, false, false, false, false, true);
            }

            public static void InvokeDockStyleRight(StiWpfDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleRight"), true);
                SetDockStyle(designer, false, false, false, true, false, false);
            }

            #endregion

            #region States

            public sealed partial class States
            {
                #region Methods

                #region Get

                /// <summary>
                /// GetDockStyle returns an object. Null means the page has no dock style to report,
                /// and the state is unchecked.
                /// </summary>
                public static bool GetDockStyleFillChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    // The conditional repeats the report check, so the page lookup never runs
                    // without a report.
                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    if (res == null) return false;

                    // The unboxing cast needs a boxed StiDockStyle. A value of any other type
                    // would throw here.
                    var ds = (StiDockStyle)res;

                    // Checked only when the page's dock style is exactly Fill.
                    return ds == StiDockStyle.Fill;
                }

                public static bool GetDockStyleNoneChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    if (res == null) return false;

                    var ds = (StiDockStyle)res;

                    // None is checked when the page reports StiDockStyle.None, which differs from
                    // a null result, which leaves every item unchecked.
                    return ds == StiDockStyle.None;
                }

                public static bool GetDockStyleLeftChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    if (res == null) return false;

                    var ds = (StiDockStyle)res;

                    return ds == StiDockStyle.Left;
                }

                public static bool GetDockStyleRightChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    if (res == null) return false;

                    var ds = (StiDockStyle)res;

                    return ds == StiDockStyle.Right;
                }

                public static bool GetDockStyleTopChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    if (res == null) return false;

                    var ds = (StiDockStyle)res;

                    return ds == StiDockStyle.Top;
                }

                public static bool GetDockStyleBottomChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    if (res == null) return false;

                    var ds = (StiDockStyle)res;

                    return ds == StiDockStyle.Bottom;
                }


                /// <summary>
                /// Each Enabled query tests only whether the current page yields a dock style,
                /// regardless of its value.
                /// </summary>
                public static bool GetDockStyleFillEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    return res != null;
                }

                public static bool GetDockStyleNoneEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    return res != null;
                }

                public static bool GetDockStyleLeftEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    return res != null;
                }

                public static bool GetDockStyleRightEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    return res != null;
                }

                public static bool GetDockStyleTopEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    var res = designer.Report == null ? null : ((StiContainer)designer.Report.GetCurrentPage()).GetDockStyle();
                    return res != null;
                }

                #endregion
                #endregion
            }

            #endregion
        }

        #endregion
    }
}
