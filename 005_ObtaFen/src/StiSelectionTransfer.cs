/*
 * Moves the designer's selection from the first selected component to its nearest neighbour in one
 * of four directions. Each Move method clears the page selection and scans components that share
 * the same parent, measuring the straight-line distance between centres. A candidate counts only
 * if both of its edges on the relevant axis lie beyond the current component's. MoveUp and
 * MoveDown add a fallback: when nothing qualifies within the parent, they search the parent's
 * siblings and, if the hit is a container, step into it through GetComponentInHorizontal. With no
 * candidate at all, the original component is selected again, and every method ends by refreshing
 * the selection and raising the selection-changed notification.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
	internal sealed class StiSelectionTransfer
	{

		#region Methods
		/// <summary>
		/// Needs at least one selected component with a non-null Parent, and a Page that is a
		/// StiContainer.
		/// </summary>
		public static void MoveRight(StiDesignerControl designer)
		{
			var component = designer.SelectedComponentsOnPage[0];
			StiComponent targetComponent = null;
			double targetDistance = 0;

            var page = component.Page as StiContainer;
            // Selection is cleared first so that exactly one component is selected at the end,
            // even when the original is chosen again.
            page.ResetSelection();

			var components = component.Parent.Components;

            // Centres are compared: a 40x20 component at Left 10, Top 10 has its centre at (30,
            // 20), and a sibling centred at (60, 60) lies sqrt(30² + 40²) = 50 away.
            double cx = component.Left + component.Width / 2;
            double cy = component.Top + component.Height / 2;

            foreach (StiComponent comp in components)
			{
                double cx1 = comp.Left + comp.Width / 2;
                double cy1 = comp.Top + comp.Height / 2;
                double dX = cx1 - cx;
                double dY = cy1 - cy;
                double distance = System.Math.Sqrt(dX * dX + dY * dY);

                // Both edges must be further right: against a current component spanning 0..40,
                // one spanning 20..60 qualifies, while one spanning 20..30 does not because its
                // Right of 30 is not beyond 40.
                if ((comp != component) && (comp.Left > component.Left) && (comp.Right > component.Right))
				{
					// With >=, a later component in the collection replaces an equally distant
					// earlier one.
					if (targetComponent == null || (targetDistance >= distance))
					{
                        targetDistance = distance;
                        targetComponent = comp;
					}
				}
			}

			// With no candidate, the original component is selected again, so the selection never
			// ends up empty.
			if (targetComponent == null)targetComponent = component;

            // The order matters: select, redraw the selection, then notify, so listeners run after
            // the new selection is set.
            targetComponent.Select();
			designer.RefreshAndUpdateOnlySelection();
			designer.InvokeSelectedObjectsChanged();
		}

		/// <summary>
		/// Mirrors MoveRight: a candidate needs both Left and Right smaller than the current
		/// component's.
		/// </summary>
		public static void MoveLeft(StiDesignerControl designer)
		{
			var component = designer.SelectedComponentsOnPage[0];
			StiComponent targetComponent = null;
			double targetDistance = 0;

            var page = component.Page as StiContainer;
            page.ResetSelection();

            var components = component.Parent.Components;

            double cx = component.Left + component.Width / 2;
            double cy = component.Top + component.Height / 2;

            foreach (StiComponent comp in components)
			{
                double cx1 = comp.Left + comp.Width / 2;
                double cy1 = comp.Top + comp.Height / 2;
                double dX = cx1 - cx;
                double dY = cy1 - cy;
                double distance = System.Math.Sqrt(dX * dX + dY * dY);

                if ((comp != component) && (comp.Left < component.Left) && (comp.Right < component.Right))
				{
					if (targetComponent == null || (targetDistance >= distance))
					{
                        targetDistance = distance;
                        targetComponent = comp;
					}
				}
			}

			if (targetComponent == null)targetComponent = component;

            targetComponent.Select();
			designer.RefreshAndUpdateOnlySelection();
			designer.InvokeSelectedObjectsChanged();
		}

		/// <summary>
		/// Vertical counterpart of MoveLeft: a candidate needs both Top and Bottom smaller, with a
		/// second stage that searches outside the parent.
		/// </summary>
		public static void MoveUp(StiDesignerControl designer)
		{
			var component = designer.SelectedComponentsOnPage[0];
			StiComponent targetComponent = null;
			double targetDistance = 0;

            var page = component.Page as StiContainer;
            page.ResetSelection();

            double cx = component.Left + component.Width / 2;
            double cy = component.Top + component.Height / 2;

            var components = component.Parent.Components;

            foreach (StiComponent comp in components)
			{
                double cx1 = comp.Left + comp.Width / 2;
                double cy1 = comp.Top + comp.Height / 2;
                double dX = cx1 - cx;
                double dY = cy1 - cy;
                double distance = System.Math.Sqrt(dX * dX + dY * dY);

                if ((comp != component) && (comp.Top < component.Top) && (comp.Bottom < component.Bottom))
				{
					if (targetComponent == null || (targetDistance >= distance))
					{
                        targetDistance = distance;
                        targetComponent = comp;
					}
				}
			}

			// Runs only when nothing lies above within the parent and the parent has a parent of
			// its own; the parent's centre and edges then become the reference, and the parent
			// itself is excluded.
			if (targetComponent == null && component.Parent.Parent != null)
			{
				cx = component.Parent.Left + component.Parent.Width / 2;
				cy = component.Parent.Top + component.Parent.Height / 2;

				components = component.Parent.Parent.Components;

				foreach (StiComponent comp in components)
				{
                    double cx1 = comp.Left + comp.Width / 2;
                    double cy1 = comp.Top + comp.Height / 2;
                    double dX = cx1 - cx;
                    double dY = cy1 - cy;
                    double distance = System.Math.Sqrt(dX * dX + dY * dY);

                    if ((comp != component.Parent) && (comp.Top < component.Parent.Top) && (comp.Bottom < component.Parent.Bottom))
					{
						if (targetComponent == null || (targetDistance >= distance))
						{
                            targetDistance = distance;
                            targetComponent = comp;
						}
					}
				}

				// Applies both to a container hit and to a null one; GetComponentInHorizontal
				// returns a non-container or null unchanged.
				targetComponent = GetComponentInHorizontal(targetComponent, component);
			}

			if (targetComponent == null)targetComponent = component;

            targetComponent.Select();
			designer.RefreshAndUpdateOnlySelection();
			designer.InvokeSelectedObjectsChanged();
		}

		/// <summary>
		/// Mirrors MoveUp with Top and Bottom both required to be greater, including in the
		/// fallback through the grandparent.
		/// </summary>
		public static void MoveDown(StiDesignerControl designer)
		{
			var component = designer.SelectedComponentsOnPage[0];
			StiComponent targetComponent = null;
			double targetDistance = 0;

            var page = component.Page as StiContainer;
            page.ResetSelection();

			StiComponentsCollection components = component.Parent.Components;

			double cx = component.Left + component.Width / 2;
			double cy = component.Top + component.Height / 2;

			foreach (StiComponent comp in components)
			{
                double cx1 = comp.Left + comp.Width / 2;
                double cy1 = comp.Top + comp.Height / 2;
                double dX = cx1 - cx;
                double dY = cy1 - cy;
                double distance = System.Math.Sqrt(dX * dX + dY * dY);

                if ((comp != component) && (comp.Top > component.Top) && (comp.Bottom > component.Bottom))
				{
					if (targetComponent == null || (targetDistance >= distance))
					{
                        targetDistance = distance;
                        targetComponent = comp;
					}
				}
			}

			if (targetComponent == null && component.Parent.Parent != null)
			{
				components = component.Parent.Parent.Components;

				cx = component.Parent.Left + component.Parent.Width / 2;
				cy = component.Parent.Top + component.Parent.Height / 2;

				foreach (StiComponent comp in components)
				{
					double cx1 = comp.Left + comp.Width / 2;
					double cy1 = comp.Top + comp.Height / 2;
					double dX = cx1 - cx;
					double dY = cy1 - cy;
					double distance = System.Math.Sqrt(dX * dX + dY * dY);

					if ((comp != component.Parent) && (comp.Top > component.Parent.Top) && (comp.Bottom > component.Parent.Bottom))
					{
						if (targetComponent == null || (targetDistance >= distance))
						{
                            targetDistance = distance;
                            targetComponent = comp;
						}
					}
				}

				// If the component found below is a container, descends into it to land on the
				// child nearest the original component's Left.
				targetComponent = GetComponentInHorizontal(targetComponent, component);
			}

			if (targetComponent == null)targetComponent = component;

            targetComponent.Select();
			designer.RefreshAndUpdateOnlySelection();
			designer.InvokeSelectedObjectsChanged();
		}
		#endregion

		#region Methods.Utilities
		/// <summary>
		/// Picks the child whose Left is closest to the reference component's Left: with a
		/// reference Left of 50 and children at 0, 45 and 80, the differences are 50, 5 and 30, so
		/// the child at 45 wins. Strict &lt; keeps the first of equal distances, and an empty
		/// container comes back unchanged.
		/// </summary>
		private static StiComponent GetComponentInHorizontal(StiComponent targetComponent, StiComponent component)
		{
			var nearComp = default(StiComponent);
			double minDistance = 0;

			// A non-container, null included, is returned as is.
			if (!(targetComponent is StiContainer))return targetComponent;

			StiComponentsCollection components = (targetComponent as StiContainer).Components;

			foreach (StiComponent comp in components)
			{
				if ((nearComp == null) || (System.Math.Abs(comp.Left - component.Left) < minDistance))
				{
					minDistance = System.Math.Abs(comp.Left - component.Left);
					nearComp = comp;
				}
			}

			if (nearComp != null)
			{
				return nearComp;
			}
			else
			{
				return targetComponent;
			}
		}
		#endregion
	}
}
