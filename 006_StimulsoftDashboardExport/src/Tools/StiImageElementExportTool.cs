/*
 * Converts a dashboard image element into a report image component on the destination panel. It
 * first tries image bytes from a rendering atom, built with the element's data table when the
 * element is queryable, then falls back to the element's icon, and otherwise leaves rendering to
 * the base tool. Both image branches copy the element's name with a "_Content" suffix, its aspect
 * ratio and alignment, and set a solid background brush.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Painters.Context.Animation;

namespace Stimulsoft.Dashboard.Export.Tools
{
    public class StiImageElementExportTool : StiElementExportTool
    {
        #region Methods
        protected override void RenderContent(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            // Computed once because both image branches build their background brush from it.
            var isAllowOpacity = IsAllowOpacity(settings);

            if (element is StiImageElement component)
            {
                // The atom path runs when a stored image or a non-blank hyperlink exists; a
                // whitespace-only hyperlink counts as absent.
                if (component.Image != null || !string.IsNullOrWhiteSpace(component.ImageHyperlink))
                {
                    StiDataTable dTable = null;
                    if (element.IsQuerable)
                    {
                        dTable = GetDataTable(element);
                    }

                    // The atom is created with no animation engine.
                    var atom = StiElementAtom.Get(rect, element, dTable, (StiAnimationEngine)null, false) as StiImageAtom;
                    var image = atom.GetImageObject() as byte[];

                    // When the atom yields no byte array, control falls through to the icon check
                    // below.
                    if (image != null)
                    {
                        var components = destination.Components;
                        var imageElement = new StiImage(rect)
                        {
                            Name = element.Name + "_Content",
                            Stretch = true,
                            AspectRatio = component.AspectRatio,
                            HorAlignment = component.HorAlignment,
                            VertAlignment = component.VertAlignment,
                            Brush = new StiSolidBrush(StiDashboardStyleHelper.GetBackColor(element, null, isAllowOpacity)),
                            ImageBytes = image
                        };
                        components.Add(imageElement);
                        // Returning here keeps the icon branch and the base rendering from adding
                        // a second component.
                        return;
                    }
                }

                if (component.Icon != null)
                {
                    var components = destination.Components;
                    var imageElement = new StiImage(rect)
                    {
                        Name = element.Name + "_Content",
                        Stretch = true,
                        AspectRatio = component.AspectRatio,
                        Icon = component.Icon,
                        IconColor = component.IconColor,
                        HorAlignment = component.HorAlignment,
                        VertAlignment = component.VertAlignment,
                        Brush = new StiSolidBrush(StiDashboardStyleHelper.GetBackColor(element, null, isAllowOpacity)),
                        Page = destination.Page
                    };
                    // The icon is resolved into a drawable image before the component joins the
                    // panel.
                    imageElement.PutImageToDraw(imageElement.GetImageFromSource());
                    components.Add(imageElement);
                    return;
                }
            }

            // Reached for elements that are not image elements, or image elements with neither
            // usable image bytes nor an icon.
            base.RenderContent(element, destination, rect, settings);
        }
        #endregion
    }
}
