/*
 * Runs the designer's layout commands on the current report page and works out whether their menu
 * items and hints should be enabled, checked or labeled. Each Invoke method records a localized
 * undo point, asks the current page to align, resize, space, center, reorder, lock, link or dock
 * the selected components, then repaints and raises the selection-changed notification, and shows
 * any exception through StiExceptionProvider instead of letting it escape. The nested States class
 * only reads designer state: it filters the selection to components that StiRestrictionsHelper
 * allows to change, and turns counts of selected and on-page components into enabled flags.
 * DockStyle maps a set of boolean flags to a single StiDockStyle and applies it the same way.
 */
#region Usings
using System;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Contains predefined actions for StiDesignerControl.
	/// </summary>
	public static partial class StiActions
	{
		#region Layout
		public partial class Layout
		{
			#region Methods.Align
			/// <summary>
			/// Aligns the selected components on the current page to a common horizontal center;
			/// every command in Layout follows the same order: undo point, page operation, refresh,
			/// selection notification.
			/// </summary>
			public static void InvokeAlignCenter(StiDesignerControl designer)
			{
				try
				{
					// The undo point is saved before the page is modified, so the recorded state
					// is the one before this edit; the localized toolbar caption becomes the undo
					// entry's label.
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"));
					// The page works on its own selection, so the designer argument only supplies
					// the report, the undo stack and the repaint.
					designer.Report.GetCurrentPage().AlignTo(StiAligning.Center);
					// Repaint first, then notify listeners, so anything reacting to the selection
					// change reads the updated bounds.
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					// Any failure in the page operation, refresh or notification is reported to
					// the user here and the method returns normally.
					StiExceptionProvider.Show(e);
				}
			}
			
			public static void InvokeAlignRight(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignRight"));
					designer.Report.GetCurrentPage().AlignTo(StiAligning.Right);
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}

			public static void InvokeAlignTop(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignTop"));
					designer.Report.GetCurrentPage().AlignTo(StiAligning.Top);
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}
			
			public static void InvokeAlignMiddle(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"));
					designer.Report.GetCurrentPage().AlignTo(StiAligning.Middle);
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}
			
			public static void InvokeAlignBottom(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignBottom"));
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

			#region Methods.MakeSameSize
			/// <summary>
			/// Resizes the selection so every component takes the width and height of one reference
			/// component.
			/// </summary>
			public static void InvokeMakeSameSize(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameSize"));

					// Reads the page's own selection, not the restriction-filtered collection that
					// States uses, so components that cannot be changed are still counted here.
					var comps = designer.Report.GetCurrentPage().GetSelectedComponents();
					// Sorting by selection tick fixes which component lands at index 0 and so
					// serves as the size reference; without the sort the reference would depend on
					// collection order.
					comps.SortBySelectionTick();
					// Relies on at least one selected component; the menu state from
					// GetMakeSameSizeEnabled requires more than one. Example: if the component at
					// index 0 is 40 by 10, every selected component becomes 40 by 10.
					designer.Report.GetCurrentPage().MakeSameSize(new SizeD(comps[0].Width, comps[0].Height));
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}
			
			public static void InvokeMakeSameWidth(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameWidth"));

					var comps = designer.Report.GetCurrentPage().GetSelectedComponents();
					comps.SortBySelectionTick();
					// Only the width of the reference component is passed; heights stay as they
					// are.
					designer.Report.GetCurrentPage().MakeSameWidth(comps[0].Width);
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}
			
			public static void InvokeMakeSameHeight(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeSameHeight"));

					var comps = designer.Report.GetCurrentPage().GetSelectedComponents();
					comps.SortBySelectionTick();
					// Only the height of the reference component is passed; widths stay as they
					// are.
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

			#region Methods.MakeSpacingEqual
            public static void InvokeMakeHorizontalSpacingEqual(StiDesignerControl designer)
			{
				try
				{
				    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"));
				    // The page computes the spacing itself from its selection; the enabled state
				    // for this command requires at least two changeable selected components.
				    designer.Report.GetCurrentPage().MakeHorizontalSpacingEqual();
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}

			public static void InvokeMakeVerticalSpacingEqual(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"));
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

			#region Methods.Center
			public static void InvokeCenterVertically(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterVertically"));
					// Unlike the Align commands, this page call takes no StiAligning value.
					designer.Report.GetCurrentPage().SetCenterVertically();
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}

			public static void InvokeCenterHorizontally(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "CenterHorizontally"));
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

			#region Methods.BringToFront, SendToBack, MoveForward, MoveBackward
			/// <summary>
			/// Reorders the selected components to the top of the page's drawing order.
			/// </summary>
			public static void InvokeBringToFront(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "BringToFront"));
					designer.Report.GetCurrentPage().BringToFront();
					// Correct() runs on the page after the reorder and before the refresh, so the
					// repaint shows the corrected page; SendToBack, MoveForward and MoveBackward
					// keep the same order of calls.
					designer.Report.GetCurrentPage().Correct();
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}

			public static void InvokeSendToBack(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "SendToBack"));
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

			public static void InvokeMoveForward(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveForward"));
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

			public static void InvokeMoveBackward(StiDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "MoveBackward"));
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

			#region Methods.Lock
			/// <summary>
			/// lockState is passed straight to the page, so the same method both locks and unlocks;
			/// the undo label is the same in both cases.
			/// </summary>
			public static void InvokeLock(StiDesignerControl designer, bool lockState)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Lock"));
					// GetLockChecked reads this state back through GetLock to drive the menu check
					// mark.
					designer.Report.GetCurrentPage().SetLock(lockState);
					designer.Refresh();
					designer.InvokeSelectedObjectsChanged();
				}
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
			}
			#endregion

			#region Methods.Link
			/// <summary>
			/// linkState is passed straight to the page, so the same method both sets and clears
			/// the link; GetLinkChecked reads it back through GetLink.
			/// </summary>
			public static void InvokeLink(StiDesignerControl designer, bool linkState)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("Toolbars", "Link"));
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

			#region States
			/// <summary>
			/// Answers the questions the menus and toolbars ask before showing layout commands:
			/// enabled, checked and hint text. Each query has two overloads: one builds the
			/// filtered selection itself, the other takes a collection already built, so a caller
			/// can build it once and reuse it for many items.
			/// </summary>
			public sealed class States
			{
				#region Hints
				/// <summary>
				/// Keeps only selected components that StiRestrictionsHelper allows to change, then
				/// sorts them the same way the MakeSame commands do, so index 0 here names the same
				/// reference component the command will use.
				/// </summary>
				public static StiComponentsCollection GetSizeComponentsCollection(StiDesignerControl designer)
				{
					var comps = new StiComponentsCollection();
					foreach (StiComponent comp in designer.SelectedComponentsOnPage)
					{
						if (StiRestrictionsHelper.IsAllowChange(comp)) comps.Add(comp);
					}
					// Without this sort, the name shown in the hint could differ from the
					// component whose size is actually copied.
					comps.SortBySelectionTick();

					return comps;
				}

				/// <summary>
				/// Same filter as GetSizeComponentsCollection but without sorting; the enabled
				/// checks only use Count, so order does not matter to them.
				/// </summary>
				public static StiComponentsCollection GetSelectedComponentsCollection(StiDesignerControl designer)
				{
					var comps = new StiComponentsCollection();
					foreach (StiComponent comp in designer.SelectedComponentsOnPage)
					{
						if (StiRestrictionsHelper.IsAllowChange(comp)) comps.Add(comp);
					}

					return comps;
				}

				/// <summary>
				/// Convenience overload that builds the sorted size collection itself.
				/// </summary>
				public static string GetMakeSameSizeText(StiDesignerControl designer)
				{
					return GetMakeSameSizeText(designer, GetSizeComponentsCollection(designer));
				}

				/// <summary>
				/// Returns a hint naming the reference component, or an empty string when no
				/// changeable component is selected.
				/// </summary>
				public static string GetMakeSameSizeText(StiDesignerControl designer, StiComponentsCollection sizeCollection)
				{
					// The localized caption is used as a format string with the reference
					// component's name as argument. Example: with two changeable components
					// selected, the first after sorting supplies the name inserted into the
					// caption.
					if (sizeCollection.Count > 0)
						return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), sizeCollection[0].Name));
					else
						return string.Empty;
				}

				public static string GetMakeSameWidthText(StiDesignerControl designer)
				{
					return GetMakeSameWidthText(designer, GetSizeComponentsCollection(designer));
				}

				public static string GetMakeSameWidthText(StiDesignerControl designer, StiComponentsCollection sizeCollection)
				{
					if (sizeCollection.Count > 0)
						return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), sizeCollection[0].Name));
					else
						return string.Empty;
				}

				public static string GetMakeSameHeightText(StiDesignerControl designer)
				{
					return GetMakeSameHeightText(designer, GetSizeComponentsCollection(designer));
				}

				public static string GetMakeSameHeightText(StiDesignerControl designer, StiComponentsCollection sizeCollection)
				{
					if (sizeCollection.Count > 0)
						return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), sizeCollection[0].Name));
					else
						return string.Empty;
				}
				#endregion

				#region Menus
				/// <summary>
				/// Returns false when no report is loaded; otherwise checks the changeable
				/// selection.
				/// </summary>
				public static bool GetSizeEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetSizeEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				/// <summary>
				/// Enabled only for two or more changeable selected components, since a size can
				/// only be shared between at least two.
				/// </summary>
				public static bool GetSizeEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return
						designer.Report != null && (selectedComponents.Count > 1);
				}

				/// <summary>
				/// The MakeSameSize, MakeSameWidth and MakeSameHeight checks all use the same rule
				/// as GetSizeEnabled: more than one changeable selected component.
				/// </summary>
				public static bool GetMakeSameSizeEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetMakeSameSizeEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetMakeSameSizeEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return 
						designer.Report != null && (selectedComponents.Count > 1);
				}

				public static bool GetMakeSameWidthEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetMakeSameWidthEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetMakeSameWidthEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return 
						designer.Report != null && (selectedComponents.Count > 1);
				}

				public static bool GetMakeSameHeightEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetMakeSameHeightEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetMakeSameHeightEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return 
						designer.Report != null && (selectedComponents.Count > 1);
				}

				/// <summary>
				/// Reordering needs something selected and something else to reorder against.
				/// </summary>
				public static bool GetBringToFrontEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetBringToFrontEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetBringToFrontEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					// Requires at least one changeable selected component and at least two
					// components on the page. Example: one component alone on the page gives false
					// even if it is selected.
					return
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 2);
				}

				public static bool GetSendToBackEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetSendToBackEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetSendToBackEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return 
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 2);
				}

				/// <summary>
				/// Same rule as BringToFront and SendToBack: at least one selected and at least two
				/// on the page.
				/// </summary>
				public static bool GetMoveForwardEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 2);
				}

				/// <summary>
				/// Returns false without a report and otherwise returns the result of
				/// GetBringToFrontEnabled on the filtered selection, which uses the same counts as
				/// the two-argument overload below.
				/// </summary>
				public static bool GetMoveBackwardEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetBringToFrontEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetMoveBackwardEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 2);
				}

				public static bool GetLinkEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetLinkEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetLinkEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					// Lock, link, align-to-grid and centering work on a single component, so one
					// changeable selected component and one component on the page are enough.
					return 
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
				}

				public static bool GetLockEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetLockEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetLockEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return 
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
				}

				public static bool GetAlignToGridEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetAlignToGridEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetAlignToGridEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return 
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
				}

				public static bool GetCenterHorizontallyEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetCenterHorizontallyEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetCenterHorizontallyEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return 
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
				}

				public static bool GetCenterVerticallyEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetCenterVerticallyEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetCenterVerticallyEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return 
						designer.Report != null && (selectedComponents.Count >= 1) && (designer.ComponentsOnPage.Count >= 1);
				}

				/// <summary>
				/// General enabled state for the align group; the individual align items below are
				/// stricter.
				/// </summary>
				public static bool GetAlignEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetAlignEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetAlignEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					// One selected component is enough to enable the align group as a whole.
					return designer.Report != null && selectedComponents.Count >= 1;
				}

				public static bool GetAlignLeftEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetAlignLeftEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetAlignLeftEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					// Aligning edges needs a second component to align against, so left, center,
					// right, top, middle and bottom all require at least two changeable selected
					// components.
					return designer.Report != null && selectedComponents.Count >= 2;
				}

				public static bool GetAlignCenterEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetAlignCenterEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetAlignCenterEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return designer.Report != null && selectedComponents.Count >= 2;
				}

				public static bool GetAlignRightEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetAlignRightEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetAlignRightEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return designer.Report != null && selectedComponents.Count >= 2;
				}

				public static bool GetAlignTopEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetAlignTopEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetAlignTopEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return designer.Report != null && selectedComponents.Count >= 2;
				}

				public static bool GetAlignMiddleEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetAlignMiddleEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetAlignMiddleEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return designer.Report != null && selectedComponents.Count >= 2;
				}

				public static bool GetAlignBottomEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetAlignBottomEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetAlignBottomEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return designer.Report != null && selectedComponents.Count >= 2;
				}

				public static bool GetMakeHorizontalSpacingEqualEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetMakeHorizontalSpacingEqualEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetMakeHorizontalSpacingEqualEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					return designer.Report != null && selectedComponents.Count >= 2;
				}

				public static bool GetMakeVerticalSpacingEqualEnabled(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					return GetMakeVerticalSpacingEqualEnabled(designer, GetSelectedComponentsCollection(designer));
				}

				public static bool GetMakeVerticalSpacingEqualEnabled(StiDesignerControl designer, StiComponentsCollection selectedComponents)
				{
					if (designer.Report == null) return false;

					// Equal spacing, horizontal or vertical, requires at least two changeable
					// selected components.
					return (designer.Report != null && selectedComponents.Count >= 2);
				}

				/// <summary>
				/// Reads the lock state of the current page's selection for the menu check mark.
				/// </summary>
				public static bool GetLockChecked(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					object val = designer.Report.GetCurrentPage().GetLock();
					// GetLock returns an object; null is shown as unchecked, any other value is
					// unboxed to bool.
					return val == null ? false : (bool)val;
				}

				/// <summary>
				/// Reads the link state of the current page's selection the same way GetLockChecked
				/// reads the lock state.
				/// </summary>
				public static bool GetLinkChecked(StiDesignerControl designer)
				{
					if (designer.Report == null) return false;

					object val = designer.Report.GetCurrentPage().GetLink();
					return val == null ? false : (bool)val;
				}
				#endregion
			}
			#endregion
		}
		#endregion

	    #region DockStyle
	    public sealed partial class DockStyle
	    {
	        #region Misc
	        /// <summary>
	        /// Turns the flags into one StiDockStyle and applies it to the current page's
	        /// selection. It saves no undo point itself, so callers save one before calling it.
	        /// Without a loaded report it returns before touching any page.
	        /// </summary>
	        public static void SetDockStyle(StiDesignerControl designer, bool fill, bool none, bool left, bool right, bool top, bool bottom)
	        {
	            try
	            {
	                // Check if report is null.
	                if (designer.Report == null)
	                    return;

	                // Starting from None means the result stays None when no examined flag is set.
	                StiDockStyle dockStyle = StiDockStyle.None;
	                // Flags are tested in fixed priority: bottom, top, left, right, fill. The none
	                // flag is never read. Example: fill and top both true gives Top; only none
	                // true gives None.
	                if (bottom)
	                    dockStyle = StiDockStyle.Bottom;
	                else if (top)
	                    dockStyle = StiDockStyle.Top;
	                else if (left)
	                    dockStyle = StiDockStyle.Left;
	                else if (right)
	                    dockStyle = StiDockStyle.Right;
	                else if (fill)
	                    dockStyle = StiDockStyle.Fill;
	                    
	                // The page applies the style to its own selection; then the designer repaints
	                // and raises the selection notification, as the Layout commands do.
	                designer.Report.GetCurrentPage().SetDockStyle(dockStyle);
	                designer.Refresh();
	                designer.InvokeSelectedObjectsChanged();
	            }
				catch (Exception e)
				{
					StiExceptionProvider.Show(e);
				}
	        }
	        #endregion

	        #region Methods
	        /// <summary>
	        /// Each Invoke method saves an undo point labeled with the localized dock style name,
	        /// then sets exactly one flag and calls SetDockStyle. This call sits outside any try
	        /// block, so an exception here is not passed to StiExceptionProvider.
	        /// </summary>
	        public static void InvokeDockStyleFill(StiDesignerControl designer)
	        {
	            designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleFill")); 
	            SetDockStyle(designer, true, false, false, false, false, false);
	        }

	        public static void InvokeDockStyleNone(StiDesignerControl designer)
	        {
	            // Passes only the none flag, which SetDockStyle does not examine; the result is
	            // None because every examined flag is false.
	            designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleNone"));
	            SetDockStyle(designer, false, true, false, false, false, false);
	        }

	        public static void InvokeDockStyleTop(StiDesignerControl designer)
	        {
	            designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleTop"));
	            // Passes only the top flag, which SetDockStyle turns into StiDockStyle.Top.
	            SetDockStyle(designer, false, false, false, false, true, false);
	        }

	        public static void InvokeDockStyleLeft(StiDesignerControl designer)
	        {
	            designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleLeft"));
	            // Passes only the left flag, which SetDockStyle turns into StiDockStyle.Left.
	            SetDockStyle(designer, false, false, true, false, false, false);
	        }
	        #endregion
	    }
	    #endregion
	}
}
