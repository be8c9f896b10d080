/*
 * Runs the designer's arrange commands on the selected components of the current page: align,
 * equal size, equal spacing, centering, layer order, lock and link. It also holds the States
 * queries that decide whether each command is enabled or checked and that build hint text. Every
 * Invoke method follows the same sequence: record an undo step under a localized toolbar label,
 * apply the operation through designer.Report.GetCurrentPage(), then Refresh the designer and
 * raise InvokeSelectedObjectsChanged. Any exception goes to StiExceptionProvider.Show instead of
 * propagating. Most States checks come in pairs: one overload builds the collection of changeable
 * selected components itself, the other takes a collection that was already built.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using System;
using Stimulsoft.Report;
using System.Windows.Forms;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public partial class Layout
        {
            #region Methods
            #region Align

            /// <summary>
            /// UndoRedoSave runs before AlignTo moves anything, so the recorded step comes before
            /// the edit. The page applies StiAligning.Left to its selection.
            /// States.GetAlignLeftEnabled reports this command as available only when at least two
            /// changeable components are selected.
            /// </summary>
            public static void InvokeAlignLeft(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignLeft"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Left);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Same sequence as InvokeAlignLeft with StiAligning.Center. Its undo label uses the
            /// CenterHorizontally toolbar key, which InvokeCenterHorizontally also uses, so both
            /// commands show the same undo text.
            /// </summary>
            public static void InvokeAlignCenter(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Center);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            
            /// <summary>
            /// Same sequence as InvokeAlignLeft, passing StiAligning.Right to the page's AlignTo.
            /// </summary>
            public static void InvokeAlignRight(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignRight"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Right);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            
            /// <summary>
            /// Same sequence as InvokeAlignLeft, passing StiAligning.Top to the page's AlignTo.
            /// </summary>
            public static void InvokeAlignTop(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Top);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            
            /// <summary>
            /// Uses StiAligning.Middle. The undo label comes from the CenterVertically key, which
            /// InvokeCenterVertically also uses.
            /// </summary>
            public static void InvokeAlignMiddle(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Middle);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Same sequence as InvokeAlignLeft, passing StiAligning.Bottom. Enabled only when at
            /// least two changeable components are selected.
            /// </summary>
            public static void InvokeAlignBottom(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignBottom"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Bottom);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region Size

            /// <summary>
            /// Makes every selected component on the page take the width and height of one
            /// reference component. The components come from the page's GetSelectedComponents, not
            /// from the filtered States collection.
            /// </summary>
            public static void InvokeMakeSameSize(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameSize"), true);

                    StiComponentsCollection comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                    // The sort must happen before indexing, because the element at index 0 after
                    // sorting by selection tick is the reference. If it is 2 wide and 0.5 high, a
                    // SizeD of (2, 0.5) is passed to the page's MakeSameSize.
                    comps.SortBySelectionTick();
                    designer.Report.GetCurrentPage().MakeSameSize(new SizeD(comps[0].Width, comps[0].Height));

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
                        
            /// <summary>
            /// Same flow as InvokeMakeSameSize, but only the Width of the sorted index-0 component
            /// is passed to the page's MakeSameWidth; heights are left to that call.
            /// </summary>
            public static void InvokeMakeSameWidth(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameWidth"), true);
                    
                    StiComponentsCollection comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                    comps.SortBySelectionTick();
                    designer.Report.GetCurrentPage().MakeSameWidth(comps[0].Width);

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Same flow as InvokeMakeSameSize, but only the Height of the sorted index-0 component
            /// is passed to the page's MakeSameHeight.
            /// </summary>
            public static void InvokeMakeSameHeight(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameHeight"), true);

                    StiComponentsCollection comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                    comps.SortBySelectionTick();
                    designer.Report.GetCurrentPage().MakeSameHeight(comps[0].Height);

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region Spacing

            /// <summary>
            /// The page's MakeHorizontalSpacingEqual works on its current selection and takes no
            /// arguments. States.GetMakeHorizontalSpacingEqualEnabled requires at least two
            /// changeable selected components.
            /// </summary>
            public static void InvokeMakeHorizontalSpacingEqual(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"), true);
                    designer.Report.GetCurrentPage().MakeHorizontalSpacingEqual();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            
            /// <summary>
            /// Vertical counterpart of InvokeMakeHorizontalSpacingEqual. Its enabled check also
            /// requires two or more changeable selected components.
            /// </summary>
            public static void InvokeMakeVerticalSpacingEqual(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"), true);
                    designer.Report.GetCurrentPage().MakeVerticalSpacingEqual();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region Center

            /// <summary>
            /// SetCenterVertically is called on the page with no arguments. The enabled check needs
            /// at least one changeable selected component and at least one component on the page.
            /// </summary>
            public static void InvokeCenterVertically(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"), true);
                    designer.Report.GetCurrentPage().SetCenterVertically();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            
            /// <summary>
            /// Horizontal counterpart of InvokeCenterVertically, with the same enabled thresholds.
            /// </summary>
            public static void InvokeCenterHorizontally(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"), true);
                    designer.Report.GetCurrentPage().SetCenterHorizontally();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region LayerPos

            /// <summary>
            /// After the reorder, Correct is called on the same page before Refresh. The matching
            /// enabled check needs a selection and at least two components on the page.
            /// </summary>
            public static void InvokeBringToFront(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "BringToFront"), true);
                    designer.Report.GetCurrentPage().BringToFront();
                    designer.Report.GetCurrentPage().Correct();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Same order as InvokeBringToFront: the reorder first, then Correct on the page, then
            /// Refresh and the selection-changed event.
            /// </summary>
            public static void InvokeSendToBack(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "SendToBack"), true);
                    
                    designer.Report.GetCurrentPage().SendToBack();
                    designer.Report.GetCurrentPage().Correct();

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Same order as InvokeBringToFront: the reorder first, then Correct on the page, then
            /// Refresh and the selection-changed event.
            /// </summary>
            public static void InvokeMoveForward(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveForward"), true);
                    
                    designer.Report.GetCurrentPage().MoveForward();
                    designer.Report.GetCurrentPage().Correct();

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Same order as InvokeBringToFront: the reorder first, then Correct on the page, then
            /// Refresh and the selection-changed event.
            /// </summary>
            public static void InvokeMoveBackward(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveBackward"), true);

                    designer.Report.GetCurrentPage().MoveBackward();
                    designer.Report.GetCurrentPage().Correct();

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region Lock/Link

            /// <summary>
            /// lockState is passed straight to SetLock, so the one method both locks and unlocks.
            /// The undo label is the Lock key either way. GetLockChecked reads the resulting value
            /// back.
            /// </summary>
            public static void InvokeLock(StiDesignerControl designer, bool lockState)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Lock"), true);
                    designer.Report.GetCurrentPage().SetLock(lockState);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// linkState is passed straight to SetLink, so the one method both sets and clears
            /// links. The undo label is always the Link key.
            /// </summary>
            public static void InvokeLink(StiDesignerControl designer, bool linkState)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Link"), true);
                    designer.Report.GetCurrentPage().SetLink(linkState);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion
            #endregion

            #region State
            /// <summary>
            /// Static queries over the designer's current selection that report whether each Layout
            /// command is enabled or checked and build its hint text. They read the report but do
            /// not change it.
            /// </summary>
            public sealed class States
            {
                /// <summary>
                /// Sort collection and return only allowed to change.
                /// </summary>
                public static StiComponentsCollection GetSizeComponentsCollection(StiDesignerControl designer)
                {
                    // Builds a new collection from designer.SelectedComponentsOnPage, keeping only
                    // components that StiRestrictionsHelper.IsAllowChange accepts. An empty or
                    // fully restricted selection gives an empty collection.
                    StiComponentsCollection sizeCollection = new StiComponentsCollection();
                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                    {
                        if (StiRestrictionsHelper.IsAllowChange(comp))
                            sizeCollection.Add(comp);                    
                    }
                    // This is the same selection-tick ordering the MakeSame* Invoke methods apply
                    // before taking index 0, and the hint texts name the component at index 0.
                    sizeCollection.SortBySelectionTick();
                    return sizeCollection;
                }

                /// <summary>
                /// Return only allowed to change.
                /// </summary>
                public static StiComponentsCollection GetSelectedComponentsCollection(StiDesignerControl designer)
                {
                    // Same restriction filter as GetSizeComponentsCollection, but unsorted, so the
                    // order follows SelectedComponentsOnPage. The Enabled checks in this class
                    // read only its Count.
                    StiComponentsCollection selectedComponent = new StiComponentsCollection();
                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                    {
                        if (StiRestrictionsHelper.IsAllowChange(comp))
                            selectedComponent.Add(comp);
                    }

                    return selectedComponent;
                }           
     
                #region MakeSameSize
                /// <summary>
                /// Builds the sorted, filtered collection and hands it to the two-argument
                /// overload.
                /// </summary>
                public static string GetMakeSameSizeText(StiDesignerControl designer)
                {
                    var sizeCollection = GetSizeComponentsCollection(designer);

                    return GetMakeSameSizeText(designer, sizeCollection);
                }

                public static string GetMakeSameSizeText(StiDesignerControl designer, StiComponentsCollection sizeCollection)
                {
                    // Fills the localized MakeSameSize text with the Name of sizeCollection[0] and
                    // wraps it via StiHint.CreateHint. The Count check returns string.Empty for an
                    // empty collection before index 0 is read.
                    if (sizeCollection.Count > 0)
                        return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), sizeCollection[0].Name));

                    return string.Empty;
                }
                #endregion

                #region MakeSameWidth
                /// <summary>
                /// Builds the sorted, filtered collection and delegates to the overload below.
                /// </summary>
                public static string GetMakeSameWidthText(StiDesignerControl designer)
                {
                    var sizeCollection = GetSizeComponentsCollection(designer);

                    return GetMakeSameWidthText(designer, sizeCollection);
                }

                public static string GetMakeSameWidthText(StiDesignerControl designer, StiComponentsCollection sizeCollection)
                {
                    // Same as the MakeSameSize text, using the MakeSameWidth key; an empty
                    // collection gives string.Empty.
                    if (sizeCollection.Count > 0)
                        return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), sizeCollection[0].Name));

                    return string.Empty;
                }
                #endregion

                #region MakeSameHeight
                /// <summary>
                /// Builds the sorted, filtered collection and delegates to the overload below.
                /// </summary>
                public static string GetMakeSameHeightText(StiDesignerControl designer)
                {
                    var sizeCollection = GetSizeComponentsCollection(designer);

                    return GetMakeSameHeightText(designer, sizeCollection);
                }

                public static string GetMakeSameHeightText(StiDesignerControl designer, StiComponentsCollection sizeCollection)
                {
                    // Same as the MakeSameSize text, using the MakeSameHeight key; an empty
                    // collection gives string.Empty.
                    if (sizeCollection.Count > 0)
                        return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), sizeCollection[0].Name));

                    return string.Empty;
                }
                #endregion

                #region Size

                public static bool GetSizeEnabled(StiDesignerControl designer)
                {
                    // The Report check short-circuits, so GetSelectedComponentsCollection never
                    // reads the selection when there is no report. The overload repeats the check,
                    // so it also holds when called directly.
                    return (designer.Report != null) && GetSizeEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetSizeEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Needs more than one changeable component: 2 gives true, 1 or 0 gives false.
                    return (designer.Report != null) && (selectedComponents.Count > 1);
                }

                public static bool GetMakeSameSizeEnabled(StiDesignerControl designer)
                {
                    // Builds the changeable collection only when a report exists, then applies the
                    // overload's Count > 1 rule.
                    return (designer.Report != null) && GetMakeSameSizeEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetMakeSameSizeEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same rule as GetSizeEnabled: more than one changeable selected component is
                    // required.
                    return (designer.Report != null) && (selectedComponents.Count > 1);
                }

                public static bool GetMakeSameWidthEnabled(StiDesignerControl designer)
                {
                    // Builds the changeable collection only when a report exists, then applies the
                    // overload's Count > 1 rule.
                    return (designer.Report != null) && GetMakeSameWidthEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetMakeSameWidthEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    return (designer.Report != null) && (selectedComponents.Count > 1);
                }

                /// <summary>
                /// Builds the changeable collection only when a report exists, then applies the
                /// overload's Count &gt; 1 rule.
                /// </summary>
                public static bool GetMakeSameHeightEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetMakeSameHeightEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetMakeSameHeightEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    return (designer.Report != null) && (selectedComponents.Count > 1);
                }
                #endregion

                #region LayerPos

                public static bool GetBringToFrontEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetBringToFrontEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetBringToFrontEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // ComponentsOnPage counts every component on the page, not just selected or
                    // changeable ones. One changeable selection on a page of 3 gives true; a page
                    // holding a single component gives false.
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 2);
                }

                public static bool GetSendToBackEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetSendToBackEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetSendToBackEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same thresholds as bring-to-front: at least 1 changeable selected component
                    // and at least 2 components on the page.
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 2);
                }

                /// <summary>
                /// Only this two-argument form exists for move-forward. It uses the same thresholds
                /// as the other layer checks.
                /// </summary>
                public static bool GetMoveForwardEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 2);
                }

                public static bool GetMoveBackwardEnabled(StiDesignerControl designer)
                {
                    // Works through GetBringToFrontEnabled's two-argument overload, whose
                    // conditions match the overload below.
                    return (designer.Report != null) && GetBringToFrontEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetMoveBackwardEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 2);
                }
                #endregion

                #region Lock/Link

                public static bool GetLinkEnabled(StiDesignerControl designer)
                {
                    // Builds the changeable collection only when a report exists.
                    return (designer.Report != null) && GetLinkEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetLinkEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Needs at least one changeable selected component and at least one component
                    // on the page.
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
                }

                public static bool GetLockEnabled(StiDesignerControl designer)
                {
                    // Same two-step pattern as GetLinkEnabled.
                    return (designer.Report != null) && GetLockEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetLockEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same thresholds as link: at least 1 selected and at least 1 on the page.
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
                }
                #endregion

                #region Align

                public static bool GetAlignToGridEnabled(StiDesignerControl designer)
                {
                    // Builds the changeable collection only when a report exists.
                    return (designer.Report != null) && GetAlignToGridEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetAlignToGridEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // At least one changeable selected component and at least one component on the
                    // page.
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
                }
                #endregion

                #region Center

                public static bool GetCenterHorizontallyEnabled(StiDesignerControl designer)
                {
                    // Report check first, then the overload's thresholds.
                    return (designer.Report != null) && GetCenterHorizontallyEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetCenterHorizontallyEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Centering needs only one changeable component, unlike AlignTo, which needs
                    // two.
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
                }

                public static bool GetCenterVerticallyEnabled(StiDesignerControl designer)
                {
                    // Report check first, then the overload's thresholds.
                    return (designer.Report != null) && GetCenterVerticallyEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetCenterVerticallyEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same thresholds as horizontal centering.
                    return (designer.Report != null) && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
                }
                #endregion

                #region AlignTo

                public static bool GetAlignEnabled(StiDesignerControl designer)
                {
                    // Group-level check for the align commands.
                    return (designer.Report != null) && GetAlignEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetAlignEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // One changeable component is enough here, while each individual align check
                    // below needs two. With one selected, this returns true but
                    // GetAlignLeftEnabled returns false.
                    return (designer.Report != null) && (selectedComponents.Count >= 1);
                }

                public static bool GetAlignLeftEnabled(StiDesignerControl designer)
                {
                    // Report check first, then the overload's Count >= 2 rule.
                    return (designer.Report != null) && GetAlignLeftEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetAlignLeftEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // 2 changeable components gives true; 1 gives false.
                    return (designer.Report != null) && (selectedComponents.Count >= 2);
                }

                public static bool GetAlignCenterEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetAlignCenterEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetAlignCenterEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same Count >= 2 rule as align left.
                    return (designer.Report != null) && (selectedComponents.Count >= 2);
                }

                public static bool GetAlignRightEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetAlignRightEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetAlignRightEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same Count >= 2 rule as align left.
                    return (designer.Report != null) && (selectedComponents.Count >= 2);
                }

                public static bool GetAlignTopEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetAlignTopEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetAlignTopEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same Count >= 2 rule as align left.
                    return (designer.Report != null) && (selectedComponents.Count >= 2);
                }

                public static bool GetAlignMiddleEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetAlignMiddleEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetAlignMiddleEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same Count >= 2 rule as align left.
                    return (designer.Report != null) && (selectedComponents.Count >= 2);
                }

                public static bool GetAlignBottomEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetAlignBottomEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetAlignBottomEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same Count >= 2 rule as align left.
                    return (designer.Report != null) && (selectedComponents.Count >= 2);
                }
                #endregion

                #region Spacing

                public static bool GetMakeHorizontalSpacingEqualEnabled(StiDesignerControl designer)
                {
                    // Builds the changeable collection only when a report exists.
                    return (designer.Report != null) && GetMakeHorizontalSpacingEqualEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetMakeHorizontalSpacingEqualEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // At least two changeable selected components are needed.
                    return (designer.Report != null) && (selectedComponents.Count >= 2);
                }

                public static bool GetMakeVerticalSpacingEqualEnabled(StiDesignerControl designer)
                {
                    return (designer.Report != null) && GetMakeVerticalSpacingEqualEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetMakeVerticalSpacingEqualEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    // Same Count >= 2 rule as horizontal spacing.
                    return (designer.Report != null) && (selectedComponents.Count >= 2);
                }
                #endregion

                #region Checked

                public static bool GetLockChecked(StiDesignerControl designer)
                {
                    // With no report, returns false without touching the page.
                    if (designer.Report == null) return false;

                    object lockObject = designer.Report.GetCurrentPage().GetLock();

                    // GetLock returns an object; null counts as unchecked, otherwise the value is
                    // unboxed to bool.
                    return ((lockObject != null) && ((bool)lockObject));
                }

                public static bool GetLinkChecked(StiDesignerControl designer)
                {
                    // With no report, returns false without touching the page.
                    if (designer.Report == null) return false;

                    object linkObject = designer.Report.GetCurrentPage().GetLink();

                    // GetLink returns an object; null counts as unchecked, otherwise the value is
                    // unboxed to bool.
                    return ((linkObject != null) && ((bool)linkObject));
                }
                #endregion
            }
            #endregion
        }
    }
}
