/*
 * Draws one button per user view state in the title area of a dashboard element being edited in
 * the designer. It exits early unless: view-state changing is allowed; the element implements
 * IStiUserViewStates; the component is selected, not being moved, designing and focused; and it
 * has at least two states. States are walked in reversed order, and each gets its rect from
 * StiInplaceEditorTitleElement by index. A selected or focused button gets a filled background and
 * every button gets a centred chart icon; under the AliceBlue style a selected button also gets a
 * frame.
 */
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Viewer.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Design;
using System.Linq;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public static class StiViewStatesElementGdiPainter
	{
		public static void PaintViewStatesButtons(Graphics g, RectangleD rect, IStiElement element)
		{
			if (!StiUserViewStatesMenuHelper.IsAllowUserViewStatesChanging(element))
				return;

			// The sorting flag is only passed on to GetSimpleViewStateRect.
			var isAllowUserSorting = StiSortMenuHelper.IsAllowUserSorting(element);

			var tag = element as IStiUserViewStates;
			if (tag == null)
				return;

			var comp = element as StiComponent;
			if (!comp.IsSelected || comp.Report.Info.IsComponentsMoving || !((IStiQueryObject)element).IsDesigning)
				return;

			if (!StiInplaceEditorTitleElement.IsComponentFocused(comp))
				return;

			if (tag.UserViewStates == null || tag.UserViewStates.Count < 2)
				return;

            var states = tag.UserViewStates.ToList();
            // The copy is reversed, so stateIndex 0 refers to the last entry of UserViewStates.
            states.Reverse();

			var style = StiDashboardStyleHelper.GetControlStyle(element);

			var stateIndex = 0;
			foreach (var state in states)
			{
				// An empty rect skips drawing, but stateIndex still advances, keeping indexes
				// aligned with states.
				var itemRect = StiInplaceEditorTitleElement.GetSimpleViewStateRect(rect, comp, isAllowUserSorting, stateIndex).ToRectangle();
				if (!itemRect.IsEmpty)
				{
					var isFocused = StiInplaceEditorTitleElement.IsViewStateFocused(comp, stateIndex);
					var isSelected = tag.SelectedViewStateKey == state.Key;

					var backColor = isSelected ? style.HotSelectedBackColor : style.SelectedBackColor;
					if (isFocused)
					{
						backColor = isFocused ? style.HotBackColor : style.BackColor;
					}

					if (isSelected | isFocused)
					{
						StiDrawing.FillRectangle(g, backColor, itemRect);
					}

					// The image name is built from the series type, with White prepared for dark
					// styles. For example, series type X in a dark style loads
					// Meters.Charts.WhiteX.
					var chartType = state.SeriesType.ToString();
					if (StiDashboardStyleHelper.IsDarkStyle(element))
						chartType = "White" + chartType;

					using (var image = StiDashboardDrawingImages.GetDesignImage("Meters.Charts." + chartType))
					{
						var imageRect = new RectangleD(
							itemRect.X + (itemRect.Width - image.Width) / 2,
							itemRect.Y + (itemRect.Height - image.Height) / 2, 
							image.Width, 
							image.Height).ToRectangle();

                        g.DrawImage(image, imageRect);
					}

					if (StiDashboardStyleHelper.GetStyle(element) == StiElementStyleIdent.AliceBlue & isSelected)
					{
						// Width and height shrink by one because a GDI+ rectangle outline extends
						// one pixel past the given size; this keeps the frame inside the button.
						itemRect.Width--;
						itemRect.Height--;

						var frameColor = isFocused ? style.HotBackColor : style.SelectedBackColor;
						StiDrawing.DrawRectangle(g, frameColor, itemRect);

						// At a scale factor of 2 or more, a second frame one pixel inside makes
						// the outline two pixels thick.
						if (StiScale.Factor >= 2)
						{
							itemRect.Inflate(-1, -1);
							StiDrawing.DrawRectangle(g, frameColor, itemRect);
						}
					}
				}

				stateIndex++;
			}
		}
	}
}
