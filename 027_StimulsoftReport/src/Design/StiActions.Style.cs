/*
 * Opens the style-related editors of the designer: interactions, conditions, the style designer
 * and the automatic dashboard style. The interaction and conditions editors work on the current
 * selection and fall back to the current page when nothing is selected. Every method catches any
 * exception and shows it through StiExceptionProvider instead of letting it reach the caller.
 * Forms are owned by the designer. After a change the designer is refreshed and
 * InvokeSelectedObjectsChanged is raised.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.Inplace;
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using ResLoc = Stimulsoft.Base.Localization.Loc;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class Style
        {
            #region Methods
            public static void InvokeInteraction(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null)
                        return;

                    // Uses the first selected component; with an empty selection the current page
                    // is edited instead.
                    var component = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                    if (component == null)
                        component = designer.Report.GetCurrentPage();

                    // Dashboard elements and dashboards are edited through the in-place editor.
                    // Everything else gets the modal interaction form, opened on its page-bookmark
                    // tab.
                    if (component is Stimulsoft.Report.Dashboard.IStiElement || component is Stimulsoft.Report.Dashboard.IStiDashboard)
                    {
                        StiInplaceEditor.OnInteractionEditorClick(component);
                    }
                    else
                    {
                        using (var form = new Stimulsoft.Report.Design.Interaction.StiInteractionEditorForm(component, Stimulsoft.Report.Design.Interaction.StiInteractionEditorForm.StartTab.PageBookmark))
                        {
                            designer?.AddOwnedForm(form);
                            // The refresh and change notification run only when the dialog is
                            // accepted; Cancel leaves the designer untouched.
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

            public static void InvokeConditions(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null)
                        return;

                    // A dashboard element uses its own conditions editor from the factory. If the
                    // factory returns null, control falls through to the report conditions editor
                    // below.
                    if (designer.SelectedObject is Stimulsoft.Report.Dashboard.IStiElement)
                    {
                        var editor = Stimulsoft.Report.Dashboard.StiDashboardDesignAssembly.GetElementConditionsEditorFormFactory((Stimulsoft.Report.Dashboard.IStiElement)designer.SelectedObject);
                        if (editor != null)
                        {
                            var form = editor as System.Windows.Forms.Form;
                            designer?.AddOwnedForm(form);

                            editor.ShowDialog();

                            designer?.Refresh();
                            designer?.Builder.Redraw();

                            return;
                        }
                    }

                    StiComponentsCollection components = null;
                    StiConditionsCollection conditions = null;
                    var storages = new Hashtable();

                    if (designer.SelectedComponentsOnPage.Count > 0)
                    {
                        components = designer.SelectedComponentsOnPage;
                    }
                    else
                    {
                        components = new StiComponentsCollection { designer.Report.GetCurrentPage() };
                    }
                    // GetConditions gathers the conditions of all target components and fills
                    // storages, which is handed back to SetConditions when the edits are saved.
                    conditions = Stimulsoft.Report.Helpers.StiConditionsHelper.GetConditions(components, ref storages);

                    // The form is given only the first component, but the collection it edits was
                    // built from every target component.
                    using (var form = new StiConditionsEditorForm(designer.Report, conditions, components[0]))
                    {
                        designer?.AddOwnedForm(form);
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            // Edits are written back only on OK; the refresh below runs whichever
                            // way the dialog closes.
                            Stimulsoft.Report.Helpers.StiConditionsHelper.SetConditions(components, conditions, storages);
                        }

                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();
                        components = null;
                        conditions = null;
                        storages = null;
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeStyleDesigner(StiDesignerControl designer)
            {
                try
                {
                    // Any active in-place designer is closed before the style designer opens.
                    if (Inplace.StiInplaceDesigner.IsEditorActivated)
                        Inplace.StiInplaceDesigner.Close(true);

                    // An undo point labelled with the localized Styles text is recorded before the
                    // form opens.
                    designer?.UndoRedoSave(Stimulsoft.Base.Localization.Loc.GetMain("Styles"));

                    var form = new StiStyleDesigner(designer.Report);
                    designer?.AddOwnedForm(form);

                    Inplace.StiInplaceDesigner.AddEditor(form);
                    // Show is modeless: the method returns while the style designer stays open,
                    // and the form is not disposed here.
                    form.Show();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeSelectDashboardAutoStyle(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null)
                        return;

                    // While the in-place designer is active, only its editable component receives
                    // AutoStyle, and this branch records no undo point.
                    if (Inplace.StiInplaceDesigner.IsEditorActivated)
                    {
                        if (Inplace.StiInplaceDesigner.EditableComponent is Stimulsoft.Report.Dashboard.IStiDashboardElementStyle)
                        {
                            var interation = (Stimulsoft.Report.Dashboard.IStiDashboardElementStyle)Inplace.StiInplaceDesigner.EditableComponent;

                            interation.Style = Stimulsoft.Report.Dashboard.StiElementStyleIdent.AutoStyle;
                        }

                        Inplace.StiInplaceDesigner.InvokeStyleApplied();

                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();
                    }
                    else
                    {
                        // Outside the in-place designer, an undo point is recorded first, and then
                        // every selected dashboard element gets AutoStyle.
                        designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Style"), true);

                        foreach (var component in designer.SelectedComponentsOnPage)
                        {
                            // Components that are neither IStiElement nor IStiElementUI are
                            // skipped, and so are elements that do not implement
                            // IStiDashboardElementStyle.
                            if (component is Stimulsoft.Report.Dashboard.IStiElement || component is Stimulsoft.Report.App.IStiElementUI)
                            {
                                var comp = component;
                                // If the in-place designer holds this component as its original,
                                // the style is set on the designer's editable component instead.
                                var isInplaceEditorActivated = Inplace.StiInplaceDesigner.IsEditorActivated && Inplace.StiInplaceDesigner.OriginalComponent == comp;
                                if (isInplaceEditorActivated)
                                    comp = Inplace.StiInplaceDesigner.EditableComponent;

                                if (comp is Stimulsoft.Report.Dashboard.IStiDashboardElementStyle)
                                {
                                    var interation = (Stimulsoft.Report.Dashboard.IStiDashboardElementStyle)comp;

                                    interation.Style = Stimulsoft.Report.Dashboard.StiElementStyleIdent.AutoStyle;
                                }
                            }
                        }

                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();
                    }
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
