/*
 * Moves the designer's selection to the nearest neighbouring component in one of four directions.
 * Each Move method takes the first selected component and clears the page selection. It then
 * scores every sibling in the same parent by the straight-line distance between centres and keeps
 * the closest one that lies wholly past the component in that direction. When no sibling
 * qualifies, the vertical moves climb one level and search the parent's siblings, then descend
 * into a hit container through GetComponentInHorizontal. If nothing is found the original
 * component is selected again, and the designer then refreshes only the selection.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using System;

namespace ObtaFen
{
    internal sealed class StiCloudSelectionTransfer
    {
        /// <summary>
        /// Selects the nearest component to the right within the same parent, with no fallback to
        /// the parent's level. Example: the current component has Left 10 and Width 20, so its
        /// centre is 20. A sibling at Left 40 with Width 20 and the same Top and Height has centre
        /// 50, giving distance 30.
        /// </summary>
        public static void MoveRight(StiDesignerControl designer)
        {
            // At least one component must be selected, because index 0 is read directly. Only the
            // first one is used, and any others are dropped by the reset below.
            StiComponent component = designer.SelectedComponentsOnPage[0];
            StiComponent targetComponent = null;
            double distance = 0;

            ((StiContainer)component.Page).ResetSelection();
            var comps = component.Parent.Components;

            var thisСomponentСenter_Left = component.Left + component.Width / 2;
            var thisСomponentСenter_Top = component.Top + component.Height / 2;

            foreach (StiComponent comp in comps)
            {
                var compСenter_Left = comp.Left + comp.Width / 2;
                var compСenter_Top = comp.Top + comp.Height / 2;

                var differenceX = compСenter_Left - thisСomponentСenter_Left;
                var differenceY = compСenter_Top - thisСomponentСenter_Top;
                // Distance is computed for every sibling, including the current component itself,
                // but it only counts when the edge test below passes.
                var calc = Math.Sqrt(Math.Pow(differenceX, 2) + Math.Pow(differenceY, 2));

                // Both the Left and Right edges must be strictly greater, so a sibling that shares
                // either edge with the current component is skipped.
                if (comp != component && comp.Left > component.Left && comp.Right > component.Right)
                {
                    // The first qualifying sibling is always taken. After that, >= lets a later
                    // sibling at an equal distance replace an earlier one, so ties go to the last
                    // one in collection order.
                    if (targetComponent == null || distance >= calc)
                    {
                        distance = calc;
                        targetComponent = comp;
                    }
                }
            }

            // With no candidate, the original component is selected again, so the selection is
            // never left empty after the reset.
            if (targetComponent == null)
                targetComponent = component;

            targetComponent.Select();
            designer.RefreshAndUpdateOnlySelection();
        }

        /// <summary>
        /// Mirror of MoveRight. A candidate needs both Left and Right strictly smaller than the
        /// current component's, and the search stays inside the current parent.
        /// </summary>
        public static void MoveLeft(StiDesignerControl designer)
        {
            StiComponent component = designer.SelectedComponentsOnPage[0];
            StiComponent targetComponent = null;
            double distance = 0;

            ((StiContainer)component.Page).ResetSelection();
            var comps = component.Parent.Components;

            var thisСomponentСenter_Left = component.Left + component.Width / 2;
            var thisСomponentСenter_Top = component.Top + component.Height / 2;
            
            foreach (StiComponent comp in comps)
            {
                var compСenter_Left = comp.Left + comp.Width / 2;
                var compСenter_Top = comp.Top + comp.Height / 2;

                var differenceX = compСenter_Left - thisСomponentСenter_Left;
                var differenceY = compСenter_Top - thisСomponentСenter_Top;

                var calc = Math.Sqrt(Math.Pow(differenceX, 2) + Math.Pow(differenceY, 2));

                if (comp != component && comp.Left < component.Left && comp.Right < component.Right)
                {
                    if (targetComponent == null || distance >= calc)
                    {
                        distance = calc;
                        targetComponent = comp;
                    }
                }
            }
            if (targetComponent == null)
                targetComponent = component;

            targetComponent.Select();
            designer.RefreshAndUpdateOnlySelection();
        }

        /// <summary>
        /// Selects the nearest component above, which requires both Top and Bottom to be strictly
        /// smaller. Unlike the horizontal moves, it falls back to the parent's level when nothing
        /// in the current parent lies above.
        /// </summary>
        public static void MoveUp(StiDesignerControl designer)
        {
            StiComponent component = designer.SelectedComponentsOnPage[0];
            StiComponent targetComponent = null;
            double distance = 0;

            ((StiContainer)component.Page).ResetSelection();

            double thisСomponentСenter_Left = component.Left + component.Width / 2;
            double thisСomponentСenter_Top = component.Top + component.Height / 2;    

            var comps = component.Parent.Components;

            foreach (StiComponent comp in comps)
            {
                var compСenter_Left = comp.Left + comp.Width / 2;
                var compСenter_Top = comp.Top + comp.Height / 2;

                var differenceX = compСenter_Left - thisСomponentСenter_Left;
                var differenceY = compСenter_Top - thisСomponentСenter_Top;
                var calc = Math.Sqrt(Math.Pow(differenceX, 2) + Math.Pow(differenceY, 2));

                if (comp != component 
                    && comp.Top < component.Top 
                    && comp.Bottom < component.Bottom)
                {
                    if (targetComponent == null 
                        || distance >= calc)
                    {
                        distance = calc;
                        targetComponent = comp;
                    }
                }
            }
            // Fallback: when no sibling lies above and the parent sits inside another container,
            // the same nearest-centre search is repeated one level up. The parent itself is
            // excluded, and only one level is ever climbed.
            if (targetComponent == null && component.Parent.Parent != null)
            {
                // The reference point switches to the parent's centre, because the candidates are
                // now the parent's siblings.
                thisСomponentСenter_Left = component.Parent.Left + component.Parent.Width / 2;
                thisСomponentСenter_Top = component.Parent.Top + component.Parent.Height / 2;

                comps = component.Parent.Parent.Components;

                foreach (StiComponent comp in comps)
                {
                    var compСenter_Left = comp.Left + comp.Width / 2;
                    var compСenter_Top = comp.Top + comp.Height / 2;

                    var differenceX = compСenter_Left - thisСomponentСenter_Left;
                    var differenceY = compСenter_Top - thisСomponentСenter_Top;
                    var calc = Math.Sqrt(Math.Pow(differenceX, 2) + Math.Pow(differenceY, 2));

                    if (comp != component.Parent 
                        && comp.Top < component.Parent.Top 
                        && comp.Bottom < component.Parent.Bottom)
                    {
                        if (targetComponent == null 
                            || distance >= calc)
                        {
                            distance = calc;
                            targetComponent = comp;
                        }
                    }
                }
                // A container hit is replaced by one of its children, chosen by horizontal
                // closeness to the originally selected component. A null or non-container result
                // passes through unchanged.
                targetComponent = GetComponentInHorizontal(targetComponent, component);
            }
            
            // Reached when both searches find nothing, or when the component's parent has no
            // parent of its own.
            if (targetComponent == null)
                targetComponent = component;

            targetComponent.Select();
            designer.RefreshAndUpdateOnlySelection();
        }

        /// <summary>
        /// Mirror of MoveUp in the downward direction. Candidates need Top and Bottom strictly
        /// greater, and the same one-level fallback and descent into a container apply.
        /// </summary>
        public static void MoveDown(StiDesignerControl designer)
        {
            StiComponent component = designer.SelectedComponentsOnPage[0];
            StiComponent targetComponent = null;
            double distance = 0;

            ((StiContainer)component.Page).ResetSelection();
            var comps = component.Parent.Components;

            var thisСomponentСenter_Left = component.Left + component.Width / 2;
            var thisСomponentСenter_Top = component.Top + component.Height / 2;

            foreach (StiComponent comp in comps)
            {
                var compСenter_Left = comp.Left + comp.Width / 2;
                var compСenter_Top = comp.Top + comp.Height / 2;

                var differenceX = compСenter_Left - thisСomponentСenter_Left;
                var differenceY = compСenter_Top - thisСomponentСenter_Top;
                var calc = Math.Sqrt(Math.Pow(differenceX, 2) + Math.Pow(differenceY, 2));

                if (comp != component 
                    && comp.Top > component.Top 
                    && comp.Bottom > component.Bottom)
                {
                    if (targetComponent == null 
                        || distance >= calc)
                    {
                        distance = calc;
                        targetComponent = comp;
                    }
                }
            }

            if (targetComponent == null && component.Parent.Parent != null)
            {
                comps = component.Parent.Parent.Components;

                thisСomponentСenter_Left = component.Parent.Left + component.Parent.Width / 2;
                thisСomponentСenter_Top = component.Parent.Top + component.Parent.Height / 2;

                foreach (StiComponent comp in comps)
                {
                    var compСenter_Left = comp.Left + comp.Width / 2;
                    var compСenter_Top = comp.Top + comp.Height / 2;

                    var differenceX = compСenter_Left - thisСomponentСenter_Left;
                    var differenceY = compСenter_Top - thisСomponentСenter_Top;
                    var calc = Math.Sqrt(Math.Pow(differenceX, 2) + Math.Pow(differenceY, 2));

                    if (comp != component.Parent
                        && comp.Top > component.Parent.Top
                        && comp.Bottom > component.Parent.Bottom)
                    {
                        if (targetComponent == null 
                            || distance >= calc)
                        {
                            distance = calc;
                            targetComponent = comp;
                        }
                    }
                }
                targetComponent = GetComponentInHorizontal(targetComponent, component);
            }

            if (targetComponent == null)
                targetComponent = component;

            targetComponent.Select();
            designer.RefreshAndUpdateOnlySelection();
        }

        /// <summary>
        /// Among the direct children of targetComponent, picks the one whose Left is closest to the
        /// selected component's Left, comparing the two values as stored. A null or non-container
        /// target is returned as is, and an empty container is returned itself. Example: children
        /// at Left 0, 50 and 120 with component.Left 60 give differences 60, 10 and 60, so the
        /// child at 50 is chosen.
        /// </summary>
        private static StiComponent GetComponentInHorizontal(StiComponent targetComponent, StiComponent component)
        {
            StiComponent resultRizontalComp = null;
            double resultComparerPos = 0;

            StiContainer container = targetComponent as StiContainer;
            if (container == null)
            {
                return targetComponent;
            }

            StiComponentsCollection comps = container.Components;

            foreach (StiComponent comp in comps)
            {
                // The null check seeds the search with the first child. The strict < keeps the
                // earliest child among equal differences.
                if(resultRizontalComp == null || Math.Abs(comp.Left - component.Left) < resultComparerPos)
                {
                    resultComparerPos = Math.Abs(comp.Left - component.Left);
                    resultRizontalComp = comp;
                }
            }

            if (resultRizontalComp != null)
            {
                return resultRizontalComp;
            }

            return targetComponent;
        }
    }
}
