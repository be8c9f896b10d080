/*
 * Holds the logic behind the designer's formatting commands. Nested static States classes answer
 * whether the border, fill, text-format and account commands are enabled, and the Invoke methods
 * open editors or apply changes to the current selection or page. Most state queries come in
 * pairs: a designer-only overload reads the value from designer.Report's current page (GetBorder,
 * GetBrush or GetTextFormat) and passes it to an overload that takes the value directly, so a
 * caller that already holds the value can skip the lookup. Every Invoke method catches its
 * exceptions and passes them to StiExceptionProvider.Show instead of letting them reach the
 * caller. Edits usually begin with designer.UndoRedoSave and end with designer.Refresh and
 * InvokeSelectedObjectsChanged, so the change can be undone and the UI shows the new state.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.App.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components.TextFormats.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Editor;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Interaction;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region Methods
        public sealed partial class Borders
        {
            #region Classes.States
            public sealed partial class States
            {
                /// <summary>
                /// The "all borders" command needs only a border object: it is enabled whenever
                /// borderObject is non-null and IsNotAvailable does not reject the designer. Unlike
                /// the side commands, frame-type borders are accepted here.
                /// </summary>
                public static bool GetBordersAllEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null;
                }



                /// <summary>
                /// Reads the border from the current page and delegates to the two-argument
                /// overload. Both null-conditional operators make a missing report produce a null
                /// border, which gives false.
                /// </summary>
                public static bool GetBordersNoneEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage()?.GetBorder();

                    return GetBordersNoneEnabled(designer, borderObject);
                }

                /// <summary>
                /// Has the same rule as the "all borders" command: any non-null border object,
                /// frame-type borders included, enables "no borders".
                /// </summary>
                public static bool GetBordersNoneEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null;
                }



                /// <summary>
                /// The side commands (left, right, top, bottom) follow one pattern. They are
                /// disabled when the border implements IStiBorderFrame, because that kind of border
                /// is not switched side by side here. When designer.Report is null, the whole chain
                /// after ?. gives null, and the delegate then returns false.
                /// </summary>
                public static bool GetBordersLeftEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    // Returns early for frame borders. The overload it calls checks the same
                    // condition again, so callers that pass a border directly get the same result.
                    if (borderObject is IStiBorderFrame)
                        return false;

                    return GetBordersLeftEnabled(designer, borderObject);
                }

                /// <summary>
                /// Enabled only for a non-null border that is not an IStiBorderFrame. Example: a
                /// plain StiBorder returns true, and a frame border or null returns false.
                /// </summary>
                public static bool GetBordersLeftEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null && !(borderObject is IStiBorderFrame);
                }



                /// <summary>
                /// Uses the same lookup and frame exclusion as the left-side query, this time for
                /// the right side.
                /// </summary>
                public static bool GetBordersRightEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    if (borderObject is IStiBorderFrame)
                        return false;

                    return GetBordersRightEnabled(designer, borderObject);
                }

                public static bool GetBordersRightEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null && !(borderObject is IStiBorderFrame);
                }



                /// <summary>
                /// Uses the same lookup and frame exclusion as the left-side query, this time for
                /// the top side.
                /// </summary>
                public static bool GetBordersTopEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    if (borderObject is IStiBorderFrame)
                        return false;

                    return GetBordersTopEnabled(designer, borderObject);
                }

                public static bool GetBordersTopEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null && !(borderObject is IStiBorderFrame);
                }



                /// <summary>
                /// Uses the same lookup and frame exclusion as the left-side query, this time for
                /// the bottom side.
                /// </summary>
                public static bool GetBordersBottomEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    if (borderObject is IStiBorderFrame)
                        return false;

                    return GetBordersBottomEnabled(designer, borderObject);
                }

                public static bool GetBordersBottomEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null && !(borderObject is IStiBorderFrame);
                }



                /// <summary>
                /// The shadow query reads the page border and hands it to the overload below, which
                /// applies its own availability rule.
                /// </summary>
                public static bool GetBordersShadowEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    return GetBordersShadowEnabled(designer, borderObject);
                }

                /// <summary>
                /// This overload does not call IsNotAvailable. It checks only for a null report and
                /// for an active inplace editor.
                /// </summary>
                public static bool GetBordersShadowEnabled(StiDesignerControl designer, object borderObject)
                {
                    // While StiInplaceEditor is active, the shadow command is disabled even if a
                    // valid border is present.
                    if (designer.Report == null || StiInplaceEditor.IsEditorActivated)
                        return false;

                    // Shadow settings apply only to a full StiBorder or a StiSimpleShadow object.
                    // Any other border type, including frame borders, disables the command.
                    return borderObject is StiBorder || borderObject is StiSimpleShadow;
                }



                /// <summary>
                /// The border fill-brush command is enabled for any non-null border object that the
                /// page returns.
                /// </summary>
                public static bool GetBordersFillBrushEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    return GetBordersFillBrushEnabled(designer, borderObject);
                }

                /// <summary>
                /// Has no type filter: any non-null borderObject enables the fill brush.
                /// </summary>
                public static bool GetBordersFillBrushEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null;
                }



                /// <summary>
                /// The border color command is enabled for any non-null border object. Frame
                /// borders are not excluded here.
                /// </summary>
                public static bool GetBordersColorEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    return GetBordersColorEnabled(designer, borderObject);
                }

                public static bool GetBordersColorEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null;
                }



                /// <summary>
                /// The border style command reads the page border and delegates to the overload
                /// below.
                /// </summary>
                public static bool GetBordersStyleEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    return GetBordersStyleEnabled(designer, borderObject);
                }

                /// <summary>
                /// The style query excludes frame borders, like the side queries and unlike the
                /// color and fill queries.
                /// </summary>
                public static bool GetBordersStyleEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // Example: an IStiBorderFrame border returns false before the null check, so
                    // only non-frame borders reach the final test.
                    if (borderObject is IStiBorderFrame)
                        return false;

                    return borderObject != null;
                }



                /// <summary>
                /// Reads the current page brush and casts it with "as". Any value that is not a
                /// StiBrush becomes null and disables the command.
                /// </summary>
                public static bool GetFillBrushEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // When there is no report, brush is null and the delegate returns false,
                    // unless IsNotAvailable has already returned false.
                    var brush = designer.Report != null ? designer.Report.GetCurrentPage().GetBrush() as StiBrush : null;

                    return GetFillBrushEnabled(designer, brush);
                }

                /// <summary>
                /// The fill command is enabled when a brush exists and the first selected component
                /// does not get its fill from an expression or from a chart style.
                /// </summary>
                public static bool GetFillBrushEnabled(StiDesignerControl designer, StiBrush brush)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // Only comps[0] is inspected. Other selected components cannot disable the
                    // command, and an empty selection skips all component checks.
                    var comps = designer.SelectedComponentsOnPage;
                    if (comps.Count > 0)
                    {
                        // Each interface check pairs with the property name that
                        // StiAppExpressionHelper looks up. When the color or brush comes from an
                        // expression, a direct fill edit is not allowed.
                        var component = comps[0];

                        if (component is IStiBackColor && StiAppExpressionHelper.IsExpressionSpecified(component, "BackColor"))
                            return false;

                        if (component is IStiBackgroundColor && StiAppExpressionHelper.IsExpressionSpecified(component, "BackgroundColor"))
                            return false;

                        if (component is IStiBrush && StiAppExpressionHelper.IsExpressionSpecified(component, "Brush"))
                            return false;

                        // A chart that applies its style controls its own fill, so the command is
                        // disabled even when a brush is available.
                        var chart = component as StiChart;
                        if (chart != null && chart.AllowApplyStyle)
                            return false;
                    }

                    // Reached when no component rule has disabled the command, so the result
                    // depends only on whether a StiBrush was found.
                    return brush != null;
                }
            }
            #endregion
        }
        #endregion

        #region Methods
        /// <summary>
        /// Commands that edit text and value formatting for the selection, plus their enabled-state
        /// queries.
        /// </summary>
        public sealed class TextFormat
        {
            #region Methods
            /// <summary>
            /// Opens a modal format editor. It prefers a text format and otherwise uses a number
            /// (value) format taken from the selected components, then writes the edited result to
            /// the current page.
            /// </summary>
            public static void InvokeTextFormatDialog(StiDesignerControl designer)
            {
                try
                {
                    // Records an undo point before the dialog opens, so the change can be rolled
                    // back. A second UndoRedoSave runs after the dialog returns OK.
                    designer.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);

                    // Text Format

                    var textFormat = designer
                        .GetSelected()
                        .ToList()
                        .Where(c => c.GetFirstFormatObject() is IStiTextFormat)
                        .Select(c => c.GetFirstFormatObject())
                        .FirstOrDefault() as IStiTextFormat;

                    // The first selected component whose first format object is an IStiTextFormat
                    // supplies the object to edit. The Where clause keeps only components of that
                    // kind, so the "as" cast succeeds whenever one exists.
                    if (textFormat != null)
                    {
                        // The using block disposes the form once the modal dialog closes, on both
                        // OK and cancel.
                        using (var form = new StiTextFormatEditorForm(textFormat, designer))
                        {
                            designer?.AddOwnedForm(form);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                // After OK, the report is marked modified and the TextFormat read
                                // from textFormat is applied to the current page through
                                // SetTextFormat.
                                designer.UndoRedoSave(StiLocalization.Get("Buttons", "Duplicate"));
                                designer.Report.IsModified = true;

                                // The result goes to the object returned by GetCurrentPage, not
                                // back to the component the format came from.
                                var component = designer.Report.GetCurrentPage();
                                component.SetTextFormat(textFormat.TextFormat);

                                designer.Refresh();
                                designer.InvokeSelectedObjectsChanged();
                            }
                        }
                        // Redraws the builder whether the dialog was confirmed or cancelled.
                        designer.Builder.Redraw();
                    }
                    else
                    {
                        // Value Format

                        var valueFormat = designer
                            .GetSelected()
                            .ToList()
                            .Where(c => c.GetFirstFormatObject() is IStiNumberFormat)
                            .Select(c => c.GetFirstFormatObject())
                            .FirstOrDefault() as IStiNumberFormat;

                        // This branch runs only when no selected component has a text format. If
                        // no component has a number format either, valueFormat is null and that
                        // null is passed to the form.
                        using (var form = new StiTextFormatEditorForm(valueFormat, designer))
                        {
                            designer?.AddOwnedForm(form);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                designer.UndoRedoSave(StiLocalization.Get("Buttons", "Duplicate"));
                                designer.Report.IsModified = true;

                                var component = designer.Report.GetCurrentPage();
                                // Applies the edited ValueFormat to the current page through
                                // SetNumberFormat, mirroring the text-format branch.
                                component.SetNumberFormat(valueFormat.ValueFormat);

                                designer.Refresh();
                                designer.InvokeSelectedObjectsChanged();
                            }
                        }
                        // Like the text-format branch, redraws the builder after the dialog
                        // closes, whatever its result.
                        designer.Builder.Redraw();
                    }
                }
                catch (Exception e)
                {
                    // Any exception from either branch, including from the dialog, is shown to the
                    // user instead of being thrown on.
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Each of these one-line commands creates a new format service of a fixed kind and
            /// passes it to InvokeTextFormat, so every call applies a new instance.
            /// </summary>
            public static void InvokeGeneralTextFormat(StiDesignerControl designer)
            {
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
            /// Applies the given format service to the current page with no dialog. An undo point
            /// is saved first, and the UI is refreshed afterwards.
            /// </summary>
            public static void InvokeTextFormat(StiDesignerControl designer, StiFormatService service)
            {
                try
                {
                    // The undo point must be saved before SetTextFormat, so that it holds the
                    // state before the change.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "TextFormat"), true);
                    // A null designer.Report throws here, and the catch block below shows the
                    // error.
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

            #region Classes.States
            /// <summary>
            /// Enabled-state and caption queries for the text-format commands.
            /// </summary>
            public sealed class States
            {
                #region Methods
                /// <summary>
                /// When designer.Report is null, the null-conditional chain produces a null
                /// service, so the caption falls back to the localized toolbar text.
                /// </summary>
                public static string GetTextFormatString(StiDesignerControl designer)
                {
                    var service = designer.Report?.GetCurrentPage().GetTextFormat();

                    return GetTextFormatString(designer, service);
                }
                public static string GetTextFormatString(StiDesignerControl designer, StiFormatService service)
                {
                    // Example: with no format service, the caption is the localized
                    // ToolbarTextFormat string. With a currency service, it is that service's
                    // ServiceName.
                    if (service == null)
                        return StiLocalization.Get("Toolbars", "ToolbarTextFormat");
                    else
                        return service.ServiceName;
                }



                /// <summary>
                /// The format commands are enabled only when a report exists and the current page
                /// returns a format service. The kind of service is not checked.
                /// </summary>
                public static bool GetTextFormatEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var service = designer.Report?.GetCurrentPage().GetTextFormat();

                    return GetTextFormatEnabled(designer, service);
                }
                /// <summary>
                /// Checks designer.Report again because this overload can be called directly,
                /// without the lookup overload.
                /// </summary>
                public static bool GetTextFormatEnabled(StiDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null)
                        return false;

                    return service != null;
                }



                /// <summary>
                /// Uses the same rule as GetTextFormatEnabled: any non-null service enables
                /// date-time formatting, whatever its type.
                /// </summary>
                public static bool GetDateTimeFormatEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var service = designer.Report?.GetCurrentPage().GetTextFormat();

                    return GetDateTimeFormatEnabled(designer, service);
                }
                public static bool GetDateTimeFormatEnabled(StiDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null)
                        return false;

                    return service != null;
                }



                /// <summary>
                /// Uses the same rule as the other format queries: the currency symbol command is
                /// enabled for any non-null service, not only a currency one.
                /// </summary>
                public static bool GetCurrencySymbolEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var service = designer.Report?.GetCurrentPage().GetTextFormat();

                    return GetCurrencySymbolEnabled(designer, service);
                }
                public static bool GetCurrencySymbolEnabled(StiDesignerControl designer, StiFormatService service)
                {
                    if (designer.Report == null)
                        return false;

                    return service != null;
                }
                #endregion
            }
            #endregion
        }
        #endregion

        #region Methods
        /// <summary>
        /// Enabled-state queries for the account commands.
        /// </summary>
        public sealed class Account
        {
            #region Classes.States
            public sealed class States
            {
                /// <summary>
                /// Each of the four account queries returns true exactly when a report is loaded.
                /// </summary>
                public static bool GetShareEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }



                public static bool GetSchedulerEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }



                public static bool GetPublishEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }



                public static bool GetReportPreviewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }
            }
            #endregion
        }
        #endregion

        #region Methods
        public sealed partial class Style
        {
            #region Methods
            /// <summary>
            /// Opens the interaction editor for the first selected component, or for the current
            /// page when nothing is selected.
            /// </summary>
            public static void InvokeInteraction(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null)
                        return;

                    // Takes the first selected component. When the selection is empty,
                    // FirstOrDefault gives null and the current page is used instead.
                    var component = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                    if (component == null) component = designer.Report.GetCurrentPage();

                    // Dashboard elements and dashboards are edited through StiInplaceEditor
                    // instead of a modal form.
                    if (component is IStiElement || component is IStiDashboard)
                    {
                        StiInplaceEditor.OnInteractionEditorClick(component);
                    }
                    else
                    {
                        // The form opens on its PageBookmark tab. The designer is refreshed only
                        // when the user confirms with OK.
                        using (StiInteractionEditorForm form = new StiInteractionEditorForm(component, StiInteractionEditorForm.StartTab.PageBookmark))
                        {
                            designer?.AddOwnedForm(form);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                designer.Refresh();
                                designer.InvokeSelectedObjectsChanged();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Edits conditions. A dashboard element uses its own conditions editor when the
            /// factory supplies one; otherwise the shared conditions editor is used for the
            /// selected components or the current page.
            /// </summary>
            public static void InvokeConditions(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null)
                        return;

                    // SelectedObject is checked here, not SelectedComponentsOnPage. This path only
                    // handles a single element.
                    if (designer.SelectedObject is IStiElement)
                    {
                        // When the factory returns null, control falls through to the general
                        // conditions editor below.
                        var elementForm = StiDashboardDesignAssembly.GetElementConditionsEditorFormFactory((IStiElement)designer.SelectedObject);
                        if (elementForm != null)
                        {
                            var formWithInterface = elementForm as System.Windows.Forms.Form;
                            designer?.AddOwnedForm(formWithInterface);
                            elementForm.ShowDialog();
                            designer?.Refresh();
                            designer?.Builder.Redraw();

                            // Returns so that the general editor does not open a second time for
                            // the same element.
                            return;
                        }
                    }

                    // originalConditions is filled by GetConditions and later passed to
                    // SetConditions, together with the edited collection.
                    StiComponentsCollection comps = null;
                    StiConditionsCollection conditions = null;
                    Hashtable originalConditions = new Hashtable();
                    if (designer.SelectedComponentsOnPage.Count > 0)
                    {
                        comps = designer.SelectedComponentsOnPage;
                    }
                    else
                    {
                        // With nothing selected, the current page is wrapped in a one-item
                        // collection, so comps[0] below always exists.
                        comps = new StiComponentsCollection { designer.Report.GetCurrentPage() };
                    }

                    // Builds the combined conditions collection for all components and records
                    // their originals through the ref parameter.
                    conditions = StiConditionsHelper.GetConditions(comps, ref originalConditions);

                    // The editor receives the report, the shared conditions and the first
                    // component as context.
                    using (var form = new StiConditionsEditorForm(designer.Report, conditions, comps[0]))
                    {
                        designer?.AddOwnedForm(form);
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            // Conditions are written back only on OK. A cancelled dialog leaves
                            // the components as they were.
                            StiConditionsHelper.SetConditions(comps, conditions, originalConditions);
                        }
                        // The refresh and selection notification run whether the dialog was
                        // confirmed or cancelled.
                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();

                        // Clears the local references before the form is disposed.
                        comps = null;
                        conditions = null;
                        originalConditions = null;
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }



            /// <summary>
            /// Opens the style designer as a modeless window. Control returns to the caller as soon
            /// as the window is shown.
            /// </summary>
            public static void InvokeStyleDesigner(StiDesignerControl designer)
            {
                try
                {
                    // An active inplace designer is closed first, passing true to Close, before
                    // the style designer takes over.
                    if (StiInplaceDesigner.IsEditorActivated)
                        StiInplaceDesigner.Close(true);

                    // Saves an undo point labelled with the localized "Styles" text, with the flag
                    // set to false.
                    designer?.UndoRedoSave(Loc.GetMain("Styles"), false);

                    // The form is created outside any using block because it stays open after this
                    // method returns.
                    var form = new StiStyleDesigner(designer.Report);
                    designer?.AddOwnedForm(form);

                    // Registers the form with StiInplaceDesigner before showing it, so it is
                    // tracked as an open editor.
                    StiInplaceDesigner.AddEditor(form);

                    // Show, not ShowDialog, so the designer stays usable while styles are edited.
                    form.Show();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }



            /// <summary>
            /// Resets the Style of dashboard elements to the style their dashboard gives (StiElementStyleIdent.Auto).
            /// </summary>
            public static void InvokeSelectDashboardAutoStyle(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null)
                        return;

                    // Inplace Editor
                    if (StiInplaceDesigner.IsEditorActivated)
                    {
                        // In inplace mode, only the component being edited inplace is changed, and
                        // only when it supports IStiDashboardElementStyle.
                        if (StiInplaceDesigner.EditableComponent is IStiDashboardElementStyle)
                        {
                            var style = (IStiDashboardElementStyle)StiInplaceDesigner.EditableComponent;
                            style.Style = StiElementStyleIdent.Auto;
                        }

                        // Notifies the inplace designer that a style changed. This path returns
                        // without saving an undo point.
                        StiInplaceDesigner.InvokeStyleApplied();

                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();

                        return;
                    }

                    // Real
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Style"), true);

                    // The undo point saved above covers all selected components. Only dashboard
                    // elements and their UI counterparts are considered.
                    foreach (StiComponent component in designer.SelectedComponentsOnPage)
                    {
                        if (component is IStiElement || component is IStiElementUI)
                        {
                            var editableComponent = component;
                            // When the inplace designer is active on this component, its
                            // EditableComponent is updated instead of the component itself.
                            var isInplaceEditorActivatedOrLight = StiInplaceDesigner.IsEditorActivated && StiInplaceDesigner.OriginalComponent == editableComponent;
                            if (isInplaceEditorActivatedOrLight)
                                editableComponent = StiInplaceDesigner.EditableComponent;

                            if (editableComponent is IStiDashboardElementStyle)
                            {
                                var style = (IStiDashboardElementStyle)editableComponent;
                                style.Style = StiElementStyleIdent.Auto;
                            }
                        }
                    }

                    // Refreshes once after the loop, not once per component.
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
        #endregion
    }
}
