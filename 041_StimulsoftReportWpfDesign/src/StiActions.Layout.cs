/*
 * Implements the report designer's layout commands: alignment, equal sizing and spacing,
 * centering, stacking order, lock and link, plus the queries that enable, check and label their
 * toolbar controls. Each Invoke method follows the same sequence. It records an undo step under a
 * localized caption, changes the report's current page, redraws the designer, then raises the
 * selection-changed notification. Any exception is caught and shown through
 * StiWpfExceptionProvider instead of reaching the caller. The States classes count the components
 * selected on the page that StiRestrictionsHelper allows to change. Most of those queries come in
 * pairs: a one-argument form that builds that collection itself, and a two-argument form that
 * takes one already built so a caller can reuse it across many checks.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {
        public sealed partial class DockStyle
        {
            public sealed partial class States
            {
		        #region static

                /// <summary>
                /// Returns true when the report's current page yields a non-null value from
                /// GetDockStyle. With no report loaded it returns false before the page is touched,
                /// and the selection is not consulted.
                /// </summary>
                public static bool GetDockStyleBottomEnabled(StiWpfDesignerControl designer)
                {
		            if (designer.Report == null) return false;
		            return designer.Report?.GetCurrentPage().GetDockStyle() != null;
                }
		        #endregion
	        }
        }

        /// <summary>
        /// Static command handlers that all read designer.Report's current page, so a loaded report
        /// is a precondition. If Report is null, the dereference throws inside the try block and
        /// the exception is shown rather than propagated.
        /// </summary>
        public class Layout
        {
            /// <summary>
            /// Delegates the snapping entirely to the current page's AlignToGrid. Unlike the
            /// AlignTo commands it needs no reference component, and its enable check in States
            /// accepts a single selected component.
            /// </summary>
            public static void InvokeAlignToGrid(StiWpfDesignerControl designer)
            {
                try
                {
                    // Runs before the page is modified, so the recorded undo step reflects the
                    // layout as it was before this command. If a later step throws, this record
                    // has already been made.
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignToGrid"), true);
                    designer.Report.GetCurrentPage().AlignToGrid();
                    // Redraw first, then notify selection listeners, so anything reacting to the
                    // notification sees the updated geometry. A throw in an earlier step skips
                    // both.
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    // Every handler in this class reports failures the same way: a null owner
                    // window and false as the last argument. The method then returns normally, so
                    // the toolbar action never sees the exception.
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// The six AlignTo commands differ only in the StiAligning value and the undo caption;
            /// the page computes the target edge or center from its own selection. The matching
            /// enable checks in States require at least two allowed components.
            /// </summary>
            public static void InvokeAlignLeft(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignLeft"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Left);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Records the CenterHorizontally caption, the same text InvokeCenterHorizontally uses.
            /// The two commands therefore show identical undo entries while calling different page
            /// methods: AlignTo(StiAligning.Center) here and SetCenterHorizontally there.
            /// </summary>
            public static void InvokeAlignCenter(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Center);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            public static void InvokeAlignRight(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignRight"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Right);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            public static void InvokeAlignTop(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Top);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Likewise shares the CenterVertically caption with InvokeCenterVertically, although
            /// this one calls AlignTo(StiAligning.Middle) instead of SetCenterVertically.
            /// </summary>
            public static void InvokeAlignMiddle(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Middle);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            public static void InvokeAlignBottom(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignBottom"), true);
                    designer.Report.GetCurrentPage().AlignTo(StiAligning.Bottom);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Resizes the page's selected components to the width and height of one reference
            /// component. The page's GetSelectedComponents is used here, without the IsAllowChange
            /// filter that the States queries apply when deciding whether to enable the command.
            /// </summary>
            public static void InvokeMakeSameSize(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameSize"), true);
                    var comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                    // Puts the selection into selection-tick order, so the reference is whichever
                    // component that ordering places first, not simply the first in page order.
                    comps.SortBySelectionTick();
                    // Reads the reference's Width and Height and passes them as one SizeD. For
                    // example, if index 0 is 40 wide and 20 high, MakeSameSize receives SizeD(40,
                    // 20). With an empty selection, indexing comps[0] throws and the catch block
                    // shows the error.
                    designer.Report.GetCurrentPage().MakeSameSize(new SizeD(comps[0].Width, comps[0].Height));
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Same reference selection as InvokeMakeSameSize, but only comps[0].Width is
            /// forwarded, so heights stay as they are. A reference width of 40 passes 40 to
            /// MakeSameWidth.
            /// </summary>
            public static void InvokeMakeSameWidth(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameWidth"), true);
                    var comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                    comps.SortBySelectionTick();
                    designer.Report.GetCurrentPage().MakeSameWidth(comps[0].Width);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Mirror of InvokeMakeSameWidth for the vertical axis: only comps[0].Height reaches
            /// MakeSameHeight, and widths are left unchanged.
            /// </summary>
            public static void InvokeMakeSameHeight(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameHeight"), true);
                    var comps = designer.Report.GetCurrentPage().GetSelectedComponents();
                    comps.SortBySelectionTick();
                    designer.Report.GetCurrentPage().MakeSameHeight(comps[0].Height);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Passes no reference value; the page decides how to redistribute the gaps between its
            /// selected components along the horizontal axis. The enable check requires at least
            /// two allowed components.
            /// </summary>
            public static void InvokeMakeHorizontalSpacingEqual(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"), true);
                    designer.Report.GetCurrentPage().MakeHorizontalSpacingEqual();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Vertical counterpart of InvokeMakeHorizontalSpacingEqual, with the same
            /// two-component requirement in its enable check.
            /// </summary>
            public static void InvokeMakeVerticalSpacingEqual(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"), true);
                    designer.Report.GetCurrentPage().MakeVerticalSpacingEqual();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Calls SetCenterVertically on the page. Its enable check needs only one selected
            /// component, unlike InvokeAlignMiddle, whose check needs two.
            /// </summary>
            public static void InvokeCenterVertically(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"), true);
                    designer.Report.GetCurrentPage().SetCenterVertically();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Calls SetCenterHorizontally on the page and, like the vertical variant, is enabled
            /// with a single selected component.
            /// </summary>
            public static void InvokeCenterHorizontally(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"), true);
                    designer.Report.GetCurrentPage().SetCenterHorizontally();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// The four stacking-order commands each call Correct on the current page after
            /// reordering and before the redraw. The alignment and sizing commands above do not.
            /// </summary>
            public static void InvokeBringToFront(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "BringToFront"), true);
                    designer.Report.GetCurrentPage().BringToFront();
                    // Follows the reorder, so Correct operates on the page after the selected
                    // components have moved to the front.
                    designer.Report.GetCurrentPage().Correct();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Same sequence as InvokeBringToFront with SendToBack; Correct still runs after the
            /// reorder.
            /// </summary>
            public static void InvokeSendToBack(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "SendToBack"), true);
                    designer.Report.GetCurrentPage().SendToBack();
                    designer.Report.GetCurrentPage().Correct();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Calls the page's MoveForward rather than BringToFront. Enabling requires at least
            /// one selected component and at least two components on the page.
            /// </summary>
            public static void InvokeMoveForward(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveForward"), true);
                    designer.Report.GetCurrentPage().MoveForward();
                    designer.Report.GetCurrentPage().Correct();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Backward counterpart of InvokeMoveForward, also followed by Correct.
            /// </summary>
            public static void InvokeMoveBackward(StiWpfDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveBackward"), true);
                    designer.Report.GetCurrentPage().MoveBackward();
                    designer.Report.GetCurrentPage().Correct();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Applies lockState as given through the page's SetLock, so the caller decides between
            /// locking and unlocking. The undo caption is Lock in both cases.
            /// </summary>
            public static void InvokeLock(StiWpfDesignerControl designer, bool lockState)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Lock"), true);
                    designer.Report.GetCurrentPage().SetLock(lockState);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Applies linkState through the page's SetLink; as with InvokeLock, the caller
            /// supplies the target state and the undo caption does not change with it.
            /// </summary>
            public static void InvokeLink(StiWpfDesignerControl designer, bool linkState)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Link"), true);
                    designer.Report.GetCurrentPage().SetLink(linkState);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex, (Window)null, false);
                }
            }

            /// <summary>
            /// Answers toolbar questions for the Layout commands: whether a command is enabled,
            /// whether Lock or Link is checked, and which hint to show for the sizing commands.
            /// These methods only read state and never change the report.
            /// </summary>
            public sealed class States
            {
		        #region static
		
		        /// <summary>
		        /// Collects the selected components that StiRestrictionsHelper.IsAllowChange
		        /// accepts, then orders them by selection tick. The hint methods therefore name the
		        /// same component position that the sizing commands use as their reference.
		        /// </summary>
		        public static StiComponentsCollection GetSizeComponentsCollection(StiWpfDesignerControl designer)
		        {
                    var comps = new StiComponentsCollection();
                    // Iterates designer.SelectedComponentsOnPage and drops each component the
                    // restriction check rejects. A selection containing only restricted components
                    // yields an empty collection.
                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
				    {
					    if(StiRestrictionsHelper.IsAllowChange(comp))comps.Add(comp);
				    }
                    // This sort is the only difference from GetSelectedComponentsCollection; the
                    // enable checks use only counts, so they skip it.
                    comps.SortBySelectionTick();
				    return comps;
		        }

                /// <summary>
                /// Same IsAllowChange filter as GetSizeComponentsCollection but keeps enumeration
                /// order. Each one-argument enable check uses it.
                /// </summary>
                public static StiComponentsCollection GetSelectedComponentsCollection(StiWpfDesignerControl designer)
                {
                    var comps = new StiComponentsCollection();
                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                    {
                        if (StiRestrictionsHelper.IsAllowChange(comp))comps.Add(comp);
                    }
                    return comps;
                }

		        /// <summary>
		        /// Builds the sorted size collection and delegates to the two-argument overload.
		        /// </summary>
		        public static string GetMakeSameSizeText(StiWpfDesignerControl designer)
		        {
			        return GetMakeSameSizeText(designer, GetSizeComponentsCollection(designer));
		        }

		        /// <summary>
		        /// Formats the localized MakeSameSize text with the Name of the first component in
		        /// the given collection and wraps it with StiHint.CreateHint. An empty collection
		        /// gives string.Empty, so no component name is shown.
		        /// </summary>
		        public static string GetMakeSameSizeText(StiWpfDesignerControl designer, StiComponentsCollection sizeCollection)
		        {
			        if (sizeCollection.Count > 0)
			        {
                        // The collection's order decides which name appears; passing an unsorted
                        // collection would name a different component than the one the command
                        // sizes to.
                        return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), sizeCollection[0].Name));
			        }
			        return string.Empty;
		        }

		        /// <summary>
		        /// Width counterpart of GetMakeSameSizeText, sourcing the sorted collection itself.
		        /// </summary>
		        public static string GetMakeSameWidthText(StiWpfDesignerControl designer)
		        {
			        return GetMakeSameWidthText(designer, GetSizeComponentsCollection(designer));
		        }

                /// <summary>
                /// Same rule as the size hint: the first component's Name in the MakeSameWidth
                /// text, or string.Empty when the collection is empty.
                /// </summary>
                public static string GetMakeSameWidthText(StiWpfDesignerControl designer, StiComponentsCollection sizeCollection)
		        {
					if (sizeCollection.Count > 0)
					{
                        return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), sizeCollection[0].Name));
					}
					return string.Empty;
		        }

                /// <summary>
                /// Height counterpart, again built from the sorted, restriction-filtered
                /// collection.
                /// </summary>
                public static string GetMakeSameHeightText(StiWpfDesignerControl designer)
		        {
			        return GetMakeSameHeightText(designer, GetSizeComponentsCollection(designer));
		        }

                /// <summary>
                /// Returns the MakeSameHeight hint naming the first component, or string.Empty for
                /// an empty collection.
                /// </summary>
                public static string GetMakeSameHeightText(StiWpfDesignerControl designer, StiComponentsCollection sizeCollection)
		        {
					if (sizeCollection.Count > 0)
					{
                        return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), sizeCollection[0].Name));
					}
					return string.Empty;
		        }

		        /// <summary>
		        /// Returns false with no report; otherwise counts the restriction-filtered
		        /// selection through the two-argument form.
		        /// </summary>
		        public static bool GetSizeEnabled(StiWpfDesignerControl designer)
		        {
            		if (designer.Report == null) return false;
            		return GetSizeEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

		        /// <summary>
		        /// Enabled only when more than one component is passed in. With two allowed
		        /// components it returns true; with one it returns false.
		        /// </summary>
		        public static bool GetSizeEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
		        {
            		if (designer.Report == null) return false;
            		return designer.Report != null && selectedComponents.Count > 1;
		        }
		
		        /// <summary>
		        /// Gate for InvokeMakeSameSize, using the same more-than-one rule as
		        /// GetSizeEnabled.
		        /// </summary>
		        public static bool GetMakeSameSizeEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    return GetMakeSameSizeEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                /// <summary>
                /// A single component would only be resized to itself, and this check returns false
                /// for it; two or more give true.
                /// </summary>
                public static bool GetMakeSameSizeEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    return designer.Report != null && selectedComponents.Count > 1;
                }

		        /// <summary>
		        /// Gate for InvokeMakeSameWidth; it builds the filtered selection and applies the
		        /// more-than-one rule.
		        /// </summary>
		        public static bool GetMakeSameWidthEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    return GetMakeSameWidthEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                /// <summary>
                /// True for two or more components, false for zero or one.
                /// </summary>
                public static bool GetMakeSameWidthEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    return designer.Report != null && selectedComponents.Count > 1;
                }

		        /// <summary>
		        /// Gate for InvokeMakeSameHeight, with the same construction as the width check.
		        /// </summary>
		        public static bool GetMakeSameHeightEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    return GetMakeSameHeightEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                /// <summary>
                /// True for two or more components, false for zero or one.
                /// </summary>
                public static bool GetMakeSameHeightEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    return designer.Report != null && selectedComponents.Count > 1;
                }

                // MoveGroup
		        public static bool GetBringToFrontEnabled(StiWpfDesignerControl designer)
		        {
                    // Builds the filtered selection and defers to the two-argument overload for
                    // the stacking-order rule.
                    if (designer.Report == null) return false;
                    return GetBringToFrontEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetBringToFrontEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Needs at least one selected component and at least two components on the
                    // page (designer.ComponentsOnPage), since reordering a lone component has
                    // nothing to reorder against. One selected among three on the page gives true;
                    // one selected and alone on the page gives false.
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 2;
                }
		
		        public static bool GetSendToBackEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for the send-to-back rule.
                    return GetSendToBackEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetSendToBackEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Same rule as bring to front: one or more selected and two or more on the
                    // page.
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 2;
                }
		
		        /// <summary>
		        /// Exists only in the two-argument form, so the caller must supply the filtered
		        /// selection. It uses the same counts as the other stacking-order checks.
		        /// </summary>
		        public static bool GetMoveForwardEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
		        {
                    if (designer.Report == null) return false;
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 2;
		        }

		        public static bool GetMoveBackwardEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    return GetBringToFrontEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                /// <summary>
                /// One or more selected and two or more on the page, as with the other
                /// stacking-order checks.
                /// </summary>
                public static bool GetMoveBackwardEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 2;
                }

                // Others
                public static bool GetLinkEnabled(StiWpfDesignerControl designer)
                {
                    // Returns false with no report, otherwise evaluates the filtered selection.
                    if (designer.Report == null) return false;
                    return GetLinkEnabled(designer, GetSelectedComponentsCollection(designer));
                }

                public static bool GetLinkEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Linking needs only one selected component; the page-count test of one or
                    // more already holds whenever a component is selected on that page.
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 1;
                }
		
		        public static bool GetLockEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for the lock rule.
                    return GetLockEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetLockEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Same one-component threshold as link, so a single unlocked component can be
                    // locked on its own.
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 1;
                }
		
		        public static bool GetAlignToGridEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for grid snapping.
                    return GetAlignToGridEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetAlignToGridEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // One selected component is enough, because snapping does not compare
                    // components with each other.
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 1;
                }
		
		        public static bool GetCenterHorizontallyEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for horizontal centering.
                    return GetCenterHorizontallyEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetCenterHorizontallyEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Enabled with one selected component, unlike AlignTo(StiAligning.Center),
                    // which needs two.
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 1;
                }
		
		        public static bool GetCenterVerticallyEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for vertical centering.
                    return GetCenterVerticallyEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetCenterVerticallyEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Enabled with one selected component, unlike AlignTo(StiAligning.Middle),
                    // which needs two.
                    return designer.Report != null && selectedComponents.Count >= 1 && designer.ComponentsOnPage.Count >= 1;
                }
		
		        public static bool GetAlignEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Group-level check that builds the filtered selection itself.
                    return GetAlignEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetAlignEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Accepts a single component, while each specific alignment check below
                    // demands two. This looser test answers for the group, not for any single
                    // AlignTo command.
                    return designer.Report != null && selectedComponents.Count >= 1;
                }

		        public static bool GetAlignLeftEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for AlignTo(StiAligning.Left).
                    return GetAlignLeftEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetAlignLeftEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Two or more components are required, because each AlignTo command lines the
                    // selection up with respect to itself.
                    return designer.Report != null && selectedComponents.Count >= 2;
                }
		
		        public static bool GetAlignCenterEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for AlignTo(StiAligning.Center).
                    return GetAlignCenterEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetAlignCenterEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Same two-component minimum as the other AlignTo checks.
                    return designer.Report != null && selectedComponents.Count >= 2;
                }
		
		        public static bool GetAlignRightEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for AlignTo(StiAligning.Right).
                    return GetAlignRightEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetAlignRightEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Same two-component minimum as the other AlignTo checks.
                    return designer.Report != null && selectedComponents.Count >= 2;
                }
		
		        public static bool GetAlignTopEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for AlignTo(StiAligning.Top).
                    return GetAlignTopEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetAlignTopEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Same two-component minimum as the other AlignTo checks.
                    return designer.Report != null && selectedComponents.Count >= 2;
                }
		
		        public static bool GetAlignMiddleEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for AlignTo(StiAligning.Middle).
                    return GetAlignMiddleEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetAlignMiddleEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Same two-component minimum as the other AlignTo checks.
                    return designer.Report != null && selectedComponents.Count >= 2;
                }
		
		        public static bool GetAlignBottomEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for AlignTo(StiAligning.Bottom).
                    return GetAlignBottomEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetAlignBottomEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Same two-component minimum as the other AlignTo checks.
                    return designer.Report != null && selectedComponents.Count >= 2;
                }

		        public static bool GetMakeHorizontalSpacingEqualEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for horizontal spacing.
                    return GetMakeHorizontalSpacingEqualEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetMakeHorizontalSpacingEqualEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Two or more components are required: with two there is one gap, and with
                    // three the two gaps can be compared.
                    return designer.Report != null && selectedComponents.Count >= 2;
                }
		
		        public static bool GetMakeVerticalSpacingEqualEnabled(StiWpfDesignerControl designer)
		        {
                    if (designer.Report == null) return false;
                    // Builds the filtered selection for vertical spacing.
                    return GetMakeVerticalSpacingEqualEnabled(designer, GetSelectedComponentsCollection(designer));
		        }

                public static bool GetMakeVerticalSpacingEqualEnabled(StiWpfDesignerControl designer, StiComponentsCollection selectedComponents)
                {
                    if (designer.Report == null) return false;
                    // Same two-component minimum as the horizontal spacing check.
                    return designer.Report != null && selectedComponents.Count >= 2;
                }

                /// <summary>
                /// Reports the Lock button's checked state from the current page's GetLock result,
                /// not from the restriction-filtered selection.
                /// </summary>
                public static bool GetLockChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    object lockState = designer.Report.GetCurrentPage().GetLock();
                    // A null result from GetLock is shown as unchecked.
                    if (lockState == null) return false;
                    // Any other value is unboxed directly as bool, so the page must return a boxed
                    // bool whenever the result is not null.
                    return (bool)lockState;
                }

                /// <summary>
                /// Reports the Link button's checked state from the current page's GetLink result,
                /// in the same way as GetLockChecked.
                /// </summary>
                public static bool GetLinkChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    object linkState = designer.Report.GetCurrentPage().GetLink();
                    // A null result is shown as unchecked; otherwise the value is unboxed as bool.
                    if (linkState == null) return false;
                    return (bool)linkState;
                }
		        #endregion    
	        }
        }
    }
}
