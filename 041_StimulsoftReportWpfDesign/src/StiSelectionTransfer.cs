/*
 * Moves the designer's selection from the current component to a neighbouring one in a chosen
 * direction. Each Move method reads the first selected component on the page and clears the page
 * selection. It then picks the component whose center is nearest among those lying strictly on the
 * requested side within the same parent. It selects that component, or the original one if none
 * qualifies, then updates the property grid and redraws. MoveUp and MoveDown also look at the
 * parent's siblings when nothing qualifies inside the parent. They then step into a found
 * container through GetComponentInHorizontal. MoveEnter chains the other moves to walk right and
 * wrap to the next row. Every method needs at least one selected component that has a Parent.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Stateless helper; all members are static and act only on the designer passed in.
    /// </summary>
    public sealed class StiSelectionTransfer
    {
        /// <summary>
        /// Tries to move right; if the selection did not change, there is nothing further right, so
        /// it walks left as far as possible and then moves down once, like advancing to the start
        /// of the next row.
        /// </summary>
        public static void MoveEnter(StiWpfDesignerControl designer)
        {
            var component = designer.SelectedComponentsOnPage[0];
            MoveRight(designer);
            if (component == designer.SelectedComponentsOnPage[0])
            {
                // Repeats MoveLeft until the selection stops changing; each step goes to a
                // component with a strictly smaller Left, so the loop ends at the leftmost
                // component it can reach.
                do
                {
                    component = designer.SelectedComponentsOnPage[0];
                    MoveLeft(designer);
                }
                while (component != designer.SelectedComponentsOnPage[0]);
                
                MoveDown(designer);
            }
        }

        /// <summary>
        /// Selects the nearest component whose Left and Right edges are both strictly left of the
        /// selected one. Nearness is the distance between centers. For example, a selected box at
        /// Left 100 and Width 50 has its center at X 125, and a box at Left 20 and Width 40 has its
        /// center at X 40, so dx is -85. On equal distances, the later component in the collection
        /// wins because the comparison is &gt;=.
        /// </summary>
        public static void MoveLeft(StiWpfDesignerControl designer)
        {
            // The component is captured before ResetSelection, which would otherwise empty the
            // selection this reads from.
            var selectedComponent = designer.SelectedComponentsOnPage[0];
            StiComponent nearestComponent = null;
            var nearestDistanse = 0.0;

            selectedComponent.Page.ResetSelection();

            var collection = selectedComponent.Parent.Components;
            var currentCenterX = selectedComponent.Left + selectedComponent.Width / 2;
            var currentCenterY = selectedComponent.Top + selectedComponent.Height / 2;

            foreach (StiComponent component in collection)
            {
                var centerX = component.Left + component.Width / 2;
                var centerY = component.Top + component.Height / 2;
                var dx = centerX - currentCenterX;
                var dy = centerY - currentCenterY;
                var distanse = Math.Sqrt(dx * dx + dy * dy);
                if ((component != selectedComponent) && (component.Left < selectedComponent.Left) && (component.Right < selectedComponent.Right))
                {
                    if ((nearestComponent == null) || (nearestDistanse >= distanse))
                    {
                        nearestDistanse = distanse;
                        nearestComponent = component;
                    }
                }
            }
            // Falling back to the original component keeps exactly one component selected;
            // MoveEnter relies on this to detect that no move happened.
            if (nearestComponent == null) nearestComponent = selectedComponent;
            
            nearestComponent.Select();
            designer.AddSelectedToPropertyGrid();
            designer.Refresh();
        }

        /// <summary>
        /// Same as MoveLeft, but candidates must have both Left and Right edges strictly greater
        /// than the selected component's.
        /// </summary>
        public static void MoveRight(StiWpfDesignerControl designer)
        {
            var selectedComponent = designer.SelectedComponentsOnPage[0];
            StiComponent nearestComponent = null;
            var nearestDistanse = 0.0;

            selectedComponent.Page.ResetSelection();


            var collection = selectedComponent.Parent.Components;

            var currentCenterX = selectedComponent.Left + selectedComponent.Width / 2;
            var currentCenterY = selectedComponent.Top + selectedComponent.Height / 2;

            foreach (StiComponent component in collection)
            {
                var centerX = component.Left + component.Width / 2;
                var centerY = component.Top + component.Height / 2;
                var dx = centerX - currentCenterX;
                var dy = centerY - currentCenterY;
                var distanse = Math.Sqrt(dx * dx + dy * dy);
                if ((component != selectedComponent) && (component.Left > selectedComponent.Left) && (component.Right > selectedComponent.Right))
                {
                    if ((nearestComponent == null) || (nearestDistanse >= distanse))
                    {
                        nearestDistanse = distanse;
                        nearestComponent = component;
                    }
                }
            }
            if (nearestComponent == null) nearestComponent = selectedComponent;

            nearestComponent.Select();
            designer.AddSelectedToPropertyGrid();
            designer.Refresh();
        }

        /// <summary>
        /// Selects the nearest sibling whose Top and Bottom are both above the selected
        /// component's, measured between centers as in MoveLeft.
        /// </summary>
        public static void MoveUp(StiWpfDesignerControl designer)
        {
            var selectedComponent = designer.SelectedComponentsOnPage[0];
            StiComponent nearestComponent = null;
            var nearestDistanse = 0.0;

            selectedComponent.Page.ResetSelection();

            var currentCenterX = selectedComponent.Left + selectedComponent.Width / 2;
            var currentCenterY = selectedComponent.Top + selectedComponent.Height / 2;
            
            var collection = selectedComponent.Parent.Components;
            foreach (StiComponent component in collection)
            {
                var centerX = component.Left + component.Width / 2;
                var centerY = component.Top + component.Height / 2;
                var dx = centerX - currentCenterX;
                var dy = centerY - currentCenterY;
                var distanse = Math.Sqrt(dx * dx + dy * dy);
                if ((component != selectedComponent) && (component.Top < selectedComponent.Top) && (component.Bottom < selectedComponent.Bottom))
                {
                    if ((nearestComponent == null) || (nearestDistanse >= distanse))
                    {
                        nearestDistanse = distanse;
                        nearestComponent = component;
                    }
                }
            }

            // If nothing lies above inside the parent and the parent itself has a parent, the
            // search is repeated one level up. It looks for the parent's siblings above the
            // parent, measured from the parent's center.
            if ((nearestComponent == null) && (selectedComponent.Parent.Parent != null))
            {
                currentCenterX = selectedComponent.Parent.Left + selectedComponent.Parent.Width / 2;
                currentCenterY = selectedComponent.Parent.Top + selectedComponent.Parent.Height / 2;
                
                collection = selectedComponent.Parent.Parent.Components;
                foreach (StiComponent component in collection)
                {
                    var centerX = component.Left + component.Width / 2;
                    var centerY = component.Top + component.Height / 2;
                    var dx = centerX - currentCenterX;
                    var dy = centerY - currentCenterY;
                    var distanse = Math.Sqrt(dx * dx + dy * dy);
                    if ((component != selectedComponent.Parent) && (component.Top < selectedComponent.Parent.Top) && (component.Bottom < selectedComponent.Parent.Bottom))
                    {
                        if ((nearestComponent == null) || (nearestDistanse >= distanse))
                        {
                            nearestDistanse = distanse;
                            nearestComponent = component;
                        }
                    }
                }

                // When the component found one level up is a container, a child with a similar
                // horizontal position is chosen instead. A null result passes through unchanged
                // and is replaced by the original below.
                nearestComponent = GetComponentInHorizontal(nearestComponent, selectedComponent);
            }
            
            if (nearestComponent == null) nearestComponent = selectedComponent;

            nearestComponent.Select();
            designer.AddSelectedToPropertyGrid();
            designer.Refresh();
        }

        /// <summary>
        /// Mirror of MoveUp, with candidates whose Top and Bottom are both strictly below the
        /// selected component's, including the same one-level-up fallback.
        /// </summary>
        public static void MoveDown(StiWpfDesignerControl designer)
        {        
            var selectedComponent = designer.SelectedComponentsOnPage[0];
            StiComponent nearestComponent = null;
            var nearestDistanse = 0.0;

            selectedComponent.Page.ResetSelection();

            var collection = selectedComponent.Parent.Components;

            var currentCenterX = selectedComponent.Left + selectedComponent.Width / 2;
            var currentCenterY = selectedComponent.Top + selectedComponent.Height / 2;
            
            foreach (StiComponent component in collection)
            {
                var centerX = component.Left + component.Width / 2;
                var centerY = component.Top + component.Height / 2;
                var dx = centerX - currentCenterX;
                var dy = centerY - currentCenterY;
                var distanse = Math.Sqrt(dx * dx + dy * dy);
                if ((component != selectedComponent) && (component.Top > selectedComponent.Top) && (component.Bottom > selectedComponent.Bottom))
                {
                    if ((nearestComponent == null) || (nearestDistanse >= distanse))
                    {
                        nearestDistanse = distanse;
                        nearestComponent = component;
                    }
                }
            }

            if ((nearestComponent == null) && (selectedComponent.Parent.Parent != null))
            {
                collection = selectedComponent.Parent.Parent.Components;

                currentCenterX = selectedComponent.Parent.Left + selectedComponent.Parent.Width / 2;
                currentCenterY = selectedComponent.Parent.Top + selectedComponent.Parent.Height / 2;

                foreach (StiComponent component in collection)
                {
                    var centerX = component.Left + component.Width / 2;
                    var centerY = component.Top + component.Height / 2;
                    var dx = centerX - currentCenterX;
                    var dy = centerY - currentCenterY;
                    var distanse = Math.Sqrt(dx * dx + dy * dy);
                    if ((component != selectedComponent.Parent) && (component.Top > selectedComponent.Parent.Top) && (component.Bottom > selectedComponent.Parent.Bottom))
                    {
                        if ((nearestComponent == null) || (nearestDistanse >= distanse))
                        {
                            nearestDistanse = distanse;
                            nearestComponent = component;
                        }
                    }
                }

                nearestComponent = GetComponentInHorizontal(nearestComponent, selectedComponent);
            }
            if (nearestComponent == null) nearestComponent = selectedComponent;
            
            nearestComponent.Select();
            designer.AddSelectedToPropertyGrid();
            designer.Refresh();
        }

        /// <summary>
        /// Returns the child of a container whose Left is closest to the Left of the given
        /// component. A non-container, an empty container or null is returned as given. For
        /// example, with the component at Left 30 and children at Left 0, 25 and 60, the distances
        /// are 30, 5 and 30, so the child at 25 is chosen. Ties keep the first child because the
        /// comparison is strict.
        /// </summary>
        static StiComponent GetComponentInHorizontal(StiComponent targetComponent, StiComponent component)
        {
            StiComponent nearestComponent = null;
            var nearestDistanse = 0.0;

            if (targetComponent is StiContainer)
            {
                var cont = ((StiContainer)targetComponent).Components;

                foreach (StiComponent comp in cont)
                {
                    if ((nearestComponent == null) || (Math.Abs(comp.Left - component.Left) < nearestDistanse))
                    {
                        nearestDistanse = Math.Abs(comp.Left - component.Left);
                        nearestComponent = comp;
                    }
                }

                if (nearestComponent != null) return nearestComponent;
            }

            return targetComponent;
        }
    }
}
