/*
 * Moves the designer's single selection to a neighbouring component in the direction of an arrow
 * key. Candidates are the components of the selected one's parent, ranked by the distance between
 * centre points. Each Move method reads entry 0 of SelectedComponentsOnPage and resets the page
 * selection. It then selects the winner, or the original component when none qualifies, pushes it
 * to the property grid and refreshes the designer. MoveUp and MoveDown can also climb one
 * container level and then step back down through GetComponentInHorizontal, and MoveEnter chains
 * the other moves to walk row by row.
 */
using Stimulsoft.Report.Components;
using System;
using System.Linq;

namespace Stimulsoft.Report.Design
{
    public sealed class StiSelectionTransfer
    {
        #region Methods
        /// <summary>
        /// Steps right first; if nothing lies to the right, the selection is still the same
        /// component, so it walks left until the selection stops changing and then moves down once.
        /// </summary>
        public static void MoveEnter(StiDesignerControl designer)
        {
            var selectComponent = designer.SelectedComponentsOnPage[0];

            MoveRight(designer);

            // Reference comparison works because MoveRight selects the very same component again
            // when no candidate qualifies.
            if (selectComponent == designer.SelectedComponentsOnPage[0])
            {
                // Each MoveLeft picks a component whose Left is strictly smaller, so the loop ends
                // once nothing lies further left and the selection stays put.
                do
                {
                    selectComponent = designer.SelectedComponentsOnPage[0];
                    MoveLeft(designer);
                }
                while (selectComponent != designer.SelectedComponentsOnPage[0]);

                MoveDown(designer);
            }
        }

        /// <summary>
        /// Picks the nearest component lying to the left among the siblings in the same parent. At
        /// least one component must already be selected, since entry 0 is read without a check.
        /// </summary>
        public static void MoveLeft(StiDesignerControl designer)
        {
            var mainComponent = designer.SelectedComponentsOnPage[0];

            StiComponent nearbyComponent = null;
            // Starts at 0 but is only compared after a first candidate has been taken through the
            // null check.
            double distance = 0;
            ((StiContainer)mainComponent.Page).ResetSelection();

            //check components
            var comps = mainComponent.Parent.Components;
            // Distances are measured between centre points; for Left 10 and Width 4 the centre x
            // is 12.
            double mainX = mainComponent.Left + mainComponent.Width / 2;
            double mainY = mainComponent.Top + mainComponent.Height / 2;

            foreach (StiComponent comp in comps)
            {
                double x = comp.Left + comp.Width / 2;
                double y = comp.Top + comp.Height / 2;
                double dx = x - mainX;
                double dy = y - mainY;
                double tempDistance = Math.Sqrt(dx * dx + dy * dy);

                // A candidate must both start and end further left. With the main component at
                // Left 10, Right 14, a sibling at Left 2, Right 6 qualifies, while one at Left 5,
                // Right 25 does not because it reaches past the right edge.
                if ((comp != mainComponent) && (comp.Left < mainComponent.Left) && (comp.Right < mainComponent.Right))
                {
                    // The >= test means that on equal distances the later component in the
                    // collection wins.
                    if ((nearbyComponent == null) || (distance >= tempDistance))
                    {
                        distance = tempDistance;
                        nearbyComponent = comp;
                    }
                }			
            }


            // With no candidate the original component is selected again, which MoveEnter relies
            // on to detect the end of a row.
            if (nearbyComponent == null)
            {
                nearbyComponent = mainComponent;
            }

            // Same closing steps in every Move method: select, update the property grid, repaint.
            nearbyComponent.Select();
            designer.AddSelectedToPropertyGrid();

            designer.Refresh();
        }

        /// <summary>
        /// Mirror of MoveLeft: a candidate needs both a larger Left and a larger Right than the
        /// selected component.
        /// </summary>
        public static void MoveRight(StiDesignerControl designer)
        {
            var mainComponent = designer.SelectedComponentsOnPage[0];

            StiComponent nearbyComponent = null;
            double distance = 0;
            ((StiContainer)mainComponent.Page).ResetSelection();

            var comps = mainComponent.Parent.Components;
            double mainX = mainComponent.Left + mainComponent.Width / 2;
            double mainY = mainComponent.Top + mainComponent.Height / 2;

            foreach (StiComponent comp in comps)
            {
                double x = comp.Left + comp.Width / 2;
                double y = comp.Top + comp.Height / 2;
                double dx = x - mainX;
                double dy = y - mainY;
                double tempDistance = Math.Sqrt(dx * dx + dy * dy);

                if ((comp != mainComponent) && (comp.Left > mainComponent.Left) && (comp.Right > mainComponent.Right))
                {
                    if ((nearbyComponent == null) || (distance >= tempDistance))
                    {
                        distance = tempDistance;
                        nearbyComponent = comp;
                    }
                }			
            }

            if (nearbyComponent == null)
            {
                nearbyComponent = mainComponent;
            }

            nearbyComponent.Select();
            designer.AddSelectedToPropertyGrid();

            designer.Refresh();
        }

        /// <summary>
        /// Works like MoveLeft on the vertical axis, so a candidate needs a smaller Top and a
        /// smaller Bottom. When no sibling qualifies and the parent is itself nested, the search
        /// repeats one level up around the parent.
        /// </summary>
        public static void MoveUp(StiDesignerControl designer)
        {
            var mainComponent = designer.SelectedComponentsOnPage[0];

            StiComponent nearbyComponent = null;
            double distance = 0;
            ((StiContainer)mainComponent.Page).ResetSelection();

            double mainX = mainComponent.Left + mainComponent.Width / 2;
            double mainY = mainComponent.Top + mainComponent.Height / 2;

            //check components in this container
            var comps = mainComponent.Parent.Components;
            foreach (StiComponent comp in comps)
            {
                double x = comp.Left + comp.Width / 2;
                double y = comp.Top + comp.Height / 2;
                double dx = x - mainX;
                double dy = y - mainY;
                double tempDistance = Math.Sqrt(dx * dx + dy * dy);

                if ((comp != mainComponent) && (comp.Top < mainComponent.Top) && (comp.Bottom < mainComponent.Bottom))
                {
                    if ((nearbyComponent == null) || (distance >= tempDistance))
                    {
                        distance = tempDistance;
                        nearbyComponent = comp;
                    }
                }			
            }

            //check components at parent
            if ((nearbyComponent == null) && (mainComponent.Parent.Parent != null))
            {
                // At the parent level the centre and edges of the parent replace those of the
                // selected component, and the parent itself is excluded.
                mainX = mainComponent.Parent.Left + mainComponent.Parent.Width / 2;
                mainY = mainComponent.Parent.Top + mainComponent.Parent.Height / 2;
                comps = mainComponent.Parent.Parent.Components;

                foreach (StiComponent comp in comps)
                {
                    double x = comp.Left + comp.Width / 2;
                    double y = comp.Top + comp.Height / 2;
                    double dx = x - mainX;
                    double dy = y - mainY;
                    double tempDistance = Math.Sqrt(dx * dx + dy * dy);

                    if ((comp != mainComponent.Parent) && (comp.Top < mainComponent.Parent.Top) && (comp.Bottom < mainComponent.Parent.Bottom))
                    {
                        if ((nearbyComponent == null) || (distance >= tempDistance))
                        {
                            distance = tempDistance;
                            nearbyComponent = comp;
                        }
                    }			
                }
                // A container found one level up is entered so that the selection can land on one
                // of its children; a null result stays null and falls back to the original
                // component below.
                nearbyComponent = GetComponentInHorizontal(nearbyComponent, mainComponent);
            }

            if (nearbyComponent == null)
            {
                nearbyComponent = mainComponent;
            }

            nearbyComponent.Select();
            designer.AddSelectedToPropertyGrid();

            designer.Refresh();
        }

        /// <summary>
        /// Same as MoveUp, but a candidate needs a larger Top and Bottom, and the parent-level
        /// search looks below the parent.
        /// </summary>
        public static void MoveDown(StiDesignerControl designer)
        {
            var mainComponent = designer.SelectedComponentsOnPage[0];

            StiComponent nearbyComponent = null;
            double distance = 0;
            ((StiContainer)mainComponent.Page).ResetSelection();

            //check components in this container
            var comps = mainComponent.Parent.Components;

            double mainX = mainComponent.Left + mainComponent.Width / 2;
            double mainY = mainComponent.Top + mainComponent.Height / 2;

            foreach (StiComponent comp in comps)
            {
                double x = comp.Left + comp.Width / 2;
                double y = comp.Top + comp.Height / 2;
                double dx = x - mainX;
                double dy = y - mainY;
                double tempDistance = Math.Sqrt(dx * dx + dy * dy);

                if ((comp != mainComponent) && (comp.Top > mainComponent.Top) && (comp.Bottom > mainComponent.Bottom))
                {
                    if ((nearbyComponent == null) || (distance >= tempDistance))
                    {
                        distance = tempDistance;
                        nearbyComponent = comp;
                    }
                }			
            }

            //check components at parent
            if ((nearbyComponent == null) && (mainComponent.Parent.Parent != null))
            {
                comps = mainComponent.Parent.Parent.Components;

                mainX = mainComponent.Parent.Left + mainComponent.Parent.Width / 2;
                mainY = mainComponent.Parent.Top + mainComponent.Parent.Height / 2;

                foreach (StiComponent comp in comps)
                {
                    double x = comp.Left + comp.Width / 2;
                    double y = comp.Top + comp.Height / 2;
                    double dx = x - mainX;
                    double dy = y - mainY;
                    double tempDistance = Math.Sqrt(dx * dx + dy * dy);

                    if ((comp != mainComponent.Parent) && (comp.Top > mainComponent.Parent.Top) && (comp.Bottom > mainComponent.Parent.Bottom))
                    {
                        if ((nearbyComponent == null) || (distance >= tempDistance))
                        {
                            distance = tempDistance;
                            nearbyComponent = comp;
                        }
                    }			
                }
                // Same descent into a found container as in MoveUp.
                nearbyComponent = GetComponentInHorizontal(nearbyComponent, mainComponent);
            }

            if (nearbyComponent == null)
            {
                nearbyComponent = mainComponent;
            }

            nearbyComponent.Select();
            designer.AddSelectedToPropertyGrid();

            designer.Refresh();
        }

        /// <summary>
        /// Returns the child of targetComponent whose Left is closest to component's Left. It
        /// returns targetComponent itself when that is null, is not a container or has no children.
        /// For children at Left 0 and 30 and a component at Left 12, the differences are 12 and 18,
        /// so the first child is returned.
        /// </summary>
        private static StiComponent GetComponentInHorizontal(StiComponent targetComponent, StiComponent component)
        {
            StiComponent componentHorizontal = null;
            double distance = 0;

            if ((targetComponent != null) && (targetComponent is StiContainer))
            {
                var comps = ((StiContainer)targetComponent).Components;

                foreach (StiComponent comp in comps)
                {
                    // Strict < keeps the earlier child on ties, unlike the >= used in the Move
                    // methods.
                    if ((componentHorizontal == null) || (Math.Abs(comp.Left - component.Left) < distance))
                    {
                        distance = Math.Abs(comp.Left - component.Left);
                        componentHorizontal = comp;
                    }
                }

                if (componentHorizontal != null)
                {
                    return componentHorizontal;
                }
            }

            return targetComponent;
        }
        #endregion
    }
}
