/*
 * Moves the designer's selection from the first selected component to a neighbouring one in one of
 * four directions, or in reading order with MoveEnter. Each Move method clears the page selection
 * and scans the components that share the current component's parent. It keeps those lying wholly
 * beyond the current component in that direction and selects the one whose center is nearest; if
 * none qualifies, the original component is selected again. MoveUp and MoveDown, when nothing is
 * found, search among the parent's siblings instead and then step into the container they find.
 */
using System;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Represents the service for a transfer focus on a surrounding component.
	/// </summary>
	public sealed class StiSelectionTransfer
	{
		/// <summary>
		/// Moves to the next component in reading order: to the right if possible, otherwise to the
		/// leftmost component of the row and then down.
		/// </summary>
		public static void MoveEnter(StiDesigner designer)
		{
			StiComponent component = designer.SelectedComponentsOnPage[0];
			// MoveRight reselects the same component when nothing lies to the right, which is how
			// the test below detects the end of the row.
			MoveRight(designer);
			if (component == designer.SelectedComponentsOnPage[0])
			{
				// A MoveLeft step leaves the selection unchanged only when nothing lies further
				// left, so the loop ends on the leftmost reachable component.
				do
				{
					component = designer.SelectedComponentsOnPage[0];
					MoveLeft(designer);
				}while (component != designer.SelectedComponentsOnPage[0]);
				MoveDown(designer);
			}			
		}

		public static void MoveLeft(StiDesigner designer)
		{
			StiComponent component = designer.SelectedComponentsOnPage[0];
			StiComponent target = null;
			double dist = 0;
			component.Page.ResetSelection();

			StiComponentsCollection tcomps = component.Parent.Components;
			double x1 = component.Left + component.Width / 2;
			double y1 = component.Top + component.Height / 2;
			foreach (StiComponent tcomp in tcomps)
			{
				double x2 = tcomp.Left + tcomp.Width / 2;
				double y2 = tcomp.Top + tcomp.Height / 2;
				double dx = x2 - x1;
				double dy = y2 - y1;
				double rad = Math.Sqrt(dx * dx + dy * dy);
				// Both the left and right edges of a candidate must lie left of the current
				// component's matching edges.
				if (tcomp != component && tcomp.Left < component.Left&& tcomp.Right < component.Right)
				{
					// Using >= means that, of two equally near candidates, the later one in the
					// collection wins.
					if ((target == null) || (dist >= rad))
					{
						dist = rad;
						target = tcomp;
					}
				}
			}
			if (target == null)
				target = component;
			target.Select();
			designer.AddSelectedToPropertyGrid();
			designer.Refresh();
		}

		public static void MoveRight(StiDesigner designer)
		{
			StiComponent component = designer.SelectedComponentsOnPage[0];
			StiComponent target = null;
			double dist = 0;
			component.Page.ResetSelection();

			StiComponentsCollection tcomps = component.Parent.Components;
			double x1 = component.Left + component.Width / 2;
			double y1 = component.Top + component.Height / 2;
			foreach (StiComponent tcomp in tcomps)
			{
				double x2 = tcomp.Left + tcomp.Width / 2;
				double y2 = tcomp.Top + tcomp.Height / 2;
				double dx = x2 - x1;
				double dy = y2 - y1;
				double rad = Math.Sqrt(dx * dx + dy * dy);
				// Example: from a component at Left 10, Width 20, Top 0, Height 10 (center 20, 5),
				// a sibling at Left 40, Width 10 in the same row (center 45, 5) is 25 away. A
				// sibling at Left 35, Width 30, Top 20, Height 10 (center 50, 25) is about 36.1
				// away, so the first is chosen.
				if (tcomp != component&& tcomp.Left > component.Left&& tcomp.Right > component.Right)
				{
					if ((target == null) || (dist >= rad))
					{
						dist = rad;
						target = tcomp;
					}
				}
			}
			if (target == null)
				target = component;
			target.Select();
			designer.AddSelectedToPropertyGrid();
			designer.Refresh();
		}

		public static void MoveUp(StiDesigner designer)
		{
			StiComponent component = designer.SelectedComponentsOnPage[0];
			StiComponent target = null;
			double dist = 0;
			
			component.Page.ResetSelection();
			double x1 = component.Left + component.Width / 2;
			double y1 = component.Top + component.Height / 2;

			StiComponentsCollection tcomps = component.Parent.Components;
			foreach (StiComponent tcomp in tcomps)
			{
				double x2 = tcomp.Left + tcomp.Width / 2;
				double y2 = tcomp.Top + tcomp.Height / 2;
				double dx = x2 - x1;
				double dy = y2 - y1;
				double rad = Math.Sqrt(dx * dx + dy * dy);
				if (tcomp != component&& tcomp.Top < component.Top&& tcomp.Bottom < component.Bottom)
				{
					if ((target == null) || (dist >= rad))
					{
						dist = rad;
						target = tcomp;
					}
				}
			}
			
			// With nothing above inside the parent, the search repeats one level up, using the
			// parent's center and edges against the parent's siblings.
			if (target == null && component.Parent.Parent != null)
			{
				x1 = component.Parent.Left + component.Parent.Width / 2;
				y1 = component.Parent.Top + component.Parent.Height / 2;
				tcomps = component.Parent.Parent.Components;
				foreach (StiComponent tcomp in tcomps)
				{
					double x2 = tcomp.Left + tcomp.Width / 2;
					double y2 = tcomp.Top + tcomp.Height / 2;
					double dx = x2 - x1;
					double dy = y2 - y1;
					double rad = Math.Sqrt(dx * dx + dy * dy);
					if (tcomp != component.Parent && tcomp.Top < component.Parent.Top && tcomp.Bottom < component.Parent.Bottom)
					{
						if ((target == null) || (dist >= rad))
						{
							dist = rad;
							target = tcomp;
						}
					}
				}
				// If the component found is a container, the selection goes into it, to the child
				// lined up with the original component.
				target = GetComponentInHorizontal(target, component);
			}
			if (target == null)
				target = component;
			target.Select();
			designer.AddSelectedToPropertyGrid();
			designer.Refresh();
		}

		public static void MoveDown(StiDesigner designer)
		{
			StiComponent component = designer.SelectedComponentsOnPage[0];
			StiComponent target = null;
			double dist = 0;
			
			component.Page.ResetSelection();
			StiComponentsCollection tcomps = component.Parent.Components;
			double x1 = component.Left + component.Width / 2;
			double y1 = component.Top + component.Height / 2;
			foreach (StiComponent tcomp in tcomps)
			{
				double x2 = tcomp.Left + tcomp.Width / 2;
				double y2 = tcomp.Top + tcomp.Height / 2;
				double dx = x2 - x1;
				double dy = y2 - y1;
				double rad = Math.Sqrt(dx * dx + dy * dy);
				if (tcomp != component&& tcomp.Top > component.Top&& tcomp.Bottom > component.Bottom)
				{
					if ((target == null) || (dist >= rad))
					{
						dist = rad;
						target = tcomp;
					}
				}
			}
			
			if (target == null && component.Parent.Parent != null)
			{
				tcomps = component.Parent.Parent.Components;
				x1 = component.Parent.Left + component.Parent.Width / 2;
				y1 = component.Parent.Top + component.Parent.Height / 2;
				foreach (StiComponent tcomp in tcomps)
				{
					double x2 = tcomp.Left + tcomp.Width / 2;
					double y2 = tcomp.Top + tcomp.Height / 2;
					double dx = x2 - x1;
					double dy = y2 - y1;
					double rad = Math.Sqrt(dx * dx + dy * dy);
					if (tcomp != component.Parent && tcomp.Top > component.Parent.Top && tcomp.Bottom > component.Parent.Bottom)
					{
						if ((target == null) || (dist >= rad))
						{
							dist = rad;
							target = tcomp;
						}
					}
				}
				target = GetComponentInHorizontal(target, component);
			}
			if (target == null)
				target = component;
			target.Select();
			designer.AddSelectedToPropertyGrid();
			designer.Refresh();
		}

		/// <summary>
		/// Returns the child of targetComponent whose Left is closest to component's Left. It
		/// returns targetComponent itself when that is null, is not a container or has no children.
		/// Example: with component.Left 30 and children at Left 0, 25 and 40, the differences are
		/// 30, 5 and 10, so the child at 25 is returned; on a tie, the earlier child wins.
		/// </summary>
		private static StiComponent GetComponentInHorizontal(StiComponent targetComponent, 
			StiComponent component)
		{
			StiComponent res = null;
			double dist = 0;
			if (targetComponent != null && targetComponent is StiContainer)
			{
				StiComponentsCollection tcomps = ((StiContainer)targetComponent).Components;
				foreach (StiComponent comp in tcomps)
				{

					if (res == null || Math.Abs(comp.Left - component.Left) < dist)
					{
						dist = Math.Abs(comp.Left - component.Left);
						res = comp;
					}
				}
				if (res != null) return res;
			}
			return targetComponent;
		}
	}
}
