using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The layout commands of the ribbon over the current page's selection: align (to each other, to the
        /// grid, centred on the page), make the same size, equal spacing, the order of components, lock and link.
        /// Each saves an undo point, lets the engine's page do the work and redraws.
        /// </summary>
        public sealed class Layout
        {
            #region Methods
            private static void Run(StiSLDesignerControl designer, string undoKey, Action<StiPage> action)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", undoKey), true);
                    action(page);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// The component the size commands take the size of: the first selected one that may change.
            /// </summary>
            private static StiComponent GetSizeSource(StiSLDesignerControl designer)
            {
                var comps = States.GetSizeComponentsCollection(designer);
                return comps.Count > 0 ? comps[0] : null;
            }

            public static void InvokeAlignLeft(StiSLDesignerControl designer) => Run(designer, "AlignLeft", p => p.AlignTo(StiAligning.Left));

            public static void InvokeAlignCenter(StiSLDesignerControl designer) => Run(designer, "AlignCenter", p => p.AlignTo(StiAligning.Center));

            public static void InvokeAlignRight(StiSLDesignerControl designer) => Run(designer, "AlignRight", p => p.AlignTo(StiAligning.Right));

            public static void InvokeAlignTop(StiSLDesignerControl designer) => Run(designer, "AlignTop", p => p.AlignTo(StiAligning.Top));

            public static void InvokeAlignMiddle(StiSLDesignerControl designer) => Run(designer, "AlignMiddle", p => p.AlignTo(StiAligning.Middle));

            public static void InvokeAlignBottom(StiSLDesignerControl designer) => Run(designer, "AlignBottom", p => p.AlignTo(StiAligning.Bottom));

            public static void InvokeAlignToGrid(StiSLDesignerControl designer) => Run(designer, "AlignToGrid", p => p.AlignToGrid());

            public static void InvokeCenterHorizontally(StiSLDesignerControl designer) => Run(designer, "CenterHorizontally", p => p.SetCenterHorizontally());

            public static void InvokeCenterVertically(StiSLDesignerControl designer) => Run(designer, "CenterVertically", p => p.SetCenterVertically());

            public static void InvokeMakeHorizontalSpacingEqual(StiSLDesignerControl designer) => Run(designer, "MakeHorizontalSpacingEqual", p => p.MakeHorizontalSpacingEqual());

            public static void InvokeMakeVerticalSpacingEqual(StiSLDesignerControl designer) => Run(designer, "MakeVerticalSpacingEqual", p => p.MakeVerticalSpacingEqual());

            public static void InvokeMakeSameSize(StiSLDesignerControl designer)
            {
                var source = GetSizeSource(designer);
                if (source != null) Run(designer, "MakeSameSize", p => p.MakeSameSize(new SizeD(source.Width, source.Height)));
            }

            public static void InvokeMakeSameWidth(StiSLDesignerControl designer)
            {
                var source = GetSizeSource(designer);
                if (source != null) Run(designer, "MakeSameWidth", p => p.MakeSameWidth(source.Width));
            }

            public static void InvokeMakeSameHeight(StiSLDesignerControl designer)
            {
                var source = GetSizeSource(designer);
                if (source != null) Run(designer, "MakeSameHeight", p => p.MakeSameHeight(source.Height));
            }

            public static void InvokeBringToFront(StiSLDesignerControl designer) => Run(designer, "BringToFront", p => p.BringToFront());

            public static void InvokeSendToBack(StiSLDesignerControl designer) => Run(designer, "SendToBack", p => p.SendToBack());

            public static void InvokeMoveForward(StiSLDesignerControl designer) => Run(designer, "MoveForward", p => p.MoveForward());

            public static void InvokeMoveBackward(StiSLDesignerControl designer) => Run(designer, "MoveBackward", p => p.MoveBackward());

            public static void InvokeLock(StiSLDesignerControl designer, bool isChecked) => Run(designer, "Lock", p => p.SetLock(isChecked));

            public static void InvokeLink(StiSLDesignerControl designer, bool isChecked) => Run(designer, "Link", p => p.SetLink(isChecked));
            #endregion

            #region States
            public sealed class States
            {
                /// <summary>
                /// The selected components that may change, in the order they were selected (the first gives the size).
                /// </summary>
                public static StiComponentsCollection GetSizeComponentsCollection(StiSLDesignerControl designer)
                {
                    var comps = GetSelectedComponentsCollection(designer);
                    comps.SortBySelectionTick();
                    return comps;
                }

                /// <summary>
                /// The selected components that may change.
                /// </summary>
                public static StiComponentsCollection GetSelectedComponentsCollection(StiSLDesignerControl designer)
                {
                    var comps = new StiComponentsCollection();
                    if (designer?.Report == null) return comps;
                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                    {
                        if (StiRestrictionsHelper.IsAllowChange(comp)) comps.Add(comp);
                    }
                    return comps;
                }

                private static string GetSizeText(string key, StiComponentsCollection sizeCollection)
                {
                    if (sizeCollection == null || sizeCollection.Count == 0) return string.Empty;
                    return StiHint.CreateHint(string.Format(StiLocalization.Get("Toolbars", key), sizeCollection[0].Name));
                }

                public static string GetMakeSameSizeText(StiSLDesignerControl designer, StiComponentsCollection sizeCollection) => GetSizeText("MakeSameSize", sizeCollection);

                public static string GetMakeSameWidthText(StiSLDesignerControl designer, StiComponentsCollection sizeCollection) => GetSizeText("MakeSameWidth", sizeCollection);

                public static string GetMakeSameHeightText(StiSLDesignerControl designer, StiComponentsCollection sizeCollection) => GetSizeText("MakeSameHeight", sizeCollection);

                /// <summary>
                /// Two or more components: one gives the size or the place to the others.
                /// </summary>
                private static bool Several(StiSLDesignerControl designer, StiComponentsCollection selected)
                {
                    return designer?.Report != null && selected != null && selected.Count > 1;
                }

                /// <summary>
                /// One or more components on a page that has components.
                /// </summary>
                private static bool Any(StiSLDesignerControl designer, StiComponentsCollection selected)
                {
                    return designer?.Report != null && selected != null && selected.Count >= 1 && designer.ComponentsOnPage.Count >= 1;
                }

                public static bool GetSizeEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                public static bool GetMakeSameSizeEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                public static bool GetMakeSameWidthEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                public static bool GetMakeSameHeightEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                /// <summary>
                /// The order changes only where the page holds another component to change places with.
                /// </summary>
                public static bool GetBringToFrontEnabled(StiSLDesignerControl designer, StiComponentsCollection selected)
                {
                    return designer?.Report != null && selected != null && selected.Count >= 1 && designer.ComponentsOnPage.Count >= 2;
                }

                public static bool GetLinkEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Any(designer, selected);

                public static bool GetLockEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Any(designer, selected);

                public static bool GetAlignToGridEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Any(designer, selected);

                public static bool GetCenterHorizontallyEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Any(designer, selected);

                public static bool GetCenterVerticallyEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Any(designer, selected);

                public static bool GetAlignEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Any(designer, selected);

                public static bool GetAlignLeftEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                public static bool GetAlignCenterEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                public static bool GetAlignRightEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                public static bool GetAlignTopEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                public static bool GetAlignMiddleEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                public static bool GetAlignBottomEnabled(StiSLDesignerControl designer, StiComponentsCollection selected) => Several(designer, selected);

                /// <summary>
                /// Equal spacing needs three components: two spaces to make equal.
                /// </summary>
                public static bool GetMakeHorizontalSpacingEqualEnabled(StiSLDesignerControl designer, StiComponentsCollection selected)
                {
                    return designer?.Report != null && selected != null && selected.Count > 2;
                }

                public static bool GetMakeVerticalSpacingEqualEnabled(StiSLDesignerControl designer, StiComponentsCollection selected)
                {
                    return designer?.Report != null && selected != null && selected.Count > 2;
                }

                public static bool GetLockChecked(StiSLDesignerControl designer)
                {
                    return designer?.Report?.GetCurrentPage()?.GetLock() as bool? == true;
                }

                public static bool GetLinkChecked(StiSLDesignerControl designer)
                {
                    return designer?.Report?.GetCurrentPage()?.GetLink() as bool? == true;
                }
            }
            #endregion
        }
    }
}
